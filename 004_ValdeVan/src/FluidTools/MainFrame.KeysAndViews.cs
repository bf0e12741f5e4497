/*
 * Turns shortcut assignments from a ribbon definition into shortcuts on the classic menu and runs
 * the matching commands when keys arrive. It also sends invalidation, update and parts-list
 * refreshes to every DrawingView that shows a given circuit, checks the license on a timer,
 * translates the menus and toolbars, and starts user tool scripts. LoadMenuConfiguration produces
 * the definition string, and LoadRibbonMenuMapping parses it into ShortcutMenuMapping (menu name
 * to key). IsShortcutKey and ProcessKey then read that dictionary together with RibbonMenuMapping
 * (menu name to item). All key handling stops while _f1a94_ or libraryWindow has _f12dd_ set. The
 * license handler stores its progress in _f1b56_ as a count of timer ticks.
 */
namespace FluidTools
{
    using RenlaRix;
    using BrowseOPC_UA_Server;
    using CRHelpWindow;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using GalriVia;
    using GalriVia.CoreUAClient;
    using GalriVia.FTDataSet;
    using GalriVia.Options;
    using GalriVia.UAClient;
    using static GalriVia.XMLInOut;
    using Microsoft.Identity.Client;
    using Microsoft.Win32;
    using OPCDAItemSearchControl;
    using OPCDAServerSearchControl;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;
    using Options = GalriVia.Options;

    public partial class MainFrame : Form
    {
        private void ActiveViewCommandA_Click(object sender, EventArgs e)
        {
            _f1aca_._f1106_(false);
        }

        private void ActiveViewCommandB_Click(object sender, EventArgs e)
        {
            _f1aca_._f1107_(false);
        }
		
		/// <summary>
		/// Walks the menu tree recursively and sets ShortcutKeys to None on each ToolStripMenuItem,
		/// then descends into its DropDownItems. Separators and other item types are skipped
		/// together with any children. An exception ends the walk silently at that level.
		/// </summary>
		public static void ClearShortcutKeys(ToolStripItemCollection menu_items)
		{
			try
			{
				foreach (ToolStripItem item in menu_items)
				{
					if (item is ToolStripMenuItem)
					{
						((ToolStripMenuItem)item).ShortcutKeys = Keys.None;
						ClearShortcutKeys(((ToolStripMenuItem)item).DropDownItems);
					}
				}
			}
			catch { }
		}

        /// <summary>
        /// Rebuilds ShortcutMenuMapping from a ribbon definition and applies it to the classic menu
        /// items. A null or empty argument falls back to ReadRibbonDefinition(true). If that is
        /// also empty, the dictionary stays cleared and the menu items are not touched.
        /// </summary>
        private void LoadRibbonMenuMapping(string ribbonConfiguration)
        {
            try
            {
                // Clearing comes first, so a parse that fails later leaves no stale entries and
                // HasShortcutMapping reports false.
                ShortcutMenuMapping.Clear();

                if (string.IsNullOrEmpty(ribbonConfiguration))
                {
                    ribbonConfiguration = ReadRibbonDefinition(true);
                }
                if (!string.IsNullOrEmpty(ribbonConfiguration))
                {
					// Existing menu shortcuts are wiped before reassignment, so only the keys from
					// this definition stay active.
					ClearShortcutKeys(menuStrip1.Items);

                    ShortcutHandler handler = new ShortcutHandler(ribbonConfiguration);
                    if (handler != null)
                    {
                        foreach (Keys key in handler.GetAllAssignedShortcuts())
                        {
                            // The dictionary is keyed by the name GetShortcut returns for each
                            // key. If two keys give the same name, the key enumerated last wins.
                            ShortcutMenuMapping[handler.GetShortcut(key)] = key;
                        }
                    }

                    // Menu items are rewritten only when at least one shortcut was found. With
                    // none, they keep their cleared keys and their earlier display strings.
                    if (ShortcutMenuMapping.Count > 0)
                    {
                        foreach (string menuName in RibbonMenuMapping.Keys)
                        {
                            try
                            {
                                // Quick-access entries, whose names end in "QAT", are skipped, and
                                // so is any item that is not a ToolStripMenuItem.
                                if (!menuName.EndsWith("QAT") && RibbonMenuMapping[menuName] is ToolStripMenuItem)
                                {
                                    // The fallback is a single space rather than an empty string.
                                    // With an empty ShortcutKeyDisplayString, WinForms would show
                                    // its own rendering of ShortcutKeys, and the space keeps the
                                    // shortcut column blank.
                                    string displayText = " ";
                                    try
                                    {
                                        bool shift, alt, control;
                                        string s2;
                                        // Modifiers are stripped first and only the bare key is
                                        // converted to text. For example, Ctrl+Shift+Home gives
                                        // "HOME", which becomes "Pos 1", and the translated
                                        // modifier names are then put in front of it.
                                        if (ShortcutMenuMapping.ContainsKey(menuName) && RenlaRix.KeysConverter.CodeToString(RenlaRix.KeysConverter.RemoveModifiers(ShortcutMenuMapping[menuName], out shift, out alt, out control), out s2))
                                        {
                                            displayText = s2.ToUpper();
                                            if (displayText == "HOME") { displayText = "Pos 1"; }
                                            if (displayText == "BACK") { displayText = "<--"; }
                                            if (displayText == "END") { displayText = "End"; }

											// Each prefix goes in front of the text built so far,
											// so applying shift, then alt, then control gives the
											// display order control+alt+shift, e.g.
											// "<Control>+<Shift>+Pos 1".
											if (shift) { displayText = SharedResources.TransProg("~KeyShift") + "+" + displayText; }
                                            if (alt) { displayText = SharedResources.TransProg("~KeyAlt") + "+" + displayText; }
                                            if (control) { displayText = SharedResources.TransProg("~KeyControl") + "+" + displayText; }
                                        }
                                    }
                                    catch
                                    {
                                        displayText = " ";
                                    }

                                    ((ToolStripMenuItem)RibbonMenuMapping[menuName]).ShortcutKeyDisplayString = displayText;
                                    // If setting ShortcutKeys throws, for instance on a
                                    // combination WinForms rejects, the item falls back to
                                    // Keys.None. The display string set just above still shows the
                                    // mapped text.
                                    try
                                    {
                                        if (ShortcutMenuMapping.ContainsKey(menuName))
                                        {
                                            ((ToolStripMenuItem)RibbonMenuMapping[menuName]).ShortcutKeys = ShortcutMenuMapping[menuName];
                                        }
                                        else
                                        {
                                            ((ToolStripMenuItem)RibbonMenuMapping[menuName]).ShortcutKeys = Keys.None;
                                        }
                                    }
                                    catch
                                    {
                                        ((ToolStripMenuItem)RibbonMenuMapping[menuName]).ShortcutKeys = Keys.None;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Compares the version value of the default ribbon definition (GetRibbonVersion(null))
        /// with that of the user definition, and asks the user what to do when they differ. Yes
        /// moves the user file to a .bak copy and loads the default through
        /// ReadRibbonDefinition(false). No passes the user configuration to _f27e4_ and keeps it.
        /// Cancel keeps it unchanged. Any exception returns null.
        /// </summary>
        private string LoadMenuConfiguration()
        {
            try
            {
                int defaultChecksum = GetRibbonVersion(null);

                string configuration = ReadRibbonDefinition(true);
                int userChecksum = GetRibbonVersion(configuration);

                if (defaultChecksum != userChecksum)
                {
                    DialogResult result = _fd00_(SharedResources.TransProg("~QuestionLoadDefaultMenuConfiguration").Replace("|", Environment.NewLine), AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
                    if (result == DialogResult.Yes)
                    {
                        // Any older backup is deleted first, because File.Move throws when the
                        // destination file already exists.
                        string backupPath = _f1a30_ + ".bak";
                        if (File.Exists(backupPath))
                        {
                            File.Delete(backupPath);
                        }
                        File.Move(_f1a30_, backupPath);
                        configuration = ReadRibbonDefinition(false);
                    }
                    if (result == DialogResult.No)
                    {
                        _f27e4_(configuration);
                    }
                }

                return configuration;
            }
            catch { }
            return null;
        }

        public bool HasShortcutMapping
        {
            get
            {
                return ShortcutMenuMapping.Count > 0;
            }
        }
		
		/// <summary>
		/// Returns true when key equals any assigned value, modifiers included. Unlike ProcessKey,
		/// it ignores IsEditingText and does not check whether the menu item exists or is enabled.
		/// While either window reports _f12dd_, no key counts as a shortcut.
		/// </summary>
		public bool IsShortcutKey(Keys key)
		{
			try
			{
				if (_f1a94_ != null && _f1a94_._f12dd_)
				{
					return false;
				}
                if (libraryWindow != null && libraryWindow._f12dd_)
                {
                    return false;
                }

                if (ShortcutMenuMapping.Count > 0)
				{
					foreach (Keys assignedKey in ShortcutMenuMapping.Values)
					{
						if (assignedKey == key)
						{
							return true;
						}
					}
				}
			}
			catch {}

			return false;
		}

        /// <summary>
        /// Uses the same two _f12dd_ checks that gate IsShortcutKey and ProcessKey, with the result
        /// inverted.
        /// </summary>
        public bool IsEditing()
        {
            try
            {
                if (_f1a94_ != null && _f1a94_._f12dd_)
                {
                    return true;
                }
                if (libraryWindow != null && libraryWindow._f12dd_)
                {
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Finds the first menu name mapped to key and clicks the matching RibbonMenuMapping item,
        /// but only when that item exists and is Enabled. Returns true only when a click happened.
        /// _f1cd3_ is stamped before any check, so every key passed in updates it, including keys
        /// that are then rejected.
        /// </summary>
        public bool ProcessKey(Keys key)
        {
            try
            {
                _f1cd3_ = DateTime.Now;

                if (_f1a94_ != null && _f1a94_._f12dd_)
                {
                    return false;
                }
                if (libraryWindow != null && libraryWindow._f12dd_)
                {
                    return false;
                }

                // When _f1aca_.IsEditingText is set, shortcuts are left to the active view.
                if (_f1aca_ != null && _f1aca_.IsEditingText)
                {
                    return false;
                }

                if (ShortcutMenuMapping.Count > 0)
                {
                    foreach (string menuName in ShortcutMenuMapping.Keys)
                    {
                        if (ShortcutMenuMapping[menuName] == key)
                        {
                            if (RibbonMenuMapping.ContainsKey(menuName) && RibbonMenuMapping[menuName].Enabled)
                            {
                                RibbonMenuMapping[menuName].PerformClick();
                                if (_f1aca_ != null)
                                {
                                    // ReplayMouseMove runs only after a command actually fired.
                                    _f1aca_.ReplayMouseMove();
                                }
                                return true;
                            }
                            // The search stops at the first name carrying this key. A later name
                            // with the same key is not tried, even when the first one's item is
                            // missing or disabled.
                            break;
                        }
                    }

                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Clamps circ._fc94_ down to circ._f2e03_() and then rebuilds the page list of every view
        /// showing circ. For example, with a limit of 3, a value of 5 becomes 3 and a value of 2
        /// stays. No lower bound is applied.
        /// </summary>
        public void UpdateWorkingArea(FTCircuit circ)
        {
            int maxProposedMaximalWorkingAreaId = circ._f2e03_();

            if (circ._fc94_ > maxProposedMaximalWorkingAreaId)
            {
                circ._fc94_ = maxProposedMaximalWorkingAreaId;
            }
            foreach (DrawingView view in DrawingViews)
            {
                if (view._fdac_ == circ)
                {
                    view.UpdatePageList();
                }
            }
        }
		
		/// <summary>
		/// Refreshes _f1a94_ only when it is visible and its _f244d_ is this same project; other
		/// projects are ignored.
		/// </summary>
		public void UpdateProjectView(FTProject prj)
		{
			try
			{
				if (_f1a94_ != null)
				{
					if (prj != null && _f1a94_.Visible && _f1a94_._f244d_ == prj)
					{
						_f1a94_._f1d74_(prj);
					}
				}
			}
			catch {}
		}

        /// <summary>
        /// Invalidates each view of circ and updates its rulers. With force_refresh, Update paints
        /// at once, and the call is marshalled through Invoke when it comes from another thread.
        /// Separately, every view of kind _e48_ receives _fe90_(force_refresh), whatever circuit it
        /// shows.
        /// </summary>
        public void InvalidateAllViews(FTCircuit circ, bool force_refresh)
        {
            foreach (DrawingView view in DrawingViews)
            {
                if (view._fdac_ == circ)
                {
                    view.Invalidate();
                    view.UpdateRulers();
                    if (force_refresh)
                    {
                        if (view.InvokeRequired)
                        {
                            view.Invoke((Action)delegate()
                            {
                                view.Update();
                            });
                        }
                        else
                        {
                            view.Update();
                        }
                    }
                }
                if (view._fdce_ == DrawingView.ViewKind._e48_)
                {
                    view._fe90_(force_refresh);
                }
            }
        }

        /// <summary>
        /// Returns a new list, which is empty when no view shows circ, or null if enumeration
        /// throws.
        /// </summary>
        public List<DrawingView> GetViews(FTCircuit circ)
        {
            try
            {
                List<DrawingView> views = new List<DrawingView>();
                foreach (DrawingView view in DrawingViews)
                {
                    if (view._fdac_ == circ)
                    {
                        views.Add(view);
                    }
                }
                return views;
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Unlike the other refresh methods, this one touches every view regardless of circuit and
        /// then refreshes libraryWindow.
        /// </summary>
        public void RefreshAllViews()
        {
            foreach (DrawingView view in DrawingViews)
            {
                view._f10e3_();
                view.Invalidate();
            }
            libraryWindow._f1430_();
        }

        /// <summary>
        /// Invalidates each view of circ as a whole and calls Update when force_refresh is set. It
        /// updates no rulers, does no Invoke marshalling and does no _e48_ handling.
        /// </summary>
        public void InvalidateAllViews(FTCircuit circ, RectangleD rect, bool force_refresh)
        {
            foreach (DrawingView view in DrawingViews)
            {
                if (view._fdac_ == circ)
                {
                    view.Invalidate();
                    if (force_refresh)
                    {
                        view.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Update only paints regions that are already invalid; it does not mark anything dirty, so
        /// it is meant to follow an invalidation.
        /// </summary>
        public void UpdateAllViews(FTCircuit circ)
        {
            foreach (DrawingView view in DrawingViews)
            {
                if (view._fdac_ == circ)
                {
                    view.Update();
                }
            }
        }

        /// <summary>
        /// Refreshes parts lists that depend on circ, but only when its checksum differs from the
        /// stored one or is negative. force_refresh uses -1, which always passes the test. Storing
        /// -1 afterwards makes the next unforced call run again unless GetChecksum also returns -1.
        /// Returns true when a refresh ran.
        /// </summary>
        public bool UpdatePartsLists(FTCircuit circ, bool force_refresh)
        {
            FTProject prj = _f1456_(circ);
            long dynamic_checksum = force_refresh ? -1 : circ.PartsListSettings.GetChecksum(circ, prj);
            if (circ.PartsListSettings._f2eae_ != dynamic_checksum || dynamic_checksum < 0)
            {
                // Keyed by window, so a window found through several views is set up once, with
                // the circuit from the last view that matched.
                Dictionary<PartsListWindow, FTCircuit> plbFormsToUpdate = new Dictionary<PartsListWindow, FTCircuit>();

                foreach (DrawingView view in DrawingViews)
                {
                    // A view's own list is refreshed when it shows circ, when its mode _f2e6c_ is
                    // _ec3_, or when _f2e71_(circ, prj) returns true.
                    if (view._fdac_ == circ || view._fdac_.PartsListSettings._f2e6c_ == FTCircuit.PartsListConfiguration._f2e6b_._ec3_ || view._fdac_.PartsListSettings._f2e71_(circ, prj))
                    {
                        view._fe72_();
                        if (force_refresh)
                        {
                            view.Update();
                        }
                    }

                    // Text boxes with _f368f_ and their own PartsListSettings are tested against
                    // the same three conditions in every view. A match calls _f2f4a_ on that
                    // view's circuit and collects the open PartsListWindow forms whose _f23e_
                    // equals the component ID.
                    foreach (FTComponent component in view._fdac_.Components)
                    {
                        if (component.GraphProps.text_box != null && component.GraphProps.text_box._f368f_ && component.GraphProps.text_box.PartsListSettings != null)
                        {
                            if (view._fdac_ == circ || 
                                component.GraphProps.text_box.PartsListSettings._f2e6c_ == FTCircuit.PartsListConfiguration._f2e6b_._ec3_ || 
                                component.GraphProps.text_box.PartsListSettings._f2e71_(circ, prj)) 
                            {
                                view._fdac_._f2f4a_();

                                foreach (Form form in minorForms)
                                {
                                    if (form is PartsListWindow && ((PartsListWindow)form)._f23e_ == component.ID)
                                    {
                                        plbFormsToUpdate[(PartsListWindow)form] = view._fdac_;
                                    }
                                }
                            }
                        }
                    }
                }

                // Each collected window is set up once, after the scan, with the content list and
                // translation table of its own circuit. If the component can no longer be found,
                // the window is left as it is.
                foreach (PartsListWindow form in plbFormsToUpdate.Keys)
                {
                    FTCircuit circuit = plbFormsToUpdate[form];

                    List<DkiDbStruct> allDkiDbStructList = null;
                    SharedResources.LanguageTable sharedInfo = null;

                    string contentPath = circuit._f2efc_(prj);
                    allDkiDbStructList = GetDKIDBList(contentPath);
                    sharedInfo = SharedResources.GetTranslationTable(circuit, prj);

                    FTComponent component = circuit.FindComponent(form._f23e_);
                    if (component != null)
                    {
                        form.partsListCtrl.Setup(component.GraphProps.text_box.PartsListSettings, circuit, prj, allDkiDbStructList, sharedInfo);
                    }
                }

                // The checksum is stored after the refresh, so an unforced call with the same
                // checksum returns false.
                circ.PartsListSettings._f2eae_ = dynamic_checksum;
                
                return true;
            }
            
            return false;
        }

        private void NoAction_Click(object sender, EventArgs e)
        {

        }

        private void BeforeLicenseCheck()
        {            
        }

        /// <summary>
        /// An async void timer handler that does nothing while _f208d_ is set. A successful check
        /// through _c273_._f45e9_ resets _f1b56_ to 0 and enables the status button. Each failing
        /// tick counts up: below 300000 / Interval ticks the button shows disabled, then the timer
        /// stops and a second phase begins. When that phase runs out, a final warning is shown and
        /// the form closes unless one last check succeeds.
        /// </summary>
        public async void LicenseTimer_Tick(object state, EventArgs myEventArgs)
        {
            if (_f208d_)
            {
                return;
            }

            BeforeLicenseCheck();

            try
            {
                string myapp_label = this.Text;

                try
                {
                    if (rlaBuildInHandler != null)
                    {
                        await rlaBuildInHandler.UpdateLicense();
                    }
                }
                catch { }

                try
                {
                    if (SharedResources._f2da9_)
                    {
                        // A value shorter than 24 characters is replaced by a derived label and
                        // written back to _f33bf_. When the hash branch runs, the stored value is
                        // 33 characters ("#" plus 32 hex digits), so later ticks take the else
                        // branch.
                        if (SharedResources._f33bf_.Length < 24)
                        {
                            myapp_label = RegKeyOnlineActivation;
                            RegistryKey key = Registry.LocalMachine.OpenSubKey(RegKeyOnlineActivation);
                            if (key != null)
                            {
                                var productId = (string)key.GetValue("PROD_ID", "");
                                key.Close();

                                // The PROD_ID value must be longer than seven characters, and only
                                // its first seven are used. They are appended to _f33bf_ after a
                                // hyphen, ASCII-encoded, hashed with MD5 and written as uppercase
                                // hex without separators.
                                if (!string.IsNullOrEmpty(productId) && productId.Length > 7)
                                {
                                        byte[] data = new ASCIIEncoding().GetBytes(SharedResources._f33bf_ + "-" + productId.Substring(0, 7));
                                    using (MD5 md5 = new MD5CryptoServiceProvider())
                                    {
                                        byte[] hash = md5.ComputeHash(data);
                                        myapp_label = "#" + BitConverter.ToString(hash).Replace("-", "").ToUpper();
                                    }
                                }
                            }

                            SharedResources._f33bf_ = myapp_label;
                        }
                        else
                        {
                            myapp_label = SharedResources._f33bf_;
                        }
                    }
                }
                catch { }

                if (_c273_._f45e9_(_c273_.GetTeldevelInfo(myapp_label, 1), _f1b7e_))
                {
                    _f1b56_ = 0;
                    toolStripSplitButtonCodeMeter.Visible = true;
                    toolStripSplitButtonCodeMeter.Enabled = true;
                    return;
                }
            }
            catch { }

            try
            {
                // A StateReady answer sets the counter to 1024. With a 1000 ms interval that
                // already exceeds both limits (300 and 600 ticks), so the grace steps that follow
                // are skipped.
                if (_c273_.GetTeldevelInfo(this.Text, 1) == FTConst.StateReady)
                {
                    _f1b56_ = 1024;
                }
            }
            catch
            {
            }

            // Postfix increment: the old value is compared first. With Interval 1000, the failing
            // ticks with counter values 0 to 299 return here with the button shown but disabled.
            if (_f1b56_++ < (300000 / _f1b69_.Interval))
            {
                toolStripSplitButtonCodeMeter.Visible = true;
                toolStripSplitButtonCodeMeter.Enabled = false;
                return;
            }

            // When _f1aca_._fe64_() returns false, the tick ends with the timer still running, so
            // the same step repeats and the counter keeps growing.
            if (_f1aca_ != null && !_f1aca_._fe64_())
            {
                return;
            }

            // The timer is stopped before any modal message box can appear, so further ticks
            // cannot run this handler again meanwhile.
            _f1b69_.Stop();

            toolStripSplitButtonCodeMeter.Visible = false;

            // The loop breaks to the final warning once the counter reaches 600000 / Interval
            // ticks. Otherwise it restarts the timer and checks again: success resets and returns,
            // StateReady sets 1024 and loops, and any other answer returns with the timer running.
            while (true)
            {
                if (_f1b56_ >= (600000 / _f1b69_.Interval))
                {
                    break;
                }
                else if (_f1b56_ == (600000 / _f1b69_.Interval))
                {
                    string message = SharedResources.TransProg("~MessageNoLicenseConnectorWarning") + Environment.NewLine;
                    message += Regex.Replace(SharedResources.TransProg("~MessageNoLicenseConnectorInfo"), @"\.\s*", "." + Environment.NewLine);
					this._fd00_(this, message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                _f1b69_.Start();

                try
                {
                    string info = _c273_.GetTeldevelInfo(this.Text, 1);

                    if (_c273_._f45e9_(info, _f1b7e_))
                    {
                        _f1b56_ = 0;
                        toolStripSplitButtonCodeMeter.Visible = true;

                        return;
                    }
                    else if (info == FTConst.StateReady)
                    {
                        _f1b56_ = 1024;
                        continue;
                    }
                }
                catch
                {
                }

                return;
            }

            string finalMessage = SharedResources.TransProg("~MessageNoLicenseConnectorWarning") + Environment.NewLine;
            finalMessage += Regex.Replace(SharedResources.TransProg("~MessageNoLicenseConnectorFinalWarning"), @"\.\s*", "." + Environment.NewLine);
            this._fd00_(this, finalMessage, AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);

            // The last check, a query with argument 10 followed by _f1d59_(60), runs only when
            // there is no rlaBuildInHandler. On success it restores normal ticking.
            try
            {
                if (rlaBuildInHandler == null)
                {
                    _c273_.GetTeldevelInfo(this.Text, 10);
                    if (_c273_._f45e9_(_f1d59_(60), _f1b7e_))
                    {
                        _f1b56_ = 0;
                        toolStripSplitButtonCodeMeter.Visible = true;
                        toolStripSplitButtonCodeMeter.Enabled = true;
                        _f1b69_.Start();
                        return;
                    }
                }
            }
            catch { }

            // Reached only when every license path above has failed.
            Close();
		}

        /// <summary>
        /// Reads the option on each access, so a changed setting takes effect at once.
        /// </summary>
        private bool IsOpcServerEnabled
        {
            get
            {
                return Options.FTOptions.EnableOPCServer.Value;
            }
        }

        private int OpcUaServerPort
        {
            get
            {
                return Options.FTOptions.OPCUAServerPort.Value;
            }
        }

        #region Translation methods

        public void UpdateSidePanels()
        {
            // A side panel is hidden only when none of its three toggles is checked and nothing is
            // left docked in it after PanelShow.
            if (!LeftLibraryButton.Checked && !LeftCircuitButton.Checked && !_f2279_.Checked)
            {
                PanelShow(0, _f3cd_);
                if (!_f3cd_.HasChildren)
                {
                    toolStripLeft.Hide();
                }
            }
            if (!RightLibraryButton.Checked && !RightCircuitButton.Checked && !RightRlaButton.Checked)
            {
                PanelShow(0, _fd08_);
                if (!_fd08_.HasChildren)
                {
                    toolStripRight.Hide();
                }
            }
        }
		
		private void TranslateMainFrame()
		{
			// Right-to-left layout applies to the menu, the status strip and the strips in the top
			// panel only; strips in other panels are not changed.
			if (SharedResources.IsArabic(SharedResources.language_program))
			{
				menuStrip1.RightToLeft = RightToLeft.Yes;
				statusStrip1.RightToLeft = RightToLeft.Yes;
                foreach (ToolStrip toolStrip in toolStripContainer1.TopToolStripPanel.Controls)
				{
                    toolStrip.RightToLeft = RightToLeft.Yes;
				}
			}
			else
			{
				menuStrip1.RightToLeft = RightToLeft.No;
				statusStrip1.RightToLeft = RightToLeft.No;
                foreach (ToolStrip toolStrip in toolStripContainer1.TopToolStripPanel.Controls)
                {
                    toolStrip.RightToLeft = RightToLeft.No;
                }
			}
			
			// Menu texts are translated before InitializeToolstripZoom runs, so anything it builds from them uses
			// the new language.
			SharedResources.TranslateControls(menuStrip1.Items);
            SharedResources.TranslateControls(toolStripFileEdit.Items);
            SharedResources.TranslateControls(toolStripDraw.Items);
			SharedResources.TranslateControls(toolStripAlignTransform.Items);
			SharedResources.TranslateControls(toolStripView.Items);
			SharedResources.TranslateControls(toolStripHelp.Items);
			SharedResources.TranslateControls(toolStripPenBrush.Items);
			SharedResources.TranslateControls(toolStripDimension.Items);
			SharedResources.TranslateControls(toolStripSnap.Items);
			SharedResources.TranslateControls(toolStripLeft.Items);
			SharedResources.TranslateControls(toolStripRight.Items);
			InitializeToolstripZoom();

			SharedResources.TranslateControls(statusStrip1);

			// These texts are set after the TranslateControls calls, so each button keeps its
			// composed "group: item" text.
			ToolStripButtonAlignLeft.Text = SharedResources.TransProg("~MenuItemAlignObjects") + ": " + SharedResources.TransProg("~MenuItemAlignLeft");
			ToolStripButtonAlignHCenter.Text = SharedResources.TransProg("~MenuItemAlignObjects") + ": " + SharedResources.TransProg("~MenuItemAlignHCenter");
			ToolStripButtonAlignRight.Text = SharedResources.TransProg("~MenuItemAlignObjects") + ": " + SharedResources.TransProg("~MenuItemAlignRight");
			ToolStripButtonAlignTop.Text = SharedResources.TransProg("~MenuItemAlignObjects") + ": " + SharedResources.TransProg("~MenuItemAlignTop");
			ToolStripButtonAlignVCenter.Text = SharedResources.TransProg("~MenuItemAlignObjects") + ": " + SharedResources.TransProg("~MenuItemAlignVCenter");
			ToolStripButtonAlignBottom.Text = SharedResources.TransProg("~MenuItemAlignObjects") + ": " + SharedResources.TransProg("~MenuItemAlignBottom");
            ToolStripButtonRotate.Text = SharedResources.TransProg("~MenuItemRotate") + ": 90°";
            ToolStripButtonHMirror.Text = SharedResources.TransProg("~MenuItemMirror") + ": " + SharedResources.TransProg("~MenuItemMirrorHorizontally");
            ToolStripButtonVMirror.Text = SharedResources.TransProg("~MenuItemMirror") + ": " + SharedResources.TransProg("~MenuItemMirrorVertically");

            ToolStripButtonDimH.Text = SharedResources.TransProg("~MenuItemDimension") + ": " + SharedResources.TransProg("~MenuItemDimensionHorizontal");
            ToolStripButtonDimV.Text = SharedResources.TransProg("~MenuItemDimension") + ": " + SharedResources.TransProg("~MenuItemDimensionVertical");
            ToolStripButtonDimD.Text = SharedResources.TransProg("~MenuItemDimension") + ": " + SharedResources.TransProg("~MenuItemDimensionAlign");
            ToolStripButtonDimA.Text = SharedResources.TransProg("~MenuItemDimension") + ": " + SharedResources.TransProg("~MenuItemDimensionAngular");
            ToolStripButtonDimF.Text = SharedResources.TransProg("~MenuItemDimension") + ": " + SharedResources.TransProg("~MenuItemDimensionFlag");

            SharedResources.TranslateControls(toolStripSplitButtonCodeMeter.DropDownItems);

            if (_f1a93_ != null)
            {
                _f1a93_.Text = SharedResources.TransProg("~TitleProject");
            }
            if (_f1a94_ != null)
            {
                SharedResources.TranslateControls(_f1a94_);
                // After its controls are translated, the window is refreshed with _f1a5f_ so that
                // the project content shown in it also uses the new language.
                _f1a94_._f1d74_(_f1a5f_);
            }
            if (libraryWindow != null)
            {
                libraryWindow.Text = SharedResources.TransProg("~TitleComponentLibrary");
            }
            if (navigationPane != null)
            {
                navigationPane.Text = SharedResources.TransProg("~TitleNavigationPane");
            }
            foreach (DrawingView view in DrawingViews)
            {
                view._fe84_();
            }
            foreach (FTProject prj in Projects)
            {
                _f1d74_(prj);
            }
            // Ribbon texts are refreshed only when _f1a54_ exists.
            if (_f1a54_ != null)
            {
                GetRibbonTranslations();
            }
		}
		#endregion
		
        /// <summary>
        /// Compares by reference against the strips held in _f1aa8_.
        /// </summary>
        private bool ContainsToolStrip(ToolStrip toolStrip)
        {
            foreach (ToolStrip item in _f1aa8_)
            {
                if (item == toolStrip)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The button's Tag names a tool in extensions_path, and a .bat file is preferred over an
        /// .exe of the same name. The tool starts with no arguments and a hidden window. A missing
        /// file, a non-string Tag or a start failure is ignored.
        /// </summary>
        public void UserToolButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender is ToolStripButton && ((ToolStripButton)sender).Tag is string)
                {
                    string toolName = (string)((ToolStripButton)sender).Tag;

                    string toolPath = Path.Combine(SharedResources.extensions_path, toolName + ".bat");
                    if (!File.Exists(toolPath))
                    {
                        toolPath = Path.Combine(SharedResources.extensions_path, toolName + ".exe");
                    }

                    if (File.Exists(toolPath))
                    {
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(toolPath) { WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden });
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// License tick counter: set to 0 after a successful check, incremented on each failing
        /// tick and set to 1024 on StateReady. It is compared against 300000 and 600000 divided by
        /// _f1b69_.Interval.
        /// </summary>
        private int _f1b56_;
    }
}
