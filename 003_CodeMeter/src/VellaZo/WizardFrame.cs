using System.Collections.Generic;
using System.Windows.Forms;
using EvsaZa;
using CmApi;
using System.ComponentModel;
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Threading;
using VellaZo.EvviVan.Network;
using System.Threading.Tasks;
using System.Net.Http;

namespace VellaZo
{
    public partial class WizardFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Callback signature for help requests; Load hides the frame's help button when no
        /// delegate of this type has been set.
        /// </summary>
        public delegate void HelpDelegateType(string lang, string helpId);

        /// <summary>
        /// Language code applied in Load and in CheckCodemeterRuntimeVersion; it stays null unless
        /// a caller sets it through StartLang.
        /// </summary>
        public static string startLang = null;

        public static HelpDelegateType helpDelegate = null;

        /// <summary>
        /// Switches GetTranslation to a different title key; the constructor also sets it when an
        /// executable matching "fluidsim*.exe" sits in the startup folder.
        /// </summary>
        public static bool calledFromFluidSIM = false;

        public static string helpFile = null;

        /// <summary>
        /// Besides spacing the reminders, this span sets the default date returned when no date is
        /// stored: one day older than the span, so the first check already counts as due.
        /// </summary>
        public static TimeSpan CodeMeterUpdateReminderTimeSpan = TimeSpan.FromDays(28); // reminder every 4 weeks

        /// <summary>
        /// Describes a license server either by network address and display name or, through the
        /// parameterless constructor, as the local computer.
        /// </summary>
        public class Server
        {
            public readonly string ipAddress;
            public readonly string name;
            public readonly bool local;
            public Server(string ipAddress, string name)
            {
                this.ipAddress = ipAddress;
                this.name = name;
                this.local = false;
            }
            public Server()
            {
                this.ipAddress = null;
                this.name = null;
                this.local = true;
            }
            /// <summary>
            /// A local instance shows the machine-name text; a remote one shows "name (address)",
            /// or the bare address when the name is null or empty.
            /// </summary>
            public override string ToString()
            {
                if (local)
                {
                    return GetLocalComputerString();
                }
                else if (name != null && name != "")
                {
                    return name + " (" + ipAddress + ")";
                }
                else
                {
                    return ipAddress;
                }
            }
        }

        /// <summary>
        /// Registry location handed to ProxyCredentialManager in InitProxyAuthenticationHandling.
        /// </summary>
        public static string RegKeyProxyCredentials = @"Software\ValdeVan\CmLicenseManager";

        public static List<string> ticketIds = new List<string>();

        /// <summary>
        /// Key passed to MelleLin.Encryptor for both encrypting and decrypting the attribute
        /// service traffic set up in GetAttributeValueFromAS_Server.
        /// </summary>
        public static string epw = "<ENCRYPTION_PASSWORD>";

        /// <summary>
        /// Holds a tilde key, not display text; because the constructor assigns it to the frame's
        /// Text before Load walks the controls, the frame itself gets registered for translation.
        /// </summary>
        public static string titleText = "~LicenseActivationWizard";

        public static TranslationTable translationTable = null;

        public static bool isNavigationDirNext = true;
        /// <summary>
        /// Maps each control to its original '~' key, so ChangeLanguage can retranslate it again
        /// after its Text has been replaced by a translation.
        /// </summary>
        private static Dictionary<Control, string> controlToTildetextHT = new Dictionary<Control, string>();

        public static bool moveLicenseIntoLocalCmActContainer = false;
        public static bool deactivateLicensesBeforeReplacement = false;

        public static string codemeterRuntimeUrl = null;
        /// <summary>
        /// Set by DetermineServiceParameters and passed to each CmWebApi call; it is null after
        /// that method fails with an exception.
        /// </summary>
        public static ApigeeCalls apiService = null;

        public static string urlLicenseCentralForTicketDev = "https://lc.codemeter.com/<FIRM_CODE>-dev/depot/get.php?id=%ID%";

        public static string urlLicenseCentralForTicket = null;

        /// <summary>
        /// Together with the minor value below this forms the minimum runtime version 6.60 used by
        /// IsMinimumCodemeterRuntimeInstalled_ and CheckCodemeterRuntimeVersionSync.
        /// </summary>
        public static int codemeterRuntime_major_min = 6;
        public static int codemeterRuntime_minor_min = 60;

        public string AppVersion { get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }

        /// <summary>
        /// Write-only properties that forward to static fields, so a value set through any instance
        /// applies to the whole wizard; HelpDelegate and StartLang only take effect if set before
        /// the Load event.
        /// </summary>
        public HelpDelegateType HelpDelegate { set { helpDelegate = value; } }

        public string StartLang { set { startLang = value; } }

        public bool CalledFromFluidSIM { set { calledFromFluidSIM = value; } }


        // we need parameters for activation and deactivation
        public static Server currentServer = null;
        public static int numOfChosenLics = 0;

        /// <summary>
        /// Pairs a container serial with the server that holds it; a null server stands for the
        /// local computer.
        /// </summary>
        public class CmContainer
        {
            public string serial;
            public Server server;
            public CmContainer(string serial, Server server)
            {
                this.serial = serial;
                this.server = server;
            }
            /// <summary>
            /// Renders "serial / server", falling back to the local-computer text when no server is
            /// set, e.g. a serial with a null server becomes "serial / MACHINE (local computer)".
            /// </summary>
            public override string ToString()
            {
                if (server == null)
                {
                    return serial + " / " + GetLocalComputerString();
                }
                else
                {
                    return serial + " / " + server?.ToString();
                }
            }
        }
        public class ActivationProgressData
        {
            public CmContainer container;
            /// <summary>
            /// Starts at -1, outside the range of the State constants below, until a page reports a
            /// step.
            /// </summary>
            public int state = -1;
            public ErrorCode errorCode;

            /// <summary>
            /// The steps of an activation as the activation page reports them in state.
            /// </summary>
            public static class State
            {
                public const int CreateEmptyContainer = 0, ReadingRac = 1, WritingRau = 2, ImportingRau = 3, UpdatingReceiptOnServer = 4;
            }
        }

        /// <summary>
        /// The steps of a continued activation as its page reports them in ActivationProgressData.state.
        /// </summary>
        public static class ActivationState
        {
            public const int GetRauFromServerWait = 0, ImportRauWait = 1, SendReceiptWait = 2, SendReceiptConfirm = 3, NothingToDo = 4;
        }
        /// <summary>
        /// Shared selection read and written across pages; the fields below hold the same kind of
        /// process-wide wizard state.
        /// </summary>
        public static CmContainer currentContainer = null;

        public static WizardFrame frame;
        public static AggregatedTickets aggregatedTickets;
        public static AggregatedLicenses currentLicense;
        public static AggregatedLicenses licensesToDeactivateBeforeReplacement;

        public static List<Server> foundServers;

        public static WelcomePage welcomePage;
        public static LicensesPage licensesPage;
        public static BorrowOrDeactivatePage borrowOrDeactivatePage;
        public static NumOfLicsPage numOfLicsToActivatePage;
        public static NumOfLicsPage numOfLicsToDeActivatePage;
        public static LocalOrLanPage localOrLanPage;
        public static ActOrDonglePage actOrDonglePage;
        public static ActivationPage activationPage;
        public static DeActivationPage deActivationPage;
        public static ContinueActivationPage confirmActivationPage;
        public static EnterMultipleTicketIds enterMultipleTicketsDialog;
        public static ShowMultipleTicketIdsDialog showMultipleTicketIdsDialog;
        /// <summary>
        /// Static alias of the designer's instance worker, assigned in the constructor so static
        /// code can reach it.
        /// </summary>
        public static BackgroundWorker findServersWorker;

        // command line parameter for silent activation
        public static string cl_tickets = null;
        /// <summary>
        /// Filled only by ParseCommandLine; cl_silent together with cl_tickets selects the silent
        /// activation path in the constructor.
        /// </summary>
        public static bool cl_silent = false;
        public static string cl_servicetype = null;
        public static string cl_targetIp = null;
        public static string cl_logFile = null;

        /// <summary>
        /// Non-UI entry point: it sets up translations and proxy prompts, splits the ticket list on
        /// spaces, commas, semicolons and tabs, and processes each distinct ticket once. An empty
        /// list returns 0 and any exception returns -1.
        /// </summary>
        public static int UpdateSubscriptionsLicenses(string tickets, Form parentForm, string lang, bool testSystem = false)
        {
            int numOfUpdated = 0;

            // Translations must be loaded before the language is chosen; a blank lang falls back
            // to "ENUS".
            InitTranslationTable();
            if (string.IsNullOrWhiteSpace(lang))
            {
                translationTable.SetCurrentLanguage("ENUS");
            }
            else
            {
                translationTable.SetCurrentLanguage(lang);
            }
            InitProxyAuthenticationHandling(parentForm);
            try
            {
                string[] tickets_ = tickets.Split(new char[] { ' ', ',', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (tickets_.Length == 0)
                {
                    return 0;
                }
                // Proxy dialogs raised by CodeMeterWrapper need an owner window in this path,
                // since no wizard frame exists.
                CodeMeterWrapper.proxyDialogParentWindow = parentForm;
                // get all servers
                WizardFrame.foundServers = new List<Server>();
                // Rebuilds the shared server list synchronously here instead of through the
                // background worker the constructor starts.
                int serversFound = CodeMeterWrapper.GetNonLocalLanServers(out string[] ipAddress, out string[] name);
                if (serversFound > 0)
                {
                    for (int i = 0; i < serversFound; i++)
                    {
                        WizardFrame.foundServers.Add(new WizardFrame.Server(ipAddress[i], name[i]));
                    }
                }
                HashSet<string> ticketsAlreadyDone = new HashSet<string>();
                // The ticket set keeps repeated IDs from being sent twice, e.g. "A,A;B" runs the
                // per-ticket update for A and B only.
                foreach (string ticket in tickets_)
                {
                    if (!ticketsAlreadyDone.Contains(ticket))
                    {
                        ticketsAlreadyDone.Add(ticket); // don't process same ticket twice
                        int result = UpdateSubscriptionsLicenses(ticket, testSystem);
                        // A negative result replaces the total and stops further additions, so the
                        // last error wins: results 0, -2, 0, -3 end as -3.
                        if (result < 0)
                        {
                            numOfUpdated = result;
                        }
                        else if (numOfUpdated >= 0)
                        {
                            numOfUpdated += result;
                        }
                    }
                }
            }
            catch
            {
                numOfUpdated = -1;
            }
            return numOfUpdated;
        }


        // also called from "FluidSIM"
        public async void CheckCodemeterRuntimeVersion(Form parent, string caption)
        {
            if (startLang != null)
            {
                translationTable.SetCurrentLanguage(startLang);
            }
            await Task.Run(() =>
            {
                this.CheckCodemeterRuntimeVersionSync(parent, caption);
            });
        }

        // also called from "FluidSIM"
        // get translation for TildeText
        public static string GetTranslation(string tildeText)
        {
            if (tildeText == null)
            {
                return "* Missing tildetext *";
            }
            if (translationTable == null)
            {
                return tildeText;
            }
            if (calledFromFluidSIM)
            {
                // Under calledFromFluidSIM the wizard title key is swapped for the transfer wizard
                // key; all other keys pass through.
                if (tildeText == "~LicenseActivationWizard")
                {
                    tildeText = "~LicensesTransferWizard";
                }
            }
            return translationTable.GetTranslation(tildeText);
        }
        /// <summary>
        /// Picks the download-link attribute by current language: DE, ES and FR have their own
        /// attributes and every other language, including ENGB, IT, CS, PL and ZHCN, uses the US
        /// one.
        /// </summary>
        public static void FindCodemeterRuntimeUrl()
        {
            string url_id = "CodemeterRuntimeUrl_US";
            if (translationTable.currentLanguage.langXmlCode == "DE")
            {
                url_id = "CodemeterRuntimeUrl_DE";
            }
            else if (translationTable.currentLanguage.langXmlCode == "ES")
            {
                url_id = "CodemeterRuntimeUrl_ES";
            }
            else if (translationTable.currentLanguage.langXmlCode == "FR")
            {
                url_id = "CodemeterRuntimeUrl_FR";
            }
            // The return code is ignored; callers test codemeterRuntimeUrl for null or blank to
            // detect a failed lookup.
            WizardFrame.GetAttributeValueFromAS_Server(url_id, 30000, null, out codemeterRuntimeUrl);
        }
        /// <summary>
        /// Queries the runtime at the given address and accepts only when the version could be read
        /// and its major.minor is at least 6.60; revision and build are passed as 0, so e.g. 6.60.x
        /// passes and 6.50.x fails.
        /// </summary>
        public static bool IsMinimumCodemeterRuntimeInstalled_(string serverIpAddress)
        {
            bool result = CodeMeterWrapper.GetRunningCodemeterVersion(serverIpAddress, out int major, out int minor, out int revision, out int build, out bool hasBeenFound);
            if (!result || !hasBeenFound)
            {
                return false;
            }
            if (!CodeMeterWrapper.IsVersion1GreaterOrEqualVersion2(major, minor, 0, 0, codemeterRuntime_major_min, codemeterRuntime_minor_min, 0, 0))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads a version string from the attribute service; a failed lookup or an unparsable
        /// string both yield 0.0, which callers treat as unknown.
        /// </summary>
        private static Version GetCodemeterRuntimeVersionFromServer(int timeout_ms, string attributeName)
        {
            try
            {
                int rc = GetAttributeValueFromAS_Server(attributeName, timeout_ms, null, out string latestVersionStr);
                if (rc < 0)
                {
                    return new Version(0, 0);
                }
                return Version.Parse(latestVersionStr);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in GetCodemeterRuntimeVersionFromServer: " + e.Message);
            }
            return new Version(0, 0); // undefined
        }

        /// <summary>
        /// Passes null as the server address; a failed or missing reading yields the 0.0 sentinel,
        /// which CheckCodemeterRuntimeVersionSync filters out by comparing with 1.0.
        /// </summary>
        public static Version GetInstalledCodemeterRuntimeVersion()
        {
            bool result = CodeMeterWrapper.GetRunningCodemeterVersion(null, out int major, out int minor, out int revision, out int build, out bool hasBeenFound);
            if (result && hasBeenFound)
            {
                return new Version(major, minor, revision, build);
            }
            else
            {
                return new Version(0, 0); // undefined
            }
        }

        public static Version GetLatestCodemeterRuntimeVersion(int timeout_ms)
        {
            return GetCodemeterRuntimeVersionFromServer(timeout_ms, "LatestCodemeterRuntimeVersion");
        }
        public static Version GetRequiredCodemeterRuntimeVersion(int timeout_ms)
        {
            return GetCodemeterRuntimeVersionFromServer(timeout_ms, "RequiredCodemeterRuntimeVersion");
        }

        /// <summary>
        /// Re-initializes the attribute service on every call with encrypt and decrypt callbacks
        /// keyed by epw, then blocks until the async lookup finishes or the token cancels after
        /// timeout_ms. A non-blank ticket is sent as a "tid" pair. Returns 0 on a non-blank value
        /// and -1 otherwise, leaving a blank value in the out parameter.
        /// </summary>
        public static int GetAttributeValueFromAS_Server(string attribute, int timeout_ms, string ticket, out string value)
        {
            value = null;
            VellaZo.EvviVan.Network.AttributeValueService.Initialize(new Func<string, string>(t => MelleLin.Encryptor.EncryptText(t, WizardFrame.epw)), 
                                                                                 new Func<string, string>(t => MelleLin.Encryptor.DecryptText(t, WizardFrame.epw)));
            using (var cts = new CancellationTokenSource(TimeSpan.FromMilliseconds(timeout_ms)))
            {
                if (string.IsNullOrWhiteSpace(ticket))
                {
                    // GetResult blocks the calling thread and rethrows exceptions from the lookup,
                    // including cancellation on timeout, to this method's caller.
                    value = VellaZo.EvviVan.Network.AttributeValueService.GetAttributeAsync(attribute, cts.Token).GetAwaiter().GetResult();
                }
                else
                {
                    value = VellaZo.EvviVan.Network.AttributeValueService.GetAttributeAsync(attribute, cts.Token, ("tid", ticket)).GetAwaiter().GetResult();
                }
                if (string.IsNullOrWhiteSpace(value))
                {
                    return -1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the version the user was last asked about; a missing or malformed value, or any
        /// registry error, falls back to 0.0. The "never remind" choice stores 1.0 here.
        /// </summary>
        public static Version GetLastCheckedCodemeterRuntimeVersionFromRegistry()
        {
            try
            {
                string lastCheckedCodemeterRuntimeVersion = (string)Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\ValdeVan\CodeMeter", "LastUpdateMessageVersion", "");
                if (!string.IsNullOrWhiteSpace(lastCheckedCodemeterRuntimeVersion))
                {
                    return new Version(lastCheckedCodemeterRuntimeVersion);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in GetLastCheckedCodemeterRuntimeVersionFromRegistry: " + e.Message);
            }
            return new Version(0, 0); // == undefined!
        }
        /// <summary>
        /// CreateSubKey opens the key or creates it when absent, so the first write also creates
        /// the key; errors are only traced.
        /// </summary>
        public static void SetLastCheckedCodemeterRuntimeVersionFromRegistry(Version version)
        {
            try
            {
                RegistryKey x = RegistryKey.OpenBaseKey(Microsoft.Win32.
                          RegistryHive.CurrentUser, RegistryView.
                          Default).CreateSubKey(@"SOFTWARE\ValdeVan\CodeMeter");
                if (x != null)
                {
                    x.SetValue("LastUpdateMessageVersion", version.ToString());
                    x.Close();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in SetLastCheckedCodemeterRuntimeVersionFromRegistry: " + e.Message);
            }
        }
        /// <summary>
        /// The date is stored as a tick count string; if it is missing or unparsable the method
        /// returns now minus (reminder span + 1 day), e.g. 29 days ago, so the reminder interval
        /// has already elapsed.
        /// </summary>
        public static DateTime GetLastCheckedCodemeterRuntimeDateFromRegistry()
        {
            try
            {
                string lastCheckedCodemeterRuntimeDate = (string)Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\ValdeVan\CodeMeter", "LastUpdateMessageDate", "");
                if (!string.IsNullOrWhiteSpace(lastCheckedCodemeterRuntimeDate))
                {
                    if (Int64.TryParse(lastCheckedCodemeterRuntimeDate, out long ticks))
                    {
                        return new DateTime(ticks);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in GetLastCheckedCodemeterRuntimeDateFromRegistry: " + e.Message);
            }
            return DateTime.Now.Subtract(CodeMeterUpdateReminderTimeSpan + TimeSpan.FromDays(1));
        }
        public static void SetLastCheckedCodemeterRuntimeDateFromRegistry(DateTime date)
        {
            try
            {
                RegistryKey x = RegistryKey.OpenBaseKey(Microsoft.Win32.
                          RegistryHive.CurrentUser, RegistryView.
                          Default).CreateSubKey(@"SOFTWARE\ValdeVan\CodeMeter");
                if (x != null)
                {
                    // Ticks are stored rather than a formatted date so reading back does not
                    // depend on culture settings.
                    x.SetValue("LastUpdateMessageDate", date.Ticks.ToString());
                    x.Close();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in SetLastCheckedCodemeterRuntimeDateFromRegistry: " + e.Message);
            }
        }
        /// <summary>
        /// Treats a serial as a dongle when the text before its first dash parses as an integer
        /// from 1 to 9: "3-1234567" is true, while "0-…", "12-…" or a serial without a dash are
        /// false.
        /// </summary>
        public static bool IsCmDongle(string serial)
        {
            if (string.IsNullOrWhiteSpace(serial))
            {
                return false;
            }
            int dashPos = serial.IndexOf("-", 0);
            if (dashPos == -1)
            {
                return false;
            }
            if (int.TryParse(serial.Substring(0, dashPos), out int mask) && (mask > 0) && (mask < 10))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Decides which runtime notice to show: a blocking warning when below 6.60, otherwise an
        /// optional update hint governed by the latest server version and the reminder data in the
        /// registry. Every exception is traced and swallowed, so the check never interrupts the
        /// caller.
        /// </summary>
        private void CheckCodemeterRuntimeVersionSync(Form parent, string caption)
        {
            try
            {
                // for given min version of CodeMeter Runtime
                Version minimumRequiredCmRuntimeVersion = new Version(codemeterRuntime_major_min, codemeterRuntime_minor_min);

                // get installed CM Runtime version        
                Version installedCodemeterRuntimeVersion = GetInstalledCodemeterRuntimeVersion();
                // The installed version is 0.0 when it could not be read, so this comparison skips
                // all notices in that case.
                if (installedCodemeterRuntimeVersion < new Version(1, 0))
                {

                    // do nothing if nothing found (maybe due to security policy)
                    return;
                }

                // For OS version numbers such as 6.0 or 6.1 the inner test holds, and an installed
                // runtime of major 7 or above ends the check without any notice.
                if (Environment.OSVersion.Version.Major <= 7)
                {
                    if ((Environment.OSVersion.Version.Major < 6) || (Environment.OSVersion.Version.Minor < 2)) // older than windows 8
                    {
                        if (installedCodemeterRuntimeVersion.Major >= 7)
                        {
                            // V7 does not support Win 7 or lower 
                            // version cannot be updated automatically
                            // don't bother the user with an error message, this is a totally supported case
                            return;
                        }
                    }
                }

                // System.Version treats missing components as lower, so 6.60 as the minimum
                // accepts 6.60.x.y and rejects e.g. 6.50.1234.0.
                if (installedCodemeterRuntimeVersion < minimumRequiredCmRuntimeVersion)
                {
                    // version not sufficient                    
                    // show message
                    string message = GetTranslation("~WrongCodemeterRuntimeVersion");
                    // The check runs on a pool thread, so the dialog is shown on the parent's UI
                    // thread through Invoke.
                    parent.Invoke(new Action(() =>
                    {
                        DialogResult result = MessageBox.Show(parent, message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            // The download link is looked up only after the user says Yes,
                            // avoiding a network call when the notice is dismissed.
                            FindCodemeterRuntimeUrl();
                            if (string.IsNullOrWhiteSpace(codemeterRuntimeUrl))
                            {
                                message = GetTranslation("~MessageCannotAccessLicenseServer");
                                MessageBox.Show(parent, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                Process.Start(codemeterRuntimeUrl);
                            }
                        }
                    }));
                }
                else
                {
                    // version is okay
                    // now check if there's a later version available

                    // get latest cm runtime version from server
                    Version latestCodemeterRuntimeVersion = GetLatestCodemeterRuntimeVersion(5000);

                    // get version user has been asked about earlier
                    // in case there's a later version available user doesn't want to see the hint later
                    Version lastCheckedCodemeterRuntimeVersion = GetLastCheckedCodemeterRuntimeVersionFromRegistry();
                    // Both reminder values are read before the comparison so the UI lambda below
                    // can use them without touching the registry from the UI thread.
                    DateTime lastCheckedCodemeterRuntimeDate = GetLastCheckedCodemeterRuntimeDateFromRegistry();

                    // compare versions
                    if (latestCodemeterRuntimeVersion > installedCodemeterRuntimeVersion)
                    {
                        // A version the user was already asked about is not offered again; a
                        // stored 0.0 offers any newer version.
                        if (latestCodemeterRuntimeVersion > lastCheckedCodemeterRuntimeVersion)
                        {
                            string message = GetTranslation("~NewCodemeterRuntimeVersionAvailable");

                            // A failed lookup yields 0.0, which never exceeds an installed version
                            // of at least 1.0, so the recommendation line is then omitted.
                            if (GetRequiredCodemeterRuntimeVersion(timeout_ms: 5000) > installedCodemeterRuntimeVersion)
                            {
                                message = message + Environment.NewLine + Environment.NewLine + GetTranslation("~CodemeterRuntimeUpdateRecommended");
                            }
                            message = message + Environment.NewLine + Environment.NewLine + GetTranslation("~QuestionOpenTeldevelPage");
                            // show message
                            parent.Invoke(new Action(() =>
                            {
                                // A stored major of 1 is the value written by the "never remind"
                                // choice, so that choice suppresses the dialog even though latest
                                // > 1.0 still passes the check above.
                                if (lastCheckedCodemeterRuntimeVersion.Major != 1) // v1 don't show all the updates. It's really a bit annoying.
                                {
                                    // let's give the user the chance to shut this down
                                    if (DateTime.Now.Subtract(lastCheckedCodemeterRuntimeDate) >= CodeMeterUpdateReminderTimeSpan)
                                    {
                                        // OK Button is "~ButtonYesOpenDownloadPage"

                                        AskForTeldevelUpdate askDlg = new AskForTeldevelUpdate(message, caption, GetTranslation("~ButtonYesOpenDownloadPage"), GetTranslation("~ButtonRemindMeLater"), GetTranslation("~ButtonNeverRemindAboutCodeMeterUpdates"), GetTranslation("~ButtonCancel"));
                                        DialogResult result2 = askDlg.ShowDialog(parent);
                                        // AskForTeldevelUpdate is expected to map its four buttons
                                        // to Yes, No, Retry and another result; only Yes, No and
                                        // Retry change anything here.
                                        if (result2 == DialogResult.Yes)
                                        {
                                            FindCodemeterRuntimeUrl();
                                            if (string.IsNullOrWhiteSpace(codemeterRuntimeUrl))
                                            {
                                                message = GetTranslation("~MessageCannotAccessLicenseServer");
                                                MessageBox.Show(parent, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                            else
                                            {
                                                Process.Start(codemeterRuntimeUrl);
                                            }
                                        }
                                        else if (result2 == DialogResult.No)
                                        {
                                            SetLastCheckedCodemeterRuntimeVersionFromRegistry(new Version(1, 0)); // never ask again
                                        }
                                        else if (result2 == DialogResult.Retry)
                                        {
                                            SetLastCheckedCodemeterRuntimeDateFromRegistry(DateTime.Now); // remind me later
                                        }
                                    }
                                }
                            }));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in CheckCodemeterRuntimeVersionSync: " + e.Message);

            }
        }
        /// <summary>
        /// Recognises /q, /qn and /quiet and the key=value switches tickets, servicetype, targetip
        /// and logfile, case-insensitively; an argument with more than one '=' or an unknown key is
        /// ignored. Later occurrences overwrite earlier ones.
        /// </summary>
        private static void ParseCommandLine(string[] args)
        {
            if (args == null)
            {
                return;
            }
            int numOfArgs = args.Length;
            int pos = 0;
            while (pos < numOfArgs)
            {
                string arg = args[pos++];
                string arglower = arg.ToLower();
                if ((arglower == @"/q") || (arglower == @"/qn") || (arglower == @"/quiet"))
                {
                    cl_silent = true;
                }
                else if (arglower.StartsWith("tickets"))
                {
                    // The whole argument is upper-cased, so "tickets=abcde-..." stores
                    // "ABCDE-...", and a key such as "ticketsx" fails the exact-key test.
                    var parts = arg.ToUpper().Split(new char[] { '=' });
                    if ((parts != null) && (parts.Length == 2) && (parts[0].Trim() == "TICKETS") && (parts[1] != null))
                    {
                        cl_tickets = parts[1].Trim();
                    }
                }
                else if (arglower.StartsWith("servicetype"))
                {
                    var parts = arg.Split(new char[] { '=' });
                    if ((parts != null) && (parts.Length == 2) && (parts[0].ToLower().Trim() == "servicetype") && (!string.IsNullOrWhiteSpace(parts[1])))
                    {
                        // Stored lower-cased, so "servicetype=Test" gives "test", the only value
                        // the code compares against.
                        cl_servicetype = parts[1].ToLower().Trim();
                    }
                }
                else if (arglower.StartsWith("targetip"))
                {
                    var parts = arg.Split(new char[] { '=' });
                    if ((parts != null) && (parts.Length == 2) && (parts[0].ToLower().Trim() == "targetip") && (!string.IsNullOrWhiteSpace(parts[1])))
                    {
                        cl_targetIp = parts[1].Trim();
                    }
                }
                else if (arglower.StartsWith("logfile"))
                {
                    // Split from the lower-cased argument, so the stored log file path is lower
                    // case; targetip, by contrast, keeps its original case.
                    var parts = arglower.Split(new char[] { '=' });
                    if ((parts != null) && (parts.Length == 2) && (parts[0].Trim() == "logfile") && (!string.IsNullOrWhiteSpace(parts[1])))
                    {
                        cl_logFile = parts[1].Trim();
                    }
                }
            }
        }

        /// <summary>
        /// The parameterless constructor behaves as if no command-line arguments were given.
        /// </summary>
        public WizardFrame() : this(null)
        {
        }

        /// <summary>
        /// Builds the table once per process; later calls return early, which lets both the
        /// constructor and UpdateSubscriptionsLicenses call it freely.
        /// </summary>
        private static void InitTranslationTable()
        {
            if (translationTable != null)
            {
                return;
            }
            translationTable = new TranslationTable(new Language[] {
                new Language("Deutsch", "German", "de", "", "DE"),
                new Language("English (US)", "English (US)", "en", "", "ENUS"),
                new Language("English (GB)", "English (GB)", "en", "", "ENGB"),
                new Language("Español", "Spanish", "es", "", "ES"),
                new Language("Français", "French", "fr", "", "FR"),
                new Language("Italiano", "Italian", "it", "", "IT"),
                new Language("česky", "Czech", "cs", "", "CS"),
                new Language("Polski", "Polish", "pl", "", "PL"),
                new Language("中文 (GB)", "Chinese (GB)", "zh", "", "ZHCN")
            }, 1);

            // Translations come from an embedded resource, so no language file has to exist on
            // disk.
            using (Stream stm = Tools.GetEmbeddedFileStream("stripped_lang.xml", "VellaZo"))
            {
                translationTable.InitTranslations(stm);
            }
        }
        /// <summary>
        /// Installs proxy credential handling on the shared HttpClientFactory instance; the
        /// translation lambda reads translationTable when a prompt appears, so the table must be
        /// loaded first.
        /// </summary>
        private static void InitProxyAuthenticationHandling(Form parentForm)
        {
            HttpClientFactory.Instance.ProxyCredentialManager = new ProxyCredentialManager(RegKeyProxyCredentials, text => translationTable.GetTranslation(text)) { ParentForm = parentForm };
        }

        /// <summary>
        /// The order matters: switches are parsed first because silent mode and the window title
        /// depend on them, and translations and proxy handling must exist before any network call.
        /// </summary>
        public WizardFrame(string[] args)
        {
            ParseCommandLine(args);
            InitTranslationTable();
            InitProxyAuthenticationHandling(this);
            HttpClientFactory.Instance.UserAgent = "VellaZo/" + AppVersion;

            if (cl_silent && (!string.IsNullOrWhiteSpace(cl_tickets)))
            {
                // Only the first ticket is activated in silent mode; the split keeps empty
                // entries, so "A,,B" yields A, an empty entry and B.
                string[] tickets = cl_tickets.Split(new char[] { ' ', ';', ',' });
                if (tickets.Length < 1)
                {
                    // command line parameter wrong
                    return;
                }
                if (!WizardFrame.DetermineServiceParameters())
                {
                    // wrong server parameters
                    return;
                }
                // The activation runs on its own thread and the constructor waits for it;
                // afterwards the constructor returns before InitializeComponent and without
                // assigning frame.
                Thread th = new Thread(() => CmApi.CmWebApi.ActivateFirstCmActLicense(WizardFrame.apiService, tickets[0], cl_targetIp, cl_logFile));
                th.Start();
                th.Join();
                return;
            }

            WizardFrame.frame = this;

            InitializeComponent();

            // In test mode the title is fixed text that does not start with '~', so it is not
            // registered for translation and stays as set.
            this.Text = cl_servicetype == "test" ? "Test System" : titleText;

            try
            {
                string[] fluidSimFiles = Directory.GetFiles(Application.StartupPath, "fluidsim*.exe");
                if ((fluidSimFiles != null) && (fluidSimFiles.Length > 0))
                {
                    // it's an indicator for being called from fluid sim
                    calledFromFluidSIM = true;
                }
            }
            catch { }

            // Hands the shared foundServers list to the worker, which appends found servers to
            // that same instance in the background.
            WizardFrame.findServersWorker = this.findServersWorkerNonStatic;
            WizardFrame.foundServers = new List<Server>();
            this.findServersWorkerNonStatic.RunWorkerAsync(WizardFrame.foundServers);
        }

        /// <summary>
        /// A Form can only be added as a child control when TopLevel is false; the page is then
        /// placed inside the frame and linked to its neighbours for navigation.
        /// </summary>
        private void AddPage(WizardPage page, WizardPage previousPage, WizardPage nextPage)
        {
            page.TopLevel = false;
            this.Controls.Add(page);
            page.previousPage = previousPage;
            page.nextPage = nextPage;
        }

        /// <summary>
        /// CmActVirtualMachineNotAllowed shares the value 3 with CannotImportLifInVM, so both map
        /// to the same dialog text.
        /// </summary>
        public enum ErrorCode : int
        {
            Ok = 0,
            CannotDownloadLif = 1,
            CannotImportLif = 2,
            CannotImportLifInVM = 3,
            CmActVirtualMachineNotAllowed = CannotImportLifInVM,
            CannotReadRac = 4,
            ActivationOnServerFailed = 5,
            CannotDownloadRau = 6,
            CannotImportRau = 7,
            CannotReadReceiptAsRac = 8,
            CannotUploadReceiptAsRac = 9,
            NoCompatibleContainerFound = 10,
            DeActivationOnServerFailed = 11,
            UnknownError = 12
        }

        /// <summary>
        /// Maps each error code to a translated message; Ok, UnknownError and any unmapped value
        /// fall back to the unknown-error text.
        /// </summary>
        public static void showErrorDialog(ErrorCode code)
        {
            string msgBoxText = null;
            string caption = GetTranslation("~LicenseActivationWizard");

            if (code == ErrorCode.CannotDownloadLif)
            {
                msgBoxText = GetTranslation("~CannotDownloadEmptyCodemeterContainer"); // "Failed to download Codemeter container update";
            }
            else if (code == ErrorCode.CannotImportLif)
            {
                msgBoxText = GetTranslation("~CannotImportEmptyCodemeterContainer"); // "Failed to import Codemeter container update";
            }
            else if (code == ErrorCode.CannotImportLifInVM)
            {
                msgBoxText = GetTranslation("~CannotImportEmptyCodemeterContainerInVM"); // "Failed to import Codemeter container update";
            }
            else if (code == ErrorCode.CannotReadRac)
            {
                msgBoxText = GetTranslation("~CannotGetCodemeterContainerRac"); // "Cannot get Codemeter container receive info file";
            }
            else if (code == ErrorCode.ActivationOnServerFailed)
            {
                msgBoxText = GetTranslation("~CodemeterActivationOnServerFailed"); // "Activation of the license information on the server has failed";
            }
            else if (code == ErrorCode.CannotImportRau)
            {
                msgBoxText = GetTranslation("~CodemeterCannotImportUpdate"); // "Cannot import the license information";
            }
            else if (code == ErrorCode.CannotReadReceiptAsRac)
            {
                msgBoxText = GetTranslation("~CannotGetCodemeterContainerReceipt"); // "Cannot get Codemeter container receipt info";
            }
            else if (code == ErrorCode.CannotUploadReceiptAsRac)
            {
                msgBoxText = GetTranslation("~CodemeterReceiptUploadFailed"); // "Uploading the license receipt to the server failed";
            }
            else if (code == ErrorCode.NoCompatibleContainerFound)
            {
                msgBoxText = GetTranslation("~NoCompatibleCodemeterContainerFound"); // "Failed to find a suitable Codemeter container for the license"
            }
            else if (code == ErrorCode.CannotDownloadRau)
            {
                msgBoxText = GetTranslation("~CodemeterCannotDownloadRau"); // "Failed to download license information from server";
            }
            else if (code == ErrorCode.DeActivationOnServerFailed)
            {
                msgBoxText = GetTranslation("~CodemeterDeActivationOnServerFailed"); // "Deactivation of the license information on the server has failed";
            }
            if (string.IsNullOrEmpty(msgBoxText))
            {
                msgBoxText = GetTranslation("~MessageAnUnknownErrorHasOccurred");
            }
            MessageBox.Show(msgBoxText, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Help stays available only when a delegate was registered beforehand, and the start
        /// language is applied before the pages are created.
        /// </summary>
        private void WizardFrame_Load(object sender, EventArgs e)
        {
            if (helpDelegate == null)
            {
                this.HelpButton = false; // if not set externally, we deactivate help
            }
            if (startLang != null)
            {
                translationTable.SetCurrentLanguage(startLang);
            }
            WizardFrame.welcomePage = new WelcomePage();
            WizardFrame.licensesPage = new LicensesPage();
            WizardFrame.numOfLicsToActivatePage = new NumOfLicsPage();
            WizardFrame.numOfLicsToActivatePage.helpId = "activation-wizard-act-lic-num";
            WizardFrame.numOfLicsToDeActivatePage = new NumOfLicsPage();
            // These labels get tilde keys before FillControlToTildetextHT runs, so the walk
            // registers them and ChangeLanguage translates them like designer texts.
            WizardFrame.numOfLicsToDeActivatePage.infoLabel.Text = "~NumberOfLicensesToDeactivateInfo";
            WizardFrame.numOfLicsToDeActivatePage.licensesToActivateTitleLabel.Text = "~TitleNumberOfLicensesToBeDeactivated";
            WizardFrame.numOfLicsToDeActivatePage.helpId = "activation-wizard-deact-lic-num";
            WizardFrame.borrowOrDeactivatePage = new BorrowOrDeactivatePage();
            WizardFrame.localOrLanPage = new LocalOrLanPage();
            WizardFrame.actOrDonglePage = new ActOrDonglePage();
            WizardFrame.activationPage = new ActivationPage();
            WizardFrame.deActivationPage = new DeActivationPage();
            WizardFrame.confirmActivationPage = new ContinueActivationPage();

            // licensesPage has no fixed next page, and activationPage, deActivationPage and
            // confirmActivationPage name themselves as next.
            AddPage(WizardFrame.welcomePage, null, WizardFrame.licensesPage);
            AddPage(WizardFrame.licensesPage, WizardFrame.welcomePage, null);
            AddPage(WizardFrame.numOfLicsToActivatePage, WizardFrame.licensesPage, WizardFrame.localOrLanPage);
            AddPage(WizardFrame.localOrLanPage, WizardFrame.numOfLicsToActivatePage, WizardFrame.actOrDonglePage);
            AddPage(WizardFrame.actOrDonglePage, WizardFrame.localOrLanPage, WizardFrame.activationPage);
            AddPage(WizardFrame.activationPage, WizardFrame.actOrDonglePage, WizardFrame.activationPage);
            AddPage(WizardFrame.borrowOrDeactivatePage, WizardFrame.licensesPage, WizardFrame.numOfLicsToDeActivatePage);
            AddPage(WizardFrame.numOfLicsToDeActivatePage, WizardFrame.borrowOrDeactivatePage, WizardFrame.deActivationPage);
            AddPage(WizardFrame.deActivationPage, WizardFrame.numOfLicsToDeActivatePage, WizardFrame.deActivationPage);
            AddPage(WizardFrame.confirmActivationPage, WizardFrame.licensesPage, WizardFrame.confirmActivationPage);
            // The walk covers the frame and every page added above, since pages are child controls
            // by now.
            FillControlToTildetextHT(this);

            // init popup dialog
            WizardFrame.enterMultipleTicketsDialog = new EnterMultipleTicketIds();
            // The dialogs are not children of the frame, so they are walked separately for their
            // tilde texts.
            FillControlToTildetextHT(WizardFrame.enterMultipleTicketsDialog);

            // init popup dialog
            WizardFrame.showMultipleTicketIdsDialog = new ShowMultipleTicketIdsDialog();
            FillControlToTildetextHT(WizardFrame.showMultipleTicketIdsDialog);

            welcomePage.Show();

        }

        /// <summary>
        /// Runs on a worker thread and appends found LAN servers to the list passed as argument.
        /// Result is null on a negative count, the list when servers were found, and stays unset
        /// for zero; exceptions are swallowed.
        /// </summary>
        private void FindServersWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!(sender is BackgroundWorker senderAsBackgroundWorker))
            {
                return;
            }
            var data = e.Argument as List<WizardFrame.Server>;
            if (data == null)
            {
                return;
            }

            try
            {
                int serversFound = CodeMeterWrapper.GetNonLocalLanServers(out string[] ipAddress, out string[] name);
                if (serversFound < 0)
                {
                    e.Result = null;
                }
                else if (serversFound > 0)
                {
                    for (int i = 0; i < serversFound; i++)
                    {
                        data.Add(new WizardFrame.Server(ipAddress[i], name[i]));
                    }
                    e.Result = data;
                }
            }
            catch { }
        }

        /// <summary>
        /// Retranslates every registered control each time the frame becomes visible, picking up
        /// any language change made while it was hidden.
        /// </summary>
        private void WizardFrame_VisibleChanged(object sender, EventArgs e)
        {
            if (sender is Form f)
            {
                if (f.Visible)
                {
                    this.ChangeLanguage();
                }
            }
        }

        private void downloadAttributesWorker_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        /// <summary>
        /// Closing needs confirmation; No is the default button. Yes sets the frame's DialogResult
        /// to OK and lets the close continue, while No or Cancel sets e.Cancel.
        /// </summary>
        private void WizardFrame_FormClosing(object sender, FormClosingEventArgs e)
        {
            string caption = GetTranslation("~LicenseActivationWizard");
            if (MessageBox.Show(GetTranslation("~QuestionExitActivationWizard"), caption,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    WizardFrame.frame.DialogResult = DialogResult.OK;
                }
                catch
                {
                    // no dialog result == null
                }
                return;
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Cancelling the event stops the form's built-in help mode; the click is forwarded to the
        /// first visible page among the frame's direct children.
        /// </summary>
        private void WizardFrame_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;
                WizardPage hopefullyVisibleWizardPage = null;
                foreach (Control control in this.Controls)
                {
                    hopefullyVisibleWizardPage = control as WizardPage;
                    if ((hopefullyVisibleWizardPage != null) && (hopefullyVisibleWizardPage.Visible))
                    {
                        hopefullyVisibleWizardPage.helpButton_Click(sender, null);
                        return;
                    }
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Recurses through the control tree; only texts starting with '~' are stored, and the
        /// indexer overwrites an existing entry for the same control.
        /// </summary>
        private void FillControlToTildetextHT(Control c)
        {
            if (c.Text.StartsWith("~"))
            {
                controlToTildetextHT[c] = c.Text;
            }
            foreach (Control innerC in c.Controls)
            {
                this.FillControlToTildetextHT(innerC);
            }
        }

        // also called from "FluidSIM"
        public void ChangeLanguage()
        {
            // When the frame is registered, the loop below replaces this raw key with its
            // translation, so the title ends up translated.
            this.Text = cl_servicetype == "test" ? "Test System" : titleText;

            foreach (KeyValuePair<Control, string> pair in controlToTildetextHT)
            {
                pair.Key.Text = GetTranslation(pair.Value);
            }
        }

        /// <summary>
        /// Returns "MACHINE (local text)", or just the translated local-computer text when the
        /// machine name is blank.
        /// </summary>
        public static string GetLocalComputerString()
        {
            if (string.IsNullOrWhiteSpace(Environment.MachineName))
            {
                return WizardFrame.GetTranslation("~LocalComputer");
            }
            return Environment.MachineName + " (" + WizardFrame.GetTranslation("~LocalComputer") + ")";
        }
        /// <summary>
        /// Returns 0 on success and a negative code otherwise: -1 for a blank ticket or no service,
        /// -2 when ticket info fails, and -3, -4 or -5 for import, context or confirmation
        /// failures. Codes are overwritten per license, so the last failure wins; skipped licenses
        /// leave the result unchanged.
        /// </summary>
        private static int UpdateSubscriptionsLicenses(string ticket, bool testSystem)
        {
            // returns number of updated licenses. <0 -> error code
            int result = 0;
            if (string.IsNullOrWhiteSpace(ticket))
            {
                return -1;
            }

            // This writes the shared cl_servicetype, which also drives DetermineServiceParameters
            // and the window title.
            cl_servicetype = testSystem ? "test" : null;

            if (!DetermineServiceParameters())
            {
                return -1;
            }
            Task<CmApiResult<AggregatedTickets>> tiApi = CmWebApi.GetTicketInfo(WizardFrame.apiService, new List<string>(new string[] { ticket }), null);
            tiApi.Wait();
            CmApiResult<AggregatedTickets> result2 = tiApi.Result;
            if (!result2.IsSuccess)
            {
                return -2;
            }

            // check if software update has been done
            AggregatedTickets aggregatedTickets = result2.Data;
            // Replacement licenses appear only after a subscription-driven software update; none
            // means nothing to update.
            if (aggregatedTickets.replacementLicenses.Count == 0)
            {
                // no software update
                return 0;
            }

            // we have a software update because of new subs
            foreach (AggregatedLicenses replacementLicenses in aggregatedTickets.replacementLicenses)
            {
                // new activation
                string cmContainer = replacementLicenses.referenceLicense.cmcontainer;
                if (string.IsNullOrWhiteSpace(cmContainer))
                {
                    // should never happen
                    continue; // next license
                }
                Server server = LicensesPage.FindServerOfLicense(replacementLicenses);
                if (server == null)
                {
                    continue; // currently inactive server
                }
                string serverIp = server?.ipAddress;
                if (serverIp == null)
                {
                    serverIp = "";
                }
                string encRemoteContext = null;
                uint firmCode = 0;
                string cmActId = "";
                // Tries each container type until the CodeMeter runtime returns a remote context
                // for its firm code; firmCode and cmActId keep the values of the type that
                // matched.
                for (int cmact_type = 0; cmact_type < replacementLicenses.NumOfContainerTypes; cmact_type++)
                {
                    firmCode = replacementLicenses.GetFirmCode(cmact_type);
                    cmActId = replacementLicenses.GetCmActId(cmact_type);
                    encRemoteContext = CmApi.CodeMeterWrapper.GetRemoteContext(serverIp, cmContainer, firmCode);
                    if (encRemoteContext != null)
                    {
                        break;
                    }
                }
                if (encRemoteContext == null)
                {
                    continue; // server container not identifyable
                }
                List<string> ticketIds = new List<string>();
                List<uint> licenseIds = new List<uint>();
                // Ticket and license IDs are built as parallel lists, so index i in one belongs to
                // index i in the other.
                for (int i = 0; i < replacementLicenses.ticketIdAndLicenseIdList.Count; i++)
                {
                    ticketIds.Add(replacementLicenses.ticketIdAndLicenseIdList[i].ticketId);
                    licenseIds.Add(replacementLicenses.ticketIdAndLicenseIdList[i].licenseId);
                }
                bool shortActSyntax = false;
                Task<CmApiResult<string>> faApi = CmWebApi.DoFirstActivation(WizardFrame.apiService, ticketIds, firmCode, encRemoteContext, licenseIds, cmActId, shortActSyntax);
                faApi.Wait();
                CmApiResult<string> result3 = faApi.Result;
                if (!result3.IsSuccess)
                {
                    continue; // new activation failed
                }


                // The first activation returns update data that ImportUpdate applies to the
                // server's container, which then reports the container it used.
                string rac = result3.Data;
                if (rac == null)
                {
                    continue; // new activation failed
                }

                // process rau
                if (!CodeMeterWrapper.ImportUpdate(serverIp, rac, out cmContainer))
                {
                    // cannot confirm, software at update will be lost after 24h
                    result = -3;
                    continue;
                }
                // confirm
                encRemoteContext = CodeMeterWrapper.GetRemoteContext(serverIp, cmContainer, firmCode);
                if (encRemoteContext == null)
                {
                    // cannot confirm, software at update will be lost after 24h
                    result = -4;
                    continue;
                }
                Task<CmApiResult<bool>> clApi = CmWebApi.ConfirmLicenseUpdate(WizardFrame.apiService, ticketIds, cmContainer, encRemoteContext);
                clApi.Wait();
                CmApiResult<bool> result4 = clApi.Result;
                if (!result4.IsSuccess)
                {
                    result = -5;
                }
            }
            return result;
        }
        /// <summary>
        /// Each ID is followed by a newline, including the last; an empty list gives an empty
        /// string.
        /// </summary>
        public static string TicketIdsToString(List<string> ticketIds)
        {
            string ret = "";
            foreach (string ticketId in ticketIds)
            {
                ret += ticketId + Environment.NewLine;
            }
            return ret;
        }
        /// <summary>
        /// Parses IDs until the buffer ends or one fails; on failure pos is left just past the
        /// offending character. Duplicates are dropped after upper-casing, so "abcde…" and "ABCDE…"
        /// count once. Exceptions return false.
        /// </summary>
        public static bool ParseTicketIds(string buffer, out List<string> ticketIds, out int pos)
        {
            ticketIds = new List<string>();
            pos = 0;
            bool ok = true;
            try
            {
                HashSet<string> foundIds = new HashSet<string>();
                while (pos < buffer.Length)
                {
                    ok = ParseTicket(buffer, ticketIds, foundIds, ref pos);
                    if (!ok)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error in 'ParseTicketIds': " + e.Message);
                return false;
            }
            return ok;
        }
        /// <summary>
        /// Reads five blocks of five ASCII letters or digits into "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";
        /// a dash after each of the first four blocks is optional, and whitespace, commas and
        /// semicolons are skipped even inside blocks.
        /// </summary>
        private static bool ParseTicket(string buffer, List<string> ticketIds, HashSet<string> ticket_HT, ref int pos)
        {
            // either 00000-00000-00000-00000-00000 or 0000000000000000000000
            string ticketStr = "";
            bool ok = GetNextDigit(buffer, ref pos, out char digit);
            if (ok)
            {
                // GetNextDigit consumed the first character, so pos steps back one to let
                // ParseBlock read it as part of the first block.
                pos = pos - 1;
            }
            else
            {
                // Only separators up to the end count as success, which ends ParseTicketIds
                // cleanly on trailing ", "; any other character fails.
                return (pos >= buffer.Length);
            }
            ok = ParseBlock(buffer, ref pos, out string blockStr);
            if (!ok)
            {
                return false;
            }
            // Reaching the end after a block is a truncated ticket; a character other than '-' is
            // left for the next block to read or reject.
            if (pos < buffer.Length)
            {
                if (buffer[pos] == '-')
                {
                    pos = pos + 1;
                }
            }
            else
            {
                return false;
            }
            ticketStr = ticketStr + blockStr + "-";
            ok = ParseBlock(buffer, ref pos, out blockStr);
            if (!ok)
            {
                return false;
            }
            if (pos < buffer.Length)
            {
                if (buffer[pos] == '-')
                {
                    pos = pos + 1;
                }
            }
            else
            {
                return false;
            }
            ticketStr = ticketStr + blockStr + "-";
            ok = ParseBlock(buffer, ref pos, out blockStr);
            if (!ok)
            {
                return false;
            }
            if (pos < buffer.Length)
            {
                if (buffer[pos] == '-')
                {
                    pos = pos + 1;
                }
            }
            else
            {
                return false;
            }
            ticketStr = ticketStr + blockStr + "-";
            ok = ParseBlock(buffer, ref pos, out blockStr);
            if (!ok)
            {
                return false;
            }
            if (pos < buffer.Length)
            {
                if (buffer[pos] == '-')
                {
                    pos = pos + 1;
                }
            }
            else
            {
                return false;
            }
            ticketStr = ticketStr + blockStr + "-";
            ok = ParseBlock(buffer, ref pos, out blockStr);
            if (!ok)
            {
                return false;
            }
            ticketStr = ticketStr + blockStr;
            // A repeated ticket is skipped silently and still returns true, so parsing continues.
            if (!ticket_HT.Contains(ticketStr))
            {
                ticket_HT.Add(ticketStr);
                ticketIds.Add(ticketStr);
            }
            return ok;
        }
        /// <summary>
        /// Collects exactly five characters and upper-cases them; an invalid character or the
        /// buffer end before the fifth fails the block.
        /// </summary>
        private static bool ParseBlock(string buffer, ref int pos, out string blockStr)
        {
            blockStr = "";
            bool ret = true;
            try
            {
                bool ok;
                for (int i = 0; i < 5; i++)
                {
                    ok = GetNextDigit(buffer, ref pos, out char digit);
                    if (!ok)
                    {
                        return false;
                    }
                    blockStr = blockStr + char.ToUpper(digit);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Cannot parse block: " + e.Message);
                return false;
            }
            return ret;
        }

        /// <summary>
        /// Skips whitespace, commas and semicolons and returns the next ASCII letter or digit; any
        /// other character returns false after being consumed.
        /// </summary>
        private static bool GetNextDigit(string buffer, ref int pos, out char c)
        {
            c = ' ';
            while (pos < buffer.Length)
            {
                c = buffer[pos++];
                if (char.IsWhiteSpace(c) || (c == ',') || (c == ';')) // ignore
                {
                    continue;
                }
                else if (((c >= 'a') && (c <= 'z')) || ((c >= 'A') && (c <= 'Z')) || ((c >= '0') && (c <= '9')))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false; // arrived at end of buffer
        }

        /// <summary>
        /// Picks the test or production attribute from cl_servicetype and splits its value at '|'
        /// into base URL and auth key to create apiService.
        /// </summary>
        public static bool DetermineServiceParameters()
        {
            string attribute = cl_servicetype == "test" ? "CodemeterServiceTest" : "CodemeterServiceProd";
            try
            {
                WizardFrame.GetAttributeValueFromAS_Server(attribute, 30000, null, out string retVal);
                // An empty value returns false and leaves apiService as it was.
                if (string.IsNullOrEmpty(retVal))
                {
                    return false;
                }
                //  format: <base_url> + "|" + <auth_key>
                string[] parts = retVal.Split('|');
                var baseUrl = parts[0];
                var authKey = parts[1];
                WizardFrame.apiService = ApigeeCalls.GetServiceInstance(baseUrl, authKey);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in DetermineServiceParameters: " + e.Message);
                WizardFrame.apiService = null;
                return false;
            }
            return true;
        }
    }
}
