/*
 * Renames the components in comp_list so that none of them reuses a designation already held on
 * this sheet, or in the project when consider_project is set, and does the related work on each
 * one: moving it to the current layer, applying font options, selecting it, numbering its
 * reference connectors, creating its designation text and giving Grafcet place numbers. comp_list
 * is first reordered so that components with a parent id in _f34d7_._f14d8_ come after those
 * without one. Every name taken is recorded in used_designations, so each later component in the
 * loop avoids it. Each old designation is mapped to its new one in person_designations, and label
 * connectors are renamed with that map after the main loop. Line designations are made unique
 * last, and only when the FluidDrawV7 feature is enabled.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GalriVia
{
    public partial class FTCircuit
    {
        //
        // aenderung der Bezeichnungen auf diesem Blatt
        //
        public void _f2fc1_(ComponentList<FTComponent> comp_list, bool _f1091_, bool do_auto_designation, bool consider_project, bool set_layer, bool change_selection, FTProject prj, bool _f1092_, bool show_hidden_designation_text = false)
        {
            // v_circ stays null when no project is given, so get_parent_CO can then find parents
            // only among the components of comp_list.
            FTCircuit v_circ = null;
            if (prj != null) v_circ=prj._f43b6_(false);

            // The local function below captures this map before it is filled at the foreach
            // further down. Every call to it happens after the filling, so it always sees all of
            // comp_list keyed by ID.
            Dictionary<long, FTComponent> new_comp_designations = new Dictionary<long, FTComponent>();
            // Returns designation with the parent's designation put in front when comp has
            // _f34d7_._f39ce_ set and a parent id above zero. The parent is looked up in comp_list
            // first and in v_circ second. For a parent "Q1" and designation "S2" the result is
            // "Q1S2", with no separator between them. A missing parent, an empty parent
            // designation or any exception gives back the designation unchanged.
            string get_parent_CO(FTComponent comp, string designation)
            {
                try
                {
                    if (comp._f34d7_._f39ce_ && comp._f34d7_._f14d8_ > 0)
                    {
                        FTComponent parent;
                        // A parent that is also in comp_list wins over v_circ, so the parent's new
                        // designation is used once the main loop has renamed it.
                        if (!new_comp_designations.TryGetValue(comp._f34d7_._f14d8_, out parent) && v_circ != null)
                            parent = v_circ.FindComponent(comp._f34d7_._f14d8_);
                        if (parent != null && !string.IsNullOrEmpty(parent.designation))
                            return parent.designation + designation;
                    }
                }
                catch { }
                return designation;
            }

            // If two components share an ID, the later one overwrites the earlier one here.
            foreach (FTComponent c in comp_list) new_comp_designations[c.ID] = c;

            try
            {
                // With this option off, every later branch that tests _f1091_ is skipped, so no
                // '?' prefixes are added and no designation text labels are created.
                if (GalriVia.Options.FTOptions.AddQuotationMarkForFreeInput.Value == false)
                    _f1091_ = false;
                List<FTComponent> with_text = new List<FTComponent>(comp_list.Count);
                List<FTComponent> with_text_label = new List<FTComponent>(comp_list.Count);
                List<FTComponent> without_text = new List<FTComponent>(comp_list.Count);
                // Components with group_members and without _f3993_ go last. Components without
                // _f34d7_._f39ce_, without a parent id, or that are move-packed go first.
                // Components with a structured designation and a parent go in between.
                foreach (FTComponent c in comp_list)
                {
                    if (c.group_members != null && !c._f3993_)
                        without_text.Add(c);
                    else if (!c._f34d7_._f39ce_ || c._f34d7_._f14d8_ < 1 || c.is_move_packed)
                        with_text.Add(c);
                    else
                        with_text_label.Add(c);
                }
                // The if/else chain puts each component into exactly one list, so the counts match
                // and comp_list is rebuilt in group order. The order inside each group is kept.
                // Parents are therefore renamed before their children build parent-qualified
                // names.
                if (comp_list.Count == (with_text.Count + with_text_label.Count + without_text.Count))
                {
                    comp_list.Clear();
                    comp_list.AddRange(with_text);
                    comp_list.AddRange(with_text_label);
                    comp_list.AddRange(without_text);
                }
            }
            catch { }

            bool result;

            _f2e29_(comp_list, this, prj, out result, null);

            // When this is false, no designation text label is created at the label step below,
            // but the extra objects from _f38fc_ are still added.
            bool create_designation_text = true;
            // This flag decides on which side of the text a generated number goes, for example
            // "1M" when it is set and "M1" when it is not. The same choice applies to reference
            // connectors, to %CM% designations and to the final numbering pass.
            bool ovde_is_eplan = _f2fd5_(prj);
            try
            {
                List<AutoAttributeDisplay> auto_attributes = FindCircuitAutoAttributeDisplay(prj);
                if (auto_attributes != null)
                {
                    foreach (AutoAttributeDisplay attr in auto_attributes)
                    {
                        // A single display of FTConst.ObjectID that is not a user attribute is
                        // enough to turn label creation off, since this flag is never set back to
                        // true.
                        if (attr._f2e_ == FTConst.ObjectID && !attr.IsUserAttribute)
                            create_designation_text = false;
                    }
                }
            }
            catch { }

            // Place numbers handed out during this call. Two components in comp_list can therefore
            // not get the same number, even when the scan of Components gives the same maximum for
            // both.
            List<int> used_place_numbers = new List<int>();
            {

                // Maps each designation already taken to the first component that holds it. The
                // plain form and the parent-qualified form from get_parent_CO are both registered,
                // so a collision in either form counts as taken.
                Dictionary<string, FTComponent> used_designations = new Dictionary<string, FTComponent>(Components.Count);
                {
                    // IDs of the components in this batch. Later checks use it to tell whether a
                    // component's parent is being inserted together with it.
                    Dictionary<long, FTComponent> new_components = new Dictionary<long, FTComponent>(Components.Count);
                    foreach (FTComponent c in Components)
                    {
                        // Components with _f3965_ reserve a name only when _f3556_ is also set.
                        // Components with _f35fc_ never reserve one.
                        if (c._f3965_ && !c._f3556_) continue;
                        if (!c._f35fc_)
                        {
                            if (!used_designations.ContainsKey(c.designation))
                                used_designations.Add(c.designation, c);
                            if (!used_designations.ContainsKey(get_parent_CO(c, c.designation)))
                                used_designations.Add(get_parent_CO(c, c.designation), c);
                        }
                    }
                    foreach (FTComponent c in comp_list)
                    {
                        if (!new_components.ContainsKey(c.ID))
                            new_components.Add(c.ID, c);
                    }

                    // A scratch list passed to every GetAllConnectors and GetReferenceConnectors
                    // call that takes an argument in this method.
                    List<FTConnector> temp_c1 = new List<FTConnector>();
                    {
                        Dictionary<FTConnector, PointD> temp_d1 = new Dictionary<FTConnector, PointD>();
                        {
                            Dictionary<int, List<FTConnector>> temp_d2 = new Dictionary<int, List<FTConnector>>();
                            // _f2ef2_ fills temp_d2 and temp_d1 from comp_list. Both maps are then
                            // handed to every _f3ab0_ and _f3aa7_ call below.
                            _f2ef2_(comp_list, ref temp_d2, ref temp_d1);
                            foreach (FTComponent c in comp_list)
                            {
                                // Components whose label equals SharedResources.Fitting are
                                // skipped, so they never become a parent this way.
                                if (FTCompare.LabelEqual(c, SharedResources.Fitting)) continue;
                                foreach (FTConnector fc in c.GetAllConnectors(temp_c1))
                                {
                                    FTComponent c2 = fc._f3ab0_(comp_list, temp_d2, temp_d1);
                                    // A component found through a connector gets fc's component as
                                    // its parent only if it has no parent yet and is in this
                                    // batch. The parent is also not set when fc's own component
                                    // already has c2 as its parent, so two components never become
                                    // each other's parent here.
                                    if (c2 != null && c2._f34d7_._f14d8_ < 1 && comp_list.Contains(c2) && fc.component._f34d7_._f14d8_ != c2.ID)
                                        c2._f34d7_._f14d8_ = fc.component.ID;
                                }
                            }
                            // Project designations are reserved only when the caller asks for it
                            // and prj._f2e71_(this) holds. Here every component with _f3965_ is
                            // skipped, even if _f3556_ is set, unlike in the sheet scan above.
                            if (consider_project && prj != null && prj.circuit_tree != null && prj._f2e71_(this))
                            {
                                FTComponent[] project_comp = prj.circuit_tree._f435e_();
                                if (project_comp != null)
                                {
                                    foreach (FTComponent c in project_comp)
                                    {
                                        if (c._f3965_ || c._f35fc_) continue;
                                        if (!used_designations.ContainsKey(c.designation))
                                            used_designations.Add(c.designation, c);
                                        if (!used_designations.ContainsKey(get_parent_CO(c, c.designation)))
                                            used_designations.Add(get_parent_CO(c, c.designation), c);
                                    }
                                }
                            }

                            // _ff61_ runs before the loop that marks the inserted components as
                            // Selected.
                            if (change_selection)
                                _ff61_();

                            // Maps old designation to new designation, keeping only the first
                            // entry for each old name. The else-branch rename reads it so that
                            // copies can share one name, and the label-connector pass after the
                            // loop reads it to rename labels.
                            Dictionary<string, string> person_designations = new Dictionary<string, string>(comp_list.Count);
                            {
                                // vapor, ss and place_value are worked out once per call. Each
                                // component copies them into its _f34d7_ only when the matching
                                // flag is set.
                                string vapor = _f2eff_(prj);
                                {
                                    string ss = _f2f00_(prj);

                                    string place_value = _f2f01_(prj);

                                    DesignationFormat df = GetDesignationFormat(prj);

                                    // Maps each positive _f3a98_._f110e_ found on connectors of
                                    // components that hold a reserved designation to the first
                                    // such component. A reference connector in the batch whose
                                    // value is already in this map is cleared in the loop below.
                                    Dictionary<long, FTComponent> anchor_owners = new Dictionary<long, FTComponent>(used_designations.Values.Count);
                                    foreach (FTComponent c in used_designations.Values)
                                    {
                                        foreach (FTConnector fc in c.GetAllConnectors(temp_c1))
                                        {
                                            if (fc._f3a98_ != null && fc._f3a98_._f110e_ > 0 && !anchor_owners.ContainsKey(fc._f3a98_._f110e_))
                                                anchor_owners.Add(fc._f3a98_._f110e_, c);
                                        }
                                    }                    
                                    // Main pass. Components are handled in the reordered comp_list
                                    // order, and each one renamed adds its new names to
                                    // used_designations before the next one is handled.
                                    foreach (FTComponent c in comp_list)
                                    {
                                        // Only components on a layer above zero move to the
                                        // current layer, and the lines attached to their
                                        // connectors move with them. Nothing moves while
                                        // DrawingLayers._f2e4b_ is set.
                                        if (set_layer && !DrawingLayers._f2e4b_ && c.GraphProps.layer > 0)
                                        {
                                            c.GraphProps.layer = DrawingLayers.currentLayer;
                                            foreach (FTConnector fc in c.GetAllConnectors(temp_c1))
                                            {
                                                if (fc.line != null)
                                                    fc.line.GraphProps.layer = DrawingLayers.currentLayer;
                                            }
                                        }
                                        if(show_hidden_designation_text && c._f34ef_ != null)
                                            c._f34ef_.GraphProps.visible = true;

                                        // Applies the option fonts to cross-reference objects, to
                                        // designation texts (_f34ef_) that are in this batch, and
                                        // to connector texts (_f3a9a_) that are in this batch.
                                        // Each part has its own try, so a failure in one does not
                                        // stop the others.
                                        if (_f1092_)
                                        {
                                            try
                                            {
                                                if (c.is_cross_reference_object && c.GraphProps.text_box != null)
                                                {
                                                    c.GraphProps.text_box.font_name = GalriVia.Options.FTOptions.CrossReferenceFont.Value;
                                                    c.GraphProps.text_box.height = GalriVia.Options.FTOptions.CrossReferenceFontSize.Value;
                                                    c.GraphProps.text_box._f242_ = (System.Drawing.FontStyle)GalriVia.Options.FTOptions.CrossReferenceFontStyle.Value;
                                                    if (c.GraphProps.text_box._f3677_)
                                                        c.GraphProps._f3641_();
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (c._f34ef_ != null && comp_list.Contains(c._f34ef_) && c._f34ef_ != null)
                                                {
                                                    c._f34ef_.GraphProps.text_box.font_name = GalriVia.Options.FTOptions.ComponentIDFont.Value;
                                                    c._f34ef_.GraphProps.text_box.height = GalriVia.Options.FTOptions.ComponentIDFontSize.Value;
                                                    c._f34ef_.GraphProps.text_box._f242_ = (System.Drawing.FontStyle)GalriVia.Options.FTOptions.ComponentIDFontStyle.Value;
                                                    if (c._f34ef_.GraphProps.text_box._f3677_)
                                                        c._f34ef_.GraphProps._f3641_();
                                                }
                                            }
                                            catch { }
                                            foreach (FTConnector fc in c.GetAllConnectors(temp_c1))
                                            {
                                                try
                                                {
                                                    if (fc._f3a9a_ != null && comp_list.Contains(fc._f3a9a_) && fc._f3a9a_.GraphProps.text_box != null)
                                                    {
                                                        fc._f3a9a_.GraphProps.text_box.font_name = GalriVia.Options.FTOptions.ConnectorIDFont.Value;
                                                        fc._f3a9a_.GraphProps.text_box.height = GalriVia.Options.FTOptions.ConnectorIDFontSize.Value;
                                                        fc._f3a9a_.GraphProps.text_box._f242_ = (System.Drawing.FontStyle)GalriVia.Options.FTOptions.ConnectorIDFontStyle.Value;
                                                        fc._f3a9a_.GraphProps.text_box.InvalidateCache();
                                                        if (fc._f3a9a_.GraphProps.text_box._f3677_)
                                                            fc._f3a9a_.GraphProps._f3641_();
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        
                                        // A component whose _f397e_ is also in comp_list is not
                                        // marked Selected itself.
                                        if (change_selection)
                                        {
                                            if (c._f397e_ == null || comp_list.Contains(c._f397e_) == false)
                                                c.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
                                        }
                                        if (!c._f35fc_)
                                        {
                                            // n counts per component and is shared by the "X" and
                                            // the motor-style numbering. A plug connector followed
                                            // by a motor connector therefore gives "X1" and then
                                            // "M2".
                                            int n = 0;
                                            foreach (FTConnector fc in c.GetReferenceConnectors(temp_c1))
                                            {
                                                // An anchor value already held by a reserved
                                                // component is cleared on the copy: _f110e_ and
                                                // _f3a7c_ are set to zero and _f34fa_ to null.
                                                if (fc._f3a98_ != null && fc._f3a98_._f110e_ > 0 && anchor_owners.ContainsKey(fc._f3a98_._f110e_))
                                                {
                                                    fc._f3a98_._f110e_ = 0;
                                                    fc._f3a98_._f3a7c_ = 0;
                                                    fc._f3a98_._f34fa_ = null;
                                                }
                                                try
                                                {
                                                    if (fc._f3a98_ != null && fc._f3a98_._f3a79_ == false)
                                                    {
                                                        // Only connectors whose _f3a98_._f3a79_ is false are
                                                        // numbered. A connector of type ElectricLabel marked
                                                        // "electric-plug" gets "X" followed by the counter.
                                                        if (fc.ConnectionType == FTObject.SymbolType.ElectricLabel && fc._f3a98_._f13f0_ == "electric-plug")
                                                            fc.designation = "X" + ++n;
                                                        else if (string.IsNullOrEmpty(fc.designation) || (fc._f3a98_._f13f0_ != "controller-interface-target" && fc._f3a98_._f13f0_ != "motor-interface-target"))
                                                        {
                                                            // Reached by connectors with an empty designation
                                                            // and by any connector that is not an interface
                                                            // target. Interface targets that already have a
                                                            // designation keep it.
                                                            string label_prefix = GalriVia.Options.FTOptions.ReferenceDesignationEN81346_2.Value ? "MB" : "M";
                                                            try
                                                            {
                                                                // The symbol key is the upper-cased DKI symbol name.
                                                                // If any lookup throws, the default prefix "MB" or
                                                                // "M" stays.
                                                                string dki=c.DKI?.sym_name?.ToUpper();
                                                                if (dki != null && SharedResources.SymbolSpecification.ContainsKey(dki))
                                                                {
                                                                    SymbolSpec spec = SharedResources.SymbolSpecification[dki];
                                                                    if (spec.requirements != null && spec.requirements.Count > 0)
                                                                    {
                                                                        foreach (Requirement req in spec.requirements)
                                                                        {
                                                                            // The first requirement whose connector equals
                                                                            // fc._f2e1f_ and whose symbol is known gives the
                                                                            // prefix.
                                                                            if (req.connector == fc._f2e1f_ && SharedResources.SymbolSpecification.ContainsKey(req.symbol))
                                                                            {
                                                                                label_prefix = SharedResources.SymbolSpecification[req.symbol].designation;
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch { }
                                                            // Only ElectricLabel and PropElectricLabel
                                                            // connectors receive the number. Other connection
                                                            // types reach this branch without getting a
                                                            // designation and without moving n.
                                                            if (fc.ConnectionType == FTObject.SymbolType.ElectricLabel)
                                                            {
                                                                if (ovde_is_eplan)
                                                                    fc.designation = ++n + label_prefix;
                                                                else
                                                                    fc.designation = label_prefix + ++n;
                                                            }
                                                            else if (fc.ConnectionType == FTObject.SymbolType.PropElectricLabel)
                                                            {
                                                                if (ovde_is_eplan)
                                                                    fc.designation = ++n + label_prefix;
                                                                else
                                                                    fc.designation = label_prefix + ++n;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }

                                        // isaustausch is true when the designation starts with
                                        // '?', or when the structured part _f39c9_ does. Such
                                        // components get no new text label, and a later step keeps
                                        // the '?' part of their structured designation.
                                        bool isaustausch = c.designation.StartsWith("?") || (c._f34d7_ != null && c._f34d7_._f39ce_ && string.IsNullOrEmpty(c._f34d7_._f39c9_) == false && c._f34d7_._f39c9_.StartsWith("?"));

                                        if (_f1091_ && !string.IsNullOrEmpty(c.designation) && !isaustausch && c._f34ef_ == null && !c.is_move_packed && c.ClassType != FTObject.ObjectType._e16d_)
                                        {
                                            // A text label is made only for components without a
                                            // parent id, or for those with _f39ba_ set.
                                            if (c._f34d7_._f14d8_ < 1 || c._f39ba_)
                                            {
                                                if (create_designation_text)
                                                {
                                                    FTComponent.ComponentGraphics.TextAlignHor h_align = FTComponent.ComponentGraphics.TextAlignHor.Right;
                                                    FTComponent.ComponentGraphics.TextAlignVer v_align = FTComponent.ComponentGraphics.TextAlignVer.Center;
                                                    FTComponent label = new FTComponent(FTObject.ObjectType.Text, c._f397e_, false);
                                                    // The width of 10 is below the limit of 11 used
                                                    // after renaming, so a label made here has its text
                                                    // reset to the component's final designation in this
                                                    // same pass.
                                                    label.GraphProps.extent.Width = 10;
                                                    label.GraphProps.extent.Height = 10;
                                                    // For cables, the label sits 5 units above the
                                                    // designation position. It is left-aligned when that
                                                    // point lies to the right of the cable's center and
                                                    // right-aligned otherwise.
                                                    if (c.ClassType == FTObject.ObjectType.Cable)
                                                    {
                                                        label.GraphProps.origin = c._f353c_(c.designation_pos);
                                                        label.GraphProps.origin.Y -= 5;
                                                        if (label.GraphProps.origin.X > c.GraphProps.center.X) h_align = FTComponent.ComponentGraphics.TextAlignHor.Left;
                                                    }
                                                    else
                                                    {
                                                        string mark = "?";
                                                        // For other components, the _f353c_ overload chooses
                                                        // both the position and the alignment.
                                                        label.GraphProps.origin = c._f353c_(_f132f_, null, out h_align, out v_align, ref mark, true, comp_list.basic_unit);
                                                    }
                                                    label.GraphProps.layer = c.GraphProps.layer;
                                                    label.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
                                                    // FTConst.DotObjectID is appended to the designation for
                                                    // the label text.
                                                    string[] str = { c.designation + FTConst.DotObjectID };
                                                    label.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(str, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._f661_, 0, System.Drawing.Color.Black, h_align, v_align, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                                                    // The frame style depends on c._f3586_(df).
                                                    label.GraphProps.text_box._f2dd3_ = c._f3586_(df) ? FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._f36b7_ : FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._f6e0_;
                                                    // The label goes into Components but not into
                                                    // comp_list, so this loop never visits it.
                                                    Components.Add(label);
                                                    c._f34ef_ = label;
                                                    label.attached_object = c;
                                                }
                                                // Extra objects from _f38fc_ are added even when
                                                // create_designation_text is false.
                                                FTComponent[] extra = c._f38fc_(true, comp_list.basic_unit, _f132f_, null);
                                                if (extra != null && extra.Length > 0)
                                                    Components.AddRange(extra);
                                            }
                                        }
                                        // Move-packed components keep their designation and
                                        // reserve nothing here.
                                        if (!c.is_move_packed)
                                        {
                                            // A _f3965_ component is not renamed. It only gets a
                                            // '?' in front when _f1091_ is set, and its connectors
                                            // with _f3a98_._f3a79_ take over the designation.
                                            if (c._f3965_ && !c.designation.StartsWith("?"))
                                            {
                                                if (_f1091_ && !c.designation.StartsWith("?"))
                                                {
                                                    c.designation = "?" + c.designation;
                                                }
                                                foreach (FTConnector fc in c.GetAllConnectors(temp_c1))
                                                {
                                                    if (fc._f3a98_ != null && fc._f3a98_._f3a79_)
                                                        fc.designation = c.designation;
                                                }
                                            }
                                            else if (!c._f35fc_ && !c._f3965_)
                                            {
                                                // Kept for the person_designations map and for
                                                // rewriting the linked text names further down.
                                                string old_designation = c.designation;
                                                string designation;
                                                // Components with a structured designation use the
                                                // format path. A text component whose _f39c9_ starts
                                                // with '?' falls to the simple suffix path in the
                                                // else branch instead.
                                                if (c._f34d7_._f39ce_ && (c.ClassType != FTObject.ObjectType.Text || !c._f34d7_._f39c9_.StartsWith("?")))
                                                {
                                                    bool auto_designation = do_auto_designation;
                                                    {

                                                        if (c._f34d7_._f39cb_) c._f34d7_._f1292_ = vapor;
                                                        if (c._f34d7_._f39cd_) c._f34d7_._f1294_ = ss;
                                                        if (c._f34d7_._f39cc_) c._f34d7_._f1293_ = place_value;

                                                        // Without automatic designation, the free part is
                                                        // marked with '?' when _f1091_ is set.
                                                        if (_f1091_ && auto_designation == false && !c._f34d7_._f39c9_.StartsWith("?"))
                                                        {
                                                            c._f34d7_._f39c9_ = "?" + c._f34d7_._f39c9_;
                                                        }

                                                        // The fluidic format is the default. Electric and
                                                        // user-defined designating systems choose their own
                                                        // entry of df, and SharedResources supplies the
                                                        // fallback when that entry is null.
                                                        string part = c._f34d7_._f39c9_;
                                                        string format = df.fluidic;
                                                        if (c._f34d7_.designating_system == FTComponent.DesignatingSystem.Electric)
                                                            format = df.electric;
                                                        else if (c._f34d7_.designating_system == FTComponent.DesignatingSystem.UserDefined)
                                                            format = df.general;
                                                        if (format == null)
                                                        {
                                                            format = SharedResources._f22f5_;
                                                            if (c._f34d7_.designating_system == FTComponent.DesignatingSystem.Electric)
                                                                format = SharedResources._f22f6_;
                                                            else if (c._f34d7_.designating_system == FTComponent.DesignatingSystem.UserDefined)
                                                                format = SharedResources._f22f7_;
                                                        }
                                                        string full = FTComponent.DetailedDesignation.FillDesignationFormat(format, vapor, ss, c._f34d7_._f9f9_, c._f34d7_._f39c6_, c._f34d7_.PrefixText, part, c._f34d7_._f39ca_, place_value, null, _f2e30_, c._f2f1_);

                                                        // Suffix counter. It starts at 2, so the first
                                                        // unused name tried in the non-%CM% loop ends in
                                                        // "_2", and in the %CM% path the first number tried
                                                        // is 1.
                                                        int number = 2;

                                                        if (format == null || !format.Contains("%CM%"))
                                                        {
                                                            // Without %CM%, a taken name is replaced by the bare
                                                            // _f39c9_ plus "_" and a number, not run through the
                                                            // format. For example, "V1" then "V1_2", then
                                                            // "V1_3". After number passes 100000 the loop stops
                                                            // with the last candidate.
                                                            while (used_designations.ContainsKey(full) || used_designations.ContainsKey(get_parent_CO(c, full)))
                                                            {
                                                                full = part = c._f34d7_._f39c9_ + "_" + number;
                                                                if (number++ > 100000) break;
                                                            }
                                                        }

                                                        else
                                                        {
                                                            string number_prefix = null;
                                                            if (auto_designation)
                                                            {
                                                                try
                                                                {
                                                                    // Removes trailing digits and underscores, and in
                                                                    // the eplan case leading digits as well. "M12"
                                                                    // becomes "M" and "2M1" becomes "M". If the regex
                                                                    // throws, the manual path below is taken.
                                                                    if (ovde_is_eplan)
                                                                        number_prefix = Regex.Replace(c._f34d7_._f39c9_, @"^[\d]*(?<pre>.*?)[\d_]*$", "${pre}", RegexOptions.RightToLeft);
                                                                    else
                                                                        number_prefix = Regex.Replace(c._f34d7_._f39c9_, @"^(?<pre>.*?)[\d_]*$", "${pre}", RegexOptions.RightToLeft);
                                                                }
                                                                catch { auto_designation = false; }
                                                            }
                                                            if (!auto_designation)
                                                            {
                                                                try
                                                                {
                                                                    // Removes a trailing "_digits" and adds "_". The
                                                                    // trailing number plus one becomes the counter. For
                                                                    // "V3_4" the prefix is "V3_" and number is 5, so the
                                                                    // first candidate is "V3_4" again. "V3" gives prefix
                                                                    // "V3_" and number 4, so the first candidate is
                                                                    // "V3_3".
                                                                    number_prefix = Regex.Replace(c._f34d7_._f39c9_, @"_\d*$", "", RegexOptions.RightToLeft) + "_";
                                                                    Match pm = Regex.Match(c._f34d7_._f39c9_, @"\d+$", RegexOptions.RightToLeft);
                                                                    if (pm.Groups.Count > 0 && int.TryParse(pm.Groups[0].ToString(), out int pi))
                                                                        number = pi + 1;
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            // A null prefix is turned into an empty string, so
                                                            // candidates are then built from the number alone.
                                                            if (number_prefix==null)  
                                                                number_prefix= "";

                                                            // increment the designation number until it is unique
                                                            bool increment = true;
                                                            {
                                                                try
                                                                {
                                                                    // When the virtual connector links to another
                                                                    // connector through _f3a98_._f3a7d_, that connector
                                                                    // is looked up on this sheet first and then in the
                                                                    // project.
                                                                    FTConnector main_conn = c.GetVirtualConnector();
                                                                    if (main_conn != null && main_conn._f3a98_ != null && main_conn._f3a98_._f3a79_)
                                                                    {
                                                                        long eco_id = main_conn._f3a98_._f3a7d_;
                                                                        FTConnector eco = _ff5e_(eco_id);
                                                                        if (eco == null && prj != null) eco = prj._ff5e_(eco_id);
                                                                        if (eco != null)
                                                                        {
                                                                            // Only when the DetailedDesignation feature is
                                                                            // enabled does c take the linked connector's
                                                                            // component as its parent. _f3257_ is copied from
                                                                            // that component, or set to false when that
                                                                            // component has no structured designation.
                                                                            if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
                                                                            {
                                                                                c._f34d7_._f14d8_ = eco.component.ID;
                                                                                if (eco.component._f34d7_._f39ce_)
                                                                                    c._f34d7_._f3257_ = eco.component._f34d7_._f3257_;
                                                                                else
                                                                                    c._f34d7_._f3257_ = false;
                                                                            }
                                                                            // A non-empty linked designation is used as the
                                                                            // part. That name is then kept without any
                                                                            // uniqueness check, because increment is set to
                                                                            // false below.
                                                                            if (string.IsNullOrEmpty(eco.designation) == false)
                                                                            {
                                                                                part = eco.designation;
                                                                                if (part != null && part.Length > 1)
                                                                                {
                                                                                    // Drops the first character when the format has that
                                                                                    // same character just before %CM%. For example, with
                                                                                    // "-%CM%" the part "-K1" becomes "K1".
                                                                                    if (format.Contains(part[0] + "%CM%"))
                                                                                        part = part.Substring(1);
                                                                                }

                                                                                // when the designation starts with the component's designation then use only the remaining part
                                                                                if (!string.IsNullOrEmpty(eco.component.designation) && part.StartsWith(eco.component.designation))
                                                                                {
                                                                                    // If the linked designation starts with its
                                                                                    // component's designation, only the rest is used,
                                                                                    // without leading separators. For "Q1.3" on
                                                                                    // component "Q1" the part becomes "3". An empty rest
                                                                                    // keeps the whole name.
                                                                                    string delta_des = part.Substring(eco.component.designation.Length);
                                                                                    delta_des = delta_des.TrimStart(".-:_,;*+/\\|".ToCharArray());
                                                                                    if (delta_des.Length > 0) part = delta_des;
                                                                                }

                                                                                // The format is filled from the component's own
                                                                                // stored _f1292_, _f1294_ and _f1293_ values, not
                                                                                // from the values worked out for this call.
                                                                                full = FTComponent.DetailedDesignation.FillDesignationFormat(format, c._f34d7_._f1292_, c._f34d7_._f1294_, c._f34d7_._f9f9_, c._f34d7_._f39c6_, c._f34d7_.PrefixText, part, c._f34d7_._f39ca_, c._f34d7_._f1293_, null, _f2e30_, c._f2f1_);
                                                                                increment = false;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            bool is_fluidic = c._f3916_;
                                                            try
                                                            {
                                                                FTComponent main_comp;
                                                                // A non-fluidic component whose parent is in the
                                                                // same batch takes the parent's _f34d7_ as _f39c6_.
                                                                // The part is then rebuilt as prefix plus number
                                                                // minus one, replacing any part taken from a linked
                                                                // connector above.
                                                                if (!is_fluidic && new_components.TryGetValue(c._f34d7_._f14d8_, out main_comp))
                                                                {
                                                                    c._f34d7_._f39c6_ = main_comp._f34d7_;
                                                                    if (c._f34d7_._f39c9_?.IndexOfAny("0123456789".ToCharArray()) < 0)
                                                                        part += "1";
                                                                    full = FTComponent.DetailedDesignation.FillDesignationFormat(format, c._f34d7_._f1292_, c._f34d7_._f1294_, c._f34d7_._f9f9_, c._f34d7_._f39c6_, c._f34d7_.PrefixText, part = number_prefix + (number - 1), c._f34d7_._f39ca_, c._f34d7_._f1293_, null, _f2e30_, c._f2f1_);
                                                                }
                                                            }
                                                            catch { }
                                                            try
                                                            {
                                                                if (c._f34d7_._f14d8_ > 0)
                                                                {
                                                                    // A component with a parent keeps its current
                                                                    // candidate if its part already has a digit or its
                                                                    // parent is in the batch, and the candidate is free.
                                                                    // Fluidic components only need the parent-qualified
                                                                    // form to be free.
                                                                    if (c._f34d7_._f39c9_?.IndexOfAny("0123456789".ToCharArray()) >= 0 || new_components.ContainsKey(c._f34d7_._f14d8_))
                                                                    {
                                                                        if ((is_fluidic || !used_designations.ContainsKey(full)) && !used_designations.ContainsKey(get_parent_CO(c, full)))
                                                                            increment = false;
                                                                    }
                                                                }
                                                            }
                                                            catch { }

                                                            // The do-while always formats at least once, even
                                                            // when the current name is free. It starts at number
                                                            // minus one, for example "M1", then "M2", and so on.
                                                            // It stops at the first name free in both plain and
                                                            // parent-qualified form, or after the counter passes
                                                            // 100000.
                                                            if (increment)   // increment the designation number until it is unique
                                                            {
                                                                int counter;
                                                                do
                                                                {
                                                                    if (ovde_is_eplan)
                                                                        full = FTComponent.DetailedDesignation.FillDesignationFormat(format, c._f34d7_._f1292_, c._f34d7_._f1294_, c._f34d7_._f9f9_, c._f34d7_._f39c6_, c._f34d7_.PrefixText, part = (number - 1).ToString() + number_prefix, c._f34d7_._f39ca_, c._f34d7_._f1293_, null, _f2e30_, c._f2f1_);
                                                                    else
                                                                        full = FTComponent.DetailedDesignation.FillDesignationFormat(format, c._f34d7_._f1292_, c._f34d7_._f1294_, c._f34d7_._f9f9_, c._f34d7_._f39c6_, c._f34d7_.PrefixText, part = number_prefix + (number - 1), c._f34d7_._f39ca_, c._f34d7_._f1293_, null, _f2e30_, c._f2f1_);
                                                                    counter = number++;
                                                                } while (counter <= 100000 && (used_designations.ContainsKey(full) || used_designations.ContainsKey(get_parent_CO(c, full))));
                                                            }
                                                        }

                                                        // The chosen part is written back, so later
                                                        // numbering and links see the final value.
                                                        c._f34d7_._f39c9_ = part;
                                                        designation = full;
                                                    }
                                                }
                                                else
                                                {
                                                    if (_f1091_ && !c.designation.StartsWith("?"))
                                                    {
                                                        try
                                                        {
                                                            // A linked text whose single link name starts with
                                                            // its own designation plus "." keeps that name.
                                                            // Other components get a '?' in front.
                                                            if (c.GraphProps.text_box == null || c.GraphProps.text_box.LinkNames == null || c.GraphProps.text_box.LinkNames.Length != 1 || !c.GraphProps.text_box.LinkNames[0].StartsWith(c.designation + "."))
                                                                c.designation = "?" + c.designation;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    designation = c.designation;
                                                    // The base is the designation without a trailing
                                                    // "_digits", plus "_". A taken "A" or "A_2" is tried
                                                    // as "A_2", "A_3" and so on, up to a limit of one
                                                    // million.
                                                    string base_designation = Regex.Replace(c.designation, @"_\d*$", "", RegexOptions.RightToLeft) + "_";
                                                    int suffix = 2;
                                                    // When an earlier component with the same old name
                                                    // was renamed, and both it and the current holder of
                                                    // the name have virtual connectors, the earlier new
                                                    // name is reused instead of adding a suffix.
                                                    if (used_designations.ContainsKey(designation) && person_designations.ContainsKey(old_designation) && c.GetVirtualConnector() != null && used_designations[designation].GetVirtualConnector() != null)
                                                        designation = person_designations[old_designation];
                                                    else
                                                        while (used_designations.ContainsKey(designation))
                                                        {
                                                            designation = base_designation + suffix;
                                                            if (suffix++ > 1000000) break;
                                                        }
                                                }
                                                // Only the first rename of each old designation is
                                                // recorded.
                                                if (!person_designations.ContainsKey(old_designation))
                                                    person_designations.Add(old_designation, designation);
                                                if (old_designation != designation)
                                                {
                                                    if (c.GraphProps.text_box != null && c.GraphProps.text_box.IsLinkedText && c.GraphProps.text_box.LinkNames != null)
                                                    {
                                                        for (int i = 0; i < c.GraphProps.text_box.LinkNames.Length; i++)
                                                        {
                                                            string comment_token = c.GraphProps.text_box.LinkNames[i];
                                                            // Link names "old.x" are rewritten to "new.x" only
                                                            // where c._f351b_ of the part after the dot is above
                                                            // zero. Other link names stay as they are.
                                                            if (comment_token.StartsWith(old_designation + ".") && c._f351b_(comment_token.Substring(old_designation.Length + 1)) > 0)
                                                                c.GraphProps.text_box.LinkNames[i] = comment_token.Replace(old_designation + ".", designation + ".");
                                                        }
                                                    }
                                                    c.designation = designation;
                                                    // For such components the structured part becomes
                                                    // everything from the first '?' onward. For example,
                                                    // "=A1?K3" gives "?K3".
                                                    if (isaustausch && c._f34d7_._f39ce_ && designation.IndexOf('?') >= 0)
                                                        c._f34d7_._f39c9_ = designation.Substring(designation.IndexOf('?'));
                                                    // Connectors with _f3a98_._f3a79_ take over the new
                                                    // designation. On ElectricLabel connectors, _f3a7c_
                                                    // and _f110e_ are also set to -1 and _f34fa_ to
                                                    // null.
                                                    foreach (FTConnector fc in c.GetAllConnectors(temp_c1))
                                                    {
                                                        if (fc._f3a98_ != null && fc._f3a98_._f3a79_)
                                                        {
                                                            fc.designation = c.designation;

                                                            if (fc.ConnectionType == FTObject.SymbolType.ElectricLabel)
                                                            {
                                                                fc._f3a98_._f34fa_ = null;
                                                                fc._f3a98_._f3a7c_ = -1;
                                                                fc._f3a98_._f110e_ = -1;
                                                            }
                                                        }
                                                    }
                                                }
                                                if (!c._f3965_ || c.designation.StartsWith("?"))
                                                {
                                                    if (!c._f35fc_)
                                                    {
                                                        // Registering the new name in both forms makes every
                                                        // later component in comp_list avoid it.
                                                        if (!used_designations.ContainsKey(c.designation))
                                                            used_designations.Add(c.designation, c);
                                                        if (!used_designations.ContainsKey(get_parent_CO(c, c.designation)))
                                                            used_designations.Add(get_parent_CO(c, c.designation), c);
                                                    }
                                                }
                                            }
                                        }

                                        // Texts narrower than 11 units, including labels created
                                        // above, get their lines replaced by the component's final
                                        // designation alone. They are then redrawn with _f3641_.
                                        if (c._f34ef_ != null && c._f34ef_.GraphProps.extent.Width < 11)
                                        {
                                            c._f34ef_.GraphProps.text_box.TextLines = new string[] { c.designation };
                                            c._f34ef_.GraphProps._f3641_();
                                        }

                                        try
                                        {
                                            // Only Grafcet-style objects with _f35d0_ and a MoName
                                            // get a place number, and only when that feature is
                                            // enabled.
                                            if (c._f34d1_ != null && c._f34d1_.MoName != null && SharedResources._f3369_(SharedResources._f3363_.Grafcet) && c._f35d0_)
                                            {
                                                int np = 1;
                                                // np becomes one more than the highest numeric
                                                // "name" found in Components, which can include c
                                                // itself. It is then raised past numbers already
                                                // handed out in this call. For example, with
                                                // existing names 1 and 4, np is 5, or 6 if 5 was
                                                // given earlier in this call.
                                                foreach (FTComponent c2 in Components)
                                                {
                                                    int num;
                                                    if (c2._f35d0_ && int.TryParse(c2._f34d1_.GetStringParameter("name"), out num))
                                                    {
                                                        if (num >= np) np = num + 1;
                                                    }
                                                }
                                                while (used_place_numbers.Contains(np))
                                                {
                                                    np++;
                                                }
                                                c._f34d1_.SetParameterValue("name", np.ToString());
                                                used_place_numbers.Add(np);
                                            }
                                        }
                                        catch { }


                                    } // foreach c


                                    // The positions are rebuilt after renaming, this time from
                                    // visible connectors only, before the connector pass below
                                    // runs.
                                    temp_d1.Clear();
                                    foreach (FTComponent c in comp_list)
                                    {
                                        foreach (FTConnector fc in c.GetAllConnectors(temp_c1))
                                        {
                                            if (fc.GraphProps.visible)
                                                temp_d1[fc] = fc.Origin;
                                        }
                                    }
                                    // Each connector whose _f3ab0_ finds a component in the batch
                                    // is passed to _f3aa7_ together with the eplan flag.
                                    foreach (FTComponent c in comp_list)
                                    {
                                        foreach (FTConnector fc in c.GetAllConnectors(temp_c1))
                                        {
                                            FTComponent c2 = fc._f3ab0_(comp_list, temp_d2, temp_d1);
                                            if (c2 != null && comp_list.Contains(c2))
                                                fc._f3aa7_(c2, comp_list, ovde_is_eplan, temp_d2, temp_d1);
                                        }
                                    }

                                    Dictionary<long, int> counters = new Dictionary<long, int>();
                                    foreach (FTComponent c in comp_list)
                                    {
                                        // Covers components with _f35ad_ and a structured part
                                        // that has no digit and no '?', and that are not fluidic.
                                        // Each one gets a counter added to that part.
                                        if (c._f35ad_ && c._f34d7_._f39ce_ && c._f34d7_._f39c9_!=null && c._f34d7_._f39c9_.StartsWith("?") == false && c._f34d7_._f39c9_.IndexOfAny("0123456789".ToCharArray()) < 0 && !c._f3916_)
                                        {
                                            // The counter runs per parent id in list order. Two
                                            // "M" parts under the same parent become "M1" and
                                            // "M2", or "1M" and "2M" for eplan. Components without
                                            // a parent get "1".
                                            long id = c._f34d7_._f14d8_;
                                            if (id > 0)
                                            {
                                                int n = 1;
                                                if (counters.ContainsKey(id))
                                                    n = counters[id] + 1;
                                                counters[id] = n;
                                                if (ovde_is_eplan)
                                                    c._f34d7_._f39c9_ = n + c._f34d7_._f39c9_;
                                                else
                                                    c._f34d7_._f39c9_ += n;
                                            }
                                            else if (ovde_is_eplan)
                                                c._f34d7_._f39c9_ = "1" + c._f34d7_._f39c9_;
                                            else
                                                c._f34d7_._f39c9_ += "1";
                                        }
                                    }
                                    foreach (FTComponent c in comp_list)
                                    {
                                        foreach (FTConnector fc in c.GetAllConnectors(temp_c1))
                                        {
                                            // Label connectors still holding an old component
                                            // designation are given the new one.
                                            if (fc.IsLabel && !string.IsNullOrEmpty(fc.designation) && person_designations.ContainsKey(fc.designation))
                                                fc.designation = person_designations[fc.designation];
                                        }
                                    }

                                    try
                                    {
                                        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                                        {
                                            // handled keeps each line designation to a single
                                            // MakeCopiedLineDesignationUnique call.
                                            HashSet<string> handled = new HashSet<string>();
                                            foreach (FTComponent c in comp_list)
                                            {
                                                foreach (FTConnector fc in c.GetAllConnectors())
                                                {
                                                    // Lines with _f2fcb_ set, with an empty designation
                                                    // or with one starting with '?' are left alone.
                                                    if (fc.line != null && !fc.line._f2fcb_ && !string.IsNullOrEmpty(fc.line.designation) && !fc.line.designation.StartsWith("?"))
                                                    {
                                                        MakeCopiedLineDesignationUnique(fc.line, fc.line.designation, prj, consider_project, handled);
                                                        // The name is added after the call, so the set holds
                                                        // the designation the line has once
                                                        // MakeCopiedLineDesignationUnique has run.
                                                        handled.Add(fc.line.designation);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch { }

                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
