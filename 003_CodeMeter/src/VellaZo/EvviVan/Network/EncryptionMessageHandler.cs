using System;
using System.Net.Http;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace VellaZo.EvviVan.Network
{
    /// <summary>
    /// Provides a HTTP message handler which encrypts and decrypts (GET) parameters and of HTTP requests responses respectively.
    /// </summary>
    public class EncryptionMessageHandler : DelegatingHandler
    {
        /// <summary>
        /// Encryption is active only when both functions and a non-empty parameter list are
        /// supplied.
        /// </summary>
        private readonly Func<string, string> encrypt;
        private readonly Func<string, string> decrypt;
        private readonly string[] parametersToEncrypt;

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptionMessageHandler"/> class.
        /// </summary>
        /// <param name="encrypt">Specifies a function which encrypts the given string.</param>
        /// <param name="decrypt">Specifies a function which decrypts an encrypted string.</param>
        /// <param name="parametersToEncrypt">Specifies an array of parameters to encrypt/decrypt.<br />
        /// E.g. parameters will be encrypted in a <b>GET</b> message only, if this parameter is supplied. Also valid for responses.</param>
        public EncryptionMessageHandler(Func<string, string> encrypt, Func<string, string> decrypt, string[] parametersToEncrypt)
        {
            this.encrypt = encrypt;
            this.decrypt = decrypt;
            this.parametersToEncrypt = parametersToEncrypt;
        }

        /// <summary>
        /// Sends the HTTP request with encryption handling.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Encryption errors are traced and passed on, so the request is not sent in plain text
            // if encrypting fails.
            await EncryptRequest(request);

            // Outgoing messages should be sent via this method
            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

            await DecryptResponse(response);

            return response;
        }

        /// <summary>
        /// Encryptes the GET string of a given HTTP message.
        /// </summary>
        private async Task EncryptRequest(HttpRequestMessage request)
        {
            // Without full configuration, requests and responses pass through untouched.
            if (encrypt == null || decrypt == null || parametersToEncrypt == null || parametersToEncrypt.Length == 0)
                return;

            try
            {
                var queryParams = await ReadQueryParametersFrom(request);
                if (queryParams.Count == 0)
                    return;
                // The request is rebuilt only if at least one value was replaced.
                if (EncryptParameters(queryParams) == false)
                    return;
                UpdateRequest(request, queryParams);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in EncryptionMessageHandler.EncryptRequest: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Reads the query string parameters from the given request.
        /// </summary>
        /// <param name="request">E.g. <see cref="HttpRequestMessage"/></param>
        /// <returns>Returns the list of query string parameters.
        /// The list may be empty if no parameters were defined.</returns>
        private static async Task<NameValueCollection> ReadQueryParametersFrom(HttpRequestMessage request)
        {
            string queryString;
            // Ah ... how convinient! GET requests contain the query parameters in the URL.
            if (request.Method == HttpMethod.Get)
                queryString = request.RequestUri.Query;
            else // On the other hand. POST and the likes contain the query parameters within the content (none without content).
                queryString = request.Content == null ? string.Empty : await request.Content.ReadAsStringAsync();

            return System.Web.HttpUtility.ParseQueryString(queryString);
        }

        /// <summary>
        /// Encrypts all parameters that have been defined to be encrypted in a given query string.
        /// </summary>
        /// <param name="queryParameters">Specifies the list of all query string parameters.
        /// Each parameter value will be encrypted, if it has to be encrypted (i.e. according to parameter key).</param>
        private bool EncryptParameters(NameValueCollection queryParameters)
        {
            bool encryptionTookPlace = false;
            foreach (var paramName in parametersToEncrypt)
            {
                if (!string.IsNullOrWhiteSpace(paramName))
                {
                    // For a repeated key the indexer joins the values with commas, so tid=a&tid=b
                    // is encrypted as "a,b" and sent as a single value.
                    var value = queryParameters[paramName];
                    // Blank values are left as they are.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        queryParameters[paramName] = encrypt(value);
                        encryptionTookPlace = true;
                    }
                }
            }
            return encryptionTookPlace;
        }

        /// <summary>
        /// Updates the given request with new encrypted query information.
        /// </summary>
        private static void UpdateRequest(HttpRequestMessage request, NameValueCollection queryParameters)
        {
            if (request.Method == HttpMethod.Get)
            {
                // Rebuilt from scheme through path, so any fragment is dropped and the query is
                // re-encoded.
                request.RequestUri = new Uri(request.RequestUri.GetLeftPart(UriPartial.Path) + "?" + queryParameters.ToString());
            }
            else
            {
                // The old body is disposed before being replaced. The new form body sets its own
                // form-urlencoded Content-Type, and entries without a key are dropped.
                request.Content.Dispose();
                var queryParamDict = new Dictionary<string, string>();
                foreach (var key in queryParameters.AllKeys)
                {
                    if (!string.IsNullOrWhiteSpace(key))
                        queryParamDict.Add(key, queryParameters[key]);
                }
                request.Content = new FormUrlEncodedContent(queryParamDict);
            }
        }

        /// <summary>
        /// Decrypts all parameters of a given HTTP response.
        /// </summary>
        private async Task DecryptResponse(HttpResponseMessage response)
        {
            // When configured, every response body is passed to decrypt, regardless of which
            // parameters were encrypted.
            if (encrypt == null || decrypt == null || parametersToEncrypt == null || parametersToEncrypt.Length == 0)
                return;

            try
            {
                var content = await response.Content.ReadAsStringAsync();
                // Surrounding whitespace is trimmed before decrypting.
                content = content.Trim();
                if (!string.IsNullOrWhiteSpace(content))
                {
                    var decryptedContent = decrypt(content);
                    // A null result from decrypt leaves the original body in place.
                    if (decryptedContent != null)
                    {
                        // Only the media type is carried over; the body is re-encoded as UTF-8.
                        // Without a Content-Type this throws, and the original body is kept.
                        var newContent = new StringContent(decryptedContent, Encoding.UTF8, response.Content.Headers.ContentType.MediaType);
                        response.Content.Dispose();
                        response.Content = newContent;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in EncryptionMessageHandler.DecryptResponse: " + e.Message);
            }
        }
    }
}
