using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Security.Principal;
using System.Runtime.Caching;

using GalriVia;
using GalriVia.Controls;
using TortaTro;
using SymbolServiceDataDownloader;
using Softing.OPCToolbox.Server;
using Softing.OPCToolbox;

// this piece names the docked tool windows and the drawing window by their other names
using ChildForm = FluidTools.LibraryWindow;
using ChildSensorSet = FluidTools.ProjectForm;
using ChildFSearchProp = FluidTools.ObjectBrowserForm;
using ChildSet = FluidTools.DrawingView;
using ChildFormParent = FluidTools.MainFrame._cf2_;
using ReloginAgent = FluidTools._c11b_;

namespace FluidTools
{
	/// <summary>
	/// Summary description for MainFrame.
	/// </summary>
	public partial class MainFrame : System.Windows.Forms.Form
	{
        /// <summary>
        /// Loads a product catalogue from an XML file and returns one entry per row that has a part
        /// number, or null if the file is missing, cannot be read or any other step throws. A
        /// binary ".db" copy beside the XML file is used in place of the XML whenever it is newer.
        /// </summary>
        public List<XMLInOut.DkiDbStruct> LoadCustomDb(string file_name, BackgroundWorker backgroundWorker1)
        {
            List<XMLInOut.DkiDbStruct> data = null;
            try
            {
                if (file_name != null && File.Exists(file_name))
                {
                    string db_filename = Path.ChangeExtension(file_name, ".db");
                    if (File.Exists(db_filename))
                    {
                        // The cache is only trusted when the XML file was last written strictly
                        // before the ".db" file. Equal timestamps count as stale, so the XML is
                        // parsed again.
                        if (File.GetLastWriteTime(file_name).CompareTo(File.GetLastWriteTime(db_filename)) < 0)
                        {
                            try
                            {
                                GalriVia.XMLInOut xml_io = new XMLInOut(null);
                                // A cache read that fails or returns null leaves data null. That
                                // sends control into the XML import below instead of failing the
                                // whole load.
                                data = xml_io.XMLReadDkiDb(db_filename, false, false, null, backgroundWorker1);
                            }
                            catch { }
                        }
                    }
                    if (data == null)
                    {
                        try
                        {
                            DataSet ds = new DataSet();
                            // DataSet.ReadXml runs under the shared XML lock, so it never overlaps
                            // other XML work that takes the same lock.
                            lock (SharedResources.xmldoc_lock)
                            {
                                ds.ReadXml(file_name, System.Data.XmlReadMode.Auto);
                            }
                            // Only the "~Products" table is read. If that table is missing,
                            // src_tbl is null and the next line throws into the outer catch, which
                            // reports the file and returns null.
                            DataTable src_tbl = ds.Tables["~Products"];

                            data = new List<XMLInOut.DkiDbStruct>(src_tbl.Rows.Count);
                            foreach (DataRow row in src_tbl.Rows)
                            {
                                XMLInOut.DkiDbStruct fitting = new XMLInOut.DkiDbStruct();
                                fitting.Init();
                                // Columns that do not map to a named field are collected as
                                // name/value pairs. They end up in the entry's extra list.
                                List<string[]> table_extra = new List<string[]>(src_tbl.Columns.Count);
                                foreach (DataColumn dc in src_tbl.Columns)
                                {
                                    // A failure in one column is swallowed, so the rest of the row
                                    // is still read. The field for that column keeps the value
                                    // Init gave it.
                                    try
                                    {
                                        int col_no = dc.Ordinal;
                                        if (dc.ColumnName == FTConst.DKIPartNumber)
                                        {
                                            fitting.partno = row.ItemArray[col_no].ToString();
                                        }
                                        else if (dc.ColumnName == FTConst.DKISymbolName)
                                        {
                                            fitting.sym = row.ItemArray[col_no].ToString();
                                        }
                                        else if (dc.ColumnName == FTConst.DKIDescription)
                                        {
                                            fitting.descrip = row.ItemArray[col_no].ToString();
                                        }
#if OTHER_VERSION // left out: DkiDbStruct fields of another version (opctag, link_address, link_host, toPLeather) and FTConst.SPEC_SHT_*/IsValidTag: no twin in this model
                                        else if (dc.ColumnName == FTConst.SPEC_SHT_OPCTAG)
                                        {
                                            // A fresh single-element list is created for each OPC
                                            // tag column. If a row had more than one such column,
                                            // only the last one would be kept.
                                            fitting.opctag = new List<XMLInOut.DkiDbStruct.OpcTag>(1);
                                            XMLInOut.DkiDbStruct.OpcTag tag = new XMLInOut.DkiDbStruct.OpcTag();
                                            tag.linktag = row.ItemArray[col_no].ToString();
                                            fitting.opctag.Add(tag);
                                        }
#endif
                                        else if (dc.ColumnName == FTConst.DKIType)
                                        {
                                            fitting.type = row.ItemArray[col_no].ToString();
                                        }
#if OTHER_VERSION // left out: DkiDbStruct fields of another version (opctag, link_address, link_host, toPLeather) and FTConst.SPEC_SHT_*/IsValidTag: no twin in this model
                                        else if (dc.ColumnName == FTConst.SPEC_SHT_LINK_ADDRESS)
                                        {
                                            fitting.link_address = row.ItemArray[col_no].ToString();
                                        }
                                        else if (dc.ColumnName == FTConst.SPEC_SHT_LINK_HOST)
                                        {
                                            fitting.link_host = row.ItemArray[col_no].ToString();
                                        }
                                        else if (dc.ColumnName == FTConst.SPEC_SHT_TOPLEATHER)
                                        {
                                            double d;
                                            // A value that does not parse as a double is not lost.
                                            // It is kept as an extra field under the column's own
                                            // name.
                                            if (double.TryParse(row.ItemArray[col_no].ToString(), out d))
                                            {
                                                fitting.toPLeather = d;
                                            }
                                            else
                                            {
                                                table_extra.Add(new string[] { dc.ColumnName, row.ItemArray[col_no].ToString() });
                                            }
                                        }
#endif
                                        else
                                        {
                                            string ename = dc.ColumnName;
                                            string eval = row.ItemArray[col_no].ToString();
#if OTHER_VERSION // left out: DkiDbStruct fields of another version (opctag, link_address, link_host, toPLeather) and FTConst.SPEC_SHT_*/IsValidTag: no twin in this model
                                            // Columns that carry a "link-type" extended property
                                            // and are not a valid tag name get the field prefix.
                                            // Other columns keep their raw name.
                                            if (!string.IsNullOrEmpty(ename) && (dc.ExtendedProperties != null &&
                                                dc.ExtendedProperties.ContainsKey("link-type") && !FTConst.IsValidTag(ename)))
                                            {
                                                ename = FTConst.SPEC_SHT_FIELD_PFX + ename;
                                            }
#endif
                                            table_extra.Add(new string[] { ename, eval });
                                        }
                                    }
                                    catch { }
                                }
                                // Rows with an empty or missing part number are dropped, so the
                                // list can be shorter than the row count. Adding the entry before
                                // setting extra is fine, because the same object is updated either
                                // way.
                                if (fitting.partno != null && fitting.partno.Length > 0)
                                {
                                    data.Add(fitting);
                                    fitting.rows = table_extra;
                                }
                            }

                            // The cache is rewritten after every XML import. A failed write is
                            // ignored, and the data just parsed is still returned.
                            try
                            {
                                GalriVia.XMLInOut xml_io = new XMLInOut(null);
                                xml_io.AppName = AppName;
                                xml_io.app_version = _f1a2e_;
                                xml_io.XMLWriteDkiDb(data, null, db_filename, false);
                            }
                            catch { }
                        }
                        catch
                        {
                            // Any failure while reading the XML shows the file name to the user
                            // and returns null.
                            this.ShowMessage(file_name);
                            data = null;
                        }
                    }
                    if (data != null)
                    {
                        // The category is the file name without its extension, so "Valves.xml"
                        // gives "Valves". It is applied to cached and freshly parsed entries
                        // alike.
                        string category_name = Path.GetFileNameWithoutExtension(file_name);
                        foreach (XMLInOut.DkiDbStruct fitting in data)
                        {
                            fitting._f3a00_ = category_name;
                        }
                    }
                }
            }
            catch
            {
                data = null;
            }
            return data;
        }

        /// <summary>
        /// The wheel event goes to the drawing under the cursor first. The form's default handling
        /// only runs when no child form or child set takes it.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!ZoomChildFormOnMouseWheel(e))
            {
                base.OnMouseWheel(e);
            }
        }
        /// <summary>
        /// Returns true only if a child form or child set under the screen cursor handled the
        /// wheel. A child form is checked before a child set, and any exception counts as not
        /// handled.
        /// </summary>
        public bool ZoomChildFormOnMouseWheel(MouseEventArgs e)
        {
            try
            {
                ChildForm cf = FormOverControl(System.Windows.Forms.Cursor.Position);
                if (cf != null)
                {
                    return cf._fe7b_(e);
                }
                else
                {
                    ChildSet cs = ChildSetOverControl(System.Windows.Forms.Cursor.Position);
                    if (cs != null)
                    {
                        return cs._fe7b_(e);
                    }
                }

            }
            catch { }
            return false;
        }

        /// <summary>
        /// Docks a side form into one of the two side panels. _f3cd_ is the left panel and _fd08_
        /// the right one. The method sets the matching menu checks, marks the form's type for that
        /// side in _f1aa9_, hides the other forms in the panel and shows this one.
        /// </summary>
        public void ShowChildForm(Form child_frm, Panel panel)
        {
            try
            {
                if (child_frm != null)
                {
                    // The form leaves any MDI parent and stops being a top-level window before it is
                    // reparented into the panel (Mono takes no form with an MDI parent into a panel).
                    child_frm.MdiParent = null;
                    child_frm.TopLevel = false;

                    panel.Controls.Add(child_frm);
                    child_frm.Parent = panel;
                    child_frm.ShowInTaskbar = false;
                    child_frm.Dock = DockStyle.Fill;

                    // This second Contains check guards against the Parent assignment having
                    // removed the form from the panel's controls.
                    if (!panel.Controls.Contains(child_frm))
                    {
                        panel.Controls.Add(child_frm);
                    }

                    child_frm.FormBorderStyle = FormBorderStyle.None;
                    // Nor an icon: Mono frames a form that hides its icon (ShowIcon false) even without a border, and a
                    // panel narrower than that frame leaves the form a negative width that Mono takes for a user's resize.
                    child_frm.ShowIcon = true;

                    // Each panel gets back its own stored width before the form is sized to fill
                    // it.
                    if (panel == _f3cd_)
                    {
                        panel.Width = _f1b6a_;
                    }
                    if (panel == _fd08_)
                    {
                        panel.Width = _f1b6b_;
                    }

                    child_frm.Width = panel.Width;
                    panel.Visible = true;
                    if (panel == _f3cd_)
                    {
                        // The check marks are set for every docked form, not only for a match.
                        // Docking a different form type into a panel clears the marks of the other
                        // types.
                        this.LeftLibraryButton.Checked = child_frm is ChildForm;
                    }

                    if (panel == _fd08_)
                    {
                        this.RightLibraryButton.Checked = child_frm is ChildForm;
                    }

                    if (child_frm is ChildForm)
                    {
                        if (panel == _f3cd_)
                        {
                            LeftLibraryButton.Enabled = this.LeftLibraryButton.Visible =
                                this._f21c7_.Visible = true;
                            // The form's Tag holds the menu item that belongs to it on that side.
                            child_frm.Tag = this.LeftLibraryButton;
                            _f1aa9_.left_to_toolbar = true;
                        }
                        if (panel == _fd08_)
                        {
                            RightLibraryButton.Enabled = this.RightLibraryButton.Visible =
                                this._f21f7_.Visible = true;
                            child_frm.Tag = this.RightLibraryButton;
                            _f1aa9_.right_to_toolbar = true;
                        }
                    }

                    if (panel == _f3cd_)
                    {
                        this.LeftCircuitButton.Checked = child_frm is ChildSensorSet;
                    }

                    if (panel == _fd08_)
                    {
                        this.RightCircuitButton.Checked = child_frm is ChildSensorSet;
                    }

                    if (child_frm is ChildSensorSet)
                    {
                        if (panel == _f3cd_)
                        {
                            this.LeftCircuitButton.Enabled = this.LeftCircuitButton.Visible =
                                this._f21c9_.Visible = true;
                            child_frm.Tag = this.LeftCircuitButton;
                            _f1aa9_.left_to_sensorbar = true;
                        }
                        if (panel == _fd08_)
                        {
                            this.RightCircuitButton.Enabled = this.RightCircuitButton.Visible =
                                this._f21fa_.Visible = true;
                            child_frm.Tag = this.RightCircuitButton;
                            _f1aa9_.right_to_sensorbar = true;
                        }
                    }

                    if (panel == _f3cd_)
                    {
                        this._f2279_.Checked = child_frm is ChildFSearchProp;
                    }

                    if (panel == _fd08_)
                    {
                        this.RightRlaButton.Checked = child_frm is ChildFSearchProp;
                    }

                    if (child_frm is ChildFSearchProp)
                    {
                        if (panel == _f3cd_)
                        {
                            this._f2279_.Enabled = this._f2279_.Visible =
                                this._f21fb_.Visible = true;
                            child_frm.Tag = this._f2279_;
                            _f1aa9_.left_to_searchbar = true;
                        }
                        if (panel == _fd08_)
                        {
                            this.RightRlaButton.Enabled = this.RightRlaButton.Visible =
                                this._f21fb_.Visible = true;
                            child_frm.Tag = this.RightRlaButton;
                            _f1aa9_.right_to_searchbar = true;
                        }
                    }

                    // hide all other child frames
                    foreach (Form frm in panel.Controls)
                    {
                        if (frm != child_frm)
                        {
                            frm.Hide();
                        }
                    }

                    child_frm.Show();
                    if (panel == _f3cd_)
                    {
                        this.buttonClosePanel.Show();
                        toolStripLeft.Show();
                    }
                    if (panel == _fd08_)
                    {
                        this.buttonPageDivider.Show();
                        toolStripRight.Show();
                    }
                    UpdateMasterFolder();
				}
			}
			catch {}
		}

        public static void SetChildFormSysMenu(Form child_frm)
        {
            child_frm.Icon = GalriVia.SharedResources.app_icon;
            child_frm.ShowIcon = true;
            child_frm.ShowInTaskbar = true;
        }

        /// <summary>
        /// Turns a docked side form into a floating tool window at the same screen position. It
        /// clears that type's flags in _f1aa9_ for both sides, then shows the next form still
        /// enabled for that panel, or hides the panel's container if none is left.
        /// </summary>
        public void DetachChildForm(Form child_frm, Panel  panel)
        {
            try
            {
                if (child_frm != null)
                {
                    // detach the child form from within a parent panel
                    if (child_frm.Parent == panel)
                    {
                        // The screen position is taken while the form is still parented, so it
                        // floats where it was docked.
                        Point p = panel.PointToScreen(child_frm.Location);

                        child_frm.Parent = null;
                        child_frm.MdiParent = new ChildFormParent();
                        child_frm.Tag = null;
                        child_frm.MdiParent = null;
                        child_frm.Location = p;

                        if (panel.Controls.Contains(child_frm))
                        {
                            panel.Controls.Remove(child_frm);
                        }

                        SetChildFormSysMenu(child_frm);

                        if (panel == _f3cd_)
                        {
                            if (child_frm is ChildForm)
                            {
                                this.LeftLibraryButton.Enabled = false;
                                this.LeftLibraryButton.Checked = false;
                                // Detaching clears the docked flag for both sides of that form
                                // type, not only for the panel it left.
                                _f1aa9_.left_to_toolbar = _f1aa9_.right_to_toolbar = false;
                            }
                            if (child_frm is ChildSensorSet)
                            {
                                this.LeftCircuitButton.Enabled = false;
                                this.LeftCircuitButton.Checked = false;
                                _f1aa9_.left_to_sensorbar = _f1aa9_.right_to_sensorbar = false;
                            }
                            if (child_frm is ChildFSearchProp)
                            {
                                this._f2279_.Enabled = false;
                                this._f2279_.Checked = false;
                                _f1aa9_.left_to_searchbar = _f1aa9_.right_to_searchbar = false;
                            }
                            // The fallback order is toolbar, then sensor set, then search form,
                            // depending on which menu items are still enabled for this side.
                            if (this.LeftLibraryButton.Enabled)
                            {
                                this.ShowChildForm(libraryWindow, panel);
                            }
                            else if (this.LeftCircuitButton.Enabled)
                            {
                                this.ShowChildForm(_f1a93_, panel);
                            }
                            else if (this._f2279_.Enabled)
                            {
                                this.ShowChildForm(this._f1a94_, panel);
                            }
                            else
                            {
                                this.buttonClosePanel.Hide();
                            }
                            if (child_frm.WindowState != FormWindowState.Normal)
                            {
                                child_frm.WindowState = FormWindowState.Normal;
                            }
                        }

                        if (panel == _fd08_)
                        {
                            if (child_frm is ChildForm)
                            {
                                this.RightLibraryButton.Enabled = false;
                                this.RightLibraryButton.Checked = false;
                                _f1aa9_.left_to_toolbar = _f1aa9_.right_to_toolbar = false;
                            }
                            if (child_frm is ChildSensorSet)
                            {
                                this.RightCircuitButton.Enabled = false;
                                this.RightCircuitButton.Checked = false;
                                _f1aa9_.left_to_sensorbar = _f1aa9_.right_to_sensorbar = false;
                            }
                            if (child_frm is ChildFSearchProp)
                            {
                                this.RightRlaButton.Enabled = false;
                                this.RightRlaButton.Checked = false;
                                _f1aa9_.left_to_searchbar = _f1aa9_.right_to_searchbar = false;
                            }
                            if (this.RightLibraryButton.Enabled)
                            {
                                this.ShowChildForm(libraryWindow, panel);
                            }
                            else if (this.RightCircuitButton.Enabled)
                            {
                                this.ShowChildForm(_f1a93_, panel);
                            }
                            else if (this.RightRlaButton.Enabled)
                            {
                                this.ShowChildForm(this._f1a94_, panel);
                            }
                            else
                            {
                                this.buttonPageDivider.Hide();
                            }
                            if (child_frm.WindowState != FormWindowState.Normal)
                            {
                                child_frm.WindowState = FormWindowState.Normal;
                            }
                        }
                        UpdatePanelLayout();

                        child_frm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                        // The floating location and size are stored under slots picked by the
                        // form's type. ChildForm uses left_child, ChildSensorSet uses right_child
                        // and ChildFSearchProp uses sensors_child, whichever panel the form came
                        // from.
                        if (child_frm is ChildForm)
                        {
                            _f1aa9_.left_child_loc = child_frm.Location;
                            _f1aa9_.left_child_size = child_frm.Size;
                        }

                        if (child_frm is ChildSensorSet)
                        {
                            _f1aa9_.right_child_loc = child_frm.Location;
                            _f1aa9_.right_child_size = child_frm.Size;
                        }

                        if (child_frm is ChildFSearchProp)
                        {
                            _f1aa9_.sensors_child_loc = child_frm.Location;
                            _f1aa9_.sensors_child_size = child_frm.Size;
                        }

                        child_frm.Activate();
                        child_frm.BringToFront();
                    }
                    UpdateMasterFolder();
                }
            }
            catch { }
        }

        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Tab changes are ignored while _f1a92_ is set.
            if (this._f1a92_ == false)
            {
                try
                {
                    if (tabControl1.SelectedTab != null)
                    {
                        string SelectedFileres = tabControl1.SelectedTab.ToolTipText;
                        // A tab is matched to its drawing by the id in its Tag first, and by the
                        // file path in its tooltip if that fails. The drawing is only activated if
                        // it is not already the current one.
                        ChildSet cs = GetChildSetById((long)tabControl1.SelectedTab.Tag);
                        if (cs == null)
                        {
                            cs = GetChildSetBySelectedTab(SelectedFileres);
                        }
                        if (cs != null && cs != this._f1aca_)
                        {
                            cs.Activate();
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Stores the text and shows it in either the classic status bar or the ribbon bar item.
        /// The text is returned unchanged so callers can chain the call.
        /// </summary>
        public string UpdateStatus( string text )
		{
            try
            {
                this._f1c9e_ = text;
                if (_f1aa9_.classic_ui)
                {
                    toolStripStatusLabelInfo1.Text = text;
                }
                else if (_f1a54_ != null)
                {
                    _f1a54_.SetCaption(barEditItemInfo1, text);
                }
                RefreshStatusBar();
            }
            catch { }
			return text;
		}

        /// <summary>
        /// Same as UpdateStatus, but for the second status field. The text is not stored and the
        /// status bar is not refreshed.
        /// </summary>
        public string UpdateStatusPN(string text)
        {
            try
            {
                if (_f1aa9_.classic_ui)
                {
                    toolStripStatusLabelInfo2.Text = text;
                }
                else if (_f1a54_ != null)
                {
                    _f1a54_.SetCaption(barEditItemInfo2, text);
                }
            }
            catch { }
            return text;
        }

        private void MainFrame_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // Any number of files and folders can be dropped at once. Existing files are
                    // loaded and existing folders are opened in the folder browser. Paths that are
                    // neither are skipped.
                    string[] files = (string [])e.Data.GetData(DataFormats.FileDrop);

                    foreach (string f in files)
                    {
                        try
                        {
                            if (File.Exists(f))
                            {
                                bool isDkiDb;
                                // The flag passed here is true only when a single item was
                                // dropped. Loaded product catalogues are kept out of the
                                // recent-file list.
                                if ((ProcessFileLoad(f, out isDkiDb, files.Length < 2, true, null) != null) && (!isDkiDb))
                                {
                                    UpdateRecentFileList(f, false);
                                }
                            }
                            else if (Directory.Exists(f))
                            {
                                libraryWindow.OpenDirFolder(f);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The first failing file stops the whole drop, and the files after it
                            // are not processed.
                            this.ShowMessage(ex.Message);
                            return;
                        }
                    }
                }
            }
            catch { }
        }

        private void MainFrame_DragEnter(object sender, DragEventArgs e)
        {
            // Bitmaps are accepted on drag enter, but DragDrop only acts on the file-drop format.
            if (e.Data.GetDataPresent(DataFormats.Bitmap) ||
                e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }        
        }

        private void toolStripFileOpenButton_Click(object sender, System.EventArgs e)
        {
            // When the V6 feature is enabled the shared open routine is used. Otherwise the custom
            // preview dialog is used.
            if (GalriVia.SharedResources.IsFeatureEnabled(GalriVia.SharedResources.FeatureId.FluidDrawV6))
            {
                this.OpenFile(true);
            }
            else
            {
                GalriVia.UIFileDialog fd = new GalriVia.UIFileDialog(new GalriVia.XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(_f132f_)._f3c82_), false, "");
                fd.ControlScrollBarStyle = GalriVia.Controls.OptionControlPosition.Bottom;
                fd.ControlStartPage = this._f1aa9_._f2370_;
                fd.OpenFileDlg.InitialDirectory = this.GetBrowseDirectory(".CIRC");
                fd.OpenFileDlg.AddExtension = true;
                fd.OpenFileDlg.Filter = GalriVia.SharedResources.TransProg("~FileTypeCircuitFiles") + " (*.circ;*.ct)|*.circ;*.ct|" +
                    GalriVia.SharedResources.TransProg("~FileTypeDXFFiles") + " (*.dxf)|*.dxf|" +
                    GalriVia.SharedResources.TransProg("~FileTypeImageFiles") + "|*.jpg;*.jpeg;*.jpe;*.bmp;*.gif;*.tif;*.tiff;*.png|" +
                    GalriVia.SharedResources.TransProg("~FileTypeProjectFiles") + " (*.prj)|*.prj|" +
                    GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
                DialogResult dr = fd.ShowDialog(this);
                // The file name and filter are read before Dispose, because the dialog is no
                // longer usable afterwards. The filter choice is kept even when the user cancels.
                string filename = fd.OpenFileDlg.FileName;
                this._f1aa9_._f2370_ = fd.ControlStartPage;
                fd.Dispose();
                if (dr == DialogResult.OK)
                {
                    this.SetBrowseDirectory(filename);
                    bool isDkiDb;
                    if (ProcessFileLoad(filename, out isDkiDb, true, true, null) != null)
                    {
                        if (!isDkiDb)
                        {
                            UpdateRecentFileList(filename, false);
                        }
                    }
                }
            }
		}

		public void toolStripStatusBarZoomInButton_Click(object sender, System.EventArgs e)
		{
			ChildSet currentChildSet = this._f1aca_;
			if (currentChildSet != null)
			{
				currentChildSet.ZoomIn(false);
			}
		}

		public void toolStripStatusBarZoomOutButton_Click(object sender, System.EventArgs e)
		{
			ChildSet currentChildSet = this._f1aca_;
			if (currentChildSet != null)
			{
				currentChildSet.ZoomOut(false);
			}
		}

		public void toolStripStatusBarZoomFitButton_Click(object sender, System.EventArgs e)
		{
			ChildSet currentChildSet = this._f1aca_;
			if (currentChildSet != null)
			{
				currentChildSet.FitToWindow();
			}
		}

        public void toolStripStatusBarPrintButton_Click(object sender, System.EventArgs e)
        {
			ChildSet currentChildSet = this._f1aca_;
			if (currentChildSet != null)
			{
				try
				{
					_f1e68_(sender, e);
				}
				catch {}
			}
        }

        /// <summary>
        /// Applies the zoom typed or picked in the combo box. If the text matches the last entry in
        /// the list, the drawing is fitted to the window. Otherwise the leading number is read as a
        /// percentage, so "150 %" becomes 1.5, and an out-of-range or unreadable value turns the
        /// text red.
        /// </summary>
        private void UpdateToolbarComboBoxZoom()
        {
            try
            {
                string ss = this.toolStripCmbBoxSelPct.Text;
                if (ss.ToUpperInvariant() == this.toolStripCmbBoxSelPct.Items[this.toolStripCmbBoxSelPct.Items.Count - 1].ToString().ToUpperInvariant())
                {
                    if (this._f1aca_ != null)
                    {
                        this._f1aca_.FitToWindow();
                    }
                    return;
                }
                ss = ss.Replace("%", "");
                string[] StringToParse = ss.Split(new char[] { ' ' });
                try
                {
                    if (this._f1aca_ != null)
                    {
                        // float.Parse uses the current culture. The value is scaled up on high-DPI
                        // screens, so the percentage shown stays relative to the screen. For
                        // example, 100 at a scale of 1.5 becomes 150.
                        double f = float.Parse(StringToParse[0]);
                        if (SharedResources.dpi_scale > 1.05)
                        {
                            f *= SharedResources.dpi_scale;
                        }
                        // The lower bound is exclusive and the upper bound is inclusive, both
                        // given in percent of the active drawing's scale limits.
                        if ((f > (this._f1aca_.minScale * 100d)) &&
                            (f <= (this._f1aca_.maxScale * 100d)))
                        {
                            this._f1aca_.Zoom(f / 100d, false);
                            toolStripCmbBoxSelPct.ForeColor = SystemColors.ControlText;
                        }
                        else
                        {
                            this.toolStripCmbBoxSelPct.ForeColor = Color.Red;
                        }
                    }
                }
                catch
                {
                    this.toolStripCmbBoxSelPct.ForeColor = Color.Red;
                }
            }
            catch
            {
                this.toolStripCmbBoxSelPct.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// This is the reverse of the combo box parsing. The zoom factor is divided by the DPI
        /// scale and cut down to a whole percentage, so 1.5 at a scale of 1.5 shows "100 %". The
        /// text is only written when it changes, and that also clears the red error colour.
        /// </summary>
        public bool UpdateToolbarPctZoom(double _zoomx)
        {
            //zoom factor corrected for high resolution displays:
            if (SharedResources.dpi_scale > 1.05)
            {
                _zoomx /= SharedResources.dpi_scale;
            }
            int ix = (int)(_zoomx * 100d);
            string neotime = ix.ToString() + " %";
            if (this.toolStripCmbBoxSelPct.Text != neotime)
            {
                toolStripCmbBoxSelPct.ForeColor = SystemColors.ControlText;
                this.toolStripCmbBoxSelPct.Text = neotime;
            }
            return true;
        }

        private void toolStripCmbBoxSelPct_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateToolbarComboBoxZoom();
        }

        private void toolStripCmbBoxSelPct_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies the typed zoom, and marking it handled stops the key from going on to
            // the form.
            if (e.KeyChar == '\r')
            {
                this.UpdateToolbarComboBoxZoom();
                e.Handled = true;
            }
        }

        private void toolStripCmbBoxSelPct_KeyDown(object sender, EventArgs e)
        {
            // Any key resets the error colour, so red only ever shows the outcome of the last
            // applied value.
            toolStripCmbBoxSelPct.ForeColor = SystemColors.ControlText;
        }

        private void toolStripNewWindowButton_Click(object sender, EventArgs e)
		{
            this.NewWindow();
        }

        /// <summary>
        /// Opens another view of the active drawing's document, using the lowest window number not
        /// already taken by its views. Returns null if there is no active document or if creating
        /// the view fails.
        /// </summary>
        private ChildSet NewWindow()
        {
            ChildSet new_cs = null;
            try
            {
                ChildSet last_cs = this._f1aca_;
                if (last_cs != null && last_cs.document != null)
                {
                    ChildSet[] doc_sets = GetChildSetsOfDocument(last_cs.document);
                    if (doc_sets != null)
                    {
                        // The search covers the count of existing views plus MaxLRUItems numbers.
                        // If every number is taken, no view is created.
                        for (int window_no = 1; window_no < doc_sets.Length + MaxLRUItems; window_no++)
                        {
                            bool in_use = false;
                            foreach (ChildSet cs in doc_sets)
                            {
                                if (cs.window_no == window_no)
                                {
                                    in_use = true;
                                    break;
                                }
                            }
                            if (!in_use)
                            {
                                new_cs = new ChildSet(this, last_cs.document);
                                try
                                {
                                    new_cs.window_no = window_no;
                                    new_cs.SetCaption();
                                    DrawingViews.Add(new_cs);
                                    new_cs.InitializeView();
                                    try
                                    {
                                        // Activation is suppressed while the view is shown, so
                                        // showing it does not take over as the active drawing. The
                                        // finally block restores it even if Show throws.
                                        new_cs.suppress_activation = true;
                                        if (last_cs.WindowState == FormWindowState.Maximized)
                                        {
                                            new_cs.Show();
                                            new_cs.WindowState = FormWindowState.Maximized;
                                        }
                                        else
                                        {
                                            new_cs.Show();
                                        }
                                    }
                                    finally
                                    {
                                        new_cs.suppress_activation = false;
                                    }
                                    if (last_cs._fdce_ == ChildSet.ViewKind._e48_)
                                    {
                                        new_cs.SwitchView(ChildSet.ViewKind._e48_, false);
                                    }
                                    break;
                                }
                                catch
                                {
                                    // A view that fails partway is closed. It may already be in
                                    // the DrawingViews list at that point.
                                    new_cs.Close();
                                    break;
                                }
                            }
                        }
                        UpdateMasterFolder();
                    }
                }
            }
            catch { }
            return new_cs;
        }

        #region Software Update Check

        /// <summary>
        /// Display message box that asks for verification and then update software.
        /// </summary>
        public void ShowUpdateResults(object state, EventArgs myEventArgs)
        {
            // Shown when a symbol update is ready and no download failure is flagged. If the files
            // are not downloaded yet, it offers to download them. If they are downloaded, it
            // offers to install them, and declining deletes the download folder.
            if (IsDataUpdateAvailable && !IsOffline)
            {
                string add_info = "\n" + GalriVia.SharedResources.TransProg("~CurrentVersion") + ": " + this.ss_downloader.CurrentVersion2 + "\n";
                if (!string.IsNullOrEmpty(ss_downloader.CurrentVersion))
                {
                    add_info += GalriVia.SharedResources.TransProg("~InstalledVersion") + ": " + this.ss_downloader.CurrentVersion + "\n";
                }
                // The available and complete flags are reset before the dialog is shown, so the
                // same result is not offered twice.
                ss_downloader.update_available = false;
                if (!ss_downloader.download_complete)
                {
                    DialogResult dr = this.ShowMessage(GalriVia.SharedResources.TransProg("~MessageNewSymbolUpdateAvailable") + add_info +
                        GalriVia.SharedResources.TransProg("~QuestionDownloadNewUpdateNow"), AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dr == DialogResult.Yes)
                    {
                        try
                        {
                            this.ss_downloader.InstallSymbols(true);
                        }
                        catch { }
                    }
                }
                else
                {
                    this.ss_downloader.download_complete = false;
                    
                    DialogResult dr = this.ShowMessage(GalriVia.SharedResources.TransProg("~MessageNewSymbolUpdateAvailable") +
                        add_info + GalriVia.SharedResources.TransProg("~QuestionInstallNewUpdateNow"), AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dr == DialogResult.Yes)
                    {
                        dr = this.ShowMessage(GalriVia.SharedResources.TransProg("~MessageUpdateSuccessfullyInstalled") + "\n" +
                            GalriVia.SharedResources.TransProg("~QuestionRestartProgramNow"), AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        {
                            if (dr == DialogResult.Yes)
                            {
                                // Confirming the restart sets _f1a73_ to null and _f1aa7_ to true
                                // before Close.
                                this._f1a73_ = null;
                                this._f1aa7_ = true;
                                this.Close();
                                return;
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            if (Directory.Exists(GalriVia.SharedResources.update_path))
                            {
                                Directory.Delete(GalriVia.SharedResources.update_path, true);
                            }
                        }
                        catch { }
                    }
                }
            }
            else if (this.ss_downloader.return_halted == false && IsOffline)
            {
                // The failed flag is cleared so the failure is reported only once. It is only
                // reported when the download was not halted.
                ss_downloader.download_failed = false;

                this.ShowMessage(GalriVia.SharedResources.TransProg("~UpdateFilesCannotBeDownloaded") + Environment.NewLine + ss_downloader.return_reason,
                    AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (!string.IsNullOrEmpty(ss_downloader.imx_xml_message))
                {
                    ShowIMXMessagesDlg imx_dlg = new ShowIMXMessagesDlg(ss_downloader.imx_xml_message);
                    imx_dlg.ShowDialog();
                }
            }
#if OTHER_VERSION // left out: DoKeepAlive of another version (no twin in this model)
            //
            this.DoKeepAlive();
#endif
        }

        #endregion

        /// <summary>
        /// Called while the licence link is lost. It escalates with the seconds since
        /// rla.login_dlg_time: a warning after 120 s, an error after 360 s, and a final warning
        /// after 720 s. After that final warning the form closes if more than 360 s have passed.
        /// Returns true only when the form was closed.
        /// </summary>
        private bool ReloginDialog(ReloginAgent rla)
        {
            DateTime login_dlg_now = DateTime.Now;
            TimeSpan login_dlg_sub = login_dlg_now.Subtract(rla.login_dlg_time);
            double login_dlg_ts = login_dlg_sub.TotalSeconds;
            // The final stage needs both earlier warnings to have been shown. After it, both flags
            // are cleared, so the whole sequence can run again.
            if (login_dlg_ts > 720d && _f1cb4_ &&
                _f1cb5_)
            {
                // stop timer during final timeout confirmation
                _f1b67_.Stop();
                this.ShowMessage(this, GalriVia.SharedResources.TransProg("~MessageNoLicenseConnectorWarning") + Environment.NewLine +
                GalriVia.SharedResources.TransProg("~MessageNoLicenseConnectorFinalWarning"), AppName,
                MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The elapsed time is measured again after the modal message, because the user may
                // have kept it open for a long time.
                login_dlg_now = DateTime.Now;
                login_dlg_sub = login_dlg_now.Subtract(rla.login_dlg_time);

                // This always holds once the 720 s stage has been reached, so closing follows the
                // final warning.
                if (login_dlg_sub.TotalSeconds > 360d)
                {
                    this.Close();
                    return true;
                }

                _f1b67_.Start();
                _f1cb4_ = _f1cb5_ = false;
                return false;
            }
            // must permit user some time to take action here...
            if (login_dlg_ts > 120d && !_f1cb4_)
            {
                // stop timer during 2min timeout confirmation
                _f1b67_.Stop();
                this.ShowMessage(this, GalriVia.SharedResources.TransProg("~MessageNoLicenseConnectorWarning"), AppName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                _f1cb4_ = true;
                _f1b67_.Start();
            }
            if (login_dlg_ts > 360d && _f1cb4_ &&
                !_f1cb5_)
            {
                // stop timer during 6min timeout
                _f1b67_.Stop();
                this.ShowMessage(this, GalriVia.SharedResources.TransProg("~MessageNoLicenseConnectorWarning") + Environment.NewLine +
                    GalriVia.SharedResources.TransProg("~MessageNoLicenseConnectorInfo"), AppName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                _f1cb5_ = true;
                _f1b67_.Start();
            }
            return false;
        }
	}
}
