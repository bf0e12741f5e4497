using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Net.Http;

namespace VellaZo.EvviVan.Network
{
    /// <summary>
    /// Provides a simple factory class for <see cref="HttpClient"/> creation.
    /// </summary>
    public class HttpClientFactory
    {
        /// <summary>
        /// One configuration per logical name.
        /// </summary>
        private readonly Dictionary<string, ClientConfiguration> _clientConfigurations = new Dictionary<string, ClientConfiguration>();

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpClientFactory"/> class.
        /// </summary>
        protected HttpClientFactory()
        {
            UserAgent = "FluidDraw Professional/6.2";
        }

        /// <summary>
        /// Gets or sets the user agent of outgoing API requests.
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// An instance of the <see cref="HttpClientFactory"/> service
        /// which can be used to asynchronously call web services (our web API).
        /// </summary>
        public static HttpClientFactory Instance = new HttpClientFactory();

        /// <summary>
        /// Gets or sets a manager which should be used to retrieve the network credentials that represent
        /// the proxy credentials. Is applied whenever a HTTP client is created.
        /// </summary>
        public INetworkCredentialManager ProxyCredentialManager { get; set; }

        /// <summary>
        /// Adds a new HTTP client to the factory with the specified logical name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>Returns a <see cref="HttpMessageHandlerBuilder"/> which has to be used
        /// to add instances of <see cref="DelegatingHandler"/> to the inner handler stack which was passed into
        /// the <see cref="HttpClient"/> constructor.</returns>
        public HttpMessageHandlerBuilder AddHttpClient(string name)
        {
            return AddHttpClient(name, null);
        }

        /// <summary>
        /// Adds a new HTTP client to the factory with the specified logical name.
        /// </summary>
        /// <param name="name">Specifies the name of the client to add.</param>
        /// <param name="configureClient">Allows for further configuration of the <see cref="HttpClient"/>.</param>
        /// <returns>Returns a <see cref="HttpMessageHandlerBuilder"/> which has to be used
        /// to add instances of <see cref="DelegatingHandler"/> to the inner handler stack which was passed into
        /// the <see cref="HttpClient"/> constructor.</returns>
        public HttpMessageHandlerBuilder AddHttpClient(string name, Action<HttpClient> configureClient)
        {
            // A missing name gives null rather than an exception.
            if (string.IsNullOrEmpty(name))
                return null;
            try
            {
                var builder = new HttpMessageHandlerBuilder();
                var config = new ClientConfiguration()
                {
                    HttpMessageHandlerBuilder = builder,
                    ConfigureHttpClient = configureClient,
                };

                // A duplicate name makes Add throw; that is logged, the existing configuration is
                // kept, and null is returned, so chained builder calls on the result fail.
                _clientConfigurations.Add(name, config);
                return builder;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in HttpClientFactory.AddHttpClient: " + e.Message);
            }

            return null;
        }

        /// <summary>
        /// Returns a <see cref="HttpClient"/> which is ready to use, with the given logical name.
        /// </summary>
        /// <param name="name"></param>
        public HttpClient GetHttpClient(string name)
        {
            try
            {
                if (_clientConfigurations != null && !string.IsNullOrEmpty(name) && _clientConfigurations.TryGetValue(name, out ClientConfiguration config))
                {
                    var builder = config.HttpMessageHandlerBuilder;
                    // Every call builds a new handler chain and a new client, and the caller owns
                    // and disposes the client.
                    var messageHandler = builder.Build();
                    if (messageHandler != null)
                    {
                        // Passing false means disposing the client does not dispose the handler
                        // chain.
                        var client = new HttpClient(messageHandler, false);

                        // Set some common HTTP headers that should always be transmitted
                        if (!string.IsNullOrEmpty(UserAgent))
                            client.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", UserAgent);
                        client.DefaultRequestHeaders.Accept.ParseAdd("*/*");
                        // No quality values, so German and English are offered with equal
                        // preference.
                        client.DefaultRequestHeaders.AcceptLanguage.ParseAdd("de, en");

                        // Apply user defined configuration at last ... so he can overwrite our default configuration
                        config.ConfigureHttpClient?.Invoke(client);

                        return client;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in HttpClientFactory.GetHttpClient: " + e.Message);
            }

            // Null when the name is unknown, the builder yields no handler, or anything throws.
            return null;
        }

        /// <summary>
        /// Stores what is registered under one name; a client is created from it on each
        /// GetHttpClient call.
        /// </summary>
        private class ClientConfiguration
        {
            /// <summary>
            /// Gets or sets the <see cref="HttpMessageHandlerBuilder"/> for each configuration.
            /// </summary>
            public HttpMessageHandlerBuilder HttpMessageHandlerBuilder { get; set; }
            /// <summary>
            /// Gets or sets the method to be used to configure newly created <see cref="HttpClient"/> instances.
            /// </summary>
            public Action<HttpClient> ConfigureHttpClient { get; set; }
        }
    }
}
