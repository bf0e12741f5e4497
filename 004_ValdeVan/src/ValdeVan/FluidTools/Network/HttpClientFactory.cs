/*
 * Keeps named client registrations in a process-wide singleton and builds a new HttpClient from
 * one on each request. AddHttpClient stores a handler builder and an optional configure callback
 * under a name. GetHttpClient asks that builder for a handler, wraps it in a client, applies
 * default headers and then runs the callback.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace ValdeVan.FluidTools.Network
{
	public class HttpClientFactory
	{
		public	string					UserAgent				{ get; set; }
		public INetworkCredentialManager	ProxyCredentialManager	{ get; set; }

		/// <summary>
		/// Shared by all callers; the constructor is protected, so other instances can only come
		/// from subclasses.
		/// </summary>
		public		static			HttpClientFactory	Instance = new HttpClientFactory();

		private readonly Dictionary<string, ClientConfiguration> _clientConfigurations = new Dictionary<string, ClientConfiguration>();

		protected HttpClientFactory()
		{
			UserAgent = "FluidDraw Professional/6.2";
		}

		public HttpMessageHandlerBuilder AddHttpClient(string name)
		{
			return AddHttpClient(name, null);
		}

		public HttpMessageHandlerBuilder AddHttpClient(string name, Action<HttpClient> configureClient)
		{
			// Empty names are refused. A name that is already registered makes Dictionary.Add
			// throw, which is caught, so both cases return null.
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}

			try
			{
				var httpMessageHandlerBuilder = new HttpMessageHandlerBuilder();

				var httpClientConfig = new ClientConfiguration
				{
					HttpMessageHandlerBuilder = httpMessageHandlerBuilder,
					ConfigureHttpClient = configureClient
				};

				_clientConfigurations.Add(name, httpClientConfig);

				return httpMessageHandlerBuilder;
			}
			catch (Exception)
			{
			}

			return null;
		}

		public HttpClient GetHttpClient(string name)
		{
			try
			{
				if ((_clientConfigurations != null) && !string.IsNullOrEmpty(name) && _clientConfigurations.TryGetValue(name, out var namedClientConfiguration))
				{
					var messageHandler = namedClientConfiguration.HttpMessageHandlerBuilder.Build();

					if (messageHandler != null)
					{
						// false: disposing the returned client does not dispose the handler it was
						// built with.
						var client = new HttpClient(messageHandler, false);

						if (!string.IsNullOrEmpty(UserAgent))
						{
							client.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", UserAgent);
						}

						client.DefaultRequestHeaders.Accept.ParseAdd("*/*");
						client.DefaultRequestHeaders.AcceptLanguage.ParseAdd("de, en");

						// Runs after the default headers are set, so the callback can change or
						// add to them.
						namedClientConfiguration.ConfigureHttpClient?.Invoke(client);

						return client;
					}
				}

			}
			catch (Exception)
			{
			}

			// Null for an unknown or empty name, a builder that returns no handler, or any
			// exception.
			return null;
		}

		private class ClientConfiguration
		{
			public HttpMessageHandlerBuilder		HttpMessageHandlerBuilder	{ get; set; }
			public Action<HttpClient>				ConfigureHttpClient			{ get; set; }
		}
	}
}
