using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;


namespace ValdeVan.FluidTools.Network
{
  /// <summary>
  /// Static client for part number lookup. Exception holds the last error and is reset at the start
  /// of Initialize and of each lookup, so read it right after a call.
  /// </summary>
  public class MaterialInformationService
  {
    private static string _httpClientName;
    private static string _serviceUrl;
    /// <summary> Exception if an error occured. </summary>
    public static Exception Exception { get; private set; }

    /// <summary> Initializes the HttpClient to call Materialdatainfo Service. This should also enable Proxy support. </summary>
    /// <param name="serviceUrl">Url for fetching mis-part-number</param>
    /// <returns> true on success </returns>
    public static bool Initialize(string serviceUrl, string apiKey)
    {
      Exception = null;
      try
      {
        _serviceUrl = serviceUrl;
        // The name depends only on serviceUrl, so a later apiKey for the same URL is ignored once
        // a client has been registered.
        _httpClientName = "MaterialInformationService: " + serviceUrl;
        if (HttpClientFactory.Instance.GetHttpClient(_httpClientName) == null)
        {
          HttpClientFactory.Instance.AddHttpClient(_httpClientName, client =>
          {
            client.DefaultRequestHeaders.Add("authorization", apiKey);
          }).WithTimeout(TimeSpan.FromSeconds(5)).WithProxy(HttpClientFactory.Instance.ProxyCredentialManager).WithRetry(3, 500);
        }
        return true;
      }
      catch (Exception ex)
      {
        Exception = ex;
      }
      return false;

    }

    /// <summary> Fetch the current mis-part-number for the given ident codes: </summary>
    /// <param name="identCode1">identCode1 e.g. SAME</param>
    /// <param name="identCode2">identCode2 e.g. 3CFF005712HJJL</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>the mis-part-number e.g. 10229085 or Null on error. Any error message can be extracted from the static property Exception.</returns>
    public static async Task<string> GetPartNumberFor(string identCode1, string identCode2, CancellationToken cancellationToken)
    {
      Exception = null;
      try
      {
        if (_httpClientName == null)
          throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");

        // An empty identCode1 returns null without a request and leaves Exception null. This lets
        // callers tell "no code given" from a failure.
        if (string.IsNullOrEmpty(identCode1))
          return null;

        using (HttpClient httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
        {
          // The ident codes are inserted without XML escaping, so a value containing markup
          // characters changes the request document.
          StringContent request = new StringContent($"<Envelope><Request><Value>Materials</Value></Request><Data><Ordercode><Part1>{identCode1}</Part1><Part2>{identCode2}</Part2></Ordercode></Data></Envelope>", Encoding.UTF8, "text/xml");
          // Replaces the Content-Type header so it carries no charset parameter; the body stays
          // UTF-8.
          request.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("text/xml");

          HttpResponseMessage serverResponse = await httpClient.PostAsync(_serviceUrl, request, cancellationToken).ConfigureAwait(false);

          serverResponse.EnsureSuccessStatusCode();
          return ExtractPartNumberFrom(await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false));
        }
      }
      catch (Exception ex)
      {
        Exception = ex;
      }
      return null;
    }

    /// <summary> Fetch the current mis-part-number for the given ident codes: </summary>
    /// <param name="identCode1">identCode1 e.g. SAME</param>
    /// <param name="identCode2">identCode2 e.g. 3CFF005712HJJL</param>
    /// <returns>the mis-part-number e.g. 10229085 or Null on error. Any error message can be extracted from the static property Exception.</returns>
    public static Task<string> GetPartNumberFor(string identCode1, string identCode2)
    {
      return GetPartNumberFor(identCode1, identCode2, default(CancellationToken));
    }


    private static string ExtractPartNumberFrom(string response)
    {
      if (string.IsNullOrWhiteSpace(response))
        return null;

      try
      {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(response);

        // response xml-data is empty but "Envelope/Message/Text[@Type='ERROR']" is not null

        string stringValue = doc.SelectSingleNode("Envelope/Data/Materials/Optimal")?.FirstChild?.Value?.TrimStart("0".ToCharArray());
        // When no part number is found, the service ERROR text is stored in Exception, but the
        // method still returns null rather than throwing.
        if (stringValue == null)
          Exception = new Exception("MIS-Service: " + doc.SelectSingleNode("Envelope/Message/Text[@Type='ERROR']")?.FirstChild?.Value);

        return stringValue;
      }
      catch (Exception)
      {
      }

      return null;
    }
  }
}
