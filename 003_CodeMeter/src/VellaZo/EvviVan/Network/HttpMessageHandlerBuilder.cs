using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace VellaZo.EvviVan.Network
{
    /// <summary>
    /// This class is used to build a pipline of message handlers that can be used with HttpClient.
    /// </summary>
    public class HttpMessageHandlerBuilder
    {
        /// <summary>
        /// Creates a new HttpMessageHandlerBuilder instance.
        /// </summary>
        internal HttpMessageHandlerBuilder()
        {
            // Gzip and deflate responses are unpacked by the primary handler, so handlers above it
            // see plain content.
            PrimaryHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // Added first, so after the reverse wiring in CreateHandlerPipeline it becomes the
            // outermost handler and runs before any handler added later.
            AdditionalHandlers.Add(new ExpectationFailedMessageHandler());
        }

        /// <summary>
        /// Sets a different <see cref="PrimaryHandler"/>.
        /// </summary>
        /// <param name="primary">The <see cref="HttpMessageHandler"/> to use.</param>
        /// <returns>The same <see cref="HttpMessageHandlerBuilder"/>.</returns>
        public HttpMessageHandlerBuilder WithPrimaryHttpMessageHandler(HttpClientHandler primary)
        {
            // A null argument keeps the current primary handler instead of clearing it, so the
            // chain always ends in a handler.
            if (primary != null)
            {
                PrimaryHandler = primary;
            }
            return this;
        }

        /// <summary>
        /// Uses the proxy credential manager to get and save proxy credentials.
        /// </summary>
        /// <param name="proxyCredentialManager">The object to use as proxy credential manager.</param>
        /// <returns>The same <see cref="HttpMessageHandlerBuilder"/>.</returns>
        public HttpMessageHandlerBuilder WithProxy(INetworkCredentialManager proxyCredentialManager)
        {
            _proxyCredentialsManager = proxyCredentialManager;
            return this;
        }

        /// <summary>
        /// Adds a message handler that retries the server call for certain number of times
        /// if the very first attempt fails.
        /// </summary>
        /// <param name="maxRetries">The maximum number of times to retry the call to server.</param>
        /// <param name="retryDelayInMilliseconds">The amount of time to wait before performing next retry. This is in milliseconds.</param>
        /// <returns>The same <see cref="HttpMessageHandlerBuilder"/>.</returns>
        public HttpMessageHandlerBuilder WithRetry(int maxRetries, int retryDelayInMilliseconds)
        {
            // Any failure here is only traced and the handler is skipped, so the call chain still
            // returns the builder.
            try
            {
                RetryMessageHandler handler = new RetryMessageHandler()
                {
                    MaxRetriesOnError = maxRetries,
                    RetryDelayInMilliseconds = retryDelayInMilliseconds
                };
                AdditionalHandlers.Add(handler);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in HttpMessageHandlerBuilder.WithRetryHandler: " + ex.Message);
            }
            return this;
        }

        /// <summary>
        /// Encrypts and decrypts the parameters to server (POST, PUT) and from server (GET) respectively
        /// if they are listed.
        /// </summary>
        /// <param name="parametersToEncrypt">The list of parameters to encrypt and decrypt.</param>
        /// <returns>The same <see cref="HttpMessageHandlerBuilder"/>.</returns>
        public HttpMessageHandlerBuilder WithEncryption(Func<string, string> encrypt, Func<string, string> decrypt, params string[] parametersToEncrypt)
        {
            // If the handler cannot be built, the failure is traced and rethrown, so the chain is
            // never built without encryption.
            try
            {
                EncryptionMessageHandler handler = new EncryptionMessageHandler(encrypt, decrypt, parametersToEncrypt);
                AdditionalHandlers.Add(handler);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in HttpMessageHandlerBuilder.WithEncryption: " + ex.Message);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Sets a timeout for the request.
        /// </summary>
        /// <param name="timeout">The timespan representing the timeout for the request.</param>
        public HttpMessageHandlerBuilder WithTimeout(TimeSpan timeout)
        {
            // TimeSpan.Zero means no timeout handler is added; any other value is applied either
            // to the proxy handler or to a separate timeout handler.
            _timeout = timeout;
            return this;
        }

        /// <summary>
        /// Returns the first <see cref="HttpMessageHandler"/> from the chain after building
        /// the chain by setting <see cref="DelegatingHandler.InnerHandler"/> to the appropriate value.
        /// </summary>
        /// <returns>The first <see cref="HttpMessageHandler"/> in the chain.</returns>
        internal HttpMessageHandler Build()
        {
            try
            {
                // The pipeline is built once and cached. Later changes to handlers, proxy or
                // timeout have no effect after the first Build.
                if (_messagingPipeline == null)
                {
                    _messagingPipeline = CreateHandlerPipeline();
                }
                return _messagingPipeline;
            }
            catch (Exception ex)
            {
                // A failed build returns null instead of throwing, so callers must check the
                // result.
                Trace.WriteLine("Exception in HttpMessageHandlerBuilder.Build: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Creates the messaging pipeline based on the <see cref="PrimaryHandler"/> and
        /// <see cref="AdditionalHandlers"/>.
        /// </summary>
        /// <returns>The first <see cref="HttpMessageHandler"/> in the chain.</returns>
        protected internal HttpMessageHandler CreateHandlerPipeline()
        {
            if (PrimaryHandler == null)
            {
                throw new ArgumentNullException("PrimaryHandler");
            }

            // Wire up the http calls to pre, post and primary handlers.
            // Start the chain with proxy handler, or primary handler if
            // proxy handler is not needed.
            HttpMessageHandler lastHandler;
            // The proxy handler takes the timeout itself because it retries inside one call; a
            // separate timeout handler would be added only when there is no proxy.
            if (_proxyCredentialsManager != null)
            {
                ProxyMessageHandler proxyHandler = new ProxyMessageHandler(PrimaryHandler)
                {
                    CredentialManager = _proxyCredentialsManager
                };
                if (_timeout != TimeSpan.Zero)
                {
                    proxyHandler.Timeout = _timeout;
                }
                lastHandler = proxyHandler;
            }
            else
            {
                lastHandler = PrimaryHandler;
                if (_timeout != TimeSpan.Zero)
                {
                    TimeoutMessageHandler timeoutHandler = new TimeoutMessageHandler()
                    {
                        Timeout = _timeout
                    };
                    // The timeout handler goes last in the list, so it ends up closest to the
                    // primary handler and times each single attempt, not the retries above it.
                    AdditionalHandlers.Add(timeoutHandler);
                }
            }
            if (AdditionalHandlers == null)
            {
                return lastHandler;
            }

            // Wire up other custom message handlers
            foreach (DelegatingHandler handler in AdditionalHandlers.Reverse())
            {
                if (handler != null)
                {
                    // A handler that already has an inner handler is in use elsewhere; reusing it
                    // would break that other chain.
                    if (handler.InnerHandler != null)
                    {
                        throw new InvalidOperationException("InnerHandler of the DelegatingHandler must be null!");
                    }
                    handler.InnerHandler = lastHandler;
                    lastHandler = handler;
                }
            }
            return lastHandler;
        }

        /// <summary>
        /// Gets the additional message handlers list.
        /// </summary>
        public IList<DelegatingHandler> AdditionalHandlers { get; } = new List<DelegatingHandler>();

        /// <summary>
        /// Gets the final primary HTTP Message handler. The default is a new instance of
        /// <see cref="HttpClientHandler"/>.
        /// </summary>
        public HttpClientHandler PrimaryHandler { get; private set; }= new HttpClientHandler();

        private HttpMessageHandler _messagingPipeline;
        private INetworkCredentialManager _proxyCredentialsManager;
        private TimeSpan _timeout = TimeSpan.Zero;
    }
}
