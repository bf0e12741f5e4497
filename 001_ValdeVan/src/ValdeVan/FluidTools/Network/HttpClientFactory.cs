using System;
using System.Collections.Generic;
using System.Net.Http;

namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// This is a simple implementation of the factory pattern for instantiation of <see cref="HttpClient"/> instances.
    /// </summary>
    public class HttpClientFactory
    {
        /// <summary>
        /// Global instance.
        /// </summary>
        public static HttpClientFactory Instance = new HttpClientFactory();

        /// <summary>
        /// One registered name maps to one handler builder, plus an optional hook that customises
        /// the client.
        /// </summary>
        private class ClientConfiguration
        {
            public HttpMessageHandlerBuilder HttpMessageHandlerBuilder { get; set; }

            public Action<HttpClient> ConfigureHttpClient { get; set; }
        }

        /// <summary>
        /// This dictionary is not synchronised, so registration is expected to happen before any
        /// concurrent GetHttpClient calls.
        /// </summary>
        private readonly Dictionary<string, ClientConfiguration> _clientConfigurations = new Dictionary<string, ClientConfiguration>();

        /// <summary>
        /// Gets or sets a user agent for requests.
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// Gets or sets the instance of the proxy credentials manager.
        /// </summary>
        public INetworkCredentialManager ProxyCredentialManager { get; set; }

        /// <summary>
        /// Hides the default constructor.
        /// </summary>
        protected HttpClientFactory()
        {
            this.UserAgent = "FluidDraw Professional/6.2";
        }

        /// <summary>
        /// Registers a new client configuration and returns its pipeline builder.
        /// You'll need to explicitly call the <see cref="HttpMessageHandlerBuilder.Build"/> method to construct the configured
        /// request pipeline!
        /// </summary>
        /// <param name="name">The arbitrary name for this client configuration used to identify the client instance.</param>
        /// <returns>The pipeline builder of the new configuration.</returns>
        public HttpMessageHandlerBuilder AddHttpClient(string name)
        {
            return AddHttpClient(name, (Action<HttpClient>)null);
        }

        /// <summary>
        /// Registers a new client configuration and returns its pipeline builder.
        /// </summary>
        /// <param name="name">The arbitrary name for this client configuration used to identify the client instance.</param>
        /// <param name="configureClient">Optional additional configuration of requests.</param>
        /// <returns>The pipeline builder of the new configuration.</returns>
        public HttpMessageHandlerBuilder AddHttpClient(string name, Action<HttpClient> configureClient)
        {
            // A null or empty name yields a null builder instead of throwing.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            try
            {
                var handlerBuilder = new HttpMessageHandlerBuilder();

                var configuration = new ClientConfiguration
                {
                    HttpMessageHandlerBuilder = handlerBuilder,
                    ConfigureHttpClient = configureClient
                };

                // Registering a name twice throws inside Add, the exception is swallowed, and the
                // method returns null.
                _clientConfigurations.Add(name, configuration);

                return handlerBuilder;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Creates a new <see cref="HttpClient"/> instance with the configuration identified by the given name.
        /// </summary>
        /// <param name="name">The name of the configuration used to create the client.</param>
        /// <returns>The new instance of the client.</returns>
        public HttpClient GetHttpClient(string name)
        {
            try
            {
                if (_clientConfigurations != null && !string.IsNullOrEmpty(name))
                {
                    if (_clientConfigurations.TryGetValue(name, out var configuration))
                    {
                        // Build caches the pipeline, so every client created under this name
                        // shares the same handler chain.
                        var messageHandler = configuration.HttpMessageHandlerBuilder.Build();

                        if (messageHandler != null)
                        {
                            // disposeHandler is false because the handlers are shared; disposing
                            // one client must not break the others.
                            var client = new HttpClient(messageHandler, disposeHandler: false);

                            if (!string.IsNullOrEmpty(this.UserAgent))
                            {
                                client.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", this.UserAgent);
                            }

                            // The default headers are applied before the custom hook runs, so the
                            // hook can change or add to them.
                            client.DefaultRequestHeaders.Accept.ParseAdd("*/*");
                            client.DefaultRequestHeaders.AcceptLanguage.ParseAdd("de, en");

                            configuration.ConfigureHttpClient?.Invoke(client);
                            return client;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached for an unknown name, a failed build or any exception, so callers must check
            // for null.
            return null;
        }
    }
}
