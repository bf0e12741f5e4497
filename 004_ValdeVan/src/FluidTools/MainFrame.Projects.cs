/*
 * Inserts a list of catalog parts into a drawing view's circuit and turns each part into placed,
 * selected symbol components. A single method runs the whole flow. An optional selection dialog
 * first narrows the parts, and flagged parts are expanded into repeated copies. When the newer
 * feature is enabled, parts with symbols chosen in the dialog are assembled and placed through an
 * assembled-symbol path. Every part not consumed there goes through a stepped search that tries
 * ident codes, then a named library symbol, then a text placeholder; these are laid out in rows
 * from an anchor point. Finally the new components are registered with the circuit, numbered
 * within the project, relinked, laid out, reselected and recorded under one action name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraEditors;
using System.IO;

using DevExpress.Utils;
using System.Xml.Linq;

namespace FluidTools
{
    public partial class MainFrame
    {
        #region Insert project

        //import project parts
        private bool _f1f47_(
            List<_sc_> parts,
            DrawingView cwnd,
            bool enter_mouse_move,
            bool show_selection_dialog,
            bool review_ident)
        {
            // result starts false and becomes true only where the count expansion below stops
            // copying a part early. The outer catch resets it to false, and early exits return
            // false, so an insert with no such cap returns false even when components were placed.
            bool result = false;
            try
            {
                // A null view falls back to _f1aca_. Several later steps use _f1aca_._fdac_
                // directly rather than cwnd._fdac_, so both refer to the same circuit only when
                // cwnd is null or is that view.
                if (cwnd == null) cwnd = _f1aca_;
                GalriVia.FTProject project = _f1456_(cwnd._fdac_);

                // The project key derived from the circuit is passed on to both dialogs, the
                // attribute name lookups, the library assembly calls and GetDKIDBList.
                string project_key = cwnd._fdac_._f2efc_(project);
                GalriVia.FTCircuit object_circuit = null;
                bool object_circuit_changed = false;
                // Only the newer dialog fills this map of part to chosen symbols; on every other
                // path it stays null.
                Dictionary<_sc_, List<GalriVia.XMLInOut.PartWithSymbols.PartSymbol>> selected_symbols = null;
                // Dialogs appear only when the V6 feature check passes and the caller asked for a
                // selection; otherwise the list is used as given.
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6))
                {
                    if (show_selection_dialog)
                    {
                        if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7))
                        {
                            // The dialog receives the full part list and returns both the chosen
                            // parts and, per part, the symbols picked for it.
                            ProductListPartSelectDialog frm = new ProductListPartSelectDialog(parts.ToArray(), project_key, this, libraryWindow);
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                parts = frm.SelectedItems;
                                selected_symbols = frm._f49cd_;
                                // Holding Shift while confirming switches ident review off for
                                // this call. The expression can only clear review_ident, never set
                                // it.
                                review_ident = review_ident && !((ModifierKeys & Keys.Shift) == Keys.Shift);
                            }
                            else
                                return false;
                        }
                        else
                        {
                            // The older dialog returns chosen parts only and no symbol choices.
                            FormDkiSelect frm = new FormDkiSelect(parts.ToArray(), project_key, _f1aa9_);
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                parts = frm.SelectedItems;
                                // Same Shift rule as the newer dialog.
                                review_ident = review_ident && !((ModifierKeys & Keys.Shift) == Keys.Shift);
                            }
                            else
                                return false;
                        }
                    }
                }

                // An empty list, including one emptied in a dialog, returns false before the view
                // or circuit is touched.
                if (parts.Count < 1) return false;

                // Parts whose part_nr is null or empty are dropped here and never reach either
                // insertion path.
                List<_sc_> expanded_parts = new List<_sc_>();
                foreach (_sc_ part in parts)
                {
                    if (part.part_nr != null && part.part_nr.Length > 0)
                    {
                        // Only parts with the _f1f26_ flag are repeated count times; all others
                        // are added once whatever their count.
                        if (part._f1f26_)
                        {
                            // An ident code counts only when it is longer than one character, so a
                            // single-character ident1 or ident2 is treated as no ident.
                            bool has_ident = (!string.IsNullOrEmpty(part.ident1) && part.ident1.Length > 1) || (!string.IsNullOrEmpty(part.ident2) && part.ident2.Length > 1);
                            // Math.Max makes a count of 0 still yield one copy. Example: count 5,
                            // _f2359_ 2, no ident and no sym_name gives copies for n = 0 and 1; at
                            // n = 2 the loop breaks and result becomes true. With a symbol name or
                            // an ident, all 5 copies are added.
                            for (int n = 0; n < Math.Max(1u, part.count); n++)
                            {
                                if (n >= _f1aa9_._f2359_ && !has_ident)
                                {
                                    if ((part.sym_name == null) || (part.sym_name.Length < 1))
                                    {
                                        result = true;
                                        break;
                                    }
                                }
                                expanded_parts.Add(part);
                            }
                        }
                        else
                        {
                            // Unflagged parts are added a single time.
                            expanded_parts.Add(part);
                        }
                    }
                }

                // Copies are the same _sc_ object repeated. handled_parts is a set keyed on that
                // object, so marking one copy as handled skips all of them in the later loop.
                parts = expanded_parts;
                // x and y are a layout cursor relative to the anchor, and row_bottom is the lowest
                // bottom edge in the current row. The classic loop places each insertion at this
                // cursor and advances it.
                double x = 20, y = 20, row_bottom = 10;

                // The screen cursor position is converted to client pixels of the view's _fe0c_
                // control. That pixel point is also used for StartSelectionRectangle at the end.
                System.Drawing.Point point = System.Windows.Forms.Cursor.Position;
                point = cwnd._fe0c_.PointToClient(point);

                // Without mouse-move placement the anchor is a fixed point using MaxLRUItems for
                // both coordinates.
                if (!enter_mouse_move) point = new System.Drawing.Point(MaxLRUItems, MaxLRUItems);

                // Dividing by the view's _fdb4_() factor turns client pixels into drawing
                // coordinates. pos_x and pos_y are the anchor that every placement below is offset
                // by.
                double pos_x = point.X / cwnd._fdb4_();
                double pos_y = point.Y / cwnd._fdb4_();

                // handled_parts marks parts consumed by the assembled-symbol path so the classic
                // loop skips them. inserted_ids collects the IDs of components from that path so
                // they can be reselected at the end.
                HashSet<_sc_> handled_parts = new HashSet<_sc_>();
                List<long> inserted_ids = new List<long>();

                // Any exception in this path is swallowed by the empty catch at its end. The
                // classic loop still runs afterwards for every part not yet added to
                // handled_parts.
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7))
                {
                    try
                    {
                        // One PartWithSymbols instance is built for each part that has a non-null
                        // symbol list from the dialog.
                        List<GalriVia.XMLInOut.PartWithSymbols> ftw_instances = new List<GalriVia.XMLInOut.PartWithSymbols>();
                        foreach (_sc_ part in parts)
                        {
                            if (selected_symbols.ContainsKey(part) && selected_symbols[part] != null)
                            {
                                //collect the final data of the instance from the dialog
                                GalriVia.XMLInOut.DkiDbStruct final = new GalriVia.XMLInOut.DkiDbStruct();

                                final.partno = part.part_nr;
                                // A custom part number becomes a one-entry list; the axis step
                                // below acts on other-type symbols only when that list has exactly
                                // one entry.
                                if (!string.IsNullOrEmpty(part._f1f25_)) final._f1733_ = new List<GalriVia.XMLInOut.DkiDbStruct.CustomPartNumberEntry>() { new GalriVia.XMLInOut.DkiDbStruct.CustomPartNumberEntry() { _f49a0_ = part._f1f25_ } };
                                final.ident1 = part.ident1;
                                final.ident2 = part.ident2;
                                final._f1f26_ = part._f1f26_;
                                // Only the stroke, packaging unit, unit and _f3fd1_ attributes are
                                // copied into struct fields here; empty values leave the field
                                // unset.
                                if (part.attribs != null)
                                {
                                    foreach (GalriVia.FTComponent.ComponentAttribute attr in part.attribs)
                                    {
                                        if (attr.id == GalriVia.FTConst.DKIxStroke)
                                        {
                                            if (!string.IsNullOrEmpty(attr.value)) final._f1918_ = attr.value;
                                        }
                                        else if (attr.id == GalriVia.FTConst.DKIPackagingUnit)
                                        {
                                            int count = 0;
                                            // The packaging unit is stored only when it parses as
                                            // an int; a non-numeric value leaves _f1f2c_
                                            // untouched.
                                            if (!string.IsNullOrEmpty(attr.value) && int.TryParse(attr.value, out count))
                                                final._f1f2c_ = count;
                                        }
                                        else if (attr.id == GalriVia.FTConst.DKIUnit)
                                        {
                                            if (!string.IsNullOrEmpty(attr.value)) final._f1f2d_ = attr.value;
                                        }
                                        else if (attr.id == GalriVia.FTConst._f3fd1_)
                                        {
                                            if (!string.IsNullOrEmpty(attr.value)) final._f1f2a_ = attr.value;
                                        }
                                    }
                                }

                                // The instance starts with no remap entry and no component list,
                                // and its symbols come from the dialog choice on the next line.
                                GalriVia.XMLInOut.PartWithSymbols inst = new GalriVia.XMLInOut.PartWithSymbols(final, (GalriVia.SharedResources.PartNoRemap.PartNoRemapEntry)null, (GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>)null);
                                inst.Symbols = selected_symbols[part];
                                if (part._f1f2e_ != null) //failures attribute
                                {
                                    final._f1f2e_ = new List<string[]>();
                                    foreach (GalriVia.FTComponent.ComponentAttribute attr in part._f1f2e_)
                                    {
                                        try
                                        {
                                            // An entry is kept only if it has a name and a
                                            // non-null value and its name is not an application
                                            // URI. The per-entry catch means one bad entry does
                                            // not drop the rest.
                                            if (!string.IsNullOrEmpty(attr.name) && attr.value != null &&
                                                    !GalriVia.FTConst.IsApplicationUri(attr.name))
                                                final._f1f2e_.Add(new string[3] { attr.name, attr.value, attr.comment });
                                        }
                                        catch { }
                                    }
                                }

                                // The clone goes into the work list, and the part is marked
                                // handled even if none of its symbols is later placed.
                                ftw_instances.Add(inst.Clone());
                                handled_parts.Add(part);
                            }
                        }

                        // These three values are passed unchanged to InsertPartSymbols.
                        bool ftw_viewer_mode = false;
                        bool first_project_profile = false;
                        GalriVia.FTComponent first_project = null;
                        cwnd._fdac_._ff61_();

                        GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> moved_components = null;
                        // instance_components maps each instance to the components already placed
                        // for it in the axis step, and InsertPartSymbols receives this map.
                        Dictionary<GalriVia.XMLInOut.PartWithSymbols, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>> instance_components = new Dictionary<GalriVia.XMLInOut.PartWithSymbols, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>>();

                        //process the axis
                        if (GalriVia.SharedResources._f1f1a_)
                        {
                            // inserted_sets gathers every assembled result so they can be inserted
                            // in one _f1d27_ call. instance_dki maps a component ID to the catalog
                            // data written onto it afterwards.
                            List<Dictionary<string, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>>> inserted_sets = new List<Dictionary<string, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>>>();
                            Dictionary<long, GalriVia.XMLInOut.DkiDbStruct> instance_dki = new Dictionary<long, GalriVia.XMLInOut.DkiDbStruct>();
                            // The loop runs over a copy because fully consumed instances are
                            // removed from ftw_instances inside it.
                            foreach (GalriVia.XMLInOut.PartWithSymbols inst in ftw_instances.ToArray())
                            {
                                bool ok = false;
                                // The loop runs over a copy because each placed symbol is removed
                                // from inst.Symbols inside it.
                                foreach (GalriVia.XMLInOut.PartWithSymbols.PartSymbol symbol in inst.Symbols.ToArray())
                                {
                                    string symbol_type = GalriVia.PritaToCode.AssembledSymbolType;
                                    // The legacy valve terminal option swaps the symbol type
                                    // passed to the assembly call.
                                    if (GalriVia.Options.FTOptions.InsertLegacyValveTerminalSymbols.Value) symbol_type = "MF0";

                                    string circuit_name;
                                    Dictionary<string, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>> assembled;
                                    bool cancelled;

                                    // Assembly uses the basic unit of _f1aca_'s circuit and
                                    // returns the assembled sets as a dictionary, plus a cancel
                                    // flag.
                                    libraryWindow._f13ed_(symbol_type, inst.DkiDbStruct.ident1, inst.DkiDbStruct.ident2, inst.DkiDbStruct.partno, inst.DkiDbStruct._f1733_, _f1aca_._fdac_.basic_unit, project_key, false, out circuit_name, out assembled, out cancelled);

                                    // Cancelling stops only the remaining symbols of this
                                    // instance. The outer loop moves on to the next instance,
                                    // which keeps its unplaced symbols for InsertPartSymbols.
                                    if (cancelled)
                                        break;

                                    if (assembled != null && assembled.Count > 0)
                                    {
                                        // With exactly one custom part number, every top-level
                                        // other-type component gets the instance's catalog data
                                        // recorded by ID. Top-level means not attached, not
                                        // move-packed, with no group parent, and with a DKI build
                                        // other than 2.
                                        if (inst.DkiDbStruct._f1733_ != null && inst.DkiDbStruct._f1733_.Count == 1)
                                        {
                                            foreach (GalriVia.FTComponent c in GalriVia.PritaToCode.OtherTypeSymbols(assembled).ToArray())
                                            {
                                                if (c.ClassType == GalriVia.FTObject.ObjectType.Component && c.attached_object == null && !c.is_move_packed && c.GroupParent == null)
                                                    if (c.DKI == null || c.DKI.build != 2)
                                                        instance_dki[c.ID] = inst.DkiDbStruct;
                                            }
                                        }

                                        //remove all illegal connection across domains now!
                                        HashSet<long> removed_ids = new HashSet<long>();
                                        // Only main-type components are filtered by domain;
                                        // other-type symbols are left as assembled.
                                        GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> components = GalriVia.PritaToCode.MainTypeSymbols(assembled);

                                        foreach (GalriVia.FTComponent comp in components.ToArray())
                                        {
                                            // An attached component is judged by its parent
                                            // component's domain.
                                            GalriVia.FTComponent rc = comp;
                                            if (comp.attached_object != null)
                                            {
                                                var parent = comp.attached_object as GalriVia.FTComponent;
                                                if (parent != null) rc = parent;
                                            }
                                            // A component keeps its place when its domain is empty
                                            // or is contained in the symbol's remap entry Domain.
                                            // Otherwise its ID is remembered and it is dropped
                                            // from the list.
                                            if (!string.IsNullOrEmpty(rc.DKI.domain) && !symbol.PartNoRemapEntry.Domain.Contains(rc.DKI.domain))
                                            {
                                                removed_ids.Add(comp.ID);
                                                components.Remove(comp);
                                            }
                                        }

                                        // Connectors on the remaining components that point at a
                                        // removed ID are cleared to ID 0 and a null reference, so
                                        // no link refers to a dropped component.
                                        foreach (GalriVia.FTComponent p in components.ToArray())
                                            foreach (GalriVia.FTConnector conn in p.GetAllConnectors())
                                            {
                                                if (conn._f3a98_ != null && removed_ids.Contains(conn._f3a98_._f3a7c_)) //remove connect to deleted items!
                                                {
                                                    conn._f3a98_._f3a7c_ = 0;
                                                    conn._f3a98_._f34fa_ = null;
                                                }
                                            }

                                        // A result counts only when its first entry holds
                                        // components. The last entry's list then becomes this
                                        // instance's components, the symbol is consumed and the
                                        // instance is marked as having placed something.
                                        if (assembled.Count > 0)
                                        {
                                            if (assembled.First().Value.Count > 0)
                                            {
                                                instance_components[inst] = assembled.Last().Value;
                                                inserted_sets.Add(assembled);
                                                inst.Symbols.Remove(symbol);
                                                ok = true;
                                            }
                                        }
                                    }
                                }

                                // An instance with all symbols placed is removed so
                                // InsertPartSymbols does not place it again. A partly placed one
                                // is passed on with only its remaining symbols.
                                if (ok && inst.Symbols.Count < 1)
                                    ftw_instances.Remove(inst);
                            }

                            if (inserted_sets.Count > 0)
                            {
                                Dictionary<GalriVia.FTComponent, GalriVia.FTComponent> old_new_dev = new Dictionary<GalriVia.FTComponent, GalriVia.FTComponent>();
                                // _f1d27_ inserts all assembled sets at once and fills old_new_dev
                                // with each original component and the component it was replaced
                                // by.
                                _f1d27_(true, inserted_sets, old_new_dev, false, true, false);
                                // Instance component lists and instance_dki are rewritten to the
                                // replacement components, and components without a mapping are
                                // kept. The replacement's ID is added to instance_dki; the old ID
                                // entry stays.
                                foreach (var key in instance_components.Keys.ToArray())
                                {
                                    var save = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>();
                                    foreach (GalriVia.FTComponent dev in instance_components[key])
                                    {
                                        GalriVia.FTComponent replaced;
                                        if (old_new_dev.TryGetValue(dev, out replaced))
                                        {
                                            save.Add(replaced);
                                            if (instance_dki.ContainsKey(dev.ID))
                                                instance_dki[replaced.ID] = instance_dki[dev.ID];
                                        }
                                        else save.Add(dev);
                                    }
                                    instance_components[key] = save;
                                }

                                // Catalog data is written only when _f1a5f_ exists and accepts the
                                // circuit, and only to axis circuit components whose ID is in
                                // instance_dki.
                                if (_f1a5f_ != null && _f1a5f_._f2e71_(_f1aca_._fdac_))
                                {
                                    GalriVia.FTCircuit axis_circuit = _f1a5f_._f43b6_(false);
                                    if (axis_circuit != null)
                                    {
                                        foreach (GalriVia.FTComponent c in axis_circuit.Components)
                                        {
                                            GalriVia.XMLInOut.DkiDbStruct dkidb;
                                            if (instance_dki.TryGetValue(c.ID, out dkidb))
                                            {
                                                c.WriteCatalogAttributes(dkidb, project_key, _f1aa9_._f22fe_);
                                            }
                                        }
                                    }
                                }

                                // The components selected after _f1d27_ are taken as the block
                                // that is moved to the anchor.
                                moved_components = _f1aca_._fdac_.GetSelectedComponents();

                                // The large start values are replaced by the smallest X and Y of
                                // the components' real rectangles, giving the block's top-left
                                // corner.
                                double min_x = 10000000;
                                double min_y = 10000000;
                                foreach (GalriVia.FTComponent c in moved_components)
                                {
                                    GalriVia.RectangleD rectC = c.GraphProps.GetRealRect();
                                    if (rectC.X < min_x) min_x = rectC.X;
                                    if (rectC.Y < min_y) min_y = rectC.Y;
                                }
                                // Example: a block whose top-left is (120, 80) with an anchor of
                                // (40, 30) is moved by (-80, -50), so its corner lands on the
                                // anchor.
                                GalriVia.FTCircuit.MoveObjects(moved_components, new GalriVia.PointD(pos_x - min_x, pos_y - min_y), false);

                                AddMissingStandardAttributes(moved_components, _f1aca_._fdac_);

                                // pos_y is pushed to 32 below the lowest extent, so anything
                                // placed later starts under this block. Example: a bottom of 210
                                // gives pos_y 242.
                                foreach (GalriVia.FTComponent c in moved_components)
                                {
                                    GalriVia.RectangleD box = c.GraphProps.GetRealExtent();
                                    if (box.Bottom > pos_y)
                                    {
                                        box = c.GraphProps.GetRealExtent();
                                        pos_y = box.Bottom + 32;
                                    }
                                }
                            }
                        }

                        // Instances with symbols left are placed at the current anchor, together
                        // with the components from the axis step.
                        InsertPartSymbols(_f1aca_._fdac_, _f1aca_._fdd4_, pos_x, pos_y, project_key, ftw_instances, -1, null, ftw_viewer_mode, first_project_profile, first_project, instance_components);

                        //post process new positional components
                        {
                            // Components selected after InsertPartSymbols, plus the moved block,
                            // are recorded for reselection, and pos_y is again pushed below the
                            // lowest of them.
                            var data = cwnd._fdac_.GetSelectedComponents();
                            if (moved_components != null) data.AddRange(moved_components);
                            foreach (GalriVia.FTComponent c in data)
                            {
                                inserted_ids.Add(c.ID);

                                GalriVia.RectangleD box = c.GraphProps.GetRealExtent();
                                if (box.Bottom > pos_y)
                                {
                                    box = c.GraphProps.GetRealExtent();
                                    pos_y = box.Bottom + 32;
                                }
                            }
                        }
                    }
                    catch { }
                }

                // These calls on the circuit and the view run whether or not the assembled-symbol
                // path ran or failed.
                cwnd._fdac_._f2fb2_();
                cwnd._ff61_();

                // dkidb_exc holds part numbers whose entry in the project's DKI list has _f49c7_
                // set, and it stays empty if that list cannot be read. For these numbers the
                // fallback neither derives a symbol name nor, when the part has idents, looks up a
                // library symbol.
                Dictionary<string, bool> dkidb_exc = new Dictionary<string, bool>();
                try
                {
                    List<GalriVia.XMLInOut.DkiDbStruct> db;
                    db = GetDKIDBList(project_key);
                    if (db != null)
                        foreach (var dkidb in db) if (dkidb._f49c7_ && !string.IsNullOrEmpty(dkidb.partno)) dkidb_exc[dkidb.partno] = true;
                }
                catch { }

                // new_components collects everything for one registration call. designations
                // records the designation each part asked for, so it can be restored after
                // registration.
                GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> new_components = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>();
                Dictionary<GalriVia.FTComponent, string> designations = new Dictionary<GalriVia.FTComponent, string>();

                // With step_max 2 the steps run from -2 to 1; with 7 they run from -2 to 6, adding
                // the "M" and "S" ident variants. In both cases the last step also runs the
                // fallback.
                int step_max = 2;
                //multistep insert
                if (System.IO.File.Exists(System.IO.Path.Combine(GalriVia.SharedResources.inst_path, "sym\\sym5.lib"))) step_max = 7; //when new symbol found

                // new_lockers feeds the position numbering. inserted_groups keeps each insertion's
                // components for LayoutInsertedClusters.
                List<GalriVia.FTComponent> new_lockers = new List<GalriVia.FTComponent>();
                List<List<GalriVia.FTComponent>> inserted_groups = new List<List<GalriVia.FTComponent>>();

                // Once any ident assembly other than the step 0 one succeeds, the final _f2fd9_
                // pass is skipped for all new components of this call.
                bool refresh_view_fast = false;
                foreach (_sc_ part in parts)
                {
                    // Copies of a part consumed by the assembled-symbol path are all skipped here.
                    if (!handled_parts.Contains(part))
                    {
                        // locker and group_component belong to the part and are shared by all of
                        // its symbol names; the locker is added to the object circuit once after
                        // them.
                        GalriVia.FTComponent locker = null;
                        GalriVia.FTComponent group_component = null;
                        // Without a sym_name the array holds one null entry, so the loop still
                        // runs once with no symbol name.
                        string[] symbol_names = new string[1];

                        // Empty entries are removed, so "A;;B" yields "A" and "B".
                        if (!string.IsNullOrEmpty(part.sym_name)) symbol_names = part.sym_name.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        string message = "";
                        foreach (string sym in symbol_names)
                        {
                            string symbol_nam = sym;
                            GalriVia.SharedResources.PartNoRemap remap;
                            // A remap entry for the part number replaces the name, and it does so
                            // for every split entry alike.
                            if (!string.IsNullOrEmpty(part.part_nr) && GalriVia.SharedResources.PartNoRemapping.TryGetValue(part.part_nr, out remap)) symbol_nam = remap.SymbolName;

                            // While ok_finded_data is true the ident steps are skipped and only
                            // the fallback runs. If the fallback then has no symbol name, the flag
                            // is cleared and the pass is retried with ident lookups.
                            bool ok_finded_data = !_f1aa9_._f25ce_;

                            // part_no can be rewritten through the ref argument below, and the
                            // rewritten value is what gets stored on the component.
                            string part_no = part.part_nr;

                            // At most two passes happen: retry is set only while ok_finded_data is
                            // true, and ok_finded_data is cleared at the same moment.
                            while (true)
                            {
                                bool retry = false;
                                bool single_ident_found = false;
                                string display_mode = _f1aa9_._f2358_;
                                bool jump_project = false;

                                bool is_ident = false;
                                try
                                {
                                    // A false result switches review_ident off for the rest of the
                                    // call, including later parts. An exception only clears
                                    // is_ident.
                                    if (libraryWindow._f13f5_(part.ident1, part.ident2, ref part_no)) is_ident = true;
                                    else review_ident = false;
                                }
                                catch { is_ident = false; }

                                // When review is off, ident_ok starts true, so the step -2 result
                                // cannot disable the ident steps.
                                bool ident_ok = !review_ident;

                                // The legacy option enables the ident steps even if the lookup
                                // above did not recognise the codes.
                                if (GalriVia.Options.FTOptions.InsertLegacyValveTerminalSymbols.Value) is_ident = true;

                                // Each step tries at most one lookup. After a match,
                                // single_ident_found blocks the remaining lookups and the
                                // fallback, so inserted stays null and each pass places at most
                                // one result.
                                for (int step = -2; step < step_max; step++)
                                {
                                    GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> inserted = null;

                                    if (!ok_finded_data && !jump_project && !single_ident_found && is_ident)
                                    {
                                        // Step -2 runs only with review on. The IMX assembly can
                                        // report ident_ok false, which disables the later steps,
                                        // or set jump_project, which aborts the whole call below.
                                        if (step == -2 & review_ident)
                                        {
                                            if ((inserted = libraryWindow.AssembleIdentCodeIMX(project_key, part.ident1, part.ident2, part_no, out ident_ok, out jump_project)) != null && !jump_project)
                                            {
                                                refresh_view_fast = true;
                                                single_ident_found = true;
                                                display_mode = GalriVia.FTConst.DKIType;
                                            }
                                        }

                                        if (!ident_ok) is_ident = false;

                                        // Step -1 applies only to parts with neither ident. It
                                        // tries the first DKIType attribute value and stops after
                                        // that attribute whether or not a symbol was found.
                                        if (step == -1 && string.IsNullOrEmpty(part.ident1) && string.IsNullOrEmpty(part.ident2))
                                        {
                                            foreach (GalriVia.FTComponent.ComponentAttribute attr in part.attribs)
                                            {
                                                if (attr.id == GalriVia.FTConst.DKIType)
                                                {
                                                    if ((inserted = libraryWindow.AssembleIdentCode(attr.value, true, false, cwnd._fdac_.basic_unit, null, out message, true)) != null)
                                                    {
                                                        refresh_view_fast = true;
                                                        single_ident_found = true;
                                                        display_mode = GalriVia.FTConst.DKIType;
                                                    }
                                                    break;
                                                }
                                            }
                                        }

                                        // Steps 0 and 1 try the codes as given, steps 2 and 3 with
                                        // "M", steps 4 and 5 with "S". At step 0 the second
                                        // assignment decides, so a match there displays DKIType,
                                        // and it does not set refresh_view_fast.
                                        if (step == 0 && part.ident1 != null)
                                        {
                                            if ((inserted = libraryWindow.AssembleIdentCode(part.ident1, true, false, cwnd._fdac_.basic_unit, null, out message, true)) != null)
                                            {
                                                single_ident_found = true;
                                                display_mode = GalriVia.FTConst.DKIIdentCode1;
                                                display_mode = GalriVia.FTConst.DKIType;
                                            }
                                        }
                                        if (step == 1 && part.ident2 != null)
                                        {
                                            if ((inserted = libraryWindow.AssembleIdentCode(part.ident2, true, false, cwnd._fdac_.basic_unit, null, out message, true)) != null)
                                            {
                                                refresh_view_fast = true;
                                                single_ident_found = true;
                                                display_mode = GalriVia.FTConst.DKIIdentCode2;
                                            }
                                        }

                                        if (step == 2 && part.ident1 != null)
                                        {
                                            if ((inserted = libraryWindow.AssembleIdentCode(part.ident1, true, false, cwnd._fdac_.basic_unit, "M", out message, true)) != null)
                                            {
                                                refresh_view_fast = true;
                                                single_ident_found = true;
                                                display_mode = GalriVia.FTConst.DKIIdentCode1;
                                            }
                                        }
                                        if (step == 3 && part.ident2 != null)
                                        {
                                            if ((inserted = libraryWindow.AssembleIdentCode(part.ident2, true, false, cwnd._fdac_.basic_unit, "M", out message, true)) != null)
                                            {
                                                refresh_view_fast = true;
                                                single_ident_found = true;
                                                display_mode = GalriVia.FTConst.DKIIdentCode2;
                                            }
                                        }

                                        if (step == 4 && part.ident1 != null)
                                        {
                                            if ((inserted = libraryWindow.AssembleIdentCode(part.ident1, true, false, cwnd._fdac_.basic_unit, "S", out message, true)) != null)
                                            {
                                                refresh_view_fast = true;
                                                single_ident_found = true;
                                                display_mode = GalriVia.FTConst.DKIIdentCode1;
                                            }
                                        }
                                        if (step == 5 && part.ident2 != null)
                                        {
                                            if ((inserted = libraryWindow.AssembleIdentCode(part.ident2, true, false, cwnd._fdac_.basic_unit, "S", out message, true)) != null)
                                            {
                                                refresh_view_fast = true;
                                                single_ident_found = true;
                                                display_mode = GalriVia.FTConst.DKIIdentCode2;
                                            }
                                        }
                                    }

                                    if (jump_project) //the cancel button stops the entire load
                                        return false;

                                    // The fallback runs only on the last step and only when no
                                    // ident lookup matched in this pass.
                                    if (((step + 1) == step_max) && !single_ident_found)
                                    {
                                        GalriVia.FTCircuit symbol_circuit = null;

                                        // A symbol name is derived from ident1 only when none is
                                        // known and the part number is not in dkidb_exc.
                                        if (string.IsNullOrEmpty(symbol_nam) && !dkidb_exc.ContainsKey(part_no))
                                        {
                                            symbol_nam = GetSymbolNameForType(part.ident1, ok_finded_data);
                                        }

                                        // Having no name while ident steps were skipped triggers
                                        // the second pass with them enabled.
                                        if (string.IsNullOrEmpty(symbol_nam) & ok_finded_data)
                                        {
                                            ok_finded_data = false;
                                            retry = true;
                                            break;
                                        }
                                        // The library is searched by name when the part has no
                                        // idents or its number is not in dkidb_exc; otherwise
                                        // symbol_circuit stays null and a placeholder is built.
                                        if (((string.IsNullOrEmpty(part.ident1) && string.IsNullOrEmpty(part.ident2)) || !dkidb_exc.ContainsKey(part_no)))
                                        {
                                            symbol_circuit = libraryWindow.GetSymbolBySymName(symbol_nam, null);
                                        }

                                        if ((symbol_circuit != null) && (symbol_circuit.Components.Count > 0))
                                        {
                                            // A library symbol is cloned so the library copy is
                                            // not altered by the placement below.
                                            inserted = symbol_circuit.Clone(true, true, true);
                                        }
                                        else
                                        {
                                            // The placeholder is a 150 by 10 text component under
                                            // the component found for _fdd4_, carrying the part's
                                            // designation when it has one.
                                            GalriVia.FTComponent p = new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.Text, _f1aca_._fdac_.FindComponent(_f1aca_._fdd4_), true);
                                            GalriVia.FTComponent.ComponentGraphics.TextAlignHor h_align = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Center;
                                            GalriVia.FTComponent.ComponentGraphics.TextAlignVer v_align = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;

                                            p.GraphProps.extent.Width = 150;
                                            p.GraphProps.extent.Height = 10;
                                            if (!string.IsNullOrEmpty(part.designation)) p.designation = part.designation;

                                            string[] displayData = new string[1];
                                            string check = "";
                                            string mode_rep = GalriVia.FTConst.DKIType;
                                            // The label takes the first attribute found, in the
                                            // order DKIType, IdentCode1, IdentCode2, and otherwise
                                            // PartNumber, written as designation, a dot, and that
                                            // attribute key. A non-empty found value in check then
                                            // replaces the text lines.
                                            if (part.attribs.Count > 0 && _f1f46_(part.attribs, GalriVia.FTConst.DKIType, out check)) displayData[0] = p.designation + "." + (mode_rep = GalriVia.FTConst.DKIType);
                                            else if (part.attribs.Count > 0 && _f1f46_(part.attribs, GalriVia.FTConst.DKIIdentCode1, out check)) displayData[0] = p.designation + "." + (mode_rep = GalriVia.FTConst.DKIIdentCode1);
                                            else if (part.attribs.Count > 0 && _f1f46_(part.attribs, GalriVia.FTConst.DKIIdentCode2, out check)) displayData[0] = p.designation + "." + (mode_rep = GalriVia.FTConst.DKIIdentCode2);
                                            else
                                            {
                                                _f1f46_(part.attribs, GalriVia.FTConst.DKIPartNumber, out check);

                                                displayData[0] = p.designation + "." + (mode_rep = GalriVia.FTConst.DKIPartNumber);
                                            }

                                            p.GraphProps.text_box = new GalriVia.FTComponent.ComponentGraphics.FTTextBox(displayData, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0, Color.Black, h_align, v_align, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                                            if (!string.IsNullOrEmpty(check))
                                            {
                                                p.GraphProps.text_box.TextLines = new string[1] { check };
                                                p.GraphProps._f3641_();
                                            }
                                            inserted = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>(1, cwnd._fdac_.basic_unit);
                                            inserted.Add(p);
                                        }
                                    }

                                    if (inserted != null)
                                    {
                                        // max_x tracks the right edge reached in the current row.
                                        // min_x and min_y find the insertion's top-left origin so
                                        // it can be normalised to 0,0.
                                        double max_x = 10;
                                        bool dki_assigned = false;
                                        GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> extra_components = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>();
                                        double min_x = double.MaxValue;
                                        double min_y = double.MaxValue;

                                        foreach (GalriVia.FTComponent comp in inserted)
                                        {
                                            if (comp.GraphProps.origin.X < min_x) min_x = comp.GraphProps.origin.X;
                                            if (comp.GraphProps.origin.Y < min_y) min_y = comp.GraphProps.origin.Y;
                                        }

                                        // More than one counted property format makes this a multi
                                        // part insertion in the branch below.
                                        int group_len = CountMutiplePropertyFormat(inserted);

                                        foreach (GalriVia.FTComponent comp in inserted)
                                        {
                                            // Example: origins (100,50) and (130,60) normalise to
                                            // (0,0) and (30,10). With the cursor at (20,20) they
                                            // become (20,20) and (50,30), and a width of 40 raises
                                            // max_x to 90. The pos_x * 0 and pos_y * 0 terms add
                                            // zero, so row tracking stays anchor-relative until
                                            // the anchor is added.
                                            comp.GraphProps.origin.Offset(-min_x, -min_y);
                                            comp.GraphProps.origin.Offset(x + pos_x * 0, y + pos_y * 0);

                                            if (comp.GraphProps.origin.X + comp.GraphProps.extent.Width > max_x) max_x = comp.GraphProps.origin.X + comp.GraphProps.extent.Width;
                                            if (comp.GraphProps.origin.Y + comp.GraphProps.extent.Height > row_bottom) row_bottom = comp.GraphProps.origin.Y + comp.GraphProps.extent.Height;

                                            comp.GraphProps.origin.Offset(pos_x, pos_y);
                                            comp.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;

                                            // Unless _f2e4b_ is set, every placed component moves
                                            // to the current layer.
                                            if (!cwnd._fdac_.DrawingLayers._f2e4b_)
                                                comp.GraphProps.layer = cwnd._fdac_.DrawingLayers.currentLayer;

                                            // Catalog data goes only to the first top-level
                                            // component with a DKI build other than 2 in this
                                            // insertion; dki_assigned stops the rest.
                                            if (comp.attached_object == null && !comp.is_move_packed && !dki_assigned)
                                            {
                                                if (comp.DKI != null && comp.DKI.build != 2)
                                                {
                                                    dki_assigned = true;
                                                    comp.DKI.sym_name = symbol_nam;
                                                    comp.DKI.part_nr = part_no;
                                                    comp.DKI.description = part.description;
                                                    comp.DKI._f1c96_ = part._f1c96_;

                                                    // The requested designation is remembered so it can
                                                    // be restored if registration changes it.
                                                    if (!string.IsNullOrEmpty(part.designation))
                                                        designations.Add(comp, comp.designation = part.designation);

                                                    // Attribute display names come from _f343d_ for this
                                                    // project key.
                                                    if (part_no != null && part_no.Length > 0)
                                                        comp.DKI.SetAttribute(GalriVia.FTConst.DKIPartNumber, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKIPartNumber, project_key, false), part_no, "");

                                                    if (symbol_nam != null && symbol_nam.Length > 0)
                                                        comp.DKI.SetAttribute(GalriVia.FTConst.DKISymbolName, GalriVia.SharedResources._f343d_(GalriVia.FTConst.DKISymbolName, project_key, false), symbol_nam, "");

                                                    // The part's own attributes with non-null values are
                                                    // set after the part number and symbol name
                                                    // attributes.
                                                    foreach (GalriVia.FTComponent.ComponentAttribute attr in part.attribs)
                                                    {
                                                        if (attr.value != null)
                                                            comp.DKI.SetAttribute(attr.id, attr.name, attr.value, attr.comment);
                                                    }
                                                    // The supplier attribute is set on the component
                                                    // itself with a fixed value, not on its DKI.
                                                    comp.SetAttribute(GalriVia.FTConst.DKISupplier, "Zallevia", "");

                                                    // Failure attributes use the same filter as in the
                                                    // assembled-symbol path, and bad entries are skipped
                                                    // one by one.
                                                    if (part._f1f2e_ != null)
                                                        foreach (GalriVia.FTComponent.ComponentAttribute attr in part._f1f2e_)
                                                        {
                                                            try
                                                            {
                                                                if (!string.IsNullOrEmpty(attr.name) && attr.value != null && !GalriVia.FTConst.IsApplicationUri(attr.name))
                                                                    comp.SetAttribute(attr.name, attr.value, attr.comment);
                                                            }
                                                            catch { }
                                                        }

                                                    //add auto text display if empty
                                                    if (comp.GraphProps.text_box == null)
                                                    {
                                                        // Auto attribute texts are generated only for a
                                                        // component without a text box. They may advance
                                                        // max_x and row_bottom and land in extra_components.
                                                        InsertAllAutoAttributes(
                                                                ref max_x,
                                                                ref row_bottom,
                                                                extra_components,
                                                                comp,
                                                                (cwnd._fdac_.DrawingLayers._f2e4b_
                                                                    ? comp.GraphProps.layer
                                                                    : cwnd._fdac_.DrawingLayers
                                                                        .currentLayer),
                                                                display_mode,
                                                                project_key,
                                                                _f1aca_._fdac_.FindCircuitAutoAttributeDisplay(project));
                                                    }

                                                    if (group_len > 1)
                                                    {
                                                        //multi part
                                                        if (!_f1aa9_._f22eb_ & single_ident_found)
                                                        {
                                                            // The multi part branch needs an ident match and
                                                            // _f22eb_ off. A locker is created only with the
                                                            // ObjectBrowser feature, a project, an object
                                                            // circuit and comp._f3993_ set, and object_circuit
                                                            // is kept for the rest of the call.
                                                            if (
                                                                GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.ObjectBrowser)
                                                                &&
                                                                project != null)
                                                            {
                                                                object_circuit = project._f43b6_(true);

                                                                if (object_circuit != null
                                                                    &&
                                                                    comp._f3993_
                                                                )
                                                                    locker = new GalriVia.FTComponent(
                                                                        GalriVia.FTObject
                                                                            .ObjectType
                                                                            .Component);
                                                            }

                                                            // The returned group component is added before the
                                                            // inserted components.
                                                            group_component = InsertDetailedDesignation(comp, _f1aca_._fdac_.GetDesignationFormat(project), locker);

                                                            if (group_component != null)
                                                                new_components.Add(group_component);
                                                        }
                                                    }
                                                    else if (single_ident_found)
                                                    {
                                                        // A single-part ident match gets its automatic
                                                        // symbols through CreateAutoSymbols.
                                                        CreateAutoSymbols(project, new_components, comp);
                                                    }
                                                    else if (comp.DKI != null && !string.IsNullOrEmpty(comp.DKI.part_nr))
                                                    {
                                                        //only orphaned part
                                                        if (comp._f34d7_.designating_system == GalriVia.FTComponent.DesignatingSystem.None)
                                                            comp._f34d7_.designating_system = GalriVia.FTComponent.DesignatingSystem.UserDefined;

                                                        // For a part matched by number only, the current
                                                        // designation is stored once in _f39c9_; _f39ce_
                                                        // prevents it from being overwritten later.
                                                        if (!comp._f34d7_._f39ce_)
                                                        {
                                                            comp._f34d7_._f39c9_ = comp.designation;
                                                            comp._f34d7_._f39ce_ = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Inserted components follow any group component in
                                        // new_components.
                                        new_components.AddRange(inserted);

                                        // A side element is built only when auto texts were
                                        // produced and a locker exists, and it may replace the
                                        // locker through the ref argument.
                                        if (extra_components.Count > 0 && locker != null)
                                            CreateSideElement(ref row_bottom, new_components, ref locker, group_component, display_mode, inserted, ref max_x, extra_components);

                                        // Auto attribute texts are kept only when _f2357_ is set
                                        // or a locker exists; otherwise they are discarded.
                                        if (_f1aa9_._f2357_ || locker != null)
                                            new_components.AddRange(extra_components);

                                        // A separate copy of the list is stored so each insertion
                                        // is laid out as its own cluster.
                                        inserted_groups.Add(new List<GalriVia.FTComponent>(inserted));

                                        //move pos
                                        x = max_x + 30;
                                        // Rows wrap once the cursor passes 500. Example: max_x 480
                                        // gives x 510, so x resets to 10, y becomes row_bottom 140
                                        // plus 30 = 170, and row_bottom resets to 10.
                                        if (x > 500)
                                        {
                                            x = 10;
                                            y = (row_bottom + 30);
                                            row_bottom = 10;
                                        }
                                    }
                                }

                                // Only the retry case repeats the step loop; every other outcome
                                // finishes this symbol name.
                                if (retry) continue;
                                break;
                            }
                        }

                        // The object circuit gets _f2fb2_(false) once per call, before its first
                        // locker is registered and added.
                        if (locker != null && object_circuit != null)
                        {
                            if (!object_circuit_changed) object_circuit._f2fb2_(false);
                            object_circuit_changed = true;
                            object_circuit._f2fc1_(new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>() { locker },
                                true, _f1aa9_._f10a7_, _f1aa9_._f22f8_, true, true, project, true, false);
                            object_circuit.Components.Add(locker);
                            object_circuit.SetChangedFlag();
                            object_circuit._f2f49_ = true;

                            new_lockers.Add(locker);
                        }
                    }
                }

                // All new components are registered with the circuit before they are added to its
                // Components list, and this registration may change their designations.
                cwnd._fdac_._f2fc1_(new_components, true, _f1aa9_._f10a7_, _f1aa9_._f22f8_, true, true, project, true, true);

                //replace legacy designation
                foreach (var key in designations.Keys)
                {
                    // Example: "1V1" was requested and registration gave "1V2". Links named
                    // "1V2.X" become "1V1.X", and the component gets "1V1" back.
                    string new_designation = designations[key];
                    if (new_designation != key.designation)
                    {
                        try
                        {
                            foreach (var comp in new_components)
                            {
                                if (comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsLinkedText && comp.GraphProps.text_box.LinkNames != null)
                                {
                                    for (int nn = 0; nn < comp.GraphProps.text_box.LinkNames.Length; nn++)
                                    {
                                        string str = comp.GraphProps.text_box.LinkNames[nn];
                                        if (str.StartsWith(key.designation + "."))
                                            comp.GraphProps.text_box.LinkNames[nn] = new_designation + str.Substring(key.designation.Length);
                                    }
                                }
                            }
                        }
                        catch { }

                        // The stored designation is updated only when its flag shows one was
                        // stored.
                        if (key._f34d7_._f39ce_) key._f34d7_._f39c9_ = new_designation;
                        key.designation = new_designation;
                    }
                }

                // The components become part of the circuit only here, after registration and the
                // designation restore.
                cwnd._fdac_.Components.AddRange(new_components);
                if (project != null)
                {
                    GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> all_components = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>(new_components);
                    all_components.AddRange(new_lockers);
                    // Lockers take part in position numbering together with the new components.
                    project.DeterminePositionNumbers(all_components, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(project));
                    foreach (GalriVia.FTComponent c in new_components)
                    {
                        // A component whose _f9de_ holds the ID of another new component or locker
                        // copies catalog data from it.
                        if (c._f9de_ > 0)
                        {
                            foreach (GalriVia.FTComponent d in all_components)
                            {
                                if (c._f9de_ == d.ID) c.CopyCatalogDataFrom(d, false);
                            }
                        }
                    }
                }

                // This pass runs only when no ident assembly flagged the fast refresh.
                if (!refresh_view_fast)
                    cwnd._fdac_._f2fd9_(new_components, project, true, true, false, false, null, false);

                GalriVia.FTCircuit.UpdateTextLinks(cwnd._fdac_, project, _f132f_);

                // Recorded insertions are laid out as clusters around the anchor.
                LayoutInsertedClusters(pos_x, pos_y, inserted_groups);

                // Components from the assembled-symbol path are reselected by ID; classic
                // placements were already given the selected state.
                if (inserted_ids.Count > 0)
                {
                    foreach (long id in inserted_ids)
                    {
                        GalriVia.FTComponent found = cwnd._fdac_.FindComponent(id);
                        if (found != null) found.SelectObject();
                    }
                }

                // The insert is recorded on the circuit under this action name, and on the object
                // circuit too when a locker was added.
                cwnd._fdac_._f3009_("~ActionInsertObjects", true, false, -1, false, false);
                if (object_circuit_changed) object_circuit._f3009_("~ActionInsertObjects", true, false, _f1aca_._fdac_._f3005_, false, false);

                cwnd._fdac_.SetChangedFlag();
                // With mouse-move placement a selection rectangle starts at the cursor's client
                // point.
                if (enter_mouse_move) cwnd.StartSelectionRectangle(point); else cwnd._ff61_();
                // A circuit whose description matches _ObjectsToBePlaced, ignoring case, gets
                // _f2f49_ cleared.
                if ((String.Compare(cwnd._fdac_.description, GalriVia.FTConst._ObjectsToBePlaced, true) == 0)) cwnd._fdac_._f2f49_ = false;
                InvalidateAllViews(cwnd._fdac_, false);
            }
            catch
            {
                // Any exception outside the inner catches ends the call with false.
                result = false;
            }

            return result;
        }

        #endregion
    }
}
