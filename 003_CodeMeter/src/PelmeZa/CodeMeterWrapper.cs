/*
 * Wraps a license gateway web service and the CodeMeter runtime API so that the licenses of a
 * ticket can be listed, activated, deactivated, updated and confirmed on a local or networked
 * CodeMeter server. GetTicketInfo sorts the ticket's licenses into groups of AggregatedLicenses by
 * their action flags. The activation and update calls send a context read from a container and
 * return update content whose MD5 is checked against the value the server sent. ImportUpdate
 * writes that content into the runtime, and GetRemoteContext reads the next context or receipt,
 * which ConfirmLicenseUpdate sends back. ActivateFirstCmActLicense runs this chain in that order,
 * and most methods report failure through ReturnType, bool, -1 or null rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using Microsoft.Win32;
using System.Web.Script.Serialization;
using CodeMeter;

namespace PelmeZa
{
    /// <summary>
    /// Holds only static helpers that are shown working, plus three public code fields. Each
    /// gateway call builds its own GatewayCall, and each runtime call opens and releases its own
    /// handle, so no connection is kept between calls.
    /// </summary>
    public class CodeMeterWrapper
    {
        /// <summary>
        /// Result of the gateway methods. Ok can also mean "nothing found": GetTicketInfo returns
        /// Ok with a null TicketInfo when the ticket lists no tickets.
        /// </summary>
        public enum ReturnType
        {
            Ok,
            UnknownTicket,
            ServerError,
            MoreThanOneTicket,
            MD5HashError,
            TicketTempBlocked,
            NotConfirmedByServer,
            UnknownError
        }

        /// <summary>
        /// Groups licenses of one ticket that share an item id and the same sequence of container
        /// type ids. The first license becomes the reference whose name, id, flags and container
        /// types stand for the whole group. Later licenses add only their container, id and
        /// activation date.
        /// </summary>
        public class AggregatedLicenses
        {
            private readonly string m_name;
            private readonly string m_id;
            /// <summary>
            /// One entry per id in the reference license's cmcontainertypeids, kept in that order,
            /// so a containerTypeIndex used below counts positions in that id list and not
            /// positions in the ticket's full type table.
            /// </summary>
            private readonly JsonCmContainerType[] m_containerTypes; // Container Types
            private readonly JsonLicense m_referenceLicense;

            /// <summary>
            /// These three lists run in parallel: index i in containers, licenseIds and
            /// activationDates describes the same license. The constructor and AddLicense append to
            /// all three together, which keeps them the same length.
            /// </summary>
            private List<string> m_containers;
            private List<UInt32> m_licenseIds;
            private List<DateTime?> m_activationDates;

            public string name { get { return m_name; } }
            public string id { get { return m_id; } }
            public JsonLicense referenceLicense { get { return m_referenceLicense; } }

            /// <summary>
            /// Counts licenses through m_licenseIds. The constructor always adds the reference
            /// license, so a built group has at least one.
            /// </summary>
            public int licenseCount { get { return m_licenseIds.Count; } }
            public List<string> containers { get { return m_containers; } }
            public List<UInt32> licenseIds { get { return m_licenseIds; } }
            public List<DateTime?> activationDates { get { return m_activationDates; } }

            /// <summary>
            /// Valid indexes for GetFirmCode, GetCmActId, IsCmAct and IsCmDongle run from 0 to
            /// numOfcontainerTypes - 1. An index outside that range throws from the array access.
            /// </summary>
            public int numOfcontainerTypes { get { return m_containerTypes.Length; } }
            public UInt32 GetFirmCode(int containerTypeIndex) { return m_containerTypes[containerTypeIndex].firmcode; }
            public string GetCmActId(int containerTypeIndex) { return m_containerTypes[containerTypeIndex].cmactid; }

            /// <summary>
            /// These five flags read only the reference license, so for a group they describe the
            /// first license added. notActivated is true when ActionActivate is set, and
            /// notConfirmed is true when ActionConfirm is set.
            /// </summary>
            public bool notActivated { get { return m_referenceLicense.ActionActivate; } }
            public bool notConfirmed { get { return m_referenceLicense.ActionConfirm; } }
            public bool canBeDeactivated { get { return m_referenceLicense.ActionDeactivate; } }
            public bool isReplacementLicense { get { return m_referenceLicense.ActionReplace; } }
            public bool canBeReactivated { get { return m_referenceLicense.ActionReactivate; } }

            public bool IsCmAct(int containerTypeIndex) { return m_containerTypes[containerTypeIndex].getCmContainerType() == JsonCmContainerType.CmContainerType.CmActLicense; }
            public bool IsCmDongle(int containerTypeIndex) { return m_containerTypes[containerTypeIndex].getCmContainerType() == JsonCmContainerType.CmContainerType.CmDongle; }

            /// <summary>
            /// Returns the position of the first container type that is a CmAct license, or -1 when
            /// there is none. Callers pass a result above -1 to GetFirmCode and GetCmActId.
            /// </summary>
            public int HasCmActContainerType()
            {
                for (int i = 0; i < numOfcontainerTypes; ++i)
                    if (IsCmAct(i))
                        return i;

                return -1;
            }

            /// <summary>
            /// Same search as HasCmActContainerType, but it looks for a dongle container type.
            /// </summary>
            public int HasCmDongleContainerType()
            {
                for (int i = 0; i < numOfcontainerTypes; ++i)
                    if (IsCmDongle(i))
                        return i;

                return -1;
            }

            /// <summary>
            /// Returns the first position whose container type is a dongle and whose firm code
            /// equals one of the two literal values, or -1. Both tests must pass, so a matching
            /// firm code on a CmAct type is skipped.
            /// </summary>
            public int GetFirstContainerTypeIndexWithOldEvviVanDongleFirmCode()
            {
                for (int i = 0; i < numOfcontainerTypes; ++i)
                {
                    UInt32 firmCode = GetFirmCode(i);
                    if (((firmCode == 101442u) || (firmCode == 101142u)) && IsCmDongle(i))
                        return i;
                }
                return -1;
            }

            /// <summary>
            /// Gives the reference license's container, because the constructor always puts it
            /// first. The null and empty checks cover a list that is somehow empty and return null
            /// then.
            /// </summary>
            public string GetContainer()
            {
                if ((m_containers == null) || (m_containers.Count == 0))
                    return null;

                return m_containers[0];
            }

            /// <summary>
            /// Each value in referenceLicense.cmcontainertypeids is used as an index into
            /// containerTypes. If the ticket sends an id that is out of range, this throws, and
            /// GetTicketInfo turns that into UnknownError.
            /// </summary>
            public AggregatedLicenses(JsonLicense referenceLicense, JsonCmContainerType[] containerTypes)
            {
                m_name = referenceLicense.name;
                m_id = referenceLicense.itemid;

                m_containers = new List<string>();
                m_licenseIds = new List<UInt32>();
                m_activationDates = new List<DateTime?>();
                m_containers.Add(referenceLicense.cmcontainer);
                m_licenseIds.Add(referenceLicense.id);
                // The activation date arrives as Unix time and is turned into local time. A
                // license without one keeps a null entry, so the dates stay aligned with
                // licenseIds.
                m_activationDates.Add(referenceLicense.activationdate.HasValue ? EvsaZa.Tools.convertUnixTimeToLocalDateTime(referenceLicense.activationdate.Value) : (DateTime?)null);

                m_containerTypes = new JsonCmContainerType[referenceLicense.cmcontainertypeids.Length];
                for (int i = 0; i < referenceLicense.cmcontainertypeids.Length; ++i)
                    m_containerTypes[i] = containerTypes[(int)referenceLicense.cmcontainertypeids[i]];

                m_referenceLicense = referenceLicense;
            }

            /// <summary>
            /// Does not compare item ids or container types. AddJsonLicenseToAggregatedLicenses
            /// checks those before it calls this, and it appends to the three parallel lists in the
            /// same order as the constructor.
            /// </summary>
            public void AddLicense(JsonLicense lic)
            {
                m_containers.Add(lic.cmcontainer);
                m_licenseIds.Add(lic.id);
                m_activationDates.Add(lic.activationdate.HasValue ? EvsaZa.Tools.convertUnixTimeToLocalDateTime(lic.activationdate.Value) : (DateTime?)null);
            }

            public override string ToString()
            {
                return m_name;
            }
        }

        /// <summary>
        /// Immutable result of GetTicketInfo. It keeps the ticket string, the five license groups
        /// filled by action flag, and a map from container serial to host name. The lists are
        /// handed over as they are, so anyone holding the TicketInfo can still change their
        /// contents.
        /// </summary>
        public class TicketInfo
        {
            private readonly string m_ticket;
            private readonly List<AggregatedLicenses> m_nonActivatedLicenses;
            private readonly List<AggregatedLicenses> m_activatedButNotConfirmedLicenses;
            private readonly List<AggregatedLicenses> m_activatedLicenses;
            private readonly List<AggregatedLicenses> m_replacementLicenses;
            private readonly List<AggregatedLicenses> m_activatedAndCanBeReactivatedLicenses;
            /// <summary>
            /// Keyed by container serial, for example "3-1234567", and holds the host name the
            /// ticket reported for that serial.
            /// </summary>
            private readonly Dictionary<string, string> m_hostOfContainer;

            public string ticket { get { return m_ticket; } }
            public List<AggregatedLicenses> nonActivatedLicenses { get { return m_nonActivatedLicenses; } }
            public List<AggregatedLicenses> activatedButNotConfirmedLicenses { get { return m_activatedButNotConfirmedLicenses; } }
            public List<AggregatedLicenses> activatedLicenses { get { return m_activatedLicenses; } }
            public List<AggregatedLicenses> replacementLicenses { get { return m_replacementLicenses; } }
            public List<AggregatedLicenses> activatedAndCanBeReactivatedLicenses { get { return m_activatedAndCanBeReactivatedLicenses; } }
            public Dictionary<string, string> hostOfContainer { get { return m_hostOfContainer; } }

            public TicketInfo(string ticket, List<AggregatedLicenses> nonActivatedLicenses, List<AggregatedLicenses> activatedButNotConfirmedLicenses, List<AggregatedLicenses> activatedLicenses, List<AggregatedLicenses> replacementLicenses, List<AggregatedLicenses> activatedAndCanBeReactivatedLicenses, Dictionary<string, string> hostOfContainer)
            {
                m_ticket = ticket;
                m_nonActivatedLicenses = nonActivatedLicenses;
                m_activatedButNotConfirmedLicenses = activatedButNotConfirmedLicenses;
                m_activatedLicenses = activatedLicenses;
                m_replacementLicenses = replacementLicenses;
                m_activatedAndCanBeReactivatedLicenses = activatedAndCanBeReactivatedLicenses;
                m_hostOfContainer = hostOfContainer;
            }
        }
        
        /// <summary>
        /// Parses a "mask-serial" text such as "3-1234567" into Mask 3 and Serial 1234567.
        /// </summary>
        private class CmSerial
        {
            public UInt16 Mask;
            public UInt32 Serial;

            public CmSerial(string serial)
            {
                // Exactly one '-' is needed: "3-1234567" splits into two parts, while "3-12-4"
                // gives three parts and "31234567" gives one. Both of those fall to the else
                // branch.
                string[] maskAndSerial = serial.Split('-');
                if (2 == maskAndSerial.Length)
                {
                    try
                    {
                        Mask = UInt16.Parse(maskAndSerial[0]);
                        Serial = UInt32.Parse(maskAndSerial[1]);
                    }
                    catch (Exception)
                    {
                        // A part that is not a number, or a mask above 65535, ends here. Callers
                        // treat Mask 0 with Serial 0 as "not a valid serial".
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
        /// Static, so the proxy dialog texts and parent window are shared by all callers in the
        /// process.
        /// </summary>
        public static EvleNia.ProxyDialogTexts proxyDialogTexts = new EvleNia.ProxyDialogTexts();
        public static System.Windows.Forms.Form proxyDialogParentWindow = null;
        /// <summary>
        /// Written only by ImportUpdate: it is reset to NoError before a remote update and set to
        /// the runtime's last error when the update fails. It is not reset when the access itself
        /// fails, so an older value can remain.
        /// </summary>
        public static ErrorCodes2 lastErrorCode = ErrorCodes2.NoError;

        public UInt32    FeatureCode;
        public UInt32    ProductCode;
        public UInt32    FirmCode;

        /// <summary>
        /// Fetches a ticket from the gateway and sorts its licenses into five groups. It also
        /// builds a serial-to-host map from the ticket's containers. ticketInfo stays null unless
        /// one valid ticket with a license array was returned, and errorMsg is filled only from the
        /// server's return message.
        /// </summary>
        public static ReturnType GetTicketInfo(string urlGatewayServer, string ticket, out TicketInfo ticketInfo, out string errorMsg)
        {
            ticketInfo = null;
            errorMsg = "";

            try
            {
                GatewayCall gwCall = new GatewayCall(urlGatewayServer);
                JsonTicketInformation jsonTicketInformation;
                JsonReturnType jsonRetType = gwCall.GetTicketInformation(ticket, out jsonTicketInformation);

                // A client error means the gateway rejected the ticket. Its internal error text is
                // passed on when the response body was parsed.
                if (JsonReturnType.ClientError == jsonRetType)
                {
                    if (jsonTicketInformation != null)
                        errorMsg = jsonTicketInformation.returnmessage.internalerrortext;
                    return ReturnType.UnknownTicket;
                }

                // An unknown gateway error is also reported as UnknownTicket, but with no message.
                if (JsonReturnType.UnknownError == jsonRetType)
                    return ReturnType.UnknownTicket;

                // Any other non-Ok status, or a missing body, is a server error. The message falls
                // back to fixed text when there is no body to read.
                if ((JsonReturnType.Ok != jsonRetType) || (jsonTicketInformation == null))
                {
                    errorMsg = (jsonTicketInformation == null ? "Server error." : jsonTicketInformation.returnmessage.internalerrortext);
                    return ReturnType.ServerError;
                }

                // No matching ticket is not treated as an error. The method returns Ok and
                // ticketInfo stays null, so callers must check ticketInfo as well as the return
                // value.
                if ((jsonTicketInformation.result.tickets.Length < 1))
                    return ReturnType.Ok;

                if ((jsonTicketInformation.result.tickets.Length > 1))
                    return ReturnType.MoreThanOneTicket;

                JsonTicket jsonTicket = jsonTicketInformation.result.tickets[0];
                
                // A ticket without a license array also returns Ok with ticketInfo null.
                if ((jsonTicket == null) || (jsonTicket.licenses == null))
                    return ReturnType.Ok;

                // A temporarily blocked ticket stops processing before any license is sorted.
                if (jsonTicket.tempblocked)
                    return ReturnType.TicketTempBlocked;

                List<AggregatedLicenses> nonActivatedLicenses = new List<AggregatedLicenses>();  // lizenses to activate
                List<AggregatedLicenses> activatedButNotConfirmedLicenses = new List<AggregatedLicenses>();
                List<AggregatedLicenses> activatedLicenses = new List<AggregatedLicenses>();
                List<AggregatedLicenses> replacementLicenses = new List<AggregatedLicenses>();
                List<AggregatedLicenses> activatedAndCanBeReactivatedLicenses = new List<AggregatedLicenses>();
                
                // Only containers with a non-blank serial and a non-blank host name are kept. A
                // repeated serial overwrites the earlier host.
                Dictionary<string, string> machineOfContainer = new Dictionary<string, string>();
                if ((jsonTicketInformation?.result?.cmcontainers != null))
                {
                    foreach (JsonCmContainer container in jsonTicketInformation.result.cmcontainers)
                    {
                        string serial = container.cmserial;
                        string hostname = container.hostname;
                        if (!string.IsNullOrWhiteSpace(serial) && !string.IsNullOrWhiteSpace(hostname))
                            machineOfContainer[serial] = hostname;
                    }
                }


                // The first flag that matches decides the group, in this order: activate, confirm,
                // replace, reactivate, then plain activated. A license with none of the first four
                // flags but with ActionToBeReplaced set goes into no group at all.
                foreach (JsonLicense lic in jsonTicket.licenses)
                {
                    if (lic.ActionActivate)
                    {
                        AddJsonLicenseToAggregatedLicenses(lic, jsonTicketInformation.result.cmcontainertypes, ref nonActivatedLicenses);
                    }
                    else if (lic.ActionConfirm)
                    {
                        AddJsonLicenseToAggregatedLicenses(lic, jsonTicketInformation.result.cmcontainertypes, ref activatedButNotConfirmedLicenses);
                    }
                    else if (lic.ActionReplace)
                    {
                        AddJsonLicenseToAggregatedLicenses(lic, jsonTicketInformation.result.cmcontainertypes, ref replacementLicenses);
                    }
                    else if (lic.ActionReactivate)
                    {
                        AddJsonLicenseToAggregatedLicenses(lic, jsonTicketInformation.result.cmcontainertypes, ref activatedAndCanBeReactivatedLicenses);
                    }
                    else if (!lic.ActionToBeReplaced)
                    {
                        AddJsonLicenseToAggregatedLicenses(lic, jsonTicketInformation.result.cmcontainertypes, ref activatedLicenses);
                    }
                }

                // Built only after every license was placed. An exception before this point leaves
                // ticketInfo null and returns UnknownError.
                ticketInfo = new TicketInfo(ticket, nonActivatedLicenses, activatedButNotConfirmedLicenses, activatedLicenses, replacementLicenses, activatedAndCanBeReactivatedLicenses, machineOfContainer);
            }
            catch
            {
                return ReturnType.UnknownError;
            }
           
            return ReturnType.Ok;
        }

        /// <summary>
        /// Downloads the license information file for a firm code and CmAct id, and checks it
        /// against the MD5 the server sent. It makes up to three attempts. If the first call fails,
        /// it returns ServerError right away; later failures only use up an attempt. Example: a
        /// hash mismatch on attempt 0, a failed call on attempt 1 and a match on attempt 2 gives
        /// Ok. Three mismatches give MD5HashError, with lifFileContent holding the last content
        /// received.
        /// </summary>
        public static ReturnType GetLicenseInformationFile(string urlGatewayServer, UInt32 firmCode, string cmActId, out string lifFileContent)
        {
            lifFileContent = null;

            try
            {
                GatewayCall gwCall = new GatewayCall(urlGatewayServer);

                for (int repeatCounter = 0; repeatCounter < 3; ++repeatCounter)
                {
                    JsonUpdate jsonUpdate;
                    JsonReturnType jsonRetType = gwCall.GetLicenseInformationFile(firmCode, cmActId, out jsonUpdate);
                    if ((JsonReturnType.Ok != jsonRetType) && (repeatCounter == 0))
                        return ReturnType.ServerError;

                    if (JsonReturnType.Ok == jsonRetType)
                    {
                        lifFileContent = jsonUpdate.result.content;

                        // The local MD5 is compared as a base16 string, so the server's base64 MD5
                        // is converted to the same form before the string comparison.
                        string contentCalculatedMd5 = EvsaZa.Tools.CalculateMD5Hash(lifFileContent);
                        string contentSendMd5 = EvsaZa.Tools.convertBase64md5ToBase16(jsonUpdate.result.md5);

                        if (contentCalculatedMd5 == contentSendMd5)
                            return ReturnType.Ok;
                    }
                }
            }
            catch
            {
                return ReturnType.UnknownError;
            }

            return ReturnType.MD5HashError;
        }

        /// <summary>
        /// Activates, or reactivates when reactivate is true, the listed licenses for the given
        /// context. It returns the update content to import. The loop runs once, so a failed call
        /// gives ServerError and a hash mismatch gives MD5HashError with no second try.
        /// </summary>
        public static ReturnType DoActivation(bool      reactivate, 
                                              string    urlGatewayServer, 
                                              string    ticket, 
                                              UInt32    firmCode,
                                              string    context, 
                                              List<UInt32>   licenseIds, 
                                              string    cmActId,
                                              out string rauFileContent)
        {
            rauFileContent = null;

            try
            {
                GatewayCall gwCall = new GatewayCall(urlGatewayServer);

                // Joins the ids with ';', for example [5, 17, 42] becomes "5;17;42". An empty list
                // throws at index 0, which the catch reports as UnknownError.
                string listOfLicenseIds = licenseIds[0].ToString();
                for (int i = 1; i < licenseIds.Count; ++i)
                    listOfLicenseIds += ";" + licenseIds[i].ToString();

                for (int repeatCounter = 0; repeatCounter < 1; ++repeatCounter)
                {
                    JsonUpdate jsonUpdate;
                    JsonReturnType jsonRetType;
                    // Both gateway calls take the same arguments; reactivate only picks which
                    // endpoint is called.
                    if (reactivate)
                        jsonRetType = gwCall.DoReactivation(ticket, firmCode, context, listOfLicenseIds, cmActId, out jsonUpdate);
                    else
                        jsonRetType = gwCall.DoActivation(ticket, firmCode, context, listOfLicenseIds, cmActId, out jsonUpdate);

                    if ((JsonReturnType.Ok != jsonRetType) && (repeatCounter == 0))
                        return ReturnType.ServerError;

                    if (JsonReturnType.Ok == jsonRetType)
                    {
                        rauFileContent = jsonUpdate.result.content;

                        string contentCalculatedMd5 = EvsaZa.Tools.CalculateMD5Hash(rauFileContent);
                        string contentSendMd5 = EvsaZa.Tools.convertBase64md5ToBase16(jsonUpdate.result.md5);

                        if (contentCalculatedMd5 == contentSendMd5)
                            return ReturnType.Ok;
                    }
                }
            }
            catch
            {
                return ReturnType.UnknownError;
            }

            return ReturnType.MD5HashError;
        }

        /// <summary>
        /// Same flow as DoActivation, but it goes through the gateway's license update call with an
        /// extra serial, an empty argument and the action "get". It makes one attempt and has the
        /// same MD5 check.
        /// </summary>
        public static ReturnType DoActivation2(string urlGatewayServer, string ticket, UInt32 firmCode,
                                          string context, List<UInt32> licenseIds, string cmActId,
                                          string serial, out string rauFileContent)
        {
            rauFileContent = null;

            try
            {
                GatewayCall gwCall = new GatewayCall(urlGatewayServer);

                string listOfLicenseIds = licenseIds[0].ToString();
                for (int i = 1; i < licenseIds.Count; ++i)
                    listOfLicenseIds += ";" + licenseIds[i].ToString();

                for (int repeatCounter = 0; repeatCounter < 1; ++repeatCounter)
                {
                    JsonUpdate jsonUpdate;
                    JsonReturnType jsonRetType = JsonReturnType.ServerError;
                    jsonRetType = gwCall.DoLicenseUpdate(ticket, firmCode, context, listOfLicenseIds, cmActId, serial, "", "get", out jsonUpdate);

                    if ((JsonReturnType.Ok != jsonRetType) && (repeatCounter == 0))
                        return ReturnType.ServerError;

                    if (JsonReturnType.Ok == jsonRetType)
                    {
                        rauFileContent = jsonUpdate.result.content;

                        string contentCalculatedMd5 = EvsaZa.Tools.CalculateMD5Hash(rauFileContent);
                        string contentSendMd5 = EvsaZa.Tools.convertBase64md5ToBase16(jsonUpdate.result.md5);

                        if (contentCalculatedMd5 == contentSendMd5)
                            return ReturnType.Ok;
                    }
                }
            }
            catch
            {
                return ReturnType.UnknownError;
            }

            return ReturnType.MD5HashError;
        }

        /// <summary>
        /// Asks the gateway to send the update for a ticket and serial again. Like
        /// GetLicenseInformationFile, it allows three attempts, but only a failure on the first
        /// attempt returns ServerError.
        /// </summary>
        public static ReturnType GetLicenseUpdateAgain(string urlGatewayServer, string ticket, 
                                                       string serial, out string rauFileContent)
        {
            rauFileContent = null;

            try
            {
                GatewayCall gwCall = new GatewayCall(urlGatewayServer);

                for (int repeatCounter = 0; repeatCounter < 3; ++repeatCounter)
                {
                    JsonUpdate jsonUpdate;
                    JsonReturnType jsonRetType = gwCall.DoLicenseUpdateAgain(ticket, serial, out jsonUpdate);

                    if ((JsonReturnType.Ok != jsonRetType) && (repeatCounter == 0))
                        return ReturnType.ServerError;

                    if (JsonReturnType.Ok == jsonRetType)
                    {
                        rauFileContent = jsonUpdate.result.content;

                        string contentCalculatedMd5 = EvsaZa.Tools.CalculateMD5Hash(rauFileContent);
                        string contentSendMd5 = EvsaZa.Tools.convertBase64md5ToBase16(jsonUpdate.result.md5);

                        if (contentCalculatedMd5 == contentSendMd5)
                            return ReturnType.Ok;
                    }
                }
            }
            catch
            {
                return ReturnType.UnknownError;
            }

            return ReturnType.MD5HashError;
        }

        /// <summary>
        /// Sends the receipt context for a ticket and serial. The server's status must be non-blank
        /// and not "false" in any letter case: "true" or "1" gives Ok, while "False" or an empty
        /// status gives NotConfirmedByServer. A non-Ok gateway status falls through to ServerError.
        /// </summary>
        public static ReturnType ConfirmLicenseUpdate(string urlGatewayServer, string context, string ticket, string serial)
        {
            try
            {
                GatewayCall gwCall = new GatewayCall(urlGatewayServer);
                JsonConfirmation jsonConfirmation;
                JsonReturnType jsonRetType = gwCall.ConfirmLicenseUpdate(context, ticket, serial, out jsonConfirmation);
                if (JsonReturnType.Ok == jsonRetType)
                {
                    if (!string.IsNullOrWhiteSpace(jsonConfirmation.result.status) && (jsonConfirmation.result.status.ToLower() != "false"))
                        return ReturnType.Ok;
                    else
                        return ReturnType.NotConfirmedByServer;
                }
            }
            catch
            {
                return ReturnType.UnknownError;
            }

            return ReturnType.ServerError;
        }

        /// <summary>
        /// Deactivates the listed licenses on the container with the given serial and returns the
        /// update content to import. It has the same single attempt, id joining and MD5 check as
        /// DoActivation.
        /// </summary>
        public static ReturnType DoDeactivation(string      urlGatewayServer, 
                                                string      ticket, 
                                                UInt32      firmCode,
                                                string      context, 
                                                List<UInt32>     licenseIds, 
                                                string      cmActId,
                                                string      serial,
                                                out string  rauFileContent)
        {
            rauFileContent = null;

            try
            {
                GatewayCall gwCall = new GatewayCall(urlGatewayServer);

                string listOfLicenseIds = licenseIds[0].ToString();
                for (int i = 1; i < licenseIds.Count; ++i)
                    listOfLicenseIds += ";" + licenseIds[i].ToString();

                for (int repeatCounter = 0; repeatCounter < 1; ++repeatCounter)
                {
                    JsonUpdate jsonUpdate;
                    JsonReturnType jsonRetType = gwCall.DoDeactivation(ticket, firmCode, context, listOfLicenseIds, cmActId, serial, out jsonUpdate);

                    if ((JsonReturnType.Ok != jsonRetType) && (repeatCounter == 0))
                        return ReturnType.ServerError;

                    if (JsonReturnType.Ok == jsonRetType)
                    {
                        rauFileContent = jsonUpdate.result.content;

                        string contentCalculatedMd5 = EvsaZa.Tools.CalculateMD5Hash(rauFileContent);
                        string contentSendMd5 = EvsaZa.Tools.convertBase64md5ToBase16(jsonUpdate.result.md5);

                        if (contentCalculatedMd5 == contentSendMd5)
                            return ReturnType.Ok;
                    }
                }
            }
            catch
            {
                return ReturnType.UnknownError;
            }

            return ReturnType.MD5HashError;
        }

        /// <summary>
        /// Requests an automatic update for a firm code, context and CmAct id. The catch assigns
        /// rauFileContent again because the out parameter must be set on every exit, and the
        /// assignment inside try may not have run.
        /// </summary>
        public static ReturnType DoAutoUpdate(string urlGatewayServer, UInt32 firmCode, string context, string cmActId, 
                                              out string rauFileContent)
        {
            try
            {
                GatewayCall gwCall = new GatewayCall(urlGatewayServer);
                rauFileContent = null;

                for (int repeatCounter = 0; repeatCounter < 1; ++repeatCounter)
                {
                    JsonUpdate jsonUpdate;
                    JsonReturnType jsonRetType = gwCall.DoAutoUpdate(firmCode, context, cmActId, out jsonUpdate);

                    if ((JsonReturnType.Ok != jsonRetType) && (repeatCounter == 0))
                        return ReturnType.ServerError;

                    if (JsonReturnType.Ok == jsonRetType)
                    {
                        rauFileContent = jsonUpdate.result.content;

                        string contentCalculatedMd5 = EvsaZa.Tools.CalculateMD5Hash(rauFileContent);
                        string contentSendMd5 = EvsaZa.Tools.convertBase64md5ToBase16(jsonUpdate.result.md5);

                        if (contentCalculatedMd5 == contentSendMd5)
                            return ReturnType.Ok;
                    }
                }
            }
            catch
            {
                rauFileContent = null;
                return ReturnType.UnknownError;
            }

            return ReturnType.MD5HashError;
        }

        /// <summary>
        /// Appends one line and opens and closes the file for each call. File.AppendText creates
        /// the file when it is missing. A blank path turns logging off without an error.
        /// </summary>
        public static void LogLine(string logFilePath, string text, bool append = true)
        {
            if (string.IsNullOrWhiteSpace(logFilePath))
                return;

            using (TextWriter tw = System.IO.File.AppendText(logFilePath))
            {
                tw.WriteLine(text);
            }
        }

        /// <summary>
        /// Same as LogLine but writes no line break.
        /// </summary>
        public static void LogString(string logFilePath, string text, bool append = true)
        {
            if (string.IsNullOrWhiteSpace(logFilePath))
                return;

            using (TextWriter tw = System.IO.File.AppendText(logFilePath))
            {
                tw.Write(text);
            }
        }

        /// <summary>
        /// Runs a full CmAct activation for the first suitable license of a ticket against the
        /// runtime at targetIp, writing each step to the log file. The log is deleted first, so a
        /// run leaves only its own lines. Each failed step logs a message and returns, and
        /// exceptions are swallowed, so callers learn the result only from the log.
        /// </summary>
        public static void ActivateFirstCmActLicense(string urlGatewayServer, string ticket, string targetIp, string logFilePath)
        {
            try
            {
                if ((logFilePath != null) && System.IO.File.Exists(logFilePath))
                    System.IO.File.Delete(logFilePath);
                
                // A blank gateway URL stops the run before any network call.
                if (string.IsNullOrWhiteSpace(urlGatewayServer))
                {
                    LogLine(logFilePath, "Cannot access Examplesoft server.");
                    return;
                }

                // Get ticket information
                TicketInfo ticketInfo;
                string errorMsg;
                // ticketInfo must be non-null as well, because GetTicketInfo returns Ok with null
                // when the ticket has no matching entry.
                if (ReturnType.Ok == GetTicketInfo(urlGatewayServer, ticket, out ticketInfo, out errorMsg) && (ticketInfo != null))
                    LogLine(logFilePath, "Getting ticket info... Done.");
                else
                {
                    LogLine(logFilePath, "Failed.");
                    LogLine(logFilePath, "Error Message: " + errorMsg);
                    return;
                }

                // Find activation license
                if ((ticketInfo.nonActivatedLicenses == null) || (ticketInfo.nonActivatedLicenses.Count < 1))
                {
                    LogLine(logFilePath, "No free licence available.");
                    return;  // error no int non-activated license
                }

                AggregatedLicenses agLic = null;
                int agLicCmActIndex = -1;
                // Takes the first non-activated group that has a CmAct container type. Its firm
                // code and CmAct id at that type's position drive all later runtime and gateway
                // calls.
                foreach (AggregatedLicenses ssnal in ticketInfo.nonActivatedLicenses)
                {
                    int cmActIndex = ssnal.HasCmActContainerType();
                    if ((cmActIndex > -1) && (ssnal.licenseCount > 0))
                    {
                        agLicCmActIndex = cmActIndex;
                        agLic = ssnal;
                        break;
                    }
                }

                if (agLic == null)
                {
                    LogLine(logFilePath, "No free CmAct licence available.");
                    return;
                }

                UInt32 firmCode = agLic.GetFirmCode(agLicCmActIndex);
                string cmActId = agLic.GetCmActId(agLicCmActIndex);

                // Get list of active clents
                string[] hosts = GetCmContainerList(targetIp, true, false, firmCode, cmActId);


                // GetCmContainerList is asked only for CmAct containers whose firm code and CmAct
                // id match. The first of these, in sorted serial order, that gives a context is
                // reused instead of creating a new container.
                string remoteContext = null;
                string newUpdateSerial = null;
                // Try to get remote context
                if (hosts != null)
                {
                    // newUpdateSerial is set before each try, so after the loop it names the
                    // container whose context was read, or the last one tried when none worked.
                    foreach (string host in hosts)
                    {
                        newUpdateSerial = host;
                        remoteContext = GetRemoteContext(targetIp, newUpdateSerial, firmCode);
                        if (remoteContext != null)
                            break;
                    }
                }

                string contentInfo = null;
                // With no existing container, a license information file is downloaded and
                // imported. This creates the container, and the import reports its serial.
                if (remoteContext == null)
                {
                    newUpdateSerial = null;

                    // If there is no remote context we have to download a lif-file
                    ReturnType retType = GetLicenseInformationFile(urlGatewayServer, firmCode, cmActId, out contentInfo);
                    if ((retType != ReturnType.Ok) || (contentInfo == null))
                    {
                        LogLine(logFilePath, "Cannot download Lif-file.");
                        return;
                    }

                    LogLine(logFilePath, "Getting Lif-file... Done.");

                    // Init licence
                    if (!RegisterCmActLicense(targetIp, contentInfo, out newUpdateSerial))
                    {
                        LogLine(logFilePath, "Cannot import Lif-file.");
                        return;
                    }

                    LogLine(logFilePath, "Importing Lif-file... Done.");

                    // Reads the context of the newly imported container. This can still be null,
                    // which the next check handles.
                    remoteContext = GetRemoteContext(targetIp, newUpdateSerial, firmCode);
                }

                if (remoteContext == null)
                {
                    LogLine(logFilePath, "Cannot read Rac-file.");
                    return;
                }

                LogLine(logFilePath, "Reading Rac-file... Done.");

                // Activate
                List<UInt32> liss = new List<UInt32>();
                // Only the first license id of the group is activated, even when the group holds
                // several.
                liss.Add(agLic.licenseIds[0]);
                if (DoActivation(false, urlGatewayServer, ticket, firmCode, remoteContext, liss,
                                               cmActId, out contentInfo) != ReturnType.Ok || (contentInfo == null))
                {
                    LogLine(logFilePath, "Activation on server failed.");
                    return;
                }

                LogLine(logFilePath, "Activating... Done.");

                // Set update data
                newUpdateSerial = null;
                // Importing the activation update gives the serial it was applied to. The receipt
                // is then read from that serial.
                if (!SetRemoteUpdate(targetIp, contentInfo, out newUpdateSerial))
                {
                    LogLine(logFilePath, "Cannot import Rau-file.");
                    return;
                }

                LogLine(logFilePath, "Importing Rau-file... Done.");

                // Check receipt
                remoteContext = GetRemoteContext(targetIp, newUpdateSerial, firmCode);
                // The receipt is a fresh context read after the update. The gateway needs it to
                // confirm that the update arrived.
                if (remoteContext == null)
                {
                    LogLine(logFilePath, "Cannot read receipt as Rac-file.");
                    return;
                }

                LogLine(logFilePath, "Reading receipt as Rac-file... Done.");

                // Confirm receipt
                if (ConfirmLicenseUpdate(urlGatewayServer, remoteContext, ticket, newUpdateSerial) != ReturnType.Ok)
                {
                    // A failed or unconfirmed upload stops here. The license was already written
                    // to the container at this point.
                    LogLine(logFilePath, "Cannot upload receipt as Rac-file.");
                    return;
                }

                LogLine(logFilePath, "Uploading receipt as Rac-file... Done.");
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Writes base64 update content, either a license information file or an update file, into
        /// the runtime as a remote update. On success, newSerial is formatted as "mask-serial" from
        /// the first ticket the runtime returns. The return value is false when the access fails,
        /// the update fails, or an exception occurs.
        /// </summary>
        public static bool ImportUpdate(string serverIpAddress, string update, out string newSerial)
        {
            bool retVal = false;
            newSerial = null;

            try
            {
                CodeMeter.Api cmApi = new CodeMeter.Api();
                CodeMeter.CmAccess2 cmAccess = new CodeMeter.CmAccess2();             // handle
                CodeMeter.CmAccessOption cmAccessMethod;
                // A blank address uses the local runtime; otherwise the named server is reached
                // with LanLocal access.
                if (string.IsNullOrWhiteSpace(serverIpAddress))
                    cmAccessMethod = CodeMeter.CmAccessOption.Local;
                else
                {
                    cmAccessMethod = CodeMeter.CmAccessOption.LanLocal;
                    cmAccess.Servername = serverIpAddress;
                }
                
                // The flags are added to the default control value before the handle is opened,
                // and SubSystem access lets the update target the runtime itself rather than one
                // container.
                cmAccess.Ctrl |= CmAccess.Option.Force;
                cmAccess.Ctrl |= CmAccess.Option.NoUserLimit;
                cmAccess.Ctrl |= CmAccess.Option.SubSystem;

                CodeMeter.HCMSysEntry sysSubEntryHandle = cmApi.CmAccess2(cmAccessMethod, cmAccess);        // Access with the sub-system
                
                if (sysSubEntryHandle != null)
                {
                    // Text that is not valid base64 throws here, and the catch turns it into false
                    // with newSerial null.
                    byte[] update2 = Convert.FromBase64String(update);
                    lastErrorCode = CodeMeter.ErrorCodes2.NoError;
                    CodeMeter.CmFas[] remoteTickets;

                    retVal = cmApi.CmExecuteRemoteUpdate(sysSubEntryHandle, CodeMeter.CmExecuteRemoteUpdateOption.CmdUpdate, update2, null, out remoteTickets);
                    if (retVal)
                        newSerial = string.Format("{0}-{1}", remoteTickets[0].Mask, remoteTickets[0].Serial);
                    else
                        lastErrorCode = cmApi.CmGetLastErrorCode2();

                    // The handle is released after a success or a reported failure. An exception
                    // thrown between access and release skips this line.
                    cmApi.CmRelease(sysSubEntryHandle);
                }
            }
            catch
            {
                return false;
            }

            return retVal;
        }


        /// <summary>
        /// A license information file is imported through the same remote update path as any other
        /// update.
        /// </summary>
        public static bool RegisterCmActLicense(string serverIpAddress, string lifFileContent, out string newSerial)
        {
            return ImportUpdate(serverIpAddress, lifFileContent, out newSerial);
        }

        /// <summary>
        /// Same path as RegisterCmActLicense; only the name differs to match the file type being
        /// imported.
        /// </summary>
        public static bool SetRemoteUpdate(string serverIpAddress, string rauContent, out string newSerial)
        {
            return ImportUpdate(serverIpAddress, rauContent, out newSerial);
        }
        
        /// <summary>
        /// Puts a license into an existing group or starts a new one. A group matches when its
        /// reference has the same item id and the same container type ids in the same order. The
        /// list is taken by ref, but only its contents are changed.
        /// </summary>
        private static void AddJsonLicenseToAggregatedLicenses(JsonLicense lic, JsonCmContainerType[] containerTypes, ref List<AggregatedLicenses> aggregatedLicenses)
        {
            // Without container types a group cannot be built, so the license is dropped silently.
            if ((containerTypes == null) || (containerTypes.Length < 1))
                return;

            foreach (AggregatedLicenses agLic in aggregatedLicenses)
            {
                if (agLic.referenceLicense.itemid == lic.itemid)
                {
                    // A different number of type ids means a different container set, so that
                    // group is skipped.
                    if (agLic.referenceLicense.cmcontainertypeids.Length != lic.cmcontainertypeids.Length)
                        continue;
                
                    bool containerTypesIdAreEqual = true;
                    for (int i = 0; i < lic.cmcontainertypeids.Length; ++i)
                    {
                        if (agLic.referenceLicense.cmcontainertypeids[i] != lic.cmcontainertypeids[i])
                        {
                            containerTypesIdAreEqual = false;
                            break;
                        }
                    }

                    if (containerTypesIdAreEqual)
                    {
                        // For a not-activated reference, any license of the same item joins the
                        // group, whatever its container. For the reactivate, confirm, replace and
                        // deactivate states, the license must also be on the same container as the
                        // reference. Example: two free licenses of one item form one group with a
                        // count of 2, while two activated licenses on different containers stay in
                        // separate groups.
                        if (agLic.notActivated ||
                            (agLic.canBeReactivated && (lic.cmcontainer == agLic.referenceLicense.cmcontainer)) ||
                            (agLic.notConfirmed && (lic.cmcontainer == agLic.referenceLicense.cmcontainer)) ||
                            (agLic.isReplacementLicense && (lic.cmcontainer == agLic.referenceLicense.cmcontainer)) || 
                            (agLic.canBeDeactivated && (lic.cmcontainer == agLic.referenceLicense.cmcontainer)))
                        {
                            agLic.AddLicense(lic);
                            return;
                        }
                    }
                }
            }

            // No group matched, so this license becomes the reference of a new group.
            aggregatedLicenses.Add(new AggregatedLicenses(lic, containerTypes));
        }

        public static bool IsVersion1GreaterOrEqualVersion2(int major1, int minor1, int build1, int revision1,
                                                            int major2, int minor2, int build2, int revision2)
        {
            Version v1 = new Version(major1, minor1, build1, revision1);
            Version v2 = new Version(major2, minor2, build2, revision2);
            return v1 >= v2;
        }

        /// <summary>
        /// Reads the runtime version string from the 32-bit view of the local machine hive. A
        /// missing or empty value gives false with all parts 0. An unparseable string throws, which
        /// also gives false.
        /// </summary>
        public static bool GetRunningCodemeterVersionFromRegistry(out int major, out int minor, out int build, out int revision)
        {
            major = minor = build = revision = 0;

            try
            {
                string runtimeVersion = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\TELDEVEL-SYSTEMS\CodeMeter", "RuntimeVersion", (object)null);
                if (String.IsNullOrEmpty(runtimeVersion))
                    return false;

                // A three-part string such as "6.90.5317" makes Version report Revision as -1, and
                // that value is copied out unchanged.
                Version v = new Version(runtimeVersion);
                    
                major = v.Major;
                minor = v.Minor;
                build = v.Build;
                revision = v.Revision;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks the runtime, local or at serverIpAddress, for its version. runtimeInstalled is set
        /// when the runtime reports it is running as a service. When the local runtime cannot be
        /// opened, the version is taken from the registry instead, and runtimeInstalled is true if
        /// its major part is above zero. Any failure on a remote server gives false.
        /// </summary>
        public static bool GetRunningCodemeterVersion(string serverIpAddress, out int major, out int minor, out int build, out int revision, out bool runtimeInstalled)
        {
            major = minor = build = revision = 0;
            runtimeInstalled = false;

            try
            {
                CodeMeter.Api cmApi = new CodeMeter.Api();
                CodeMeter.HCMSysEntry sysHandle = null;
                CodeMeter.CmAccess2 cmAccess;
                CodeMeter.CmAccessOption cmAccessMethod;

                cmAccess = new CodeMeter.CmAccess2();
                cmAccess.Ctrl |= CmAccess.Option.SubSystem;
                if (string.IsNullOrWhiteSpace(serverIpAddress))
                    cmAccessMethod = CodeMeter.CmAccessOption.Local;
                else
                {
                    cmAccessMethod = CodeMeter.CmAccessOption.Lan;
                    cmAccess.Servername = serverIpAddress;
                }

                // Open a CmAccess2 instance
                sysHandle = cmApi.CmAccess2(cmAccessMethod, cmAccess);
                // A handle value of 0 is treated the same as no handle. The registry fallback
                // applies only to Local access, because it reads this machine's registry.
                if ((sysHandle == null) || (sysHandle.handle == 0))
                {
                    if ((cmAccessMethod == CodeMeter.CmAccessOption.Local) &&
                        GetRunningCodemeterVersionFromRegistry(out major, out minor, out build, out revision) &&
                        major > 0)
                    {
                        runtimeInstalled = true;
                        return true;
                    }
                    return false;
                }

                // CmGetInfo returns a general object, which is cast to the status type. A null
                // status leaves runtimeInstalled false.
                CodeMeter.CmSystemStatus systemStatus = (CodeMeter.CmSystemStatus)cmApi.CmGetInfo(sysHandle, CodeMeter.CmGetInfoOption.SystemStatus);
                if ((systemStatus != null) && systemStatus.Status.HasFlag(CmSystemStatus.StatusFlags.RunningAsService))
                    runtimeInstalled = true;

                Version v = cmApi.CmGetVersion(sysHandle);
                    
                // Close CmAccess instance
                cmApi.CmRelease(sysHandle);
                
                // Parts missing from the runtime's version come back as -1, so Math.Max clamps
                // them to 0 and the out values are never negative.
                major = Math.Max(0, v.Major);
                minor = Math.Max(0, v.Minor);
                build = Math.Max(0, v.Build);
                revision = Math.Max(0, v.Revision);
            }
            catch
            {
                // An exception takes the same registry fallback as a failed access, but only when
                // no server address was given.
                if (string.IsNullOrWhiteSpace(serverIpAddress) && 
                    GetRunningCodemeterVersionFromRegistry(out major, out minor, out build, out revision) &&
                    major > 0)
                {
                    runtimeInstalled = true;
                    return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads IsNetworkServer from the 64-bit registry view. A missing subkey leaves subkey null
        /// and throws, and that, like a value that is not an int, ends in the catch and gives
        /// false.
        /// </summary>
        public static bool IsCodemeterRunAsServerSet()
        {
            try
            {
                using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    using (RegistryKey subkey = key.OpenSubKey(@"SOFTWARE\TELDEVEL-SYSTEMS\CodeMeter\Server\CurrentVersion", RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        object regVal = subkey.GetValue("IsNetworkServer", null);
                        // Any non-zero value counts as set. Both a missing value and 0 give false.
                        return (regVal != null) && (int)regVal != 0;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Registers each server with the runtime by running the command line tool once per entry.
        /// Nothing is checked or returned, and any exception ends the loop silently.
        /// </summary>
        public static void AddCodeMeterServersToRuntime(List<string> codemeterServers)
        {
            if ((codemeterServers == null) || (codemeterServers.Count == 0))
                return;

            try
            {
                // Looks for the tool under the x86 program files folder first and then under the
                // native one. If it is in neither, the method returns without doing anything.
                string exeCmuFile = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\CodeMeter\Runtime\bin\cmu32.exe";
                if (!File.Exists(exeCmuFile))
                {
                    exeCmuFile = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\CodeMeter\Runtime\bin\cmu32.exe";
                    if (!File.Exists(exeCmuFile))
                        return;
                }

                foreach (string server in codemeterServers)
                {
                    // The server text is appended to the arguments unquoted, so a value with a
                    // space would split into two arguments.
                    string args = "--add-server " + server;
                    EvsaZa.Tools.StartExeInCmd(exeCmuFile, args, 60000);
                }
            }
            catch {}
        }

        /// <summary>
        /// Lists the runtime's known servers other than the local one, sorted by IP address, and
        /// resolves a host name for each. The method returns 0 when the runtime gives no list,
        /// otherwise the number of addresses. serverNames has the same length as ipAdresses.
        /// </summary>
        public static int GetNonLocalLanServers(out string[] ipAdresses, out string[] serverNames)
        {
            ipAdresses = null;
            serverNames = null;
            int count = -1;

            CodeMeter.Api cmApi;
            try
            {
                cmApi = new CodeMeter.Api();
                                
                // If the API throws, ipAdresses stays null and the method reports 0 servers.
                ipAdresses = cmApi.CmGetServers(CodeMeter.CmGetServersOption.SortByIPAddress | CodeMeter.CmGetServersOption.WithoutLocal);
            }
            catch
            { }

            if (ipAdresses == null)
                return 0;
            
            count = ipAdresses.Length;

            serverNames = new string[count];
            int i = 0;
            foreach (string s in ipAdresses)
            {
                try
                {
                    // A failed reverse lookup leaves that entry null. The counter still moves on,
                    // so the names stay aligned with the addresses.
                    System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(s);
                    serverNames[i] = hostEntry == null ? "" : hostEntry.HostName;
                }
                catch
                { }

                ++i;
            }
            return count;
        }


        /// <summary>
        /// Checks what the container with this serial is for a firm code. It returns 1 with cmActId
        /// set when it is a CmAct container of that firm code. It returns 0 when the container has
        /// no CmAct info and a mask of 10 or less. It returns -1 for an invalid serial, a failed
        /// access, a non-zero telephone id, a different firm code, or an exception.
        /// </summary>
        public static int IsCmActContainer(string serverIpAddress, string serial, UInt32 firmCode, out string cmActId)
        {
            cmActId = null;
            CmSerial serialEntry;

            try
            {
                serialEntry = new CmSerial(serial);
                // An unparseable serial becomes mask 0 and serial 0 and is rejected before any
                // runtime call.
                if ((serialEntry.Mask == 0) && (serialEntry.Serial == 0))
                    return -1;

                CodeMeter.Api cmApi = new CodeMeter.Api();
                CodeMeter.CmAccess2 cmAccess = new CodeMeter.CmAccess2();             // handle
                cmAccess.BoxMask        = serialEntry.Mask;
                cmAccess.SerialNumber   = serialEntry.Serial;
                cmAccess.FirmCode       = firmCode;
                cmAccess.Ctrl |= CmAccess.Option.Force | CmAccess.Option.NoUserLimit;

                CodeMeter.CmAccessOption cmAccessMethod;
                if (string.IsNullOrWhiteSpace(serverIpAddress))
                    cmAccessMethod = CodeMeter.CmAccessOption.Local;
                else
                {
                    cmAccessMethod = CodeMeter.CmAccessOption.LanLocal;
                    cmAccess.Servername = serverIpAddress;
                }
                CodeMeter.HCMSysEntry handle = cmApi.CmAccess2(cmAccessMethod, cmAccess);        // Access with the sub-system
                if (handle == null)
                    return -1;

                CodeMeter.CmActLicenseInfo2 cmActLicInfo2 = (CodeMeter.CmActLicenseInfo2)cmApi.CmGetInfo(handle, CodeMeter.CmGetInfoOption.CmActLicenseInfo2);
                cmApi.CmRelease(handle);

                // The info is read before the release, so the handle is free whatever the result.
                if (cmActLicInfo2 == null)
                    return (serialEntry.Mask <= 10) ? 0 : -1;

                // A container with a non-zero telephone id is rejected even when the firm code
                // matches.
                if (cmActLicInfo2.TelephoneId != 0)
                    return -1;

                if (cmActLicInfo2.FirmCode == firmCode)
                {
                    cmActId = cmActLicInfo2.CmActId;
                    return 1;
                }
            }
            catch
            {
            }

            return -1;
        }

        public static string[] GetCmContainerList(string serverIpAddress, bool findCmAct, UInt32 firmCode, string cmActId)
        {
            // Lists CmAct containers, or dongles when findCmAct is false.
            return GetCmContainerList(serverIpAddress, findCmAct, !findCmAct, firmCode, cmActId);
        }

        /// <summary>
        /// Lists, as sorted "mask-serial" strings, the containers on the runtime that match the
        /// request. Containers without CmAct info and with a mask of 10 or less count when
        /// findCmDongle is set. CmAct containers with telephone id 0 and the given firm code and
        /// CmAct id count when findCmAct is set. The result is an empty array when nothing matches,
        /// and null when the runtime cannot be opened or anything throws.
        /// </summary>
        public static string[] GetCmContainerList(string serverIpAddress, bool findCmAct, bool findCmDongle, UInt32 firmCode, string cmActId)
        {
            string[] clients = null;

            try
            {
                CodeMeter.Api cmApi = new CodeMeter.Api();
                CodeMeter.CmAccess2 cmAccess;
                CodeMeter.CmAccessOption cmAccessMethod;
                
                cmAccess = new CodeMeter.CmAccess2();
                cmAccess.Ctrl |= CmAccess.Option.SubSystem;
                if (string.IsNullOrWhiteSpace(serverIpAddress))
                    cmAccessMethod = CodeMeter.CmAccessOption.Local;
                else
                {
                    cmAccessMethod = CodeMeter.CmAccessOption.Lan;
                    cmAccess.Servername = serverIpAddress;
                }

                // Open until the software sticks in
                CodeMeter.HCMSysEntry sysEntryHandle = cmApi.CmAccess2(cmAccessMethod, cmAccess);
                // A handle value of 0 is treated the same as no handle, and null is returned.
                if ((sysEntryHandle == null) || (sysEntryHandle.handle == 0))
                    return null;

                // Query running boxes
                CodeMeter.CmBoxInfo[] boxes = cmApi.CmGetBoxes(sysEntryHandle, CodeMeter.CmGetBoxesOption.AllPorts);
                // The box list is a plain array, so the subsystem handle can be released before
                // each box is opened on its own.
                cmApi.CmRelease(sysEntryHandle);
                
                // collect names
                SortedList<string, string> clientsList = new SortedList<string, string>();
                // Each box is opened with the requested firm code so its CmAct info, if any, can
                // be read. A box that cannot be opened with that firm code has no info and is
                // judged by its mask alone.
                foreach (CodeMeter.CmBoxInfo box in boxes)
                {
                    // Check licences
                    CodeMeter.CmAccess2 cmAccess2 = new CodeMeter.CmAccess2();
                    // A new access structure per box keeps one box's serial and mask from carrying
                    // over to the next.
                    cmAccess2.SerialNumber = box.SerialNumber;
                    cmAccess2.BoxMask      = box.BoxMask;
                    cmAccess2.FirmCode     = firmCode;
                    cmAccess2.Ctrl |= CmAccess.Option.Force;
                    cmAccess.Ctrl |= CmAccess.Option.NoUserLimit;
                    if (serverIpAddress != null)
                        cmAccess2.Servername = serverIpAddress;

                    // Open until the software sticks in
                    CodeMeter.HCMSysEntry boxEntryHandle = cmApi.CmAccess2(cmAccessMethod, cmAccess2);
                    
                    // Read information
                    CodeMeter.CmActLicenseInfo2 actLicenceInfo = (CodeMeter.CmActLicenseInfo2)cmApi.CmGetInfo(boxEntryHandle, CodeMeter.CmGetInfoOption.CmActLicenseInfo2);
                    // The info is read before the box handle is released, so the handle is
                    // released in every case.
                    cmApi.CmRelease(boxEntryHandle);

                    if (actLicenceInfo == null)
                    {
                        if (findCmDongle && box.BoxMask <= 10)
                            clientsList.Add(string.Format("{0}-{1}", box.BoxMask, box.SerialNumber), "");
                    }
                    else if (actLicenceInfo.TelephoneId == 0)
                    {
                        // Both the firm code and the CmAct id must match, so a CmAct container of
                        // another product is never listed.
                        if (findCmAct && (actLicenceInfo.FirmCode == firmCode) && (actLicenceInfo.CmActId == cmActId))
                            clientsList.Add(string.Format("{0}-{1}", box.BoxMask, box.SerialNumber), "");
                    }
                }

                // SortedList keys come out in sorted order, so the array is ordered by its
                // "mask-serial" text.
                clients = new string[clientsList.Count];
                for (int i = 0; i < clientsList.Count; ++i)
                    clients[i] = clientsList.Keys[i];
            }
            catch
            {
                return null;
            }
                        
            return clients;
        }   

        /// <summary>
        /// Counts total and used network licenses of one product on one container. When the
        /// container's own entry reports a license quantity, that is the total. Otherwise the total
        /// is summed from the network clusters that match mask, serial, firm code and product code.
        /// Used licenses always come from those clusters.
        /// </summary>
        public static bool GetLicenseInfo(string serial, UInt32 firmCode, UInt32 productCode, string serverIpAddress, out int totalLicenses, out int usedLicenses)
        {
            totalLicenses = usedLicenses = 0;

            CodeMeter.Api cmApi = null;
            CodeMeter.HCMSysEntry cmEntry = null;

            try
            {
                CmSerial serialEntry = new CmSerial(serial);
                // An unparseable serial gives false before any runtime call, with both counts 0.
                if ((serialEntry.Mask == 0) && (serialEntry.Serial == 0))
                    return false;
                
                cmApi = new CodeMeter.Api();
                CodeMeter.CmAccess2 cmAccess = new CodeMeter.CmAccess2();             // handle
                cmAccess.BoxMask = serialEntry.Mask;
                cmAccess.SerialNumber = serialEntry.Serial;
                cmAccess.FirmCode = firmCode;
                cmAccess.ProductCode = productCode;
                cmAccess.Ctrl |= CmAccess.Option.Force | CmAccess.Option.NoUserLimit;

                CodeMeter.CmAccessOption cmAccessMethod;
                if (string.IsNullOrWhiteSpace(serverIpAddress))
                    cmAccessMethod = CodeMeter.CmAccessOption.Local;
                else
                {
                    cmAccessMethod = CodeMeter.CmAccessOption.LanLocal;
                    cmAccess.Servername = serverIpAddress;
                }

                cmEntry = cmApi.CmAccess2(cmAccessMethod, cmAccess);
                if (cmEntry == null)
                    return false;

                bool isDongle = false;

                // Read information
                CodeMeter.CmBoxEntry2 cmBoxEntry = (CodeMeter.CmBoxEntry2)cmApi.CmGetInfo(cmEntry, CodeMeter.CmGetInfoOption.EntryInfo2);
                // A positive license quantity on the entry marks it as counted by the entry. This
                // keeps the cluster totals from being added a second time.
                if ((cmBoxEntry != null) && (cmBoxEntry.LicenseQuantity > 0))
                {
                    isDongle = true;
                    totalLicenses += (int)cmBoxEntry.LicenseQuantity;
                }

                CodeMeter.CmNetInfoCluster[] cmNetInfoClusters = (CodeMeter.CmNetInfoCluster[])cmApi.CmGetInfo(cmEntry, CodeMeter.CmGetInfoOption.NetInfoCluster);
                // With no cluster data, the entry's quantity, if any, is the answer, and used
                // stays 0.
                if (cmNetInfoClusters == null)
                {
                    cmApi.CmRelease(cmEntry);
                    return true;
                }
        
                for (int i = 0; i < cmNetInfoClusters.Length; ++i)
                {
                    if ((cmNetInfoClusters[i].Mask == serialEntry.Mask) &&
                        (cmNetInfoClusters[i].Serial == serialEntry.Serial) &&
                        (cmNetInfoClusters[i].FirmCode == firmCode) &&
                        (cmNetInfoClusters[i].ProductCode == productCode))
                    {
                        // Example: the entry reports 5, and two matching clusters report totals 5
                        // and 5 with 2 and 1 used. The result is total 5 and used 3. Without the
                        // entry quantity, the result would be total 10 and used 3.
                        if (!isDongle)
                            totalLicenses += (int)cmNetInfoClusters[i].TotalLicenses;

                        usedLicenses += (int)cmNetInfoClusters[i].UsedLicenses;
                    }
                }

                cmApi.CmRelease(cmEntry);
            }
            catch
            {
                if ((cmApi != null) && (cmEntry != null))
                    cmApi.CmRelease(cmEntry);
                return true;
            }
                        
            return true;
        }
        
        /// <summary>
        /// Reads the remote context of the container with this serial for one firm code, returned
        /// as text. The result is null when the container cannot be opened, the context cannot be
        /// read, or anything throws. ActivateFirstCmActLicense sends this text to the gateway and
        /// also reads receipts through it.
        /// </summary>
        public static string GetRemoteContext(string serverIpAddress, string serial, UInt32 firmCode)
        {
            string remoteContext = null;

            try
            {
                CodeMeter.Api cmApi = new CodeMeter.Api();
                CodeMeter.CmAccess2 cmAccess = new CodeMeter.CmAccess2();             // handle

                CodeMeter.CmAccessOption cmAccessMethod;
                if (string.IsNullOrWhiteSpace(serverIpAddress))
                    cmAccessMethod = CodeMeter.CmAccessOption.Local;
                else
                {
                    cmAccessMethod = CodeMeter.CmAccessOption.LanLocal;
                    cmAccess.Servername = serverIpAddress;
                }

                // There is no check here for an invalid serial, so an unparseable one is passed on
                // as mask 0 and serial 0 and the access decides.
                CodeMeterWrapper.CmSerial serialEntry = new CodeMeterWrapper.CmSerial(serial);
                cmAccess.BoxMask      = serialEntry.Mask;
                cmAccess.SerialNumber = serialEntry.Serial;
                cmAccess.FirmCode     = firmCode;
                cmAccess.Ctrl |= CmAccess.Option.Force | CmAccess.Option.NoUserLimit;
                
                CodeMeter.HCMSysEntry handle = cmApi.CmAccess2(cmAccessMethod, cmAccess);        // Access with the sub-system
                // A container that does not yet hold the firm code cannot be opened with it, so
                // access is tried again with FirmCode 0. The context still asks for the requested
                // firm code.
                if (handle == null)
                {
                    cmAccess.FirmCode = 0;
                    handle = cmApi.CmAccess2(cmAccessMethod, cmAccess);
                }
                
                if (handle != null)
                {
                    // The context is requested for this single firm code only, and Overwrite is
                    // the option passed for the context buffer.
                    UInt32[] firmCodes = {firmCode};
                    if (!cmApi.CmGetRemoteContextBuffer(handle, CodeMeter.CmGetContextFileOption.Overwrite, firmCodes, out remoteContext))
                        remoteContext = null;

                    cmApi.CmRelease(handle);
                }
            }
            catch
            {
                return null;
            }
                        
            return remoteContext;
        }
    }
}
