/*
 * HTTP side of the license protocol. GetServerList downloads the server configuration from
 * fallback URLs. Connect sends an Init event and stores the returned token and secret, which
 * Login, StartLicenses and UpdateLicense require; Disconnect sends Quit. Every event goes through
 * QueryServer, which serializes the request to JSON in a query string and tries each listed
 * license server in turn. The named HTTP client retries, times out, and encrypts and decrypts
 * through Encrypt and Decrypt keyed with the server secret. Calls must run in order:
 * GetServerList, Connect, Login, then start and update.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;
using System.Web.Script.Serialization;
using System.Web;

namespace ValdeVan.FluidTools.Network.Rla
{
    public class RlaWebAccess : IRlaWebAccess
    {
        /// <summary>
        /// Tried in array order by GetServerList until one answers with a success status.
        /// </summary>
        private readonly string[] _getServerListUrls;

        /// <summary>
        /// Path appended to each license server base URL for every protocol request.
        /// </summary>
        private readonly string _serverSideScript;

        /// <summary>
        /// Name of the client registered with the shared HttpClientFactory; the constructor
        /// registers it only if no client with this name exists yet.
        /// </summary>
        private string _httpClientName;

        public string AppName { get; private set; }
        public string AppVersion { get; private set; }
        public bool SendNoSyncFlag { get; set; }
        public RlaCredentials CurrentCredentials { get; private set; }

        /// <summary>
        /// Set by Connect from the Init response and sent as the token query parameter. While it is
        /// empty or whitespace, the calls that need it fail before any network access.
        /// </summary>
        protected string _serverToken;
        /// <summary>
        /// Key for Encrypt and Decrypt; until Connect sets it, an empty string is used in its
        /// place.
        /// </summary>
        protected string _serverSecret;

        private readonly IRlaEncryptionProvider _encryptor;
        /// <summary>
        /// Filled by GetServerList. QueryServer takes its server URLs from here, so without it no
        /// protocol request is sent.
        /// </summary>
        private JsonGetServersResponse _serverConfiguration;

        /// <summary>
        /// Initialize the Connection object.
        /// </summary>
        /// <param name="appName">The name of the application</param>
        /// <param name="appVersion">The version of the application</param>
        /// <param name="serverListUrls">The urls to the end script.
        /// If the first url is not accessible the http class will fallback to its backup urls.</param>
        /// <param name="encryptionProvider">An IRlaEncryptionProvider object</param>
        /// <param name="serverSideScript">(Optional) Name of the server side script</param>
        /// <returns></returns>
        public static RlaWebAccess Initialize(string appName, string appVersion, string language, IRlaEncryptionProvider encryptionProvider, string[] serverListUrls = null, string serverSideScript = null)
        {
            try
            {
                // A null or empty URL list and a blank script name fall back to built-in defaults.
                // Any exception during construction makes this method return null instead of
                // throwing.
                if (serverListUrls == null || serverListUrls.Length == 0)
                {
                    serverListUrls = new string[]
                    {
                        "https://www.license-server-a.example/software/fluiddraw/rla/getservers.pl",
                        "https://www.license-server-b.example/software/fluiddraw/rla/getservers.pl"
                    };
                }

                if (string.IsNullOrWhiteSpace(serverSideScript))
                {
                    serverSideScript = "/software/fluiddraw/rla/updatelicense.pl";
                }

                return new RlaWebAccess(appName, appVersion, language, serverListUrls, encryptionProvider, serverSideScript);
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Default language code; the constructor always overwrites it with its argument, even when
        /// that is null.
        /// </summary>
        private string _language = "ENUS";

        protected RlaWebAccess(string appName, string appVersion, string language, string[] getServerListUrls, IRlaEncryptionProvider encryptionProvider, string serverSideScript)
        {
            AppName = appName;
            AppVersion = appVersion;
            _language = language;

            _getServerListUrls = getServerListUrls;
            _encryptor = encryptionProvider;
            // The Encrypt and Decrypt delegates registered below are this instance's methods, so
            // the client always uses this instance's current secret.
            _httpClientName = "RlaAccess-" + GetHashCode().ToString();
            _serverSideScript = serverSideScript;

            // Registration happens once per name. The client gets a 60-second timeout, the
            // factory's proxy credential manager, WithRetry(3, 500), and JSON encryption through
            // Encrypt and Decrypt.
            if (HttpClientFactory.Instance.GetHttpClient(_httpClientName) == null)
            {
                HttpClientFactory.Instance.AddHttpClient(_httpClientName)
                    .WithTimeout(TimeSpan.FromSeconds(60)) // 60 sec should be sufficient
                    .WithProxy(HttpClientFactory.Instance.ProxyCredentialManager)
                    .WithRetry(3, 500)
                    .WithEncryption(Encrypt, Decrypt, "json");
            }
        }

        /// <summary>
        /// Download the latest list of license servers.
        /// </summary>
        /// <param name="cancellationToken">CancellationToken</param>
        /// <returns></returns>
        public async Task<ApiResult<bool>> GetServerList(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Declared outside the try so the catch can report the last URL tried and any body
            // already read.
            string responseContent = string.Empty;
            string requestUrl = string.Empty;

            try
            {
                HttpResponseMessage response = null;
                using (var httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
                {
                    // Stops at the first URL with a success status, parses its JSON into the
                    // server configuration and returns. Failure statuses move on to the next URL.
                    foreach (var serverUrl in _getServerListUrls)
                    {
                        requestUrl = serverUrl;
                        response = await httpClient.GetAsync(serverUrl, cancellationToken).ConfigureAwait(false);
                        if (response.IsSuccessStatusCode)
                        {
                            responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                            var jsSerializer = new JavaScriptSerializer();
                            _serverConfiguration = jsSerializer.Deserialize<JsonGetServersResponse>(responseContent);
                            return ApiResult<bool>.CreateSuccessResult(true);
                        }
                    }

                    // Reached only when every URL answered with a failure status; the error is
                    // built from the last response.
                    return await ApiResult<bool>.CreateErrorResult(response).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
                // Network errors, cancellation and unparsable JSON all end here, with a generic
                // message, the body read so far and the URL tried.
                return ApiResult<bool>.CreateErrorResult("Received an unexpected response from the server!", responseContent, requestUrl);
            }
        }

        /// <summary>
        /// Connect to the license server.
        /// </summary>
        /// <returns>True on success</returns>
        public async Task<ApiResult<bool>> Connect(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Init is sent before any token is stored, so its query string carries no token
            // parameter on a first connect.
            var queryData = new EventRequest("Init")
            {
                AppName = AppName,
                AppVersion = AppVersion
            };

            var queryResult = await QueryServer<InitResponse>(_serverSideScript, queryData, cancellationToken).ConfigureAwait(false);
            if (!queryResult.IsSuccess)
            {
                return ApiResult<bool>.CreateErrorResult(queryResult.ErrorMessage, queryResult.ErrorResponseHtml, queryResult.Url);
            }

            // A non-zero Status is a server-side rejection. Its ErrorMessage becomes the error
            // text, or StatusMessage when that is null. Token and secret are stored only after a
            // zero status.
            if (queryResult.Data.Status != 0)
            {
                return ApiResult<bool>.CreateErrorResult(queryResult.Data.ErrorMessage ?? queryResult.Data.StatusMessage);
            }

            _serverToken = queryResult.Data.Token;
            _serverSecret = queryResult.Data.Secret;

            return ApiResult<bool>.CreateSuccessResult(true);
        }

        /// <summary>
        /// Disconnect from the license server.
        /// </summary>
        /// <returns>True on success</returns>
        public async Task<ApiResult<bool>> Disconnect(CancellationToken cancellationToken = default(CancellationToken))
        {
            EventRequest queryData = new EventRequest("Quit")
            {
                AppName = AppName,
                AppVersion = AppVersion
            };

            var queryResult = await QueryServer<RlaResponse>(_serverSideScript, queryData, cancellationToken).ConfigureAwait(false);
            if (!queryResult.IsSuccess)
            {
                return ApiResult<bool>.CreateErrorResult(queryResult.ErrorMessage, queryResult.ErrorResponseHtml, queryResult.Url);
            }

            if (queryResult.Data.Status != 0)
            {
                return ApiResult<bool>.CreateErrorResult(queryResult.Data.ErrorMessage ?? queryResult.Data.StatusMessage);
            }

            return ApiResult<bool>.CreateSuccessResult(true);
        }

        /// <summary>
        /// Log in with given credentials.
        /// </summary>
        /// <param name="cred">Credentials to log in with.</param>
        /// <returns>The license information on success</returns>
        public async Task<ApiResult<LicenseInfoResponse>> Login(RlaCredentials cred, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (string.IsNullOrWhiteSpace(_serverToken) || string.IsNullOrWhiteSpace(_serverSecret))
            {
                return ApiResult<LicenseInfoResponse>.CreateErrorResult("Connect hast to be called first!");
            }

            if (cred == null)
            {
                return ApiResult<LicenseInfoResponse>.CreateErrorResult("Credentials missing!");
            }

            // The process id is read again here rather than taken from cred.ProcessId. The
            // language comes from this instance and the time zone id from the local machine.
            var queryData = new InfoRequest()
            {
                AppName = AppName,
                AppVersion = AppVersion,
                User = cred.UserId,
                Name = cred.UserName,
                Group = cred.GroupName,
                Password = cred.GroupPassword,
                Proc = Process.GetCurrentProcess().Id.ToString(),
                Language = _language,
                TimeZone = TimeZoneInfo.Local.Id
            };

            var queryResult = await QueryServer<LicenseInfoResponse>(_serverSideScript, queryData, cancellationToken).ConfigureAwait(false);
            if (!queryResult.IsSuccess)
            {
                return ApiResult<LicenseInfoResponse>.CreateErrorResult(queryResult.ErrorMessage, queryResult.ErrorResponseHtml, queryResult.Url);
            }

            if (queryResult.Data.Status != 0)
            {
                return ApiResult<LicenseInfoResponse>.CreateErrorResult(queryResult.Data.ErrorMessage ?? queryResult.Data.StatusMessage);
            }

            // Stored only after a successful login; UpdateLicense reads the process id and user id
            // from here.
            CurrentCredentials = cred;

            return ApiResult<LicenseInfoResponse>.CreateSuccessResult(queryResult.Data);
        }

        /// <summary>
        /// Try to start the license(s) with the specified product code(s).
        /// </summary>
        /// <param name="productCodes">The product codes of the license to start.</param>
        /// <returns>The start response of the server.</returns>
        public async Task<ApiResult<StartResponse>> StartLicenses(List<string> productCodes, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (string.IsNullOrWhiteSpace(_serverToken) || string.IsNullOrWhiteSpace(_serverSecret))
            {
                return ApiResult<StartResponse>.CreateErrorResult("Connect hast to be called first!");
            }

            var queryData = new StartRequest(productCodes)
            {
                AppName = AppName,
                AppVersion = AppVersion
            };

            var queryResult = await QueryServer<StartResponse>(_serverSideScript, queryData, cancellationToken).ConfigureAwait(false);
            if (!queryResult.IsSuccess)
            {
                return ApiResult<StartResponse>.CreateErrorResult(queryResult.ErrorMessage, queryResult.ErrorResponseHtml, queryResult.Url);
            }

            if (queryResult.Data.Status != 0)
            {
                return ApiResult<StartResponse>.CreateErrorResult(queryResult.Data.ErrorMessage ?? queryResult.Data.StatusMessage);
            }

            return ApiResult<StartResponse>.CreateSuccessResult(queryResult.Data);
        }

        /// <summary>
        /// Check the license for changes
        /// </summary>
        /// <param name="arrayIndex">Index</param>
        /// <returns></returns>
        public async Task<ApiResult<(int, string)>> UpdateLicense(int arrayIndex, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (string.IsNullOrWhiteSpace(_serverToken) || string.IsNullOrWhiteSpace(_serverSecret))
            {
                return ApiResult<(int, string)>.CreateErrorResult("Connect hast to be called first!");
            }

            // The index is encrypted together with the process id and user id from the last
            // successful Login, so Login must have succeeded before this call.
            var encIndex = _encryptor.EncryptIndex(arrayIndex, CurrentCredentials.ProcessId, CurrentCredentials.UserId);

            var queryData = new UpdateRequest(encIndex)
            {
                AppName = AppName,
                AppVersion = AppVersion
            };

            var queryResult = await QueryServer<UpdateResponse>(_serverSideScript, queryData, cancellationToken).ConfigureAwait(false);
            if (!queryResult.IsSuccess)
            {
                return ApiResult<(int, string)>.CreateErrorResult(queryResult.ErrorMessage, queryResult.ErrorResponseHtml, queryResult.Url);
            }

            if (queryResult.Data.Status != 0)
            {
                return ApiResult<(int, string)>.CreateErrorResult(queryResult.Data.ErrorMessage ?? queryResult.Data.StatusMessage);
            }

            var encData = queryResult.Data.Data;
            // The server's Data field is decrypted with the user id into the (index, text) pair
            // that RlaClientEx checks against the requested index.
            return ApiResult<(int, string)>.CreateSuccessResult(_encryptor.DecryptIndex(encData, CurrentCredentials.UserId));
        }

        /// <summary>
        /// Query the license server
        /// </summary>
        /// <typeparam name="ReturnT">Type of the expected result (must be derived from RlaResponse)</typeparam>
        /// <param name="serverScript">Server script to query from</param>
        /// <param name="jsonQuery">JSON Query that is processed by the server</param>
        /// <returns>result</returns>
        private async Task<ApiResult<ReturnT>> QueryServer<ReturnT>(string serverScript, object jsonQuery, CancellationToken cancellationToken = default(CancellationToken)) where ReturnT : RlaResponse
        {
            string requestUrl = string.Empty;
            string responseContent = string.Empty;

            try
            {
                HttpResponseMessage response = null;
                using (var httpClient = HttpClientFactory.Instance.GetHttpClient(_httpClientName))
                {
                    // Servers are tried in list order and the first success status wins; the query
                    // string is rebuilt for each server with the same content.
                    foreach (var serverUrl in GetLicenseServers())
                    {
                        var queryString = CreateQueryString(jsonQuery);
                        requestUrl = serverUrl + serverScript + "?" + queryString;
                        response = await httpClient.GetAsync(requestUrl, cancellationToken).ConfigureAwait(false);
                        if (response.IsSuccessStatusCode)
                        {
                            responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                            var jsSerializer = new JavaScriptSerializer();
                            // The typed response is returned even when its Status is non-zero; the
                            // public callers check Status themselves.
                            return ApiResult<ReturnT>.CreateSuccessResult(jsSerializer.Deserialize<ReturnT>(responseContent));
                        }
                    }

                    return await ApiResult<ReturnT>.CreateErrorResult(response).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
                return ApiResult<ReturnT>.CreateErrorResult("Received an unexpected response from the server!", responseContent, requestUrl);
            }
        }

        /// <summary>
        /// Enumerate the license servers of the server list
        /// </summary>
        /// <returns></returns>
        private IEnumerable<string> GetLicenseServers()
        {
            // Yields nothing when no configuration or license list has been loaded.
            if (_serverConfiguration?.ServerList?.License != null)
            {
                foreach (var curServer in _serverConfiguration?.ServerList?.License)
                {
                    yield return curServer;
                }
            }
        }

        /// <summary>
        /// Builds a URL-encoded query string: token when one is stored, the request serialized to
        /// JSON under json, and no_sync=1 when SendNoSyncFlag is set. The collection from
        /// ParseQueryString(string.Empty) encodes its values in ToString, giving a shape like
        /// token=...&amp;json=...&amp;no_sync=1.
        /// </summary>
        private string CreateQueryString(object jsonQuery)
        {
            var qscol = HttpUtility.ParseQueryString(string.Empty);
            if (!string.IsNullOrEmpty(_serverToken))
            {
                qscol.Add("token", _serverToken);
            }

            var jsSerializer = new JavaScriptSerializer();
            var jsonText = jsSerializer.Serialize(jsonQuery);
            qscol.Add("json", jsonText);

            if (SendNoSyncFlag)
            {
                qscol.Add("no_sync", "1");
            }

            return qscol.ToString();
        }

        /// <summary>
        /// Registered as the HTTP client's encryption delegate. It uses the current server secret,
        /// or an empty key before Connect, and returns the input unchanged if encryption throws.
        /// </summary>
        private string Encrypt(string value)
        {
            try
            {
                string secret = _serverSecret ?? string.Empty;
                return _encryptor.EncryptText(value, secret);
            }
            catch (Exception)
            {
            }

            return value;
        }

        /// <summary>
        /// Counterpart registered with the HTTP client; it uses the same secret rule as Encrypt and
        /// returns the input unchanged if decryption throws.
        /// </summary>
        private string Decrypt(string value)
        {
            try
            {
                string secret = _serverSecret ?? string.Empty;
                return _encryptor.DecryptText(value, secret);
            }
            catch (Exception)
            {
            }

            return value;
        }
    }
}
