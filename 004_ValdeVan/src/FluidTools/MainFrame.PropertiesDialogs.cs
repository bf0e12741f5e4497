using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using GalriVia;
using static GalriVia.AdoDb;
using ManageDataBase;
#if OTHER_VERSION // left out: another version's namespace (no twin in this model)
using DKIDBCtrl;
#endif
using System.Xml.Linq;
using System.Windows.Forms;

namespace FluidTools
{ 
    public partial class MainFrame : Form
    {
    #region Symbol properties
    public void OpenNodeProps(FTProject Project, FTTreeNode node, string selected_row, ProjectNodePropertiesDialog.DialogTab selected_tab, Form ParentDlg)
    {
        try
        {
            if (Project == null)
                return;

            // Nothing opens unless IsEditAllowed accepts the project.
            if (!IsEditAllowed(Project, null, true))
                return;

            if (node != null)
            {
                ManageProductDataBase mngd_prod_db = null;

                var prj_comp_lib = SharedResources.GetTranslationTable(node, Project);
                string prj_comp_lib_path = prj_comp_lib != null ? prj_comp_lib.lang_file : null;

                FTCircuit lib_ref_circuit = _f1aca_ != null ? _f1aca_._fdac_ : null;

                mngd_prod_db = new ManageProductDataBase(_f132f_, _f1ab3_, GetInitialDirectory, SetInitialDirectory, libraryWindow.AddLibraryTab, libraryWindow.FindLibraryByFileName, libraryWindow._f1351_, _f1a5f_, true, _f11f2_, prj_comp_lib_path, AppName, _f1a2e_, lib_ref_circuit, _f1aa9_._f2320_, libraryWindow.StandardSymbolTree, _f1aa9_._f147e_, _f1aa9_._f233b_, _f1aa9_._f233a_, _f1aa9_._f2338_, _f1aa9_._f2339_);
                ProjectNodePropertiesDialog dlg = new ProjectNodePropertiesDialog(null, node, Project, _f132f_, this, selected_tab, selected_row, _f11f2_, _f1ab3_._f1ab0_.ToArray(), mngd_prod_db);

                if (dlg.ShowDialog(ParentDlg) == DialogResult.OK)
                {
                    _f1a93_._f1d74_(Project);
                    new XMLInOut(_f132f_);

                    Project._f2f49_ = true;
                    Project._f43bb_(node, _f132f_);

                    // A language change reloads the language list; when loading fails, the node
                    // keeps the new language but its texts are not refreshed.
                    if (dlg._f263e_ != node._f22fb_)
                    {
                        node._f22fb_ = dlg._f263e_;
                        string lang = node._f22fb_ ?? _f1aa9_._f22fb_;

                        if (LoadDKIDBList(lang))
                            Project.UpdateNodeTranslations(node, _f229d_[lang], lang);
                    }

                    if (dlg._f29e7_ != node._f22fc_ || dlg._f29e8_ != node._f22fd_)
                    {
                        node._f22fc_ = dlg._f29e7_;
                        node._f22fd_ = dlg._f29e8_;

                        string co_lang = node._f22fc_ ?? _f1aa9_._f22fc_;
                        string cl_lang = node._f22fd_ ?? _f1aa9_._f22fd_;

                        // A null node value falls back to the application default before the
                        // lookup.
                        var cm_info = SharedResources.GetTranslationTable(cl_lang, co_lang, Project != null ? Project.file_name : null);
                        Project.UpdateNodeTranslations(node, cm_info);
                    }

                    Project._f2e3c_(node);

                    UpdateAutomaticData(Project);

                    try
                    {
                        foreach (FTCircuit circ in Project.circuit_tree)
                            UpdateCaptions(circ);
                    }
                    catch { }

                    string file_name = node.drawing_frame.file_name;

                    // The "|" form names a circuit inside a project; any other path is opened as a
                    // file.
                    if (dlg.ApplyToChildren && file_name != null)
                        if (file_name.Contains("|"))
                        {
                            OpenCircuitInProject(file_name);
                        }
                        else
                        {
                            if (OpenDocument(file_name, out bool _, true, true) is DrawingView tb)
                                tb._fdac_?._f2f5d_();
                        }

                    Project.SetChangedFlag(null);

                    UpdateLayerControl();
                    _f1aeb_();
                    UpdateProjectTabs();
                }
            }
        }
        catch { }
    }

    public void OpenNodeProps(FTProject Project, FTTreeNode node)
    {
        OpenNodeProps(Project, node, node?._f22fd_, ProjectNodePropertiesDialog.DialogTab._e82_, this);
    }

    public void OpenNodeProps(FTProject Project, FTTreeNode node, string selected_row)
    {
        OpenNodeProps(Project, node, selected_row, ProjectNodePropertiesDialog.DialogTab._e82_, this);
    }


    public bool LoadDKIDBList(string lang)
    {
        // The wait box is a form and the worker reports to the thread that starts it, so a loader's worker thread (a
        // file read as a parts list) has both done on the UI thread, as its password dialog is (MainFrame.OpenDocuments.cs).
        if (this.InvokeRequired)
            return (bool)Invoke(new Func<string, bool>(LoadDKIDBList), new object[] { lang });

        // The key is checked twice because the worker may add it while the wait runs. Without the
        // key, or with a null list, the result is false.
        if (!_f229d_.ContainsKey(lang))
        {
            // When the worker is busy with another language, that run is awaited first; a new run
            // starts only once the worker is idle.
            if (_f1b33_.IsBusy && !_f1e8a_(ref _f1a85_))
                return false;

            if (!_f229d_.ContainsKey(lang) && !_f1b33_.IsBusy)
            {
                _f1b33_.RunWorkerAsync(lang);

                if (!_f1e8a_(ref _f1a85_))
                    return false;
            }
        }
        if (!_f229d_.ContainsKey(lang)) return false;
        if (_f229d_[lang] == null) return false;

        return true;
    }

    public void OpenCircuitProps(GalriVia.FTCircuit circ, ProjectNodePropertiesDialog.DialogTab activated_tab, string selected_attrib, System.Windows.Forms.Form ParentDlg)
    {
        try
        {
            if (circ != null)
            {
                // For _f2ecf_ circuits, _f1d57_ supplies the circuit to edit; null stops the edit.
                if (circ._f2ecf_)
                {
                    circ = _f1d57_(circ);
                    if (circ == null) return;
                }
                var project = _f1456_(circ);

                // A snapshot is taken here; on OK it becomes an undo action or is dropped by
                // _f3012_.
                circ._f2fb2_();

                string old_path = circ.file_name;
                string old_title = circ._f1292_;
                string old_body = circ._f1294_;
                string old_footer = circ._f1293_;
                string old_dsn_table_path = circ.drawing_frame.file_name;
                // An empty string stands for "no source", so the string comparisons below work
                // without null checks.
                if (old_dsn_table_path == null)
                    old_dsn_table_path = "";
                var old_designation_format = circ.designation_format.Clone();

                ManageProductDataBase mngd_prod_db = null;
                var circ_comp_lib = SharedResources.GetTranslationTable(circ, project);
                string circ_comp_lib_path = circ_comp_lib != null ? circ_comp_lib.lang_file : null;
                mngd_prod_db = new ManageProductDataBase(_f132f_, _f1ab3_, GetInitialDirectory, SetInitialDirectory, libraryWindow.AddLibraryTab, libraryWindow.FindLibraryByFileName, libraryWindow._f1351_, _f1a5f_, true, _f11f2_, circ_comp_lib_path, AppName, _f1a2e_, circ, _f1aa9_._f2320_, libraryWindow.StandardSymbolTree, _f1aa9_._f147e_, _f1aa9_._f233b_, _f1aa9_._f233a_, _f1aa9_._f2338_, _f1aa9_._f2339_);

                double old_scale = circ.basic_unit;

                GalriVia.PageDivisionData.DivisionMode old_page_shape = circ._f2edb_.divisionMode;
                string old_pagination = circ._f2edb_.ToString();

                var node = project == null || project.circuit_tree == null ? null : project.circuit_tree.FindFolderAndIndex(circ);

                ProjectNodePropertiesDialog dlg = new ProjectNodePropertiesDialog(circ, node, project, _f132f_, this, activated_tab, selected_attrib, _f11f2_, _f1ab3_._f1ab0_.ToArray(), mngd_prod_db);
                
                if (dlg.ShowDialog(ParentDlg) == DialogResult.OK)
                {
                    try
                    {
                        if (node != null)
                        {
                            bool found_dup_desc = true;
                            // Make the circuit description unique within the node
                            string core_descr = Regex.Replace(circ.description, @"_\d+$", "");
                            int index = 1;
                            // The loop restarts after every rename because the new name can
                            // collide with a circuit already checked. A trailing "_<digits>" is
                            // stripped first, so "Pump_2" colliding becomes "Pump_1", then
                            // "Pump_2", and so on, never "Pump_2_1". Comparison ignores case, and
                            // the circuit itself is skipped.
                            while (found_dup_desc)
                            {
                                found_dup_desc = false;
                                foreach (GalriVia.FTCircuit cc in node.Circuits)
                                {
                                    if (cc != circ && cc.description.ToLower() == circ.description.ToLower())
                                    {
                                        circ.description = core_descr + "_" + index;
                                        index += 1;
                                        found_dup_desc = true;
                                        break;
                                    }
                                }
                            }

                        }
                    }
                    catch { }

                    // Non-short-circuit "|" evaluates every comparison. Any change to scale,
                    // title, body, footer or designation format records an undo action; otherwise
                    // the snapshot taken before the dialog is discarded.
                    if (!GalriVia.FTCompare._f3bf1_(old_scale, circ.basic_unit) |
                        old_title != circ._f1292_ | old_body != circ._f1294_ | old_footer != circ._f1293_ |
                        !circ.designation_format.Equals(old_designation_format))
                    {
                        circ._f3009_("~ActionEditProperties", true);

                        // Only text and designation-format changes need the project-wide update; a
                        // scale-only change stops after recording the action.
                        if (old_title != circ._f1292_ | old_body != circ._f1294_ | old_footer != circ._f1293_ |
                            !circ.designation_format.Equals(old_designation_format))
                            circ._f2e3c_(project);
                    }
                    else circ._f3012_();

                    circ._f2f49_ = true;

                    if (circ._f2edb_.ToString() != old_pagination)
                    {
                        circ._f2ee1_ = true;
                    }

                    #region Shape Sheet Table File Name
                    string new_dsn_table_path = circ.drawing_frame.file_name;
                    if (dlg.ResultFileName != null)
                        new_dsn_table_path = dlg.ResultFileName;
                    // When the dialog asks to drop the frame source, the temporary file it
                    // produced is deleted and both the path and the frame reference are cleared,
                    // so the rebuild below sees an empty source.
                    if (dlg.LayersChanged)
                    {
                        if (dlg.ResultFileName != null)
                            try { File.Delete(dlg.ResultFileName); }
                            catch { }
                        dlg.ResultFileName = null;
                        new_dsn_table_path = null;
                        circ.drawing_frame.frame_data = null;
                    }

                    // The frame is rebuilt when the dialog forces it, when the source path changed
                    // (case-insensitive), or when the page shape changed to anything other than
                    // the _ecf_ shape.
                    if (dlg.AttributesChanged || old_dsn_table_path == null || !old_dsn_table_path.Equals(new_dsn_table_path, StringComparison.InvariantCultureIgnoreCase) ||
                        circ._f2edb_.divisionMode != PageDivisionData.DivisionMode._ecf_ && old_page_shape != circ._f2edb_.divisionMode)
                    {
                        new XMLInOut(_f132f_)._f4886_ = true;
                        
                        GalriVia.FTCircuit new_ref_circ = null;
                        // A path may carry a "|" suffix that points inside a project file; only
                        // the part before it must exist on disk.
                        if (new_dsn_table_path != null && new_dsn_table_path.Length > 0 && File.Exists(new_dsn_table_path.Split('|')[0]))
                        {
                            new_ref_circ = FTProject.LoadPartReferenceCircuit(new_dsn_table_path, _f132f_, project?.file_name);
                            if (new_ref_circ == null)
                                new_ref_circ = new FTCircuit(new_dsn_table_path, _f132f_);

                        }

                        string old_ref_sym = old_dsn_table_path;

                        // With inherit set the frame comes from the root node, so the comparison
                        // below uses the root's source instead of this circuit's previous one.
                        if (circ.drawing_frame.inherit && node != null)
                        {
                            var root = FTTreeNode._f237f_(node);
                            if (root != null)
                                old_ref_sym = root.drawing_frame.file_name;
                        }

                        if (old_ref_sym == null)
                            old_ref_sym = string.Empty;

                        // A circuit bound to the root frame is only rebuilt when the new source is
                        // that same root source.
                        if (!circ.drawing_frame.inherit || old_ref_sym.Equals(new_dsn_table_path, StringComparison.InvariantCultureIgnoreCase))
                        {
                            FTComponent old_lib_sym_db = null;
                            // The lone layer-0 bitmap is captured before the frame components are
                            // replaced, so it can be put back at the position of the new one.
                            if (!dlg.AttributesChanged)
                            {
                                old_lib_sym_db = GetSingleBitmapComponent(circ);
                            }
                            if (new_ref_circ != null && new_ref_circ.Components != null && new_ref_circ.Components.Count > 0)
                            {
                                RectangleD frmsize = circ.SetDrawingFrameComponents(new_ref_circ.Components, new_ref_circ.drawing_frame.frame_data);
                                FTComponent new_lib_sym_db = null;
                                if (!dlg.AttributesChanged)
                                {
                                    new_lib_sym_db = GetSingleBitmapComponent(circ);
                                }
                                // The old bitmap is shifted by the difference of the two centres,
                                // so it lands where the new bitmap sits, and then it replaces that
                                // new bitmap.
                                if (old_lib_sym_db != null && new_lib_sym_db != null)
                                {
                                    old_lib_sym_db.GraphProps.MoveOrigin(new_lib_sym_db.GraphProps.center.X - old_lib_sym_db.GraphProps.center.X, new_lib_sym_db.GraphProps.center.Y - old_lib_sym_db.GraphProps.center.Y);
                                    circ.Components.Remove(new_lib_sym_db);
                                    circ.Components.Add(old_lib_sym_db.Clone(true, true, true));
                                }
                                if (new_ref_circ._f2edb_ != null && !FTCompare.SymbolPageFramesEqual(new_ref_circ._f2edb_, new PageDivisionData()))
                                {
                                    // A trial copy of the pagination is built on a scratch
                                    // circuit; the user is only asked when it differs from the
                                    // current one.
                                    if (dlg.AttributesChanged && circ._f2edb_.divisionMode != PageDivisionData.DivisionMode._ecf_)
                                    {
                                        FTCircuit tmp_circ = new FTCircuit(null);
                                        tmp_circ._f2f64_(new_ref_circ._f2edb_, new_ref_circ.drawing_frame, -frmsize.Left, -frmsize.Top);
                                        if (tmp_circ._f2edb_.ToString() != circ._f2edb_.ToString())
                                        {
                                            PageDivisionDialog clear_diag = new PageDivisionDialog(AppName);
                                            if (clear_diag.ShowDialog() == DialogResult.OK && clear_diag.TakeFrameDivision)
                                                circ._f2edb_.divisionMode = PageDivisionData.DivisionMode._ecf_;
                                            else
                                            {
                                                circ._f2ee1_ = true;
                                                circ.SetChangedFlag();
                                            }
                                        }
                                    }
                                    // Pagination is copied from the frame, offset by the frame
                                    // origin, only when the page shape is _ecf_, which is either
                                    // already set or chosen in the dialog above.
                                    if (circ._f2edb_.divisionMode == PageDivisionData.DivisionMode._ecf_)
                                        circ._f2f64_(new_ref_circ._f2edb_, new_ref_circ.drawing_frame, -frmsize.Left, -frmsize.Top);
                                }
                            }
                            else
                            {
                                // With neither a new source nor a stored frame reference, the
                                // frame is reset through RemoveComponentsOnLayer(0).
                                if ((new_dsn_table_path == null || new_dsn_table_path.Length < 1) && String.IsNullOrEmpty(circ.drawing_frame.frame_data))
                                    circ.RemoveComponentsOnLayer(0);
                                else
                                {
                                    if (circ._f26b1_.foldingMarks)
                                        circ._f2f5e_();
                                }
                            }
                            circ._f2ee1_ = true;
                        }

                        if (!dlg.ApplyToChildren && dlg.ApplyToAll && new_ref_circ != null)
                        {
                            _f1d4a_(new_ref_circ, circ.ID);
                        }
                    }

                    if (circ._f26b1_.foldingMarks)
                        circ._f2f5e_();

                    // The temporary frame file is removed in every case, including when it was
                    // already used as the new source above.
                    if (dlg.ResultFileName != null)
                        try { File.Delete(dlg.ResultFileName); }
                        catch { }
                    dlg.ResultFileName = null;
                    #endregion Shape Sheet Table File Name

                    #region Title Table File Name

                    if (dlg._f263e_ != circ._f22fb_)
                    {
                        circ._f22fb_ = dlg._f263e_;
                        string lang = circ._f2efc_(project);

                        // When the language list cannot be loaded, this returns before the rename,
                        // the project refresh and the view updates below are applied.
                        if (!LoadDKIDBList(lang)) return;

                        circ.TranslateTexts(_f229d_[lang], lang);
                    }
                    if (dlg._f29e7_ != circ._f22fc_ || dlg._f29e8_ != circ._f22fd_)
                    {
                        circ._f22fc_ = dlg._f29e7_;
                        circ._f22fd_ = dlg._f29e8_;
                        var cm_info = SharedResources.GetTranslationTable(circ, project);
                        circ.TranslateTexts(cm_info, project);
                    }
                    #endregion Title Table File Name

                    // The path is restored before EditCircuitDescription runs, which receives the new path
                    // separately, so the rename starts from the previous name.
                    if (old_path != circ.file_name)
                    {
                        string new_path = circ.file_name;
                        circ.file_name = old_path;
                        EditCircuitDescription(circ, new_path);
                    }

                    if (project != null)
                    {
                        _f1a93_._f1d74_(project);
                        try
                        {
                            foreach (FTCircuit circ_ in project.circuit_tree)
                                UpdateCaptions(circ_);
                        }
                        catch { }
                    }

                    InvalidateAllViews(circ);

                    UpdateLayerControl();
                    _f1aeb_();
                    if (_f1aca_ != null && circ == _f1aca_._fdac_)
                        _f1c87_();
                    UpdateProjectTabs();

                    if (dlg.ApplyToChildren && new_dsn_table_path != null)
                        if (new_dsn_table_path.Contains("|"))
                        {
                            OpenCircuitInProject(new_dsn_table_path);
                        }
                        else
                        {
                            if (OpenDocument(new_dsn_table_path, out bool _, true, true) is DrawingView tb)
                                tb._fdac_?._f2f5d_();
                        }
                }
                else
                {
                    circ._f3012_();
                }
            }
        }
        catch { }
    }

    private bool OpenCircuitInProject(string path)
    {
        try
        {
            if (GalriVia._c237_.SplitFileReference(path, out path, out string path2))
            {
                var p = OpenProjectFile(path, false, true);
                if (p != null && p.circuit_tree != null)
                {
                    var circ = p.circuit_tree._f4363_(path2);
                    if (circ != null)
                        return ShowCircuitWindow(circ, -1) != null;
                }
            }
        }
        catch { }
        return false;
    }

    /// <summary>
    /// Returns the single bitmap component on layer 0. When there is none or more than one, the
    /// result is null, so an ambiguous bitmap is never moved.
    /// </summary>
    static FTComponent GetSingleBitmapComponent(GalriVia.FTCircuit circ)
    {
        FTComponent res = null;
        foreach (GalriVia.FTComponent obj in circ.Components)
        {
            if (obj.GraphProps.layer != 0 || obj.ClassType != FTObject.ObjectType.Bitmap)
                continue;
            if (res != null)
                return null;
            res = obj as FTComponent;
        }
        return res;
    }

    public void OpenCircuitProps(GalriVia.FTCircuit circ, ProjectNodePropertiesDialog.DialogTab activated_tab)
    {
        OpenCircuitProps(circ, activated_tab, null, this);
    }

    public List<XMLInOut.DkiDbStruct> ProfessionalGetCircuitDKIDBList(GalriVia.FTCircuit ref_circ)
    {
        string lang = ref_circ._f2efc_(_f1456_(ref_circ));
        return this.GetDKIDBList(lang);
    }

    public void SetupPartsList(PartsListCtrl.PartsListControl parts_list_ctrl, FTComponent pl_obj, FTCircuit ref_circ)
    {
        // A parts list object takes its own settings over the circuit's settings. With the _ec4_
        // mode there is nothing to set up.
        if (pl_obj != null)
        {
            if (pl_obj.GraphProps.text_box.PartsListSettings.connected_drawings == GalriVia.FTCircuit.PartsListConfiguration._f2ea5_._ec4_)
                return;
        }
        else if (ref_circ.PartsListSettings.connected_drawings == GalriVia.FTCircuit.PartsListConfiguration._f2ea5_._ec4_)
            return;

        List<string> available_attribs = null;

        if (pl_obj != null)
        {
            available_attribs = pl_obj.GraphProps.text_box.PartsListSettings.attrib_list;

            if (available_attribs == null)
                available_attribs = pl_obj.GraphProps.text_box.PartsListSettings.attrib_list = new List<string>();
        }
        else
        {
            available_attribs = ref_circ.PartsListSettings.attrib_list;

            if (available_attribs == null)
                available_attribs = ref_circ.PartsListSettings.attrib_list = new List<string>();
        }

        // These five attributes are always present, added only once and in this order after any
        // existing entries.
        if (!available_attribs.Contains(FTConst.DKIPartNumber))
            available_attribs.Add(FTConst.DKIPartNumber);

        if (!available_attribs.Contains(FTConst.DKIIdentCode1))
            available_attribs.Add(FTConst.DKIIdentCode1);

        if (!available_attribs.Contains(FTConst.DKIIdentCode2))
            available_attribs.Add(FTConst.DKIIdentCode2);

        if (!available_attribs.Contains(FTConst.ColumnHeaderNumberOfItems))
            available_attribs.Add(FTConst.ColumnHeaderNumberOfItems);

        if (!available_attribs.Contains(FTConst.DKIxStroke))
            available_attribs.Add(FTConst.DKIxStroke);
        var project = _f1456_(ref_circ);

        ref_circ._f2efc_(project);

        GalriVia.SharedResources.LanguageTable info = null;
        info = SharedResources.GetTranslationTable(ref_circ, project);
        if (pl_obj != null)
            parts_list_ctrl.Setup(pl_obj.GraphProps.text_box.PartsListSettings, ref_circ, project, ProfessionalGetCircuitDKIDBList(ref_circ), info);
        else
            parts_list_ctrl.Setup(ref_circ.PartsListSettings, ref_circ, project, ProfessionalGetCircuitDKIDBList(ref_circ), info);

        _fe71_(ref_circ);
    }
    #endregion

    #region Parts list settings
    public bool EditPartsListSettings(GalriVia.FTCircuit.PartsListConfiguration settings, PartsListCtrl.PartsListControl parts_list_ctrl, GalriVia.FTCircuit ref_circ, GalriVia.FTComponent pl_obj)
    {
        return EditPartsListSettings(settings, parts_list_ctrl, ref_circ, pl_obj, PartsListDialog.PartsListTab.TabPages);
    }
    public bool EditPartsListSettings(GalriVia.FTCircuit.PartsListConfiguration settings, PartsListCtrl.PartsListControl parts_list_ctrl, GalriVia.FTCircuit ref_circ, GalriVia.FTComponent pl_obj, PartsListDialog.PartsListTab selected_tab)
    {
        try
        {
            if (settings != null && ref_circ != null)
            {
                var project = (_f1456_(ref_circ));
                PartsListDialog dlg = new PartsListDialog(settings, ref_circ, pl_obj, project, parts_list_ctrl, _f11f2_, selected_tab);

                dlg.font_name = settings.font_name;
                dlg._f241_ = settings._f241_;
                dlg._f242_ = settings._f242_;
                dlg._f243_ = settings._f243_;
                dlg._f2638_ = settings._f2638_;
                dlg._f2639_ = settings._f2639_;
                dlg._f263a_ = settings._f263a_;
                dlg.header_bg_color = settings.header_bg_color;
                dlg._f263c_ = settings._f263c_;
                dlg._f263d_ = settings._f263d_;

                dlg.radioButtonPartsListAccumulated.Checked = settings.group_components;
                // The two check boxes act as a pair, so exactly one is set.
                dlg.radioButtonPartsListSinglePosition.Checked = !settings.group_components;
                dlg.checkBoxSortAsNumber.Checked = settings.natural_sort;

                dlg._f1227_ = settings._f1227_;

                if (settings._f263d_ != null)
                    dlg.textBoxPageHeader.Lines = settings._f263d_;

                // A null _f263d_ is shown as a checked box, not as empty lines.
                dlg.checkBoxAdoptDescription.Checked = settings._f263d_ == null;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    ref_circ._f2f49_ = true;

                    // Editing a placed parts list records an undo action; the language is only
                    // applied for a circuit-level list.
                    if (pl_obj != null)
                    {
                        ref_circ._f2fb2_();
                        ref_circ._f3009_("~ActionEditPartsList", true);
                    }
                    else if (dlg._f263e_ != ref_circ._f22fb_)
                    {
                        ref_circ._f22fb_ = dlg._f263e_;
                        string lang = ref_circ._f2efc_(project);

                        if (!LoadDKIDBList(lang)) return false;
                        ref_circ.TranslateTexts(_f229d_[lang], lang);
                    }

                    settings._f2e6f_();

                    if (dlg.radioButtonIncludeAllFiles.Checked)
                        settings._f2e6c_ = GalriVia.FTCircuit.PartsListConfiguration._f2e6b_._ec3_;
                    else if (dlg.radioButtonIncludeThisCircuit.Checked)
                        settings._f2e6c_ = GalriVia.FTCircuit.PartsListConfiguration._f2e6b_._ec2_;
                    else
                        settings._f2e6c_ = GalriVia.FTCircuit.PartsListConfiguration._f2e6b_._ec4_;

                    if (dlg.radioButtonAttribsAll.Checked)
                        settings.connected_drawings = GalriVia.FTCircuit.PartsListConfiguration._f2ea5_._ec5_;
                    else
                        settings.connected_drawings = GalriVia.FTCircuit.PartsListConfiguration._f2ea5_.ListSelectedAttribs;

                    settings.user_attribs_override_catalog_data = dlg.user_attribs_override_catalog_data;

                    settings._f2e6d_ = dlg.checkedCircuitIds;
                    settings._f2e6e_ = dlg.check_circ_names;
                    settings.attrib_list = dlg.check_attribs;
                    settings.font_name = dlg.font_name;
                    settings._f241_ = dlg._f241_;
                    settings._f242_ = dlg._f242_;
                    settings._f243_ = dlg._f243_;
                    settings._f2638_ = dlg._f2638_;
                    settings._f2639_ = dlg._f2639_;
                    settings._f263a_ = dlg._f263a_;
                    settings.header_bg_color = dlg.header_bg_color;
                    settings._f263c_ = dlg._f263c_;
                    settings._f263d_ = dlg._f263d_;
                    settings.group_components = dlg.radioButtonPartsListAccumulated.Checked;
                    settings.natural_sort = dlg.checkBoxSortAsNumber.Checked;

                    settings._f1227_ = dlg._f1227_;
                    settings._f245_ = dlg._f245_;
                    settings._f246_ = dlg._f246_;

                    if (pl_obj != null)
                    {
                        pl_obj.GraphProps.layer = dlg.layer;
                        double rot_diff = dlg.rotation - pl_obj.GraphProps.rotation;
                        // Ratio of new to old size; 30 over 20 gives 1.5. An old size of zero
                        // yields infinity or NaN.
                        double width_ratio = dlg._f247_ / pl_obj.GraphProps._f247_;
                        double height_ratio = dlg._f248_ / pl_obj.GraphProps._f248_;

                        var pl_clone = pl_obj._f399d_();

                        // The geometry is only transformed when rotation or size actually changed,
                        // within the FTCompare tolerance.
                        if (!FTCompare._f3bf1_(rot_diff, 0) || !FTCompare._f3bf1_(width_ratio, 1) || !FTCompare._f3bf1_(height_ratio, 1))
                        {
                            ref_circ.ResetAllCompPositions();
                            pl_clone.GraphProps.rotation += rot_diff;
                            pl_clone.GraphProps._f247_ *= width_ratio;
                            pl_clone.GraphProps._f248_ *= height_ratio;

                            if (pl_clone.group_members != null && pl_clone.group_members.Count > 0)
                                pl_clone.UpdatePositionSel(width_ratio, height_ratio, rot_diff, ref_circ.Components);
                            else
                            {
                                // Without sub-objects the clone scales and rotates about the
                                // centre of its extent, e.g. origin (10,20) with extent 40×60
                                // gives (30,50).
                                double origin_x = pl_clone.GraphProps.origin.X + pl_clone.GraphProps.extent.Width / 2;
                                double origin_y = pl_clone.GraphProps.origin.Y + pl_clone.GraphProps.extent.Height / 2;
                                pl_clone.UpdateComponentTransform(width_ratio, height_ratio, rot_diff, origin_x, origin_y, ref_circ.Components);
                            }

                            ref_circ.StretchConnectionLines(null, _f1c9f_, pl_obj);
                        }
                    }
                    _fe71_(ref_circ);
                    _f1aeb_();
                    return true;
                }
            }
        }
        catch { }

        return false;
    }
    #endregion

    #region Parts list export

    public void ExportPartsList(PartsListCtrl.PartsListControl parts_list_ctrl, GalriVia.FTCircuit ref_circ)
    {
        if (parts_list_ctrl != null && ref_circ != null)
        {
            GalriVia.UIFileDialog diag = new GalriVia.UIFileDialog(new XMLInOut(_f132f_)._f3c82_, true, "");
            diag.SaveFile.FileName = Path.GetFileNameWithoutExtension(ref_circ.file_name) + ".txt";
            diag.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
            diag.SaveFile.AddExtension = true;
            diag.SaveFile.Filter = GalriVia.SharedResources.TransProg("~FileTypeTextFiles") + " (*.txt;*.csv)|*.txt;*.csv|" + GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";

            DialogResult res = diag.ShowDialog(parts_list_ctrl.Parent);

            // The name is read before Dispose, because the dialog object is gone after that.
            string file_name = diag.SaveFile.FileName;

            diag.Dispose();

            parts_list_ctrl.Parent.BringToFront();

            if (res == DialogResult.OK)
            {
                FluidTools.CsvExportOptionsDialog diag_ = new FluidTools.CsvExportOptionsDialog(_f1aa9_);
                if (diag_.ShowDialog(parts_list_ctrl) == DialogResult.OK)
                {
                    parts_list_ctrl._f4ddb_(file_name, _f1aa9_._f235c_, _f1aa9_._f235d_, _f1aa9_._f235e_, false, diag_.encoding);
                }
            }

            parts_list_ctrl.Parent.BringToFront();
        }
    }

    #endregion

    #region Create circuit

    public void CreateCircuit_Click(object sender, EventArgs e)
    {
        try
        {
            GalriVia.FTProject pPrjTmp = _f1a5f_;

            if (pPrjTmp == null) return;

            GalriVia.FTTreeNode node = _f1a93_._f244e_;

            // A missing node, or a node flagged IsObjectsToBePlacedFolder, falls back to the project's root tree.
            if (node == null || node.IsObjectsToBePlacedFolder)
                node = pPrjTmp.circuit_tree;

            if (node != null)
            {
                GalriVia.FTCircuit circ = AddCircuit(pPrjTmp, node);

                if (circ != null)
                {
                    _f1a93_._f1d74_(pPrjTmp);
                    UpdateProjectTabs();
                    _f1aeb_();

                    OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab._e82_);
                }
            }
        }
        catch { }
        // Runs on every path, including the early return and after exceptions.
        UpdateNestedProjectDocuments();
    }

    public void CreateScaledCircuit_Click(object sender, EventArgs e)
    {
        try
        {
            GalriVia.FTProject pPrjTmp = _f1a5f_;

            if (pPrjTmp == null) return;

            GalriVia.FTTreeNode node = _f1a93_._f244e_;

            if (node == null || node.IsObjectsToBePlacedFolder)
                node = pPrjTmp.circuit_tree;

            if (node != null)
            {
                var circ = AddCircuit(pPrjTmp, node);
                if (circ != null)
                {
                    circ._f2ed9_ = GalriVia.FTCircuit.DefaultView._ec8_;
                    circ.PartsListSettings._f2e6c_ = GalriVia.FTCircuit.PartsListConfiguration._f2e6b_._ec3_;
                    circ._f2eea_ = node._f2eea_;
                    circ.basic_unit = node.basic_unit; // keep the same scale as the parent node
                    _f1aca_.SwitchView(DrawingView.ViewKind._e48_, true);
                    OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab._e82_);
                }
            }
        }
        catch { }
        UpdateNestedProjectDocuments();
    }

    #endregion


    #region Symbol properties
    private void CircuitProps_Click(object sender, EventArgs e)
    {
        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
        {
            if (_f1aca_ != null)
            {
                try
                {
                    GalriVia.FTCircuit circ = _f1aca_._fdac_;
                    if (circ != null)
                    {
                        // The default view is compared before and after so the window switches
                        // view only when it changed.
                        var circdv = circ._f2ed9_;
                        OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab._e81_);
                        if (circ._f2ed9_ != circdv)
                            _f1aca_.SwitchView(circ._f2ed9_ == FTCircuit.DefaultView._ec8_ ? DrawingView.ViewKind._e48_ : DrawingView.ViewKind._e47_, false);
                    }
                }
                catch { }
            }
            else if (ActiveMdiChild == _f1a93_)
            {
                try
                {
                    GalriVia.FTCircuit circ = _f1a93_._f244f_;
                    if (circ != null)
                        OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab._e81_);
                }
                catch { }
            }
        }
        else
        {
            DrawingView frm = _f1aca_;
            if (frm != null)
            {
                GalriVia.FTCircuit circ = frm._fdac_;
                if (circ != null)
                {
                    try
                    {
                        PagePropertiesDialog graph_props_dlg = new PagePropertiesDialog(circ, GetAllProjects());
                        if (graph_props_dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            circ._f2e58_();
                            circ._f2f49_ = true;
                            circ.SetChangedFlag();

                            InvalidateAllViews(circ);
                            UpdateLayerControl();
                            _f1aeb_();
                        }
                    }
                    catch { }
                }
            }
        }
    }


    #region symbol properties

    private void SymbolProps_Click(object sender, EventArgs e)
    {
    }
    #endregion symbol properties

    #endregion Symbol properties

    }
}
