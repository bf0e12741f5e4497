/*
 * Encrypts selected request parameters on the way out and decrypts the whole response body on the
 * way back, as a step in an HttpClient handler chain. For GET the parameters come from the URI
 * query and for other methods from a form-url-encoded body; listed names with non-blank values are
 * passed through the encrypt delegate and the request is rebuilt. After the inner handler answers,
 * the trimmed body goes through the decrypt delegate and replaces the content. Both directions are
 * skipped unless both delegates are set and the name list is non-empty. Request-side errors reach
 * the caller, while response-side errors are swallowed and leave the response as received.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Web;

namespace ValdeVan.FluidTools.Network
{
	public class EncryptionMessageHandler : DelegatingHandler
	{
		/// <summary>
		/// A null delegate or a null or empty name list turns the handler into a pass-through in
		/// both directions.
		/// </summary>
		public EncryptionMessageHandler(Func<string, string> encrypt, Func<string, string> decrypt, string[] parametersToEncrypt)
		{
            this.encrypt = encrypt;
            this.decrypt = decrypt;
            this.parametersToEncrypt = parametersToEncrypt;
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			// Encryption runs before the inner handlers, so they only see encrypted values.
			await EncryptRequest(request).ConfigureAwait(false);

			var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

			await DecryptResponse(response).ConfigureAwait(false);

			return response;
		}

		private async Task EncryptRequest(HttpRequestMessage request)
		{
            // Both delegates are required here, even though only encrypt is used on this side.
            if (encrypt == null || decrypt == null || parametersToEncrypt == null || parametersToEncrypt.Length == 0)
            {
                return;
            }

            // An error in reading or encrypting reaches the caller, so the request is not sent
            // with the listed parameters in plain text.
            var queryParameters = await ReadQueryParametersFrom(request).ConfigureAwait(false);
            // Parsing empty text yields an empty collection, so there is nothing to rewrite.
            if (queryParameters.Count == 0)
            {
                return;
            }

            // The request is rebuilt only when at least one value changed, so a request without
            // any listed parameter keeps its URI and content.
            var encryptedSome = EncryptParameters(queryParameters);
            if (!encryptedSome)
            {
                return;
            }

            UpdateRequest(request, queryParameters);
		}

		private static async Task<NameValueCollection> ReadQueryParametersFrom(HttpRequestMessage request)
		{
			string queryText;
			if (request.Method == HttpMethod.Get)
			{
				queryText = request.RequestUri.Query;
			}
			else
			{
				// Non-GET content is read as form-url-encoded text; without content there is
				// nothing to encrypt and the request is left unchanged.
				queryText = request.Content == null ? string.Empty : await request.Content.ReadAsStringAsync().ConfigureAwait(false);
			}

			return HttpUtility.ParseQueryString(queryText);
		}

		private bool EncryptParameters(NameValueCollection queryParameters)
		{
            var encryptedSome = false;
			foreach (var name in parametersToEncrypt)
			{
                // A repeated name such as "a=1&a=2" is read as the single value "1,2", which is
                // encrypted as one string and stored back as one value.
                if (string.IsNullOrWhiteSpace(name)){
				    continue;
                }

				var value = queryParameters[name];
				if (string.IsNullOrWhiteSpace(value))
				{
					continue;
				}

				var encryptedValue = encrypt(value);
				queryParameters[name] = encryptedValue;
                encryptedSome = true;
			}
            return encryptedSome;
		}

		private static void UpdateRequest(HttpRequestMessage request, NameValueCollection queryParameters)
		{
			if (request.Method == HttpMethod.Get)
			{
                request.RequestUri = new Uri(request.RequestUri.GetLeftPart(UriPartial.Path) + "?" + queryParameters.ToString());
                return;
            }

			// We will create a form-url encoded content from the values in parameters
			request.Content.Dispose();

			var dict = new Dictionary<string, string>();
			foreach (var key in queryParameters.AllKeys)
			{
                // Segments without a name, such as a bare "flag", have a null key and are not
                // carried into the new body.
                if (string.IsNullOrWhiteSpace(key))
                {
                    continue;
                }

                // AllKeys holds each name once, so Add cannot meet a duplicate.
                dict.Add(key, queryParameters[key]);
			}
			request.Content = new FormUrlEncodedContent(dict);
		}

		private async Task DecryptResponse(HttpResponseMessage response)
		{
            if (encrypt == null || decrypt == null || parametersToEncrypt == null || parametersToEncrypt.Length == 0)
            {
                return;
            }

            try
			{
                var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                responseContent = responseContent.Trim();
                if(!string.IsNullOrWhiteSpace(responseContent))
                {
                    // A null result from decrypt keeps the original content.
                    var decrypted = decrypt(responseContent);
                    if(decrypted != null)
                    {
                        // A missing Content-Type makes this throw; the catch below then leaves the
                        // original content in place.
                        var newContent = new StringContent(decrypted, Encoding.UTF8, response.Content.Headers.ContentType.MediaType);
                        // The old content is disposed only after its replacement is built.
                        response.Content.Dispose();
                        response.Content = newContent;
                    }
                }
			}
			catch (Exception)
			{ }
		}


        private readonly string[] parametersToEncrypt;
        private readonly Func<string, string> encrypt;
        private readonly Func<string, string> decrypt;
    }
}
