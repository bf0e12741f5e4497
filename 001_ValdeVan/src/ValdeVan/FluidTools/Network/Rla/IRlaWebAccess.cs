/*
 * Asynchronous client for Rla licensing. Each call returns an ApiResult in a Task and accepts an
 * optional cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ValdeVan.FluidTools.Network.Rla
{
    public interface IRlaWebAccess
    {
        string AppName { get; }
        string AppVersion { get; }
        bool SendNoSyncFlag { get; set; }

        /// <summary>
        /// Holds the credentials currently in use, while Login takes its credentials explicitly.
        /// </summary>
        RlaCredentials CurrentCredentials { get; }

        Task<ApiResult<bool>> GetServerList(CancellationToken cancellationToken = default(CancellationToken));
        Task<ApiResult<bool>> Connect(CancellationToken cancellationToken = default(CancellationToken));
        Task<ApiResult<bool>> Disconnect(CancellationToken cancellationToken = default(CancellationToken));
        Task<ApiResult<LicenseInfoResponse>> Login(RlaCredentials cred, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes a list of strings, the same shape that SelectProductsToStart returns.
        /// </summary>
        Task<ApiResult<StartResponse>> StartLicenses(List<string> productCodes, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns an int and string tuple, the same shape as IRlaEncryptionProvider.DecryptIndex.
        /// </summary>
        Task<ApiResult<(int, string)>> UpdateLicense(int arrayIndex, CancellationToken cancellationToken = default(CancellationToken));
    }
}
