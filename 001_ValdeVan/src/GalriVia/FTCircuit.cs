/*
 * Holds the state of one circuit drawing: identity, page setup, the Components list, layers and
 * undo data. It also holds the routines that edit that drawing. PassesSelectionFilter sorts any
 * drawn object into one SelectionFilterTypes category through an ordered chain of tests, and
 * HasTypes checks the caller's flags against it. SwapEndFitting replaces the fitting on a
 * pneumatic or hydraulic connector and moves the old fitting's attributes, label and designation
 * onto the new one. The ShowAttributeLabel overloads narrow down to one core method that creates
 * or reuses a linked Text component; for cables it hands placement to UpdateCableDesignationLabel.
 * PruneGroupLists and _f2de5_ clean up group membership. Most methods catch every exception and
 * return a neutral default instead.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace GalriVia {
    public partial class FTCircuit {
        public long object_ref_id;
        public string object_ref_name;
        public string _f2dae_;
        /// <summary>
        /// True only when password is non-null and equal to SharedResources._f33c0_. A null
        /// password gives false even if the shared value is null.
        /// </summary>
        public bool _f2da9_ { get { return password != null && password == SharedResources._f33c0_; } }
        /// <summary>
        /// Same test as _f2da9_, but against SharedResources._f33c1_.
        /// </summary>
        public bool _f2daa_ { get { return password != null && password == SharedResources._f33c1_; } }
        public bool _f2daf_;
        public bool _f2db0_;
        /// <summary>
        /// Derived from the private string _f2ecc_: true exactly when it equals
        /// FTConst.VirtualObjects.
        /// </summary>
        public bool _f2db1_ { get { return _f2ecc_ == FTConst.VirtualObjects; } }
        public bool _f2db2_;

        public bool _f2db4_;
        public bool _f2db5_;

        public FTCircuit._f2dbb_ _f2dbc_;
        public GalriVia.PageSettings _f26b1_;
        public GalriVia.PageMargins _f2dbd_;
        public string _f2dbe_;
        public bool _f14_;
        public bool _f2dc5_;
        public bool _f2dc6_;
        public bool _f2dc7_;
        public bool _f2dc8_;
        public FTCircuit._f2dcb_ _f2dcc_;
        public double _f2dcd_;
        public string _f22f9_;
        public string _f1292_;
        public string _f1293_;
        public bool _f2dd1_;
        public System.Collections.Generic.List<FTCircuit.PageSetup> _f2e48_;
        public int _fc94_;
        public const int _f2eca_ = 1000;

        /// <summary>
        /// Reads true whenever _f22f9_ is null. Setting true clears _f22f9_. Setting false changes
        /// nothing, so the getter can still return true right after it is set to false.
        /// </summary>
        public bool _f2dcf_ {
            get { return _f22f9_ == null; }
            set {
                if (value) {
                    _f22f9_ = null;
                }
            }
        }

        public void _f2ddb_() {
        }
        /// <summary>
        /// Forwards to the shared label-case rule, so labels built here follow the same casing as
        /// elsewhere.
        /// </summary>
        private static string AdjustLabelCase(string label) {
            return SharedResources.AdjustLabelCase(label);
        }
        public string file_name;
        public long _f1e62_;
        public long _f2ecb_;

        private string _f2ecc_;
        private string _f2a58_;
        public bool _f2ecf_;
        public bool _f2ed0_;
        private string _f2ed3_;
        public string _f2ed4_;
        public string _f2ed5_;
        public FTCircuit.ComponentList<FTComponent> Components;
        public string creator_version;
        public FTCircuit.ExportTableData export_table;
        public FTCircuit.LineTable _f2ed8_;
        public FTCircuit.DefaultView _f2ed9_;
        public System.Collections.Generic.List<FTComponent.ComponentAttribute> UserAttributes;
        private bool _f2edc_;
        private bool _f2edd_;
        private bool _f2ede_;
        private bool _f2edf_;
        private bool _f2ee0_;
        public bool _f2ee2_;
        public bool _f2ee3_;
        public long _f2ee4_;
        public string _f22fb_;
        public FTCircuit._f2ee5_ _f2ee6_;
        public string _f22fd_;
        public string _f22fc_;
        public string _f2ee8_;
        public FTUnitLength _f2eea_;
        public bool _f2eeb_;
        public const int _f2ef1_ = 16;

        private FTCircuit.CircuitSnapshot[] undo_snapshots;
        private int _f107e_;
        public FTKB _f132f_;
        private bool _f2f42_;
        public bool _f1b3c_;
        private FTCircuit.PendingUndoData pending_undo_data;

        /// <summary>
        /// Returns whether obj may be selected under the flags in type. When the
        /// SharedResources._f3369_ check for FluidDrawV6 is false, every object passes. Otherwise
        /// the tests run in order and the first one that fits decides. An object that fits none
        /// returns false. Any exception makes the object pass.
        /// </summary>
        public static bool PassesSelectionFilter(FTObject obj, FTCircuit.SelectionFilterTypes type, bool SelectionActiverLayerOnly, int active_layer) {
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6)) {
                try {
                    // HasTypes needs every bit of All present in type, so a partial set of flags
                    // never takes this shortcut. Restricting to the active layer also skips it.
                    if (HasTypes(type, FTCircuit.SelectionFilterTypes.All) && !SelectionActiverLayerOnly) {
                        return true;
                    }
                    if (obj is FTComponent) {
                        FTComponent comp = (FTComponent)obj;
                        // A component of kind _e166_ is replaced by what _f399d_ returns, and
                        // every later test, including the layer and visibility checks, uses that
                        // returned component.
                        if (comp.ClassType == FTObject.ObjectType._e166_) {
                            comp = comp._f399d_();
                        }
                        if (SelectionActiverLayerOnly && active_layer != comp.GraphProps.layer) {
                            return false;
                        }
                        if (!comp.GraphProps.visible) {
                            return false;
                        }
                        // Order matters here. A Component, _e164_ or _f127b_ object with _f35ab_
                        // set and no attached object counts as a main component, even if the
                        // sub-component test below would also fit.
                        if ((comp.ClassType == FTObject.ObjectType.Component || comp.ClassType == FTObject.ObjectType._e164_ || comp._f127b_) && comp._f35ab_ && comp.attached_object == null) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.MainComponents);
                        }
                        if (comp.ClassType == FTObject.ObjectType._e166_ && comp.attached_object == null && comp._f3993_) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.MainComponents);
                        }
                        if (comp.ClassType == FTObject.ObjectType.Component && !comp._f3997_ && comp._f35ad_) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.SubComponents);
                        }
                        if (comp.ClassType == FTObject.ObjectType._e165_) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.Terminals);
                        }
                        if (comp.ClassType == FTObject.ObjectType._e16a_) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.CADLines);
                        }
                        if (comp.ClassType == FTObject.ObjectType._e167_) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.CADRectangles);
                        }
                        if (comp.ClassType == FTObject.ObjectType._e169_) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.CADEllipses);
                        }
                        if (comp.ClassType == FTObject.ObjectType.Bitmap) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.Bitmaps);
                        }
                        if (comp.ClassType == FTObject.ObjectType._e168_) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.CADPolylines);
                        }
                        if (comp.ClassType == FTObject.ObjectType._e16c_) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes._e16c_);
                        }
                        if (comp.ClassType == FTObject.ObjectType.Cable) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.Cables);
                        }
                        // Free-standing text counts as a text box. Attached text is only
                        // classified by the next branch, and only when it is linked text with
                        // exactly one non-empty link name. Attached text that fails those
                        // conditions falls through every test and returns false.
                        if (comp.ClassType == FTObject.ObjectType.Text && comp.attached_object == null) {
                            return HasTypes(type, FTCircuit.SelectionFilterTypes.TextBoxes);
                        }
                        if (comp.ClassType == FTObject.ObjectType.Text && !comp._f3997_ && comp.attached_object != null && comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsLinkedText && comp.GraphProps.text_box.LinkNames != null && comp.GraphProps.text_box.LinkNames.Length == 1 && !string.IsNullOrEmpty(comp.GraphProps.text_box.LinkNames[0])) {
                            // The three suffix flags can only be true when the text hangs on an
                            // FTComponent. That lets connector and line labels reach the type
                            // checks further down.
                            bool is_designation = comp.attached_object is FTComponent && comp.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.ObjectID);
                            bool is_cable_designation = comp.attached_object is FTComponent && comp.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.CableBundleDesignation);
                            bool is_other_designation = comp.attached_object is FTComponent && comp.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.PotentialDesignation);
                            // Plain designations and potential designations both map to
                            // ComponentDesignations. Both operands are already computed bools, so
                            // | gives the same result as ||.
                            if (is_designation | is_other_designation) {
                                return HasTypes(type, FTCircuit.SelectionFilterTypes.ComponentDesignations);
                            }
                            if (is_cable_designation) {
                                return HasTypes(type, FTCircuit.SelectionFilterTypes.CableDesignations);
                            }
                            if (comp.attached_object is FTConnector) {
                                return HasTypes(type, FTCircuit.SelectionFilterTypes.ConnectorDesignations);
                            }
                            if (comp.attached_object is FTLine) {
                                return HasTypes(type, FTCircuit.SelectionFilterTypes.LineDesignations);
                            }
                            // Any other single link on a component is treated as an attribute
                            // label.
                            if ((comp.attached_object is FTComponent) && !is_designation && !is_cable_designation && !is_other_designation) {
                                return HasTypes(type, FTCircuit.SelectionFilterTypes.AttributeLinks);
                            }
                        }
                    }
                    // A connector must be visible and non-mechanical. It must sit on the active
                    // layer when that is required, and belong to a plain Component, before the
                    // Connectors flag is consulted.
                    if (obj is FTConnector) {
                        FTConnector conn = (FTConnector)obj;
                        if (!conn.GraphProps.visible) {
                            return false;
                        }
                        if (conn.ConnectionType == FTObject.SymbolType.Mechanical) {
                            return false;
                        }
                        if (SelectionActiverLayerOnly && active_layer != conn.component.GraphProps.layer) {
                            return false;
                        }
                        if (!(conn.component.ClassType == FTObject.ObjectType.Component)) {
                            return false;
                        }
                        if (HasTypes(type, FTCircuit.SelectionFilterTypes.Connectors)) {
                            return true;
                        }
                    }
                    // Connection lines are only checked for layer. Their visibility is not tested
                    // here.
                    if (obj is FTLine) {
                        FTLine line = (FTLine)obj;
                        if (SelectionActiverLayerOnly && active_layer != line.GraphProps.layer) {
                            return false;
                        }
                        if (HasTypes(type, FTCircuit.SelectionFilterTypes.ConnectionLines)) {
                            return true;
                        }
                    }
                    // Uses obj.ClassType, so any object type can reach this branch. Tables and the
                    // _e16d_ type pass without a layer check.
                    if (obj.ClassType == FTObject.ObjectType.Table || obj.ClassType == FTObject.ObjectType._e16d_) {
                        if (HasTypes(type, FTCircuit.SelectionFilterTypes.TablesAndReports)) {
                            return true;
                        }
                    }
                } catch {
                    return true;
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// True only when every bit of types is also set in flags. Example: flags =
        /// Terminals|Cables and types = Terminals gives true, but types = Terminals|Bitmaps gives
        /// false. A zero types value is always true.
        /// </summary>
        public static bool HasTypes(FTCircuit.SelectionFilterTypes flags, FTCircuit.SelectionFilterTypes types) {
            return (flags & types) == types;
        }

        /// <summary>
        /// Removes, in place, every _e166_ group without _f3993_ whose member list is null or
        /// empty, and also unlinks it from its parent's members. The pass restarts after each
        /// removal because removing a group can leave its parent empty. Example: group A holds only
        /// empty group B. Pass one removes B, pass two removes A, and pass three finds nothing and
        /// ends the loop. An exception stops pruning and returns the list as far as it got.
        /// </summary>
        public static FTCircuit.ComponentList<FTComponent> _f2de5_(FTCircuit.ComponentList<FTComponent> comps) {
            try {
                bool removed = true;
                while (removed) {
                    removed = false;
                    foreach (var comp in comps) {
                        if (comp.ClassType == FTObject.ObjectType._e166_ && !comp._f3993_) {
                            if (comp.group_members == null || comp.group_members.Count < 1) {
                                comps.Remove(comp);
                                if (comp.GroupParent != null && comp.GroupParent.group_members != null && comp.GroupParent.group_members.Contains(comp)) {
                                    comp.GroupParent.group_members.Remove(comp);
                                }
                                removed = true;
                                // Leaving the foreach is required, since the list was just changed
                                // and further enumeration would throw.
                                break;
                            }
                        }
                    }
                }
            } catch {
            }
            return comps;
        }
        /// <summary>
        /// Prunes empty groups from this circuit's Components. Returns true when the count changed,
        /// and false if nothing was removed or an exception occurred.
        /// </summary>
        public bool _f2de5_() {
            try {
                int count = Components.Count;
                Components = FTCircuit._f2de5_(Components);
                return Components.Count != count;
            } catch {
            }
            return false;
        }
        /// <summary>
        /// Replaces the fitting on a fluid connector of a plain Component with a new terminator of
        /// kind term_type. The result is true only when handle_undo was set and a change was made.
        /// With handle_undo false the circuit can still be edited, but the method returns false.
        /// Exceptions are swallowed.
        /// </summary>
        public bool SwapEndFitting(FTConnector.FittingType term_type, FTProject prj, FTConnector con, bool handle_undo) {
            bool changed = false;
            try {
                if (con.component == null || con.component.ClassType != FTObject.ObjectType.Component) {
                    return false;
                }
                // A connector that has no fitting yet is left alone unless is_unattached is set and
                // _f39b6_ returns false for the current components.
                if (con._f3a9c_ == FTConnector.FittingType.None) {
                    if (!con.is_unattached || con._f39b6_(Components)) {
                        return false;
                    }
                }
                if (con.ConnectionType == FTObject.SymbolType.Pneumatic || con.ConnectionType == FTObject.SymbolType.Hydraulic) {
                    // The new terminator is built and passed to _f3aa7_ before the method decides
                    // whether a swap is needed at all.
                    FTComponent new_comp = CreateTerminator(1, term_type, con.ConnectionType, basic_unit, false);
                    con._f3aa7_(new_comp, Components, _f2fd5_(prj), null, null);
                    // The connector position is read before the old fitting is looked up. It is
                    // rotated later, just before the new fitting is placed.
                    FTConnector.Pos pos = con._f3abc_();
                    FTComponent old_cmp = con._f3ab0_(Components);
                    bool change_component = true;
                    // Nothing is attached, None was requested and _f3a9d_ is off, so there is
                    // nothing to remove or add.
                    if (old_cmp == null && term_type == FTConnector.FittingType.None && !con._f3a9d_) {
                        change_component = false;
                    }
                    // If the new terminator's label equals the old one's, the fitting is already
                    // of the requested kind and is left as is.
                    if (old_cmp != null && FTCompare.LabelEqual(new_comp, old_cmp)) {
                        change_component = false;
                    }
                    if (change_component) {
                        // The guard on changed makes _f2f44_, SetChangedFlag and _f2fb2_ run once,
                        // before the first edit.
                        if (handle_undo && !changed) {
                            changed = true;
                            _f2f44_(false);
                            this.SetChangedFlag();
                            _f2fb2_();
                        }
                        // If the connector is still connected after _f2fff_, the block below is
                        // skipped. Nothing is swapped even though changed may already be true.
                        if (con.connection != null) {
                            _f2fff_(false);
                        }
                        if (con.connection == null) {
                            // An existing flow marker is removed unless the new kind is _e1d2_,
                            // which adds its own marker below.
                            if (con._f3a9d_ && term_type != FTConnector.FittingType._e1d2_) {
                                con.RemoveFlowMarker();
                            }
                            if (old_cmp != null) {
                                // The old fitting leaves its group. A group left with fewer than
                                // two members is deleted, and the connector's component drops its
                                // parent references.
                                if (con.component.GroupParent != null && con.component.GroupParent.group_members.Contains(old_cmp)) {
                                    con.component.GroupParent.group_members.Remove(old_cmp);
                                    if (con.component.GroupParent.group_members.Count < 2) {
                                        Delete(con.component.GroupParent);
                                        con.component.GroupParent = null;
                                        con.component.GraphProps.parent = null;
                                    }
                                }
                                // After the old fitting is deleted, the new one takes over its
                                // user attributes, _f127b_, label (_f34ef_), _f34d7_ and
                                // designation, so it replaces the old fitting under the same
                                // identity.
                                Delete(old_cmp);
                                new_comp.UserAttributes = old_cmp.UserAttributes;
                                if (new_comp.DKI != null && old_cmp.DKI != null) {
                                    // The old DKI is cloned only when the new symbol name is empty
                                    // or equal to the old one. The clone then gets the new
                                    // object's own symbol name back.
                                    if (string.IsNullOrEmpty(new_comp.DKI.sym_name) || new_comp.DKI.sym_name == old_cmp.DKI.sym_name) {
                                        string name = new_comp.DKI.sym_name;
                                        new_comp.DKI = old_cmp.DKI.Clone(true);
                                        new_comp.DKI.sym_name = name;
                                    }
                                }
                                new_comp._f127b_ = old_cmp._f127b_;
                                new_comp._f34ef_ = old_cmp._f34ef_;
                                if (new_comp._f34ef_ != null) {
                                    // The carried-over label must point at the new fitting;
                                    // otherwise it would stay attached to the deleted one.
                                    new_comp._f34ef_.attached_object = new_comp;
                                }
                                new_comp._f34d7_ = old_cmp._f34d7_;
                                new_comp.designation = old_cmp.designation;
                            }
                            // Kind _e1d2_ clears the fitting kind and calls AddFlowMarker. Any other
                            // kind except None places the new fitting. None just clears the kind.
                            if (term_type == FTConnector.FittingType._e1d2_) {
                                con._f3a9c_ = FTConnector.FittingType.None;
                                con.AddFlowMarker(basic_unit, false);
                            } else if (term_type != FTConnector.FittingType.None) {
                                // MarkPortClosures runs on the components before the position is adjusted
                                // and the fitting is placed.
                                FTCircuit.MarkPortClosures(Components, basic_unit, null);
                                // The new fitting is placed at the rotated position read earlier,
                                // and the group's layer list is refreshed afterwards.
                                pos = con.RotatePosition(pos);
                                con._f3ab2_(Components, new_comp, pos);
                                if (con.component.GroupParent != null) {
                                    con.component.GroupParent.RefreshLayerList();
                                }
                            } else {
                                con._f3a9c_ = FTConnector.FittingType.None;
                            }
                            // A new terminal label is made only when no old fitting existed. On
                            // replacement, the old label was already carried over above.
                            if (old_cmp == null && new_comp != null) {
                                con.CreateTerminalLabel(new_comp, this, prj);
                            }
                        }
                    }
                }
            } catch {
            }
            return changed;
        }
        /// <summary>
        /// Creates the designation label for comp using the first auto-display setting named as a
        /// designation, unless that setting has IsUserAttribute set. Returns false if no such setting
        /// exists or anything throws.
        /// </summary>
        public bool CreateDesignationLabel(FTComponent comp, FTProject prj) {
            try {
                foreach (var property in FindCircuitAutoAttributeDisplay(prj)) {
                    if (property._f2e_ == FTConst.ObjectID && !property.IsUserAttribute) {
                        // The remove-existing-text argument is true for anything that is not a
                        // plain Component, or when GetTypeAttribute returns an attribute.
                        bool attrib_comp = comp.ClassType != FTObject.ObjectType.Component || comp.GetTypeAttribute() != null;
                        return ShowAttributeLabel(comp, null, true, false, false, attrib_comp, false, property._f2dd3_, property.pos, null) != null;
                    }
                }
            } catch {
            }
            return false;
        }
        /// <summary>
        /// Looks up the attribute called name on attrib_comp, not on comp. own_attribute selects
        /// the object's own list (_f34ec_); otherwise its DKI is used (_f3a08_), and a null DKI
        /// gives no attribute. It goes on when an attribute is found, or when name is ObjectID,
        /// which means the designation label. Otherwise, or on any exception, it returns null.
        /// </summary>
        public FTComponent ShowAttributeLabel(FTComponent comp, string name, bool own_attribute, bool show, bool show_only_if_not_hidden, bool remove_existing_text, bool keep_text_pos, bool suppress_questionmark, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frame_style, DesignationPos pos, FTComponent attrib_comp) {
            try {
                FTComponent.ComponentAttribute attrib = own_attribute ? attrib_comp._f34ec_(name) : attrib_comp.DKI?._f3a08_(name);
                if (attrib != null || name == FTConst.ObjectID) {
                    return ShowAttributeLabel(comp, attrib, show, show_only_if_not_hidden, remove_existing_text, keep_text_pos, suppress_questionmark, frame_style, pos, attrib_comp);
                }
            } catch {
            }
            return null;
        }
        /// <summary>
        /// Same lookup for a connection line, on the line itself. It always uses position N and no
        /// separate attribute owner.
        /// </summary>
        public FTComponent ShowAttributeLabel(FTLine line, string name, bool own_attribute, bool show, bool show_only_if_not_hidden, bool remove_existing_text, bool keep_text_pos, bool suppress_questionmark, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frame_style) {
            try {
                FTComponent.ComponentAttribute attrib = own_attribute ? line._f34ec_(name) : line.DKI?._f3a08_(name);
                if (attrib != null || name == FTConst.ObjectID) {
                    return ShowAttributeLabel(line, attrib, show, show_only_if_not_hidden, remove_existing_text, keep_text_pos, suppress_questionmark, frame_style, DesignationPos.N, null);
                }
            } catch {
            }
            return null;
        }
        /// <summary>
        /// Core label routine. It works out the label text (descr) and any existing label
        /// (attrib_symbol). A reused label can have its visibility changed and may be returned as
        /// is. When show is set and descr is non-empty, a linked Text component is created or
        /// repositioned, added to Components if new, and recorded on its owner. All other paths
        /// return null.
        /// </summary>
        public FTComponent ShowAttributeLabel(FTObject obj, FTComponent.ComponentAttribute attrib, bool show, bool show_only_if_not_hidden, bool remove_existing_text, bool keep_text_pos, bool suppress_questionmark, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frame_style, DesignationPos pos, FTComponent attrib_comp = null) {
            try {
                // A null attribute means a designation label, which is named ObjectID.
                string attrib_name = attrib != null ? attrib.name : FTConst.ObjectID;
                string descr = "";
                FTComponent attrib_symbol = null;
                if (attrib == null) {
                    FTComponent auto_comp = obj as FTComponent;
                    // For objects that are neither plain components, text nor groups, a null
                    // attribute is replaced by the one from GetTypeAttribute. If there is none, no label is
                    // made.
                    if (auto_comp != null && !auto_comp._f35aa_ && auto_comp.ClassType != FTObject.ObjectType.Component) {
                        if (auto_comp.ClassType != FTObject.ObjectType._e164_ || auto_comp._f35c2_) {
                            if (auto_comp.ClassType != FTObject.ObjectType.Text && auto_comp.ClassType != FTObject.ObjectType._e166_) {
                                attrib = auto_comp.GetTypeAttribute();
                                if (attrib == null) {
                                    return null;
                                }
                            }
                        }
                    }
                }
                if (attrib != null) {
                    FTComponent o_comp = obj as FTComponent;
                    // A text object gets no label for an attribute it already links to. Example: a
                    // single link name "-1V1.7" with attribute id 7 returns null.
                    if (o_comp != null && o_comp.ClassType == FTObject.ObjectType.Text && !string.IsNullOrEmpty(attrib.id) && o_comp.GraphProps.text_box != null && o_comp.GraphProps.text_box.IsLinkedText && o_comp.GraphProps.text_box.LinkNames.Length == 1 && o_comp.GraphProps.text_box.LinkNames[0].EndsWith("." + attrib.id)) {
                        return null;
                    }
                    // The label shows the attribute value. The existing label is attrib._f3970_
                    // when the attribute belongs to obj itself; otherwise _f3918_ looks it up on
                    // obj by the attribute's ID.
                    descr = attrib.value;
                    if (attrib_comp == null || attrib_comp == obj) {
                        attrib_symbol = attrib._f3970_;
                    } else {
                        FTComponent symb_comp = obj as FTComponent;
                        if (symb_comp != null) {
                            attrib_symbol = symb_comp._f3918_(attrib.ID);
                        }
                    }
                } else {
                    FTComponent symb_comp = obj as FTComponent;
                    if (symb_comp != null) {
                        FTComponent o_comp = attrib_comp != null ? attrib_comp : symb_comp;
                        // Uses _f34d7_._f39c9_ when _f34d7_ exists, _f39ce_ is true and _f39c9_ is
                        // non-empty; otherwise it uses designation. Both are taken from
                        // attrib_comp when one is given.
                        descr = o_comp._f34d7_ != null && o_comp._f34d7_._f39ce_ && !string.IsNullOrEmpty(o_comp._f34d7_._f39c9_) ? o_comp._f34d7_._f39c9_ : o_comp.designation;
                        if (attrib_comp == null || attrib_comp == symb_comp) {
                            attrib_symbol = symb_comp._f34ef_;
                        } else {
                            attrib_symbol = symb_comp._f3918_(attrib_comp.ID);
                        }
                    }
                    FTLine line = obj as FTLine;
                    if (line != null) {
                        descr = line.designation;
                        attrib_symbol = line._f34ef_;
                    }
                    // No text and no existing label means nothing to show. With
                    // suppress_questionmark, a designation such as "?3" counts as empty.
                    if ((string.IsNullOrEmpty(descr) || (suppress_questionmark && descr.StartsWith("?"))) && attrib_symbol == null) {
                        return null;
                    }
                }
                FTComponent old_text_comp = null;
                if (attrib_symbol != null) {
                    // The stored label is found again by its ID through FindComponent. When that
                    // returns null, old_text_comp stays null and a fresh label is built below.
                    old_text_comp = FindComponent(attrib_symbol.ID);
                    if (old_text_comp != null) {
                        // show without show_only_if_not_hidden makes the label visible. No show
                        // together with remove_existing_text hides it. Any other combination
                        // leaves visibility as it is.
                        if (show && !show_only_if_not_hidden) {
                            old_text_comp.GraphProps.visible = true;
                        } else if (!show & remove_existing_text) {
                            old_text_comp.GraphProps.visible = false;
                        }
                        // When _f369b_ is off and the position is to be kept, the existing label
                        // stays where it is and only its frame style may change. Keeping applies
                        // when keep_text_pos is set, obj is a line, or obj has _f35c2_. Otherwise
                        // _f369b_ is cleared and the label is repositioned below.
                        if (!attrib_symbol.GraphProps.text_box._f369b_) {
                            if (keep_text_pos || obj is FTLine || ((obj as FTComponent) != null && ((FTComponent)obj)._f35c2_)) {
                                if (frame_style != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default) {
                                    // The frame style is never changed for an attribute named
                                    // "~PotentialDesignation".
                                    if (attrib == null || attrib.name != "~PotentialDesignation") {
                                        old_text_comp.GraphProps.text_box._f2dd3_ = frame_style;
                                    }
                                }
                                return old_text_comp;
                            }
                        }
                        attrib_symbol.GraphProps.text_box._f369b_ = false;
                    }
                }
                // Without show or without text, the method ends with null, even when the
                // visibility of an existing label was just changed.
                if (show && !string.IsNullOrEmpty(descr)) {
                    FTComponent.ComponentGraphics.TextAlignHor anchor_x = FTComponent.ComponentGraphics.TextAlignHor.Center;
                    FTComponent.ComponentGraphics.TextAlignVer anchor_y = FTComponent.ComponentGraphics.TextAlignVer.Center;
                    FTComponent text_comp = null;
                    string[] text_lines = new string[1];
                    // Defaults that are overwritten from the source component or line below.
                    int layer = DrawingLayers.currentLayer;
                    FTComponent.ComponentGraphics.DrawState state = FTComponent.ComponentGraphics.DrawState.Normal;
                    FTComponent.ComponentGraphics.FTTextBox.TextFontCategory txt_type = FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._f661_;
                    FTComponent o_comp = obj as FTComponent;
                    if (o_comp != null) {
                        // An existing label is reused. A new one is a Text component built from
                        // o_comp._f397e_.
                        text_comp = old_text_comp != null ? old_text_comp : new FTComponent(FTObject.ObjectType.Text, o_comp._f397e_, false);
                        // A label that belongs to another component's attribute is given to the
                        // group parent found by GetNearestComponentAncestor rather than to this component.
                        if (attrib_comp == o_comp) {
                            text_comp.attached_object = o_comp;
                        } else if (o_comp.group_members != null) {
                            FTComponent parent = o_comp.GetNearestComponentAncestor();
                            if (parent != null) {
                                parent._f35ae_(text_comp);
                            }
                        }
                        // Position N depends on the kind of label. A cable label is placed by
                        // UpdateCableDesignationLabel. Its return value is not used, and the steps
                        // below still set anchors, LinkIds and TextLines on the same text box. A
                        // designation label goes where _f353c_ says, shifted by 10 in X and 5 in
                        // Y. Other attributes start at _f391b_ with a Top anchor.
                        if (pos == DesignationPos.N) {
                            anchor_x = FTComponent.ComponentGraphics.TextAlignHor.Right;
                            anchor_y = FTComponent.ComponentGraphics.TextAlignVer.Center;
                            if (o_comp.ClassType == FTObject.ObjectType.Cable) {
                                UpdateCableDesignationLabel(o_comp, text_comp);
                            } else if (attrib_name == FTConst.ObjectID) {
                                string designation_text = "?";
                                text_comp.GraphProps.origin = o_comp._f353c_(_f132f_, null, out anchor_x, out anchor_y, ref designation_text, true, basic_unit);
                                text_comp.GraphProps.origin.Offset(10d, 5d);
                            } else {
                                anchor_x = FTComponent.ComponentGraphics.TextAlignHor.Center;
                                anchor_y = FTComponent.ComponentGraphics.TextAlignVer.Top;
                                text_comp.GraphProps.origin = o_comp._f391b_();
                                // If the attribute point lies above the component rectangle's Top,
                                // the vertical anchor changes from Top to Bottom.
                                if (text_comp.GraphProps.origin.Y < o_comp.GraphProps.GetRect().Top) {
                                    anchor_y = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                                }
                            }
                        } else {
                            text_comp.GraphProps.origin = o_comp._f353c_(pos, out anchor_x, out anchor_y);
                        }
                        // Only a designation label that belongs to obj itself is stored as obj's
                        // _f34ef_.
                        if (attrib == null && (attrib_comp == null || attrib_comp == o_comp)) {
                            o_comp._f34ef_ = text_comp;
                        }
                        // The label text is a reference, not a value: the designation, a dot, then
                        // the attribute id or name. With designation -1V1 and id 7 this gives
                        // "-1V1.7". The shown value goes separately into TextLines.
                        text_lines[0] = (attrib_comp != null ? attrib_comp.designation : o_comp.designation) + "." + (attrib != null && !string.IsNullOrEmpty(attrib.id) ? attrib.id : attrib_name);
                        // The label takes the layer and draw state of its source component.
                        layer = o_comp.GraphProps.layer;
                        state = o_comp.GraphProps.state;
                    } else {
                        FTLine o_line = obj as FTLine;
                        if (o_line != null) {
                            // Line labels use font category _e196_, follow the line's rotation,
                            // and are anchored center-top. Their reference text uses the attribute
                            // name, not its id.
                            txt_type = FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e196_;
                            text_comp = old_text_comp != null ? old_text_comp : new FTComponent(FTObject.ObjectType.Text, o_line.connector.component._f397e_, false);
                            text_comp.attached_object = o_line;
                            FTComponent.ComponentGraphics.TextAlignHor line_anchor = FTComponent.ComponentGraphics.TextAlignHor.Center;
                            double rotation;
                            text_comp.GraphProps.origin = o_line._f353c_(out line_anchor, out rotation, o_line.GraphProps._f19bf_, 1d);
                            anchor_x = FTComponent.ComponentGraphics.TextAlignHor.Center;
                            anchor_y = FTComponent.ComponentGraphics.TextAlignVer.Top;
                            text_comp.GraphProps.rotation = rotation;
                            if (attrib == null) {
                                o_line._f34ef_ = text_comp;
                            }
                            text_lines[0] = o_line.designation + "." + attrib_name;
                            layer = o_line.GraphProps.layer;
                            // A line passes on only the Selected state; every other line state
                            // leaves the label Normal.
                            if (o_line.GraphProps.state == FTLine.LineGraphics.State.Selected) {
                                state = FTComponent.ComponentGraphics.DrawState.Selected;
                            }
                        }
                    }
                    // obj must be an FTComponent or FTLine here. Otherwise text_comp is still
                    // null, and the resulting exception ends the method with null.
                    text_comp.GraphProps.state = state;
                    // Font category and layer are set only when a new text box is made. The layer
                    // is the source's when DrawingLayers._f2e4b_ is set, else the current layer. A
                    // reused box keeps its font and layer, and only its anchors are updated.
                    if (text_comp.GraphProps.text_box == null) {
                        if (attrib != null) {
                            if (attrib.name == FTConst.PotentialDesignation) {
                                txt_type = FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e196_;
                            } else if (attrib.name == FTConst.TerminalStripDesignation) {
                                txt_type = FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e198_;
                            } else {
                                txt_type = FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_;
                            }
                        }
                        text_comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(text_lines, txt_type, 0d, Color.Black, anchor_x, anchor_y, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                        text_comp.GraphProps.layer = DrawingLayers._f2e4b_ ? layer : DrawingLayers.currentLayer;
                    } else {
                        text_comp.GraphProps.text_box._f2ff8_ = anchor_x;
                        text_comp.GraphProps.text_box._f2ff7_ = anchor_y;
                    }
                    // The link goes to the attribute's ID, or else to attrib_comp's ID, or else to
                    // obj's own ID.
                    text_comp.GraphProps.text_box.LinkIds = new long[] { attrib != null ? attrib.ID : (attrib_comp != null ? attrib_comp.ID : obj.ID) };
                    text_comp.GraphProps.text_box.TextLines = new string[] { descr };
                    if (frame_style != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default) {
                        text_comp.GraphProps.text_box._f2dd3_ = frame_style;
                    }
                    // Reused labels came from FindComponent and are already in Components, so only
                    // new ones are added.
                    if (old_text_comp == null) {
                        Components.Add(text_comp);
                    }
                    // An attribute records its label only when it belongs to obj itself. Labels
                    // made for another owner's attribute are not stored on that attribute.
                    if (attrib != null) {
                        if (attrib_comp == null || attrib_comp == obj) {
                            attrib._f3970_ = text_comp;
                        }
                    }
                    // _f3641_ runs last, after text, anchors and origin are final.
                    text_comp.GraphProps._f3641_();
                    return text_comp;
                }
            } catch {
            }
            return null;
        }
        /// <summary>
        /// Places the cable bundle designation label for cable_symbol, reusing old_text_comp when
        /// given. The label is registered through _f34ed_ but not added to Components. After both
        /// objects' state is saved, _f39a6_ moves the text relative to the cable's center. A
        /// missing CableBundleDesignation attribute throws when its ID is read, and the method
        /// returns null.
        /// </summary>
        public FTComponent UpdateCableDesignationLabel(FTComponent cable_symbol, FTComponent old_text_comp = null) {
            try {
                FTCircuit circuit_0 = this;
                FTComponent.ComponentAttribute cable_attrib = cable_symbol._f34ec_(FTConst.CableBundleDesignation);
                FTComponent.ComponentGraphics.TextAlignHor anchor_x = FTComponent.ComponentGraphics.TextAlignHor.Center;
                FTComponent.ComponentGraphics.TextAlignVer anchor_y = FTComponent.ComponentGraphics.TextAlignVer.Center;
                FTComponent text_comp = old_text_comp != null ? old_text_comp : new FTComponent(FTObject.ObjectType.Text, cable_symbol._f397e_, false);
                string designation_text = "?";
                text_comp.GraphProps.origin = cable_symbol._f353c_(circuit_0._f132f_, null, out anchor_x, out anchor_y, ref designation_text, true, circuit_0.basic_unit);
                // The label's extent is fixed to 10 by 10, whatever its text.
                text_comp.GraphProps.extent.Width = 10d;
                text_comp.GraphProps.extent.Height = 10d;
                // The text is the cable designation plus the DotCableBundleDesignation suffix.
                string[] text_lines = new string[1] { cable_symbol.designation + FTConst.DotCableBundleDesignation };
                if (text_comp.GraphProps.text_box == null) {
                    text_comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(text_lines, FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._f661_, 0d, Color.Black, anchor_x, anchor_y, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                    text_comp.GraphProps.layer = circuit_0.DrawingLayers._f2e4b_ ? cable_symbol.GraphProps.layer : circuit_0.DrawingLayers.currentLayer;
                } else {
                    text_comp.GraphProps.text_box._f2ff8_ = anchor_x;
                    text_comp.GraphProps.text_box._f2ff7_ = anchor_y;
                }
                text_comp.GraphProps.text_box.LinkIds = new long[1] { cable_attrib.ID };
                cable_symbol._f34ed_(FTConst.CableBundleDesignation, text_comp);
                // Both states are saved, rotation_before_move is set to zero and _f3611_/_f3612_
                // are set to 1 before _f39a6_ uses them.
                cable_symbol.GraphProps.SaveStateBeforeMove();
                text_comp.GraphProps.SaveStateBeforeMove();
                cable_symbol.GraphProps.rotation_before_move = 0.0;
                cable_symbol.GraphProps._f3611_ = 1.0;
                cable_symbol.GraphProps._f3612_ = 1.0;
                // Center of the cable symbol. Example: origin (100, 50) with extent 40 by 20 gives
                // center (120, 60).
                double center_x = cable_symbol.GraphProps.origin.X + cable_symbol.GraphProps.extent.Width / 2d;
                double center_y = cable_symbol.GraphProps.origin.Y + cable_symbol.GraphProps.extent.Height / 2d;
                text_comp._f39a6_(cable_symbol, cable_symbol.GraphProps._f247_, cable_symbol.GraphProps._f248_, cable_symbol.GraphProps.rotation, center_x, center_y, false, false);
                // Text that ends up right of the cable's center is left-aligned.
                if (text_comp.GraphProps.origin.X > center_x) {
                    text_comp.GraphProps.text_box._f2ff8_ = FTComponent.ComponentGraphics.TextAlignHor.Left;
                }
                return text_comp;
            } catch {
            }
            return null;
        }
        /// <summary>
        /// Collects the IDs of all components in comps. From every group's member list it then
        /// drops members whose IDs are not in that set, and finally removes empty groups through
        /// _f2de5_. The two try blocks are separate, so a failure while pruning members still lets
        /// empty groups be removed.
        /// </summary>
        public static FTCircuit.ComponentList<FTComponent> PruneGroupLists(FTCircuit.ComponentList<FTComponent> comps) {
            try {
                System.Collections.Generic.HashSet<long> ids = new System.Collections.Generic.HashSet<long>();
                foreach (FTComponent comp in comps) {
                    ids.Add(comp.ID);
                }
                {
                    // Orphans are gathered first and removed afterwards, so group_members is not
                    // changed while it is enumerated. The list is cleared for each group.
                    System.Collections.Generic.List<FTComponent> orphans = new System.Collections.Generic.List<FTComponent>();
                    foreach (FTComponent comp in comps) {
                        if (comp.group_members != null) {
                            orphans.Clear();
                            foreach (FTComponent subcomp in comp.group_members) {
                                if (!ids.Contains(subcomp.ID)) {
                                    orphans.Add(subcomp);
                                }
                            }
                            foreach (FTComponent subcomp in orphans) {
                                comp.group_members.Remove(subcomp);
                            }
                        }
                    }
                }
            } catch {
            }
            try {
                comps = FTCircuit._f2de5_(comps);
            } catch {
            }
            return comps;
        }
        /// <summary>
        /// Removes mechanical connectors from every component and records their IDs in
        /// Components.RemovedIDs. The IDs are collected first and removed afterwards, so the connector
        /// list is not changed while it is being enumerated.
        /// </summary>
        public void RemoveMechanicalConnectors() {
            try {
                List<FTConnector> all_connectors = new List<FTConnector>();
                foreach (var comp in Components) {
                    System.Collections.Generic.List<FTConnector> mechanical = new System.Collections.Generic.List<FTConnector>();
                    foreach (FTConnector conn in comp.GetAllConnectors(all_connectors)) {
                        if (conn.ConnectionType == FTObject.SymbolType.Mechanical) {
                            mechanical.Add(conn);
                        }
                    }
                    foreach (FTConnector conn in mechanical) {
                        conn.component.RemoveConnector(conn);
                        // Recording the ID in Components.RemovedIDs keeps a record of each
                        // connector removed here.
                        Components.RemovedIDs.Add(conn.ID);
                    }
                }
            } catch {
            }
        }
        /// <summary>
        /// Splits the sheet number _f2e30_ into prefix, number, postfix and zero-padded width.
        /// Empty input returns false, with number 1 and empty parts. A plain non-negative integer
        /// is taken as is; "007" gives number 7 and digits 3. Other text is matched against three
        /// patterns in order. When none matches, or int.Parse overflows, the result is false and
        /// number is left at the project's highest circuit number plus one.
        /// </summary>
        public bool SplitSheetNumber(FTProject prj, out int number, out string prefix, out string postfix, out int digits) {
            var circuit_0 = this;
            number = 1;
            prefix = "";
            postfix = "";
            digits = 0;
            if (string.IsNullOrEmpty(_f2e30_)) {
                return false;
            }
            try {
                // A negative value such as "-5" goes to the patterns. The first pattern then gives
                // prefix "-" and number 5.
                if (!int.TryParse(circuit_0._f2e30_, out number) || number < 0) {
                    number = prj.GetHighestCircuitNumber() + 1;
                    // Optional non-digits, one run of digits, then non-digits. "A12b" gives prefix
                    // "A", number 12 and postfix "b". A count of 4 is group 0 plus the three named
                    // groups, which are numbered left to right.
                    Match match = System.Text.RegularExpressions.Regex.Match(circuit_0._f2e30_, "^(?<pre>[^\\d]*)(?<d>\\d+)(?<post>[^\\d]*)$");
                    if (match.Success && match.Groups.Count == 4) {
                        string number_str = match.Groups[2].ToString();
                        prefix = match.Groups[1].ToString();
                        number = int.Parse(number_str);
                        postfix = match.Groups[3].ToString();
                        // digits is set only for padded runs: "A007" gives 3, but "A7" and "A0"
                        // give 0.
                        if (number_str.Length > 1 && number_str.StartsWith("0")) {
                            digits = number_str.Length;
                        }
                        return true;
                    }
                    // Leading digits plus non-digits form the prefix: "2-05" gives prefix "2-",
                    // number 5 and digits 2.
                    match = System.Text.RegularExpressions.Regex.Match(circuit_0._f2e30_, "^(?<pre>\\d+[^\\d]+)(?<d>\\d+)(?<post>[^\\d]*)$");
                    if (match.Success && match.Groups.Count == 4) {
                        string number_str = match.Groups[2].ToString();
                        prefix = match.Groups[1].ToString();
                        number = int.Parse(number_str);
                        postfix = match.Groups[3].ToString();
                        if (number_str.Length > 1 && number_str.StartsWith("0")) {
                            digits = number_str.Length;
                        }
                        return true;
                    }
                    // A non-digit, digit, non-digit prefix: "E1.12" gives prefix "E1." and number
                    // 12. "A1B2C3" matches no pattern, because the postfix may not contain digits.
                    match = System.Text.RegularExpressions.Regex.Match(circuit_0._f2e30_, "^(?<pre>[^\\d]+\\d+[^\\d]+)(?<d>\\d+)(?<post>[^\\d]*)$");
                    if (match.Success && match.Groups.Count == 4) {
                        string number_str = match.Groups[2].ToString();
                        prefix = match.Groups[1].ToString();
                        number = int.Parse(number_str);
                        postfix = match.Groups[3].ToString();
                        if (number_str.Length > 1 && number_str.StartsWith("0")) {
                            digits = number_str.Length;
                        }
                        return true;
                    }
                } else {
                    // A single "0" gives digits 0, because padding needs at least two characters.
                    if (circuit_0._f2e30_.Length > 1 && circuit_0._f2e30_.StartsWith("0")) {
                        digits = circuit_0._f2e30_.Length;
                    }
                    return true;
                }
            } catch {
            }
            return false;
        }
        /// <summary>
        /// Replaces every invalid file-name character with '_', and also spaces unless
        /// accept_blanks is set. It then swaps the extension through Path.ChangeExtension, which
        /// treats the text after the last dot as the extension. Example: "Pump A/B.v2" with ext
        /// ".x" and no blanks allowed gives "Pump_A_B.x". On an exception, such as a null descr,
        /// the input as it was when the exception occurred is returned.
        /// </summary>
        public static string MakeFileName(string descr, string ext, bool accept_blanks) {
            try {
                foreach (char chr in System.IO.Path.GetInvalidFileNameChars()) {
                    descr = descr.Replace(chr, '_');
                }
                if (!accept_blanks) {
                    descr = descr.Replace(' ', '_');
                }
                descr = System.IO.Path.ChangeExtension(descr, ext);
            } catch {
            }
            return descr;
        }
        /// <summary>
        /// Circuit file name: blanks are replaced and the extension becomes
        /// FileExtensionNames.DotCirc.
        /// </summary>
        public static string _f2df2_(string descr) {
            try {
                descr = FTCircuit.MakeFileName(descr, FileExtensionNames.DotCirc, false);
            } catch {
            }
            return descr;
        }
        /// <summary>
        /// Project file name: blanks are kept and the extension becomes
        /// FileExtensionNames.DotFdprj.
        /// </summary>
        public static string _f2df3_(string descr) {
            try {
                descr = FTCircuit.MakeFileName(descr, FileExtensionNames.DotFdprj, true);
            } catch {
            }
            return descr;
        }
    }
}
