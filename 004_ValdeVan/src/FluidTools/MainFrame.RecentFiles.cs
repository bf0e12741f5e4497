using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Messaging;
using System.Security.Principal;
using System.Windows.Forms;
using System.Linq;
using Microsoft.Win32;

using GalriVia;
using FluidDrawProfessional;

using ASClasses;
using ASScreenSelection;
using RenlaRix;
using CodeRich.Diagram;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DkiParse;
using FluidDrawProfessional.JsonDataSource;
using FluidDrawProfessional.MenuTemplates;
using FluidDrawProfessional.PropertiesTables;
using FluidTools.DataBaseLinks;
using FluidTools.OPCTools;
using FTDataBase;
using GalriVia.Publish;
using GalriVia.PublishForms;
using NDesk.Options;
using OPCDAItemSearchControl;
using PreviewFileDialog = GalriVia.UIFileDialog;
using ClassRegistry = GalriVia.RegistryHelper;
using DocumentTabs = FluidTools.DrawingView;
using CustomDataBaseForm = FluidTools.InsertFromDkiDialog;



namespace FluidTools
{
    public partial class MainFrame : Form
    {

        #region private members

        private void NewLibrary_Click(object sender, EventArgs e)
        {
            if (libraryWindow == null)
            {
                return;
            }
            try
            {
                PreviewFileDialog save = new PreviewFileDialog(new XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(_f132f_)._f3c82_), true, SharedResources.TransProg("~TitleNewLibrary"))
                {
                    PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom,
                    SaveFile =
                    {
                        Filter =
                        SharedResources.TransProg("~FileTypeLibraryFiles") + " (*.lib)|*.lib|" +
                        SharedResources.TransProg("~FileTypeAllFiles") + "|*.*",
                        InitialDirectory = UserPath(".LIB"),
                        AddExtension = true,
                        DefaultExt = "lib"
                    }
                };
                DialogResult res = save.ShowDialog(this);
                String filename = save.SaveFile.FileName;
                // The file name is read before Dispose, because the dialog cannot be read after it
                // is disposed.
                save.Dispose();
                if (res == DialogResult.OK)
                {
                    SetUserPath(filename);
                    XMLInOut xmlaux = new XMLInOut(_f132f_);
                    xmlaux.app_name = AppName;
                    xmlaux.app_version = _f1a2e_;
                    FTProject prj = new FTProject(filename);
                    prj.Tree = new FTTreeNode(null);
                    prj.Tree.text = Path.GetFileNameWithoutExtension(filename);
                    prj._f4381_ = GalriVia.Options.ProgramOptions.OptionAllowMultiAttributeTextLines.Value;
                    // Only the first character of the option is used as the delimiter, so an empty
                    // option value throws, and the catch below discards the whole operation.
                    prj._f4380_ = GalriVia.Options.ProgramOptions.LineTokenDelimiter.Value[0];
                    // A failed save is reported but the path is still added to the open list.
                    if (!xmlaux.save(filename, prj, _f1abb_, null))
                    {
                        _fd00_(filename + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    libraryWindow.AddOpenPassedFileOrDirectory(filename);
#if OTHER_VERSION // left out: another version's members (no twin in this model)
                    Update_comboBoxParts();
#endif
                }
            }
            catch
            {
            }
        }

        private void InitFormSizeLocation()
        {
            Point p = Location;
            int left = p.X;
            int top = p.Y;
            Size s = Size;
            int width = s.Width;
            int height = s.Height;
            bool maximize = _f1aa9_.RegMainFrameMax;
            // A value of -65535 or below means no value is stored, so the current value is kept.
            // The location is kept on screen in case the monitor layout has changed.
            if (_f1aa9_.RegMainFrameLocation.X > -65535)
            {
                left = _f1aa9_.RegMainFrameLocation.X;
            }
            if (_f1aa9_.RegMainFrameLocation.Y > -65535)
            {
                top = _f1aa9_.RegMainFrameLocation.Y;
            }
            if (_f1aa9_.RegMainFrameSize.Width > -65535)
            {
                width = _f1aa9_.RegMainFrameSize.Width;
            }
            if (_f1aa9_.RegMainFrameSize.Height > -65535)
            {
                height = _f1aa9_.RegMainFrameSize.Height;
            }
            Location = GalriVia.WindowPlacement.ForceToMainScreen(new Point(left, top));
            Size = new Size(width, height);
            if (maximize)
            {
                WindowState = FormWindowState.Maximized;
            }
        }

        #region toolstrip zoom

        private void InitializeToolstripZoom()
        {
            string temp = toolStripCmbBoxSelPct.Text;
            toolStripCmbBoxSelPct.Items.Clear();
            toolStripCmbBoxSelPct.Items.Add("1000 %");
            toolStripCmbBoxSelPct.Items.Add("750 %");
            toolStripCmbBoxSelPct.Items.Add("500 %");
            toolStripCmbBoxSelPct.Items.Add("400 %");
            toolStripCmbBoxSelPct.Items.Add("250 %");
            toolStripCmbBoxSelPct.Items.Add("200 %");
            toolStripCmbBoxSelPct.Items.Add("150 %");
            toolStripCmbBoxSelPct.Items.Add("100 %");
            toolStripCmbBoxSelPct.Items.Add("75 %");
            toolStripCmbBoxSelPct.Items.Add("50 %");
            toolStripCmbBoxSelPct.Items.Add("25 %");
            toolStripCmbBoxSelPct.Items.Add("10 %");
            toolStripCmbBoxSelPct.Items.Add(SharedResources.TransProg("~MenuItemViewFitToWindow"));
            // The text is saved and restored because clearing the items would otherwise lose the
            // zoom value currently shown.
            toolStripCmbBoxSelPct.Text = temp;
        }

        #endregion

        #region open passed file(s)

        private void ShowPreview(object sender, EventArgs e)
        {
            string tag = (string)((ToolStripMenuItem)sender).Tag;
            _f11ef_.Tag = tag;
            Rectangle dr = ((ToolStripMenuItem)sender).Owner.DisplayRectangle;
            int shiftX = 0;
            // Places the tooltip one preview width to the left of the menu's owner, vertically at
            // the cursor, then converts to menuStrip1 coordinates because Show is relative to that
            // control.
            Point p = new Point(shiftX - ToolTipMenuPreviewSize, dr.Y);     // right to the menu on the left
            p = ((ToolStripMenuItem)sender).Owner.PointToScreen(p);
            Point cur_pos = System.Windows.Forms.Cursor.Position;
            p.Y = cur_pos.Y;
            p = menuStrip1.PointToClient(p);
            // Kept so the completion handler can reopen the tooltip at the same spot once the
            // thumbnail is rendered.
            _f1c7e_ = p;
            _f11ef_.Show(AppName, menuStrip1, p);
        }

        private string[] GetLRUList()
        {
            RegistryKey key = ClassRegistry.OpenSubKey(RegKeyLRU);
            if (key != null)
            {
                ArrayList list = new ArrayList();
                // Only slots 1..MaxLRUItems are read. Empty or missing slots are skipped, and null
                // is returned rather than an empty array.
                for (int i = 1; i <= MaxLRUItems; i++)
                {
                    string FilePath = (string)key.GetValue(RegStringFile + i.ToString());
                    if (FilePath != null)
                    {
                        if (FilePath.Length > 0)
                        {
                            list.Add(FilePath);
                        }
                    }
                }
                key.Close();
                if (list.Count > 0)
                {
                    return (string[])list.ToArray(typeof(string));
                }
            }
            return null;
        }

        private void AddDocumentMenuItemsLRU()
        {
            try
            {
                string[] files = GetLRUList();
                MenuItemRecentFiles.DropDownItems.Clear();
                if (files != null)
                {
                    if (files.Length > 0)
                    {
                        List<ToolStripItem> list = new List<ToolStripItem>(files.Length);
                        for (int i = 0; i < files.Length; i++)
                        {
                            // Caps the menu at MaxLRUItems. Each item's Tag holds the full path,
                            // which the click and preview handlers read back.
                            if (i >= MaxLRUItems)
                            {
                                break;
                            }
                            try
                            {
                                ToolStripMenuItem item = new ToolStripMenuItem();
                                item.Text = Path.GetFileName(files[i]);
                                item.ToolTipText = files[i];
                                item.Tag = files[i];
                                item.Click += MenuMRUDocument_Click;
                                item.MouseLeave += toolTipMenuPreview_MenuHide;
                                item.MouseEnter += ShowPreview;
                                list.Add(item);
                            }
                            catch
                            {
                            }
                        }
                        MenuItemRecentFiles.DropDownItems.AddRange(list.ToArray());
                        MenuItemRecentFiles.Enabled = true;
                    }
                    else
                    {
                        MenuItemRecentFiles.Enabled = false;
                    }
                }
                else
                {
                    MenuItemRecentFiles.Enabled = false;
                }
            }
            catch
            {
            }
        }

        private bool AddRemoveLRUItem(string filename, bool remove_item = false)
        {
            // Adding requires the file to exist, while removing works for paths that are already
            // gone.
            if (!remove_item && !File.Exists(filename))
            {
                return false;
            }
            // The list must be read before the key is deleted below; afterwards it would come back
            // null.
            string[] files = GetLRUList();
            ArrayList finallist = new ArrayList();
            try
            {
                // The whole LRU key is deleted and rebuilt from the list read above, so slots
                // always come out renumbered from 1 with no gaps. A missing key throws here, which
                // is ignored.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(RegKeyLRU);
            }
            catch
            {
            }
            try
            {
                RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegKeyLRU);
                if (key != null)
                {
                    int suffixNum = 1;
                    int ec = 0;
                    // On removal ec starts at -1, so the first surviving old entry lands in slot 1
                    // and the removed name, added to finallist below, is skipped rather than
                    // rewritten.
                    if (remove_item)
                    {
                        ec = -1;
                    }
                    else
                    {
                        key.SetValue(RegStringFile + suffixNum.ToString(), filename);
                    }
                    // The new or removed name is recorded in lower case so that old entries
                    // differing only in letter case are dropped as duplicates.
                    finallist.Add(filename.ToLowerInvariant());
                    if (files != null)
                    {
                        if (files.Length > 0)
                        {
                            for (int i = 0; i < files.Length; i++)
                            {
                                if (!finallist.Contains(files[i].ToLowerInvariant()))
                                {
                                    key.SetValue(RegStringFile + (ec + 2).ToString(), files[i]);
                                    // The slot is written before the bound check, so one value
                                    // past the limit can be stored before the loop stops. With ec
                                    // starting at 0, the first kept old entry goes to slot 2,
                                    // right after the new file in slot 1.
                                    if (ec++ >= MaxLRUItems)
                                    {
                                        break;
                                    }
                                    finallist.Add(files[i].ToLowerInvariant());
                                }
                            }
                        }
                    }
                    key.Close();
                    AddDocumentMenuItemsLRU();
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        private void MenuMRUDocument_Click(object sender, EventArgs e)
        {
            try
            {
                string filename = (string)((ToolStripMenuItem)sender).Tag;
                bool novalid;
                OpenLibraryOrProject(filename, out novalid, true, true, null);
                // When novalid is set or the file still exists, the entry is moved to the top. The
                // user is asked about removal only for a missing file, and "No" is the default
                // button.
                if (novalid || File.Exists(filename))
                {
                    AddRemoveLRUItem(filename, false);
                }
                else
                {
                    if (_fd00_(SharedResources.TransProg("~QuestionRemoveFileFromList"), AppName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        AddRemoveLRUItem(filename, true);
#if OTHER_VERSION // left out: another version's members (no twin in this model)
                        // The parts combo box is refreshed only after a removal.
                        Update_comboBoxParts();
#endif
                    }
                    else
                    {
                        AddRemoveLRUItem(filename, false);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name, so each caller chooses which registry
        /// key is read. Values are always read under the RegStringProject prefix.
        /// </summary>
        private string[] GetLRUList(string RegKeyLRU)
        {
            RegistryKey key = ClassRegistry.OpenSubKey(RegKeyLRU);
            if (key != null)
            {
                List<string> list = new List<string>();
                for (int i = 1; i <= MaxLRUItems; i++)
                {
                    string FilePath = (string)key.GetValue(RegStringProject + i.ToString());
                    if (FilePath != null)
                    {
                        if (FilePath.Length > 0)
                        {
                            list.Add(FilePath);
                        }
                    }
                }
                key.Close();
                if (list.Count > 0)
                {
                    return list.ToArray();
                }
            }
            return null;
        }

        private string[] GetLRUList_Prj()
        {
            return GetLRUList(RegKeyLRUPrj);
        }

        private string[] GetLRUList_Pjt()
        {
            return GetLRUList(RegKeyLRUPjt);
        }

        /// <summary>
        /// The caller reads files before this call because the key named by RegKeyLRU is deleted
        /// first and then rewritten in most-recent-first order.
        /// </summary>
        private bool AddRemoveLRUItem(string RegKeyLRU, string[] files, string filename, bool remove_item = false)
        {
            try
            {
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(RegKeyLRU);
            }
            catch
            {
            }
            try
            {
                HashSet<string> finallist = new HashSet<string>();
                RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegKeyLRU);
                if (key != null)
                {
                    int suffix_num = 1;
                    int ec = 0;
                    if (remove_item)
                    {
                        ec = -1;
                    }
                    else
                    {
                        key.SetValue(RegStringProject + suffix_num.ToString(), filename);
                    }
                    finallist.Add(filename.ToLowerInvariant());
                    if (files != null)
                    {
                        if (files.Length > 0)
                        {
                            for (int i = 0; i < files.Length; i++)
                            {
                                if (!finallist.Contains(files[i].ToLowerInvariant()))
                                {
                                    // Same slot scheme as the file LRU: the new entry goes to slot
                                    // 1, old entries from slot 2, or from slot 1 when removing (ec
                                    // = -1).
                                    key.SetValue(RegStringProject + (ec + 2).ToString(), files[i]);
                                    if (ec++ >= MaxLRUItems)
                                    {
                                        break;
                                    }
                                    finallist.Add(files[i].ToLowerInvariant());
                                }
                            }
                        }
                    }
                    key.Close();
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        private bool AddRemoveLRUItem_Pjt(string filename)
        {
            try
            {
                AddRemoveLRUItem(RegKeyLRUPjt, GetLRUList_Pjt(), filename, false);
                AddDocumentMenuItemsLRUPjt();
                return true;
            }
            catch
            {
            }
            return false;
        }

        private bool AddRemoveLRUItem_Prj(string filename)
        {
            try
            {
                // Files with the old project extension are kept in the separate Pjt list, so they
                // are routed there instead of the Prj list.
                if (!string.IsNullOrEmpty(filename) && Path.GetExtension(filename).ToUpper() == "." + FileExtensions.PJT)
                {
                    return AddRemoveLRUItem_Pjt(filename);
                }
                AddRemoveLRUItem(RegKeyLRUPrj, GetLRUList_Prj(), filename, false);
                AddDocumentMenuItemsLRUPrj();
                return true;
            }
            catch
            {
            }
            return false;
        }

        private bool RemoveLRUItem_Pjt(string filename)
        {
            try
            {
                AddRemoveLRUItem(RegKeyLRUPjt, GetLRUList_Pjt(), filename, true);
                AddDocumentMenuItemsLRUPjt();
#if OTHER_VERSION // left out: another version's members (no twin in this model)
                Update_comboBoxParts();
#endif
                return true;
            }
            catch
            {
            }
            return false;
        }
        private bool RemoveLRUItem_Prj(string filename)
        {
            try
            {
                if (!string.IsNullOrEmpty(filename) && Path.GetExtension(filename).ToUpper() == "." + FileExtensions.PJT)
                {
                    return RemoveLRUItem_Pjt(filename);
                }
                AddRemoveLRUItem(RegKeyLRUPrj, GetLRUList_Prj(), filename, true);
                AddDocumentMenuItemsLRUPrj();
#if OTHER_VERSION // left out: another version's members (no twin in this model)
                Update_comboBoxParts();
#endif
                return true;
            }
            catch
            {
            }
            return false;
        }

        private void AddDocumentMenuItemsLRU(ToolStripMenuItem menu_item, string[] files, Action<object, EventArgs> tool_strip_menu_item_lru)
        {
            try
            {
                menu_item.DropDownItems.Clear();
                if (files != null)
                {
                    if (files.Length > 0)
                    {
                        // When files holds more than MaxLRUItems, the trailing slots stay null.
                        ToolStripItem[] groups = new ToolStripItem[files.Length];
                        for (int i = 0; i < files.Length; i++)
                        {
                            if (i >= MaxLRUItems)
                            {
                                break;
                            }
                            ToolStripMenuItem item = new ToolStripMenuItem();
                            item.Text = Path.GetFileName(files[i]);
                            item.ToolTipText = files[i];
                            item.Tag = files[i];
                            item.Click += new EventHandler(tool_strip_menu_item_lru);
                            groups[i] = item;
                        }
                        menu_item.DropDownItems.AddRange(groups);
                        menu_item.Enabled = true;
                        return;
                    }
                }
                // Reached only when there are no files, so the menu is disabled.
                menu_item.Enabled = false;
            }
            catch
            {
            }
        }

        private void AddDocumentMenuItemsLRUPjt()
        {
            AddDocumentMenuItemsLRU(_f2255_, GetLRUList_Pjt(), MenuMRUProjectFiles_Click);
        }

        private void AddDocumentMenuItemsLRUPrj()
        {
            AddDocumentMenuItemsLRU(MenuItemRecentProjects, GetLRUList_Prj(), MenuMRUProject_Click);
        }

        private void MenuMRUProject_Click(object sender, EventArgs e)
        {
            try
            {
                _f11ef_.Hide(menuStrip1);
                string filename = (string)((ToolStripMenuItem)sender).Tag;
                bool novalid;
                OpenLibraryOrProject(filename, out novalid, true, true, null);
                if (novalid || File.Exists(filename))
                {
                    AddRemoveLRUItem_Prj(filename);
                }
                else
                {
                    if (_fd00_(SharedResources.TransProg("~QuestionRemoveFileFromList"), AppName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        RemoveLRUItem_Prj(filename);
                    }
                    else
                    {
                        AddRemoveLRUItem_Prj(filename);
                    }
                }
            }
            catch
            {
            }
        }

        private void MenuMRUProjectFiles_Click(object sender, EventArgs e)
        {
            _f11ef_.Hide(menuStrip1);
            string filename = (string)((ToolStripMenuItem)sender).Tag;
            bool novalid;
            OpenLibraryOrProject(filename, out novalid, true, true, null);
            if (novalid || File.Exists(filename))
            {
                AddRemoveLRUItem_Pjt(filename);
            }
            else
            {
                if (_fd00_(SharedResources.TransProg("~QuestionRemoveFileFromList"), AppName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    RemoveLRUItem_Pjt(filename);
                }
                else
                {
                    AddRemoveLRUItem_Pjt(filename);
                }
            }
        }

        #endregion

        #region preview screen thumbnails

        /// <summary>
        /// Runs on a worker thread and reads _f1c7f_ as it was set on the UI thread when the run
        /// started.
        /// </summary>
        private void backgroundWorkerFiller_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (_f1c7d_ != null)
                {
                    _f1c7d_.Dispose();
                }
            }
            catch
            {
            }
            _f1c7d_ = null;
            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                if (_f1c7f_ is string)
                {
                    string filename = (string)_f1c7f_;
                    XMLInOut xmlaux = new XMLInOut(_f132f_);
                    // 157 x 157 is the thumbnail render size, drawn at offset (1,1) inside the
                    // tooltip. Passing the worker lets the renderer observe cancellation.
                    e.Result = xmlaux.GetBitmapFromFile(filename, null, 157, 157, false, worker);
                }
                else if (_f1c7f_ is FTCircuit)
                {
                    FTCircuit model = (FTCircuit)_f1c7f_;
                    if (model != null)
                    {
                        e.Result = model.GetBitmap(null, 157, 157, 0, false, 0, worker);
                    }
                }
            }
            catch
            {
            }
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void backgroundWorkerFiller_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancellation comes from a hover change during rendering, so rendering restarts for
            // the latest target unless it has been cleared to null.
            if (e.Cancelled)
            {
                if (_f1c7f_ != null)
                {
                    _f1b32_.RunWorkerAsync();
                }
                return;
            }
            if (e.Error != null)
            {
                _f1c7d_ = null;
                _f1c7f_ = null;
                return;
            }
            try
            {
                if (e.Result != null)
                {
                    if (_f1c7d_ != null)
                    {
                        _f1c7d_.Dispose();
                    }
                    _f1c7d_ = (Bitmap)e.Result;
                    _f11ef_.Show(AppName, menuStrip1, _f1c7e_);
                }
            }
            catch
            {
            }
        }

        private void toolTipMenuPreview_MenuPopup(object sender, PopupEventArgs e)
        {
            try
            {
                e.ToolTipSize = new Size(ToolTipMenuPreviewSize, ToolTipMenuPreviewSize);
            }
            catch
            {
            }
        }

        private void toolTipMenuPreview_MenuDraw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            Graphics gfx = e.Graphics;
            try
            {
                // Tag holds either a file path string or a cloned FTCircuit. A reference
                // comparison decides whether the hovered item changed since the bitmap was made.
                if (_f1c7d_ == null || _f11ef_.Tag != _f1c7f_)
                {
                    _f1c7f_ = _f11ef_.Tag;
                    try
                    {
                        if (_f1c7d_ != null)
                        {
                            _f1c7d_.Dispose();
                        }
                    }
                    catch
                    {
                    }
                    _f1c7d_ = null;
                    // Only one run of the worker can be active at a time. The busy run is
                    // cancelled, and its completion handler starts a new run for the current
                    // _f1c7f_.
                    if (_f1b32_.IsBusy || _f1b32_.CancellationPending)
                    {
                        _f1b32_.CancelAsync();
                        gfx.Clear(Color.FromKnownColor(KnownColor.Control));
                        e.DrawBorder();
                        return;
                    }
                    gfx.Clear(Color.FromKnownColor(KnownColor.Control));
                    // The tooltip draws blank for now. The completion handler shows it again once
                    // the bitmap is ready, and that redraw takes the else branch.
                    _f1b32_.RunWorkerAsync();
                }
                else
                {
                    // White becomes transparent so the thumbnail's background blends with the
                    // tooltip's Control colour.
                    _f1c7d_.MakeTransparent(Color.White);
                    gfx.DrawImage(_f1c7d_, 1, 1);
                }
            }
            catch
            {
                gfx.Clear(Color.FromKnownColor(KnownColor.Control));
            }
            e.DrawBorder();
        }

        private void toolTipMenuPreview_MenuHide(object sender, EventArgs e)
        {
            try
            {
                _f11ef_.Hide(menuStrip1);
            }
            catch
            {
            }
        }

        private void MainFrame_Activated(object sender, EventArgs e)
        {
            // Clearing the target makes a pending cancelled run finish without restarting, and the
            // next hover render fresh.
            _f1c7f_ = null;
            try
            {
                if (_f1c7d_ != null)
                {
                    _f1c7d_.Dispose();
                }
            }
            catch
            {
            }
            _f1c7d_ = null;
            try
            {
                if (_f1b32_.IsBusy || _f1b32_.CancellationPending)
                {
                    _f1b32_.CancelAsync();
                }
                _f11ef_.Hide(menuStrip1);
            }
            catch
            {
            }
        }

        #endregion

        #region preview opened view thumbnails

        private void Document_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                DocumentTabs tab = (DocumentTabs)((ToolStripMenuItem)sender).Tag;
                // The thumbnail renders from a clone on the worker thread rather than from the
                // live model.
                FTCircuit circuit = new FTCircuit(_f132f_);
                circuit.Components = tab.Model.Clone(true, true, true);
                // The layer array is cloned so the preview does not share the array instance with
                // the open document.
                circuit.DrawingLayers.Layers = (FTCircuit.DrawingLayer[])tab.Model.DrawingLayers.Layers.Clone();
                _f11ef_.Tag = circuit;
#if OTHER_VERSION // left out: another version's members (no twin in this model)
                tab.Model.EndPreview();
#endif
                Rectangle dr = ((ToolStripMenuItem)sender).Owner.DisplayRectangle;
                int shiftX = 0;
                Point p = new Point(shiftX - ToolTipMenuPreviewSize, dr.Y);     // right to the menu on the left
                p = ((ToolStripMenuItem)sender).Owner.PointToScreen(p);
                Point cur_pos = System.Windows.Forms.Cursor.Position;
                p.Y = cur_pos.Y;
                p = menuStrip1.PointToClient(p);
                _f1c7e_ = p;
                _f11ef_.Show(AppName, menuStrip1, p);
            }
            catch
            {
            }
        }

        public void MenuOpenedDocuments_Popup()
        {
            try
            {
                // Items are collected first and removed afterwards because removing inside the
                // foreach would change the collection being enumerated.
                ArrayList remove_items = new ArrayList();
                foreach (ToolStripItem item in MenuItemWindow.DropDownItems)
                {
                    if (item.Tag != null)
                    {
                        if (item.Tag is DocumentTabs)
                        {
                            remove_items.Add(item);
                        }
                    }
                }
                foreach (ToolStripItem item in remove_items)
                {
                    MenuItemWindow.DropDownItems.Remove(item);
                }
                ListInformationContainer ribbonInfo = new ListInformationContainer();
                ListInformationContainer tileInfo = new ListInformationContainer();
                int selectedIndex = -1;
                RibbonElement elementSubItem = _f1a54_?.GetRibbonElement(barSubItemWindows);
                RibbonElement elementEditItem = _f1a54_?.GetRibbonElement(barEditItemWindows);
                // Ribbon lists are filled only for elements that exist and are visible;
                // selectedIndex stays -1 when the active tab is not among the listed ones.
                bool rebuildSubItem = (elementSubItem != null) && elementSubItem.Visible;
                bool rebuildEditItem = (elementEditItem != null) && elementEditItem.Visible;
                if (DrawingViews != null && DrawingViews.Count > 0)
                {
                    toolStripSeparator7.Visible = true;
                    List<ToolStripItem> groups = new List<ToolStripItem>(DrawingViews.Count);
                    for (int i = 0; i < DrawingViews.Count; i++)
                    {
                        // At most MaxOpenPassedFilesItems documents are listed, while the
                        // visibility check uses the full count.
                        if (i >= MaxOpenPassedFilesItems)
                        {
                            break;
                        }
                        ToolStripMenuItem item = new ToolStripMenuItem();
                        DocumentTabs tab = DrawingViews[i];
                        item.Text = tab.Text;
                        FTProject prj = GetProjectFromModel(tab.Model);
                        if (prj != null)
                        {
                            item.ToolTipText = prj.file_name;
                        }
                        else
                        {
                            item.ToolTipText = tab.Model.file_name;
                        }
                        item.Tag = tab;
                        item.Click += MenuOpenedDocument_Click;
                        item.MouseLeave += toolTipMenuPreview_MenuHide;
                        item.MouseEnter += Document_MouseEnter;
                        groups.Add(item);
                        if (rebuildSubItem)
                        {
                            ListInformationItem rit = new ListInformationItem(item.ToString(), new OpenPassedFileTransfer(item.ToString(), tab.Model.ID, tab._fdd4_), null, null, ListInformationItemType.None);
                            ribbonInfo.Items.Add(rit);
                        }
                        if (rebuildEditItem)
                        {
                            ListInformationItem rit = new ListInformationItem(item.ToString(), new OpenPassedFileTransfer(item.ToString(), tab.Model.ID, tab._fdd4_), null, null, ListInformationItemType.None);
                            tileInfo.Items.Add(rit);
                        }
                        if (tab == _f1aca_)
                        {
                            item.Checked = true;
                            selectedIndex = i;
                        }
                    }
                    MenuItemWindow.DropDownItems.AddRange(groups.ToArray());
                }
                else
                {
                    toolStripSeparator7.Visible = false;
                }
                if (_f1a54_ != null)
                {
                    if (rebuildSubItem)
                    {
                        elementSubItem.Enabled = (ribbonInfo.Items.Count > 0);
                        _f1a54_.FillSubItem(barSubItemWindows, ribbonInfo);
                    }
                    if (rebuildEditItem)
                    {
                        elementEditItem.Enabled = (tileInfo.Items.Count > 0);
                        _f1a54_.FillTileView(barEditItemWindows, tileInfo);
                        _f1a54_.SetTileViewIndex(barEditItemWindows, selectedIndex);
                    }
                }
            }
            catch
            {
            }
        }

        private void MenuOpenedDocument_Click(object sender, EventArgs e)
        {
            try
            {
                _f11ef_.Hide(menuStrip1);
                DocumentTabs view = (DocumentTabs)((ToolStripMenuItem)sender).Tag;
                if (view != null)
                {
                    // The tag may refer to a tab that has been closed since the menu was built, so
                    // membership is checked again.
                    if (DrawingViews.Contains(view))
                    {
                        // When the active view is maximized, the chosen one is maximized too so
                        // the layout stays the same when it comes to the front.
                        if (_f1aca_ != null && _f1aca_.WindowState == FormWindowState.Maximized)
                        {
                            view.WindowState = FormWindowState.Maximized;
                        }
                        view.BringToFront();
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region custom data base

        private void backgroundWorkerFUllLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            var lang = (string)e.Argument;
            e.Result = null;
            var customDataBaseUse = new FTDataBase.DataBaseReader(AppName, _f1a2e_, _f1b7b_, _f1aa9_._f22fe_);
            e.Result = new object[] { lang, customDataBaseUse.ReadDkiDb(lang) };
        }

        private void backgroundWorkerFUllLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The result is read only when the run was neither cancelled nor failed, because
            // reading e.Result in those cases throws.
            var results = (e.Cancelled || e.Error != null) ? null : (object[])e.Result;
            var english_loc = results != null ? (string)results[0] : string.Empty;

            if (e.Cancelled)
            {
                if (_f229d_.ContainsKey(english_loc))
                {
                    _f229d_.Remove(english_loc);
                }
            }
            else
            {
                if (e.Error != null)
                {
                    if (_f229d_.ContainsKey(english_loc))
                    {
                        _f229d_.Remove(english_loc);
                    }
                }
                else
                {
                    try
                    {
                        if (e.Result != null)
                        {
                            // Any existing entry for the locale is replaced. A null database
                            // leaves the locale absent, so it counts as not loaded.
                            if (_f229d_.ContainsKey(english_loc))
                            {
                                _f229d_.Remove(english_loc);
                            }
                            if (results[1] != null)
                            {
                                lock (_f229d_)
                                {
                                    if (!_f229d_.ContainsKey(english_loc))
                                    {
                                        _f229d_.Add(english_loc, (List<XMLInOut.DkiDbStruct>)results[1]);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        if (_f229d_.ContainsKey(english_loc))
                        {
                            _f229d_.Remove(english_loc);
                        }
                    }
                }
            }
            try
            {
                // Closes the wait dialog whatever the outcome.
                if (_f1a85_ != null)
                {
                    _f1a85_.DialogResult = DialogResult.OK;
                    _f1a85_.Close();
                }
            }
            catch
            {
            }
#if OTHER_VERSION // left out: another version's members (no twin in this model)
            // The incompatibility message is shown at most once per session.
            if (SharedResources.IsDKIDataIncopatible && !_f1c8d_)
            {
                _f1c8d_ = true;
                MessageBox("Incompatible DKI data");
            }
#endif
        }

        public XMLInOut.CatalogueFile[] GetCustomDataBases(string lang)
        {
            if (!SharedResources.IsFeatureEnabled(SharedResources.Feature.CustomProductDataBase))
            {
                return null;
            }
            try
            {
                List<XMLInOut.DkiDbStruct> custom_db = null;
                if (!CheckDkiDataBaseLoaded(lang))
                {
                    return null;
                }
                List<XMLInOut.DkiDbStruct> dki_db = _f229d_[lang];
                List<XMLInOut.CatalogueFile> list = new List<XMLInOut.CatalogueFile>(_f1ab3_.FileNames.Count + 1);
                // Entry 0 is always the DKI database, and custom files follow from index 1. This
                // is why _f1a96_ and index are 1-based for custom databases.
                list.Add(new XMLInOut.CatalogueFile(null, dki_db));
                foreach (string file_name in _f1ab3_.FileNames)
                {
                    try
                    {
                        custom_db = LoadCustomDb(file_name, null);
                        list.Add(new XMLInOut.CatalogueFile(file_name, custom_db));
                    }
                    catch
                    {
                    }
                }
                return list.ToArray();
            }
            catch
            {
                return null;
            }
        }

        public XMLInOut.CatalogueFile[] GetCustomDataBases(string name, string lang, out int index)
        {
            index = 0;
            if (!SharedResources.IsFeatureEnabled(SharedResources.Feature.CustomProductDataBase))
            {
                return null;
            }
            try
            {
                if (name != null)
                {
                    name = name.ToLowerInvariant();
                }
                List<XMLInOut.DkiDbStruct> custom_db = null;
                if (!CheckDkiDataBaseLoaded(lang))
                {
                    return null;
                }
                List<XMLInOut.DkiDbStruct> dki_db = _f229d_[lang];
                List<XMLInOut.CatalogueFile> list = new List<XMLInOut.CatalogueFile>(_f1ab3_.FileNames.Count + 1);
                list.Add(new XMLInOut.CatalogueFile(null, dki_db));
                int db_index = 1;
                foreach (string file_name in _f1ab3_.FileNames)
                {
                    try
                    {
                        // Only the preselected or named database is fully loaded. The others are
                        // added with null data to keep their positions. A name matches a full path
                        // or, when it is not an existing file, a file name without extension; both
                        // are compared in lower case.
                        bool load = _f1a96_ == db_index;
                        if (name == file_name.ToLowerInvariant() || (!File.Exists(name) && name == Path.GetFileNameWithoutExtension(file_name).ToLowerInvariant()))
                        {
                            load = true;
                            index = db_index;
                        }
                        if (load)
                        {
                            custom_db = LoadCustomDb(file_name, null);
                            list.Add(new XMLInOut.CatalogueFile(file_name, custom_db));
                        }
                        else
                        {
                            list.Add(new XMLInOut.CatalogueFile(file_name, null));
                        }
                        // A file whose load throws is skipped without incrementing db_index, so
                        // later entries get the number it would have had.
                        db_index++;
                    }
                    catch
                    {
                    }
                }
                // With no name, the stored selection is used if it falls within the list.
                if (string.IsNullOrEmpty(name) && _f1a96_ < list.Count)
                {
                    index = _f1a96_;
                }
                return list.ToArray();
            }
            catch
            {
                return null;
            }
        }

        private void InsertFromCustomDB_Click(object sender, EventArgs e)
        {
            if (_f1aca_ == null || _f1aca_.Model == null)
            {
                return;
            }
            try
            {
                string name = (string)((ToolStripMenuItem)sender).Tag;
                if (sender == MenuItemInsertFromCustomDB)
                {
                    name = null;
                    // The generic menu item opens with no name and a selection of at least 1, the
                    // first custom database.
                    if (_f1a96_ < 1)
                    {
                        _f1a96_ = 1;
                    }
                }
                if (SharedResources.IsFeatureEnabled(SharedResources.Feature.ExtendedPartNumberMapping))
                {
                    ShowPartSelection(false, false, false, null, _f1aca_, name, null, null, null);
                    return;
                }
                string lang = _f1aca_.Model._f2efc_(GetProjectFromModel(_f1aca_.Model));
                int index;
                XMLInOut.CatalogueFile[] databases = GetCustomDataBases(name, lang, out index);
                if (databases != null)
                {
                    CustomDataBaseForm dlg = new CustomDataBaseForm(databases, index, null, -1, null, null, libraryWindow, lang, this, null, _f1aca_.Model);
                    if (dlg.ShowDialog() == DialogResult.OK && dlg.res_list.Count > 0)
                    {
                        // Holding Shift passes false for the last argument of InsertPartsFromList.
                        InsertPartsFromList(lang, dlg.res_list, (ModifierKeys & Keys.Shift) != Keys.Shift);
                    }
                }
            }
            catch
            {
            }
        }

        // Custom product database and translation tables: the database dialog on the user's product databases or on
        // the translation tables, built as the properties dialogs build it (MainFrame.Companions.cs);
        // after OK on the product databases the insert-from-user-database menu and the databases' libraries are
        // loaded again, as the start does.
        private void MenuItemCustomDatabase_Click(object sender, EventArgs e)
        {
            if (ShowManageDataBase(false) == DialogResult.OK)
            {
                _f1c56_();
                LoadCustomDatabaseLibraries();
            }
        }

        private void MenuItemTranslationTable_Click(object sender, EventArgs e)
        {
            ShowManageDataBase(true);
        }

        private DialogResult ShowManageDataBase(bool is_trans_table)
        {
            FTCircuit circ = _f1aca_ != null ? _f1aca_._fdac_ : null;
            var product = SharedResources.GetTranslationTable(circ, _f1456_(circ));
            var tbnCircuitPath = product != null ? product.lang_file : null;
            using (var edbform = new ManageDataBase.ManageProductDataBase(_f132f_, _f1ab3_, new ManageDataBase.ManageProductDataBase.GetLastPathDelegate(GetInitialDirectory), new ManageDataBase.ManageProductDataBase.SetLastPathDelegate(SetInitialDirectory), new ManageDataBase.ManageProductDataBase.AddCompLibDelegate(libraryWindow.AddLibraryTab), new ManageDataBase.ManageProductDataBase.GetCompLibByFileNameDelegate(libraryWindow.FindLibraryByFileName), new ManageDataBase.ManageProductDataBase.GetLibsDelegate(libraryWindow._f1351_), _f1a5f_, is_trans_table, _f11f2_, tbnCircuitPath, MainFrame.AppName, _f1a2e_, circ, _f1aa9_._f2320_, libraryWindow.StandardSymbolTree, _f1aa9_._f147e_, _f1aa9_._f233b_, _f1aa9_._f233a_, _f1aa9_._f2338_, _f1aa9_._f2339_))
                return edbform.ShowDialog(this);
        }

        #endregion

        #endregion

        public int _f1a96_;
        private Bitmap _f1c7d_;
        private Point _f1c7e_;
        private bool _f1c8d_;
    }
}
