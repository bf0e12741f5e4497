/*
 * Manages the .lck files that mark drawing files as in use, and handles a group of main-window
 * menu and toolbar events. A lock file sits beside its drawing with the same name and a .lck
 * extension. LockFile writes lock files and records each path it wrote in AllLockFiles, and it
 * remembers permission failures in AccessExceptions so that path is not tried again.
 * ConfirmFileNotLocked reads an existing lock to warn the user, the unlock methods release a lock
 * only when no other project or window still uses the file, and UnlockAllFiles releases everything
 * recorded in AllLockFiles. All five lock methods return at once unless _f1aa9_._f25a5_ is set.
 * The remaining handlers drive the circuit numbering dialog, the template manager, the drawing
 * layer combo box and the drawing tools of the active viewer _f1aca_.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography.X509Certificates;

using ValdeVan.FluidTools.PCComm.Options;
using ValdeVan.FluidTools.PCComm.Protocols;
using ValdeVan.FluidTools.PCComm.Controls;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Sensors.Controls;
using ValdeVan.FluidTools.Sensors.ArtNetServer;
using ValdeVan.FluidTools.Config.Controls;
using ValdeVan.FluidTools.Config.Controls.Templates;
using ValdeVan.FluidTools.ArtNetServerLegacy.ArtNetServerWithProfiles;
using ValdeVan.FluidTools.ArtNetServerLegacy.Legacy;
using ValdeVan.FluidTools.Pneumatics.Controls.ActuatorGrid;
using ValdeVan.FluidTools.DrawingFrame.Controls;
using ValdeVan.FluidTools.DrawingFrame.Models.Primitives;
using ValdeVan.FluidTools.CylinderConfiguration;
using ValdeVan.FluidTools.FlexList.Adapter;
using ValdeVan.FluidTools.FlexList.Controls;
using ValdeVan.FluidTools.Sensors.Controls.CylinderAndValveConnection;
using CefSharp;
using GalriVia;
using GalriVia.Options;
using static GalriVia.XMLInOut;
using PixelLab.Common;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraTab;
using DevExpress.XtraLayout;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using Ribbon = DevExpress.XtraBars.Ribbon;
using ValdeVan.FluidDraw.TeamSupport;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using ValdeVan.FluidTools.PCComm.Devices.Flow.Sontay;
using ValdeVan.FluidTools.PCComm.CommunicationModes.Base;
using System.Security;
using System.Reflection.Emit;
using FluidDrawP7;
using ValdeVan.FluidDraw.TeamSupport.Controls;
using System.Drawing.Imaging;
using ValdeVan.FluidTools.Utils;
using PixelLab.Common.InvokeExtenders;
using OPC_UA_ServerSearchControl;
using Microsoft.Identity.Client;
using System.Runtime.Caching;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using IO = System.IO;
using System.CodeDom.Compiler;
using ValdeVan.FluidTools.ArtNetServerLegacy.ArtNetServerWithProfiles.Dialogs;
using ValdeVan.FluidTools.ArtNetServerLegacy.Legacy.Dialogs;
using System.Security.Policy;
using Softing.Opc.Ae;
using Packaging;
using GalriVia.OktaML;
using TBN48;
using Options = GalriVia.Options;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
       #region FluidTools functions: File locking
        /// <summary>
        /// Returns true when locking is switched off, the file is null, no lock file remains, the
        /// check runs off the UI thread, the user answers Yes, or any exception occurs. It returns
        /// false only after the user has been shown a lock dialog and either the dialog was the
        /// OK-only unlock notice or the answer was not Yes.
        /// </summary>
        public bool ConfirmFileNotLocked(string file, bool unlock_msg = false) //Returns true, if there is no lock or the user wants to continue anyway
        {
            // Translation key for the Yes/No question; the unlock variant below is shown with an
            // OK button only.
            string message = "~MessageFileCurrentlyInUseContinueAnyway";
            if (unlock_msg)
            {
                message = "~MessageFileCurrentlyInUseAskForUnlock";
            }
            if (!_f1aa9_._f25a5_)
            {
                return true;
            }
            try
            {
                if (file == null)
                {
                    return true;
                }
                // The lock path is the drawing path with its extension swapped, e.g.
                // "C:\plans\pump.ct" becomes "C:\plans\pump.lck".
                string lock_file = Path.ChangeExtension(file, ".lck");
                // ReleaseFileLock runs before the existence check, so only a lock file that is
                // still present afterwards leads to a dialog.
                ReleaseFileLock(lock_file);
                if (File.Exists(lock_file))
                {
                    // The raw lock-file text is the fallback message when it cannot be parsed into
                    // the formatted text below.
                    string msg = File.ReadAllText(lock_file);
                    // Dialogs are shown only on the UI thread; from another thread the method
                    // falls through to return true without asking.
                    if (!this.InvokeRequired)
                    {
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(msg);
                            // Only a lock document whose root element is FluidTools and which
                            // holds a lock-file element is turned into the translated message.
                            if (doc.DocumentElement.Name == "FluidTools")
                            {
                                XmlNodeList nl = doc.GetElementsByTagName("lock-file");
                                if (nl != null && nl.Count > 0)
                                {
                                    // Missing user or machine attributes give null, and Replace
                                    // with null removes the #UserName# or #MachineName#
                                    // placeholder.
                                    string userName = nl[0].Attributes["user"]?.Value;
                                    string machineName = nl[0].Attributes["machine"]?.Value;
                                    msg = SharedResources.TransProg(message).Replace("#UserName#", userName).Replace("#MachineName#", machineName);
                                    // The translated text marks line breaks with '|', which become
                                    // real newlines here.
                                    msg = msg.Replace("|", Environment.NewLine);
                                }
                            }
                        }
                        catch { }
                        if (unlock_msg)
                        {
                            // With unlock_msg the user only gets a notice, and the answer is
                            // always false.
                            this._fd00_(this, msg, file, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); return false;
                        }
                        else
                        {
                            // Button2, which is No, is the default, so pressing Enter keeps the
                            // call returning false.
                            if (this._fd00_(this, msg, file, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes) { return false; }
                        }
                    }
                }
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Returns true only when a lock file was written here. An existing lock is kept unless
        /// force is set, and paths in AccessExceptions are never retried.
        /// </summary>
        public bool LockFile(string file, bool force) //Returns true, if the file was locked
        {
            if (!_f1aa9_._f25a5_)
            {
                return false;
            }
            try
            {
                if (file == null)
                {
                    return false;
                }
                string lock_file = Path.ChangeExtension(file, ".lck");
                // Keys in AccessExceptions and AllLockFiles are lower-cased lock paths, so case
                // differences in the path still match.
                if (AccessExceptions.ContainsKey(lock_file.ToLower())) { return false; } //No permission to write lock files to here
                // Without force, an existing lock file (possibly another user's) makes this return
                // false.
                if (force || !File.Exists(lock_file))
                {
                    if (File.Exists(lock_file)) 
                    {
                        try
                        {
                            File.SetAttributes(lock_file, FileAttributes.Normal);
                        }
                        catch { }
                    } //Remove hidden attribute, so that we can overwrite it (otherwise, an exception will be thrown)
                    try
                    {
                        // The file content is the prepared lock text in _f2157_, which
                        // ConfirmFileNotLocked later reads back.
                        File.WriteAllText(lock_file, _f2157_);
                        // Recording the path lets UnlockAllFiles release this lock later.
                        AllLockFiles[lock_file.ToLower()] = true;
                    }
                    catch (UnauthorizedAccessException ex3) 
                    { 
                        AccessExceptions.Add(lock_file.ToLower(), ex3.Message); //Add to "black list" preventing further retries
                        return false; 
                    }
                    catch (SecurityException ex4)
                    {
                        AccessExceptions.Add(lock_file.ToLower(), ex4.Message); //Add to "black list" preventing further retries
                        return false;
                    }
                    // The lock still counts as written if hiding it fails.
                    try
                    {
                        File.SetAttributes(lock_file, FileAttributes.Hidden);
                    } //Set hidden attribute
                    catch { }
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Returns false while any project reports the file through _f2e71_, or when two or more
        /// windows are found for it; otherwise it releases the lock and returns true.
        /// </summary>
        public bool UnlockFileIfUnused(string file_name) //Returns true, if the file was unlocked (there is no other internal use)
        {
            if (!_f1aa9_._f25a5_)
            {
                return false;
            }
            try
            {
                // Projects without a circuit tree are skipped rather than treated as users of the
                // file.
                foreach (FTProject project in this.Projects)
                {
                    if (project != null && project.circuit_tree != null && project._f2e71_(file_name))
                    {
                        return false;
                    }
                }
                DrawingView[] viewers = FindWindowsByFileName(file_name);
                // A count of zero or one still releases, so a single remaining window for the file
                // does not keep the lock.
                if (viewers == null || viewers.Length < 2)
                {
                    ReleaseFileLock(file_name);
                    return true;
                }
                return false;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Releases the lock of each circuit file in the project unless another open project also
        /// reports that file through _f2e71_. A set _f1e63_ flag on the project skips the whole
        /// release.
        /// </summary>
        private void UnlockProjectFiles(GalriVia.FTProject Project)
        {
            if (!_f1aa9_._f25a5_)
            {
                return;
            }
            try
            {
                if (Project != null && Project.circuit_tree != null && !Project._f1e63_)
                {
                    foreach (GalriVia.FTCircuit circuit in Project.circuit_tree)
                    {
                        bool unlock = true;
                        foreach (FTProject otherProject in this.Projects)
                        {
                            // Comparison is by reference, so the project being closed never blocks
                            // its own files.
                            if (Project != otherProject)
                            {
                                if (otherProject.circuit_tree != null)
                                {
                                    if (otherProject._f2e71_(circuit.file_name))
                                    {
                                        unlock = false; break;
                                    }
                                }
                            }
                        }
                        if (unlock == true)
                        {
                            ReleaseFileLock(circuit.file_name);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Releases every lock this instance recorded in AllLockFiles.
        /// </summary>
        public void UnlockAllFiles() //Emergency in case of non controlled crashes => remove all lock files belonging to this instance
        {
            if (!_f1aa9_._f25a5_)
            {
                return;
            }
            try
            {
                if (AllLockFiles.Count > 0)
                {
                    // The keys are copied first, so the loop keeps working even if ReleaseFileLock
                    // removes entries from the dictionary while it runs.
                    string[] files = new string[AllLockFiles.Count];
                    AllLockFiles.Keys.CopyTo(files, 0);
                    foreach (string file in files)
                    {
                        ReleaseFileLock(file);
                    }
                }
            }
            catch { }
        }
       #endregion

       #region FluidTools: MainFrame Events
        /// <summary>
        /// Opens the numbering dialog for the whole circuit tree of project _f1a5f_, with changes
        /// disabled.
        /// </summary>
        private void OnCircuitNumberingClick(object sender, System.EventArgs e)
        {
            try
            {
                if (this._f1a5f_ != null && this._f1a5f_.circuit_tree != null)
                {
                    this.EditCircuitNumbering(this._f1a5f_, this._f1a5f_.circuit_tree, null, false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the page numbering dialog seeded from one circuit's sheet number and, on OK,
        /// passes the dialog's prefix, postfix, start number, digits and folder-only choice to
        /// RenumberCircuits.
        /// </summary>
        public void EditCircuitNumbering(GalriVia.FTProject prj, GalriVia.FTTreeNode node, GalriVia.FTCircuit circ, bool allowChanges)
        {
            if (prj != null)
            {
                // When IsEditAllowed refuses the project, no dialog is shown.
                if (!IsEditAllowed(prj, null, true))
                {
                    return;
                }
                try
                {
                    // When no circuit is given, the first circuit in the node with both _f2daf_
                    // and _f2db1_ false is used; if none qualifies, no dialog opens.
                    if (circ == null && node != null)
                    {
                        foreach (GalriVia.FTCircuit c in node) { if (!c._f2daf_ && !c._f2db1_) { circ = c; break; } }
                    } //Take first visible circuit
                    if (circ != null)
                    {
                        int dec; string pre; string post; int file;
                        // SplitSheetNumber fills the four values from the circuit's current sheet
                        // number; if it cannot, the dialog starts from 1, empty prefix and
                        // postfix, and 0.
                        if (!circ.SplitSheetNumber(prj, out dec, out pre, out post, out file))
                        {
                            dec = 1; pre = ""; post = ""; file = 0;
                        }
                        // Called from OnCircuitNumberingClick, node is the circuit tree itself, so
                        // this also forces allowChanges to false there.
                        if (prj.circuit_tree != null && (prj.circuit_tree.Circuits.Contains(circ) || node == prj.circuit_tree)) { allowChanges = false; } //Do not allow changes for the main circuit
                        PageNumberingDialog dialog = new PageNumberingDialog(pre, post, dec, file, allowChanges);
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                             RenumberCircuits(prj, circ, dialog.Prefix, dialog.Postfix, dialog.StartNumber, dialog.Digits, dialog.OnlyPagesOfFolder);
                        }
                    }
                }
                catch { }
            }
        }
       #endregion

        /// <summary>
        /// Keeps reopening the template manager until the user leaves it. It returns true only when
        /// a frame template with '|', a frame template that is not editable, or a project template
        /// was opened; any other exit, including a caught exception, returns false.
        /// </summary>
        private bool ManageTemplates()
        {
            try
            {
                // Without an active viewer circuit, circuit stays null and the ID stays 0.
                long iD = 0L;
                GalriVia.FTCircuit circuit = null;
                if (_f1aca_ != null && _f1aca_._fdac_ != null)
                {
                    circuit = _f1aca_._fdac_;
                    iD = circuit.ID;
                }
                // Carries a newly created frame file into the next chooser pass; it is cleared
                // right after being passed so the pass after that starts without it.
                string file = null;
                while (true)
                {
                    var templateChooser = GlobalTemplateOptionsHandling._f1864_(this, _f229d_, _f1a5f_, circuit, iD, AppName, _f1a2e_, null, file);
                    file = null;
                    if (templateChooser.DialogResult == DialogResult.OK && templateChooser.UserSelection == TemplateManagementDialog.SelectionResult.Edit)
                    {
                        // The user frame, list and project template lists are refreshed before any
                        // edit, so the chooser and editors see current entries.
                        UpdateUserFrameTemplates(); UpdateUserListTemplates(); UpdateUserProjectTemplates();
                        if (templateChooser.TemplateOptionIdent == Options.SystemOptionsBase.ListTemplates.Ident)
                        {
                            FlexListDefinition listDefinition = new FlexListDefinition();
                            if (listDefinition.Load(templateChooser.FileName))
                            {
                                // int.MinValue for both coordinates is the anchor handed to the
                                // list definition editor.
                                var anchor = new Point(int.MinValue, int.MinValue);
                                var flexListObject = new FlexListAdapterFactory().CreateProjectAdapter(_f1a5f_, circuit, _f229d_);
                                using (FlexListDefinitionEditingDialog flexList = new FlexListDefinitionEditingDialog(anchor, listDefinition, flexListObject))
                                {
                                    flexList.CurrentCircuitID = iD;
                                    if (flexList.ShowDialog(this) == DialogResult.OK)
                                    {
                                        // The edited definition is saved only on OK, back to the
                                        // file it was loaded from.
                                        GlobalTemplateOptionsHandling.SaveListDefinition(flexList.ListDefinition, templateChooser.FileName); ;
                                    }
                                }
                            }
                            else
                            {
                                _fd00_(SharedResources.TransProg("~MessageFailedToLoadFile"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        if (templateChooser.TemplateOptionIdent == Options.SystemOptionsBase.DrawingFrames.Ident)
                        {
                            // A name containing '|' is handed to _f1de2_ only when it splits into
                            // exactly two parts, e.g. "a|b"; other such names reopen the chooser.
                            if (templateChooser.FileName.Contains("|"))
                            {
                                if (templateChooser.FileName.Split('|').Length != 2) { continue; }
                                _f1de2_(templateChooser.FileName);
                                return true;
                            }
                            else
                            {
                                // Editable frames open in the frame editor and then return to the
                                // chooser; the others are opened as a document, which ends the
                                // loop.
                                if (DrawingFrameEditor.IsEditable(templateChooser.FileName))
                                {
                                    DrawingFrameEditor sketchEditor = _c121_._f2824_(_f1aa9_, templateChooser.FileName, false);
                                    sketchEditor.LoadDrawingFrame(templateChooser.FileName, true);
                                    sketchEditor.ShowDialog(this);
                                    continue;
                                }
                                else
                                {
                                    bool disabled; OpenDocument(templateChooser.FileName, out disabled); return true;
                                }
                            }
                        }
                        // A project template opens as a project file and ends the loop; other
                        // template kinds loop back to the chooser.
                        if (templateChooser.TemplateOptionIdent == Options.SystemOptionsBase.ProjectTemplates.Ident) { OpenProjectFile(templateChooser.FileName, true, true); return true; }
                        continue;
                    }
                    if (templateChooser.DialogResult == DialogResult.OK && templateChooser.UserSelection == TemplateManagementDialog.SelectionResult.CreateNew)
                    {
                        // The editor is created with true for a new frame; on OK the new file is
                        // added to the recently added frames and preselected in the next chooser
                        // pass.
                        var sketchEditor = _c121_._f2824_(_f1aa9_, templateChooser.FileName, true);
                        if (sketchEditor.ShowDialog(this) == DialogResult.OK)
                        {
                            Options.SystemOptionsBase.DrawingFrames.Value.AddNewRecentlyAddedItem(sketchEditor.FileName, null);
                            file = sketchEditor.FileName;
                        }
                        continue;
                    }
                    // Cancel or any other selection leaves the loop.
                    break;
                }
            }
            catch { }
            finally
            {
                // Runs on every exit, including the returns from inside the loop and caught
                // exceptions.
                _f1aeb_();
            }
            return false;
        }

        private void OnManageTemplatesClick(object sender, EventArgs e)
        {
            this.ManageTemplates();
        }

        /// <summary>
        /// Without an active viewer circuit, the layer combo is disabled instead of applied.
        /// </summary>
        private void OnLayerComboSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_f1aca_ != null && _f1aca_._fdac_ != null)
                {
                    int selectedIndex = this.toolStripComboBoxLayer.SelectedIndex;
                    this.ApplyDrawingLayer(selectedIndex);
                }
                else
                {
                    toolStripComboBoxLayer.Enabled = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// For a layer above 0, either moves the selected objects to that layer or makes it the
        /// current layer. For 0 or below, it sets _f2e4b_ when nothing is selected. In all cases
        /// the current layer is clamped afterwards.
        /// </summary>
        private void ApplyDrawingLayer(int layer)
        {
            try
            {
                if (_f1aca_ != null)
                {
                    if (layer > 0)
                    {
                        // _f2f44_ here and _f2f46_ after the question bracket the layer work on
                        // the circuit.
                        _f1aca_._fdac_._f2f44_();
                        FTCircuit.ComponentList<FTComponent> selectedComponents;
                        List<FTLine> lines;
                        // Fills the selected components and lines and returns a value compared
                        // with the chosen layer.
                        int decimals = this.GetSelectionLayer(out selectedComponents, out lines);
                        // The question is asked only when something is selected and the value
                        // returned by GetSelectionLayer differs from the chosen layer.
                        if ((selectedComponents.Count + lines.Count > 0) && decimals != layer)
                        {
                            // Example: choosing layer 3 while the selection returns 2 asks; Yes
                            // moves the objects to 3, and No sets the value to -1 so layer 3
                            // becomes the current layer below.
                            DialogResult result = this._fd00_(SharedResources.TransProg("~QuestionAssignPropertiesToSelectedObjects"), AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                            if (result == DialogResult.Yes)
                            {
                                // The objects are changed between _f2fb2_ and _f2e58_, then
                                // _f3009_ is called with the edit-properties key before the
                                // circuit is flagged as changed.
                                _f1aca_._fdac_._f2fb2_();
                                foreach (FTComponent component in selectedComponents)
                                {
                                    component.GraphProps.layer = layer;
                                }
                                foreach (FTLine line in lines)
                                {
                                    line.GraphProps.layer = layer;
                                }
                                _f1aca_._fdac_._f2e58_();
                                _f1aca_._fdac_._f3009_("~ActionEditProperties", true, false, -1L, false, false);
                                _f1aca_._fdac_.SetChangedFlag();
                                _f1aeb_();
                            }
                            else if (result == DialogResult.No)
                            {
                                decimals = -1;
                            }
                        }
                        _f1aca_._fdac_._f2f46_();
                        // The default layer changes only when the value is negative, either after
                        // No or when GetSelectionLayer itself returned a negative value; Yes, and Cancel
                        // with a non-negative value, leave the layer settings as they were.
                        if (decimals < 0)
                        {
                            _f1aca_._fdac_.DrawingLayers.currentLayer = layer;
                            _f1aca_._fdac_.DrawingLayers._f2e4b_ = false;
                        }
                    }
                    else if (_f1aca_._fdac_.GetSelectedTopLevelComponents(1).Count < 1)
                    {
                        _f1aca_._fdac_.DrawingLayers._f2e4b_ = true;
                    }
                    // A current layer above 255 is reset to 1, e.g. 300 becomes 1; values up to
                    // 255 are kept.
                    if (_f1aca_._fdac_.DrawingLayers.currentLayer > 255)
                    {
                        _f1aca_._fdac_.DrawingLayers.currentLayer = 1;
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Brings the viewer matching file name, circuit ID and viewer ID to the front, taking on
        /// the maximized state of the active viewer _f1aca_ when that viewer is maximized.
        /// </summary>
        private void BringViewerToFront(long ID, string file_name, long viewerId)
        {
            try
            {
                DrawingView viewer = FindWindowByTitleAndId(file_name, ID, viewerId);
                // Only viewers still listed in DrawingViews are brought forward.
                if (viewer != null && this.DrawingViews.Contains(viewer))
                {
                    if (_f1aca_ != null && _f1aca_.WindowState == FormWindowState.Maximized) { viewer.WindowState = FormWindowState.Maximized; }
                    viewer.BringToFront();
                }
            }
            catch { }
        }

        private void OnDrawStaticTableClick(object sender, System.EventArgs e)
        {
            // The table tool is toggled only when SharedResources._f3369_ returns true for
            // FluidDrawV6; otherwise the click does nothing.
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
            {
                this.ResetDrawingTools(false);
                this.ToggleDrawingTool((ToolStripMenuItem)sender);
            }
        }

        private void OnDrawStaticTableButtonClick(object sender, System.EventArgs e)
        {
            // Button handlers pass the matching menu item as sender, because the click handlers
            // cast sender to ToolStripMenuItem for ToggleDrawingTool.
            OnDrawStaticTableClick(MenuItemDrawStaticTable, e);
        }

        private void OnInactiveCommand1Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Each meter and repair mode handler resets the drawing tools and then toggles the tool of
        /// the menu item that was passed in.
        /// </summary>
        private void OnInsertVirtualVoltageMeterClick(object sender, System.EventArgs e)
        {
            this.ResetDrawingTools(false);
            this.ToggleDrawingTool((ToolStripMenuItem)sender);
        }

        private void OnInsertVirtualVoltageMeterButtonClick(object sender, System.EventArgs e)
        {
            this.OnInsertVirtualVoltageMeterClick(this.MenuItemInsertVirtualVoltageMeter, e);
        }

        private void OnInsertVirtualCurrentMeterClick(object sender, System.EventArgs e)
        {
            this.ResetDrawingTools(false);
            this.ToggleDrawingTool((ToolStripMenuItem)sender);
        }

        private void OnInsertVirtualCurrentMeterButtonClick(object sender, System.EventArgs e)
        {
            // The voltage meter click handler has the same body as the current meter one, so
            // passing the current meter menu item toggles the current meter tool.
            this.OnInsertVirtualVoltageMeterClick(this.MenuItemInsertVirtualCurrentMeter, e);
        }

        private void OnInsertVirtualPressureMeterClick(object sender, System.EventArgs e)
        {
            this.ResetDrawingTools(false);
            this.ToggleDrawingTool((ToolStripMenuItem)sender);
        }

        private void OnInsertVirtualPressureMeterButtonClick(object sender, System.EventArgs e)
        {
            // As with the current meter, the menu item passed in decides which tool is toggled.
            this.OnInsertVirtualVoltageMeterClick(this.MenuItemInsertVirtualPressureMeter, e);
        }

        private void OnInsertVirtualFlowMeterClick(object sender, System.EventArgs e)
        {
            this.ResetDrawingTools(false);
            this.ToggleDrawingTool((ToolStripMenuItem)sender);
        }

        private void OnInsertVirtualFlowMeterButtonClick(object sender, System.EventArgs e)
        {
            // As with the current meter, the menu item passed in decides which tool is toggled.
            this.OnInsertVirtualVoltageMeterClick(this.MenuItemInsertVirtualFlowMeter, e);
        }

        private void OnInsertVirtualUniversalMeterClick(object sender, System.EventArgs e)
        {
            this.ResetDrawingTools(false);
            this.ToggleDrawingTool((ToolStripMenuItem)sender);
        }

        private void OnInsertVirtualUniversalMeterButtonClick(object sender, System.EventArgs e)
        {
            // As with the current meter, the menu item passed in decides which tool is toggled.
            this.OnInsertVirtualVoltageMeterClick(this.MenuItemInsertVirtualUniversalMeter, e);
        }

        private void OnActivateRepairModeClick(object sender, System.EventArgs e)
        {
            this.ResetDrawingTools(false);
            this.ToggleDrawingTool((ToolStripMenuItem)sender);
        }

        private void OnActivateRepairModeButtonClick(object sender, System.EventArgs e)
        {
            OnActivateRepairModeClick(MenuItemActivateRepairMode, e);
        }

        private void OnInactiveCommand2Click(object sender, System.EventArgs e)
        {
        }

        private void OnInactiveCommand3Click(object sender, System.EventArgs e)
        {
        }

        private void OnInactiveCommand4Click(object sender, System.EventArgs e)
        {
        }

        private void OnFirstOptionClick(object sender, System.EventArgs e)
        {
            // The two options call ImportShoppingCart with the two boolean flags reversed.
            this.ImportShoppingCart(true, false);
        }

        private void OnSecondOptionClick(object sender, System.EventArgs e)
        {
            this.ImportShoppingCart(false, true);
        }

        private void OnViewerActionAClick(object sender, System.EventArgs e)
        {
            // Assumes an active viewer; _f1aca_ is not checked for null here.
            this._f1aca_.AddChangeCustomUserTextThroughContextMenu();
        }

        private void OnViewerActionBClick(object sender, System.EventArgs e)
        {
            this._f1aca_.AddChangeComponentDescriptionThroughContextMenu();
        }

       #region Designer
        /// <summary>
        /// Disposes the designer's components container on explicit disposal before the base Form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
       #endregion
    }
}
