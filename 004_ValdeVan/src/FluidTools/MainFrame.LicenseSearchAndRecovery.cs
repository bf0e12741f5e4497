/*
 * Runs the main frame's license, subscription, crash-recovery and library-window work. License
 * search and subscription handling run on BackgroundWorkers: each DoWork fills a request object
 * and hands it back as the result, and the matching Completed handler acts on it on the UI side;
 * subscription renewal reuses the worker kept in _f1c35_ when the user chooses Retry. Recovery
 * snapshots are recorded as registry values under RegKeyRecover, written by SaveRecoveryFile,
 * offered back by RecoverFiles and removed by DeleteRecoveryFiles. GetInitialDirectory and
 * SetInitialDirectory share the _f1a95_ map, keyed by upper-case extension, so a path picked in
 * one file dialog becomes the start for the next.
 */
namespace FluidTools
{
    using RenlaRix;
    using ValdeVan.Common.Controls;
    using ValdeVan.Common.IO;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraBars.Ribbon.Gallery;
    using DevExpress.XtraBars.Ribbon.ViewInfo;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using FluidTools.Properties;
    using FluidTools.UserControls;
    using VellaZo;
    using GalriVia;
    using GalriVia.ASDB;
    using GalriVia.Connectivity;
    using GalriVia.Connectivity.Engineering;
    using GalriVia.Connectivity.OPCUA;
    using GalriVia.Connectivity.SQL;
    using GalriVia.Controls;
    using GalriVia.Web;
    using GalriVia.WindowsMessaging;
    using Microsoft.Identity.Client;
    using Microsoft.Identity.Client.Desktop;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Win32;
    using SymbolServiceDataDownloader;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Options = GalriVia.Options;

    public partial class MainFrame : Form
    {
        /// <summary>
        /// Yields false while ss_downloader has not been created, so callers need no null check of
        /// their own.
        /// </summary>
        private bool SymbolDownloaderFlag1
        {
            get
            {
                if (ss_downloader == null)
                {
                    return false;
                }
                return ss_downloader.IsDataUpdateAvailable;
            }
        }

        /// <summary>
        /// Same null guard as SymbolDownloaderFlag1, but reports the downloader's IsOffline state.
        /// </summary>
        private bool SymbolDownloaderFlag2
        {
            get
            {
                if (ss_downloader == null)
                {
                    return false;
                }
                return ss_downloader.IsOffline;
            }
        }

        /// <summary>
        /// e.Result is the bool set by IntegrityCheckDoWork. If DoWork threw,
        /// RunWorkerCompletedEventArgs rethrows that error as soon as e.Result is read here. On
        /// false the user is told and the main frame closes.
        /// </summary>
        private void IntegrityCheckCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(bool)e.Result)
            {
                // The message is owned by _f1a86_ when that form exists; otherwise it goes through
                // _fd00_. Both paths then close the frame.
                if (_f1a86_ != null)
                {
                    MessageBox.Show(_f1a86_, "Some program files may be corrupted. Please re-install FluidDraw Professional", AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    _fd00_("Some program files may be corrupted. Please re-install FluidDraw Professional", AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                this.Close();
            }
        }

        /// <summary>
        /// The bool returned by _f1bc6_ for "guid_fd" becomes the result that
        /// IntegrityCheckCompleted casts back to bool.
        /// </summary>
        private void IntegrityCheckDoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = _f1bc6_("guid_fd");
        }

        /// <summary>
        /// Picks the largest unit by integer division, so values truncate. 1500 minutes is more
        /// than 1440 and gives 1 day. 125 minutes gives 2 hours plus 5 minutes. Exactly 60 minutes
        /// is not more than 60, so it falls to the minutes branch and shows 60.
        /// </summary>
        private static string FormatSessionExpiryMessage(int minutes)
        {
            if (minutes > 60 * 24)
            {
                return (GalriVia.SharedResources.TransProg("~MessageSessionExpires").Replace("#TimeSpan#", (minutes / (60 * 24)).ToString()).Replace("#TimeUnit#", GalriVia.SharedResources.TransProg("~ExpiresInDays")));
            }
            else if (minutes > 60)
            {
                // The hours branch puts the leftover minutes into the #TimeUnit# text, after the
                // hours word. For 125 minutes, #TimeSpan# becomes 2 and the unit becomes the hours
                // text, then 5, then the minutes text.
                return (GalriVia.SharedResources.TransProg("~MessageSessionExpires").Replace("#TimeSpan#", (minutes / 60).ToString()).Replace("#TimeUnit#", GalriVia.SharedResources.TransProg("~ExpiresInHours") + " " + (minutes % 60).ToString() + " " + GalriVia.SharedResources.TransProg("~ExpiresInMinutes")));
            }
            else
            {
                return (GalriVia.SharedResources.TransProg("~MessageSessionExpires").Replace("#TimeSpan#", minutes.ToString()).Replace("#TimeUnit#", GalriVia.SharedResources.TransProg("~ExpiresInMinutes")));
            }
        }

        /// <summary>
        /// Keeps SharedResources._f3351_ as the smallest header date seen so far. Dates are
        /// compared as strings with string.Compare, so "earliest" means lexically smallest. An
        /// empty date, an unreadable file or any exception leaves the stored value as it was.
        /// </summary>
        private static void TrackOldestHeaderDate(string file)
        {
            try
            {
                string date = XMLInOut.XMLGetHeaderDate(file);
                if (!string.IsNullOrEmpty(date))
                {
                    if (string.IsNullOrEmpty(SharedResources._f3351_) || string.Compare(date, SharedResources._f3351_) < 0)
                    {
                        SharedResources._f3351_ = date;
                    }
                }
            }
            catch
            {
            }
        }

        private static void TryDeleteFile(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// For a name such as "abc", works on inst_db_path\abc.db. The header date is recorded
        /// before packing, so it comes from the .db as it was. Only when abc.xml exists beside it
        /// are the .xml and .db paths handed to XMLInOut.PackXmlFile. Every failure is swallowed.
        /// </summary>
        private static void ConvertDatabaseFile(string file)
        {
            try
            {
                string file2 = Path.Combine(SharedResources.inst_db_path, file + ".db");

                TrackOldestHeaderDate(file2);

                string file3 = Path.ChangeExtension(file2, "xml");
                if (File.Exists(file3))
                {
                    XMLInOut.PackXmlFile(file3, file2);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The argument is a _ced_ request; it is filled in and returned as the result.
        /// Cancellation is read from the _f1c24_ field, not from sender, so this handler assumes it
        /// runs on that worker.
        /// </summary>
        private void LicenseSearchDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _ced_ request = (_ced_)e.Argument;

                string licenseInfoFile = null;
                int total = 0;
                int used = 0;
                int free = 0;
                _c273_._f45f9_ license = _c273_._f45f9_.None;

                // Passing true lets FindLicense repeat its scan once with the full search enabled.
                license = FindLicense(ref licenseInfoFile, out total, out used, out free, _f1c24_, true);

                // On cancel, any info file FindLicense already wrote is deleted, because no caller
                // will read it, and the result is null.
                if (_f1c24_.CancellationPending)
                {
                    e.Cancel = true;
                    e.Result = null;

                    try
                    {
                        if (licenseInfoFile != null && File.Exists(licenseInfoFile))
                        {
                            File.Delete(licenseInfoFile);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // The path, the counts and the found license kind all come from the last state
                    // FindLicense reached, as described there.
                    request._f1c26_ = licenseInfoFile;
                    request.total = total;
                    request.used = used;
                    request.free = free;
                    request._f1c25_ = license;

                    e.Result = request;
                }
            }
            catch
            {
                // Any exception gives a null result without marking the run as cancelled, so
                // LicenseSearchCompleted closes the dialog with OK.
                e.Result = null;
            }
        }

        /// <summary>
        /// Closes the waiting dialog _f1a86_. Its DialogResult tells whoever showed it whether the
        /// search was cancelled. With no dialog open, the handler does nothing.
        /// </summary>
        private void LicenseSearchCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (_f1a86_ != null)
                {
                    if (e.Cancelled)
                    {
                        _f1a86_.DialogResult = DialogResult.Cancel;
                    }
                    else
                    {
                        _f1a86_.DialogResult = DialogResult.OK;
                    }

                    _f1a86_.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Queries every non-None value of _f45f9_ in enum order for product LIC_OA_FLUIDDRAW_P5
        /// and returns the first kind that has free seats. If no kind qualifies, it returns the
        /// last kind that had any seats at all, or None. The out counts then hold the figures of
        /// the last kind queried, not of the returned one.
        /// </summary>
        private static _c273_._f45f9_ FindLicense(ref string licenseInfoFile, out int total_licenses, out int used_licenses, out int free_licenses, BackgroundWorker worker, bool try_full_search)
        {
            _c273_._f45f9_ lic1 = _c273_._f45f9_.None;

            // If no free license is found and a full search is allowed, search once more with the full search enabled
            do
            {
                // Counts and the fallback kind are reset at the start of each pass, so the second
                // pass does not mix in results from the first.
                total_licenses = used_licenses = free_licenses = 0;
                lic1 = _c273_._f45f9_.None;

                foreach (_c273_._f45f9_ lic in Enum.GetValues(typeof(_c273_._f45f9_)))
                {
                    if (lic != _c273_._f45f9_.None)
                    {
                        // Checked before each query. An early return yields None, but
                        // licenseInfoFile may already point to a file from an earlier kind;
                        // LicenseSearchDoWork deletes that file on cancel.
                        if (worker.CancellationPending)
                        {
                            return _c273_._f45f9_.None;
                        }

                        // ret[0] is a status, ret[1] the total seats and ret[2] the used seats for
                        // this kind.
                        int[] ret = _f1d5f_(_c273_._f45f8_.LIC_OA_FLUIDDRAW_P5, lic, worker);
                        total_licenses = ret[1];
                        used_licenses = ret[2];

                        free_licenses = total_licenses - used_licenses;
                        // Qualifies only with status 0, a positive total and seats left. For
                        // example, total 5 and used 5 give free 0, so the kind is skipped here,
                        // though it can still become the fallback below.
                        if (ret[0] == 0 && ret[1] > 0 && free_licenses > 0)
                        {
                            return lic;
                        }

                        // A kind with seats but none free becomes the fallback. A fresh temp file
                        // with its license details is written each time, so a later such kind
                        // replaces the path.
                        if (total_licenses > 0)
                        {
                            try
                            {
                                lic1 = lic;

                                licenseInfoFile = GalriVia.SharedResources.GetTempFileName();
                                _c273_.writeAllLicenseInfos2(2, (int)lic, licenseInfoFile);
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // The loop runs at most twice. A second pass happens only when try_full_search is
                // true and the static flag _f341f_ was false; the flag is set before repeating.
                // WriteLicenseInfoFile sets the same flag, so once it is set no caller gets a
                // second pass.
                if (!try_full_search || SharedResources._f341f_)
                {
                    break;
                }

                SharedResources._f341f_ = true;
            } while (true);

            // Reached only when no kind had free seats. The value is the fallback kind, or None
            // when every kind reported zero seats.
            return lic1;
        }

        /// <summary>
        /// Writes the license details for one kind to a temp file, reads the text back, deletes the
        /// file and searches the text for "expired", ignoring case. Any failure makes it report not
        /// expired.
        /// </summary>
        private static bool IsLicenseExpired(_c273_._f45f9_ lic)
        {
            try
            {
                string content_file = GalriVia.SharedResources.GetTempFileName();
                _c273_.writeAllLicenseInfos2(2, (int)lic, content_file);

                string file_content = File.ReadAllText(content_file);
                try
                {
                    File.Delete(content_file);
                }
                catch
                {
                }

                if (file_content.IndexOf("expired", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Persists a subscription ticket encrypted under HKCU in RegKeyRoot\License, value
        /// "Value". The first block only makes sure the key exists; the second reopens it writable
        /// and stores the data. An empty or null ticket, or any failure, returns false. The cipher
        /// _cee_ is built from the same two ASCII substrings as in LoadTicket; both sides must
        /// match, or stored tickets can no longer be read.
        /// </summary>
        private bool StoreTicket(string ticket)
        {
            if (!string.IsNullOrEmpty(ticket))
            {
                string regKey = RegKeyRoot + "\\" + "License";

                try
                {
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey(regKey, true);
                    if (rk == null)
                    {
                        rk = Registry.CurrentUser.CreateSubKey(regKey);
                    }

                    rk.Close();
                }
                catch
                {
                    return false;
                }

                try
                {
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey(regKey, true);
                    if (rk != null)
                    {
                        // AppName.Substring(2, 8) needs AppName to be at least 10 characters long;
                        // if it is shorter, the exception is caught and the method returns false.
                        _cee_ enc = new _cee_(Encoding.ASCII.GetBytes(XMLInOut.stat_str[357].Substring(1, 24)), Encoding.ASCII.GetBytes(AppName.Substring(2, 8)));
                        rk.SetValue("Value", enc._f1c2e_(ticket));
                        rk.Close();
                        return true;
                    }
                }
                catch
                {
                }
            }

            return false;
        }

        /// <summary>
        /// Reverses StoreTicket with the identically built _cee_. It returns null when the key is
        /// missing, when the value is missing (ToString on the null default throws, and the catch
        /// handles it), or when decryption fails.
        /// </summary>
        private string LoadTicket()
        {
            string regKey = RegKeyRoot + "\\" + "License";
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(regKey, false);
                if (rk != null)
                {
                    string s = rk.GetValue("Value", null).ToString();
                    rk.Close();

                    MainFrame._cee_ enc = new MainFrame._cee_(Encoding.ASCII.GetBytes(XMLInOut.stat_str[357].Substring(1, 24)), Encoding.ASCII.GetBytes(AppName.Substring(2, 8)));
                    return enc._f1c2f_(s);
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// GetTeldevelInfo with code 90 returns tab-separated name/value pairs followed by a
        /// newline. The EXP_TIME_UTC value is comma-separated as year, month, day, hour and minute,
        /// in UTC. The result is the number of seconds until that moment, for example 5400 when 90
        /// minutes remain, and it is negative once the moment has passed. int.MaxValue means no
        /// limit was found or parsing failed.
        /// </summary>
        private static int GetSecondsUntilExpiration()
        {
            try
            {
                string[] infos = _c273_.GetTeldevelInfo(System.Windows.Forms.Application.ExecutablePath, 90).TrimEnd('\n').Split('\t');

                // Stepping by two over pairs, with the bound Length - 1, guarantees that infos[i +
                // 1] exists; a trailing unpaired item is ignored.
                for (int i = 0; i < infos.Length - 1; i += 2)
                {
                    if (infos[i] == "EXP_TIME_UTC")
                    {
                        string[] date = infos[i + 1].Split(",".ToCharArray());

                        // A year of "0", or fewer than five parts, counts as no expiry, and the
                        // loop carries on to the int.MaxValue fallback.
                        if (date.Length > 4 && date[0] != "0")
                        {
                            DateTime expirationTime = new DateTime(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]), int.Parse(date[3]), int.Parse(date[4]), 0, DateTimeKind.Utc);
                            TimeSpan timeRemaining = expirationTime.Subtract(DateTime.UtcNow);

                            return (int)timeRemaining.TotalSeconds;
                        }
                    }
                }
            }
            catch
            {
            }

            return int.MaxValue;
        }

        /// <summary>
        /// The request is set as the result before the query runs, so SubscriptionInfoCompleted
        /// still receives it when the query fails and leaves _f1c37_ null.
        /// </summary>
        private void SubscriptionInfoDoWork(object sender, DoWorkEventArgs e)
        {
            _cef_ request = (_cef_)e.Argument;

            e.Result = request;

            try
            {
                request._f1c37_ = _c273_.GetTeldevelInfo(System.Windows.Forms.Application.ExecutablePath, 91);
            }
            catch
            {
                request._f1c37_ = null;
            }
        }

        /// <summary>
        /// Saves the subscription ticket from the info string and, when the days left in _f1c36_
        /// fall below _c273_._f45ee_, offers or starts a renewal. A null _f1c37_ makes Split throw,
        /// and the outer catch then skips the whole handler.
        /// </summary>
        private void SubscriptionInfoCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Result != null && e.Result is _cef_)
                {
                    _cef_ request = (_cef_)e.Result;
                    int daysRemaining = request._f1c36_;
                    string[] info = request._f1c37_.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // More than 8 items means at least five name/value pairs. The dictionary keeps
                    // the last value for a repeated name.
                    if (info.Length > 8)
                    {
                        Dictionary<string, string> dict = new Dictionary<string, string>();
                        for (int i = 0; i < info.Length; i += 2)
                        {
                            dict[info[i]] = info[i + 1];
                        }

                        // A missing TN entry throws KeyNotFoundException here, and the outer catch
                        // then also skips the expiry reminder below.
                        string ticket = dict["TN"];
                        // The stored ticket is read back by LoadTicket when RenewSubscriptions
                        // collects tickets. The bool result is not used.
                        StoreTicket(ticket);
                    }

                    if (daysRemaining < _c273_._f45ee_)
                    {
                        // Starts as the count form, for example "#" replaced by 5. It is
                        // overridden by the "today" text below 1 day and by the "tomorrow" text
                        // for exactly 1 day.
                        string s1 = GalriVia.SharedResources.TransProg("~DaysRemainingForSubscription").Replace("#", daysRemaining.ToString());
                        if (daysRemaining < 1)
                        {
                            s1 = GalriVia.SharedResources.TransProg("~SubscriptionExpiresToday");
                        }
                        else if (daysRemaining < 2)
                        {
                            s1 = GalriVia.SharedResources.TransProg("~SubscriptionExpiresTomorrow");
                        }

                        s1 += Environment.NewLine + GalriVia.SharedResources.TransProg("~InternetRequiredForSubscriptionRenewal");

                        s1 += Environment.NewLine + Environment.NewLine + GalriVia.SharedResources.TransProg("~QuestionRenewSubsriptionNow");

                        // When _c273_._f45ef_ is false, renewal starts without asking; otherwise
                        // it starts only on Yes. The new worker is kept in _f1c35_ so that
                        // SubscriptionRenewalCompleted can rerun it on Retry.
                        if (!_c273_._f45ef_ || _fd00_(s1, AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            _f1c35_ = new BackgroundWorker();

                            _f1c35_.DoWork += new DoWorkEventHandler(SubscriptionRenewalDoWork);
                            _f1c35_.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SubscriptionRenewalCompleted);

                            _f1c35_.RunWorkerAsync(request);
                        }
                        else
                        {
                            // Declining builds the same day text again and ends with a plain
                            // request to renew instead of the question.
                            string s2 = GalriVia.SharedResources.TransProg("~DaysRemainingForSubscription").Replace("#", daysRemaining.ToString());
                            if (daysRemaining < 1)
                            {
                                s2 = GalriVia.SharedResources.TransProg("~SubscriptionExpiresToday");
                            }
                            else if (daysRemaining < 2)
                            {
                                s2 = GalriVia.SharedResources.TransProg("~SubscriptionExpiresTomorrow");
                            }

                            s2 += Environment.NewLine + Environment.NewLine + GalriVia.SharedResources.TransProg("~PleaseRenewSubscription");
                            _fd00_(s2, AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the request with the renewal count in _f1c39_ and the collected tickets in
        /// _f1c38_. On an exception the result is the int -1, which SubscriptionRenewalCompleted
        /// ignores because it is not a _cef_.
        /// </summary>
        private void SubscriptionRenewalDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _cef_ request = (_cef_)e.Argument;
                string[] key_list;

                request._f1c39_ = RenewSubscriptions(this, out key_list);
                request._f1c38_ = key_list;

                e.Result = request;
            }
            catch
            {
                e.Result = -1;
            }
        }

        /// <summary>
        /// Gathers tickets from GetInfoT codes 206 and 306, which are semicolon-separated, plus the
        /// ticket saved by StoreTicket. A HashSet drops duplicates, and the joined list goes to
        /// WizardFrame.UpdateSubscriptionsLicenses while a cancellable progress dialog is shown. It
        /// returns the count reported by that update, or 0 when anything fails first.
        /// </summary>
        private int RenewSubscriptions(Form parent, out string[] ticketList)
        {
            string tickets;
            int renewedCount = 0;
            ticketList = null;

            try
            {
                tickets = null;

                // The delegate captures tickets and renewedCount. tickets is assigned further down
                // before the dialog runs the delegate, so the update sees the joined list. Update
                // failures are swallowed and leave the count at 0; a cancellation is raised only
                // after the update call returns.
                Func<CancellableProgressDialog, CancellationToken, Task> updateSubscriptionLicenses = delegate (CancellableProgressDialog dlg, CancellationToken token)
                {
                    try
                    {
                        renewedCount = VellaZo.WizardFrame.UpdateSubscriptionsLicenses(tickets, parent, GalriVia.SharedResources.language_program, false);
                    }
                    catch
                    {
                    }

                    token.ThrowIfCancellationRequested();
                    return Task.CompletedTask;
                };

                string s1 = _c273_.GetInfoT(2u, 206);
                string s2 = _c273_.GetInfoT(2u, 306);

                List<string> all_ticket_list = new List<string>();
                if (!string.IsNullOrEmpty(s1))
                {
                    all_ticket_list.AddRange(s1.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                }

                if (!string.IsNullOrEmpty(s2))
                {
                    all_ticket_list.AddRange(s2.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                }

                HashSet<string> all_ticket_set = new HashSet<string>();
                string init_ticket = LoadTicket();
                if (!string.IsNullOrEmpty(init_ticket))
                {
                    all_ticket_set.Add(init_ticket);
                }

                foreach (string ticket in all_ticket_list)
                {
                    all_ticket_set.Add(ticket);
                }

                // ticketList is filled with the deduplicated tickets before the update runs, so
                // the caller gets it even if the update fails.
                ticketList = all_ticket_set.ToList<string>().ToArray();

                // The working directory is switched to bin_path only for the update and restored
                // afterwards. The inner catch swallows failures, so the restore still runs.
                string cwd = Directory.GetCurrentDirectory();

                try
                {
                    tickets = string.Join(";", all_ticket_set.ToList<string>());

                    Directory.SetCurrentDirectory(SharedResources.bin_path);

                    try
                    {
                        // _f1b66_ is stopped while the progress dialog is up. The finally block
                        // restarts it even if the dialog throws.
                        _f1b66_.Stop();

                        using (CancellableProgressDialog dialog = new CancellableProgressDialog(AppName, GalriVia.SharedResources.TransProg("~ButtonCancel"), updateSubscriptionLicenses))
                        {
                            dialog.OperationName = GalriVia.SharedResources.TransProg("~ActivateTicket");
                            dialog.InfoText = GalriVia.SharedResources.TransProg("~TitlePleaseWait");
                            dialog.ShowDialog(Program._f2702_);
                        }
                    }
                    finally
                    {
                        _f1b66_.Start();
                    }
                }
                catch
                {
                }

                Directory.SetCurrentDirectory(cwd);
            }
            catch
            {
            }

            return renewedCount;
        }

        /// <summary>
        /// A positive renewal count shows a confirmation only while _c273_._f45f0_ is set, which
        /// the Retry path sets. Otherwise a _caf_ dialog shows the days left. Retry resets the
        /// count and reruns the same worker, Ignore calls _f1f6a_(true) and Abort closes the main
        /// frame; any other result does nothing.
        /// </summary>
        private void SubscriptionRenewalCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Result != null && e.Result is _cef_)
                {
                    _cef_ request = (_cef_)e.Result;

                    if (request._f1c39_ > 0)
                    {
                        if (_c273_._f45f0_)
                        {
                            _fd00_(GalriVia.SharedResources.TransProg("~MessageSubscriptionRenewed"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        _caf_ renewDialog = new _caf_(this, request._f1c36_);

                        DialogResult dr2 = renewDialog.ShowDialog(this);
                        if (dr2 == DialogResult.Retry)
                        {
                            _c273_._f45f0_ = true;
                            // The count is reset to -1 before the rerun, so a stale value cannot
                            // be read as success if the new run fails before setting it.
                            request._f1c39_ = -1;

                            _f1c35_.RunWorkerAsync(request);
                        }

                        if (dr2 == DialogResult.Ignore)
                        {
                            _f1f6a_(true);
                        }

                        if (dr2 == DialogResult.Abort)
                        {
                            this.Close();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates a cancellable worker that runs _f1bb1_ and _f1bb2_ with a _cec_ request carrying
        /// the product and domain. The counter _f1bae_._f1bad_ is raised before the worker starts.
        /// The worker is returned so the caller can cancel it.
        /// </summary>
        private BackgroundWorker StartLicenseWorker(_c273_._f45f8_ lic, string domain)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(_f1bb1_);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_f1bb2_);

            _cec_ request = new _cec_();
            request.lic = lic;
            request.domain = domain;

            _f1bae_._f1bad_ += 1;

            worker.RunWorkerAsync(request);

            return worker;
        }

        /// <summary>
        /// Does its work only while the shared static flag _f341f_ is false and sets the flag
        /// first, so it runs once per process unless the flag is cleared elsewhere. Setting the
        /// flag also stops FindLicense from making its second, full-search pass.
        /// </summary>
        private static void WriteLicenseInfoFile()
        {
            if (!SharedResources._f341f_)
            {
                SharedResources._f341f_ = true;

                string license_file3 = Path.Combine(SharedResources.folder_circuits, "license.txt");

                try
                {
                    // Deletes license.txt in folder_circuits first when it is larger than
                    // 1,000,000 bytes. Failures are ignored, and the info is written to that path
                    // with GetTeldevelInfo code 2.
                    if (File.Exists(license_file3) && new FileInfo(license_file3).Length > 1000000)
                    {
                        File.Delete(license_file3);
                    }
                }
                catch
                {
                }

                _c273_.GetTeldevelInfo(license_file3, 2);
            }
        }

        private void NoOperation()
        {
        }

        /// <summary>
        /// Uses the same two steps as StoreTicket, but stores the plain string. It returns false
        /// when the key cannot be created, opened or written.
        /// </summary>
        private static bool WriteRegistryValue(string key, string name, string val)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(key, true);
                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey(key);
                }

                rk.Close();
            }
            catch
            {
                return false;
            }

            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(key, true);
                if (rk != null)
                {
                    rk.SetValue(name, val);
                    rk.Close();
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// For each class in _f132f_ whose _f3d2b_ already has an entry in _f1719_, adds an entry
        /// under _f1fc3_ with the same value and records the pairing in help_anchor_mapping. An
        /// existing _f1fc3_ entry is never overwritten, so the first class listed wins.
        /// </summary>
        private void RegisterHelpAnchorAliases()
        {
            try
            {
                if (_f132f_ != null)
                {
                    foreach (FTKB.KBClass line in _f132f_.AllClasses)
                    {
                        if (!string.IsNullOrEmpty(line._f3d2b_) && SharedResources._f1719_.ContainsKey(line._f3d2b_) && !SharedResources._f1719_.ContainsKey(line._f1fc3_))
                        {
                            SharedResources._f1719_.Add(line._f1fc3_, SharedResources._f1719_[line._f3d2b_]);
                            SharedResources.help_anchor_mapping[line._f1fc3_] = line._f3d2b_;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the .lib that shares a base name with each custom database, for example
        /// parts.xmldb becomes parts.lib. It skips files that do not exist and libraries that are
        /// already open. Unlike FillInsertFromCustomDBMenu, it does not check _f1ab3_ for null.
        /// </summary>
        public void LoadCustomDatabaseLibraries()
        {
            foreach (string file_name in _f1ab3_._f1aaf_)
            {
                string lib_file_name = Path.ChangeExtension(file_name, ".lib");

                if (File.Exists(lib_file_name))
                {
                    if (libraryWindow.FindLibraryByFileName(lib_file_name) == null)
                    {
                        libraryWindow.AddLibraryTab(lib_file_name);
                    }
                }
            }
        }

        /// <summary>
        /// The menu is cleared first, so when the custom-database feature is off it stays empty.
        /// The ribbon list mirrors the menu items only when _f1a54_ exists.
        /// </summary>
        public void FillInsertFromCustomDBMenu()
        {
            try
            {
                MenuItemInsertFromCustomDB.DropDownItems.Clear();

                if (!SharedResources._f3369_(SharedResources._f3363_.CustomProductDataBase))
                {
                    return;
                }

                if (_f1ab3_ != null && _f1ab3_._f1aaf_ != null && _f1ab3_._f1aaf_.Count > 0)
                {
                    ListInformationContainer ribbonList = new ListInformationContainer();

                    // Holds at most MaxOpenPassedFilesItems + 1 items. With a maximum of 4 and 10
                    // files, the array has 5 slots. The check after storing item 4 (4 >= 4) breaks
                    // the loop, so exactly those 5 slots are filled. With 3 files the array has 3
                    // slots and the loop ends on its own.
                    ToolStripItem[] toolStripItems = new ToolStripMenuItem[Math.Min(_f1ab3_._f1aaf_.Count, MaxOpenPassedFilesItems + 1)];
                    int i = 0;
                    foreach (string CDB_file in _f1ab3_._f1aaf_)
                    {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem();
                        tsmi.Text = Path.GetFileNameWithoutExtension(CDB_file) + "...";
                        tsmi.ToolTipText = CDB_file;
                        tsmi.Tag = CDB_file;
                        tsmi.Click += new System.EventHandler(InsertFromCustomDB_Click);
                        toolStripItems[i] = tsmi;

                        if (_f1a54_ != null)
                        {
                            ribbonList.Items.Add(new ListInformationItem(tsmi.Text, tsmi, null, null, ListInformationItemType.None));
                        }

                        if (i++ >= MaxOpenPassedFilesItems)
                        {
                            break;
                        }
                    }

                    MenuItemInsertFromCustomDB.DropDownItems.AddRange(toolStripItems);
                    MenuItemInsertFromCustomDB.Enabled = true;

                    if (_f1a54_ != null)
                    {
                        _f1a54_.FillPopupMenu(barButtonItemInsertFromUserDatabase, ribbonList);
                    }
                }
                else
                {
                    // With no custom databases, the menu is disabled and the ribbon drop-down is
                    // reset with an empty container.
                    MenuItemInsertFromCustomDB.Enabled = false;

                    if (_f1a54_ != null)
                    {
                        _f1a54_.FillImageDropDown(barButtonItemInsertFromUserDatabase, new ListInformationContainer());
                    }
                }
            }
            catch
            {
            }
        }

        public void UpdateSharedResources()
        {
            try
            {
                SharedResources.DeleteTempFiles();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes every file matching tmpimx_*.fdprj in the user's temp folder. Each failed
        /// deletion is skipped on its own, so one locked file does not stop the rest.
        /// </summary>
        public void DeleteTemporaryImportProjects()
        {
            try
            {
                string[] temp_files = Directory.GetFiles(Path.GetTempPath(), "tmpimx_*.fdprj");

                foreach (string temp_file in temp_files)
                {
                    try
                    {
                        File.Delete(temp_file);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each value under RegKeyRecover maps a document name to a temp snapshot path written by
        /// SaveRecoveryFile. Every existing snapshot is deleted, the key is closed, and then the
        /// whole subtree is removed.
        /// </summary>
        private void DeleteRecoveryFiles()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(RegKeyRecover);

            if (rk != null)
            {
                try
                {
                    string[] fns = rk.GetValueNames();
                    foreach (string fn in fns)
                    {
                        try
                        {
                            string s = (string)rk.GetValue(fn, "");
                            if (s.Length > 0 && File.Exists(s))
                            {
                                File.Delete(s);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                rk.Close();

                try
                {
                    Registry.CurrentUser.DeleteSubKeyTree(RegKeyRecover);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// For each recorded snapshot that still exists, asks Yes, No or Cancel. Cancel stops
        /// asking about the remaining entries, No skips this one and Yes opens the snapshot.
        /// Entries are not removed here; that is left to DeleteRecoveryFiles.
        /// </summary>
        private void RecoverFiles()
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(RegKeyRecover);

                if (rk != null)
                {
                    try
                    {
                        string[] fns = rk.GetValueNames();
                        foreach (string fn in fns)
                        {
                            try
                            {
                                string s = (string)rk.GetValue(fn, "");

                                if (s.Length > 0 && File.Exists(s))
                                {
                                    string s1 = GalriVia.SharedResources.TransProg("~QuestionRecoverFile");
                                    // Each sentence break becomes a line break, and the file name
                                    // is set apart on its own paragraph.
                                    s1 = s1.Replace(". ", ".\n");
                                    s1 = s1.Replace("#FileName#", "\n\n" + fn + "\n\n");
                                    s1 = s1.Replace("#ApplicationName#", AppName);

                                    DialogResult result = _fd00_(s1, AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                                    if (result == DialogResult.Cancel)
                                    {
                                        break;
                                    }
                                    else if (result != DialogResult.No)
                                    {
                                        DrawingView recovered = OpenDocument(s, out bool ignored, true, false, null);
                                        if (recovered != null)
                                        {
                                            // The recovered document takes the original name with
                                            // a .rec extension and is flagged through _f2f49_. It
                                            // is not given the snapshot's temp path.
                                            recovered._fdac_.file_name = Path.ChangeExtension(Path.GetFileName(fn), ".rec");
                                            recovered._fdac_._ff61_();
                                            recovered.SetCaption();
                                            recovered._fdac_._f2f49_ = true;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }

                    rk.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Skipped while the project auto-save option is on. It writes the active view's circuit to
        /// a new temp file and records it under RegKeyRecover, using the document's file_name as
        /// the value name. A second save of the same document replaces that entry.
        /// </summary>
        private void SaveRecoveryFile()
        {
            try
            {
                if (Options.FTOptions.OptionAutoSaveProject.Value)
                {
                    return;
                }

                if (_f1aca_ != null)
                {
                    FTCircuit ft = _f1aca_._fdac_;

                    if (ft != null)
                    {
                        XMLInOut xml = new XMLInOut(null);
                        xml.creator_app = AppName;
                        xml.creator_version = _f1a2e_;

                        // A new circuit is built from the components, description and basic_unit, and
                        // that copy is what gets serialized.
                        FTCircuit ft2 = new FTCircuit(null, ft.Components);
                        ft2.description = ft.description;
                        ft2.basic_unit = ft.basic_unit;

                        string temp_file = SharedResources.GetTempFileName();
                        xml.WriteCircuitFile(temp_file, ft2, null, false, true, true, null, true);

                        RegistryKey rk = Registry.CurrentUser.CreateSubKey(RegKeyRecover);
                        if (rk != null)
                        {
                            rk.SetValue(ft.file_name, temp_file);
                            rk.Close();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the old window and forces a collection before building a new one. It docks into
        /// _f3cd_ or _fd08_ according to the saved layout in _f1aa9_; otherwise it floats as a tool
        /// window. Location and size are set after Show, and the location is forced onto the main
        /// screen.
        /// </summary>
        private void RecreateLibraryWindow()
        {
            if (libraryWindow != null)
            {
                libraryWindow.Dispose();
            }

            libraryWindow = null;
            GC.Collect();

            libraryWindow = new LibraryWindow(this, SharedResources.SymbolSpecification);

            // UpdateOrganizerBehaviour is skipped only when the EN81346-2 reference option is on
            // and _f346e_ is false.
            if (!Options.FTOptions.ReferenceDesignationEN81346_2.Value || SharedResources._f346e_)
            {
                UpdateOrganizerBehaviour();
            }

            if (_f1aa9_._f233c_)
            {
                ShowChildForm(libraryWindow, _f3cd_);
            }
            else if (_f1aa9_._f233d_)
            {
                ShowChildForm(libraryWindow, _fd08_);
            }
            else
            {
                libraryWindow.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                SetChildFormSysMenu(libraryWindow);
                libraryWindow.Show();
                libraryWindow.Location = WindowPlacement.ForceToMainScreen(_f1aa9_._f233e_);
                libraryWindow.Size = _f1aa9_._f233f_;
            }
        }

        /// <summary>
        /// A path remembered by SetInitialDirectory wins. The map is checked before .CT is folded
        /// into .CIRC, while SetInitialDirectory stores .CT files under .CIRC. Unknown extensions
        /// fall back to SharedResources._f33e6_.
        /// </summary>
        public string GetInitialDirectory(string ext)
        {
            ext = ext.ToUpperInvariant();

            if (_f1a95_.ContainsKey(ext))
            {
                return (string)_f1a95_[ext];
            }

            if (ext == ".CT")
            {
                ext = ".CIRC";
            }
            
            switch (ext)
            {
                case ".CIRC": return _f1aa9_._f231a_;
                case ".LIB": return _f1aa9_._f231c_;
                case ".PRJ":
                case ".FDPRJ":
                case ".FSPRJ":
                case ".FSWEB":
                    return _f1aa9_._f231b_;
                case ".FDPJT":
                case ".FSPJT":
                    return _f1aa9_._f25a0_;
                case ".XMLDB": return _f1aa9_._f231e_;
                case ".XMLTT": return _f1aa9_._f231f_;
                default: return SharedResources._f33e6_;
            }
        }

        /// <summary>
        /// Records the full file path, not its folder, under the upper-case extension. Project-type
        /// extensions are not remembered, so they keep their configured start folder.
        /// </summary>
        public void SetInitialDirectory(string file)
        {
            string ext = Path.GetExtension(file).ToUpperInvariant();

            if (ext == ".PRJ" || ext == FileExtensionNames.DotFDPRJ || ext == ".FSWEB" || ext == "." + FileExtensionNames.PJT)
            {
                return;
            }

            if (ext == ".CT")
            {
                ext = ".CIRC";
            }

            if (_f1a95_.ContainsKey(ext))
            {
                _f1a95_[ext] = Path.GetFullPath(file);
            }
            else
            {
                _f1a95_.Add(ext, Path.GetFullPath(file));
            }
        }

        /// <summary>
        /// The chosen file name is read before the dialog is disposed. On OK the path is remembered
        /// and the library is opened in a tab. A null from AddLibraryTab passes the path to
        /// _f1d6e_.
        /// </summary>
        private void OpenLibraryClick(object sender, System.EventArgs e)
        {
            UIFileDialog dialog = new UIFileDialog(new XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(_f132f_)._f3c82_), false, GalriVia.SharedResources.TransProg("~TitleOpenLibrary"));
            dialog.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
            dialog._f3c7d_.AddExtension = true;
            dialog._f3c7d_.InitialDirectory = GetInitialDirectory(".LIB");
            dialog._f3c7d_.Filter = GalriVia.SharedResources.TransProg("~FileTypeLibraryFiles") + " (*.lib)|*.lib;|" + GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";

            DialogResult result = dialog.ShowDialog(this);
            string s = dialog._f3c7d_.FileName;
            dialog.Dispose();

            if (result == DialogResult.OK)
            {
                SetInitialDirectory(s);

                if (libraryWindow.AddLibraryTab(s) == null)
                {
                    _f1d6e_(s);
                }
            }
        }

        /// <summary>
        /// The folder browser starts at the configured library folder. Only an existing folder is
        /// added as a tab, and _f1aeb_ runs after it.
        /// </summary>
        private void AddLibraryFolderClick(object sender, System.EventArgs e)
        {
            if (libraryWindow != null)
            {
                _fcbf_.SelectedPath = _f1aa9_._f231c_;
                if (_fcbf_.ShowDialog() == DialogResult.OK)
                {
                    string s = _fcbf_.SelectedPath;

                    if (Directory.Exists(s))
                    {
                        libraryWindow.AddLibraryTab(s);
                        _f1aeb_();
                    }
                }
            }
        }

        /// <summary>
        /// Like the other LibraryCommand handlers, it runs one operation on the library window with
        /// false and then calls _f1aeb_.
        /// </summary>
        private void LibraryCommand1Click(object sender, System.EventArgs e)
        {
            if (libraryWindow != null)
            {
                libraryWindow._f1364_(false);
                _f1aeb_();
            }
        }

        /// <summary>
        /// Unlike its siblings, this handler and the next one do not check libraryWindow for null.
        /// </summary>
        private void LibraryCommand2Click(object sender, System.EventArgs e)
        {
            libraryWindow.CloseSelectedLibrary(false);
            _f1aeb_();
        }

        private void LibraryCommand3Click(object sender, System.EventArgs e)
        {
            libraryWindow._f1368_(false);
            _f1aeb_();
        }

        private void LibraryCommand4Click(object sender, System.EventArgs e)
        {
            if (libraryWindow != null)
            {
                libraryWindow._f1366_(false);
                _f1aeb_();
            }
        }

        private void LibraryCommand5Click(object sender, System.EventArgs e)
        {
            if (libraryWindow != null)
            {
                libraryWindow._f1367_(false);
                _f1aeb_();
            }
        }

        private void LibraryCommand6Click(object sender, System.EventArgs e)
        {
            if (libraryWindow != null)
            {
                libraryWindow._f1365_(false);
                _f1aeb_();
            }
        }
        /// <summary>
        /// Replaced wholesale by RecreateLibraryWindow. It is null only between disposal and the
        /// new construction there.
        /// </summary>
        public LibraryWindow libraryWindow;
        /// <summary>
        /// The subscription renewal worker. It is created in SubscriptionInfoCompleted and reused
        /// by the Retry path in SubscriptionRenewalCompleted, and stays null until a renewal first
        /// starts.
        /// </summary>
        private BackgroundWorker _f1c35_;
    }
}
