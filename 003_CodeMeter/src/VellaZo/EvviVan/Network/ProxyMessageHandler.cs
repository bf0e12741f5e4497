using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace VellaZo.EvviVan.Network
{
    /// <summary>
    /// This <see cref="DelegatingHandler"/> class handles proxy authentication.
    /// It takes the <see cref="CredentialManager"/> which will ask for credential
    /// if proxy returns 407 Proxy Authentication Required.
    /// The inner handler should be <see cref="HttpClientHandler"/>.
    /// </summary>
    public class ProxyMessageHandler : DelegatingHandler
    {
        /// <summary>
        /// The object that takes care of saving and getting proxy credentails.
        /// </summary>
        public INetworkCredentialManager CredentialManager { get; set; }

        /// <summary>
        /// Creates an instance of <see cref="ProxyMessageHandler"/> class. The
        /// <paramref name="innerHandler"/> must be an instance of <see cref="HttpClientHandler"/>
        /// because we need to use its Proxy property.
        /// </summary>
        /// <param name="innerHandler">The initial instance of <see cref="HttpClientHandler"/>.</param>
        public ProxyMessageHandler(HttpClientHandler innerHandler)
            : base(innerHandler)
        {
            // Every request through the inner handler uses this proxy, which reads the system
            // proxy settings and takes the credentials set here.
            innerHandler.Proxy = _webProxy;
        }

        public int MaxNumberOfRetriesToGetCredentials { get; set; } = 3;
        /// <summary>
        /// Used for each attempt separately, so the whole call can take up to Timeout times the
        /// number of attempts.
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);

        protected async override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (this.CredentialManager != null)
            {
                // First try to load. we may have saved
                this.CredentialManager.LoadCredentials();
                if (this.CredentialManager.Credentials != null)
                {
                    _webProxy.Credentials = this.CredentialManager.Credentials;
                }
            }
            var numberOfTries = 0;
            HttpResponseMessage response = null;
            do
            {
                // Create the inner source
                using (var timeoutTokenSource = new CancellationTokenSource(this.Timeout))
                {
                    using (var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutTokenSource.Token))
                    {
                        try
                        {
                            response = await base.SendAsync(request, linkedTokenSource.Token).ConfigureAwait(false);
                        }
                        catch(HttpRequestException ex) when (IsProxyAuthenticationException(ex))
                        {
                            if (CredentialManager == null)
                            {
                                throw;
                            }
                            else if (CredentialManager.AskForCredentials() == true)
                            {
                                _webProxy.Credentials = this.CredentialManager.Credentials;
                            }
                            else
                            {
                                throw;
                            }

                            // With a maximum of 3, at most four prompts can happen before the
                            // exception is rethrown.
                            if (numberOfTries <= this.MaxNumberOfRetriesToGetCredentials)
                            {
                                numberOfTries++;
                            }
                            else
                            {
                                throw;
                            }
                        }
                        catch (OperationCanceledException) when (timeoutTokenSource.IsCancellationRequested)
                        {
                            throw new TimeoutException();
                        }
                    }
                }

                if (response != null)
                {
                    // Get credentials if needed
                    if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        // No manager to handle it? Nothing we can do.
                        if (this.CredentialManager == null)
                        {
                            return response;
                        }

                        // Clear out any response
                        if (numberOfTries <= this.MaxNumberOfRetriesToGetCredentials)
                        {
                            if (response.Content != null)
                            {
                                // The 407 body is read out so the connection can be reused for the
                                // next try.
                                await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                            }
                            numberOfTries++;
                        }
                        else
                        {
                            return response;
                        }

                        // Get the credentials
                        if (this.CredentialManager.AskForCredentials() == true)
                        {
                            // Store the user/pass combo in the WebProxy credentials. Because HttpClientHandler.Proxy
                            // will check this username/password collection BEFORE making a request to the proxy.
                            _webProxy.Credentials = this.CredentialManager.Credentials;
                        }
                        else
                        {
                            return response;
                        }
                    }
                    else
                    {
                        // No credentails error. Save credentials if needed and return the response.
                        if (this.CredentialManager != null && this.CredentialManager.CredentialsShouldBeSaved == true)
                        {
                            // Save
                            this.CredentialManager.SaveCredentials();
                        }
                        return response;
                    }
                }
            } while (numberOfTries <= this.MaxNumberOfRetriesToGetCredentials);
            // Only reached when the loop runs out without a response to return.
            throw new WebException("Failed to get a response from server.", WebExceptionStatus.ConnectFailure);
        }

        /// <summary>
        /// Finds a 407 only through the WebException that HttpClientHandler wraps inside
        /// HttpRequestException.
        /// </summary>
        private bool IsProxyAuthenticationException(HttpRequestException ex)
        {
            if (ex != null && ex.InnerException != null)
            {
                var innerException = ex.InnerException as WebException;
                if (innerException != null && innerException.Status == WebExceptionStatus.ProtocolError)
                {
                    var innerResponse = innerException.Response as HttpWebResponse;
                    if (innerResponse != null && innerResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private class WebProxy : IWebProxy
        {
            #region IWebProxy
            public Uri GetProxy(Uri destination)
            {
                return _systemProxy.GetProxy(destination);
            }

            public bool IsBypassed(Uri host)
            {
                return _systemProxy.IsBypassed(host);
            }

            /// <summary>
            /// Starts with the logged-on user's credentials, so proxies that accept Windows sign-in
            /// need no prompt.
            /// </summary>
            public ICredentials Credentials { get; set; } = CredentialCache.DefaultNetworkCredentials;

            private readonly IWebProxy _systemProxy = WebRequest.GetSystemWebProxy();

            #endregion
        }

        private readonly WebProxy _webProxy = new WebProxy();
    }
}
