using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// Base class for the construction of the messaging pipeline for a given <see cref="HttpClient"/> instance.
    ///
    /// Use this class to setup the steps to process and transform your messages before and after they're sent/received by a <see cref="HttpClient"/> instance.
    /// </summary>
    public class HttpMessageHandlerBuilder
    {
        private HttpMessageHandler _messagingPipeline = null;
        private INetworkCredentialManager _proxyCredentialsManager = null;
        private TimeSpan _timeout = TimeSpan.Zero;

        /// <summary>
        /// Gets the primary HTTP message handler to send the HTTP request to a server and gather the response.
        /// </summary>
        public HttpClientHandler PrimaryHandler { get; private set; } = new HttpClientHandler();

        /// <summary>
        /// Gets an enumeration of curretly configured <see cref="DelegatingHandler"/> instances.
        /// </summary>
        public IList<DelegatingHandler> AdditionalHandlers { get; } = new List<DelegatingHandler>();

        /// <summary>
        /// Constructor.
        /// </summary>
        internal HttpMessageHandlerBuilder()
        {
            // Applied only to the default handler; a handler passed to
            // WithPrimaryHttpMessageHandler keeps its own settings.
            this.PrimaryHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // This handler is added first, so it sits outermost and wraps every stage added
            // afterwards.
            this.AdditionalHandlers.Add(new ExpectationFailedMessageHandler());
        }

        /// <summary>
        /// Sets the primary HTTP message handler that's responsible for sending and gathering server responses.
        /// </summary>
        /// <param name="primary"><see cref="HttpClientHandler" /> implementation.</param>
        /// <returns>The configured, fluent pipeline builder.</returns>
        public HttpMessageHandlerBuilder WithPrimaryHttpMessageHandler(HttpClientHandler primary)
        {
            // A null argument is ignored and the current primary handler is kept.
            if (primary != null)
            {
                this.PrimaryHandler = primary;
            }

            return this;
        }

        /// <summary>
        /// Sets a proxy credentials manager if request has to be served through a proxy.
        /// </summary>
        /// <param name="proxyCredentialManager">Your proxy credentials manager instance.</param>
        /// <returns>The configured, fluent pipeline builder.</returns>
        public HttpMessageHandlerBuilder WithProxy(INetworkCredentialManager proxyCredentialManager)
        {
            this._proxyCredentialsManager = proxyCredentialManager;
            return this;
        }

        /// <summary>
        /// Configures how many times a request should be retried and how long it should wait before retry.
        /// </summary>
        /// <param name="maxRetries">The amount of retries.</param>
        /// <param name="retryDelayInMilliseconds">The delay between each retry.</param>
        public HttpMessageHandlerBuilder WithRetry(int maxRetries, int retryDelayInMilliseconds)
        {
            try
            {
                // Each call adds another retry stage; calling it twice nests one retry handler
                // inside the other.
                var retryHandler = new RetryMessageHandler
                {
                    MaxRequestAttempts = maxRetries,
                    DefaultRetryDelayInMilliseconds = retryDelayInMilliseconds
                };

                this.AdditionalHandlers.Add(retryHandler);
            }
            catch (Exception) { }

            return this;
        }

        /// <summary>
        /// Configures encryption of given HTTP parameters.
        /// </summary>
        /// <param name="encrypt">Function to encrypt a given HTTP parameter.</param>
        /// <param name="decrypt">Function to decrypt a given HTTP parameter.</param>
        /// <param name="parametersToEncrypt">List of HTTP parameters to encrypt before transferring and decrypt on your server side.</param>
        public HttpMessageHandlerBuilder WithEncryption(Func<string, string> encrypt, Func<string, string> decrypt, params string[] parametersToEncrypt)
        {
            try
            {
                // The position of this stage relative to retry follows the order of the With*
                // calls.
                var encryptionHandler = new EncryptionMessageHandler(encrypt, decrypt, parametersToEncrypt);

                this.AdditionalHandlers.Add(encryptionHandler);
            }
            catch (Exception) { }

            return this;
        }

        /// <summary>
        /// Configures a specific request timeout.
        /// </summary>
        /// <param name="timeout">The request timeout.</param>
        public HttpMessageHandlerBuilder WithTimeout(TimeSpan timeout)
        {
            // TimeSpan.Zero means no timeout, and no timeout stage is created for it.
            this._timeout = timeout;
            return this;
        }

        /// <summary>
        /// Constructs the actual HTTP pipeline.
        /// </summary>
        internal HttpMessageHandler Build()
        {
            try
            {
                // The pipeline is built only once; With* calls made after the first Build have no
                // effect on it.
                if (this._messagingPipeline == null)
                {
                    this._messagingPipeline = CreateHandlerPipeline();
                }

                return this._messagingPipeline;
            }
            catch (Exception) { }

            // A null return here is what makes GetHttpClient return null.
            return null;
        }

        protected internal HttpMessageHandler CreateHandlerPipeline()
        {
            if (this.PrimaryHandler == null)
            {
                throw new ArgumentNullException(nameof(this.PrimaryHandler));
            }

            HttpMessageHandler next;

            // The proxy stage wraps the primary handler directly, so it is always the innermost
            // delegating handler.
            if (this._proxyCredentialsManager != null)
            {
                var proxyHandler = new ProxyMessageHandler(this.PrimaryHandler)
                {
                    CredentialManager = this._proxyCredentialsManager
                };

                if (this._timeout != TimeSpan.Zero)
                {
                    proxyHandler.Timeout = this._timeout;
                }

                next = proxyHandler;
            }
            else
            {
                next = this.PrimaryHandler;

                // Only add an explicit timeout handler if the proxy handler is not used,
                // as the proxy handler applies the timeout itself.
                if (this._timeout != TimeSpan.Zero)
                {
                    var timeoutHandler = new TimeoutMessageHandler
                    {
                        Timeout = _timeout
                    };

                    // The timeout handler is appended last, so after reversal it lies innermost,
                    // just outside the primary handler.
                    this.AdditionalHandlers.Add(timeoutHandler);
                }
            }

            // Wire handlers up in reverse order starting with the innermost handler:
            if (this.AdditionalHandlers != null)
            {
                // The list is walked in reverse so that the first-added handler ends up outermost.
                // For example, with [A, B, T] the chain becomes A to B to T to primary.
                foreach (DelegatingHandler handler in this.AdditionalHandlers.Reverse())
                {
                    if (handler == null)
                    {
                        continue;
                    }

                    // A DelegatingHandler may be chained only once, and a handler that is already
                    // wired cannot be reused.
                    if (handler.InnerHandler != null)
                    {
                        throw new InvalidOperationException("InnerHandler of the DelegatingHandler must be null!");
                    }

                    handler.InnerHandler = next;
                    next = handler;
                }
            }

            return next;
        }
    }
}
