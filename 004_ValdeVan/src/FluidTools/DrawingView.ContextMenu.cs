using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using GalriVia;
using DevExpress.XtraBars;
using System.Collections.Generic;
using BrowseOPC_UA_Server;
using OPCDAServerSearchControl;
using OPCDAItemSearchControl;

namespace FluidTools
{
    public partial class DrawingView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opening handler of the component context menu. It rebuilds every dynamic submenu on each
        /// opening, so nothing built here may be assumed to survive to the next opening.
        /// </summary>
        private void _f1134_(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ParentWnd._f1aeb_(true);

            if (ParentWnd._f1aa1_)
            {
                if (this._fdac_._f2dcc_ != FTCircuit._f2dcb_.Off && _fe17_ != null)
                {
                    // When _f1aa1_ is set, the menu does not open while the circuit is modified
                    // and _fe17_ is held.
                    e.Cancel = true;
                    return;
                }
            }

            #region ONLINE SERVICES SECTION

            // The online-services submenu is built only when the FluidDrawV6 resource check
            // passes. Otherwise it is hidden and the whole section is skipped.
            if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
            {
                ContextMenuOnlineServices.Visible = false;
            }
            else
            {
                try
                {
                    if (ContextMenuOnlineServices.DropDownItems.Count > 0)
                    {
                        // Bitmaps of the previous opening's online-service items are released
                        // before the Clear below. Once cleared, these items are no longer
                        // reachable from the menu.
                        foreach (ToolStripMenuItem tsi in ContextMenuOnlineServices.DropDownItems)
                        {
                            if (tsi.Image != null)
                            {
                                Image img = tsi.Image;
                                // The image is detached before it is disposed, so the item never
                                // holds a disposed bitmap.
                                tsi.Image = null;
                                img.Dispose();
                            }
                        }
                    }
                    if (ContextMenuAddToUserDb.DropDownItems.Count > 0)
                    {
                        foreach (ToolStripMenuItem item in ContextMenuAddToUserDb.DropDownItems)
                        {
                            // Handlers are detached before the user-database submenu is cleared
                            // further down. Otherwise the dropped items would stay referenced
                            // through their Click events.
                            item.Click -= _f114e_;
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    #region Generate Online Services Context Menu
                    // Disabled by default. It is re-enabled only in the single-selection check
                    // below.
                    ContextMenuItemDeleteReferredMainObjects.Enabled = false;
                    var sel_components = _fdac_._f3316_(-1);
                    ContextMenuOnlineServices.DropDownItems.Clear();
                    if (sel_components != null && sel_components.Count > 0)
                    {
                        var menu_items = new List<ToolStripMenuItem>(sel_components.Count);
                        foreach (var timp in sel_components)
                        {
                            if (timp.DKI != null)
                            {
                                bool in_list = false;
                                string part_nr = timp.DKI.part_nr;
                                // A part qualifies when it has a part number or either of the two
                                // attributes. part_nr itself may still be empty.
                                if (!string.IsNullOrEmpty(part_nr) || timp.DKI.GetAttributeValue(FTConst.DKIIdentCode1) != null || timp.DKI.GetAttributeValue(FTConst.DKIIdentCode2) != null)
                                {
                                    var platform_code = _fdac_._f2efc_(ParentWnd._f1456_(_fdac_));
                                    var qurl = new WebLinksControl(platform_code, part_nr,
                                        timp.DKI.GetAttributeValue(FTConst.DKIIdentCode1), timp.DKI.GetAttributeValue(FTConst.DKIIdentCode2));
                                    var manufacturer = timp.GetAttributeValue(FTConst.DKISupplier);
                                    // An empty manufacturer or "ZALLEVIA" marks the query as in the
                                    // list, so the item is shown even without a database match.
                                    qurl._AdminMode = string.IsNullOrEmpty(manufacturer) || (manufacturer.ToUpper() == "ZALLEVIA");
                                    in_list |= qurl._AdminMode;
                                    var file_key = timp.DKI._f1c96_;
                                    if (!string.IsNullOrEmpty(file_key))
                                    {
                                        int db_number;
                                        XMLInOut.CatalogueFile[] lst_profinet_values = ParentWnd.GetCustomDataBases(file_key, platform_code, out db_number);
                                        // db_number 0 counts as no match. A non-zero value indexes
                                        // straight into the returned array.
                                        if (lst_profinet_values != null && db_number != 0)
                                        {
                                            foreach (var profinet in lst_profinet_values[db_number].list)
                                            {
                                                // The stored entry is compared against the
                                                // upper-cased part number.
                                                if (profinet.PartNoUpper == part_nr.ToUpper())
                                                {
                                                    qurl.WebLinks = profinet._f1f2e_;
                                                    // A database hit also makes the item visible and
                                                    // replaces the query's web links with the stored
                                                    // ones.
                                                    in_list = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (in_list)
                                    {
                                        try
                                        {
                                            ToolStripMenuItem tsi = new ToolStripMenuItem();
                                            tsi.Text = timp.designation;
                                            tsi.ToolTipText = timp.DKI.part_nr;
                                            tsi.Tag = timp.ID;
                                            try
                                            {
                                                // The icon is square and about twice the item
                                                // height. For example, a height of 22 gives sz 42.
                                                int sz = tsi.Height * 2 - 2;
                                                // The larger of width and height sets the scale, so
                                                // the symbol fits both ways. The 0.99 factor leaves
                                                // a slight margin inside the square.
                                                double factor = sz / Math.Max(timp.GraphProps.GetRealRect().Width, timp.GraphProps.GetRealRect().Height);
                                                tsi.Image = timp.GetBitmap(null, sz, sz, factor * 0.99, null);
                                                tsi.ImageScaling = ToolStripItemImageScaling.None;
                                            }
                                            catch
                                            {
                                                // A symbol that cannot be rendered still gets its
                                                // menu item, just without an icon.
                                                tsi.Image = null;
                                            }
                                            tsi.DropDownItems.AddRange(qurl.GetWebLinksContextmenu());
                                            menu_items.Add(tsi);
                                            // The check runs after the add, so at most 33
                                            // component entries appear.
                                            if (menu_items.Count > 32)
                                            {
                                                break;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }

                        ContextMenuOnlineServices.DropDownItems.AddRange(menu_items.ToArray());
                    }

                    // With no qualifying parts, the submenu stays visible but disabled.
                    ContextMenuOnlineServices.Enabled = ContextMenuOnlineServices.DropDownItems.Count > 0;
                    // Deleting referred main objects is offered only for exactly one selected
                    // component.
                    if (sel_components.Count == 1)
                    {
                        foreach (var component in sel_components)
                        {
                            try
                            {
                                // The component must refer to exactly one object other than
                                // itself, and that object must be resolvable in the project.
                                if (component.IsLinkedText && component.GraphProps.text_box.LinkIds != null && component.GraphProps.text_box.LinkIds.Length == 1 && component.GraphProps.text_box.LinkIds[0] != component.ID)
                                {
                                    FTCircuit ref_circuit; FTProject ref_project;
                                    if (ParentWnd._f1d1e_(_fdac_, component, out ref_circuit, out ref_project) != null)
                                    {
                                        ContextMenuItemDeleteReferredMainObjects.Enabled = true;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    #endregion
                }
                catch
                {
                }
            }

            #endregion

            #region ADD TO USER DATABASE SECTION
            // The user-database entries are always rebuilt from scratch, even when the
            // online-services section was skipped.
            ContextMenuAddToUserDb.DropDownItems.Clear();
            #endregion

            #region GOTO OBJECT SECTION
            ContextMenuItemGotoObject.DropDownItems.Clear();
            // The text is reset to its translated base, because a designation suffix is appended
            // further down.
            ContextMenuItemGotoObject.Text = SharedResources.TransProg("~MenuItemGotoObject");
            ContextMenuItemGotoObject.Enabled = false;
            ContextMenuItemGotoObject.Tag = null;
            #endregion

            #region INSERT CROSS REFERENCE SECTION
            ContextMenuItemInsertCrossReference.DropDownItems.Clear();
            ContextMenuItemInsertCrossReference.Text = SharedResources.TransProg("~MenuItemInsertCrossReference");
            ContextMenuItemInsertCrossReference.Enabled = false;
            ContextMenuItemInsertCrossReference.Tag = null;
            #endregion

            // Translation runs after the base texts are set and before the dynamic entries are
            // added.
            SharedResources.TranslateControls(this.contextMenuComponent.Items);
            // Project-wide lookups below run under the shared project lock, so the project cannot
            // change while the menus are built.
            lock (FTProject.syncRoot)
            {
                try
                {
                    if (this.ParentWnd._f1ab3_ != null && this.ParentWnd._f1ab3_._f1aaf_ != null && ParentWnd._f1ab3_._f1aaf_.Count > 0)
                    {
                        ToolStripItem[] tsi_list = new ToolStripItem[ParentWnd._f1ab3_._f1aaf_.Count];
                        int indx = 0;
                        foreach (string user_db in ParentWnd._f1ab3_._f1aaf_)
                        {
                            ToolStripMenuItem tsi = new ToolStripMenuItem();
                            // The label shows only the file name. The full path goes in the
                            // tooltip and in Tag, and the Click handler reads it from Tag.
                            tsi.Text = System.IO.Path.GetFileNameWithoutExtension(user_db) + "...";
                            tsi.ToolTipText = user_db;
                            tsi.Tag = user_db;
                            tsi.Click += new System.EventHandler(_f114e_);
                            tsi_list[indx] = tsi;
                            // The index is incremented after the item is stored, so the loop stops
                            // after 65 entries.
                            if (indx++ >= 64) break;
                        }

                        ContextMenuAddToUserDb.DropDownItems.AddRange(tsi_list);
                    }
                    else
                    {
                        ContextMenuAddToUserDb.Enabled = false;
                    }
                }
                catch
                {
                }

                #region GOTO OBJECT
                try
                {
                    FTCircuit.ComponentList<FTComponent> comp_list = _fdac_._f3316_(-1);
                    FTConnector po_conn = null;
                    // With no component selected, a single selected connector stands in for its
                    // component. po_conn then limits the connector scan below to that connector.
                    if (comp_list == null || comp_list.Count < 1)
                    {
                        var lst_conn = _fdac_.GetSelectedConnectors(2);
                        if (lst_conn != null && lst_conn.Count == 1)
                        {
                            po_conn = lst_conn[0];
                            comp_list = new FTCircuit.ComponentList<FTComponent>();
                            comp_list.Add(po_conn.component);
                        }
                    }
                    if (comp_list != null && comp_list.Count > 0)
                    {
                        var our_project = ParentWnd._f1456_(_fdac_);
                        // A circuit outside any project is wrapped in a temporary project, so the
                        // project-wide searches below still work.
                        if (our_project == null)
                        {
                            FTTreeNode TheRootNode = new FTTreeNode(null);
                            TheRootNode.AddCircuitToTree(_fdac_);
                            our_project = new FTProject(TheRootNode);
                        }
                        // The selection is sorted first, so the submenu order does not depend on
                        // selection order.
                        comp_list.Sort(new DesignationLengthComparer());
                        Dictionary<string, List<FTComponent>> our_lst = new Dictionary<string, List<FTComponent>>();
                        Dictionary<long, FTCircuit> our_circuit = new Dictionary<long, FTCircuit>();
                        Dictionary<long, string> our_dict = new Dictionary<long, string>();
                        Dictionary<long, List<FTComponent>> our_ref_id_lst = new Dictionary<long, List<FTComponent>>();
                        Dictionary<string, List<FTComponent>> our_cable_dict = new Dictionary<string, List<FTComponent>>();
                        // Indexing pass over every circuit. It fills lookup by designation, by
                        // composite sub-designation key, by reference ID and by cable name.
                        // our_circuit records each indexed component's circuit, and items missing
                        // from it are later skipped.
                        foreach (FTCircuit circuit in our_project.circuit_tree)
                        {
                            foreach (var timp in circuit.Components)
                            {
                                if (timp.ClassType == FTObject.ObjectType.Cable && timp.Cable != null && !string.IsNullOrEmpty(timp.Cable.DefaultText))
                                {
                                    if (!our_cable_dict.ContainsKey(timp.Cable.DefaultText))
                                        our_cable_dict.Add(timp.Cable.DefaultText, new List<FTComponent>() { timp });
                                    else
                                        our_cable_dict[timp.Cable.DefaultText].Add(timp);
                                    // Cables are indexed by cable name even when they fail the
                                    // designation checks below.
                                    our_circuit[timp.ID] = circuit;
                                }
                                if (_feca_(timp))
                                {
                                    // Only components with a designation that pass all three flag
                                    // checks are indexed by designation or reference.
                                    if (timp.designation != null && !timp._f3556_ && !timp.is_move_packed && !timp._f3997_)
                                    {
                                        if (timp._f9de_ > 0)
                                        {
                                            if (!our_ref_id_lst.ContainsKey(timp._f9de_))
                                                our_ref_id_lst.Add(timp._f9de_, new List<FTComponent>() { timp });
                                            else
                                                our_ref_id_lst[timp._f9de_].Add(timp);
                                        }
                                        if (timp._f34d7_ != null && timp._f34d7_._f39ce_ && !string.IsNullOrEmpty(timp._f34d7_._f39c9_))
                                        {
                                            try // special handling for sub-components with same sub-designations under different main designations on different sheets/circuits
                                            {
                                                string main_designation = timp._f34e3_(circuit, our_project);
                                                string out_designation = timp._f34e4_(circuit, our_project);
                                                string in_designation = timp._f34e2_(circuit, our_project);
                                                string sub_designation = timp._f34d7_._f9f9_;
                                                // Null parts become empty strings, so the key is
                                                // always built and equal parts always produce equal
                                                // keys.
                                                if (main_designation == null) main_designation = "";
                                                if (out_designation == null) out_designation = "";
                                                if (in_designation == null) in_designation = "";
                                                if (sub_designation == null) sub_designation = "";
                                                // The "\0" separators keep the parts from running
                                                // together. For example, "AB"+"C" and "A"+"BC" give
                                                // different keys.
                                                string key = timp._f34d7_._f39c9_ + "\0" + sub_designation + "\0" + main_designation + "\0" + out_designation + "\0" + in_designation;
                                                if (!our_lst.ContainsKey(key)) our_lst.Add(key, new List<FTComponent>());
                                                our_lst[key].Add(timp);
                                                our_circuit[timp.ID] = circuit;
                                                // Remembers each component's composite key, so a
                                                // selected component can find its partners under the
                                                // same key.
                                                our_dict[timp.ID] = key;
                                                try
                                                {
                                                    // A sub-component is also filed under the ID it
                                                    // refers to, so that object's lookup finds it.
                                                    if (timp._f34d7_._f14d8_ > 0)
                                                    {
                                                        if (!our_ref_id_lst.ContainsKey(timp._f34d7_._f14d8_))
                                                            our_ref_id_lst.Add(timp._f34d7_._f14d8_, new List<FTComponent>() { timp });
                                                        else
                                                            our_ref_id_lst[timp._f34d7_._f14d8_].Add(timp);
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        // Every indexed component is also filed under its plain
                                        // designation. Its circuit is recorded at this point.
                                        if (!our_lst.ContainsKey(timp.designation)) our_lst.Add(timp.designation, new List<FTComponent>());
                                        our_lst[timp.designation].Add(timp);
                                        our_circuit[timp.ID] = circuit;
                                    }
                                }
                            }
                        }

                        List<ToolStripMenuItem> list_lcl_goto_objects = new List<ToolStripMenuItem>();
                        List<ToolStripMenuItem> list_lcl_insert_cross_ref = new List<ToolStripMenuItem>();
                        List<ToolStripItem> menu_insert_cross_ref = new List<ToolStripItem>();
                        List<ToolStripItem> menu_goto_objects = new List<ToolStripItem>();
                        // Counts every selected component, skipped ones included, so at most 65
                        // selections are processed.
                        int menu_indx = 0;

                        foreach (var selected in comp_list)
                        {
                            if (selected.is_named_root_obj)
                            {
                                if (menu_indx++ >= 64) break;
                                continue;
                            }
                            // Components without a designation are skipped unless they are cables,
                            // which can still match by cable name.
                            if (string.IsNullOrEmpty(selected.designation) || selected._f3556_)
                            {
                                if (selected.ClassType != FTObject.ObjectType.Cable)
                                {
                                    if (menu_indx++ >= 64) break;
                                    continue;
                                }
                            }
                            // Candidates are gathered from several independent sources and may
                            // repeat. Duplicates are removed when the items are built.
                            List<FTComponent> component_list = new List<FTComponent>();
                            if (selected.designation != null && our_lst.ContainsKey(selected.designation)) component_list.AddRange(our_lst[selected.designation]);
                            if (our_dict.ContainsKey(selected.ID))
                            {
                                var key = our_dict[selected.ID];
                                if (key != null && our_lst.ContainsKey(key)) component_list.AddRange(our_lst[key]);
                            }
                            try
                            {
                                if (selected.ClassType == FTObject.ObjectType.Cable && selected.Cable != null && !string.IsNullOrEmpty(selected.Cable.DefaultText) && our_cable_dict.ContainsKey(selected.Cable.DefaultText))
                                {
                                    var matches = our_cable_dict[selected.Cable.DefaultText];
                                    if (matches != null) component_list.AddRange(matches);
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Finds components whose reference ID points at the selected one.
                                if (our_ref_id_lst.ContainsKey(selected.ID))
                                {
                                    var matches = our_ref_id_lst[selected.ID];
                                    if (matches != null) component_list.AddRange(matches);
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Finds components sharing the same reference ID as the selected
                                // one.
                                var reference_id = selected._f9de_;
                                if (reference_id > 0 && our_ref_id_lst.ContainsKey(reference_id))
                                {
                                    var matches = our_ref_id_lst[reference_id];
                                    if (matches != null) component_list.AddRange(matches);
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // For a sub-component, adds the original it refers to and any
                                // component that refers back to that original.
                                if (selected._f34d7_ != null && selected._f34d7_._f39ce_ && selected._f34d7_._f14d8_ > 0)
                                {
                                    FTCircuit orig_circuit;
                                    FTComponent orig_component = our_project.FindComponent(selected._f34d7_._f14d8_, out orig_circuit);
                                    if (orig_component != null)
                                    {
                                        component_list.Add(orig_component);
                                        try
                                        {
                                            if (our_ref_id_lst.ContainsKey(orig_component.ID))
                                            {
                                                foreach (var matches in our_ref_id_lst[orig_component.ID])
                                                {
                                                    if (matches._f9de_ == orig_component.ID && !component_list.Contains(matches)) // found a referring component
                                                    {
                                                        component_list.Add(matches);
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Adds the components that own connectors attached to this
                                // component's connector.
                                var iconnector = selected.GetVirtualConnector();
                                if (iconnector != null)
                                {
                                    FTCircuit found_circuit = _fdac_;
                                    FTConnector[] ret_att_conn = our_project._f2fe0_(iconnector.ID, out found_circuit);
                                    if (ret_att_conn != null && ret_att_conn.Length > 0)
                                    {
                                        foreach (var att_conn in ret_att_conn)
                                        {
                                            component_list.Add(att_conn.component);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                foreach (var fconn in selected.GetAllConnectors()) // iterate over all the connectors of the component
                                {
                                    // When the menu was opened on a single connector, only that
                                    // connector's link is followed.
                                    if (po_conn != null && fconn != po_conn) continue;
                                    if (fconn._f3a98_ != null)
                                    {
                                        var to_ref_id = fconn._f3a98_._f110e_;
                                        if (to_ref_id > 0)
                                        {
                                            FTCircuit found_circuit = _fdac_;
                                            var timp = our_project._f2fe1_(to_ref_id, out found_circuit);
                                            if (timp != null && timp is FTConnector)
                                            {
                                                var aconn = (FTConnector)timp;
                                                component_list.Add(aconn.component);
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Follows both ends of _e165_ to the components owning the
                                // connectors found there.
                                if (selected._e165_ != null)
                                {
                                    if (selected._e165_._f34fe_._f110e_ > 0)
                                    {
                                        FTCircuit _circuit = _fdac_;
                                        var _iobj = our_project._f2fe1_(selected._e165_._f34fe_._f110e_, out _circuit);
                                        if (_iobj != null && _iobj is FTConnector)
                                        {
                                            var aconn = (FTConnector)_iobj;
                                            component_list.Add(aconn.component);
                                        }
                                    }
                                    if (selected._e165_._f34ff_._f110e_ > 0)
                                    {
                                        FTCircuit _circuit = _fdac_;
                                        var _iobj = our_project._f2fe1_(selected._e165_._f34ff_._f110e_, out _circuit);
                                        if (_iobj != null && _iobj is FTConnector)
                                        {
                                            var aconn = (FTConnector)_iobj;
                                            component_list.Add(aconn.component);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            if (component_list.Count > 0)
                            {
                                List<ToolStripItem> cross_ref_items = new List<ToolStripItem>();
                                List<ToolStripItem> goto_items = new List<ToolStripItem>();
                                int menu_indx1 = 0;
                                HashSet<long> component_list_ids = new HashSet<long>();
                                foreach (var timp in component_list)
                                {
                                    // Duplicates are dropped by ID before the self-check, so each
                                    // component appears at most once.
                                    if (component_list_ids.Contains(timp.ID)) continue;
                                    component_list_ids.Add(timp.ID);
                                    if (timp.ID == selected.ID) continue;
                                    if (!_feca_(timp) || timp.is_move_packed || timp._f3997_) continue;
                                    // Components without a recorded circuit cannot be located, so
                                    // they get no entry.
                                    if (!our_circuit.ContainsKey(timp.ID)) continue;
                                    var target_circuit = our_circuit[timp.ID];
                                    if (target_circuit == null) continue;

                                    #region GOTO OBJECT LIST GENERATION
                                    string str_goto_objects = "";
                                    // The "--> " prefix marks entries for which _f35fc_ is false.
                                    if (!timp._f35fc_)
                                        str_goto_objects += "--> ";
                                    if (timp.ClassType == FTObject.ObjectType.Cable && timp.Cable != null && !string.IsNullOrEmpty(timp.Cable.DefaultText))
                                        str_goto_objects += timp.Cable.DefaultText + " ";
                                    else str_goto_objects += timp.designation + " ";

                                    try
                                    {
                                        if (!string.IsNullOrEmpty(timp.DKI.GetAttributeValue(FTConst._f3fd1_)))
                                            str_goto_objects += " (" + timp.DKI.GetAttributeValue(FTConst._f3fd1_) + ") ";
                                        else if (!string.IsNullOrEmpty(timp.DKI.description))
                                            str_goto_objects += " (" + timp.DKI.description + ") ";
                                    }
                                    catch
                                    {
                                    }

                                    // Tabs in _f2f1_ become "; " so the value stays on one menu
                                    // line. The target circuit's _f2ed1_ always ends the label.
                                    if (timp._f2f1_ != null)
                                        str_goto_objects += "[" + timp._f2f1_.Replace("\t", "; ") + "] " + target_circuit._f2ed1_;
                                    else str_goto_objects += target_circuit._f2ed1_;
                                    string str_goto_objects_descr = "";
                                    if (timp._f35ab_) str_goto_objects_descr = SharedResources.TransProg("~PrimarySymbol");
                                    else if (timp._f35ac_) str_goto_objects_descr = SharedResources.TransProg("~SecondarySymbol");
                                    else if (timp._f35ad_) str_goto_objects_descr = SharedResources.TransProg("~SubSymbol");
                                    else if (timp.ClassType == FTObject.ObjectType.Cable) str_goto_objects_descr = SharedResources.TransProg("~Cable");
                                    if (timp.DKI != null && timp.DKI.description != null) str_goto_objects_descr += ": " + timp.DKI.description;
                                    ToolStripMenuItem tsi = new ToolStripMenuItem();
                                    tsi.Text = str_goto_objects;
                                    tsi.ToolTipText = str_goto_objects_descr;
                                    tsi.Tag = timp.ID;
                                    tsi.Click += new EventHandler(MenuItemGotoObject_Click);
                                    try
                                    {
                                        // Uses the same icon sizing as the online-services items.
                                        int sz = tsi.Height * 2 - 2;
                                        double factor = sz / Math.Max(timp.GraphProps.GetRealRect().Width, timp.GraphProps.GetRealRect().Height);
                                        tsi.Image = timp.GetBitmap(null, sz, sz, factor * 0.99, null);
                                        tsi.ImageScaling = ToolStripItemImageScaling.None;
                                    }
                                    catch
                                    {
                                        tsi.Image = null;
                                    }
                                    goto_items.Add(tsi);

                                    // The cross-reference item mirrors the goto item. It shares
                                    // the same bitmap instance, so that bitmap must be disposed
                                    // only once when the menu closes.
                                    ToolStripMenuItem tsi2 = new ToolStripMenuItem();
                                    tsi2.Text = str_goto_objects;
                                    tsi2.ToolTipText = str_goto_objects_descr;
                                    tsi2.Tag = timp.ID;
                                    tsi2.Image = tsi.Image;
                                    tsi2.ImageScaling = ToolStripItemImageScaling.None;
                                    tsi2.Click += new EventHandler(_f110a_);
                                    cross_ref_items.Add(tsi2);
                                    // Checked after adding, so each selected component lists at
                                    // most 65 related objects.
                                    if (menu_indx1++ >= 64) break;
                                    #endregion GOTO OBJECT LIST GENERATION
                                }
                                if (goto_items.Count > 0)
                                {
                                    // These hold the lists of the last selection that produced
                                    // entries. The single-selection case below relies on that.
                                    menu_goto_objects = goto_items;
                                    menu_insert_cross_ref = cross_ref_items;

                                    #region GOTO OBJECT LIST GENERATION
                                    ToolStripMenuItem tsi = new ToolStripMenuItem();
                                    tsi.Tag = selected.ID;
                                    if (selected.ClassType == FTObject.ObjectType.Cable && selected.Cable != null && !string.IsNullOrEmpty(selected.Cable.DefaultText))
                                        tsi.Text = selected.Cable.DefaultText;
                                    else
                                        tsi.Text = selected.designation;
                                    list_lcl_goto_objects.Add(tsi);
                                    try
                                    {
                                        menu_goto_objects.Sort(new MenuItemTextComparer());
                                    }
                                    catch
                                    {
                                    }
                                    tsi.DropDownItems.AddRange(menu_goto_objects.ToArray());
                                    tsi.Click += new EventHandler(MenuItemGotoObject_Click);
                                    #endregion GOTO OBJECT LIST GENERATION

                                    #region INSERT CROSS REFERENCE LIST GENERATION
                                    ToolStripMenuItem tsi_inc = new ToolStripMenuItem();
                                    tsi_inc.Tag = selected.ID;
                                    tsi_inc.Text = selected.designation;
                                    list_lcl_insert_cross_ref.Add(tsi_inc);
                                    try
                                    {
                                        menu_insert_cross_ref.Sort(new MenuItemTextComparer());
                                    }
                                    catch
                                    {
                                    }
                                    tsi_inc.DropDownItems.AddRange(menu_insert_cross_ref.ToArray());
                                    tsi_inc.Click += new EventHandler(MenuItemGotoObject_Click);
                                    #endregion INSERT CROSS REFERENCE LIST GENERATION
                                }
                            }
                            if (menu_indx++ >= 64) break;
                        }
                        if (list_lcl_goto_objects.Count > 0)
                        {
                            // With exactly one selection, its related objects go directly into the
                            // top menus instead of a nested submenu, and the designation is
                            // appended to the menu text.
                            if (list_lcl_goto_objects.Count == 1 && menu_goto_objects.Count > 0)
                            {
                                ContextMenuItemGotoObject.DropDownItems.AddRange(menu_goto_objects.ToArray());
                                ContextMenuItemGotoObject.Text += " '" + list_lcl_goto_objects[0].Text + "'";
                                ContextMenuItemGotoObject.Tag = list_lcl_goto_objects[0].Tag;
                                ContextMenuItemInsertCrossReference.DropDownItems.AddRange(menu_insert_cross_ref.ToArray());
                                ContextMenuItemInsertCrossReference.Text += " '" + list_lcl_insert_cross_ref[0].Text + "'";
                                ContextMenuItemInsertCrossReference.Tag = list_lcl_insert_cross_ref[0].Tag;
                            }
                            else
                            {
                                ContextMenuItemGotoObject.DropDownItems.AddRange(list_lcl_goto_objects.ToArray());
                                ContextMenuItemInsertCrossReference.DropDownItems.AddRange(list_lcl_insert_cross_ref.ToArray());
                                // With several selections, the goto menu keeps a null Tag and the
                                // cross-reference Tag takes the first selection.
                                ContextMenuItemInsertCrossReference.Tag = list_lcl_insert_cross_ref[0].Tag;
                            }
                            #region copy where Insert Cross Reference has to start to insert
                            try
                            {
                                var all_items_inc = new List<ToolStripMenuItem>();
                                FlattenSubmenus(ContextMenuItemInsertCrossReference, all_items_inc);
                                foreach (var item in all_items_inc)
                                {
                                    // Each item's Tag, a long up to now, becomes {own ID, ID where
                                    // insertion starts}. This must run exactly once per opening,
                                    // after the menu Tag is set, because the cast expects a long.
                                    item.Tag = new long[] { (long)item.Tag, (long)ContextMenuItemInsertCrossReference.Tag };
                                }
                            }
                            catch
                            {
                            }
                            #endregion
                            ContextMenuItemGotoObject.Enabled = true;
                            ContextMenuItemInsertCrossReference.Enabled = true;
                        }
                    }
                #endregion

                    #region DELETE OBJECT
                    // _fe21_ is cleared on every opening. It is set only when nothing is selected,
                    // the circuit is modified and _fe17_ has type _e16f_.
                    _fe21_ = null;
                    if (comp_list == null || comp_list.Count == 0)
                    {
                        if (_fdac_._f2dcc_ != FTCircuit._f2dcb_.Off)
                        {
                            if (_fe17_ != null && _fe17_.ClassType == FTObject.ObjectType._e16f_)
                            {
                                ContextMenuDelete.Enabled = true;
                                _fe21_ = _fe17_;
                            }
                            else
                            {
                                ContextMenuDelete.Enabled = false;
                            }
                        }
                    }
                    #endregion DELETE OBJECT
                }
                catch
                {
                }
                return;
            }
        }

        /// <summary>
        /// Recursively disposes the submenu bitmaps and detaches MenuItemGotoObject_Click throughout the tree. The
        /// image is detached before disposal.
        /// </summary>
        private void DisposeSubmenuImages(ToolStripMenuItem menu)
        {
            try
            {
                if (menu.DropDownItems.Count > 0)
                {
                    foreach (ToolStripMenuItem item in menu.DropDownItems)
                    {
                        if (item.Image != null)
                        {
                            Image keeper = item.Image;
                            item.Image = null;
                            keeper.Dispose();
                        }
                        item.Click -= MenuItemGotoObject_Click;
                        DisposeSubmenuImages(item);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recursively detaches images without disposing them. Items with children lose MenuItemGotoObject_Click and
        /// leaves lose _f110a_.
        /// </summary>
        private void DetachSubmenuImages(ToolStripMenuItem menu)
        {
            try
            {
                if (menu.DropDownItems.Count > 0)
                {
                    foreach (ToolStripMenuItem item in menu.DropDownItems)
                    {
                        if (item.Image != null)
                        {
                            item.Image = null;
                        }
                        if (item.DropDownItems.Count > 0)
                            item.Click -= MenuItemGotoObject_Click;
                        else
                            item.Click -= _f110a_;
                        DetachSubmenuImages(item);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Flattens the submenu tree depth-first in pre-order, each parent before its children, and
        /// appends to the list it is given.
        /// </summary>
        private void FlattenSubmenus(ToolStripMenuItem menu, List<ToolStripMenuItem> list)
        {
            try
            {
                if (menu.DropDownItems.Count > 0)
                {
                    foreach (ToolStripMenuItem item in menu.DropDownItems)
                    {
                        list.Add(item);
                        FlattenSubmenus(item, list);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The first list only has its images detached. The second list has its images disposed.
        /// Since goto and cross-reference items share bitmaps, each bitmap is disposed once through
        /// the second list.
        /// </summary>
        private async void ReleaseContextMenuGotoObjectAsync(List<ToolStripMenuItem> all_menu_items_ir, List<ToolStripMenuItem> menu_items)
        {
            #region release context menu objects to avoid memory leakage
            try
            {
                if (all_menu_items_ir.Count > 0)
                {
                    foreach (var item in all_menu_items_ir)
                    {
                        try
                        {
                            // Waits between items, so release is spread across message-loop turns
                            // and does not block the closing menu.
                            await System.Threading.Tasks.Task.Delay(1); // Non-blocking asynchronous delay
                            // Image changes are serialized on _f114b_ with the other release
                            // routine.
                            lock (_f114b_)
                            {
                                if (item.Image != null)
                                {
                                    item.Image = null; // do not use Dispose(). This may cause cross-thread errors
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Parents carry MenuItemGotoObject_Click and leaves carry _f110a_, so the matching handler
                        // is removed.
                        if (item.DropDownItems.Count > 0)
                            item.Click -= MenuItemGotoObject_Click;
                        else
                            item.Click -= _f110a_;
                    }
                }
            }
            catch
            {
            }
            #endregion
            #region release context menu objects to avoid memory leakage
            try
            {
                if (menu_items.Count > 0)
                {
                    foreach (var item in menu_items)
                    {
                        await System.Threading.Tasks.Task.Delay(1); // Non-blocking asynchronous delay
                        if (item.Image != null)
                        {
                            lock (_f114b_)
                            {
                                Image keeper = item.Image;
                                item.Image = null;
                                keeper.Dispose();
                            }
                        }
                        // MenuItemGotoObject_Click is removed from every item in this list.
                        item.Click -= MenuItemGotoObject_Click;
                    }
                }
            }
            catch
            {
            }
            #endregion

        }

        /// <summary>
        /// Detaches images without disposing them and removes each item's click handler, one item
        /// per delay.
        /// </summary>
        private async void ReleaseContextMenuInsertCrossReferenceAsync(List<ToolStripMenuItem> all_menu_items_ir)
        {
            #region release context menu objects to avoid memory leakage
            try
            {
                if (all_menu_items_ir.Count > 0)
                {
                    foreach (var item in all_menu_items_ir)
                    {
                        try
                        {
                            await System.Threading.Tasks.Task.Delay(1); // Non-blocking asynchronous delay
                            lock (_f114b_)
                            {
                                if (item.Image != null)
                                {
                                    item.Image = null; // do not use Dispose(). This may cause cross-thread errors
                                }
                            }
                        }
                        catch
                        {
                        }
                        if (item.DropDownItems.Count > 0)
                            item.Click -= MenuItemGotoObject_Click;
                        else
                            item.Click -= _f110a_;
                    }
                }
            }
            catch
            {
            }
            #endregion
        }

        /// <summary>
        /// Runs when the menu closes. Items must be collected before Clear, because afterwards they
        /// are no longer reachable from the menus.
        /// </summary>
        private void _f114c_(object sender, ToolStripDropDownClosedEventArgs e)
        {
            try
            {
                #region GOTO OBJECT
                var all_menu_items_ir = new List<ToolStripMenuItem>();
                var all_menu_items = new List<ToolStripMenuItem>();
                FlattenSubmenus(ContextMenuItemInsertCrossReference, all_menu_items_ir);
                FlattenSubmenus(ContextMenuItemGotoObject, all_menu_items);
                ContextMenuItemInsertCrossReference.DropDownItems.Clear();
                ContextMenuItemGotoObject.DropDownItems.Clear();
                if (all_menu_items.Count > 0)
                {
                    // Goto items go first and only have their images detached. Cross-reference
                    // items go second and have the shared images disposed. Release runs
                    // asynchronously so closing is not held up. It starts only when there are goto
                    // items.
                    ReleaseContextMenuGotoObjectAsync(all_menu_items, all_menu_items_ir);
                }
                #endregion
            }
            catch { }
        }
    }
}
