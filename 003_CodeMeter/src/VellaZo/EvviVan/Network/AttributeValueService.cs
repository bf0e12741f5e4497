using System;
using System.Threading;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace VellaZo.EvviVan.Network
{
    /// <summary>
    /// Provides a service to ask for attribute values from a remote service.<br />
    /// E.g. a customer number.
    /// </summary>
    public class AttributeValueService
    {
        /// <summary>
        /// Contains the last exception which occurred during the execution of one of the methods of the service.
        /// </summary>
        public static Exception Exception { get; private set; }

        /// <summary>
        /// Stays null until Initialize has run; both query methods check it first.
        /// </summary>
        private static string _httpClientName = null;

        /// <summary>
        /// The URL of the perl script which retrieves the attributes.
        /// </summary>
        protected static string[] scriptUrls = new string[] {
            "https://www.attribute-service.example/www/cgi/get_attribute_value.pl",
            "https://www.attribute-service-us.example/cgi/get_attribute_value.pl"
        };

        /// <summary>
        /// Initializes the service with a HTTP client which can be used by the service to communicate with a remote service.
        /// </summary>
        public static bool Initialize(Func<string, string> encrypt, Func<string, string> decrypt)
        {
            // Registers the named client only once. Repeated calls keep the first encrypt and
            // decrypt functions and the first settings.
            AttributeValueService.Exception = null;
            try
            {
                _httpClientName = "GetAttributeValueService";
                if (HttpClientFactory.Instance.GetHttpClient(_httpClientName) == null)
                {
                    // Requests time out after 5 seconds, are retried through the retry handler,
                    // and have their "tid" query parameter encrypted. If registration throws, the
                    // exception is kept in Exception and false is returned.
                    HttpClientFactory.Instance.AddHttpClient(_httpClientName)
                                              .WithTimeout(TimeSpan.FromSeconds(5))
                                              .WithProxy(HttpClientFactory.Instance.ProxyCredentialManager)
                                              .WithRetry(3, 500)
                                              .WithEncryption(encrypt, decrypt, "tid");
                }
                return true;
            }
            catch (Exception ex)
            {
                AttributeValueService.Exception = ex;
                System.Diagnostics.Trace.WriteLine("Exception in GetAttributeValueService.Initialize: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Asynchronously queries a remote service which provides an attribute identified by a given key.
        /// </summary>
        /// <param name="attributeName">Specifies the requested attribute's key.</param>
        /// <param name="cancellationToken">Specifies a token to cancel this request at an arbitrary moment.</param>
        /// <param name="additionalParameters">Specifies zero or more (optional) additional parameters.
        /// The first string of the tuple is the key to set in the query string, the second is the value to set.
        /// E.g. "eml" (for e-mail), "custno" (for UID) or even "tid".</param>
        public static async Task<string> GetAttributeAsync(string attributeName, CancellationToken cancellationToken, params (string key, string value)[] additionalParameters)
        {
            // Reset on entry so Exception describes only this call.
            AttributeValueService.Exception = null;
            try
            {
                if (_httpClientName == null)
                    throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");

                // A new client is built per call and disposed afterwards.
                using (var httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
                {
                    // URLs are tried in order. Only HttpRequestException, including a non-success
                    // status, moves on to the next URL. Cancellation, a timeout or any other
                    // exception leaves the loop through the outer catch and returns null.
                    foreach (var scriptUrl in scriptUrls)
                    {
                        // Reset per attempt, so after the loop Exception holds only the last URL's
                        // failure.
                        AttributeValueService.Exception = null;

                        try
                        {
                            // Embed .pl script into URL
                            var query = System.Web.HttpUtility.ParseQueryString(string.Empty);
                            query.Add("name", attributeName);
                            // Entries with a blank key are skipped. A repeated key, including
                            // "name", is sent once per value.
                            foreach (var p in additionalParameters)
                            {
                                var key = p.key;
                                var value = p.value;
                                if (!string.IsNullOrWhiteSpace(key))
                                    query.Add(key, value);
                            }
                            var url = new Uri(scriptUrl + "?" + query.ToString());

                            var response = await httpClient.GetAsync(url, cancellationToken).ConfigureAwait(false);
                            // Turns a non-2xx status into HttpRequestException so the next URL is
                            // tried.
                            response.EnsureSuccessStatusCode();
                            return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        }
                        catch (HttpRequestException ex)
                        {
                            AttributeValueService.Exception = ex;
                            System.Diagnostics.Trace.WriteLine("Exception while querying " + scriptUrl + " : " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AttributeValueService.Exception = ex;
                System.Diagnostics.Trace.WriteLine("Exception in AttributeValueService.GetAttributeAsync: " + ex.Message);
            }

            // Null means every URL failed or an exception ended the call; the cause is in
            // Exception.
            return null;
        }

        /// <summary>
        /// Asynchronously queries a remote service which provides an attribute identified by a given key.
        /// </summary>
        /// <param name="attributeName">Specifies the requested attribute's key.</param>
        /// <param name="additionalParameters">Specifies zero or more (optional) additional parameters.
        /// The first string of the tuple is the key to set in the query string, the second is the value to set.
        /// E.g. "eml" (for e-mail), "custno" (for UID) or even "tid".</param>
        public static Task<string> GetAttributeAsync(string attributeName, params (string key, string value)[] additionalParameters)
        {
            // Cannot be cancelled.
            return GetAttributeAsync(attributeName, default, additionalParameters);
        }

        /// <summary>
        /// Asynchronously queries a remote service which provides an attribute identified by a given key.
        /// </summary>
        /// <param name="attributeName">Specifies the requested attribute's key.</param>
        /// <param name="additionalParameters">Specifies zero or more (optional) additional parameters.
        /// The first string of the tuple is the key to set in the query string, the second is the value to set.
        /// E.g. "eml" (for e-mail), "custno" (for UID) or even "tid".</param>
        public static Task<string> GetAttributeAsync(string attributeName, Dictionary<string, string> additionalParameters, CancellationToken cancellationToken)
        {
            AttributeValueService.Exception = null;

            try
            {
                // A null dictionary throws here; that is caught and yields a completed task with
                // null. Only synchronous errors are caught here; failures of the returned task are
                // handled inside the overload it calls.
                var tmpParamList = new List<(string key, string value)>(additionalParameters.Count);
                foreach (var p in additionalParameters)
                {
                    tmpParamList.Add((p.Key, p.Value));
                }
                return GetAttributeAsync(attributeName, cancellationToken, tmpParamList.ToArray());
            }
            catch (Exception e)
            {
                AttributeValueService.Exception = e;
                System.Diagnostics.Trace.WriteLine("Exception in AttributeValueService.GetAttributeAsync(Dictionary): " + e.Message);
            }

            return Task.FromResult<string>(null);
        }

        /// <summary>
        /// Asynchronously queries a remote service which provides an attribute identified by a given key.
        /// </summary>
        /// <param name="attributeName">Specifies the requested attribute's key.</param>
        /// <param name="additionalParameters">Specifies zero or more (optional) additional parameters.
        /// The first string of the tuple is the key to set in the query string, the second is the value to set.
        /// E.g. "eml" (for e-mail), "custno" (for UID) or even "tid".</param>
        public static Task<string> GetAttributeAsync(string attributeName, Dictionary<string, string> additionalParameters)
        {
            return GetAttributeAsync(attributeName, additionalParameters, default);
        }

        /// <summary>
        /// Asynchronously queries a remote service which provides an attribute identified by a given key.
        /// </summary>
        /// <param name="attributeName">Specifies the requested attribute's key.</param>
        /// <param name="cancellationToken">Specifies a token to cancel this request at an arbitrary moment.</param>
        /// <param name="additionalParameters">Specifies zero or more (optional) additional parameters.
        /// The first string of the tuple is the key to set in the query string, the second is the value to set.
        /// E.g. "eml" (for e-mail), "custno" (for UID) or even "tid".</param>
        public static async Task<ApiResult<string>> GetAttributeValue(string attributeName, CancellationToken cancellationToken, params (string key, string value)[] additionalParameters)
        {
            // Same lookup as GetAttributeAsync, but failures come back as an error result with a
            // message instead of null.
            AttributeValueService.Exception = null;
            try
            {
                // Returned without a URL, since no request was made.
                if (_httpClientName == null)
                    return ApiResult<string>.CreateErrorResult("Internal error: The attribute value service was not properly initialized!");

                using (var httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
                {
                    foreach (var scriptUrl in scriptUrls)
                    {
                        AttributeValueService.Exception = null;

                        try
                        {
                            // Embed .pl script into URL
                            var query = System.Web.HttpUtility.ParseQueryString(string.Empty);
                            query.Add("name", attributeName);
                            foreach (var p in additionalParameters)
                            {
                                var key = p.key;
                                var value = p.value;
                                if (!string.IsNullOrWhiteSpace(key))
                                    query.Add(key, value);
                            }
                            var url = new Uri(scriptUrl + "?" + query.ToString());

                            var response = await httpClient.GetAsync(url, cancellationToken).ConfigureAwait(false);
                            response.EnsureSuccessStatusCode();
                            var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                            return ApiResult<string>.CreateSuccessResult(content);
                        }
                        catch (HttpRequestException ex)
                        {
                            AttributeValueService.Exception = ex;
                            System.Diagnostics.Trace.WriteLine("Exception while querying " + scriptUrl + " : " + ex.Message);
                        }
                    }
                }

                // The message and URL always name the first URL, whichever URL failed last.
                if (AttributeValueService.Exception != null && AttributeValueService.Exception is HttpRequestException)
                    return ApiResult<string>.CreateErrorResult("Network error while accessing " + scriptUrls[0] + " : " + AttributeValueService.Exception.Message, scriptUrls[0]);

            }
            catch (Exception ex)
            {
                AttributeValueService.Exception = ex;
                System.Diagnostics.Trace.WriteLine("Exception in AttributeValueService.GetAttributeAsync: " + ex.Message);
            }
            // Reached after the outer catch, which has set Exception.
            return ApiResult<string>.CreateErrorResult(AttributeValueService.Exception.Message, scriptUrls[0]);
        }
    }
}
