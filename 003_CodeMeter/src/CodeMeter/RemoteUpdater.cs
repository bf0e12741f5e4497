/*
 * Runs a remote update on a container entry through the ActivationClient singleton and returns 1
 * on success or 0 otherwise. RunUpdate limits the update to the entry's own serial number only
 * when it can read a credential option and a serial, and when an earlier command-list call in
 * HasPendingUpdate does not report a single pending item. When the update fails with UpdateFailed,
 * it reports the first failing per-entry result.
 */
namespace CodeMeter
{
    internal static class RemoteUpdater
    {
        private const CmExecuteRemoteUpdateOption ListWithInfo = (CmExecuteRemoteUpdateOption)17;
        private const int PendingFlags = -2147483647;

        /// <summary>
        /// Applies a remote update to the container.
        /// </summary>
        ///
        /// <param name="hcm"> Handle of the container entry. </param>
        /// <param name="abRud_cmd"> The remote update data. </param>
        ///
        /// <returns>   OK = 1, Error = 0 </returns>
        internal static int RunUpdate(HCMSysEntry hcm, byte[] abRud_cmd)
        {
            bool updateReady = false;
            CmFas theFAS = new CmFas();
            theFAS.Select = CmFas.OptionSelect.SelectSerialnumber;
            CmFas[] espec = null;
            CmCredential.Option credentialOption;

            // The serial filter is built only when every check passes, and bit 32 of the
            // credential option must be clear. For example, an option of 33 gives 33 & 32 = 32, so
            // espec stays null and the update runs unfiltered.
            if (SerialLookup.TryGetCredentialOption(hcm, out credentialOption)
                && 32 != ((int)credentialOption & 32)
                && SerialLookup.TryGetSerial(hcm, out theFAS.Mask, out theFAS.Serial)
                && !HasPendingUpdate(hcm, abRud_cmd))
            {
                espec = new CmFas[] { theFAS };
            }

            CmFas[] Result;
            updateReady = ActivationClient.GetInstance().ExecuteRemoteUpdate(hcm, ListWithInfo, abRud_cmd, espec, out Result);

            if (!updateReady)
            {
                ErrorCodes2 ret = ActivationClient.GetInstance().GetLastError();
                if (ret == ErrorCodes2.UpdateFailed)
                {
                    ret = ErrorCodes2.NoError;
                    int _eindex = 0;
                    // The loop scans the per-entry results in order and stops at the first code
                    // that is not NoError. For results {NoError, X, Y}, only X is reported. If
                    // every result is NoError, nothing is reported.
                    while (_eindex < Result.Length && ret == ErrorCodes2.NoError)
                    {
                        ret = (ErrorCodes2)Result[_eindex].Result;
                        _eindex++;
                    }
                    if (ret != ErrorCodes2.NoError)
                    {
                        ActivationClient.GetInstance().ReportError(ret);
                    }
                }
            }

            return updateReady ? 1 : 0;
        }

        /// <summary>
        /// Lists the update commands and tells whether a single pending item is reported.
        /// </summary>
        internal static bool HasPendingUpdate(HCMSysEntry hcm, byte[] abRud_cmd)
        {
            CmFas[] Result;
            if (!ActivationClient.GetInstance().ExecuteRemoteUpdate(hcm, CmExecuteRemoteUpdateOption.CmdList, abRud_cmd, null, out Result))
            {
                return false;
            }
            if (1 != Result.Length)
            {
                return false;
            }
            // True only when ItemType has every bit of PendingFlags set.
            return PendingFlags == (PendingFlags & (int)Result[0].ItemType);
        }
    }
}
