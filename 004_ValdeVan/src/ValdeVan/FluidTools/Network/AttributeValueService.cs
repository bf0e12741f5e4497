/*
 * Fetches a named attribute value over HTTP from a fixed list of servers, trying them in order
 * until one answers with a success status. Initialize must run first: it registers a named client
 * with the shared HttpClientFactory and sets the client name that every lookup checks for. Each
 * lookup gets a new client from that registration and sends a GET request with the attribute name
 * and any extra key/value pairs in the query string. It returns the body of the first successful
 * response. Failures are not thrown: the last one is kept in the static Exception property, and
 * GetAttributeValue also wraps the outcome in an ApiResult.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace ValdeVan.FluidTools.Network
{
	public class AttributeValueService
	{
		/*** Which Servers to try. Will try next server if first is down or error.		 */
		protected static string[] scriptUrls = {
			"https://www.attributes.example/www/cgi/get_attribute_value.pl",
			"https://www.attributes-us.example/cgi/get_attribute_value.pl"
		};

		/// <summary>
		/// Holds the error from the latest call. Each public method resets it on entry, directly or
		/// through the overload it delegates to, so it only describes the last operation.
		/// </summary>
		public static	Exception	Exception			{ get; private set; } = null;

		private	static	string	_httpClientName = null;

		public static	bool	Initialize(Func<string, string> encrypt, Func<string, string> decrypt)
		{
			Exception = null;

			try
			{
				_httpClientName = "GetAttributeValueService";

				// A registration under this name may survive from an earlier call, so it is added
				// only once; the factory refuses a second AddHttpClient with the same name and
				// returns null.
				var httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName);
				if (null == httpClient)
				{
					// Every client built from this registration times out after 120 seconds and
					// uses the factory's proxy credential manager, with the retry and encryption
					// settings handled by HttpMessageHandlerBuilder.
					HttpClientFactory.Instance.
						AddHttpClient(_httpClientName).
						WithTimeout(TimeSpan.FromSeconds(120)).
						WithProxy(HttpClientFactory.Instance.ProxyCredentialManager).
						WithRetry(3, 500).
						WithEncryption(encrypt, decrypt, "tid");
				}

				return true;
			}
			catch (Exception ex)
			{
				Exception = ex;
			}

			return false;
		}

		public	static	async	Task<string>	GetAttributeAsync(string attributeName, CancellationToken cancellationToken, params (string key, string value)[] additionalParameters)
		{
			Exception = null;

			try
			{
				// Without Initialize the name is null; the exception thrown here is caught below,
				// stored in Exception, and the method returns null.
				if (_httpClientName is null)
				{
					throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");
				}

				// The factory builds a new client on each call, and it is disposed when the lookup
				// ends.
				using (var httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
				{
					// Only HttpRequestException moves on to the next server, whether from a
					// connection failure or a non-success status raised by
					// EnsureSuccessStatusCode. Any other exception, such as a cancellation, leaves
					// the loop through the outer catch.
					foreach (var scriptUrl in scriptUrls)
					{
						Exception = null;

						try
						{
							// An empty HttpUtility query collection whose ToString produces
							// URL-encoded pairs: for name "Color" and ("lang", "de") the request
							// URI becomes scriptUrl?name=Color&lang=de.
							var parameters = HttpUtility.ParseQueryString(string.Empty);
							parameters.Add("name", attributeName);

							foreach (var additionalParam in additionalParameters)
							{
								var key = additionalParam.key;
								var val = additionalParam.value;

								// Pairs with a blank key are dropped; values are added as given.
								if (!string.IsNullOrWhiteSpace(key))
								{
									parameters.Add(key, val);
								}
							}

							var uri = new Uri(scriptUrl + "?" + parameters);

							var responseMessage = await httpClient.GetAsync(uri, cancellationToken).ConfigureAwait(false);
							
							responseMessage.EnsureSuccessStatusCode();

							return await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
						}
						catch (HttpRequestException ex)
						{
							Exception = ex;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Exception = ex;
			}

			// Reached when every server failed or an exception escaped; Exception then holds the
			// last error.
			return null;
		}

		public	static	Task<string>	GetAttributeAsync(string attributeName, params (string key, string value)[] additionalParameters)
		{
			return GetAttributeAsync(attributeName, CancellationToken.None, additionalParameters);
		}

		public	static	Task<string>    GetAttributeAsync(string attributeName, Dictionary<string, string> additionalParameters, CancellationToken cancellationToken)
		{
			// Converts the dictionary into tuples and delegates. A null dictionary throws here;
			// the exception is caught and stored in Exception, and null is returned in place of a
			// task.
			Exception = null;

			try
			{
				var tempList = new List<(string, string)>(additionalParameters.Count);

				foreach (var item in additionalParameters)
				{
					tempList.Add((item.Key, item.Value));
				}

				return GetAttributeAsync(attributeName, cancellationToken, tempList.ToArray());
			}
			catch (Exception ex)
			{
				Exception = ex;
			}

			return null;
		}

		public	static	Task<string>    GetAttributeAsync(string attributeName, Dictionary<string, string> additionalParameters)
		{
			return GetAttributeAsync(attributeName, additionalParameters, CancellationToken.None);
		}

		public	static	async	Task<ApiResult<string>>	GetAttributeValue(string attributeName, CancellationToken cancellationToken, params (string key, string value)[] additionalParameters)
		{
			Exception = null;
			Exception lastError = null;

			try
			{
				if (_httpClientName is null)
				{
					return ApiResult<string>.CreateErrorResult("Internal error: The attribute value service was not properly initialized!");
				}

				using (var httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
				{
					foreach (var scriptUrl in scriptUrls)
					{
						Exception = null;

						try
						{
							var parameters = HttpUtility.ParseQueryString(string.Empty);
							parameters.Add("name", attributeName);

							foreach (var additionalParam in additionalParameters)
							{
								var key = additionalParam.key;
								var val = additionalParam.value;

								if (!string.IsNullOrWhiteSpace(key))
								{
									parameters.Add(key, val);
								}
							}

							var uri = new Uri(scriptUrl + "?" + parameters);

							var responseMessage = await httpClient.GetAsync(uri, cancellationToken).ConfigureAwait(false);

							responseMessage.EnsureSuccessStatusCode();

							var response = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

							return ApiResult<string>.CreateSuccessResult(response);
						}
						catch (HttpRequestException ex)
						{
							Exception = ex;
							lastError = ex;
						}
					}
				}
			
				// Reached only when every server failed with HttpRequestException. The message and
				// Url name the first server even when a later one gave the error.
				if (lastError is not null && lastError is HttpRequestException)
				{
					return ApiResult<string>.CreateErrorResult($"Network error while accessing {scriptUrls[0]} : {lastError.Message}", scriptUrls[0]);
				}
			}
			catch (Exception ex)
			{
				Exception = ex;
				lastError = ex;
			}

			// Outer-catch path: the message comes from the exception that escaped the loop, such
			// as a cancellation.
			return ApiResult<string>.CreateErrorResult(lastError.Message, scriptUrls[0]);
		}
	}
}
