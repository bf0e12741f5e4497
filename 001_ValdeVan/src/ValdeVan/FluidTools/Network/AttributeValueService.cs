/*
 * Fetches an attribute value over HTTP by sending a GET to each configured script URL in turn
 * until one answers with a success status. Initialize must run first. It registers a named client
 * with the shared HttpClientFactory and stores the name that the request methods check for. The
 * GetAttributeAsync overloads return the response body or null, while GetAttributeValue wraps the
 * outcome in an ApiResult. Errors are not thrown. The latest one is kept in the static Exception
 * property, which each call resets, so it is shared by all callers and reflects only the most
 * recent call.
 */
using System;
using System.Collections.Generic;

using System.Web;

using System.Net.Http;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Security;

namespace ValdeVan.FluidTools.Network
{
    public class AttributeValueService
    {
        #region static

        //available scripts
        protected static string[] scriptUrls = new[] {
            "https://www.attributes-de.example/www/cgi/get_attribute_value.pl",
            "https://www.attributes-us.example/cgi/get_attribute_value.pl" };

        /// <summary>
        /// Assigned at the start of Initialize, before registration, so it is set even if
        /// registering the client throws; the request methods treat null as "not initialized".
        /// </summary>
        private static string _httpClientName = null;

        public static System.Exception Exception { get; private set; }

        /// <summary>
        /// Registers the client only if none with this name exists yet, so repeated calls keep the
        /// first registration and its encrypt and decrypt delegates. Returns false and stores the
        /// exception if setup throws.
        /// </summary>
        public static bool Initialize(Func<string, string> encrypt, Func<string, string> decrypt)
        {
            Exception = null;

            try
            {
                _httpClientName = "GetAttributeValueService";

                if (HttpClientFactory.Instance.GetHttpClient(_httpClientName) == null)
                {
                    HttpClientFactory.Instance.AddHttpClient(_httpClientName)
                                              .WithTimeout(TimeSpan.FromSeconds(120))
                                              .WithProxy(HttpClientFactory.Instance.ProxyCredentialManager)
                                              .WithRetry(3, 500)
                                              .WithEncryption(encrypt, decrypt, new string[] { "tid" });
                }

                return true;
            }
            catch(System.Exception ex)
            {
                Exception = ex;
            }

            return false;

        }

        /// <summary>
        /// Builds the query from name=attributeName plus every additional pair whose name is not
        /// blank. The collection URL-encodes when converted to text, so "a b" with ("lang","de")
        /// gives ?name=a+b&amp;lang=de. An HttpRequestException, including a non-success status
        /// from EnsureSuccessStatusCode, moves on to the next URL. Any other exception, such as
        /// cancellation or a timeout, ends the call with null.
        /// </summary>
        public static async Task<string> GetAttributeAsync(string attributeName, CancellationToken cancellationToken, params (string Name, string Value)[] additionalParameters)
        {
            Exception = null;

            try
            {
                if (_httpClientName == null)
                    throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");

                using (HttpClient httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
                {
                    foreach (var scriptUrl in scriptUrls)
                    {
                        // Reset for each URL, so a success after a failed URL leaves no stale
                        // error behind.
                        Exception = null;

                        try
                        {
                            NameValueCollection collection = HttpUtility.ParseQueryString(string.Empty);
                            collection.Add("name", attributeName);

                            foreach ((string name, string value) in additionalParameters)
                            {
                                if (!string.IsNullOrWhiteSpace(name))
                                    collection.Add(name, value);
                            }

                            var uri = new Uri(scriptUrl + "?" + collection);
                            HttpResponseMessage response = await httpClient.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                            response.EnsureSuccessStatusCode();

                            return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        }
                        catch (HttpRequestException ex)
                        {
                            Exception = ex;
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                Exception = ex;
            }


            return null;
        }

        public static Task<string> GetAttributeAsync(string attributeName, params (string Name, string Value)[] additionalParameters)
        {
            return GetAttributeAsync(attributeName, default, additionalParameters);
        }

        /// <summary>
        /// Converts the dictionary to name/value pairs in enumeration order. If the conversion
        /// throws, for example on a null dictionary, the exception is stored and the method returns
        /// null itself rather than a task.
        /// </summary>
        public static Task<string> GetAttributeAsync(string attributeName, Dictionary<string, string> additionalParameters, CancellationToken cancellationToken)
        {
            Exception = null;

            try
            {
                var parameters = new List<(string Name, string Value)>(additionalParameters.Count);

                foreach (KeyValuePair<string, string> entry in additionalParameters)
                {
                    parameters.Add((entry.Key, entry.Value));
                }

                return GetAttributeAsync(attributeName, cancellationToken, parameters.ToArray());
            }
            catch(System.Exception ex)
            {
                Exception = ex;
            }

            return null;
        }

        public static Task<string> GetAttributeAsync(string attributeName, Dictionary<string, string> additionalParameters)
        {
            return GetAttributeAsync(attributeName, additionalParameters, default);
        }

        /// <summary>
        /// Sends the same request sequence as GetAttributeAsync but reports the outcome as an
        /// ApiResult. A missing Initialize gives an error result at once. Success carries the body,
        /// and other exceptions produce an error with their message and the first script URL.
        /// </summary>
        public static async Task<ApiResult<string>> GetAttributeValue(string attributeName, CancellationToken cancellationToken, params (string Name, string Value)[] additionalParameters)
        {
            Exception = null;
            System.Exception lastError = null;

            try
            {
                if (_httpClientName == null)
                    return ApiResult<string>.CreateErrorResult("Internal error: The attribute value service was not properly initialized!");


                using (HttpClient httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
                {
                    foreach (var scriptUrl in scriptUrls)
                    {
                        Exception = null;

                        try
                        {
                            NameValueCollection collection = HttpUtility.ParseQueryString(string.Empty);
                            collection.Add("name", attributeName);

                            foreach ((string name, string value) in additionalParameters)
                            {
                                if (!string.IsNullOrWhiteSpace(name))
                                    collection.Add(name, value);
                            }

                            var uri = new Uri(scriptUrl + "?" + collection);
                            HttpResponseMessage response = await httpClient.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                            response.EnsureSuccessStatusCode();

                            return ApiResult<string>.CreateSuccessResult(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                        catch (HttpRequestException ex)
                        {
                            Exception = ex;
                            lastError = ex;
                        }
                    }
                }

                // Reached only when every URL failed with an HTTP error; the last error's message
                // is reported together with the first script URL.
                if (lastError != null && lastError is HttpRequestException)
                    return ApiResult<string>.CreateErrorResult("Network error while accessing " + scriptUrls[0] + " : " + lastError.Message, scriptUrls[0]);
            }
            catch (System.Exception ex)
            {
                Exception = ex;
                lastError = ex;
            }

            return ApiResult<string>.CreateErrorResult(lastError.Message, scriptUrls[0]);
        }
        #endregion
    }
}
