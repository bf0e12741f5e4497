using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;

namespace ValdeVan.FluidTools.Network
{
	/// <summary>
	/// Sends through the system proxy. When the proxy answers 407, as a status or as an exception,
	/// it asks the credential manager for a login and sends again.
	/// </summary>
	public class ProxyMessageHandler : DelegatingHandler
	{
        public int MaxNumberOfRetriesToGetCredentials { get; set; } = 3;
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);

        /// <summary> A simple object to easily access the current credentials. </summary>
        public INetworkCredentialManager CredentialManager { get; set; }

        /// <summary> A simple object to easily update the 'WebProxy' from the <see cref="CredentialManager" />. </summary>
        private readonly WebProxy _webProxy = new WebProxy();


		public ProxyMessageHandler(HttpClientHandler innerHandler) : base(innerHandler)
		{
			// The inner handler keeps this proxy object, so credentials assigned to it later apply
			// to the next send without rebuilding the handler.
			innerHandler.Proxy = _webProxy;
		}


		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
            if (CredentialManager != null)
            {
                // Runs on every send. Stored credentials replace the proxy's only when found;
                // otherwise the earlier ones stay.
                CredentialManager.LoadCredentials();
                if (CredentialManager.Credentials != null)
                {
                    _webProxy.Credentials = CredentialManager.Credentials;
                }
            }

			int numberOfTries = 0;
			HttpResponseMessage response = null;
			do
			{
				// A new timeout source per attempt gives each resend the full Timeout instead of
				// sharing one budget.
				using (var timeoutTokenSource = new CancellationTokenSource(Timeout))
				{
					using (var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutTokenSource.Token))
					{
						try
						{
							response = await base.SendAsync(request, linkedTokenSource.Token).ConfigureAwait(false);
						}
						catch (HttpRequestException exception) when (IsProxyAuthenticationException(exception))
						{
							if (CredentialManager == null)
							{
								throw;
							}

							if (CredentialManager.AskForCredentials())
							{
								_webProxy.Credentials = CredentialManager.Credentials;
							}
							else
							{
								throw;
							}

							// The counter rises once per prompt. With the default of 3, a try that
							// pushes it to 4 ends the loop, and the WebException below is thrown.
							if(numberOfTries <= MaxNumberOfRetriesToGetCredentials)
                            {
								numberOfTries++;
                            }
							else
							{
								throw;
							}
						}
						catch (OperationCanceledException)
						{
							// Only this handler's own timeout becomes a TimeoutException; caller
							// cancellation is rethrown as is.
							if (timeoutTokenSource.IsCancellationRequested)
							{
								throw new TimeoutException();
							}
							/* Otherwise forward; cancellation work's like TPL says it should.
							 * See 'Cancellation in Managed Threads' */
							throw;
						}
					}
				}

				// Check response
				if (response != null)
				{
					if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
					{
						// Check for null to avoid unnecessary requests
						if (CredentialManager == null)
						{
							return response;
						}

						// Don't ask the user endlessly
						if (numberOfTries <= MaxNumberOfRetriesToGetCredentials)
						{
							// Read content to clear sent buffer
							if (response.Content != null)
							{
								await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
							}
							numberOfTries++;
						}
						else
						{
							return response;
						}

						if (CredentialManager.AskForCredentials())
						{
							_webProxy.Credentials = CredentialManager.Credentials;
						}
						else
						{
							return response;
						}
					}
					else
					{
                        // Save credentials if user selected it
                        if (CredentialManager != null && CredentialManager.CredentialsShouldBeSaved)
                        {
                            // Any status other than 407 counts as the login being accepted, so
                            // even error replies trigger the save.
                            CredentialManager.SaveCredentials();
                        }

                        // Success or another error, just return the response.
                        return response;
					}
				}
			}
			while (numberOfTries <= MaxNumberOfRetriesToGetCredentials);

			// This exception is consistent with what the HttpClient class would throw.
			throw new WebException("Failed to get a response from server.", WebExceptionStatus.ConnectFailure);
		}

		/// <summary>
		/// True only for a wrapped WebException carrying a 407 response; any other failure is not
		/// retried.
		/// </summary>
		private bool IsProxyAuthenticationException(HttpRequestException ex)
		{
			if (ex != null && ex.InnerException != null)
			{
				var webException = ex.InnerException as WebException;
				if (webException != null && webException.Status == WebExceptionStatus.ProtocolError)
				{
					var response = webException.Response as HttpWebResponse;
					if (response != null && response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
					{
						return true;
					}
				}
			}

			return false;
		}


		/// <summary>
		/// A container of proxy information and credentials. This class implements IWebProxy, 
		/// it can therefore be set in the 'Proxy' property of a 'WebRequest', like 'HttpWebRequest'.
		/// The standard 'HttpWebRequest' does not specify proxy credentials at all, meaning, unless 
		/// set otherwise, the request will not be allowed (there is however a large timeout before 
		/// further action is taken).
		///  
		/// To use, create a 'CredentialCache' (which is its own 'ICredentials') and add it to the 
		/// 'Credentials' property of this object.  
		/// </summary>
		private class WebProxy : IWebProxy
		{
			/// <summary>
			/// Until a login is loaded or entered, the proxy gets the process's default network
			/// credentials.
			/// </summary>
			public ICredentials Credentials { get; set; } = CredentialCache.DefaultNetworkCredentials;

			public Uri GetProxy(Uri destination)
			{
				return _systemProxy.GetProxy(destination);
			}

			public bool IsBypassed(Uri host)
			{
				return _systemProxy.IsBypassed(host);
			}

			/// <summary>
			/// Instead of creating a 'WebProxy' objects we simply piggy back on the one created by the OS.
			/// Also, this makes the default behavior identical to the standard implementation.
			/// </summary>
			private readonly IWebProxy _systemProxy = WebRequest.GetSystemWebProxy();
		}
	}
}
