/*
 * Drives a license session on top of an IRlaWebAccess for network calls and an
 * IRlaInteractionProvider for UI and translation. Login first fetches the server list and
 * connects. With an owner window this runs behind a progress dialog; without one it runs silently.
 * Only if that succeeds does control pass to the provider's login UI. StartLicenses and
 * UpdateLicense forward to the web access and turn its typed results into strings, and Disconnect
 * ends the session. Every public method catches exceptions and reports them as an ApiResult or as
 * a (null, false) tuple instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network.Rla
{
    public class RlaClientEx
    {
        private readonly IRlaWebAccess _rlaAccess;
        private readonly IRlaInteractionProvider _rlaInteractionProvider;

        public RlaClientEx(IRlaWebAccess rlaAccess, IRlaInteractionProvider rlaInteractionProvider)
        {
            _rlaAccess = rlaAccess;
            _rlaInteractionProvider = rlaInteractionProvider;
        }

        /// <summary>
        /// Returns (null, false) when the connection step fails, never completes or throws;
        /// otherwise it returns whatever the provider's Login returned.
        /// </summary>
        public async Task<(RlaLicenses availableLicenses, bool switchToOfflineLicensing)> Login(IWin32Window owner)
        {
            try
            {
                // Declared outside the lambda so the result assigned inside the dialog's callback
                // can still be read after the dialog has closed.
                ApiResult<bool> initializeServerConnectionResult = null;
                if (owner != null)
                {
                    // Runs inside the activity dialog. On failure it shows a warning icon with the
                    // translated message plus any error text. When the server sent HTML, it offers
                    // a details action that opens that HTML in a viewer. It then waits until the
                    // dialog's token is cancelled.
                    Func<ActivityIndicatorDialog, CancellationToken, Task> initializeServerConnectionFunction = async (dlg, token) =>
                    {
                        initializeServerConnectionResult = await InitializeServerConnection(token).ConfigureAwait(false);
                        if (!initializeServerConnectionResult.IsSuccess)
                        {
                            string activityMessage = _rlaInteractionProvider.TranslateText("~Could_not_connect_to_the_license_server_");
                            if (!string.IsNullOrWhiteSpace(initializeServerConnectionResult.ErrorMessage))
                            {
                                activityMessage += "\n" + initializeServerConnectionResult.ErrorMessage;
                            }

                            dlg.ActivityIcon = SystemIcons.Warning;
                            dlg.ActivityMessage = activityMessage;

                            if (!string.IsNullOrWhiteSpace(initializeServerConnectionResult.ErrorResponseHtml))
                            {
                                dlg.ShowDetails = (parent) =>
                                {
                                    using (var viewer = new ServerResponseViewer(initializeServerConnectionResult.ErrorResponseHtml, _rlaAccess.AppName, activityMessage, _rlaInteractionProvider.TranslateControls, _rlaInteractionProvider.TranslateText))
                                    {
                                        viewer.ShowDialog(parent);
                                    }
                                };
                            }

                            try
                            {
                                // A delay of -1 never times out, so this only ends by
                                // cancellation; the OperationCanceledException is swallowed so the
                                // callback finishes normally.
                                await Task.Delay(-1, token).ConfigureAwait(false);
                            }
                            catch (OperationCanceledException) { }
                        }
                        else
                        {
                            dlg.ActivityIcon = SystemIcons.Information;
                            dlg.ActivityMessage = _rlaInteractionProvider.TranslateText("~Connected_");
                            // Keeps the success message visible for half a second before the
                            // callback returns.
                            await Task.Delay(500).ConfigureAwait(false);
                        }
                    };

                    // ShowDialog blocks until the dialog is done. If the connection attempt was
                    // cancelled or threw before assigning its result, the variable is still null
                    // at this point.
                    using (var connectionDialog = new ActivityIndicatorDialog(_rlaAccess.AppName, "~ButtonCancel", initializeServerConnectionFunction, _rlaInteractionProvider.TranslateControls))
                    {
                        connectionDialog.ActivityMessage = _rlaInteractionProvider.TranslateText("~Connecting_to_license_servers_");
                        connectionDialog.ShowDialog(owner);
                    }
                }
                else
                {
                    initializeServerConnectionResult = await InitializeServerConnection().ConfigureAwait(false);
                }

                // Both a null result and a failed result stop here, before any login UI is shown.
                if (initializeServerConnectionResult == null || !initializeServerConnectionResult.IsSuccess)
                {
                    return (null, false);
                }

                var loginResult = _rlaInteractionProvider.Login(owner, _rlaAccess);
                return (loginResult.availableLicenses, loginResult.switchToOfflineLicensing);
            }
            catch (Exception)
            {
            }

            return (null, false);
        }

        /// <summary>
        /// Sends the start request, then builds a LicenseData from the converted codes and the
        /// server's session expiration, and returns it as a JSON string. Web-call failures keep
        /// their message, HTML and URL. Exceptions become the translated generic message followed
        /// by the exception text. The English fallback is used when there is no provider or
        /// translator.
        /// </summary>
        public async Task<ApiResult<string>> StartLicenses(List<string> rlaProductCodes, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // try to start license(s)
                var queryResult = await _rlaAccess.StartLicenses(rlaProductCodes, cancellationToken).ConfigureAwait(false);
                if (!queryResult.IsSuccess)
                {
                    return ApiResult<string>.CreateErrorResult(queryResult.ErrorMessage, queryResult.ErrorResponseHtml, queryResult.Url);
                }

                var startResponse = new LicenseData(rlaProductCodes)
                {
                    SessionExpirationTime = queryResult.Data.SessionExpiration
                };

                var jsSerializer = new JavaScriptSerializer();
                return ApiResult<string>.CreateSuccessResult(jsSerializer.Serialize(startResponse));
            }
            catch (Exception ex)
            {
                return ApiResult<string>.CreateErrorResult((_rlaInteractionProvider?.TranslateText?.Invoke("~MessageAnUnknownErrorHasOccurred") ?? "An unexpected error has occurred!") + " " + ex.Message);
            }
        }

        /// <summary>
        /// The server echoes the index in Item1, and the payload in Item2 is accepted only when
        /// that echo matches the request. For example, asking for 3 and receiving (3, text) returns
        /// text, while receiving (2, text) returns the erroneous-reply error.
        /// </summary>
        public async Task<ApiResult<string>> UpdateLicense(int arrayIndex, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // query the license server
                var queryResult = await _rlaAccess.UpdateLicense(arrayIndex, cancellationToken).ConfigureAwait(false);
                if (!queryResult.IsSuccess)
                {
                    return ApiResult<string>.CreateErrorResult(queryResult.ErrorMessage, queryResult.ErrorResponseHtml, queryResult.Url);
                }

                if (queryResult.Data.Item1 == arrayIndex)
                {
                    return ApiResult<string>.CreateSuccessResult(queryResult.Data.Item2);
                }
                else
                {
                    return ApiResult<string>.CreateErrorResult(_rlaInteractionProvider?.TranslateText?.Invoke("~The_license_server_has_sent_an_erroneous_reply_") ?? "The license server has sent a wrongful reply!");
                }
            }
            catch (Exception ex)
            {
                return ApiResult<string>.CreateErrorResult((_rlaInteractionProvider?.TranslateText?.Invoke("~MessageAnUnknownErrorHasOccurred") ?? "An unexpected error has occurred!") + " " + ex.Message);
            }
        }

        /// <summary>
        /// Calls the web access without a token, so its default token is used.
        /// </summary>
        public async Task<ApiResult<bool>> Disconnect()
        {
            try
            {
                return await _rlaAccess.Disconnect().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                return ApiResult<bool>.CreateErrorResult((_rlaInteractionProvider?.TranslateText?.Invoke("~MessageAnUnknownErrorHasOccurred") ?? "An unexpected error has occurred!") + " " + ex.Message);
            }
        }

        /// <summary>
        /// The order matters: Connect queries the license servers listed in the configuration that
        /// GetServerList downloads, so the list must be fetched first. The first failing step's
        /// error is passed on unchanged.
        /// </summary>
        private async Task<ApiResult<bool>> InitializeServerConnection(CancellationToken cancellationToken = default(CancellationToken))
        {
            // download latest server list
            var getServerListResult = await _rlaAccess.GetServerList(cancellationToken).ConfigureAwait(false);
            if (!getServerListResult.IsSuccess)
            {
                return ApiResult<bool>.CreateErrorResult(getServerListResult.ErrorMessage, getServerListResult.ErrorResponseHtml, getServerListResult.Url);
            }

            // connect to server
            var connectToServerResult = await _rlaAccess.Connect(cancellationToken).ConfigureAwait(false);
            if (!connectToServerResult.IsSuccess)
            {
                return ApiResult<bool>.CreateErrorResult(connectToServerResult.ErrorMessage, connectToServerResult.ErrorResponseHtml, connectToServerResult.Url);
            }

            return ApiResult<bool>.CreateSuccessResult(true);
        }

        /// <summary>
        /// Shape of the JSON that StartLicenses returns: the server's session expiration and the
        /// started product codes converted to a second code set.
        /// </summary>
        private class LicenseData
        {
            public uint SessionExpirationTime { get; set; }
            public List<string> CmProductCode { get; set; } = new List<string>();

            /// <summary>
            /// A null list leaves CmProductCode empty. Codes are converted in order, and unknown
            /// codes add an empty string rather than being dropped, so positions match the input.
            /// </summary>
            public LicenseData(List<string> rlaProductCodes)
            {
                if (rlaProductCodes != null)
                {
                    foreach (var curProductCode in rlaProductCodes)
                    {
                        CmProductCode.Add(ConvertRlaProductCodeToCmProductCode(curProductCode));
                    }
                }
            }

            /// <summary>
            /// Maps the four edition codes that SelectProductsToStart knows to fixed counterpart
            /// codes; blank or unknown input gives an empty string.
            /// </summary>
            private string ConvertRlaProductCodeToCmProductCode(string rlaProductCode)
            {
                if (string.IsNullOrWhiteSpace(rlaProductCode))
                {
                    return string.Empty;
                }

                switch (rlaProductCode)
                {
                    case "FD700015": return "8172006";
                    case "FDS00015": return "8085497";
                    case "FDS00016": return "8085495";
                    case "FDS00031": return "8085494";
                    default: return string.Empty;
                }
            }
        }
    }
}
