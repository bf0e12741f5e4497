/*
 * Wraps a licensing web service behind one shared ApigeeCalls object and a result type,
 * CmApiResult<T>, which carries either deserialized data or error details. GetServiceInstance must
 * run first: it builds the singleton, whose constructor registers a named HttpClient with a base
 * address and an API key header in the shared HttpClientFactory. Each public call packs its
 * arguments into a small private request class and passes it, with an endpoint name, to
 * PerformRequest. PerformRequest posts the request as JSON and turns the reply into a success or
 * error result. Exceptions never escape the public calls: they are stored in the static Exception
 * property and returned as UnknownError results.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using System.Web.Script.Serialization;
using VellaZo.EvviVan.Network;

namespace CmApi
{
    /// <summary>
    /// Adds a service error code and a ticket id to the base result. The private constructor means
    /// instances come only from the static factory methods below, which hide the base class
    /// versions with new.
    /// </summary>
    public class CmApiResult<T> : ApiResult<T>
    {
        public ErrorCode ErrorCode { get; set; }

        /// <summary>
        /// Defaults to empty, but the five-argument CreateErrorResult always assigns it. Error
        /// results built by the shorter overloads therefore carry null here rather than the empty
        /// default.
        /// </summary>
        public string TicketId { get; set; } = "";

        private CmApiResult()
        {
        }

        /// <summary>
        /// Creates a result instance for a successful service call.
        /// </summary>
        public new static CmApiResult<T> CreateSuccessResult(T response)
        {
            return new CmApiResult<T>
            {
                ErrorCode = CmApi.ErrorCode.None, 
                IsSuccess = true, 
                Data = response
            };
        }

        /// <summary>
        /// Asynchronously creates a result instance from a failed server response.
        /// </summary>
        public new static async Task<CmApiResult<T>> CreateErrorResult(HttpResponseMessage serverResponse)
        {
            var apiResult = await ApiResult<T>.CreateErrorResult(serverResponse);
            // The base class reads the failed response into URL, message and HTML, and those
            // fields are copied here. ErrorCode is not assigned, so it keeps the default value of
            // the ErrorCode type.
            return new CmApiResult<T>
            {
                IsSuccess = apiResult.IsSuccess,
                Url = apiResult.Url,
                ErrorMessage = apiResult.ErrorMessage,
                ErrorResponseHtml = apiResult.ErrorResponseHtml
            };
        }

        /// <summary>
        /// Creates a result instance for a service call that finished with an error.
        /// The given parameters are unwrapped fields of an ApiResult instance. 
        /// </summary>
        public static CmApiResult<T> CreateErrorResult(ErrorCode errorCode, string message = null, string html = null, string url = null, string ticketId = null)
        {
            // All shorter error overloads funnel into this one. IsSuccess is always false and Data
            // is left unset.
            return new CmApiResult<T>{IsSuccess = false, Url = url, ErrorCode = errorCode, ErrorMessage = message, ErrorResponseHtml = html, TicketId = ticketId};
        }

        /// <summary>
        /// Creates a result instance for a service call that finished with an error.
        /// </summary>
        public static CmApiResult<T> CreateErrorResult(ErrorCode errorCode, string message, string url)
        {
            return CreateErrorResult(errorCode, message, null, url, null);
        }

        /// <summary>
        /// Creates a result instance for a service call that finished with an error.
        /// </summary>
        public static CmApiResult<T> CreateErrorResult(ErrorCode errorCode, string message)
        {
            return CreateErrorResult(errorCode, message, null, null, null);
        }

        /// <summary>
        /// Creates a result instance for a service call that finished with an error.
        /// </summary>
        public static CmApiResult<T> CreateErrorResult(ErrorCode errorCode)
        {
            return CreateErrorResult(errorCode, null, null, null, null);
        }
    }

    /// <summary>
    /// This class acts as a proxy to the APIGEE service and handles all calls.
    /// </summary>
	public class ApigeeCalls
    {
        #region Construction / Disposal

        /// <summary>
        /// Shared by every caller; once set, it is returned by all later GetServiceInstance calls.
        /// </summary>
        private static ApigeeCalls instance = null;
        /// <summary>
        /// Key under which the HttpClient is registered in the factory and fetched from it. It is
        /// set in the constructor and read by PerformRequest.
        /// </summary>
        private static string _httpClientName;

        /// <summary>
        /// Holds the exception from the most recent failing call. Every public method clears it on
        /// entry, and because it is static it reflects whichever call ran last.
        /// </summary>
        public static Exception Exception { get; private set; }

        /// <summary>
        /// Returns the single class instance.
        /// </summary>
        public static ApigeeCalls GetServiceInstance(string baseUrl, string apiKey) 
		{
            // Cleared first so that a null return can be told apart from a stale error. A null
            // result with Exception set means construction failed, for instance because baseUrl is
            // null or not an absolute URI.
            Exception = null;
            try
            {
                // After the first successful call the arguments are ignored, so a different
                // baseUrl or apiKey has no effect on the existing instance.
                if (instance != null)
                {
                    return instance;
                }

                // Make sure BaseAddress (of HttpClient) includes a trailing "/", otherwise
                // on .NET framework the provided path in HttpClient calls will be appended
                // to the BaseAddress instead of overriding the last segment, which is the
                // desired behavior on all platforms.
                if (!baseUrl.EndsWith("/"))
                {
                    // For example, a base ending in .../v2 becomes .../v2/, so posting to
                    // "activateLicense" targets .../v2/activateLicense.
                    baseUrl += "/";
                }

                instance = new ApigeeCalls(new Uri(baseUrl), apiKey);
                return instance;
            }
            catch (Exception e)
            {
                // The failure is kept in Exception and traced, and the caller gets null instead of
                // an exception.
                Exception = e;
                Trace.WriteLine("Exception in ApigeeCalls.GetServiceInstance: " + e.Message);
                return null;
            }
		}

        protected ApigeeCalls(Uri baseAddress, string apiKey)
        {
            _httpClientName = "SoftwareLicenseService";
            HttpClientFactory httpClientFactory = HttpClientFactory.Instance;

            // Create a HTTP client if not already available.
            if (httpClientFactory.GetHttpClient(_httpClientName) == null)
            {
                // WithProxy attaches the factory's ProxyCredentialManager to this client
                // registration.
                httpClientFactory
                    .AddHttpClient(_httpClientName, client =>
                    {
                        client.BaseAddress = baseAddress;
                        // Every request sent through this client carries the API key in the
                        // x-apikey header.
                        client.DefaultRequestHeaders.Add("x-apikey", apiKey);
                    })
                    .WithProxy(httpClientFactory.ProxyCredentialManager);
            }
        }

        #endregion

        #region private Api Classes

        /// <summary>
        /// Private request shapes whose lower-case property names become the JSON field names,
        /// since JavaScriptSerializer uses property names as keys.
        /// </summary>
        private class JsonGetTicketInformationRequest
        {
            public string id { get; set; }
        }
        private class JsonGetLicenseInformationFileRequest
        {
            public uint firmCode { get; set; }

            public string cmActId { get; set; }
        }
        /// <summary>
        /// Shared by activation, deactivation and the repeat-update call. Ids travel as
        /// semicolon-joined strings, and comment is always sent as an empty string because none of
        /// the calls below set it.
        /// </summary>
        private class JsonUpdateLicenseRequest
        {
            public string id { get; set; }
            public string ticketLicenseIds { get; set; }
            public uint firmCode { get; set; }

            public string cmActId { get; set; }
            public string cmSerial { get; set; }
            public string context { get; set; }
            public string comment { get; set; } = string.Empty;
        }
        private class JsonConfirmLicenseRequest
        {
            public string id { get; set; }
            public string cmSerial { get; set; }
            public string context { get; set; }
        }

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// The public call returns information about a Teldevel Flex Account order, based on
        /// it's unique identifier.
        /// </summary>
        public Task<CmApiResult<JsonTicketInformation>> GetTicketInformation(string ticketId)
        {
            // Overloads without a token pass default(CancellationToken), which can never be
            // cancelled.
            return GetTicketInformation(ticketId, default(CancellationToken));
        }

        /// <summary>
        /// The public call returns information about a Teldevel Flex Account order, based on
        /// it's unique identifier.
        /// </summary>
        public async Task<CmApiResult<JsonTicketInformation>> GetTicketInformation(string ticketId, CancellationToken cancellationToken)
        {
            Exception = null;
            try
            {
                JsonGetTicketInformationRequest requestBody = new JsonGetTicketInformationRequest()
                {
                    id = ticketId
                };

                // ConfigureAwait(false) lets the continuation run without returning to the
                // caller's synchronization context, for example a UI thread.
                return await PerformRequest<JsonTicketInformation>(requestBody, "ticketInformation", cancellationToken).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Exception = exception;
                Trace.WriteLine("Exception in ApigeeCalls.GetTicketInformation: " + exception.Message);
                // Any exception ends up here, including a cancellation raised by the token. It
                // becomes an UnknownError result whose message is prefixed with "Internal error:
                // ".
                return CmApiResult<JsonTicketInformation>.CreateErrorResult(ErrorCode.UnknownError, "Internal error: " + exception.Message);
            }
        }

        /// <summary>
        /// The public call returns a license information file (in Json format) for an 
        /// online update required by a CmContainer, based on the firmcode and serial 
        /// number.
        /// </summary>
        public Task<CmApiResult<JsonUpdate>> GetLicenseInformationFile(uint firmCode, string cmActId)
        {
            return GetLicenseInformationFile(firmCode, cmActId, default(CancellationToken));
        }

        /// <summary>
        /// The public call returns a license information file (in Json format) for an 
        /// online update required by a CmContainer, based on the firmcode and serial 
        /// number.
        /// </summary>
        public async Task<CmApiResult<JsonUpdate>> GetLicenseInformationFile(uint firmCode, string cmActId, CancellationToken cancellationToken)
        {
            Exception = null;
            try
            {
                JsonGetLicenseInformationFileRequest requestBody = new JsonGetLicenseInformationFileRequest()
                {
                    firmCode = firmCode,
                    cmActId = cmActId,
                };

                return await PerformRequest<JsonUpdate>(requestBody, "getLicenseInformationFile", cancellationToken).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Exception = exception;
                Trace.WriteLine("Exception in ApigeeCalls.GetLicenseInformationFile: " + exception.Message);
                return CmApiResult<JsonUpdate>.CreateErrorResult(ErrorCode.UnknownError, "Internal error: " + exception.Message);
            }
        }

        /// <summary>
        /// The public call processes an online license activation request.
        /// </summary>
        public Task<ApiResult<JsonUpdate>> ActivateLicense(List<string> ticketIds, uint firmCode, string contextFileContent, List<uint> licenseIds, string cmActId, string serial, string licenseUpdateType)
        {
            return ActivateLicense(ticketIds, firmCode, contextFileContent, licenseIds, cmActId, serial, licenseUpdateType, default(CancellationToken));
        }

        /// <summary>
        /// The public call processes an online license activation request.
        /// </summary>
        public async Task<ApiResult<JsonUpdate>> ActivateLicense(List<string> ticketIds, uint firmCode, string contextFileContent, List<uint> licenseIds, string cmActId, string serial, string licenseUpdateType, CancellationToken cancellationToken)
        {
            Exception = null;
            try
            {
                // The context file text is sent as Base64 of its UTF-8 bytes, so "ab" becomes
                // "YWI=". A null contextFileContent throws here and is reported as UnknownError.
                string contextData = Convert.ToBase64String(Encoding.UTF8.GetBytes(contextFileContent));
                // Lists are flattened with ';': ticket ids ["T1","T2"] become "T1;T2", and license
                // ids [3, 7] become "3;7". Empty lists give an empty string, and a null list
                // throws into the catch below.
                JsonUpdateLicenseRequest requestBody = new JsonUpdateLicenseRequest()
                {
                    id = string.Join(";", ticketIds),
                    ticketLicenseIds = string.Join(";", licenseIds),
                    firmCode = firmCode,
                    cmActId = cmActId,
                    context = contextData,
                    cmSerial = serial
                };

                // The awaited CmApiResult is returned as its base ApiResult, so callers must cast
                // it to read ErrorCode or TicketId.
                return await PerformRequest<JsonUpdate>(requestBody, "activateLicense", cancellationToken).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Exception = exception;
                Trace.WriteLine("Exception in ApigeeCalls.ActivateLicense: " + exception.Message);
                return CmApiResult<JsonUpdate>.CreateErrorResult(ErrorCode.UnknownError, "Internal error: " + exception.Message);
            }
        }

        /// <summary>
        /// The public call returns a license update file for the online deactivation 
        /// of a license.
        /// </summary>
        public Task<ApiResult<JsonUpdate>> DeactivateLicense(List<string> ticketIds, uint firmCode, string contextFileContent, List<uint> licenseIds, string cmActId, string serial)
        {
            return DeactivateLicense(ticketIds, firmCode, contextFileContent, licenseIds, cmActId, serial, default(CancellationToken));
        }

        /// <summary>
        /// The public call returns a license update file for the online deactivation 
        /// of a license.
        /// </summary>
        public async Task<ApiResult<JsonUpdate>> DeactivateLicense(List<string> ticketIds, uint firmCode, string contextFileContent, List<uint> licenseIds, string cmActId, string serial, CancellationToken cancellationToken)
        {
            Exception = null;
            try
            {
                string contextData = Convert.ToBase64String(Encoding.UTF8.GetBytes(contextFileContent));
                // Built exactly like the activation request; only the endpoint name passed to
                // PerformRequest differs.
                JsonUpdateLicenseRequest requestBody = new JsonUpdateLicenseRequest()
                {
                    id = string.Join(";", ticketIds),
                    ticketLicenseIds = string.Join(";", licenseIds),
                    firmCode = firmCode,
                    cmActId = cmActId,
                    context = contextData,
                    cmSerial = serial
                };

                return await PerformRequest<JsonUpdate>(requestBody, "deactivateLicense", cancellationToken).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Exception = exception;
                Trace.WriteLine("Exception in ApigeeCalls.DeactivateLicense: " + exception.Message);
                return CmApiResult<JsonUpdate>.CreateErrorResult(ErrorCode.UnknownError, "Internal error: " + exception.Message);
            }
        }

        /// <summary>
        /// The public call processes a confirmation of a successful online license activation.
        /// </summary>
        public Task<ApiResult<JsonConfirmation>> ConfirmLicenseUpdate(List<string> ticketIds, string serial, string contextFileContent)
        {
            return ConfirmLicenseUpdate(ticketIds, serial, contextFileContent, default(CancellationToken));
        }

        /// <summary>
        /// The public call processes a confirmation of a successful online license activation.
        /// </summary>
        public async Task<ApiResult<JsonConfirmation>> ConfirmLicenseUpdate(List<string> ticketIds, string serial, string contextFileContent, CancellationToken cancellationToken)
        {
            Exception = null;
            try
            {
                string base64EncodedContextData = Convert.ToBase64String(Encoding.UTF8.GetBytes(contextFileContent));
                // Only ticket ids, serial and context are sent; firm code and license ids are not
                // part of this request.
                JsonConfirmLicenseRequest requestBody = new JsonConfirmLicenseRequest()
                {
                    id = string.Join(";", ticketIds),
                    context = base64EncodedContextData,
                    cmSerial = serial
                };

                return await PerformRequest<JsonConfirmation>(requestBody, "confirmLicense", cancellationToken).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Exception = exception;
                Trace.WriteLine("Exception in ApigeeCalls.ConfirmLicenseUpdate: " + exception.Message);
                return CmApiResult<JsonConfirmation>.CreateErrorResult(ErrorCode.UnknownError, "Internal error: " + exception.Message);
            }
        }

        /// <summary>
        /// The public call renews an expired license update file and sends it again.
        /// </summary>
        public Task<ApiResult<JsonUpdate>> DoLicenseUpdateAgain(List<string> ticketIds, string serial)
        {
            return DoLicenseUpdateAgain(ticketIds, serial, default(CancellationToken));
        }

        /// <summary>
        /// The public call renews an expired license update file and sends it again.
        /// </summary>
        public async Task<ApiResult<JsonUpdate>> DoLicenseUpdateAgain(List<string> ticketIds, string serial, CancellationToken cancellationToken)
        {
            Exception = null;
            try
            {
                // Only id and cmSerial are filled. The remaining fields go out with their
                // defaults: firmCode as 0, the other strings as null and comment as empty.
                JsonUpdateLicenseRequest requestBody = new JsonUpdateLicenseRequest()
                {
                    id = string.Join(";", ticketIds),
                    cmSerial = serial
                };
                return await PerformRequest<JsonUpdate>(requestBody, "getLicenseUpdateFileAgain", cancellationToken).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Exception = exception;
                Trace.WriteLine("Exception in ApigeeCalls.DoLicenseUpdateAgain: " + exception.Message);
                return CmApiResult<JsonUpdate>.CreateErrorResult(ErrorCode.UnknownError, "Internal error: " + exception.Message);
            }
        }

        #endregion

        #region Private utility methods

        /// <summary>
        /// Performs a request against a given service asynchronously.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestBody"></param>
        /// <param name="apiMethod"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<CmApiResult<T>> PerformRequest<T>(object requestBody, string apiMethod, CancellationToken cancellationToken)
            where T : JsonMessage
        {
            // The request object is serialized with JavaScriptSerializer and sent as a UTF-8
            // application/json body. The same serializer later reads the reply into T, which must
            // derive from JsonMessage.
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            HttpContent httpContent = new StringContent(
                serializer.Serialize(requestBody),
                Encoding.UTF8,
                "application/json"
            );

            // Fetches the client the constructor registered under _httpClientName, so
            // GetServiceInstance must have succeeded first. If no client is found, the PostAsync
            // call below throws and the public method turns that into UnknownError.
            using (HttpClient httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
            {
                // apiMethod is a relative path resolved against the client's BaseAddress, such as
                // "confirmLicense".
                var responseMessage = await httpClient
                    .PostAsync(apiMethod, httpContent, cancellationToken)
                    .ConfigureAwait(false);

                // A reply counts as success only with a 2xx status and a JSON media type, compared
                // case-insensitively. A 200 reply served as text/html is therefore handed to
                // CreateErrorResult like any failed status.
                if (!responseMessage.IsSuccessStatusCode || !string.Equals(responseMessage.Content.Headers?.ContentType?.MediaType, "application/json", StringComparison.OrdinalIgnoreCase))
                {
                    return await CmApiResult<T>.CreateErrorResult(responseMessage).ConfigureAwait(false);
                }

                // The body is read as a string and deserialized into T. A malformed body throws,
                // and the calling public method reports it as UnknownError.
                var s = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                return CmApiResult<T>.CreateSuccessResult(serializer.Deserialize<T>(s));
            }
        }

        #endregion
    }
}
