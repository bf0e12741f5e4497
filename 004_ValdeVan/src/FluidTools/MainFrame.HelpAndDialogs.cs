/*
 * Imports a shopping cart selection into the current drawing, opens the help browser, and sends a
 * component or connector to the one properties dialog that fits its kind. The help browser runs on
 * its own STA thread, and the UI thread shares helpBrowserWindow and _f1fb2_ with that thread to
 * decide whether to start a new window or navigate the open one. Component dialogs are kept in
 * minorForms, and each opener first searches that list for a dialog already showing the same
 * object ID, so there is one dialog per object. HelpWindows and DidaWindows are trimmed as their
 * windows close. Most methods catch and discard every exception, so a failure ends the action
 * without a message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Drawing.Imaging;
using GalriVia;
using static GalriVia.XMLInOut;
using SVGControls;
using FTHtmlBrowserLib;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using GalriVia.FTGraphics2D;
using DevExpress.Utils;
using System.Net.Http;
using System.Web.Script.Serialization;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using DevIncomingData;
using Microsoft.Identity.Client;
using System.Security.Cryptography;

namespace FluidTools
{
    /// <summary>
    ///  Hauptfenster der Anwendung (Container-Fenster)
    /// </summary>
    public partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Lets the user pick cart lines in InsertDKICartDlg and inserts the chosen parts. The
        /// parts go through a temporary semicolon text file that _f1f35_ parses and _f1f47_
        /// inserts. The online flag is only handed on to the dialog, while offline never reaches
        /// it. Every failure, including one from the dialog, is caught and silently ends the
        /// import.
        /// </summary>
        private void ImportShoppingCart(bool online, bool offline)
        {
            try
            {
                // Without the ProductCatalog feature nothing happens: no message and no dialog.
                if (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ProductCatalog)) return;
                // In offline mode only an instruction text is shown and the method ends. Each "|"
                // in that resource text becomes a line break, so one resource entry can hold
                // several lines.
                if (offline)
                {
                    _fd00_(GalriVia.SharedResources.TransProg("~InstructionOnlineShoppingCartWorkaround").Replace("|",Environment.NewLine), AppName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The project GUID is the key used later for both LoadDKIDBList and the _f229d_
                // lookup, so both refer to the same project.
                var _project_guid = _f1aca_._fdac_._f2efc_(_f1456_(_f1aca_._fdac_));
                var dlg2 = new InsertDKICartDlg(online, offline, libraryWindow, _project_guid, _f1aa9_, RegKeyOptionsProf);
                if (dlg2.ShowDialog() == DialogResult.OK)
                {
                    // A cancelled dialog, a failed list load, or a GUID missing from _f229d_ each
                    // end the import before any file is written.
                    if (!LoadDKIDBList(_project_guid)) return;

                    try
                    {
                        if (!_f229d_.ContainsKey(_project_guid))
                        {
                            return;
                        }
                        ArrayList al = dlg2.SelectedLines;
                        // A null or empty selection inserts nothing and shows no message.
                        if (al != null)
                        {
                            if (al.Count > 0)
                            {
                                List<_sc_> dt = null;
                                // Each selected line becomes a block in a temporary file, because
                                // _f1f35_ reads its input from a file path and not from memory.
                                string temp_file = GalriVia.SharedResources.GetTempFileName();
                                List<string> lines = new List<string>();
                                // The foreach casts each ArrayList element to DkiDbStruct. An
                                // element of another type throws outside the inner try, lands in
                                // the outer catch and ends the whole import. An exception inside
                                // the inner try only stops the rest of that one entry's lines, and
                                // the loop goes on with the next entry.
                                foreach (DkiDbStruct dds in al)
                                {
                                    try
                                    {
                                        // Each line has three fields separated by semicolons: key,
                                        // label and value. An empty label is allowed. For example,
                                        // partno "A100" gives "PartNo;;A100". A null dds turns
                                        // every ?. value into an empty string.
                                        lines.Add("PartNo;;" + dds?.partno);
                                        lines.Add("SymbolID;;" + dds?.sym);
                                        lines.Add("Benennung;Artikelbe\u00adnennung;" + dds?._f1f2a_);
                                        lines.Add("Typ;Typ;" + dds?.type);
                                        lines.Add("ME;Mengeneinheit;" + dds?._f1f2d_);
                                        lines.Add("Menge;Menge;" + dds?.count);
                                        lines.Add("XHUB;;" + dds?.info_id_s);
                                        // Only the first entry of _f1733_ supplies the customer
                                        // part number. A null or empty list writes an empty value,
                                        // "KTN;Kundenteilenr.;".
                                        lines.Add("KTN;Kundenteilenr.;" + (dds._f1733_ != null && dds._f1733_.Count > 0 ? dds._f1733_[0]?._f49a0_ : ""));
                                        lines.Add("ID1;Identcode1;" + dds?.ident1);
                                        lines.Add("ID2;Identcode2;" + dds?.ident2);
                                        // Prod_Txt is always written with an empty value. The ";;"
                                        // line after it ends the block, so each selected line
                                        // produces exactly twelve lines. Two entries, for example,
                                        // give 24 lines.
                                        lines.Add("Prod_Txt;;");
                                        lines.Add(";;");
                                    }
                                    catch
                                    {
                                    }
                                }
                                // The file is written as UTF-8, so non-ASCII labels and values
                                // survive the round trip through _f1f35_.
                                File.WriteAllLines(temp_file, lines.ToArray(), Encoding.UTF8);

                                // The temporary file is deleted right after parsing. If the delete
                                // fails it is ignored and the file stays behind, but the insert
                                // still goes ahead with dt.
                                dt = _f1f35_(temp_file);
                                try
                                {
                                    File.Delete(temp_file);
                                }
                                catch
                                { }

                                // Inserts the parsed lines into _f1aca_. The fourth argument is
                                // the FluidDrawV7 feature check. When _f1f47_ returns true, the
                                // insert-count message below is shown.
                                if (_f1f47_(dt, _f1aca_, true,
                                    GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7),
                                    ((ModifierKeys & Keys.Shift) != Keys.Shift) && !GalriVia.Options.FTOptions.InsertLegacyValveTerminalSymbols.Value))
                                {
                                    ShowInsertCountLimitedMessage();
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
        }

        /// <summary>
        /// Fills in the placeholders of the insert-limit message and shows it as a warning. ". " is
        /// replaced before any placeholder is filled, so periods inside the inserted menu names do
        /// not break lines. For example, "Limit is #Count#. See #MenuItemTools#." with _f2359_ = 50
        /// becomes "Limit is 50.\nSee " followed by the translated Tools menu text and ".".
        /// </summary>
        private void ShowInsertCountLimitedMessage()
        {
            string msg = GalriVia.SharedResources.TransProg("~MessageInsertCountLimited");
            msg = msg.Replace(". ", ".\n");
            msg = msg.Replace("#Count#", _f1aa9_._f2359_.ToString());
            msg = msg.Replace("#MenuItemTools#", GalriVia.SharedResources.TransProg("~MenuItemTools"));
            msg = msg.Replace("#MenuItemOptions#", GalriVia.SharedResources.TransProg("~MenuItemOptions"));
            msg = msg.Replace("#TabOptionsDKI#", GalriVia.SharedResources.TransProg("~TabOptionsDKI"));
            _fd00_(msg, AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        /// <summary>
        /// Gives the hook in _f1fb8_ the first chance at the request. Only when no hook is set, or
        /// the hook returns false, does the default help open with index 0.
        /// </summary>
        private void OnHelpClick(object sender, EventArgs e)
        {
            if (GalriVia.SharedResources._f1fb8_ != null)
            {
                if (GalriVia.SharedResources._f1fb8_(this, "first", null, true))
                {
                    return;
                }
            }
            GalriVia.SharedResources.OpenHelp(this, 0);
        }

        /// <summary>
        /// Looks up the entry whose value is form, not whose key is form, and removes it. Only the
        /// first match is removed. The break leaves the loop right after Remove, so the enumeration
        /// does not go on over the changed collection. Any exception is ignored.
        /// </summary>
        public void RemoveHelpWindow(Form form)
        {
            try
            {
                var keys = HelpWindows.Keys;
                foreach (Form f in keys)
                {
                    if (HelpWindows[f] == form)
                    {
                        HelpWindows.Remove(f);
                        break;
                    }
                }
            }
            catch
            {

            }
            return;
        }
        
        /// <summary>
        /// Removes the closed form when it is itself a key in HelpWindows. This is the opposite
        /// lookup to RemoveHelpWindow, which matches by value. A sender that is not a Form is
        /// ignored.
        /// </summary>
        private void OnHelpWindowClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (sender is Form)
                {
                    Form form = (Form) sender;
                    if (HelpWindows.ContainsKey(form))
                    {
                        HelpWindows.Remove(form);
                    }
                }
            } catch
            {
                ;
            }
        }

        private void OnDidaWindowClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Dida windows are keyed by circuit_file_name and not by the window itself, so the entry is
                // looked up through that value.
                var bb_window = sender as BrowserWindow.ChromiumWnd;
                // Senders that are not a ChromiumWnd are ignored, and nothing is removed for them.
                if (bb_window != null)
                {
                    if (DidaWindows.ContainsKey(bb_window.circuit_file_name))
                    {
                        DidaWindows.Remove(bb_window.circuit_file_name);
                    }
                }
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Runs on the STA browser thread started by OpenBrowserWindow. It builds the help window,
        /// blocks in ShowDialog until the user closes it, and then disposes it. helpBrowserWindow
        /// is set while the window is open, so the UI thread can reuse it.
        /// </summary>
        private void ShowBrowserWindow(Form owner, string page, string sub_page,
            bool show_books, bool open_default)
        {
            try
            {
                // The combined key page + "_" + sub_page is used only if _f1719_ holds it;
                // otherwise page alone is used. For example, page "Valve" with sub_page "Open"
                // opens "Valve_Open" when that key exists and "Valve" when it does not.
                if (!string.IsNullOrEmpty(sub_page))
                {
                    if (GalriVia.SharedResources._f1719_.ContainsKey(page + "_"+ sub_page))
                    {
                        page = page + "_" + sub_page;
                    }
                }
                // No cookie data is passed, so each new browser window starts without stored
                // cookies.
                PackedBinary cookies = null;
                this.helpBrowserWindow = new BrowserWindow.ChromiumWnd(AppName, cookies, _f1a53_, null, null,
                    this.ZoomKey, _f1aa9_._f2595_, show_books, GalriVia.SharedResources.language_program,
                    page, true);
                this.helpBrowserWindow.TopMost = true;
                // ShowDialog keeps this thread in the window's message loop until it closes, which
                // is why the window runs on a separate thread and does not freeze the main frame.
                this.helpBrowserWindow.ShowDialog();
                this.helpBrowserWindow.Dispose();
            }
            catch
            {
            }
            // Cleared after the window closes or any exception, so the reuse branch in
            // OpenBrowserWindow stops seeing a window that is gone.
            this.helpBrowserWindow = null;
        }

        /// <summary>
        /// Saves a recovery file and makes sure the browser control is created. It then either
        /// starts a new browser thread or navigates the window already open. It returns true when
        /// no exception occurs, even when a navigate request is dropped, and false only after an
        /// exception.
        /// </summary>
        public bool OpenBrowserWindow(Form owner, string page, string sub_page,
            bool show_books, bool open_default)
        {
            try
            {
                // ChromiumBrowser.CreateBrowserControl is called only once per frame. The working
                // directory is switched to bin_path for that call and then restored.
                this.SaveRecoveryFile();
                // _f1fb4_ records that CreateBrowserControl has run, so later calls skip the
                // switch of working directory. If CreateBrowserControl throws, the working
                // directory is not restored and the flag stays false.
                if (!this._f1fb4_)
                {
                    string currentdirectory = Directory.GetCurrentDirectory();
                    Directory.SetCurrentDirectory(GalriVia.SharedResources.bin_path);
                    ChromiumBrowser.CreateBrowserControl();
                    Directory.SetCurrentDirectory(currentdirectory);
                    this._f1fb4_ = true;
                }

                // A new thread starts when there is none yet or the old one is no longer in the
                // Running state. Otherwise the existing window is reused.
                if ((this._f1fb2_ == null) || this._f1fb2_.ThreadState != System.Threading.ThreadState.Running)
                {
                    this._f1fb2_ = new Thread(new ThreadStart(delegate
                    {
                        this.ShowBrowserWindow(owner, page, sub_page,
                            show_books, open_default);
                    }));
                    // WinForms windows and the browser control need a single-threaded apartment,
                    // so the apartment state has to be set before Start.
                    this._f1fb2_.SetApartmentState(ApartmentState.STA);
                    this._f1fb2_.Start();
                }
                else
                {
                    // The browser thread is already running, so the open window is reused and
                    // navigated. helpBrowserWindow may still be null while that thread builds the window,
                    // and in that case the request is dropped.
                    if (this.helpBrowserWindow != null)
                    {
                        // Here the combined page name is used without checking _f1719_, unlike in
                        // ShowBrowserWindow. For example, page "Valve" with sub_page "Open"
                        // navigates to "Valve_Open".
                        var full_page = page;
                        if (!string.IsNullOrEmpty(sub_page)) full_page += "_" + sub_page;
                        if (!string.IsNullOrEmpty(full_page))
                        {
                            this.helpBrowserWindow._f85_(full_page);
                        }
                        else
                        {
                            // This branch is reached only when page is null or empty and sub_page
                            // is empty, because full_page starts as page and only grows.
                            this.helpBrowserWindow.Search(page);
                        }
                        // The window belongs to the browser thread, so each change is marshalled
                        // there with Invoke. The order is: make it visible, restore it from
                        // minimized, activate it, and bring it to the front.
                        this.helpBrowserWindow.Invoke(new Action(() => this.helpBrowserWindow.Visible = true));
                        this.helpBrowserWindow.Invoke(new Action(() => this.helpBrowserWindow.WindowState = FormWindowState.Normal));
                        this.helpBrowserWindow.Invoke(new Action(() => this.helpBrowserWindow.Activate()));
                        this.helpBrowserWindow.Invoke(new Action(() => this.helpBrowserWindow.BringToFront()));
                    }
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// A help page is a browser window opened without the books panel (show_books false).
        /// Exceptions are turned into a false result.
        /// </summary>
        public bool OpenHelpPage(Form owner, string page, string sub_page, bool open_default)
        {
            try
            {
                return OpenBrowserWindow(owner, page, sub_page,
                    false, open_default);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Always returns false and opens nothing, whatever domain and chapter are given.
        /// </summary>
        public bool OpenHelpChapter(string domain, string chapter)
        {
            return false;
        }

        /// <summary>
        /// Opens the GRAFCET glossary dialog for a component with _f35d0_ set, or activates the one
        /// already open for the same component ID. A null or non-matching component does nothing.
        /// </summary>
        public void OpenGrafcetGlossaryDlg(GalriVia.FTCircuit circ,
            GalriVia.FTComponent comp)
        {
            if (comp == null) return;
            if (!comp._f35d0_) return;
            // Single instance: GRAFCET-Glossary-Dialog
            foreach (Form form in minorForms)
            {
                if (form is GrafcetDialogs.GrafcetStepDialog)
                {
                    if (((GrafcetDialogs.GrafcetStepDialog)form)._f23e_ == comp.ID)
                    {
                        form.Activate();
                        return;
                    }
                }
            }
            // The dialog is added to minorForms so the single-instance search above finds it next
            // time. Whether it is shown modeless or modal follows the ModelessDialogs setting.
            GrafcetDialogs.GrafcetStepDialog dlg = new GrafcetDialogs.GrafcetStepDialog(circ, comp.ID,
                this, InvalidateAllViews, RemoveMinorForm);
            minorForms.Add(dlg);
            dlg.SetupDialog();
            if (GalriVia.SharedResources.ModelessDialogs)
            {
                dlg.Show();
            }
            else
            {
                // In modal mode this call blocks until the dialog closes, even though it stays in
                // minorForms until RemoveMinorForm is called.
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the GRAFCET action comment dialog for components with is_grafcet_action set, one
        /// dialog per component ID. Besides the circuit it also gets the project from _f1456_ and
        /// _f1aa9_._f516_.
        /// </summary>
        public void OpenGrafcetActionCommentDlg(GalriVia.FTCircuit circ,
            GalriVia.FTComponent comp)
        {
            if (comp == null) return;
            if (!comp.is_grafcet_action) return;
            // Single instance: Grafcet action comment dlg
            foreach (Form form in minorForms)
            {
                if (form is GrafcetDialogs._c32_)
                {
                    if (((GrafcetDialogs._c32_)form)._f23e_ == comp.ID)
                    {
                        form.Activate();
                        return;
                    }
                }
            }
            // Added to minorForms before setup, so a second request for the same component
            // activates this dialog rather than creating another.
            GrafcetDialogs._c32_ dlg = new GrafcetDialogs._c32_(circ,
                _f1456_(circ), comp.ID, this, _f1aa9_._f516_,
                InvalidateAllViews, RemoveMinorForm);
            minorForms.Add(dlg);
            dlg.SetupDialog();
            if (GalriVia.SharedResources.ModelessDialogs)
            {
                dlg.Show();
            }
            else
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the GRAFCET code dialog for components with _f35d2_ set, one per component ID. It
        /// gets the same extra data as the action comment dialog, but in a different argument
        /// order.
        /// </summary>
        public void OpenGrafcetCodeDlg(GalriVia.FTCircuit circ,
            GalriVia.FTComponent comp)
        {
            if (comp == null) return;
            if (!comp._f35d2_) return;
            // Single instance: GRAFCET-Code-Dialog
            foreach (Form form in minorForms)
            {
                if (form is GrafcetDialogs._c39_)
                {
                    if (((GrafcetDialogs._c39_)form)._f23e_ == comp.ID)
                    {
                        form.Activate();
                        return;
                    }
                }
            }
            GrafcetDialogs._c39_ dlg = new GrafcetDialogs._c39_(circ,
                comp.ID, this, _f1aa9_._f516_,
                _f1456_(circ), InvalidateAllViews, RemoveMinorForm);
            // Registered in minorForms like the other GRAFCET dialogs, so the single-instance
            // search can find it.
            minorForms.Add(dlg);
            dlg.SetupDialog();
            if (GalriVia.SharedResources.ModelessDialogs)
            {
                dlg.Show();
            }
            else
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the partial GRAFCET dialog for components with _f35d4_ set. It uses the same
        /// single-instance check on minorForms and the same modal or modeless choice.
        /// </summary>
        public void OpenGrafcetActionDlg(GalriVia.FTCircuit circ,
            GalriVia.FTComponent comp)
        {
            if (comp == null) return;
            if (!comp._f35d4_) return;
            // Single instance: Grafcet action dlg
            foreach (Form form in minorForms)
            {
                if (form is GrafcetDialogs.PartialGrafcetDialog)
                {
                    if (((GrafcetDialogs.PartialGrafcetDialog)form)._f23e_ == comp.ID)
                    {
                        form.Activate();
                        return;
                    }
                }
            }
            GrafcetDialogs.PartialGrafcetDialog dlg = new GrafcetDialogs.PartialGrafcetDialog(circ,
                comp.ID, this,
                InvalidateAllViews, RemoveMinorForm);
            minorForms.Add(dlg);
            dlg.SetupDialog();
            if (GalriVia.SharedResources.ModelessDialogs)
            {
                dlg.Show();
            }
            else
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the comment dialog for position sensors, reusing an open one with the same
        /// component ID.
        /// </summary>
        public void OpenPositionCommentDlg(GalriVia.FTCircuit circ,
            GalriVia.FTComponent comp)
        {
            if (comp == null) return;
            if (!comp.is_position_sensor) return;
            // Single instance: Simple position comment dlg
            foreach (Form form in minorForms)
            {
                if (form is CompCtrls._c27_)
                {
                    if (((CompCtrls._c27_)form)._f23e_ == comp.ID)
                    {
                        form.Activate();
                        return;
                    }
                }
            }
            CompCtrls._c27_ dlg = new CompCtrls._c27_(circ, comp.ID,
                this, InvalidateAllViews, RemoveMinorForm);
            minorForms.Add(dlg);
            dlg.SetupDialog();
            if (GalriVia.SharedResources.ModelessDialogs)
            {
                dlg.Show();
            }
            else
            {
                dlg.ShowDialog();
            }            
        }

        /// <summary>
        /// Has no body, so calls to it have no effect.
        /// </summary>
        public void OpenCompCommentDlg(GalriVia.FTCircuit circ,
            GalriVia.FTComponent comp)
        {
            ;
        }

        /// <summary>
        /// Opens the connections dialog for a connector, or activates an open one with the same
        /// connector ID. Connectors on _e165_ components and GRAFCET connections get no dialog.
        /// </summary>
        public void OpenConnectorConnectionsDlg(GalriVia.FTCircuit circ, GalriVia.FTConnector con)
        {
            if (con == null) return;
            if ((con.component.ClassType == GalriVia.FTObject.ObjectType._e165_)
                ||
                con.ConnectionType == GalriVia.FTObject.SymbolType.Grafcet)
                return;
            // Single instance: Connector connections dlg
            foreach (Form form in minorForms)
            {
                if (form is ConnectorPropertiesDialog)
                {
                    if (((ConnectorPropertiesDialog)form)._f23e_ == con.ID)
                    {
                        form.Activate();
                        return;
                    }
                }
            }
            // Unlike the GRAFCET dialogs, this one is not added to minorForms, so the single-instance
            // search above will not find it.
            ConnectorPropertiesDialog dlg = new ConnectorPropertiesDialog(circ, con.ID, this);
            dlg.SetupDialog();
            if (GalriVia.SharedResources.ModelessDialogs)
            {
                dlg.Show();
            }
            else
            {
                dlg.ShowDialog();
            }            
        }

        /// <summary>
        /// Has no body, so calls to it have no effect.
        /// </summary>
        public void OpenCompDetailsDlg(GalriVia.FTCircuit circ, GalriVia.FTComponent c)
        {
        }

        /// <summary>
        /// Has no body, so calls to it have no effect.
        /// </summary>
        public void OpenCableRouteDlg(GalriVia.FTComponent comp)
        {
        }

        /// <summary>
        /// Opens the component dialog on the default tab _e5b_, with no insert target and no
        /// calling dialog.
        /// </summary>
        public void OpenCompPropsDlg(GalriVia.FTCircuit circ,
            GalriVia.FTComponent c)
        {
            OpenCompPropsDlg(circ, c,
                ObjectPropertiesDialog.DialogTab._e5b_);
        }
        /// <summary>
        /// Same as the default-tab overload, but passes caller_dlg through to the dialog, which
        /// ObjectPropertiesDialog receives.
        /// </summary>
        public void OpenCompPropsDlg(GalriVia.FTCircuit circ,
            GalriVia.FTComponent c, Form caller_dlg)
        {
            OpenCompPropsDlg(circ, c,
                ObjectPropertiesDialog.DialogTab._e5b_,
                null,
                null,
                caller_dlg);
        }

        /// <summary>
        /// Picks exactly one dialog for component c. The order is: early exits, a catalog-data
        /// refresh, connector and GRAFCET kinds, group members and special class types, tables, an
        /// already open dialog with the same ID, per-type dialogs, and finally the attribute-text
        /// dialog. Each branch returns once its dialog is handled, so later checks never run for
        /// it. A null c opens nothing, and every exception is swallowed.
        /// </summary>
        public void OpenCompPropsDlg(GalriVia.FTCircuit circ,
            GalriVia.FTComponent c,
            ObjectPropertiesDialog.DialogTab activated_tab, GalriVia.FTCircuit insert_circ = null, GalriVia.FTComponent insert_comp = null,
            Form caller_dlg = null)
        {
            try
            {
                GalriVia.SharedResources.DebugLog("OpenCompPropsDlg", false);

                if (c != null)
                {
                    // Components with _f35d3_ set, or drawn with the Static style flag, open no
                    // dialog at all.
                    if (c._f35d3_)
                    {
                        return;
                    }
                    if ((c.GraphProps.styleFlags & GalriVia.FTComponent.ComponentGraphics.StyleFlags.Static) != 0)
                    {
                        return;
                    }
                    // When is_move_packed is set, c is replaced by the result of _f399d_(), and every
                    // later check uses that component.
                    if (c.is_move_packed)
                    {
                        c = c._f399d_();
                    }
                    try
                    {
                        // For a _f35fc_ component with a positive _f9de_, catalog data is first
                        // copied from the component that _f9de_ identifies. The lookup is
                        // project-wide when _f1456_ finds a project, and limited to circ
                        // otherwise. A failure here is caught locally, so the dialog still opens
                        // with the old data.
                        if (c._f35fc_)
                        {
                            if (c._f9de_ > 0)
                            {
                                FTProject prj = _f1456_(circ);
                                FTCircuit input_circ;
                                FTComponent input_comp = prj == null ?
                                    circ.FindComponent(c._f9de_) :
                                    prj.FindComponent(c._f9de_, out input_circ);
                                if (input_comp != null)
                                {
                                    c.CopyCatalogDataFrom(input_comp, false);
                                }
                            }
                        }
                    }
                    catch { }
                    // A component with _f3965_ and a virtual connector shows the connector dialog
                    // instead of a component dialog.
                    if (c._f3965_ && c.GetVirtualConnector() != null)
                    {
                        OpenConnectorConnectionsDlg(circ, c.GetVirtualConnector());
                        return;
                    }
                    else if (c._f35d0_)
                    {
                        // Without the Grafcet feature, a GRAFCET component still returns here, so
                        // no dialog of any kind opens for it. The same holds for the three GRAFCET
                        // branches below.
                        if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Grafcet))
                        {
                            OpenGrafcetGlossaryDlg(circ, c);
                        }
                        return;
                    }
                    else if (c.is_grafcet_action)
                    {
                        if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Grafcet))
                        {
                            OpenGrafcetActionCommentDlg(circ, c);
                        }
                        return;
                    }
                    else if (c._f35d2_)
                    {
                        if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Grafcet))
                        {
                            OpenGrafcetCodeDlg(circ, c);
                        }
                        return;
                    }
                    else if (c._f35d4_)
                    {
                        if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Grafcet))
                        {
                            OpenGrafcetActionDlg(circ, c);
                        }
                        return;
                    }

                    // For a _f3993_ group, the first member of class _e16d_ gets the _f1fd7_
                    // dialog in place of the group itself. If no member matches, the group goes on
                    // to the checks below.
                    if (c._f3993_ && c.group_members != null)
                    {
                        foreach (GalriVia.FTComponent h in c.group_members)
                        {
                            if (h.ClassType == GalriVia.FTObject.ObjectType._e16d_)
                            {
                                _f1fd7_(circ, h);
                                return;
                            }
                        }
                    }
                    if (c.ClassType == GalriVia.FTObject.ObjectType._e16d_)
                    {
                        _f1fd7_(circ, c);
                        return;
                    }
                    else if (c.ClassType == GalriVia.FTObject.ObjectType._ec8_)
                    {
                        _f10f0_(circ, c);
                        return;
                    }
                    else if (c.ClassType == GalriVia.FTObject.ObjectType.Table)
                    {
                        // Table components are routed by the first matching text_box flag. _f3695_
                        // and _f3696_ both go to _f1fcf_. A table with none of these flags set
                        // opens nothing.
                        if (c.GraphProps.text_box.IsTerminalAssignmentDiagram)
                        {
                            _f1fcc_(circ, c);
                        }
                        else
                        if (c.GraphProps.text_box._f3693_)
                        {
                            _f1fcd_(circ, c, activated_tab);
                        }
                        else if (c.GraphProps.text_box._f3694_)
                        {
                            _f1fce_(circ, c, activated_tab);
                        }
                        else
                        if (c.GraphProps.text_box._f3695_)
                        {
                            _f1fcf_(circ, c, activated_tab);    // Kabelverzeichnis
                        }
                        else
                        if (c.GraphProps.text_box._f3696_)
                        {
                            _f1fcf_(circ, c, activated_tab);      // KomponentenVerzeichnis
                        }
                        else
                        if (c.GraphProps.text_box._f35ce_)
                        {
                            _f1fd0_(circ, c);        // Datei-Revisions-Tabelle
                        }
                        else
                        if (c.GraphProps.text_box.IsFlexList)
                        {
                            OpenFlexList(circ, c);       // Zeichenvorschrift-Tabelle
                        }
                        else
                        if (c.GraphProps.text_box._f3692_)
                        {
                            OpenTableDialog(circ, c);       // Schema- Tabelle
                        }
                        // Every table returns here, so tables never reach the generic component
                        // dialogs below.
                        return;
                    }

                    // Single instance: Component dialogs
                    foreach (Form form in minorForms)
                    {
                        // A form counts as open for c only when it is one of the listed dialog
                        // types and its _f23e_ equals c.ID. Every other form is skipped with
                        // continue, and the first match is activated.
                        if (form is ObjectPropertiesDialog)
                        {
                            if (((ObjectPropertiesDialog)form)._f23e_ != c.ID)
                            {
                                continue;
                            }
                        }
                        else if (form is ElectricalTerminalDialog)
                        {
                            if (((ElectricalTerminalDialog)form)._f23e_ != c.ID)
                            {
                                continue;
                            }
                        }
                        else if (form is CableSymbolDialog)
                        {
                            if (((CableSymbolDialog)form)._f23e_ != c.ID)
                            {
                                continue;
                            }
                        }
                        else if (form is DisplayAttributeTextDialog)
                        {
                            if (((DisplayAttributeTextDialog)form)._f23e_ != c.ID)
                            {
                                continue;
                            }
                        }
                        else if (form is CompCtrls._c1f_)
                        {
                            if (((CompCtrls._c1f_)form)._f23e_ != c.ID)
                            {
                                continue;
                            }
                        }
                        else if (form is CompCtrls._c25_)
                        {
                            if (((CompCtrls._c25_)form)._f23e_ != c.ID)
                            {
                                continue;
                            }
                        }
                        else if (form is EDrawPotential)
                        {
                            if (((EDrawPotential)form)._f23e_ != c.ID)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                        form.Activate();
                        return;
                    }
                    // Read before the dispatch. Only the product-database branch uses it, to look
                    // up the product record.
                    string mo_name = c._f34d1_.MoName;
                    {
                        bool pseudo_cab_comp = false;
                        // A component with both IsLinkedText and _f35fc_ set skips the per-type dialogs
                        // below and falls through to DisplayAttributeTextDialog.
                        if (c.IsLinkedText && c._f35fc_)
                        {
                            pseudo_cab_comp = true;
                        }
                        if (!pseudo_cab_comp)
                        {
                            // Per-type dialogs open only when attached_object is null or the object is a
                            // cross reference. Every other case ends in DisplayAttributeTextDialog.
                            if (c.attached_object == null || c.is_cross_reference_object)
                            {
                                // A project-wide cross reference of class _e166_ or Text opens
                                // _c1f_. Of the dialogs opened in this method, only _c1f_ and
                                // _c25_ are added to minorForms.
                                if (c.ClassType == GalriVia.FTObject.ObjectType._e166_
                                    && c.is_cross_reference_object /* Project-wide cross reference */)
                                {
                                    CompCtrls._c1f_ dlg = new CompCtrls._c1f_(circ, _f1456_(circ),
                                        c.ID, this, InvalidateAllViews, _f2db_, _f2dc_, RemoveMinorForm);
                                    minorForms.Add(dlg);
                                    dlg.SetupDialog();
                                    if (GalriVia.SharedResources.ModelessDialogs)
                                    {
                                        dlg.Show();
                                    }
                                    else
                                    {
                                        dlg.ShowDialog();
                                    }
                                }
                                else if (c.ClassType == FTObject.ObjectType.Text && c.is_cross_reference_object /* Project-wide cross reference */)
                                {
                                    CompCtrls._c1f_ dlg = new CompCtrls._c1f_(circ, _f1456_(circ),
                                        c.ID, this, InvalidateAllViews, _f2db_, _f2dc_, RemoveMinorForm);
                                    minorForms.Add(dlg);
                                    dlg.SetupDialog();
                                    if (GalriVia.SharedResources.ModelessDialogs)
                                    {
                                        dlg.Show();
                                    }
                                    else
                                    {
                                        dlg.ShowDialog();
                                    }
                                }
                                else if (c.ClassType == GalriVia.FTObject.ObjectType._e16c_)
                                {
                                    // The ~DimensionUnit attribute value is passed in so the
                                    // dialog can start with the component's unit.
                                    CompCtrls._c25_ dlg = new CompCtrls._c25_(circ, _f1456_(circ),
                                        c.ID, this, c.GetAttributeValue("~DimensionUnit"), InvalidateAllViews, RemoveMinorForm);
                                    minorForms.Add(dlg);
                                    dlg.SetupDialog();
                                    if (GalriVia.SharedResources.ModelessDialogs)
                                    {
                                        dlg.Show();
                                    }
                                    else
                                    {
                                        dlg.ShowDialog();
                                    }
                                }
                                else if (c.ClassType == GalriVia.FTObject.ObjectType._e165_)
                                {
                                    // Connector doesn't need props ID
                                    ElectricalTerminalDialog dlg = new ElectricalTerminalDialog(circ, c.ID, this);
                                    dlg.SetupDialog();
                                    if (GalriVia.SharedResources.ModelessDialogs)
                                    {
                                        dlg.Show();
                                    }
                                    else
                                    {
                                        dlg.ShowDialog();
                                    }
                                }
                                else if (c.ClassType == GalriVia.FTObject.ObjectType.Cable)
                                {
                                    // Cable doesn't need props ID
                                    CableSymbolDialog dlg = new CableSymbolDialog(_f1456_(circ), circ,
                                        c.ID, this, activated_tab);
                                    dlg.SetupDialog();
                                    if (GalriVia.SharedResources.ModelessDialogs)
                                    {
                                        dlg.Show();
                                    }
                                    else
                                    {
                                        dlg.ShowDialog();
                                    }
                                }
                                else if (c.ClassType == GalriVia.FTObject.ObjectType._e164_ && c._f35c2_)
                                {
                                    EDrawPotential dlg = new EDrawPotential(circ, c.ID, this);
                                    dlg.SetupDialog();
                                    if (GalriVia.SharedResources.ModelessDialogs)
                                    {
                                        dlg.Show();
                                    }
                                    else
                                    {
                                        dlg.ShowDialog();
                                    }
                                }
                                else if (c.ClassType == GalriVia.FTObject.ObjectType._e16e_)
                                {
                                    StateDiagramDialog dlg = new StateDiagramDialog(circ, c.ID, this);
                                    dlg.SetupDialog();
                                    if (GalriVia.SharedResources.ModelessDialogs)
                                    {
                                        dlg.Show();
                                    }
                                    else
                                    {
                                        dlg.ShowDialog();
                                    }
                                }
                                else
                                {
                                    GalriVia.SharedResources.DebugLog("ManageProductDataBase", false);

                                    // A null MoName gives no product record, and the dialog then
                                    // opens without one.
                                    var prod_rec = mo_name == null ? null :
                                        circ._f132f_._f3e2e_(mo_name);

                                    ManageDataBase.ManageProductDataBase mng_db = null;

                                    GalriVia.SharedResources.LanguageTable search_url_data =
                                        GalriVia.SharedResources.GetTranslationTable(c, circ, _f1456_(circ));
                                    // The search URL is the lang_file of the component's
                                    // translation table, or null when there is no table.
                                    string search_url = search_url_data == null ? null : search_url_data.lang_file;
                                    mng_db = new ManageDataBase.ManageProductDataBase
                                    (_f132f_, _f1ab3_, this.GetInitialDirectory, this.SetInitialDirectory, libraryWindow.AddLibraryTab,
                                        libraryWindow.FindLibraryByFileName, libraryWindow._f1351_,
                                        _f1a5f_, true, _f11f2_, search_url, AppName,
                                        this._f1a2e_, circ, this._f1aa9_._f2320_, this.libraryWindow.StandardSymbolTree,
                                        this._f1aa9_._f147e_, this._f1aa9_._f233b_, this._f1aa9_._f233a_,
                                        this._f1aa9_._f2338_, this._f1aa9_._f2339_);
                                    // _f3454_ and the attribute pass below run before
                                    // ObjectPropertiesDialog is built, so the dialog sees
                                    // up-to-date user attribute values.
                                    GalriVia.SharedResources._f3454_();
                                    // The ProcessUserAttributes pass runs over every circuit of the current
                                    // project, or only over circ when _f1a5f_ is null. If
                                    // LocalAttributeTextBuffer is off, the circuits of all other
                                    // open projects get the same pass.
                                    if (this._f1a5f_ != null) /* Multi-project */
                                    {
                                        foreach (GalriVia.FTCircuit circuit in this._f1a5f_.GetAllCircuits())
                                        {
                                            circuit.ProcessUserAttributes();
                                        }
                                    }
                                    else /* Single project */
                                    {
                                        circ.ProcessUserAttributes();
                                    }
                                    if (!GalriVia.Options.FTOptions.LocalAttributeTextBuffer.Value)
                                    {
                                        if (this.Projects.Count > 0)
                                        {
                                            foreach (GalriVia.FTProject prj in this.Projects)
                                            {
                                                if (prj != this._f1a5f_)
                                                {
                                                    foreach (GalriVia.FTCircuit circuit in prj.GetAllCircuits())
                                                    {
                                                        circuit.ProcessUserAttributes();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    GalriVia.SharedResources.DebugLog("SetupDialog start", false);
                                    ObjectPropertiesDialog dlg = new ObjectPropertiesDialog(circ, c.ID,
                                        prod_rec, this._f132f_,
                                        this, this.libraryWindow,
                                        this._f11f2_, activated_tab,
                                        mng_db, insert_circ, insert_comp == null ? 0 : insert_comp.ID,
                                        caller_dlg);
                                    // If SetupDialog(true) returns false, the dialog is never
                                    // shown and the method ends.
                                    if (!dlg.SetupDialog(true))
                                    {
                                        return;
                                    }
                                    GalriVia.SharedResources.DebugLog("ShowDialog", false);
                                    if (GalriVia.SharedResources.ModelessDialogs)
                                    {
                                        dlg.Show();
                                    }
                                    else
                                    {
                                        dlg.ShowDialog();
                                    }
                                }
                                // Every per-type branch ends here, so DisplayAttributeTextDialog
                                // opens only for pseudo cable components, or when attached_object
                                // is set on a non-cross-reference component.
                                return;
                            }
                        }
                        // This is the fallback for linked attribute text. It is built with the
                        // project from _f1456_ and is not added to minorForms.
                        DisplayAttributeTextDialog dlg2 = new DisplayAttributeTextDialog(circ, _f1456_(circ), c.ID, this);
                        dlg2.SetupDialog();
                        if (GalriVia.SharedResources.ModelessDialogs)
                        {
                            dlg2.Show();
                        }
                        else
                        {
                            dlg2.ShowDialog();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the line properties on the default tab _e5b_, as OpenCompPropsDlg does for
        /// components.
        /// </summary>
        public void OpenLinePropsDlg(GalriVia.FTCircuit circ, GalriVia.FTLine l)
        {
            OpenLineProperties(circ, l, LinePropertiesDialog.DialogTab._e5b_);
        }
    }
}
