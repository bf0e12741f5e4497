/*
 * Converts JSON replies from a license web service into typed objects and runs ticket lookup,
 * activation, confirmation, update and deactivation requests on top of them. The Json* classes are
 * plain deserialization targets, and JsonMessage carries the return code that the CmWebApi methods
 * check before they read any result. GetTicketInfo walks a list of ticket ids and sorts every
 * license into one of the AggregatedTickets lists by its action mask, merging equal licenses
 * through AddJsonLicenseToAggregatedLicenses. The download methods return content only after its
 * MD5 matches the hash the server sent. ActivateFirstCmActLicense chains ticket lookup, context
 * reading, activation, import and confirmation in a fixed order and writes a log line for each
 * step.
 */
using VellaZo.EvviVan.Network;
using System;
using EvsaZa;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace CmApi
{
    /// <summary>
    /// Base of every reply type: a returncode of zero in returnmessage means the request succeeded,
    /// and any other value makes the callers below report errortext instead of reading the result.
    /// </summary>
    public class JsonMessage
    {
        /// <summary>
        /// Status block shared by all replies; GetTicketInfo falls back to internalerrortext when
        /// errortext is null.
        /// </summary>
        public class JsonReturnMessage
        {
            public uint returncode;
            public string errortext;
            public uint internalerrorcode;
            public string internalerrortext;
            public string version;
        }

        /// <summary>
        /// CmWebApi dereferences this without a null check, so a reply missing it raises
        /// NullReferenceException, which the enclosing catch turns into an UnknownError result.
        /// </summary>
        public JsonReturnMessage returnmessage;
    }

    /// <summary>
    /// One container type referenced by a ticket; GetTicketInfo passes the whole array of these
    /// along with each license it aggregates.
    /// </summary>
    public class JsonCmContainerType
    {
        /// <summary>
        /// use <see cref="getCmContainerType"/> to get container type
        /// </summary>
        public enum CmContainerType
        {
            CmDongle,
            CmActLicense,
            CmCloudContainer,
            CmCloudLiteContainer,
            CustomLicensing
        }

        public uint id;
        public uint firmcode;
        public string cmactid;
        public string name;

        /// <summary>
        /// Tests firmcode first, so the three listed firm codes decide the type even when cmactid
        /// is null or has the wrong length. Otherwise the four-character cmactid decides: with an
        /// unlisted firm code, "1000" gives CmDongle, "2abc" CmActLicense, "3001" CmCloudContainer,
        /// and "4000" throws.
        /// </summary>
        public CmContainerType getCmContainerType()
        {
            if (firmcode == 101442)
            {
                // CmDongle 2048 DESKLOCK
                return CmContainerType.CmDongle;
            }
            else if (firmcode == 5000121)
            {
                // MAGIC
                return CmContainerType.CmActLicense;
            }
            else if (firmcode == 101142)
            {
                // OLD CmDongle (FIRMCODE only)
                return CmContainerType.CmDongle;
            }

            // A null cmactid fails here with NullReferenceException rather than this message.
            if (cmactid.Length != 4)
                throw new Exception("cmactid does not have 4 digits.");

            // The exact values are tested before the prefix tests, because "2zzz" and "2yyy" also
            // start with "2" and would otherwise be classified as CmActLicense.
            if ("1000" == cmactid)
            {
                return CmContainerType.CmDongle;
            }
            else if ("2zzz" == cmactid)
            {
                return CmContainerType.CmCloudLiteContainer;
            }
            else if ("2yyy" == cmactid)
            {
                return CmContainerType.CustomLicensing;
            }
            else if (cmactid.StartsWith("2"))
            {
                return CmContainerType.CmActLicense;
            }
            else if (cmactid.StartsWith("3"))
            {
                return CmContainerType.CmCloudContainer;
            }
            else
                throw new Exception("Unknown CmContainerType.");
        }
    }

    /// <summary>
    /// One container listed with a ticket; GetTicketInfo reads only cmserial and hostname to fill
    /// its serial-to-host map.
    /// </summary>
    public class JsonCmContainer
    {
        public string cmserial;
        public uint firmcode;
        public string cmactid;
        public string hostname;
        public string hostid;
        public bool restorable;
    }

    /// <summary>
    /// One license inside a ticket; its actionmask decides which AggregatedTickets list
    /// GetTicketInfo puts it in.
    /// </summary>
    public class JsonLicense
    {
        // Values for actions
        //  ACTION_WITHDRAW         128
        //  ACTION_TO_BE_REPLACED   256
        //  ACTION_REPLACE          512
        public enum Action
        {
            /// <summary>
            /// Each value is a single distinct bit, so several can be combined in actionmask; for
            /// example 66 is Deactivate (2) plus AutoUpdate (64).
            /// </summary>
            Activate = 1,
            Deactivate = 2,
            Reactivate = 4,
            Confirm = 8,
            SplitLicenses = 16,
            SplitUnits = 32,
            AutoUpdate = 64,
            Withdraw = 128,
            ToBeReplaced = 256,
            Replace = 512
        }

        public uint id;
        public string name;
        public string itemid;

        /// <summary>
        /// ActionMask contains masked action (<see cref="Action"/>) flags.
        /// </summary>
        public uint actionmask;

        /// <summary>
        /// use cmcontainertypeids.Length to test if array is empty, do not use cmcontainertypeids == null as there is a Json because of which the array is never null
        /// </summary>
        public uint[] cmcontainertypeids;

        /// <summary>
        /// Compared as a string in AddJsonLicenseToAggregatedLicenses to keep activated licenses
        /// from different containers in separate groups.
        /// </summary>
        public string cmcontainer;
        /// <summary>
        /// Nullable so that a missing value deserializes to null rather than zero.
        /// </summary>
        public uint? activationdate;
        public uint? replacedlicenseid;

        /// <summary>
        /// Each property tests one flag of actionmask; GetTicketInfo reads these to route the
        /// license.
        /// </summary>
        public bool ActionActivate { get { return IsActionPossible(Action.Activate); } }
        public bool ActionDeactivate { get { return IsActionPossible(Action.Deactivate); } }
        public bool ActionReactivate { get { return IsActionPossible(Action.Reactivate); } }
        public bool ActionConfirm { get { return IsActionPossible(Action.Confirm); } }
        public bool ActionSplitLicenses { get { return IsActionPossible(Action.SplitLicenses); } }
        public bool ActionSplitUnits { get { return IsActionPossible(Action.SplitUnits); } }
        public bool ActionAutoUpdate { get { return IsActionPossible(Action.AutoUpdate); } }
        public bool ActionWithdraw { get { return IsActionPossible(Action.Withdraw); } }
        public bool ActionToBeReplaced { get { return IsActionPossible(Action.ToBeReplaced); } }
        public bool ActionReplace { get { return IsActionPossible(Action.Replace); } }

        /// <summary>
        /// Works for a single flag or a combination: it is true only when every bit of the given
        /// value is set in actionmask.
        /// </summary>
        private bool IsActionPossible(Action action)
        {
            // Example: with actionmask 258 (256 | 2), Deactivate and ToBeReplaced give true and
            // Activate gives false.
            return (actionmask & (uint)action) == (uint)action;
        }
    }

    /// <summary>
    /// One ticket from the server; GetTicketInfo records it as unknown and skips its licenses when
    /// licenses is null or tempblocked is true.
    /// </summary>
    public class JsonTicket
    {
        public string id;
        public JsonLicense[] licenses;
        public bool tempblocked;
    }

    /// <summary>
    /// Reply to a ticket lookup; GetTicketInfo accepts at most one entry in result.tickets.
    /// </summary>
    public class JsonTicketInformation : JsonMessage
    {
        public class JsonTicketInformationResult
        {
            public JsonCmContainerType[] cmcontainertypes;
            public JsonCmContainer[] cmcontainers;
            public JsonTicket[] tickets;
        }

        public JsonTicketInformationResult result;
    }

    /// <summary>
    /// Reply carrying a license file; callers compare the MD5 of content with md5 before returning
    /// content.
    /// </summary>
    public class JsonUpdate : JsonMessage
    {
        public class JsonUpdateResult
        {
            public string content;
            /// <summary>
            /// Not read by CmWebApi; the content is checked only through md5.
            /// </summary>
            public uint length;
            public string md5;
        }

        public JsonUpdateResult result;
    }

    /// <summary>
    /// Reply to an update confirmation.
    /// </summary>
    public class JsonConfirmation : JsonMessage
    {
        public class JsonConfirmationResult
        {
            public string status;
        }

        /// <summary>
        /// ConfirmLicenseUpdate succeeds when result.status is not blank and is not "false" in any
        /// letter case.
        /// </summary>
        public JsonConfirmationResult result;
    }

    /// <summary>
    /// Holds the two numeric parts of a "mask-serial" string, or zero for both when the string
    /// cannot be parsed.
    /// </summary>
    public class CmSerial
    {
        public ushort Mask;
        public uint Serial;

        /// <summary>
        /// Example: "3-1234567" gives Mask 3 and Serial 1234567, while "3-1-2" (three parts),
        /// "abc-1" (not a number) or "70000-1" (above the ushort range) leave both at zero.
        /// </summary>
        public CmSerial(string serial)
        {
            // Split runs outside the try, so a null serial throws here instead of producing zeros.
            string[] splits = serial.Split('-');
            if (2 == splits.Length)
            {
                try
                {
                    Mask = ushort.Parse(splits[0]);
                    Serial = uint.Parse(splits[1]);
                }
                catch (Exception)
                {
                    Mask = 0;
                    Serial = 0;
                }
            }
            else
            {
                Mask = 0;
                Serial = 0;
            }
        }
    }

	/// <summary>
	/// Static wrappers whose async methods turn apiService replies into CmApiResult values: failed
	/// requests and non-zero return codes become ServerError, checksum mismatches become
	/// MD5HashError, and exceptions are traced and returned as UnknownError rather than thrown.
	/// </summary>
	public class CmWebApi
	{
        /// <summary>
        /// Requests the tickets one at a time, in list order, and merges them into a single
        /// AggregatedTickets. A failed request, missing data, any non-zero return code except one,
        /// or more than one ticket in a reply ends the whole run with an error that names that
        /// ticket. Expired, empty, null, license-less or temporarily blocked tickets are added as
        /// unknown and skipped.
        /// </summary>
        public async static Task<CmApiResult<AggregatedTickets>> GetTicketInfo(ApigeeCalls apiService, List<string> ticketIds, System.ComponentModel.BackgroundWorker worker)
        {
            try
            {
                AggregatedTickets result = new AggregatedTickets();
                // An empty list never enters the loop, so the division below never runs with zero
                // and an empty success result is returned.
                int countTickets = ticketIds.Count;
                int i = 0;
                foreach (string ticketId in ticketIds)
                {
                    // Progress is reported before each request with integer division: for 3
                    // tickets the values are 33, 66 and 100.
                    worker?.ReportProgress(100 * (i + 1) / countTickets);
                    i += 1;

                    // get ticket information
                    CmApiResult<JsonTicketInformation> apiResultTicketInformation = await apiService.GetTicketInformation(ticketId);
                    // something wrong with the server
                    if (!apiResultTicketInformation.IsSuccess)
                        return CmApiResult<AggregatedTickets>.CreateErrorResult(ErrorCode.ServerError, apiResultTicketInformation.ErrorMessage, ticketId: ticketId);
                    // no information from the server
                    JsonTicketInformation jsonTicketInformation = apiResultTicketInformation.Data;
                    // The request can succeed and still return no body; that case is also reported
                    // as ServerError.
                    if (jsonTicketInformation == null)
                        return CmApiResult<AggregatedTickets>.CreateErrorResult(ErrorCode.ServerError, apiResultTicketInformation.ErrorMessage, ticketId: ticketId);
                    // the server returned an error message
                    if (jsonTicketInformation.returnmessage.returncode != 0)
                    {
                        // the ticket is expired
                        if (403046422 == jsonTicketInformation.returnmessage.returncode)
                        {
                            // track unknown expired tickets
                            result.AddUnknownTicket(ticketId);
                            // This return code is the only error that does not stop the run; the
                            // code's own comment marks it as an expired ticket.
                            continue;
                        }
                        // any other error
                        string errorMessage = jsonTicketInformation?.returnmessage?.errortext ?? jsonTicketInformation?.returnmessage?.internalerrortext;
                        // errortext is used when present, otherwise internalerrortext.
                        return CmApiResult<AggregatedTickets>.CreateErrorResult(ErrorCode.ServerError, errorMessage, ticketId: ticketId);
                    }
                    // make sure there is exactly one ticket information
                    if (jsonTicketInformation.result.tickets.Length > 1)
                        return CmApiResult<AggregatedTickets>.CreateErrorResult(ErrorCode.MoreThanOneTicket, ticketId: ticketId);
                    // do not track unknown ticket information
                    if (jsonTicketInformation.result.tickets.Length < 1)
                    {
                        // A reply with no ticket is recorded as unknown rather than treated as an
                        // error.
                        result.AddUnknownTicket(ticketId);
                        continue;
                    }
                    // do not track unknown ticket
                    JsonTicket ticket = jsonTicketInformation.result.tickets[0];
                    if (ticket == null)
                    {
                        result.AddUnknownTicket(ticketId);
                        continue;
                    }
                    if (ticket.licenses == null)
                    {
                        result.AddUnknownTicket(ticketId);
                        continue;
                    }
                    // do not track unknown temporarily blocked tickets
                    if (ticket.tempblocked)
                    {
                        result.AddUnknownTicket(ticketId);
                        continue;
                    }

                    // Container hosts are collected before the licenses, and only from tickets
                    // that passed every check above.
                    if (jsonTicketInformation?.result?.cmcontainers != null)
                    {
                        foreach (JsonCmContainer cmcontainer in jsonTicketInformation.result.cmcontainers)
                        {
                            string serial = cmcontainer.cmserial;
                            string host = cmcontainer.hostname;
                            if (!string.IsNullOrWhiteSpace(serial) && !string.IsNullOrWhiteSpace(host))
                            {
                                // When the same serial appears in several tickets, the host from
                                // the last ticket processed is kept; entries with a blank serial
                                // or host are skipped.
                                result.hostOfContainer[serial] = host;
                            }
                        }
                    }

                    // track ticket information in the result
                    JsonLicense[] licenses = ticket.licenses;
                    // The first matching branch wins, so the order matters. Mask 258 (Deactivate
                    // and ToBeReplaced) goes to deactivateBeforeReplacementLicenses. Mask 9
                    // (Activate and Confirm) goes to nonActivatedLicenses. Mask 256 alone is
                    // dropped. Mask 64, or any mask with none of the tested bits, goes to
                    // activatedLicenses.
                    foreach (var lic in licenses)
                    {
                        if (lic.ActionDeactivate && lic.ActionToBeReplaced)
                        {
                            AddJsonLicenseToAggregatedLicenses(ticketId, lic, jsonTicketInformation.result.cmcontainertypes, result.deactivateBeforeReplacementLicenses);
                        }
                        else if (lic.ActionActivate)
                        {
                            AddJsonLicenseToAggregatedLicenses(ticketId, lic, jsonTicketInformation.result.cmcontainertypes, result.nonActivatedLicenses);
                        }
                        else if (lic.ActionConfirm)
                        {
                            AddJsonLicenseToAggregatedLicenses(ticketId, lic, jsonTicketInformation.result.cmcontainertypes, result.activatedButNotConfirmedLicenses);
                        }
                        else if (lic.ActionReplace)
                        {
                            AddJsonLicenseToAggregatedLicenses(ticketId, lic, jsonTicketInformation.result.cmcontainertypes, result.replacementLicenses);
                        }
                        else if (lic.ActionReactivate)
                        {
                            AddJsonLicenseToAggregatedLicenses(ticketId, lic, jsonTicketInformation.result.cmcontainertypes, result.activatedAndCanBeReactivatedLicenses);
                        }
                        else if (lic.ActionToBeReplaced)
                        {
                            // ignore as license must be deactivated by old server
                        }
                        else
                        {
                            AddJsonLicenseToAggregatedLicenses(ticketId, lic, jsonTicketInformation.result.cmcontainertypes, result.activatedLicenses);
                        }
                    }
                }
                // Reached only when every ticket was either aggregated or recorded as unknown.
                return CmApiResult<AggregatedTickets>.CreateSuccessResult(result);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ApigeeCalls.GetTicketInfo: " + ex.Message);
                return CmApiResult<AggregatedTickets>.CreateErrorResult(ErrorCode.UnknownError, "\"Exception in GetTicketInfo: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends one activation request, in "reactivate" or "get" mode according to the flag, with
        /// an empty string as the sixth argument. Unlike the download methods below, it makes no
        /// retry. The content is returned only when its hash matches.
        /// </summary>
        public async static Task<CmApiResult<string>> DoFirstActivation(ApigeeCalls apiService, List<string> ticketIds, uint firmCode, string contextFileContent, List<uint> licenseIds, string cmActId, bool reactivate)
        {
            try
            {
                ApiResult<JsonUpdate> result;
                // The two calls differ only in the mode string.
                if (reactivate)
                    result = await apiService.ActivateLicense(ticketIds, firmCode, contextFileContent, licenseIds, cmActId, "", "reactivate");
                else
                    result = await apiService.ActivateLicense(ticketIds, firmCode, contextFileContent, licenseIds, cmActId, "", "get");

                // A failed request and a successful one without a body both give ServerError with
                // the request's error message.
                if (!result.IsSuccess || result.Data == null)
                    return CmApiResult<string>.CreateErrorResult(ErrorCode.ServerError, result.ErrorMessage);

                // A non-zero server return code gives ServerError with the server's errortext.
                if (result.IsSuccess && result.Data.returnmessage.returncode != 0u)
                    return CmApiResult<string>.CreateErrorResult(ErrorCode.ServerError, result.Data.returnmessage.errortext);

                string content = result.Data.result.content;
                string content_md5 = Tools.CalculateMD5Hash(content);

                // The md5 field is passed through convertBase64md5ToBase16 so that it can be
                // compared with CalculateMD5Hash of the content; any difference gives
                // MD5HashError.
                if (Tools.convertBase64md5ToBase16(result.Data.result.md5) == content_md5)
                {
                    return CmApiResult<string>.CreateSuccessResult(content);
                }
                else
                {
                    return CmApiResult<string>.CreateErrorResult(ErrorCode.MD5HashError);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in DoFirstActivation: " + e.Message);
                return CmApiResult<string>.CreateErrorResult(ErrorCode.UnknownError, "\"Exception in DoFirstActivation: " + e.Message);
            }
        }

        /// <summary>
        /// Uploads the receipt context for the given tickets and container serial, and returns true
        /// only when the server reports a positive status.
        /// </summary>
        public async static Task<CmApiResult<bool>> ConfirmLicenseUpdate(ApigeeCalls apiService, List<string> ticketIds, string serial, string contextFileContent)
        {
            try
            {
                var result = await apiService.ConfirmLicenseUpdate(ticketIds, serial, contextFileContent);
                if (!result.IsSuccess || result.Data == null)
                    return CmApiResult<bool>.CreateErrorResult(ErrorCode.ServerError, result.ErrorMessage);

                if (result.IsSuccess && result.Data.returnmessage.returncode != 0u)
                    return CmApiResult<bool>.CreateErrorResult(ErrorCode.ServerError, result.Data.returnmessage.errortext);

                // The check is case-insensitive, so "False" also fails, while any other non-blank
                // text such as "ok" succeeds.
                if (!string.IsNullOrWhiteSpace(result.Data?.result?.status) && result.Data.result.status.ToLower() != "false")
                    return CmApiResult<bool>.CreateSuccessResult(true);
                else
                    return CmApiResult<bool>.CreateErrorResult(ErrorCode.NotConfirmedByServer);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in ConfirmLicenseUpdate: " + e.Message);
                return CmApiResult<bool>.CreateErrorResult(ErrorCode.UnknownError, "\"Exception in ConfirmLicenseUpdate: " + e.Message);
            }
        }

        /// <summary>
        /// Downloads a license information file for one firm code and cmActId, making up to three
        /// requests. A failed request returns at once only on the first try; on the second or third
        /// try it leads to another try. A non-zero return code returns at once on any try. An MD5
        /// mismatch leads to another try, and after three tries without a match the result is
        /// MD5HashError.
        /// </summary>
        public async static Task<CmApiResult<string>> GetLicenseInformationFile(ApigeeCalls apiService, uint firmCode, string cmActId)
        {
            try
            {
                // Example: the first try succeeds with a bad hash, the second request fails and
                // the third matches, so the third try's content is returned.
                for (int retries = 0; retries < 3; retries++)
                {
                    var result = await apiService.GetLicenseInformationFile(firmCode, cmActId);

                    // get was not successful after first try always return
                    if (!result.IsSuccess && retries == 0)
                        return CmApiResult<string>.CreateErrorResult(ErrorCode.ServerError, result.ErrorMessage);

                    // If the request succeeds with a null Data, this line throws and the catch
                    // below returns UnknownError.
                    if (result.IsSuccess && result.Data.returnmessage.returncode != 0)
                        return CmApiResult<string>.CreateErrorResult(ErrorCode.ServerError, result.Data.returnmessage.errortext);

                    // Only successful requests reach the hash check; a failure on a later try
                    // falls through to the next iteration.
                    if (result.IsSuccess)
                    {
                        string content = result.Data.result.content;
                        string content_md5 = Tools.CalculateMD5Hash(content);

                        string expectedMd5hash = Tools.convertBase64md5ToBase16(result.Data.result.md5);
                        if (content_md5 == expectedMd5hash)
                            return CmApiResult<string>.CreateSuccessResult(content);
                    }
                }
                // Reached after three tries without a matching hash, including when the later
                // tries failed as requests.
                return CmApiResult<string>.CreateErrorResult(ErrorCode.MD5HashError);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetLicenseInformationFile: " + ex.Message);
                return CmApiResult<string>.CreateErrorResult(ErrorCode.UnknownError, "\"Exception in GetLicenseInformationFile: " + ex.Message);
            }
        }

        /// <summary>
        /// Asks the server again for the license update of the given tickets and serial, with the
        /// same three-try and hash rules as GetLicenseInformationFile.
        /// </summary>
        public async static Task<CmApiResult<string>> GetLicenseUpdateAgain(ApigeeCalls apiService, List<string> ticketIds, string serial)
        {
            try
            {
                for (int retries = 0; retries < 3; retries++)
                {
                    var result = await apiService.DoLicenseUpdateAgain(ticketIds, serial);

                    // get was not successful after first try always return
                    if (!result.IsSuccess && retries == 0)
                        return CmApiResult<string>.CreateErrorResult(ErrorCode.ServerError, result.ErrorMessage);

                    if (result.IsSuccess && result.Data.returnmessage.returncode != 0)
                        return CmApiResult<string>.CreateErrorResult(ErrorCode.ServerError, result.Data.returnmessage.errortext);

                    if (result.IsSuccess)
                    {
                        string content = result.Data.result.content;
                        string content_md5 = Tools.CalculateMD5Hash(content);

                        string expectedMd5hash = Tools.convertBase64md5ToBase16(result.Data.result.md5);
                        if (content_md5 == expectedMd5hash)
                            return CmApiResult<string>.CreateSuccessResult(content);
                    }
                }
                return CmApiResult<string>.CreateErrorResult(ErrorCode.MD5HashError);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetLicenseUpdateAgain: " + ex.Message);
                return CmApiResult<string>.CreateErrorResult(ErrorCode.UnknownError, "\"Exception in GetLicenseUpdateAgain: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends a deactivation request and returns the server's content, with the same three-try
        /// and hash rules as GetLicenseInformationFile.
        /// </summary>
        public async static Task<CmApiResult<string>> DoDeactivation(ApigeeCalls apiService, List<string> ticketIds, string serial, uint firmCode, string contextFileContent, List<uint> licenseIds, string cmActId)
        {
            try
            {
                for (int retries = 0; retries < 3; retries++)
                {
                    var result = await apiService.DeactivateLicense(ticketIds, firmCode, contextFileContent, licenseIds, cmActId, serial);

                    // get was not successful after first try always return
                    if (!result.IsSuccess && retries == 0)
                        return CmApiResult<string>.CreateErrorResult(ErrorCode.ServerError, result.ErrorMessage);

                    if (result.IsSuccess && result.Data.returnmessage.returncode != 0)
                        return CmApiResult<string>.CreateErrorResult(ErrorCode.ServerError, result.Data.returnmessage.errortext);

                    if (result.IsSuccess)
                    {
                        string content = result.Data.result.content;
                        string content_md5 = Tools.CalculateMD5Hash(content);

                        string expectedMd5hash = Tools.convertBase64md5ToBase16(result.Data.result.md5);
                        if (content_md5 == expectedMd5hash)
                            return CmApiResult<string>.CreateSuccessResult(content);
                    }
                }
                return CmApiResult<string>.CreateErrorResult(ErrorCode.MD5HashError);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in DoDeactivation: " + e.Message);
                return CmApiResult<string>.CreateErrorResult(ErrorCode.UnknownError, "\"Exception in DoDeactivation: " + e.Message);
            }
        }

        /// <summary>
        /// Adds lic to the first existing group whose reference license has the same itemid and the
        /// same cmcontainertypeids in the same order, as long as that group is not activated or
        /// belongs to the same cmcontainer. Otherwise it starts a new group. Type ids [5,7] and
        /// [7,5] count as different kinds because they are compared by position.
        /// </summary>
        private static void AddJsonLicenseToAggregatedLicenses(string ticketId, JsonLicense lic, JsonCmContainerType[] containerTypes, List<AggregatedLicenses> aggregatedLicenses)
        {
            // When the ticket reports no container types, the license is dropped and no new group
            // is started either.
            if (containerTypes == null || containerTypes.Length < 1)
                return;

            // Groups are searched in insertion order, so a license that fits several groups joins
            // the earliest one.
            foreach (AggregatedLicenses alic in aggregatedLicenses)
            {
                // same name, kind and sublicense number
                if (alic.referenceLicense.itemid == lic.itemid && alic.referenceLicense.cmcontainertypeids.Length == lic.cmcontainertypeids.Length)
                {
                    bool sameKind = true;
                    for (int i = 0; i < lic.cmcontainertypeids.Length; i++)
                    {
                        if (alic.referenceLicense.cmcontainertypeids[i] != lic.cmcontainertypeids[i])
                        {
                            sameKind = false;
                            break;
                        }
                    }
                    // A group with matching item and kind but a different container is passed
                    // over, and the search goes on through the remaining groups.
                    if (sameKind)
                    {
                        // copy only within the same CmContainers
                        if (alic.NotActivated || lic.cmcontainer == alic.referenceLicense.cmcontainer)
                        {
                            alic.AddLicense(ticketId, lic);
                            return;
                        }
                    }
                }
            }
            // license does not exist yet, add a new one
            aggregatedLicenses.Add(new AggregatedLicenses(ticketId, lic, containerTypes));
        }

        /// <summary>
        /// Runs the whole first activation of one ticket against the host at targetIp, blocking on
        /// every async call with Wait. It fetches the ticket info and picks a not-yet-activated
        /// CmAct license, then reads a Rac context from a matching container, or downloads and
        /// imports a Lif-file to create one. It then activates on the server, imports the returned
        /// Rau-file, reads the receipt context and confirms it. Any failed step writes a log line
        /// and returns; nothing is returned to the caller.
        /// </summary>
        public static void ActivateFirstCmActLicense(ApigeeCalls apiService, string ticket, string targetIp, string logFilePath)
        {
            try
            {
                // The existing log file is deleted first, so after the run it holds only this
                // run's lines.
                if(logFilePath != null)
                {
                    if (File.Exists(logFilePath))
                        File.Delete(logFilePath);
                }

                // The ticket is checked before apiService, so the log reports a missing ticket
                // first when both are missing.
                if (String.IsNullOrWhiteSpace(ticket))
                {
                    Tools.LogLine(logFilePath, "No ticket specified.", true);
                    return;
                }

                if (apiService == null)
                {
                    Tools.LogLine(logFilePath, "Cannot access license server.", true);
                    return;
                }

                // No worker is passed, so no progress is reported; GetTicketInfo catches its own
                // exceptions, so Result holds an error result rather than throwing.
                var resultTickets = CmWebApi.GetTicketInfo(apiService, new List<string>() { ticket }, null);
                resultTickets.Wait();

                // Each async result is read through Result only after Wait has finished.
                if (resultTickets.Result.IsSuccess)
                {
                    Tools.LogLine(logFilePath, "Getting ticket info... Done.", true);
                }
                else
                {
                    Tools.LogLine(logFilePath, "Getting ticket info... Failed.", true);
                    Tools.LogLine(logFilePath, "Error Message: " + resultTickets.Result.ErrorMessage, true);
                    return;
                }
                AggregatedTickets tickets = resultTickets.Result.Data;
                // A ticket recorded as unknown leaves this list empty, which ends the run here.
                if (tickets.nonActivatedLicenses == null || tickets.nonActivatedLicenses.Count < 1)
                {
                    Tools.LogLine(logFilePath, "No free license available.", true);
                    return;
                }

                // The loop below sets these two together; both keep their initial values when no
                // group matches.
                int indexOfContainerType = -1;
                AggregatedLicenses aggLicenses = null;
                foreach (var license in tickets.nonActivatedLicenses)
                {
                    // -1 means the group has no CmAct container type. The index found is kept so
                    // that GetFirmCode and GetCmActId below read the same type entry.
                    int currentIndex = license.HasCmActContainerType();
                    if (currentIndex > -1 && license.ticketIdAndLicenseIdList.Count > 0)
                    {
                        indexOfContainerType = currentIndex;
                        aggLicenses = license;
                        break;
                    }
                }

                if (aggLicenses == null)
                {
                    Tools.LogLine(logFilePath, "No free CmAct license available.", true);
                    return;
                }

                // Firm code and cmActId both come from the chosen type entry and are used for
                // every container, context and Lif-file call below.
                uint firmCode = aggLicenses.GetFirmCode(indexOfContainerType);
                string cmActId = aggLicenses.GetCmActId(indexOfContainerType);

                // Lists the containers on the target host for this firm code and cmActId; a null
                // result skips straight to the Lif-file path.
                string[] serialList = CodeMeterWrapper.GetCmContainerList(targetIp, true, firmCode, cmActId);

                string serialReceipt = null;
                string contextContent = null;

                if (serialList != null)
                {
                    // The first serial whose context can be read is kept; if none can,
                    // contextContent stays null and the Lif-file path below runs.
                    foreach (string serial in serialList)
                    {
                        serialReceipt = serial;
                        contextContent = CodeMeterWrapper.GetRemoteContext(targetIp, serialReceipt, firmCode);
                        if (contextContent != null)
                            break;
                    }
                }

                // No usable container exists yet, so a Lif-file is downloaded and imported, and
                // the serial reported by ImportUpdate is used to read the context again.
                if (contextContent == null)
                {
                    serialReceipt = null;

                    var resultLifFile = CmWebApi.GetLicenseInformationFile(apiService, firmCode, cmActId);
                    resultLifFile.Wait();

                    string lifContent;
                    if (resultLifFile.Result.IsSuccess)
                    {
                        lifContent = resultLifFile.Result.Data;
                        Tools.LogLine(logFilePath, "Getting Lif-file... Done.", true);
                    }
                    else
                    {
                        Tools.LogLine(logFilePath, "Cannot download Lif-file.", true);
                        return;
                    }

                    // The out parameter replaces serialReceipt with the serial reported by the
                    // import.
                    if (CodeMeterWrapper.ImportUpdate(targetIp, lifContent, out serialReceipt))
                        Tools.LogLine(logFilePath, "Importing Lif-file... Done.", true);
                    else
                    {
                        Tools.LogLine(logFilePath, "Cannot import Lif-file.", true);
                        return;
                    }

                    // retry to get a Rac-file
                    contextContent = CodeMeterWrapper.GetRemoteContext(targetIp, serialReceipt, firmCode);
                }

                // Both the existing-container path and the Lif-file path end here; either way, a
                // context is needed to request activation.
                if (contextContent == null)
                {
                    Tools.LogLine(logFilePath, "Cannot read Rac-file.", true);
                    return;
                }

                Tools.LogLine(logFilePath, "Reading Rac-file... Done.", true);

                // Only the first ticket and license pair of the chosen group is activated, even
                // when the group holds more.
                List<string> ticketIds = new List<string>() { aggLicenses.ticketIdAndLicenseIdList[0].ticketId };
                List<uint> licenseId = new List<uint>() { aggLicenses.ticketIdAndLicenseIdList[0].licenseId };

                // do activation at server
                var resultRau = CmWebApi.DoFirstActivation(apiService, ticketIds, firmCode, contextContent, licenseId, cmActId, false);
                // Activation runs with reactivate set to false, so the request uses the "get"
                // mode.
                resultRau.Wait();

                string rauContent;
                if (resultRau.Result.IsSuccess)
                {
                    rauContent = resultRau.Result.Data;
                    Tools.LogLine(logFilePath, "Activating... Done.", true);
                }
                else
                {
                    Tools.LogLine(logFilePath, "Activation on server failed.", true);
                    return;
                }

                // import Rau-file
                if (CodeMeterWrapper.ImportUpdate(targetIp, rauContent, out serialReceipt))
                    Tools.LogLine(logFilePath, "Importing Rau-file... Done.", true);
                else
                {
                    Tools.LogLine(logFilePath, "Cannot import Rau-file.", true);
                    return;
                }

                // get Rac file again
                contextContent = CodeMeterWrapper.GetRemoteContext(targetIp, serialReceipt, firmCode);

                // serialReceipt now comes from the Rau import, and the context read after it is
                // the receipt that the confirmation uploads.
                if (contextContent == null)
                {
                    Tools.LogLine(logFilePath, "Cannot read receipt as Rac-file.", true);
                    return;
                }
                Tools.LogLine(logFilePath, "Reading receipt as Rac-file... Done.", true);
                // confirm the update to upload receipt
                var resultConfirm = CmWebApi.ConfirmLicenseUpdate(apiService, ticketIds, serialReceipt, contextContent);
                // Confirmation uses the same single ticket id that was activated.
                resultConfirm.Wait();
                // A failed confirmation is only logged; the license imported on the target stays
                // in place.
                if (resultConfirm.Result.IsSuccess)
                {
                    Tools.LogLine(logFilePath, "Uploading receipt as Rac-file... Done.", true);
                }
                else
                {
                    Tools.LogLine(logFilePath, "Cannot upload receipt as Rac-file.", true);
                    return;
                }
            }
            catch
            { }
        }
    }
}
