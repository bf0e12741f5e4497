using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;


namespace ValdeVan.FluidTools.Network
{
  /// <summary>
  /// Static client for remote IMX generation. Initialize must run first; every request method
  /// checks the stored client name and otherwise fails through its own error path.
  /// </summary>
  public class ImxRestService
  {
    private static string _httpClientName = null;

    /// <summary>
    /// Sets the BaseAddress and the apiKey as header. 
    /// </summary>
    /// <param name="baseAddress">BaseAddress of the service</param>
    /// <param name="apiKey">The Apigee ApiKey.</param>
    /// <returns>successful true/false</returns>
    public static bool Initialize(Uri baseAddress, string apiKey)
    {
      try
      {
        // The client name includes the base address, so a second Initialize with another address
        // registers a separate client and later calls use the newest one.
        _httpClientName = "ImxRestService: " + baseAddress.ToString();
        // A client already registered under this name is reused, so calling Initialize again with
        // the same address but a different apiKey keeps the first key.
        if (HttpClientFactory.Instance.GetHttpClient(_httpClientName) == null)
        {
          HttpClientFactory.Instance.AddHttpClient(_httpClientName, client =>
          {
            client.BaseAddress = baseAddress;
            // The apiKey is sent as the raw authorization header value, with no scheme prefix.
            client.DefaultRequestHeaders.Add("authorization", apiKey);
          }).WithTimeout(TimeSpan.FromSeconds(120)).WithProxy(HttpClientFactory.Instance.ProxyCredentialManager).WithRetry(3, 500);
        }
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Both values are copied into every start request as defaults of RequestData, so changing them
    /// affects later requests only.
    /// </summary>
    public static string RequestSystem = "FluidDraw";
    public static string P8Version = "V29";

    /// <summary> Start the generation of IMX. Returned is the uniqueId which will be needed for all following requests. </summary>
    /// <param name="fileNamePrefix">Prefix added to the filename at the beginning e.g. IMX_ZEG017_10bar_CTD</param>
    /// <param name="identCode1">Ident-Code part1 of the circuit symbol</param>
    /// <param name="identCode2">Ident-Code part2 of the circuit symbol</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>Result</returns>
    public static async Task<StartGenerationResult> StartGenerationAsync(string fileNamePrefix, string identCode1, string identCode2, CancellationToken cancellationToken)
    {
      // Any exception, including the missing-initialization one, makes this method return null
      // instead of a result, so callers must check for null besides IsSuccess.
      try
      {
        if (_httpClientName == null)
          throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");

        JsonStartGenerationRequest requestContent = new JsonStartGenerationRequest(fileNamePrefix, identCode1, identCode2);
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        StringContent jsonContent = new StringContent(serializer.Serialize(requestContent), Encoding.UTF8, "application/json");
        // Clears the charset parameter so the Content-Type is sent without a charset, while the
        // body is still encoded as UTF-8.
        jsonContent.Headers.ContentType.CharSet = string.Empty;

        HttpResponseMessage serverResponse;
        // The factory client is disposed after each request, so each call obtains its client from
        // the factory again.
        using (HttpClient httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
          serverResponse = await httpClient.PostAsync($"startgeneration", jsonContent, cancellationToken).ConfigureAwait(false);
        // The body is read before the status check because it is needed in both cases: as the
        // error text or as the JSON to deserialize.
        string serverResponseContent = await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
        if (!serverResponse.IsSuccessStatusCode)
          return StartGenerationResult.Error(serverResponseContent);

        return StartGenerationResult.Success(serializer.Deserialize<JsonStartGenerationResponse>(serverResponseContent));
      }
      catch (Exception)
      {
       
      }
      return null;
    }

    /// <summary> Start the generation of IMX. Returned is the uniqueId which will be needed for all following requests. </summary>
    /// <param name="fileNamePrefix">Prefix added to the filename at the beginning e.g. IMX_ZEG017_10bar_CTD</param>
    /// <param name="identCode1">Ident-Code part1 of the circuit symbol</param>
    /// <param name="identCode2">Ident-Code part2 of the circuit symbol</param>
    /// <returns>Result</returns>
    public static Task<StartGenerationResult> StartGenerationAsync(string fileNamePrefix, string identCode1, string identCode2)
    {
      return StartGenerationAsync(fileNamePrefix, identCode1, identCode2, default(CancellationToken));
    }

    #region Json data

    /// <summary> Result of the IMX service </summary>
    public class StartGenerationResult
    {
      /// <summary> Unique ID of this calculation </summary>
      public int UniqueId { get; private set; }

      /// <summary> True if the calculation was completed by the service </summary>
      public bool IsCompleted { get; private set; }

      /// <summary> True if no error occurred, so that the final steps file can be downloaded. </summary>
      public bool IsSuccess { get; private set; }

      /// <summary> Download-link to the generated file from imx, if IsSuccess is true otherwise empty. </summary>
      public string DownloadLink { get; private set; }

      /// <summary> Detailed error message, null on success or connection error etc. </summary>
      public string ErrorMessage { get; set; }

      /// <summary>
      /// Reads OutputFiles[0]; an empty or missing list throws here, and StartGenerationAsync then
      /// returns null.
      /// </summary>
      public static StartGenerationResult Success(JsonStartGenerationResponse serverResponse)
      {
        return new StartGenerationResult
        {
          UniqueId = serverResponse.StartGenerationResponse.StartGenerationResult.UniqueID,
          IsCompleted = serverResponse.StartGenerationResponse.StartGenerationResult.IsCompleted,
          IsSuccess = !serverResponse.StartGenerationResponse.StartGenerationResult.Error,
          DownloadLink = serverResponse.StartGenerationResponse.StartGenerationResult.OutputFiles[0].Link, 
          ErrorMessage = ExtractErrorMessageFrom(serverResponse)
        };
      }
      /// <summary>
      /// Builds a completed, failed result with UniqueId -1 and an empty link so callers never poll
      /// or download with it.
      /// </summary>
      public static StartGenerationResult Error(string jsonContent)
      {
        return new StartGenerationResult
        {
          UniqueId = -1, // error
          IsCompleted = true, // error
          IsSuccess = false, // error
          DownloadLink = string.Empty, // error
          ErrorMessage = ExtractErrorMessageFrom(jsonContent)
        };
      }
      /// <summary>
      /// Tries the two gateway error shapes in turn: top-level Code/Message first, then a Fault
      /// object. If neither applies or the text is not JSON, the raw body is returned unchanged.
      /// </summary>
      private static string ExtractErrorMessageFrom(string jsonContent)
      {
        try
        {
          JavaScriptSerializer serializer = new JavaScriptSerializer();
          ApigeeErrorResponse apigeeResponse = serializer.Deserialize<ApigeeErrorResponse>(jsonContent);
          if (!string.IsNullOrWhiteSpace(apigeeResponse.Code) || !string.IsNullOrWhiteSpace(apigeeResponse.Message))
            return "Apigee-Gateway-Error: " + apigeeResponse.Code + " " + apigeeResponse.Message;

          if (apigeeResponse.Fault != null)
            return "Apigee-Gateway-Error: " + apigeeResponse.Fault.Detail?.ErrorCode + " " + apigeeResponse.Fault.FaultString;
        }
        catch(Exception)
        {
          
        }

        return jsonContent;
      }

      /// <summary>
      /// Uses only the first state message. Returns null when there are none or when reading them
      /// throws, so a successful result normally has a null ErrorMessage.
      /// </summary>
      private static string ExtractErrorMessageFrom(JsonStartGenerationResponse serverResponse)
      {
        try
        {
          List<JsonStartGenerationResponse.StartGenerationResponseData.StartGenerationResultData.StateMessagesData> stateMessages = serverResponse.StartGenerationResponse.StartGenerationResult.StateMessages;
          if (stateMessages == null || stateMessages.Count == 0)
            return null;

          string errorMessage = "IMX-Service: " + stateMessages[0].Description + " " + stateMessages[0].Error_ID;

          string exceptionMessage = stateMessages[0].Exception;
          if (!string.IsNullOrWhiteSpace(exceptionMessage))
          {
            int beginDescriptor = exceptionMessage.IndexOf("<Description>", StringComparison.OrdinalIgnoreCase);
            int endDescriptor = exceptionMessage.IndexOf("</Description>", StringComparison.OrdinalIgnoreCase);
            if ((beginDescriptor != -1) && (endDescriptor != -1))
            {
              // Skips past the 13 characters of "<Description>". For
              // "<Description>Bad</Description>" the start index moves from 0 to 13 and the
              // substring is "Bad".
              beginDescriptor += 13;
              string exceptionDescriptionMessage = exceptionMessage.Substring(beginDescriptor, endDescriptor - beginDescriptor);
              if (!string.IsNullOrWhiteSpace(exceptionDescriptionMessage))
              {
                errorMessage += " ";
                errorMessage += exceptionDescriptionMessage;
              }
            }
          }
          // Collapses the double spaces left by empty Description or Error_ID parts. One pass
          // turns four spaces into two, not one.
          errorMessage = errorMessage.Replace("  ", " ");

          return errorMessage;
        }
        catch (Exception)
        {

        }
        return null;
      }
    }

    /// <summary>
    /// Property names and nesting are serialized as they stand and form the request JSON, so
    /// renaming any of them changes the wire format.
    /// </summary>
    public class JsonStartGenerationRequest
    {
      public StartGenerationData StartGeneration { get; set; }

      public JsonStartGenerationRequest(string fileNamePrefix, string identCode1, string identCode2)
      {
        StartGeneration = new StartGenerationData {
          _RequestData = new StartGenerationData.RequestData { FileName = fileNamePrefix, IDCode1 = identCode1, IDCode2 = identCode2, UserInfo = new StartGenerationData.RequestData.UserInfoData() },
        };
      }

      public class StartGenerationData
      {
        public RequestData _RequestData { get; set; }

        public class RequestData
        {
          public string FileName { get; set; }
          public string IDCode1 { get; set; }
          public string IDCode2 { get; set; }
          public string FileTyp { get; set; } = "IMX";
          public string P8Version { get; set; } = ImxRestService.P8Version;
          public string RequestSystem { get; set; } = ImxRestService.RequestSystem;
          public UserInfoData UserInfo { get; set; }

          public class UserInfoData
          {
            public string Company { get; set; } = "Zallevia";
            public string Country { get; set; } = "Germany";
            public string EMail { get; set; } = "support@valdevan.de";
            public string Name { get; set; } = "ValdeVan";
          }
        }
      }
    }

    public class JsonStartGenerationResponse
    {
      public StartGenerationResponseData StartGenerationResponse { get; set; }

      public class StartGenerationResponseData
      {
        public StartGenerationResultData StartGenerationResult { get; set; }

        public class StartGenerationResultData
        {
          public bool Error { get; set; }
          public bool IsCompleted { get; set; }
          public string Language { get; set; }
          public List<OutputFileData> OutputFiles { get; set; }
          public string ProjectPath { get; set; }
          public List<StateMessagesData> StateMessages { get; set; }
          public int UniqueID { get; set; }
          public class OutputFileData
          {
            public string Language { get; set; }
            public string Name { get; set; }
            public string Type { get; set; }
            public string Link { get; set; }
          }
          public class StateMessagesData
          {
            public string Caption { get; set; }
            public string Description { get; set; }
            public string Error_ID { get; set; }
            public string Exception { get; set; }
            public bool IsError { get; set; }
            public bool IsWarning { get; set; }
          }
        }
      }
    }

    /// <summary>
    /// Either Code/Message or Fault may be filled, depending on which gateway error shape the body
    /// has; the unused members stay null.
    /// </summary>
    public class ApigeeErrorResponse
    {
      public string Code { get; set; } // error

      public string Message { get; set; } // error
      public class FaultInfo
      {
        public string FaultString { get; set; } // error

        public FaultDetail Detail { get; set; }

        public class FaultDetail
        {
          public string ErrorCode { get; set; } // error
        }
      }

      public FaultInfo Fault { get; set; }
    }

   #endregion

    /// <summary> Checks on the completed property of IMX. </summary>
    /// <param name="uniqueId">unique id</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>true/false</returns>
    public static async Task<bool> IsCompletedAsync(int uniqueId, CancellationToken cancellationToken)
    {
      // Any failure, whether network, HTTP status or missing initialization, reports false, the
      // same as "not yet completed". A caller polling in a loop cannot tell a failure from pending
      // work.
      try
      {
        if (_httpClientName == null)
          throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");

        using (HttpClient httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
        {
          Uri requestUri = new Uri($"calculationstatebyid?UniqueID={uniqueId}", UriKind.Relative);
          HttpResponseMessage serverResponse = await httpClient.GetAsync(requestUri, cancellationToken).ConfigureAwait(false);
          serverResponse.EnsureSuccessStatusCode();

          // Matches the raw JSON text instead of deserializing it, so only a literal lower-case
          // true after "IsCompleted" counts. Whitespace around the colon is allowed.
          return Regex.Match(await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false),@"""IsCompleted""\s*?:\s*?true").Success;
        }
      }
      catch (Exception)
      {
      }
      return false;
    }

    /// <summary> Checks on the completed property of IMX. </summary>
    /// <param name="uniqueId">unique id</param>
    /// <returns>true/false</returns>
    public static Task<bool> IsCompletedAsync(int uniqueId)
    {
      return IsCompletedAsync(uniqueId, default(CancellationToken));
    }


    /// <summary> Downloads the final steps file. </summary>
    /// <param name="downloadLink">This download-link was returned by the startgeneration request.</param>
    /// <param name="filePath">File name to store the file name e.g. c:\\Temp\\temp.imx</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns> true on success </returns>
    public static async Task<bool> DownloadFileAsync(string downloadLink, string filePath, CancellationToken cancellationToken)
    {
      try
      {
        // An error HTTP status is reported as false and leaves the target file untouched.
        if (_httpClientName == null)
          throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");

        HttpResponseMessage fileResponse;
        using (HttpClient httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
          fileResponse = await httpClient.GetAsync(downloadLink, cancellationToken).ConfigureAwait(false);
        fileResponse.EnsureSuccessStatusCode();

        // FileMode.Create overwrites an existing file at filePath.
        using (FileStream fs = new FileStream(filePath, FileMode.Create))
          await fileResponse.Content.CopyToAsync(fs).ConfigureAwait(false);

        return true;
      }
      catch (Exception)
      {

      }
      return false;
    }
    /// <summary> Downloads the final steps file. </summary>
    /// <param name="downloadLink">This download-link was returned by the startgeneration request.</param>
    /// <param name="filePath">File name to store the file name e.g. c:\\Temp\\temp.imx</param>
    /// <returns> true on success </returns>
    public static Task<bool> DownloadFileAsync(string downloadLink, string filePath)
    {
      return DownloadFileAsync(downloadLink, filePath, default(CancellationToken));
    }
  }
}
