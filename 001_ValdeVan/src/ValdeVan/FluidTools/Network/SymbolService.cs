/*
 * Static client for the symbol service back end. Initialize registers a named HttpClient in the
 * shared HttpClientFactory, configured with the base address, an API key header, a 600-second
 * timeout, proxy credential handling and retries. The download methods then fetch that client by
 * name, build a url-encoded query, issue a GET against a path relative to the base address, and
 * buffer the body into a MemoryStream. Initialize must succeed before any download, because the
 * client name is static state shared by all callers. Download errors come back as ApiResult error
 * results rather than exceptions, and blank required input returns null.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Threading;

namespace ValdeVan.FluidTools.Network
{
    public class SymbolService
    {
        #region Data members
        /// <summary>
        /// Closed set of file ids: the constructor is private, so only the static instances below
        /// exist.
        /// </summary>
        public class DatabaseFiles
        {
            #region Known database files
            // These Ids are defined in the API (Go-between)
            public static readonly DatabaseFiles Index = new DatabaseFiles("fd7-files");		// index.json
            public static readonly DatabaseFiles Tables = new DatabaseFiles("fd7-dbx");		// symbol-tables-dbx.json
            public static readonly DatabaseFiles Catalog = new DatabaseFiles("fd7-db");    	// symbol-catalog-db.json
            public static readonly DatabaseFiles CatalogImages = new DatabaseFiles("fd7-dbi");	// symbol-catalog-dbi.json
            public static readonly DatabaseFiles Symbols = new DatabaseFiles("fd7-sym"); 	// symbol-geometry-sym.json
            public static readonly DatabaseFiles VariantSymbols = new DatabaseFiles("fd7-symx");// symbol-geometry-symx.json
            #endregion

            /// <summary>
            /// Sent as the fileId query parameter by GetDatabaseFile.
            /// </summary>
            public String RequestFileId { get; }

            private DatabaseFiles(String name)
            {
                RequestFileId = name;
            }

            /// <summary>
            /// Lets an instance be formatted directly as its id.
            /// </summary>
            public override string ToString()
            {
                return RequestFileId;
            }
        }
        #endregion


        /// <summary>
        /// Holds the exception caught by Initialize. The download methods reset it to null and
        /// report their own errors in the result instead.
        /// </summary>
        public static Exception Exception { get; private set; }

        /// <summary>
        /// Null until Initialize runs. It is keyed by base address, so each distinct address gets
        /// its own client entry in the factory.
        /// </summary>
        private static String _httpClientName;
        /// <summary>
        /// Initialize the symbol database service - this sets up the HTTP client details (ID, 
        /// base address, proxies, etc) that is used to collect information from the symbol service
        /// back-end (API accessed through the base address).
        /// </summary>
        /// <param name="apiKey">
        /// The API key is passed along in the HTTP header for each request to the back-end. For 
        /// a back-end deployed at 'azurewebsites.net' the key is passed as a standard
        /// 'x-functions-key', otherwise as 'authorization'.
        /// </param>
        public static Boolean Initialize(Uri baseAddress, String apiKey)
        {
            Exception = null;

            try
            {
                _httpClientName = $"SymbolService: {baseAddress.ToString()}";

                // A client is registered only once per name, so a later call with the same base
                // address but a different key keeps the first configuration.
                if (HttpClientFactory.Instance.GetHttpClient(_httpClientName) == null)
                {
                    // The client is set up with a 600-second timeout, proxy handling through the
                    // factory's credential manager, and WithRetry(3, 500) as called.
                    HttpClientFactory.Instance.AddHttpClient(_httpClientName,
                            client =>
                            {
                                client.BaseAddress = baseAddress;
                                // The header name is chosen by a substring test on the absolute
                                // URI.
                                if(baseAddress.AbsoluteUri.Contains("azurewebsites.net"))
                                {
                                    client.DefaultRequestHeaders.Add("x-functions-key", apiKey);
                                }else{
                                    client.DefaultRequestHeaders.Add("authorization", apiKey);
                                }
                            })
                        .WithTimeout(TimeSpan.FromSeconds(600))
                        .WithProxy(HttpClientFactory.Instance.ProxyCredentialManager)
                        .WithRetry(3, 500);               
                }
                // Returns true both when a client is newly registered and when one already exists.
                return true;
            }
            catch (Exception exc)
            {
                Exception = exc;
            }
            return false;
        }


        /// <summary>
        /// At least one of the two order codes or the part number is required; a symbol name alone
        /// is not enough.
        /// </summary>
        public static async Task<ApiResult<Stream>> GetPlanTypesFor(
            String orderCode1, String orderCode2, String partNumber, String symbolName,
            CancellationToken cancellationToken)
        {
            Exception = null;

            try
            {
                // The exception thrown here is caught below and returned as an "Internal error"
                // result, not rethrown.
                if (_httpClientName == null){
                        throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");
                }              
                if (String.IsNullOrWhiteSpace(orderCode1) && String.IsNullOrWhiteSpace(orderCode2) && String.IsNullOrWhiteSpace(partNumber))
                {
                    // This returns null rather than an ApiResult, so callers must check for null.
                    return null;
                }

                using (var httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName)) {
                    // Parsing an empty string gives a writable collection whose ToString
                    // url-encodes in insertion order; for example orderCode1 "A B" yields
                    // "orderCode1=A+B&format=FDCLP".
                    var queryParameters = HttpUtility.ParseQueryString(String.Empty);
                    if (!String.IsNullOrWhiteSpace(orderCode1)){
                        queryParameters["orderCode1"] = orderCode1;
                    }
                    if (!String.IsNullOrWhiteSpace(orderCode2)){
                        queryParameters["orderCode2"] = orderCode2;
                    }
                    if (!String.IsNullOrWhiteSpace(partNumber)){
                        queryParameters["partNumber"] = partNumber;
                    }
                    if (!String.IsNullOrWhiteSpace(symbolName)){
                        queryParameters["symbolName"] = symbolName;
                    }
                    queryParameters["format"] = "FDCLP";
                    var queryString = queryParameters.ToString();

                    var responseMsg = await httpClient.GetAsync($"diagrams?{queryString}", cancellationToken).ConfigureAwait(false);
                    // A non-success status becomes an error result built from the response.
                    if (!responseMsg.IsSuccessStatusCode)
                    {
                        return await ApiResult<Stream>.CreateErrorResult(responseMsg).ConfigureAwait(false);
                    }

                    // The whole body is buffered and rewound so the caller reads from the start.
                    // The caller owns the returned stream.
                    var ms = new MemoryStream();
                    await responseMsg.Content.CopyToAsync(ms).ConfigureAwait(false);
                    ms.Position = 0;
                    return ApiResult<Stream>.CreateSuccessResult(ms);
                }
            }
            catch (Exception exc)
            {
                // Any exception, including cancellation, becomes an error result carrying its
                // message.
                return ApiResult<Stream>.CreateErrorResult($"Internal error: {exc.Message}");
            }
        }

        /// <summary>
        /// Same request without cancellation.
        /// </summary>
        public static Task<ApiResult<Stream>> GetPlanTypesFor(
            String orderCode1, String orderCode2, String partNumber, String symbolName)
        {
            return GetPlanTypesFor(orderCode1, orderCode2, partNumber, symbolName, default(CancellationToken));
        }

        public static async Task<ApiResult<Stream>> GetDatabaseFile(
            DatabaseFiles databaseFileToDownload, int partIndex,
            String applicationName, String applicationVersion,
            CancellationToken cancellationToken)
        {
            Exception = null;

            try
            {
                if (_httpClientName == null)
                    throw new InvalidOperationException("Service must first be initialized with 'Initialize'!");
                // A null file or a blank id returns null, not an error result.
                if (databaseFileToDownload == null || String.IsNullOrWhiteSpace(databaseFileToDownload.RequestFileId))
                {
                    return null;
                }

                using (var httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
                {
                    var queryParameters = HttpUtility.ParseQueryString(String.Empty);
                    queryParameters["fileId"] = databaseFileToDownload.RequestFileId;
                    if (!String.IsNullOrWhiteSpace(applicationName))
                    {
                        queryParameters["appName"] = applicationName;
                    }

                    if (!String.IsNullOrWhiteSpace(applicationVersion))
                    {
                        queryParameters["appVersion"] = applicationVersion;
                    }

                    // partIndex is sent only when positive, so zero and negative values both
                    // request the default.
                    if (partIndex > 0)
                    {
                        queryParameters["partIndex"] = partIndex.ToString();
                    }

                    var queryString = queryParameters.ToString();

                    // Follows the same relative-path rules and buffering as the diagrams request.
                    var responseMsg = await httpClient.GetAsync($"files?{queryString}", cancellationToken).ConfigureAwait(false);
                    if (!responseMsg.IsSuccessStatusCode)
                    {
                        return await ApiResult<Stream>.CreateErrorResult(responseMsg).ConfigureAwait(false);
                    }

                    var ms = new MemoryStream();
                    await responseMsg.Content.CopyToAsync(ms).ConfigureAwait(false);
                    ms.Position = 0;
                    return ApiResult<Stream>.CreateSuccessResult(ms);
                }
            }
            catch (Exception exc)
            {
                return ApiResult<Stream>.CreateErrorResult($"Internal error: {exc.Message}");
            }
        }

        /// <summary>
        /// Same download without cancellation.
        /// </summary>
        public static Task<ApiResult<Stream>> DownloadDatabaseFile(DatabaseFiles databaseFileToDownload, int partIndex,
            String applicationName, String applicationVersion)
        {
            return GetDatabaseFile(databaseFileToDownload, partIndex, 
                applicationName, applicationVersion, 
                default(CancellationToken));
        }
    }
}
