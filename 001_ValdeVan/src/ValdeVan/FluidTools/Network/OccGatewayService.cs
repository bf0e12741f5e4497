/*
 * Reads shopping-cart data from a gateway over HTTP. Initialize registers one named client per
 * base address, with the API key as a default header, and every later request fetches that client
 * by the stored name, so Initialize must run first. The two Get methods build lowercase relative
 * paths under the base address, add a bearer token to each request, and deserialize JSON bodies
 * into the nested response classes with JavaScriptSerializer. Failures reach callers as ApiResult
 * error results, built either from the HTTP response or from a caught exception's message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;



namespace ValdeVan.FluidTools.Network
{
  public class OccGatewayService
  {
    /// <summary>
    /// Key under which the named client is registered. It stays null until Initialize builds it,
    /// and the Get methods check for that.
    /// </summary>
    private static string _httpClientName = null;
    public static string RequestSystem = "FluidDraw";
    
    #region Json data
    #region get shopping cart header data
    /// <summary>
    /// Shape of the cart-list JSON. Property names must match the JSON keys for
    /// JavaScriptSerializer to fill them.
    /// </summary>
    public class JsonGetShoppingCartsHeadDataResponse
    {
      public List<Cart> Carts { get; set; }

      public class Cart
      {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTimeOffset SaveTime { get; set; }
        public UserData User { get; set; }
        public class UserData
        {
          public string Name { get; set; }
          public string Uid { get; set; }
        }
      }
    }
    #endregion get shopping cart header data

    #region get shopping cart position data
    public class JsonGetShoppingCartPositionDataResponse
    {
      public List<CartEntry> OrderEntries { get; set; }
      public class CartEntry
      {
        public int EntryNumber { get; set; }
        public int Quantity { get; set; }
        public string UnitCode { get; set; }
        public string UnitName { get; set; }
        public ProductData Product { get; set; }
        public List<ConfigurationInfo> ConfigurationInfos { get; set; }
        public string XStrokeLength { get; set; }
        /// <summary>
        /// Looks up a configuration value by label, comparing case-insensitively and returning the
        /// first match. A null or empty list, or no match, gives string.Empty, so callers can't
        /// tell a missing label from an empty value. A matching entry whose value is null returns
        /// null.
        /// </summary>
        public string GetConfigurationValue(string configurationLabel)
        {
          if ((ConfigurationInfos == null) || (ConfigurationInfos.Count == 0))
            return string.Empty;
          foreach (ConfigurationInfo configurationInfo in ConfigurationInfos)
          {
            if (string.Equals(configurationInfo.ConfigurationLabel, configurationLabel, StringComparison.OrdinalIgnoreCase))
              return configurationInfo.ConfigurationValue;
          }
          return string.Empty;
        }
        public class ProductData
        {
          public string Code { get; set; }
          public string Name { get; set; }
          public string OrderCode { get; set; }
          public string NumberContentUnits { get; set; }
          public string Unit { get; set; }
        }
        public class ConfigurationInfo
        {
          public string ConfigurationLabel { get; set; }
          public string ConfigurationValue { get; set; }
          public string ConfiguratorType { get; set; }
          public string Status { get; set; }
        }
      }
    }

    #endregion get shopping cart position data

    #endregion Json data

    /// <summary>
    /// Sets the BaseAddress and the apiKey as header. 
    /// </summary>
    /// <param name="baseAddress">BaseAddress of the gateway</param>
    /// <param name="apiKey">The Gateway ApiKey.</param>
    /// <returns>successful true/false</returns>
    public static bool Initialize(Uri baseAddress, string apiKey)
    {
      try
      {
        // The name includes the base address, so each distinct address gets its own client. A null
        // address throws here, and Initialize then returns false.
        _httpClientName = "OccGatewayService: " + baseAddress.ToString();
        // If a client under this name already exists, it is reused as is. A second call with the
        // same address but a different key therefore keeps the first key.
        if (HttpClientFactory.Instance.GetHttpClient(_httpClientName) == null)
        {
          HttpClientFactory.Instance.AddHttpClient(_httpClientName, client =>
          {
            client.BaseAddress = baseAddress;
            // The API key goes on every request from this client. The user's bearer token is added
            // per request in the Get methods.
            client.DefaultRequestHeaders.Add("x-apikey", apiKey);
          }).WithTimeout(TimeSpan.FromSeconds(120)).WithProxy(HttpClientFactory.Instance.ProxyCredentialManager).WithRetry(3, 1500);
        }

        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary> Get the shopping cart header data. </summary>
    /// <param name="userId">current signed in user id</param>
    /// <param name="country">current signed in country </param>
    /// <param name="accessToken">access token</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>Result</returns>
    public static async Task<ApiResult<JsonGetShoppingCartsHeadDataResponse>> GetShoppingCartHeadData(string userId, string country, string accessToken, CancellationToken cancellationToken)
    {
      try
      {
        if (_httpClientName == null)
          throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");

        HttpClient httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName);
        // The whole path is lowercased, user id included. For country "DE" and user "Ab12" it
        // becomes fox_de/users/ab12/carts, resolved against the BaseAddress set in Initialize.
        Uri requestUri = new Uri(("fox_" + country + "/users/" + userId + "/carts").ToLowerInvariant(), UriKind.Relative);
        using (HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Get, requestUri))
        {
          // Headers are set on the request message rather than on the shared client, so calls made
          // with different access tokens don't change each other's headers.
          requestMessage.Headers.Add("Accept", "application/json");
          requestMessage.Headers.Add("Authorization", "Bearer " + accessToken);
          using (HttpResponseMessage serverResponse = await httpClient.SendAsync(requestMessage).ConfigureAwait(false))
          {
            // A success status alone is not enough. A body whose media type isn't
            // application/json, or that has no Content-Type at all, is also turned into an error
            // result instead of being deserialized.
            if (!serverResponse.IsSuccessStatusCode || !string.Equals(serverResponse.Content.Headers?.ContentType?.MediaType, "application/json", StringComparison.OrdinalIgnoreCase))
              return await ApiResult<JsonGetShoppingCartsHeadDataResponse>.CreateErrorResult(serverResponse).ConfigureAwait(false);
            string serverResponseContent = await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return ApiResult<JsonGetShoppingCartsHeadDataResponse>.CreateSuccessResult(serializer.Deserialize<JsonGetShoppingCartsHeadDataResponse>(serverResponseContent));
          }
        }
      }
      catch(Exception ex)
      {
        // Any exception caught here becomes an error result prefixed "Internal error: ". This
        // includes the missing-Initialize exception and deserialization failures.
        return ApiResult<JsonGetShoppingCartsHeadDataResponse>.CreateErrorResult("Internal error: " + ex.Message);
      }
    }

    /// <summary> Get the shopping cart header data. </summary>
    /// <param name="userId">current signed in user id</param>
    /// <param name="country">current signed in country </param>
    /// <param name="accessToken">access token</param>
    /// <returns>Result</returns>
    public static Task<ApiResult<JsonGetShoppingCartsHeadDataResponse>> GetShoppingCartHeadData(string userId, string country, string accessToken)
    {
      // default(CancellationToken) is CancellationToken.None, a token that is never cancelled.
      return GetShoppingCartHeadData(userId, country, accessToken, default(CancellationToken));
    }

    /// <summary> Get the shopping cart position data. </summary>
    /// <param name="cartId">current Cart id</param>
    /// <param name="userId">current signed in user id</param>
    /// <param name="country">current signed in country </param>
    /// <param name="accessToken">access token</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>Result</returns>
    public static async Task<ApiResult<JsonGetShoppingCartPositionDataResponse>> GetShoppingCartPositionData(string cartId, string userId, string country, string accessToken, CancellationToken cancellationToken)
    {
      try
      {
        if (_httpClientName == null)
          throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");

        HttpClient httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName);
        string sAP = ("fox_" + country);
        // Uses the same lowercasing as the cart list, now with the cart id appended. Country "DE",
        // user "U1" and cart "C9" give fox_de/users/u1/carts/c9/entries.
        Uri requestUri = new Uri((sAP + "/users/" + userId + "/carts/" + cartId + "/entries").ToLowerInvariant(), UriKind.Relative);
        using (HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Get, requestUri))
        {
          requestMessage.Headers.Add("Accept", "application/json");
          requestMessage.Headers.Add("Authorization", "Bearer " + accessToken);
          using (HttpResponseMessage serverResponse = await httpClient.SendAsync(requestMessage).ConfigureAwait(false))
          {
            // Same status and media-type check as in GetShoppingCartHeadData. An error page served
            // with a success status still ends up as an error result.
            if (!serverResponse.IsSuccessStatusCode || !string.Equals(serverResponse.Content.Headers?.ContentType?.MediaType, "application/json", StringComparison.OrdinalIgnoreCase))
              return await ApiResult<JsonGetShoppingCartPositionDataResponse>.CreateErrorResult(serverResponse).ConfigureAwait(false);
            string serverResponseContent = await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return ApiResult<JsonGetShoppingCartPositionDataResponse>.CreateSuccessResult(serializer.Deserialize<JsonGetShoppingCartPositionDataResponse>(serverResponseContent));
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions are reported through the result with the "Internal error: " prefix, as in
        // GetShoppingCartHeadData.
        return ApiResult<JsonGetShoppingCartPositionDataResponse>.CreateErrorResult("Internal error: " + ex.Message);
      }
    }

    /// <summary> Get the shopping cart position data. </summary>
    /// <param name="cartId">current Cart id</param>
    /// <param name="userId">current signed in user id</param>
    /// <param name="country">current signed in country </param>
    /// <param name="accessToken">access token</param>
    /// <returns>Result</returns>
    public static Task<ApiResult<JsonGetShoppingCartPositionDataResponse>> GetShoppingCartPositionData(string cartId, string userId, string country, string accessToken)
    {
      return GetShoppingCartPositionData(cartId, userId, country, accessToken, default(CancellationToken));
    }

  }
}
