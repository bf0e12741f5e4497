/*
 * Builds a property dialog for a mixed selection of components, lines and connectors, then writes
 * the user's choices back into the circuit. The constructor walks every selected object and
 * collects each editable property into a HashSet of distinct values. It then writes an XML page
 * definition in which each option is preset when its set holds exactly one value and marked
 * indeterminate when it holds several. ButtonOK_Click re-resolves each object by ID and writes
 * only the options that are not indeterminate, so properties that differed across the selection
 * keep their per-object values. The Add* and Start* helpers emit the XML rows and register each
 * option with options_control, and the cells refer to those options by Ident.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.FluidTools.Config.Base.Options;

namespace FluidTools
{
    public partial class PropertyDialog : Form
    {
        /// <summary>
        /// The order of steps matters here. The designer layout and help button come first. The
        /// circuit and project are resolved before PopulateLayerList and UpdateTitleTerminalStrip
        /// fill their combo ranges. The controller is attached before any option is registered.
        /// objects is sorted in place, so the caller's array is reordered as well. dki_lngs may be
        /// null or empty, and in that case the custom-translation group is simply not emitted.
        /// </summary>
        public PropertyDialog(MainFrame parent_wnd, FTCircuit ref_circ, FTObject[] objects, GalriVia.AdoDb.LanguageDef[] dki_lngs)
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);
            // HelpRequested is wired as the cancel handler for the help request: it sets Cancel
            // and routes to buttonHelp_Click, so one help topic serves both the button and the
            // form's help request.
            SharedResources.ReplaceHelpButton(this, ButtonHelp, new System.ComponentModel.CancelEventHandler(HelpRequested));

            ParentFrame = parent_wnd;
            circ = ref_circ;
            // prj comes from the parent frame for this circuit and may be null. Later code checks
            // prj before the project-wide fallback in ResolveReferencedComponent and before
            // DeterminePositionNumbers in ButtonOK_Click.
            this.prj = ParentFrame._f1456_(circ);
            this.objs = objects;
            // PositionComparer treats objects whose Y values differ by less than 5 as one row and
            // orders them by X. Otherwise it orders them by Y. The sorted order is the order in
            // which ButtonOK_Click later applies changes.
            Array.Sort(objs, new PositionComparer());
            this.dki_lngs = dki_lngs;

            // Both range fillers must run before the XML is built. AddComboBox emits a combobox
            // row only when the option's ValueRange is non-empty, and UpdateTitleTerminalStrip
            // always leaves at least one entry there.
            PopulateLayerList();
            UpdateTitleTerminalStrip();

            // The fixed catalogue attribute names carry empty values and no value object, so
            // AddAttributesToQueried records them with state 0. Merging this list for every
            // eligible component and line makes these names always appear on the
            // display-attributes page, even for objects without a DKI entry.
            List<FTComponent.ComponentAttribute> dki_attribs = new List<FTComponent.ComponentAttribute>()
            {
                new FTComponent.ComponentAttribute(FTConst.DKIPartNumber, SharedResources.TransProg(FTConst.DKIPartNumber), "", null)
                , new FTComponent.ComponentAttribute(FTConst.DKICustomPartNumber, SharedResources.TransProg(FTConst.DKICustomPartNumber), "", null)
                , new FTComponent.ComponentAttribute(FTConst.DKIIdentCode1, SharedResources.TransProg(FTConst.DKIIdentCode1), "", null)
                , new FTComponent.ComponentAttribute(FTConst.DKIIdentCode2, SharedResources.TransProg(FTConst.DKIIdentCode2), "", null)
                , new FTComponent.ComponentAttribute(FTConst.DKIType, SharedResources.TransProg(FTConst.DKIType), "", null)
                , new FTComponent.ComponentAttribute(FTConst._f3fd1_, SharedResources.TransProg(FTConst._f3fd1_), "", null)
                , new FTComponent.ComponentAttribute(FTConst.DKIOther, SharedResources.TransProg(FTConst.DKIOther), "", null)
            };
            // The controller must be in place before any page loads. The font handling further
            // down casts options_control.Controller back to PropertyDialogController, and
            // ButtonOK_Click reads the chosen font from it.
            options_control.Controller = new PropertyDialogController(this);

            // used_table_styles is passed by ref into every table and flex-list definition in the
            // selection. After the loop, its colours, font families, styles and sizes are merged
            // into the text and object sets, so tables take part in the same single-or-mixed
            // decision as plain texts.
            ValdeVan.FluidTools.Table.Base.UsedTableStyles used_table_styles = new ValdeVan.FluidTools.Table.Base.UsedTableStyles();
            // The two connector maps are built once from all circuit components by
            // FTCircuit._f2ef2_. Every connector's _f3ab0_ lookup in the loop reuses them instead
            // of rebuilding them per connector.
            Dictionary<int, List<FTConnector>> point2con = new Dictionary<int, List<FTConnector>>();
            Dictionary<FTConnector, PointD> con2point = new Dictionary<FTConnector, PointD>();
            FTCircuit._f2ef2_(circ.Components, ref point2con, ref con2point);
            // Each set gathers one property's distinct values across the selection. After the
            // loop, an empty set hides the matching control, a single value presets it, and two or
            // more values make it indeterminate. For example, rotations 0 and 90 give a count of
            // 2, and the rotation box opens blank.
            HashSet<double> ScaleX_values = new HashSet<double>();
            HashSet<double> ScaleY_values = new HashSet<double>();
            HashSet<double> Rotation_values = new HashSet<double>();
            HashSet<string> LabelLayer_values = new HashSet<string>();
            HashSet<int> ObjectColor_values = new HashSet<int>();
            HashSet<bool> OverrideColor_values = new HashSet<bool>();
            HashSet<bool> DisplayObjectID_values = new HashSet<bool>();
            HashSet<bool> DisplayInPartsLists_values = new HashSet<bool>();
            HashSet<FTComponent.DesignatingSystem> DesignatingSystem_values = new HashSet<FTComponent.DesignatingSystem>();
            HashSet<bool> FreeArea_values = new HashSet<bool>();
            HashSet<bool> DesignationA_values = new HashSet<bool>();
            HashSet<string> FreeArea_x_values = new HashSet<string>();
            HashSet<string> FreeArea_y_values = new HashSet<string>();
            HashSet<bool> AutoTag_X_values = new HashSet<bool>();
            HashSet<bool> AutoTag_Y_values = new HashSet<bool>();
            HashSet<bool> AutoTag_Z_values = new HashSet<bool>();
            HashSet<string> DesignationTag_X_values = new HashSet<string>();
            HashSet<string> DesignationTag_Y_values = new HashSet<string>();
            HashSet<string> DesignationTag_Z_values = new HashSet<string>();
            HashSet<bool> SkipFittings_values = new HashSet<bool>();
            HashSet<double> ArcStartingAngle_values = new HashSet<double>();
            HashSet<double> ArcEndingAngle_values = new HashSet<double>();
            HashSet<LineEndCap> LineStartCap_values = new HashSet<LineEndCap>();
            HashSet<LineEndCap> LineEndCap_values = new HashSet<LineEndCap>();
            HashSet<LineStyle> LineStyle_values = new HashSet<LineStyle>();
            HashSet<double> LineWidth_values = new HashSet<double>();
            HashSet<int> BackgroundColor_values = new HashSet<int>();
            HashSet<bool> FillArea_values = new HashSet<bool>();
            // HatchFillOptions instances are deduplicated by hand further down with
            // FTCompare.FillPatternsEqual rather than by HashSet equality, so this set's count
            // reflects equal patterns, not distinct instances.
            HashSet<FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions> hatching_values = new HashSet<FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions>();
            HashSet<bool> hatching_enabled_values = new HashSet<bool>();
            HashSet<bool> hatching_scale_values = new HashSet<bool>();
            // Fill mode is held as the FillModeValue enum rather than bool so it can feed the
            // LookupOption radio group TitleFillMode.
            HashSet<FillModeValue> FillMode_values = new HashSet<FillModeValue>();
            HashSet<FTComponent.ComponentGraphics.ZLocation> ZLocation_values = new HashSet<FTComponent.ComponentGraphics.ZLocation>();
            HashSet<bool> EnumerateLines_values = new HashSet<bool>();
            HashSet<bool> ReverseCable_values = new HashSet<bool>();
            HashSet<bool> StraightConnectionLine_values = new HashSet<bool>();
            HashSet<bool> TubeLists_values = new HashSet<bool>();
            HashSet<bool> WiringLists_values = new HashSet<bool>();
            HashSet<bool> LineIsBridge_values = new HashSet<bool>();
            HashSet<string> BridgeLevel_values = new HashSet<string>();
            HashSet<FTLine.LineLevel._f3538_> BridgeType_values = new HashSet<FTLine.LineLevel._f3538_>();
            HashSet<string> FontName_values = new HashSet<string>();
            HashSet<FontStyle> FontStyle_values = new HashSet<FontStyle>();
            HashSet<int> FontSize_values = new HashSet<int>();
            HashSet<FTComponent.ComponentGraphics.TextAlignHor> HAlign_values = new HashSet<FTComponent.ComponentGraphics.TextAlignHor>();
            HashSet<FTComponent.ComponentGraphics.TextAlignVer> VAlign_values = new HashSet<FTComponent.ComponentGraphics.TextAlignVer>();
            HashSet<int> TextColor_values = new HashSet<int>();
            HashSet<int> TextBackgroundColor_values = new HashSet<int>();
            HashSet<bool> FrameText_values = new HashSet<bool>();
            HashSet<bool> TextBackground_values = new HashSet<bool>();
            HashSet<string> FrameStyle_values = new HashSet<string>();
            HashSet<bool> FixedTextWidth_values = new HashSet<bool>();
            HashSet<string> Language_values = new HashSet<string>();
            HashSet<bool> InheritLanguage_values = new HashSet<bool>();
            HashSet<string> TerminalStrip_values = new HashSet<string>();
            HashSet<string> Direction_values = new HashSet<string>();
            HashSet<bool> DirectionArrow_values = new HashSet<bool>();
            HashSet<bool> TermStripDesignation_values = new HashSet<bool>();
            HashSet<bool> TermDesignation_values = new HashSet<bool>();
            HashSet<bool> DisplayTermLevel_values = new HashSet<bool>();
            HashSet<string> TerminalLevel_values = new HashSet<string>();
            HashSet<FTComponent.ComponentGraphics.TriConStyle> TriConStyle_values = new HashSet<FTComponent.ComponentGraphics.TriConStyle>();
            HashSet<bool> AutoDimension_values = new HashSet<bool>();
            HashSet<bool> ShowUnit_values = new HashSet<bool>();
            HashSet<int> Decimals_values = new HashSet<int>();
            HashSet<double> DimensionFactor_values = new HashSet<double>();
            HashSet<string> LengthUnit_values = new HashSet<string>();
            HashSet<string> AngularUnit_values = new HashSet<string>();
            HashSet<FTConnector.FittingType> Terminator_values = new HashSet<FTConnector.FittingType>();
            HashSet<bool> TermObjectID_values = new HashSet<bool>();
            HashSet<bool> TermPartsList_values = new HashSet<bool>();
            // One pass over the selection. Components, lines and connectors each fill their own
            // subset of the value sets and counters, and any other object type is ignored.
            foreach (FTObject obj in objs)
            {
                // color starts as black for every object. The branches below may replace it.
                // Whatever it holds at the end decides OverrideColor, so an object whose branch
                // never sets it counts as not overridden.
                Color color = Color.Black;
                FTComponent comp = obj as FTComponent;
                if (comp != null)
                {
                    // Move-packed components, named root objects and _f3997_ components are
                    // neither counted nor sampled. ButtonOK_Click skips the same three cases, so
                    // these objects are never changed by the dialog.
                    if (!comp.is_move_packed && !comp.is_named_root_obj && !comp._f3997_)
                    {
                        numberOfSelectedComponents++;
                        // Only components without an attached_object count as top level. The tube
                        // and cable groups on the general page appear only when lines are selected
                        // and this count stays 0.
                        if (comp.attached_object == null)
                            numberOfTopLevelComponents++;
                        // User and catalogue attributes are merged only for _f35a9_ components.
                        // Lines, further down, always merge theirs.
                        if (comp._f35a9_)
                        {
                            // AllUserAttribs and AllDKIAttribs hold a tri-state per attribute
                            // name. 0 means hidden everywhere, 1 means shown everywhere, and -1
                            // means the objects differ. These dictionaries feed the
                            // display-attributes cell.
                            AddAttributesToQueried(comp.UserAttributes, AllUserAttribs);
                            AddAttributesToQueried(dki_attribs, AllDKIAttribs);
                            if (comp.DKI != null)
                            {
                                AddAttributesToQueried(comp.DKI.Attributes, AllDKIAttribs);
                            }
                        }
                        // The layer is stored as a string because LabelLayer is a StringOption
                        // whose ValueRange holds "1" to "255".
                        LabelLayer_values.Add(comp.GraphProps.layer.ToString());

                        // Object-ID visibility is only sampled for component kinds that can carry
                        // an ID label. ButtonOK_Click tests an equivalent list before toggling the
                        // label, and that list also excludes Table and _e16c_.
                        if (
                            (comp.ClassType != FTObject.ObjectType._e166_ || comp._f3993_) &&
                            !comp.is_move_packed && comp.ClassType != FTObject.ObjectType._ec8_ && comp.ClassType != FTObject.ObjectType._e16d_ &&
                            comp.ClassType != FTObject.ObjectType._e165_ && !comp._f35c2_)
                        {
                            // When the component hangs on another component, the ID label is
                            // sampled from that parent. A text attached to a symbol therefore
                            // reports the symbol's ID visibility.
                            FTComponent conn_comp = comp;
                            if (comp.attached_object != null)
                            {
                                FTComponent super_comp = comp.attached_object as FTComponent;
                                if (super_comp != null) conn_comp = super_comp;
                            }
                            // A component attached to a connector reports the visibility of the
                            // connector's _f3a9a_ label. The label counts as shown only when it
                            // exists, is visible, and is still present in circ.
                            if (comp.attached_object != null)
                            {
                                FTConnector super_conn = comp.attached_object as FTConnector;
                                if (super_conn != null)
                                {
                                    FTComponent pid_comp = super_conn._f3a9a_;
                                    bool rs = pid_comp != null && pid_comp.GraphProps.visible && circ.FindComponent(pid_comp.ID) != null;
                                    DisplayObjectID_values.Add(rs);
                                }
                            }
                            // The owner is sampled when it is not _f3556_, or when its _f34ef_
                            // label exists and is visible. A _f3556_ owner with no visible label
                            // adds nothing, so it does not force the checkbox into a mixed state.
                            if (!conn_comp._f3556_ || (conn_comp._f34ef_ != null && conn_comp._f34ef_.GraphProps.visible))
                            {
                                FTComponent pid_comp = conn_comp._f34ef_;
                                bool rs = pid_comp != null && pid_comp.GraphProps.visible && circ.FindComponent(pid_comp.ID) != null;
                                // This is a fallback for a top-level owner without a separate ID
                                // label. If its own text box is linked text with exactly one link
                                // name equal to designation plus FTConst.DotObjectID, the ID
                                // counts as displayed. For example, designation "V1" must link to
                                // "V1" followed by that constant.
                                if (!rs && conn_comp.attached_object == null && conn_comp.GraphProps.text_box != null && conn_comp.GraphProps.text_box.IsLinkedText &&
                                    conn_comp.GraphProps.text_box.LinkNames != null && conn_comp.GraphProps.text_box.LinkNames.Length == 1 &&
                                    conn_comp.GraphProps.text_box.LinkNames[0].Equals(conn_comp.designation + FTConst.DotObjectID))
                                {
                                    rs = true;
                                }
                                DisplayObjectID_values.Add(rs);
                            }
                        }
                        // Parts-list eligibility uses the same exclusions as the apply step in
                        // ButtonOK_Click, including Table and _e16c_, so every object sampled here
                        // is also one the apply step may change.
                        if (
                            (comp.ClassType != FTObject.ObjectType._e166_ || comp._f3993_) &&
                            !comp.is_move_packed && comp.ClassType != FTObject.ObjectType._ec8_ && comp.ClassType != FTObject.ObjectType._e16d_ &&
                            comp.ClassType != FTObject.ObjectType._e165_ && comp.ClassType != FTObject.ObjectType.Table &&
                            comp.ClassType != FTObject.ObjectType._e16c_ && !comp._f35c2_)
                        {
                            FTCircuit parent_circ;
                            // The value is read from the component this one references through
                            // _f9de_, possibly in another circuit of the project. For example, a
                            // reference copy shows the parts-list flag of its source.
                            FTComponent comp2 = ResolveReferencedComponent(comp, out parent_circ);
                            // A _f3556_ component is only sampled when _f127b_ is already set,
                            // which mirrors the condition under which ButtonOK_Click writes the
                            // flag.
                            if (comp2 != null && (!comp2._f3556_ || comp2._f127b_)) DisplayInPartsLists_values.Add(comp2._f127b_);
                        }

                        // Detailed designation data is sampled only when SharedResources._f3369_
                        // returns true for DetailedDesignation. Otherwise the identification page
                        // is not built from components.
                        if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
                        {
                            // Only visible top-level components that are neither named roots nor
                            // move-packed carry their own designation data. ButtonOK_Click applies
                            // designation_ctrl under the same condition.
                            if (comp.attached_object == null && !comp.is_named_root_obj && !comp.is_move_packed && comp.GraphProps.visible)
                            {
                                // When _f39ce_ is false, the system is reported as IEC81346_2009.
                                // This matches the apply step, which sets _f39ce_ only for systems
                                // other than IEC81346_2009, so an untouched object and one set
                                // explicitly to that system look the same.
                                FTComponent.DesignatingSystem design_value = comp._f34d7_._f39ce_ ? comp._f34d7_.designating_system : FTComponent.DesignatingSystem.IEC81346_2009;
                                DesignatingSystem_values.Add(design_value);
                                // A "\0" in both PrefixText and _f39ca_ is the state that
                                // ButtonOK_Click writes when checkBoxDefaultPrefixPostfix is
                                // checked. Its free-area text is collected only when it is not in
                                // that default state.
                                bool free_area_default = (comp._f34d7_.PrefixText == "\0" && comp._f34d7_._f39ca_ == "\0");
                                FreeArea_values.Add(free_area_default);
                                if (!free_area_default)
                                {
                                    FreeArea_x_values.Add(comp._f34d7_.PrefixText);
                                    FreeArea_y_values.Add(comp._f34d7_._f39ca_);
                                }
                                DesignationA_values.Add(comp._f34d7_._f3257_);
                                // The X, Y and Z tag settings are sampled only when _f14d8_ is
                                // below 1, the same gate ButtonOK_Click uses before writing them
                                // back.
                                if (comp._f34d7_._f14d8_ < 1)
                                {
                                    // A manual tag text is collected only when auto mode is off.
                                    // With auto mode on, the apply step clears the text to null.
                                    bool auto_x_symbol = comp._f34d7_._f39cb_;
                                    AutoTag_X_values.Add(auto_x_symbol);
                                    if (!auto_x_symbol)
                                    {
                                        DesignationTag_X_values.Add(comp._f34d7_._f1292_);
                                    }
                                    bool auto_y_symbol = comp._f34d7_._f39cc_;
                                    AutoTag_Y_values.Add(auto_y_symbol);
                                    if (!auto_y_symbol)
                                    {
                                        DesignationTag_Y_values.Add(comp._f34d7_._f1293_);
                                    }
                                    bool auto_z_symbol = comp._f34d7_._f39cd_;
                                    AutoTag_Z_values.Add(auto_z_symbol);
                                    if (!auto_z_symbol)
                                    {
                                        DesignationTag_Z_values.Add(comp._f34d7_._f1294_);
                                    }
                                }
                            }
                            // The skip-fittings option is sampled for IsSymbol900001 components
                            // whose _f14d8_ is positive. A missing _f3a3c_ counts as false, and
                            // the apply step creates _f3a3c_ when the option is turned on.
                            if (comp.IsSymbol900001 && comp._f34d7_._f14d8_ > 0)
                            {
                                SkipFittings_values.Add(comp._f3a3c_ != null && comp._f3a3c_._f3964_);
                            }
                        }
                        // Only Undefined and Foreground components contribute to the layering
                        // radio. The apply step likewise changes zLocation only on components in
                        // one of those two states.
                        if (comp.GraphProps.zLocation == FTComponent.ComponentGraphics.ZLocation.Undefined || comp.GraphProps.zLocation == FTComponent.ComponentGraphics.ZLocation.Foreground)
                            ZLocation_values.Add(comp.GraphProps.zLocation);

                        // Scale is sampled only for unattached components with _f397a_ below 1.
                        // Attached parts and those with a positive _f397a_ do not keep their own
                        // scale here.
                        if (comp.attached_object == null && comp._f397a_ < 1)
                        {
                            // Rounding to 8 decimals merges values that differ only by
                            // floating-point noise. For example, 1.0000000001 and 1.0 both become
                            // 1.0, so the scale box is not made indeterminate by round-off.
                            ScaleX_values.Add(Math.Round(comp.GraphProps._f247_, 8));
                            ScaleY_values.Add(Math.Round(comp.GraphProps._f248_, 8));
                        }
                        // Rotation is sampled for every eligible component, attached or not.
                        // Attached texts are guarded separately when rotation is applied.
                        Rotation_values.Add(Math.Round(comp.GraphProps.rotation, 8));
                        if (comp.ClassType == FTObject.ObjectType.Text)
                        {
                            // The continue skips all further sampling for this text, including its
                            // colour and OverrideColor entry. ButtonOK_Click uses the same
                            // continue, so texts inside a _f3997_ group parent never change.
                            if (comp.GroupParent != null && comp.GroupParent._f3997_) continue;
                            if (comp.GraphProps.text_box != null)
                            {
                                // Colours are stored as ARGB ints so that equal colours collapse
                                // in the HashSet. AddColorButton turns the single value back into
                                // a Color with Color.FromArgb.
                                TextColor_values.Add(comp.GraphProps.text_box.color.ToArgb());
                                TextBackgroundColor_values.Add(comp.GraphProps.text_box._f2e82_.ToArgb());
                                // The background checkbox starts ticked when the text background
                                // colour is not transparent. Turning it off writes
                                // Color.Transparent back.
                                TextBackground_values.Add(!FTCompare.ColorIsTransparent(comp.GraphProps.text_box._f2e82_));
                                FontName_values.Add(comp.GraphProps.text_box.font_name);
                                FontStyle_values.Add(comp.GraphProps.text_box._f242_);
                                // Text height is scaled by 100 and rounded to an int so that
                                // near-equal heights merge. For example, 3.5 becomes 350, and the
                                // font preset later divides by 100d to get 3.5 again.
                                FontSize_values.Add((int)(Math.Round(comp.GraphProps.text_box.height * 100)));
                                HAlign_values.Add(comp.GraphProps.text_box._f2ff8_);
                                VAlign_values.Add(comp.GraphProps.text_box._f2ff7_);
                                // The frame checkbox is ticked for any style other than None. The
                                // concrete style is collected as its integer value, matching the
                                // numeric strings in TextFrameStyle.ValueRange.
                                FrameText_values.Add(comp.GraphProps.text_box._f2dd3_ != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None);
                                if (comp.GraphProps.text_box._f2dd3_ != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None)
                                    FrameStyle_values.Add(((int)comp.GraphProps.text_box._f2dd3_).ToString());
                                // The stored flag is inverted for display, and ButtonOK_Click
                                // inverts it again when writing. Parts lists, by contrast, store
                                // FixedTextWidth without inversion.
                                FixedTextWidth_values.Add(!comp.GraphProps.text_box._f3677_);
                                // A null language means the text takes the circuit's language.
                                // Only explicit languages enter Language_values, and the inherit
                                // checkbox records whether the language is null.
                                if (comp.GraphProps.text_box._f22fc_ != null)
                                    Language_values.Add(comp.GraphProps.text_box._f22fc_);
                                InheritLanguage_values.Add(comp.GraphProps.text_box._f22fc_ == null);
                            }
                        }
                        // For _ec8_ objects, the text and object colours, fonts and fixed-width
                        // flag come from their PartsListSettings. A text box with
                        // PartsListSettings is assumed here, and OverrideColor is recorded from
                        // that colour.
                        if (comp.ClassType == FTObject.ObjectType._ec8_)
                        {
                            TextColor_values.Add(comp.GraphProps.text_box.PartsListSettings._f243_.ToArgb());
                            color = comp.GraphProps.text_box.PartsListSettings._f263a_;
                            ObjectColor_values.Add(color.ToArgb());
                            FontName_values.Add(comp.GraphProps.text_box.PartsListSettings.font_name);
                            FontStyle_values.Add(comp.GraphProps.text_box.PartsListSettings._f242_);
                            FontSize_values.Add((int)(Math.Round(comp.GraphProps.text_box.PartsListSettings._f241_ * 100)));
                            FixedTextWidth_values.Add(comp.GraphProps.text_box.PartsListSettings._f2eab_);
                            OverrideColor_values.Add(!FTCompare.ColorIsBlack(color));
                        }
                        // Tables contribute styles only through their linked table or flex-list
                        // definition. A table without a text box is skipped, and ButtonOK_Click
                        // applies table styles under the same check.
                        if (comp.ClassType == FTObject.ObjectType.Table && comp.GraphProps.text_box != null)
                        {
                            if (comp.GraphProps.text_box.TableLink != null)
                            {
                                FTCircuit.TableLinkInfo col_rows = comp.GraphProps.text_box.TableLink;
                                if (col_rows.table != null)
                                {
                                    col_rows.table.CollectUsedTableStyles(ref used_table_styles);
                                }
                            }
                            if (comp.GraphProps.text_box.FlexList != null)
                            {
                                FTCircuit.FlexListSettings row_cols = comp.GraphProps.text_box.FlexList;
                                if (row_cols.definition != null)
                                {
                                    row_cols.definition.CollectUsedTableStyles(ref used_table_styles);
                                }
                            }
                        }
                        // For these three shape kinds, the object colour is the first primitive's
                        // colour. It is recorded only when layer 0 has exactly one primitive apart
                        // from hatching, so shapes with several primitives leave color black.
                        if (comp.ClassType == FTObject.ObjectType._e167_ || comp.ClassType == FTObject.ObjectType._e169_ ||
                            comp.ClassType == FTObject.ObjectType._e168_)
                        {
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] gfx = comp.GraphProps.Layers[0]._f37e1_;
                            if (gfx != null && comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
                            {
                                color = gfx[0]._f334b_;
                                ObjectColor_values.Add(color.ToArgb());
                            }
                        }
                        else if (comp.ClassType != FTObject.ObjectType.Table && comp.ClassType != FTObject.ObjectType._ec8_)
                        {
                            // For other components, the object colour is GraphProps.color. A
                            // transparent colour is shown as black because ButtonOK_Click writes
                            // Color.Transparent when colour override is off, so transparent means
                            // the same as not overridden.
                            color = comp.GraphProps.color;
                            if (FTCompare.ColorIsTransparent(color)) color = Color.Black;
                            ObjectColor_values.Add(color.ToArgb());
                        }
                        // Line style, width, caps and angles are sampled from the first primitive
                        // of layer 0 only. Its first entry is used as representative of the whole
                        // shape.
                        if (comp.ClassType == FTObject.ObjectType._e16a_ || comp.ClassType == FTObject.ObjectType._e167_ ||
                            comp.ClassType == FTObject.ObjectType._e169_ || comp.ClassType == FTObject.ObjectType._e168_ || comp.ClassType == FTObject.ObjectType._e16c_)
                        {
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] gfx = comp.GraphProps.Layers[0]._f37e1_;
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive gfx0 = gfx[0];
                            // Arc angles apply only to _e169_ whose first primitive is an arc,
                            // _e19e_, circle or ellipse. Circles and ellipses report their current
                            // start and end, and these may both be 0 for a full shape.
                            if (comp.ClassType == FTObject.ObjectType._e169_)
                            {
                                if (gfx0._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc ||
                                    gfx0._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_ ||
                                    gfx0._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle ||
                                    gfx0._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse)
                                {
                                    ArcStartingAngle_values.Add(gfx0._f2f9c_);
                                    ArcEndingAngle_values.Add(gfx0.end);
                                }
                            }
                            // Caps are sampled only where the first primitive is an open kind: a
                            // line, arc, _e19c_ or _e19e_.
                            if (comp.ClassType == FTObject.ObjectType._e16a_ || comp.ClassType == FTObject.ObjectType._e169_ || comp.ClassType == FTObject.ObjectType._e168_)
                            {
                                if (gfx0._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc ||
                                    gfx0._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_ ||
                                    gfx0._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line ||
                                    gfx0._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_)
                                {
                                    LineStartCap_values.Add(gfx0._f3527_);
                                    LineEndCap_values.Add(gfx0._f3528_);
                                }
                            }
                            // Hatching is read from layer 0. hatching_enabled_values records
                            // whether any hatching exists, and hatching_values records the
                            // patterns themselves.
                            if (comp.ClassType == FTObject.ObjectType._e167_ || comp.ClassType == FTObject.ObjectType._e169_ || comp.ClassType == FTObject.ObjectType._e168_)
                            {
                                FTComponent.ComponentGraphics.LayerInfo lay_0 = comp.GraphProps.Layers[0];
                                if (lay_0 != null)
                                {
                                    hatching_enabled_values.Add(lay_0.Hatching != null);
                                    // A pattern is added only when the set is empty or when it
                                    // differs from the first stored entry by FillPatternsEqual.
                                    // Equal patterns therefore collapse to one, a differing
                                    // pattern makes the count 2 or more, and the hatching button
                                    // then opens indeterminate.
                                    if (hatching_values.Count < 1 || !FTCompare.FillPatternsEqual(lay_0.Hatching, hatching_values.ElementAt(0)))
                                    {
                                        hatching_values.Add(lay_0.Hatching);
                                    }
                                    // The stored value is true when there is no hatching or when
                                    // both _f1248_ and _f1247_ are false. ButtonOK_Click writes
                                    // !OptionScaleAndRotateHatching.Value into both flags.
                                    hatching_scale_values.Add(lay_0.Hatching == null || (!lay_0.Hatching._f1248_ && !lay_0.Hatching._f1247_));
                                }
                            }
                            if (comp.ClassType == FTObject.ObjectType._e169_)
                            {
                                // Fill mode exists only for _e169_. The flag is taken from the
                                // first primitive's _f36d6_ and converted to the two-valued enum.
                                FillMode_values.Add(gfx[0]._f36d6_ ? FillModeValue.True : FillModeValue.False);
                            }
                            LineStyle_values.Add(gfx0.style);
                            // Widths are rounded to 4 decimals so that round-off does not create a
                            // mixed width. For example, 0.60000001 becomes 0.6.
                            LineWidth_values.Add(Math.Round(gfx0.thickness, 4));
                            if (comp.ClassType == FTObject.ObjectType._e167_ || comp.ClassType == FTObject.ObjectType._e169_ || comp.ClassType == FTObject.ObjectType._e168_)
                            {
                                // The fill-area checkbox is ticked when the first primitive's
                                // background is not transparent. The background colour itself is
                                // also recorded so the colour button can be preset.
                                BackgroundColor_values.Add(gfx0._f2e82_.ToArgb());
                                FillArea_values.Add(!FTCompare.AreColorsSame(gfx0._f2e82_, Color.Transparent));
                            }
                        }
                        // Terminal data is sampled only when _e165_ is set. The direction flag is
                        // recorded as "BR" or "TL", the same strings that ButtonOK_Click maps
                        // back.
                        if (comp.ClassType == FTObject.ObjectType._e165_ && comp._e165_ != null)
                        {
                            Direction_values.Add((comp._e165_._f28fd_ ? "BR" : "TL"));
                            DirectionArrow_values.Add(comp._e165_._f1285_);
                            // Only levels 1 to 4 are recorded, matching TerminalLevel's
                            // ValueRange. A level of 0 or above 4 leaves the set empty, and the
                            // level combo then opens indeterminate.
                            if (comp._e165_.level > 0 && comp._e165_.level < 5)
                                TerminalLevel_values.Add(comp._e165_.level.ToString());
                            // Each label counts as displayed only when it exists, is visible, and
                            // is still present in circ. This is the same test used for object IDs.
                            FTComponent desig_tag = comp._f351a_(FTConst.TerminalStripDesignation);
                            bool rs = desig_tag != null && desig_tag.GraphProps.visible && circ.FindComponent(desig_tag.ID) != null;
                            TermStripDesignation_values.Add(rs);
                            FTComponent desig_desc = comp._f351a_(FTConst.TerminalDesignation);
                            rs = desig_desc != null && desig_desc.GraphProps.visible && circ.FindComponent(desig_desc.ID) != null;
                            TermDesignation_values.Add(rs);
                            // ParentFrame._f1aa9_._f259f_ decides where the level display state
                            // comes from. When it is true, the state comes from the visibility of
                            // a TerminalLevel label. Otherwise it comes from the stored _f39ec_
                            // flag. ButtonOK_Click follows the same switch when computing
                            // term_level.
                            if (ParentFrame._f1aa9_._f259f_)
                            {
                                FTComponent level_comp = comp._f351a_(FTConst.TerminalLevel);
                                rs = level_comp != null && level_comp.GraphProps.visible && circ.FindComponent(level_comp.ID) != null;
                                DisplayTermLevel_values.Add(rs);
                            }
                            else
                            {
                                DisplayTermLevel_values.Add(comp._e165_._f39ec_);
                            }
                            // A missing strip name is recorded as an empty string. The strip combo
                            // therefore still gets a value, and the placeholder entry from
                            // UpdateTitleTerminalStrip matches it.
                            TerminalStrip_values.Add((comp._e165_._f1080_ != null ? comp._e165_._f1080_ : ""));
                        }
                        if (comp.ClassType == FTObject.ObjectType._e164_)
                        {
                            // Tri-connector kinds are counted here. Their part numbers are added
                            // both to the catalogue lookup list and to the list of numbers in use.
                            TriConStyle_values.Add(comp.GraphProps._f22f3_);
                            numberOfTriConnectors++;
                            if (comp._f35c2_) numberOfTriConnectorsMarked++;
                            // The loop ends after its first pass, so only the first connector
                            // decides whether this tri-connector counts as electric.
                            foreach (FTConnector tricon_con in comp.GetAllConnectors())
                            {
                                if (tricon_con.ConnectionType == FTObject.SymbolType.Electric || tricon_con.ConnectionType == FTObject.SymbolType.ElectricSinglePole)
                                {
                                    numberOfElectricTriConnectors++;
                                }
                                break;
                            }
                            if (comp.DKI != null && !string.IsNullOrEmpty(comp.DKI.part_nr))
                            {
                                tricon_part_nrs.Add(comp.DKI.part_nr);
                                tricon_part_nrs_used.Add(comp.DKI.part_nr);
                            }
                        }
                        // Dimensions keep their settings as text attributes. Each value is parsed,
                        // and any value that is missing or cannot be parsed is skipped rather than
                        // recorded.
                        if (comp.ClassType == FTObject.ObjectType._e16c_)
                        {
                            numberOfDimensions++;
                            string decimals_str = comp.GetAttributeValue("~DimensionDecimals");
                            try
                            {
                                // uint.Parse rejects null, negative and non-numeric text, and the
                                // empty catch drops those cases. For example, "3" records 3, while
                                // a missing attribute records nothing.
                                Decimals_values.Add((int)uint.Parse(decimals_str));
                            }
                            catch { }
                            string value_str = comp.GetAttributeValue("~DimensionValue");
                            // A dimension without a stored ~DimensionValue counts as automatic.
                            // ShowUnit is true whenever the attribute exists, whatever its text.
                            AutoDimension_values.Add(value_str == null);
                            ShowUnit_values.Add(comp.GetAttributeValue("~ShowUnit") != null);
                            string scale_str = comp.GetAttributeValue("~DimensionScale");
                            try
                            {
                                // Commas become dots and the text is parsed with the invariant
                                // culture. For example, "2,5" parses to 2.5, and a null attribute
                                // throws inside the try and is skipped.
                                DimensionFactor_values.Add(double.Parse(scale_str.Replace(",", "."), CultureInfo.InvariantCulture));
                            }
                            catch { }
                            string unit_str = comp.GetAttributeValue("~DimensionUnit");
                            // Any unit that FTConvert.UnitLengthCheck does not accept is treated
                            // as angular, including a null unit. Each kind fills its own combo on
                            // the dimension page.
                            if (FTConvert.UnitLengthCheck(unit_str))
                            {
                                LengthUnit_values.Add(unit_str);
                            }
                            else
                            {
                                AngularUnit_values.Add(unit_str);
                            }
                        }
                        if (comp.ClassType != FTObject.ObjectType.Table)
                        {
                            // Tables are excluded because their border colours enter the set from
                            // used_table_styles after the loop. For every other component, the
                            // final value of color decides the override checkbox.
                            OverrideColor_values.Add(!FTCompare.ColorIsBlack(color));
                        }
                    }
                }
                else if (obj is FTLine)
                {
                    // Lines are counted by kind. A line that is neither fluid, electric nor
                    // single-pole electric still counts in numberOfLines.
                    FTLine line = (FTLine)obj;
                    numberOfLines++;
                    if (line.IsFluid) numberOfTubeLines++;
                    else if (line.IsElectric || line.IsElectricSinglePole) numberOfCableLines++;
                    // Attributes are merged for every line, unlike components, which need _f35a9_.
                    AddAttributesToQueried(line.UserAttributes, AllUserAttribs);
                    AddAttributesToQueried(dki_attribs, AllDKIAttribs);
                    if (line.DKI != null)
                    {
                        AddAttributesToQueried(line.DKI.Attributes, AllDKIAttribs);
                    }

                    LabelLayer_values.Add(line.GraphProps.layer.ToString());
                    EnumerateLines_values.Add(line._f2fcb_);
                    // The reverse option always starts unchecked because reversal is an action,
                    // not a stored state. Each time OK is pressed with it ticked, the direction of
                    // every selected line is flipped again.
                    ReverseCable_values.Add(false);
                    if (line.IsFluid)
                    {
                        // Tube part numbers go both into the lookup list and into the list of
                        // numbers in use, the same pattern as tri-connectors and cables.
                        if (line.DKI != null && !string.IsNullOrEmpty(line.DKI.part_nr))
                        {
                            tube_part_nrs.Add(line.DKI.part_nr);
                            tube_part_nrs_used.Add(line.DKI.part_nr);
                        }
                        // The line's own attribute wins, and the catalogue entry is read only when
                        // the line's value is null or empty. A value missing from both is recorded
                        // as "", so such a line still counts as a distinct value.
                        String L1 = line.GetAttributeValue(FTConst.DKITubeLength);
                        if (string.IsNullOrEmpty(L1) && line.DKI != null) L1 = line.DKI.GetAttributeValue(FTConst.DKITubeLength);
                        tube_length_values.Add(L1 == null ? "" : L1);
                        String L2 = line.GetAttributeValue(FTConst.DKITubeCrossSection);
                        if (string.IsNullOrEmpty(L2) && line.DKI != null) L2 = line.DKI.GetAttributeValue(FTConst.DKITubeCrossSection);
                        tube_cross_section_values.Add(L2 == null ? "" : L2);
                    }
                    if (line.IsElectric || line.IsElectricSinglePole)
                    {
                        if (line.DKI != null && !string.IsNullOrEmpty(line.DKI.part_nr))
                        {
                            cable_part_nrs.Add(line.DKI.part_nr);
                            cable_part_nrs_used.Add(line.DKI.part_nr);
                        }
                        // Cable length, cross-section and type follow the same rule as tubes: the
                        // line attribute first, then the DKI attribute, with "" for a missing
                        // value.
                        String L1 = line.GetAttributeValue(FTConst.DKICableLength);
                        if (string.IsNullOrEmpty(L1) && line.DKI != null) L1 = line.DKI.GetAttributeValue(FTConst.DKICableLength);
                        cable_length_values.Add(L1 == null ? "" : L1);
                        String L2 = line.GetAttributeValue(FTConst.DKICableCrossSection);
                        if (string.IsNullOrEmpty(L2) && line.DKI != null) L2 = line.DKI.GetAttributeValue(FTConst.DKICableCrossSection);
                        cable_cross_section_values.Add(L2 == null ? "" : L2);
                        String L3 = line.GetAttributeValue(FTConst.DKICableType);
                        if (string.IsNullOrEmpty(L3) && line.DKI != null) L3 = line.DKI.GetAttributeValue(FTConst.DKICableType);
                        cable_type_values.Add(L3 == null ? "" : L3);
                    }

                    FTComponent pid_comp = line._f34ef_;
                    // For lines, ID visibility is sampled unconditionally, using the same
                    // existence, visibility and circuit-membership test as components.
                    DisplayObjectID_values.Add(pid_comp != null && pid_comp.GraphProps.visible && circ.FindComponent(pid_comp.ID) != null);
                    // Line designations are sampled only when SharedResources._f3369_ returns true
                    // for FluidDrawV7 and the line has _f34d7_. The same values then feed the
                    // identification page.
                    if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && line._f34d7_ != null)
                    {
                        FTComponent.DesignatingSystem design_value = line._f34d7_._f39ce_ ? line._f34d7_.designating_system : FTComponent.DesignatingSystem.IEC81346_2009;
                        DesignatingSystem_values.Add(design_value);
                        bool free_area_default = (line._f34d7_.PrefixText == "\0" && line._f34d7_._f39ca_ == "\0");
                        FreeArea_values.Add(free_area_default);
                        if (!free_area_default)
                        {
                            FreeArea_x_values.Add(line._f34d7_.PrefixText);
                            FreeArea_y_values.Add(line._f34d7_._f39ca_);
                        }
                        DesignationA_values.Add(line._f34d7_._f3257_);
                        if (line._f34d7_._f14d8_ < 1)
                        {
                            bool auto_x_symbol = line._f34d7_._f39cb_;
                            AutoTag_X_values.Add(auto_x_symbol);
                            if (!auto_x_symbol)
                            {
                                DesignationTag_X_values.Add(line._f34d7_._f1292_);
                            }
                            bool auto_y_symbol = line._f34d7_._f39cc_;
                            AutoTag_Y_values.Add(auto_y_symbol);
                            if (!auto_y_symbol)
                            {
                                DesignationTag_Y_values.Add(line._f34d7_._f1293_);
                            }
                            bool auto_z_symbol = line._f34d7_._f39cd_;
                            AutoTag_Z_values.Add(auto_z_symbol);
                            if (!auto_z_symbol)
                            {
                                DesignationTag_Z_values.Add(line._f34d7_._f1294_);
                            }
                        }
                    }
                    DisplayInPartsLists_values.Add(line._f127b_);
                    // The tube-list flag is collected from fluid lines and the wiring-list flag
                    // from electric lines. Single-pole electric lines are left out here and in the
                    // matching apply step.
                    if (line.IsFluid)
                    {
                        TubeLists_values.Add(line.display_in_tube_or_wiring_lists);
                    }
                    if (line.IsElectric)
                    {
                        WiringLists_values.Add(line.display_in_tube_or_wiring_lists);
                    }
                    // Unlike components, a line's colour is not normalised from transparent to
                    // black before it is recorded.
                    color = line.GraphProps.color;
                    ObjectColor_values.Add(color.ToArgb());
                    LineStyle_values.Add(line.GraphProps.style);
                    LineWidth_values.Add(Math.Round(line.GraphProps.thickness, 4));
                    LineStartCap_values.Add(line.GraphProps._f3527_);
                    LineEndCap_values.Add(line.GraphProps._f3528_);
                    StraightConnectionLine_values.Add(line.GraphProps._f3525_);
                    // Only electric lines feed the bridge page. A line with a _f353a_ level object
                    // counts as a bridge, and its level is recorded only for the _e163_ type.
                    if (line.IsElectric)
                    {
                        if (line._f353a_ != null)
                        {
                            LineIsBridge_values.Add(true);
                            if (line._f353a_.type == FTLine.LineLevel._f3538_._e163_)
                            {
                                BridgeLevel_values.Add(line._f353a_.level.ToString());
                            }
                            BridgeType_values.Add(line._f353a_.type);
                        }
                        else
                        {
                            LineIsBridge_values.Add(false);
                        }
                    }
                    OverrideColor_values.Add(!FTCompare.ColorIsBlack(color));
                }
                else if (obj is FTConnector)
                {
                    FTConnector connector = (FTConnector)obj;
                    // Only connectors that belong to a component whose ClassType is Component are
                    // sampled. Other connectors add nothing and are not counted.
                    if (connector.component != null && connector.component.ClassType == FTObject.ObjectType.Component)
                    {
                        numberOfConnectors++;
                        // A connector ID is sampled only when the connector has a designation.
                        // Undesignated connectors do not make the ID checkbox mixed.
                        if (!String.IsNullOrEmpty(connector.designation))
                        {
                            FTComponent pid_comp = connector._f3a9a_;
                            bool rs = pid_comp != null && pid_comp.GraphProps.visible && circ.FindComponent(pid_comp.ID) != null;
                            DisplayObjectID_values.Add(rs);
                        }
                        FTComponent conn_term;
                        if (connector.ConnectionType == FTObject.SymbolType.Pneumatic)
                        {
                            // The pneumatic template terminators are created lazily on the first
                            // pneumatic connector, using the circuit's basic unit.
                            // GetTerminatorType later compares real terminators against them by
                            // label.
                            if (pneu_terms == null)
                            {
                                pneu_terms = FTCircuit.CreatePneuTerminators(circ.basic_unit);
                                term2a = FTCircuit.CreateTerminator(1, FTConnector.FittingType._e1cf_, connector.ConnectionType, circ.basic_unit, false);
                                // term2a is an extra _e1cf_ template with _f247_ set to 0.6.
                                // GetTerminatorType checks it after the regular pneumatic
                                // templates, so a terminator matching it maps to _e1cf_.
                                term2a.GraphProps._f247_ = 0.6;
                            }
                            // CommonTerms takes the pneumatic templates only if nothing is set
                            // yet, whereas a hydraulic connector always overwrites it. The last
                            // hydraulic connector sampled therefore decides the set when the kinds
                            // are mixed.
                            if (CommonTerms == null)
                            {
                                CommonTerms = pneu_terms;
                            }
                            // The terminator attached to this connector is resolved through the
                            // prebuilt connector maps. Its ID visibility and parts-list flag
                            // preset the terminator page checkboxes.
                            conn_term = connector._f3ab0_(circ.Components, point2con, con2point);
                            if (conn_term != null)
                            {
                                TermObjectID_values.Add(!(conn_term._f34ef_ == null || !conn_term._f34ef_.GraphProps.visible));
                                TermPartsList_values.Add(conn_term._f127b_);
                            }
                            // A part number is added only when the owning component's DKI has one.
                            // An empty string is still added here, unlike the IsNullOrEmpty checks
                            // used for tubes and cables.
                            if (connector.component.DKI != null && connector.component.DKI.part_nr != null)
                            {
                                terminator_part_nrs.Add(connector.component.DKI.part_nr);
                            }
                        }
                        else if (connector.ConnectionType == FTObject.SymbolType.Hydraulic)
                        {
                            if (hyd_terms == null)
                            {
                                hyd_terms = FTCircuit.CreateHydTerminators(circ.basic_unit);
                            }
                            CommonTerms = hyd_terms;
                        }
                        else
                        {
                            // Any connector that is neither pneumatic nor hydraulic is counted
                            // here. A single one of them is enough to suppress the terminator
                            // page.
                            numberOfOtherConnectors++;
                        }

                        // When a terminator component is found, its type is matched against the
                        // template sets. NA is recorded if it matches none of them.
                        FTComponent conn_comp = connector._f3ab0_(circ.Components, point2con, con2point);
                        if (conn_comp != null)
                        {
                            FTConnector.FittingType id = GetTerminatorType(conn_comp);
                            Terminator_values.Add(id);
                        }
                        else if (connector._f3a9d_)
                        {
                            // With no terminator component but _f3a9d_ set, the connector is
                            // recorded as _e1d2_.
                            Terminator_values.Add(FTConnector.FittingType._e1d2_);
                        }
                        else if (connector.is_unattached)
                        {
                            // An unattached connector contributes None only if it has a fitting
                            // type set or if _f39b6_ returns false. Otherwise it adds nothing.
                            if (connector._f3a9c_ != FTConnector.FittingType.None || !connector._f39b6_(circ.Components))
                            {
                                Terminator_values.Add(FTConnector.FittingType.None);
                            }
                        }
                    }
                }
            }
            // Adding these names with state 0 makes tube and cable attributes appear on the
            // display-attributes page whenever such lines are selected, even if no line carries
            // them yet. The ContainsKey tests prevent duplicate-key errors.
            try
            {
                if (numberOfTubeLines > 0)
                {
                    if (!AllUserAttribs.ContainsKey(FTConst.DKITubeLength)) AllUserAttribs.Add(FTConst.DKITubeLength, 0);
                    if (!AllUserAttribs.ContainsKey(FTConst.DKITubeCrossSection)) AllUserAttribs.Add(FTConst.DKITubeCrossSection, 0);
                }
                if (numberOfCableLines > 0)
                {
                    if (!AllUserAttribs.ContainsKey(FTConst.DKICableLength)) AllUserAttribs.Add(FTConst.DKICableLength, 0);
                    if (!AllUserAttribs.ContainsKey(FTConst.DKICableCrossSection)) AllUserAttribs.Add(FTConst.DKICableCrossSection, 0);
                    if (!AllUserAttribs.ContainsKey(FTConst.DKICableType)) AllUserAttribs.Add(FTConst.DKICableType, 0);
                }
            }
            catch { }

            // Table style colours and fonts merge into the same sets as plain texts. For example,
            // one text in Arial and a table in another font make the font preset indeterminate.
            foreach (Color clr in used_table_styles.UsedFontColors)
            {
                TextColor_values.Add(clr.ToArgb());
            }
            foreach (Color clr in used_table_styles.UsedBorderColors)
            {
                ObjectColor_values.Add(clr.ToArgb());
                // A table border colour other than black counts as an override, matching the
                // border colour that ButtonOK_Click writes when override is off.
                OverrideColor_values.Add(!FTCompare.ColorIsBlack(clr));
            }
            foreach (String s in used_table_styles.UsedFontFamilies)
            {
                FontName_values.Add(s);
            }
            foreach (FontStyle fs in used_table_styles.UsedFontStyles)
            {
                FontStyle_values.Add(fs);
            }
            foreach (double sz in used_table_styles.UsedFontSizes)
            {
                // Table font sizes use the same ×100 integer form as text heights, so both compare
                // on equal terms.
                FontSize_values.Add((int)(Math.Round(sz * 100)));
            }

            {
                // The header defines the "default" and "header" styles. Every StartGroup call
                // below refers to the "header" style by name.
                var xml_string = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<fluidtools-options version=\"0.2\">\r\n<section type=\"option-dialog\">\r\n<styles>\r\n<style ident=\"default\" margin=\"5\" />\r\n<style ident=\"header\" back-color=\"#FFD0D0D0\" padding-top=\"5\" padding-bottom=\"5\" margin=\"5\" />\r\n</styles>");
                // The general page appears when an ID can be shown or when any components or lines
                // were counted. Each checkbox inside it still disappears when its own value set is
                // empty.
                if (DisplayObjectID_values.Count > 0 || (numberOfSelectedComponents + numberOfLines > 0))
                {
                    StartPage(xml_string, "TabOptionsGeneral", "~TabOptionsGeneral", "help", 5);
                    // The layer combo is added only when components or lines exist. Connectors
                    // alone have no layer property here.
                    if (numberOfSelectedComponents + numberOfLines > 0)
                    {
                        AddComboBox(xml_string, LabelLayer, LabelLayer_values, 3, true);
                    }
                    // AddCheckBox sets OptionDisplayObjectID's value or indeterminate state here.
                    // The block that adds ObjectID to AllDKIAttribs further down reads that state,
                    // so this call must come first.
                    AddCheckBox(xml_string, OptionDisplayObjectID, DisplayObjectID_values, null, true, true);
                    AddCheckBox(xml_string, OptionEnumerateLinesByConnectedComponents, EnumerateLines_values, null, true, true);
                    AddCheckBox(xml_string, OptionReverseCableDirection, ReverseCable_values, null, true, true);
                    AddCheckBox(xml_string, OptionDoDisplayInPartsLists, DisplayInPartsLists_values, null, true, true);
                    AddCheckBox(xml_string, OptionDoDisplayInTubeLists, TubeLists_values, null, true, true);
                    AddCheckBox(xml_string, OptionDoDisplayInWiringLists, WiringLists_values, null, true, true);
                    AddRadioButton(xml_string, ZLocation, ZLocation_values);
                    if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                    {
                        // The tube and cable groups appear only when the selection has lines and
                        // no top-level components. They hold the part-number search button and
                        // editable length, cross-section and cable type.
                        if (numberOfLines > 0 && numberOfTopLevelComponents < 1)
                        {
                            if (numberOfTubeLines > 0)
                            {
                                StartGroup(xml_string, "~PneumaticConnectionLine", "header");
                                AddButton(xml_string, "TubeProperties", "~ButtonFind", "~DKIPartNumber");
                                AddTextBox(xml_string, TubeLength, tube_length_values, null);
                                AddTextBox(xml_string, TubeCrossSection, tube_cross_section_values, null);
                                xml_string.Append("</group>");
                            }
                            if (numberOfCableLines > 0)
                            {
                                StartGroup(xml_string, "~ElectricConnectionLine", "header");
                                AddButton(xml_string, "CableProperties", "~ButtonFind", "~DKIPartNumber");
                                AddTextBox(xml_string, CableLength, cable_length_values, null);
                                AddTextBox(xml_string, CableCrossSection, cable_cross_section_values, null);
                                AddTextBox(xml_string, CableType, cable_type_values, null);
                                xml_string.Append("</group>");
                            }
                        }
                        if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && (numberOfTriConnectors > 0))
                        {
                            StartGroup(xml_string, "~T_Distributor", "header");
                            AddButton(xml_string, "TriconnectorProperties", "~ButtonFind", "~DKIPartNumber");
                            xml_string.Append("</group>");
                        }
                    }
                    xml_string.Append("</page>");
                }
                // The bridge page appears only when electric lines were sampled. The bridge type
                // radio is enabled through the OptionLineIsBridge ident.
                if (LineIsBridge_values.Count > 0)
                {
                    StartPage(xml_string, "LabelElectricBridge", "~LabelElectricBridge", "help", 5);
                    AddCheckBox(xml_string, OptionLineIsBridge, LineIsBridge_values, null, true, true);
                    // When no line is a bridge yet, Wire is added so the radio group still renders
                    // with a preset value instead of being dropped.
                    if (BridgeType_values.Count < 1) BridgeType_values.Add(FTLine.LineLevel._f3538_.Wire);
                    AddRadioButton(xml_string, ElectricBridgeType, BridgeType_values, OptionLineIsBridge.Ident);
                    // The level combo shares its 1 to 4 range with TerminalLevel. Its value set
                    // holds only levels of _e163_ bridges.
                    AddComboBox(xml_string, BridgeLevel, BridgeLevel_values, 1, true);
                    xml_string.Append("</page>");
                }
                // The drawing page depends on ObjectColor_values alone. Every eligible component,
                // line and table border adds to that set, so any such object in the selection
                // shows the page.
                if (ObjectColor_values.Count > 0)
                {
                    StartPage(xml_string, "TabDrawingProperties", "~TabDrawingProperties", "help", 5);
                    StartGroup(xml_string, "~TabOptionsGeneral", "header");
                    // The override checkbox opens a row and the colour button closes it, so the
                    // two share one row. The colour button is enabled only while DoOverrideColor
                    // is ticked.
                    AddCheckBox(xml_string, DoOverrideColor, OverrideColor_values, null, true, false);
                    AddColorButton(xml_string, ObjectColor, ObjectColor_values, "", false, true, DoOverrideColor.Ident);
                    // The same row pairing is used for fill area and background colour. The
                    // enabled attribute ties the colour button to FillAreaWithColor.
                    AddCheckBox(xml_string, FillAreaWithColor, FillArea_values, null, true, false);
                    AddColorButton(xml_string, BackgroundColor, BackgroundColor_values, "", false, true, FillAreaWithColor.Ident);
                    AddRadioButton(xml_string, TitleFillMode, FillMode_values, true);
                    AddDoubleBox(xml_string, ScaleX, ScaleX_values, null, null);
                    AddDoubleBox(xml_string, ScaleY, ScaleY_values, null, null);
                    AddDoubleBox(xml_string, Rotation, Rotation_values, null, null);
                    // OptionTransformObjectsIndividually is always added with false.
                    // ButtonOK_Click uses it to choose between absolute per-object values and a
                    // relative change applied around each group parent.
                    AddCheckBox(xml_string, OptionTransformObjectsIndividually, false, null, true, true);
                    // The arc angle boxes carry a degree unit label and share the "A1" max-width
                    // group so their labels align.
                    AddDoubleBox(xml_string, ArcStartingAngle, ArcStartingAngle_values, "AngularDegrees", "A1");
                    AddDoubleBox(xml_string, ArcEndingAngle, ArcEndingAngle_values, "AngularDegrees", "A1");
                    AddLineCapLookup(xml_string, LabelLineStartCap, LineStartCap_values);
                    AddLineCapLookup(xml_string, LabelLineEndCap, LineEndCap_values);
                    AddLineWidth(xml_string, LabelLineWidth, LineWidth_values);
                    AddLineStyleLookup(xml_string, LabelLineStyle, LineStyle_values);
                    // The hatching checkbox opens a row and the hatching button closes it. The
                    // button's enabled attribute names TitleHatching directly, inside
                    // AddHatchingButton.
                    AddCheckBox(xml_string, TitleHatching, hatching_enabled_values, null, true, false);
                    AddHatchingButton(xml_string, HatchingCtrl, hatching_values, false, false, false);
                    AddCheckBox(xml_string, OptionScaleAndRotateHatching, hatching_scale_values, null, false, true);
                    AddCheckBox(xml_string, OptionStraightConnectionLine, StraightConnectionLine_values, null, true, true);
                    xml_string.Append("</group>");
                    xml_string.Append("</page>");
                }
                // The identification page is built only when designation data was sampled. Its
                // main content is the custom DetailedIDCell, which reads the public preset fields
                // assigned below.
                if (DesignatingSystem_values.Count > 0)
                {
                    StartPage(xml_string, "DetailedIDCell", "~TabIdentification", "help", 4);
                    // The skip-fittings group appears only when IsSymbol900001 components with a
                    // positive _f14d8_ were sampled.
                    if (SkipFittings_values.Count > 0)
                    {
                        StartGroup(xml_string, "~LabelLineDesignation", "header");
                        AddCheckBox(xml_string, OptionSkipFittingsForLineDesignation, SkipFittings_values, null, true, true);
                        xml_string.Append("</group>");
                    }

                    StartGroup(xml_string, "~TabIdentification", "header");
                    AddCustomCell(xml_string, "DetailedIDCell");
                    // Each single value is copied into a public field for the custom cell. A mixed
                    // value leaves the field at its default: -1 for the *_c ints and null for the
                    // strings.
                    if (DesignatingSystem_values.Count == 1)
                    {
                        DesignatingSystemValue = DesignatingSystem_values.ElementAt(0);
                        DesignatingSystemDefined = true;
                    }
                    if (FreeArea_values.Count == 1)
                    {
                        // Booleans become 1 or 0 for the custom cell, and -1 stays as the marker
                        // for mixed values.
                        FreeArea_c = FreeArea_values.ElementAt(0) ? 1 : 0;
                    }
                    if (DesignationA_values.Count == 1)
                    {
                        DesignationA_c = DesignationA_values.ElementAt(0) ? 1 : 0;
                    }
                    if (FreeArea_x_values.Count == 1)
                    {
                        FreeArea_x = FreeArea_x_values.ElementAt(0);
                    }
                    if (FreeArea_y_values.Count == 1)
                    {
                        FreeArea_y = FreeArea_y_values.ElementAt(0);
                    }
                    if (AutoTag_X_values.Count == 1)
                    {
                        AutoTag_X_c = AutoTag_X_values.ElementAt(0) ? 1 : 0;
                    }
                    if (AutoTag_Y_values.Count == 1)
                    {
                        AutoTag_Y_c = AutoTag_Y_values.ElementAt(0) ? 1 : 0;
                    }
                    if (AutoTag_Z_values.Count == 1)
                    {
                        AutoTag_Z_c = AutoTag_Z_values.ElementAt(0) ? 1 : 0;
                    }
                    if (DesignationTag_X_values.Count == 1)
                    {
                        DesignationTag_X = DesignationTag_X_values.ElementAt(0);
                    }
                    if (DesignationTag_Y_values.Count == 1)
                    {
                        DesignationTag_Y = DesignationTag_Y_values.ElementAt(0);
                    }
                    if (DesignationTag_Z_values.Count == 1)
                    {
                        DesignationTag_Z = DesignationTag_Z_values.ElementAt(0);
                    }
                    xml_string.Append("</group>");
                    xml_string.Append("</page>");
                }
                // ObjectID joins the display attribute list with the state the ID checkbox just
                // received: -1 when mixed, otherwise 1 or 0.
                if (DisplayObjectID_values.Count > 0)
                {
                    if (OptionDisplayObjectID != null && OptionDisplayObjectID.Indeterminate)
                    {
                        AllDKIAttribs.Add(FTConst.ObjectID, -1);
                    }
                    else
                    {
                        AllDKIAttribs.Add(FTConst.ObjectID, OptionDisplayObjectID.Value ? 1 : 0);
                    }
                }
                // The display-attributes page appears when any attribute name was collected,
                // including the fixed catalogue names and ObjectID.
                if (AllUserAttribs.Count + AllDKIAttribs.Count > 0)
                {
                    StartPage(xml_string, "DisplayAttribsCell", "~TabDisplayAttributes", "help", 4);
                    StartGroup(xml_string, "~TabDisplayAttributes", "header");
                    AddCustomCell(xml_string, "DisplayAttribsCell");
                    xml_string.Append("</group>");
                    xml_string.Append("</page>");
                }
                // The text page appears when any font name was seen, whether from texts, parts
                // lists or table styles.
                if (FontName_values.Count > 0)
                {
                    StartPage(xml_string, "TabEditText", "~TabEditText", "help", 4);
                    StartGroup(xml_string, "~TextAttributes", "header");
                    AddButton(xml_string, "ButtonFont");
                    // A font is preset only when name, size and style are each uniform across the
                    // selection. Otherwise only the first name the set enumerates becomes
                    // FontNameDefault, and the controller's font stays as it is.
                    if (FontName_values.Count == 1 && FontSize_values.Count == 1 && FontStyle_values.Count == 1)
                    {
                        ((PropertyDialogController)options_control.Controller).font = SharedResources.GetFont(null, FontName_values.ElementAt(0), FontSize_values.ElementAt(0) / 100d, FontStyle_values.ElementAt(0));
                    }
                    else if (FontName_values.Count > 0)
                    {
                        ((PropertyDialogController)options_control.Controller).FontNameDefault = FontName_values.ElementAt(0);
                    }
                    // The text colour row has a "LabelColor" caption and no enabling dependency.
                    // The background colour row further down is enabled by OptionTextBackground.
                    AddColorButton(xml_string, TextColor, TextColor_values, "LabelColor", true, true, null);
                    AddCheckBox(xml_string, OptionTextBackground, TextBackground_values, null, true, false);
                    AddColorButton(xml_string, TextBackgroundColor, TextBackgroundColor_values, "", false, true, OptionTextBackground.Ident);
                    AddCheckBox(xml_string, OptionFrameText, FrameText_values, null, true, false);
                    // The frame style ranges are rebuilt each time the dialog is constructed. Each
                    // range string is later parsed with int.Parse and cast to TextFrameStyle in
                    // ButtonOK_Click, so only numeric entries belong here.
                    TextFrameStyle.ValueRange = new List<string>();
                    TextFrameStyle.ValueNames = new List<string>();
                    TextFrameStyle.ValueRange.AddRange(new List<string>() { "2", "4", "5", "3" });
                    TextFrameStyle.ValueNames.AddRange(new List<string>() { "~MenuItemDrawRectangle", "~RoundedRectangle", "~StadiumShape", "~MenuItemDrawEllipse" });
                    // The frame style combo has no label and uses col-span 2. Its start_row is
                    // false and end_row is true, so it closes the row opened by the
                    // OptionFrameText checkbox just before.
                    AddComboBox(xml_string, "LabelGridStyle", TextFrameStyle, FrameStyle_values, 2, false, false, true);
                    AddCheckBox(xml_string, OptionFixedTextWidth, FixedTextWidth_values, null, true, true);
                    xml_string.Append("</group>");
                    StartGroup(xml_string, "~TextAlignment", "header");
                    AddRadioButton(xml_string, HorizontalAlignment, HAlign_values);
                    AddRadioButton(xml_string, VerticalAlignment, VAlign_values);
                    xml_string.Append("</group>");
                    // The translation group appears only when catalogue languages were passed in.
                    if (dki_lngs != null && dki_lngs.Length > 0)
                    {
                        StartGroup(xml_string, "~LabelCustomTranslations", "header");
                        // The circuit's current language is passed to SharedResources._f3430_
                        // together with dki_lngs to pick the languages the combo offers.
                        String curr_language = circ._f2efa_(prj);
                        try
                        {
                            LabelLanguage.ValueRange = new List<string>();
                            LabelLanguage.ValueNames = new List<string>();
                            // When anything throws here, the catch leaves LabelLanguage with empty
                            // ranges, and AddComboBox then emits no language row.
                            GalriVia.AdoDb.LanguageDef[] cust_langs = SharedResources._f3430_(curr_language, dki_lngs);
                            if (cust_langs != null)
                            {
                                foreach (GalriVia.AdoDb.LanguageDef l in cust_langs)
                                {
                                    LabelLanguage.ValueRange.Add(l.name_id);
                                    LabelLanguage.ValueNames.Add(l.ToString());
                                }
                            }
                        }
                        catch { }
                        AddCheckBox(xml_string, OptionInheritFromCircuit, InheritLanguage_values, null, true, true);
                        // The ".Negate" suffix on the inherit option's ident enables the language
                        // combo only while inheriting from the circuit is unticked.
                        AddComboBox(xml_string, LabelLanguage, Language_values, OptionInheritFromCircuit.Ident + ".Negate");
                        xml_string.Append("</group>");
                    }
                    xml_string.Append("</page>");
                }
                // The terminal page appears when any _e165_ terminal was sampled, since each one
                // records at least an empty strip name.
                if (TerminalStrip_values.Count > 0)
                {
                    StartPage(xml_string, "TitleElectricTerminal", "~TitleElectricTerminal", "help", 4);
                    AddCheckBox(xml_string, DisplayTermDesignation, TermDesignation_values, "OptionDisplayTargetDescription", true, true);
                    AddComboBox(xml_string, TerminalLevel, TerminalLevel_values, 1, false);
                    AddCheckBox(xml_string, DisplayTermLevel, DisplayTermLevel_values, "OptionDisplayTerminalLevel", false, true);
                    AddCheckBox(xml_string, OptionShowDirectionArrow, DirectionArrow_values, null, true, true);
                    AddRadioButton(xml_string, LabelDirection, Direction_values, true);
                    StartGroup(xml_string, "~TitleTerminalStrip", "header");
                    AddComboBox(xml_string, TitleTerminalStrip, TerminalStrip_values, 2, true);
                    AddCheckBox(xml_string, DisplayTermStripDesignation, TermStripDesignation_values, "OptionDisplayObjectID", true, true);
                    // Both strip buttons are plain button cells without value options. Their
                    // idents identify them to the page controller.
                    AddButton(xml_string, "TerminalStripProperties", "~ButtonProperties", null);
                    AddButton(xml_string, "CreateNewTerminalStrip", "~ButtonCreateNewTerminalStrip", null);
                    xml_string.Append("</group>");
                    xml_string.Append("</page>");
                }
                // The representation page is emitted on every build. Its custom TriconCell row is
                // added only when tri-connectors were sampled, otherwise the page holds just an
                // empty group.
                StartPage(xml_string, "TriconCell", "~LabelRepresentation", "help", 4);
                StartGroup(xml_string, "~LabelRepresentation", "header");
                AddTriconLookup(xml_string, "TriconCell", TriConStyle_values);
                if (TriConStyle_values.Count == 1)
                {
                    // TriConStyle is preset only when uniform. Otherwise it stays Undefined, the
                    // value ButtonOK_Click checks on tricon_ctrl before applying a style.
                    TriConStyle = TriConStyle_values.ElementAt(0);
                }
                xml_string.Append("</group>");
                xml_string.Append("</page>");
                // The dimension page appears only when _e16c_ components were counted.
                if (numberOfDimensions > 0)
                {
                    StartPage(xml_string, "TabPageDimension", "~TabPageDimension", "help", 4);
                    AddCheckBox(xml_string, OptionAutoDimensioning, AutoDimension_values, null, true, true);
                    AddSpinBox(xml_string, LabelNumberOfDecimals, Decimals_values, null, null);
                    AddDoubleBox(xml_string, LabelDimensionFactor, DimensionFactor_values, null, null);
                    StartGroup(xml_string, "~LabelUnit", "header");
                    // The length and angular unit combos appear only when units of that kind were
                    // seen. Both ranges come from FTConvert, with identical values and names.
                    if (LengthUnit_values.Count > 0)
                    {
                        OptionDimensionLengthUnit.ValueRange = new List<string>();
                        OptionDimensionLengthUnit.ValueNames = new List<string>();
                        OptionDimensionLengthUnit.ValueRange.AddRange(FTConvert.GetUnitLengthList());
                        OptionDimensionLengthUnit.ValueNames.AddRange(FTConvert.GetUnitLengthList());
                        AddComboBox(xml_string, "LabelLength", OptionDimensionLengthUnit, LengthUnit_values, 1, true, true, true);
                    }
                    if (AngularUnit_values.Count > 0)
                    {
                        OptionDimensionAngularUnit.ValueRange = new List<string>();
                        OptionDimensionAngularUnit.ValueNames = new List<string>();
                        OptionDimensionAngularUnit.ValueRange.AddRange(FTConvert.GetUnitAngleList());
                        OptionDimensionAngularUnit.ValueNames.AddRange(FTConvert.GetUnitAngleList());
                        AddComboBox(xml_string, "LabelAngle", OptionDimensionAngularUnit, AngularUnit_values, 1, true, true, true);
                    }
                    AddCheckBox(xml_string, OptionShowDimensionUnit, ShowUnit_values, "OptionDisplayUnit", true, true);
                    xml_string.Append("</group>");
                    xml_string.Append("</page>");
                }

                // The terminator page appears only when terminator types were recorded and no
                // connector outside the pneumatic and hydraulic kinds was selected.
                if (Terminator_values.Count > 0 && numberOfOtherConnectors < 1)
                {
                    StartPage(xml_string, "TerminatorCell", "~TitleConnector", "help", 4);
                    AddSymbolTable(xml_string, ConnectionTerminator, "TerminatorCell");
                    AddButton(xml_string, "TerminatorProperties", "~ButtonFind", "~DKIPartNumber");
                    // Empty sets get false so that both checkboxes still render with a defined
                    // preset.
                    if (TermObjectID_values.Count < 1) TermObjectID_values.Add(false);
                    if (TermPartsList_values.Count < 1) TermPartsList_values.Add(false);
                    AddCheckBox(xml_string, OptionDisplayTermObjectID, TermObjectID_values, "OptionDisplayObjectID", true, true);
                    AddCheckBox(xml_string, OptionDoDisplayTermInPartsLists, TermPartsList_values, "OptionDoDisplayInPartsLists", true, true);
                    if (Terminator_values.Count == 1)
                    {
                        // A uniform terminator type presets the symbol table. With mixed types,
                        // ConnectionTerminator keeps its NA default, which ButtonOK_Click treats
                        // as no change.
                        ConnectionTerminator.Value = Terminator_values.ElementAt(0);
                    }
                    xml_string.Append("</page>");
                }
                xml_string.Append("</section></fluidtools-options>");
                // The finished markup is UTF-8 encoded into a memory stream and handed to
                // LoadPagesDefinition. Each cell's option attribute names the Ident of an option
                // registered above in options_control.Options.
                MemoryStream stream = new MemoryStream();
                UTF8Encoding encoding = new UTF8Encoding();
                stream.Write(encoding.GetBytes(xml_string.ToString()), 0, xml_string.Length);
                options_control.LoadPagesDefinition(stream);
            }
        }
        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            // Both the help button and the form's help request end here with the same topic key.
            SharedResources.OpenHelp(this, "dlg-common-obj-props");
        }
        private void HelpRequested(object sender, CancelEventArgs e)
        {
            // Setting Cancel stops the default help handling so only the explicit topic opens.
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }
        /// <summary>
        /// The method returns c itself when c has no reference (_f9de_ of 0 or less) or when the
        /// lookup throws. Otherwise it searches the current circuit and then, if prj exists, the
        /// whole project, setting parent_circ to the circuit that owns the referenced component.
        /// The result may be null when the referenced ID is found nowhere.
        /// </summary>
        private FTComponent ResolveReferencedComponent(FTComponent c, out FTCircuit parent_circ)
        {
            parent_circ = circ;
            try
            {
                if (c._f9de_ > 0)
                {
                    Int64 pid_id = c._f9de_;
                    FTComponent pid_comp = circ.FindComponent(pid_id);
                    if (pid_comp == null && prj != null) pid_comp = prj.FindComponent(pid_id, out parent_circ);
                    return pid_comp;
                }
            }
            catch { }
            return c;
        }
        /// <summary>
        /// An indeterminate state means leave it alone and returns null without touching the label.
        /// Otherwise the label is shown or hidden through circ.ShowAttributeLabel. The frame style
        /// and position come from the matching circuit default when one was found, and from
        /// TextFrameStyle.None at DesignationPos.S when none was. Exceptions are swallowed and
        /// return null.
        /// </summary>
        private FTComponent ApplyAttributeDisplay(FTComponent.ComponentAttribute attrib, FTObject obj, CheckState state, FTCircuit.AutoAttributeDisplay ad_item)
        {
            try
            {
                if (state == CheckState.Indeterminate)
                {
                    return null;
                }
                bool v = state == CheckState.Checked;
                if (ad_item != null)
                {
                    return circ.ShowAttributeLabel(obj, attrib, v, false, true, true, false, ad_item._f2dd3_, ad_item.pos, null);
                }
                else
                {
                    return circ.ShowAttributeLabel(obj, attrib, v, false, true, true, false, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None, GalriVia.DesignationPos.S, null);
                }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// The apply step writes back only the options that are not indeterminate. It runs in the
        /// sorted selection order and resolves each object again by ID. The method ends by updating
        /// parts-list layout and position numbers. The whole body sits in one try, so an exception
        /// stops further updates without a message.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (circ != null)
            {
                // _f2f44_(false) is called before any object changes. Its counterpart _f2f46_ is
                // called after the outer try, so it still runs when the update loop throws.
                circ._f2f44_(false);
            }
            // to_refresh gathers the components whose relative transform changed. Their connection
            // lines are then stretched with circ.StretchConnectionLines.
            List<FTComponent> to_refresh = new List<FTComponent>(objs.Length);
            try
            {
                // method is the circuit's catalogue setting for this project. It is passed on
                // every WriteCatalogAttributes call and SharedResources._f343d_ lookup below.
                String method = circ._f2efc_(prj);
                // A null font means the font was neither preset nor chosen in the font dialog, and
                // font properties stay untouched for every text, parts list and table.
                Font font = ((PropertyDialogController)options_control.Controller).font;
                // label_layer stays -1 when the layer option is indeterminate or does not parse,
                // and only values 1 to 255 are applied. For example, "12" moves every selected
                // component and line to layer 12.
                int label_layer = -1;
                if (!LabelLayer.Indeterminate)
                {
                    int.TryParse(LabelLayer.Value, out label_layer);
                }
                DesignationFormat det_spec = circ.GetDesignationFormat(prj);
                circ.ResetAllCompPositions();
                // This set records each group parent already transformed, so a group with several
                // selected members is rotated and scaled only once.
                var hatching_cnstr_list = new HashSet<FTComponent>();
                var lay_update_list = new List<FTObject>();
                // The connector maps are rebuilt here from the current components and again after
                // every SwapEndFitting, because swapping a fitting changes which components sit at
                // the connectors.
                Dictionary<int, List<FTConnector>> point2con = new Dictionary<int, List<FTConnector>>();
                Dictionary<FTConnector, PointD> con2point = new Dictionary<FTConnector, PointD>();
                FTCircuit._f2ef2_(circ.Components, ref point2con, ref con2point);
                foreach (FTObject obj in objs)
                {
                    try
                    {
                        // Each selected object is looked up again by ID through circ._f2fe1_ and
                        // skipped if it no longer resolves. All changes are written to the
                        // resolved object org.
                        FTObject org = circ._f2fe1_(obj.ID);
                        if (org == null)
                        {
                            continue;
                        }
                        FTComponent comp = org as FTComponent;
                        if (comp != null)
                        {
                            // The same three exclusions as in the constructor, so objects that
                            // were never sampled are never written.
                            if (comp.is_move_packed || comp.is_named_root_obj || comp._f3997_) continue;
                            try
                            {
                                // display_attrib_list is null unless the display-attributes cell
                                // filled it. Each item is first matched as a catalogue attribute
                                // by _f2d_, and failing that as a user attribute by _f2e_.
                                if (display_attrib_list != null)
                                {
                                    // The circuit defaults are scanned to find the matching
                                    // auto-display entry. That entry supplies the frame style and
                                    // position used when a label is created.
                                    List<FTCircuit.AutoAttributeDisplay> defaults = circ.FindCircuitAutoAttributeDisplay(prj);
                                    foreach (PropertyDialogController.AttributeListItem attrib_item in display_attrib_list)
                                    {
                                        FTCircuit.AutoAttributeDisplay ad_item_found = null;
                                        FTComponent.ComponentAttribute display_attrib = comp.DKI != null ? comp.DKI._f3a08_(attrib_item._f2d_) : null;
                                        if (display_attrib != null)
                                        {
                                            foreach (FTCircuit.AutoAttributeDisplay ad_item in defaults)
                                            {
                                                if (!ad_item.IsUserAttribute && ad_item._f2e_ == attrib_item._f2d_)
                                                {
                                                    ad_item_found = ad_item;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            display_attrib = comp._f34ec_(attrib_item._f2e_);
                                            if (display_attrib != null)
                                            {
                                                foreach (FTCircuit.AutoAttributeDisplay ad_item in defaults)
                                                {
                                                    if (ad_item.IsUserAttribute && ad_item._f2e_ == attrib_item._f2e_)
                                                    {
                                                        ad_item_found = ad_item;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        if (display_attrib != null)
                                        {
                                            ApplyAttributeDisplay(display_attrib, comp, attrib_item.state, ad_item_found);
                                        }
                                    }
                                }
                            }
                            catch { }

                            // The layer applies only within 1 to 255, so -1 from an indeterminate
                            // or unparsable option leaves the layer unchanged.
                            if (label_layer > 0 && label_layer < 256)
                            {
                                comp.GraphProps.layer = label_layer;
                            }
                            // attached_to_connector is set only inside the ID branch. When
                            // OptionDisplayObjectID is indeterminate, a component attached to a
                            // connector therefore also goes through the general property block
                            // below.
                            bool attached_to_connector = false;
                            if (!OptionDisplayObjectID.Indeterminate)
                            {
                                FTComponent owner = comp;
                                if (comp.attached_object != null)
                                {
                                    FTComponent super_comp = comp.attached_object as FTComponent;
                                    if (super_comp != null) owner = super_comp;
                                }
                                FTConnector super_conn = (comp.attached_object != null) ? comp.attached_object as FTConnector : null;
                                if (super_conn != null)
                                {
                                    // A component attached to a connector has its ID handled at
                                    // the connector, and none of the designation, parts-list,
                                    // transform or colour changes below are applied to it.
                                    UpdateConnectorObjectID(super_conn);
                                    attached_to_connector = true;
                                }
                                else if (owner.ClassType != FTObject.ObjectType._e166_ || owner._f3993_)
                                {
                                    // These are the same eligible kinds as for parts lists. The
                                    // owner's ID label is toggled only for kinds that can carry
                                    // one.
                                    if (!owner.is_move_packed && owner.ClassType != FTObject.ObjectType._ec8_ && owner.ClassType != FTObject.ObjectType._e16d_ &&
                                        owner.ClassType != FTObject.ObjectType._e165_ && owner.ClassType != FTObject.ObjectType.Table &&
                                        owner.ClassType != FTObject.ObjectType._e16c_ && !owner._f35c2_)
                                    {
                                        try
                                        {
                                            FTComponent pid_comp = owner._f34ef_;
                                            if (pid_comp != null && circ.FindComponent(pid_comp.ID) != null)
                                            {
                                                // Hiding always applies. Showing an existing label
                                                // is skipped for _f3556_ owners, which matches the
                                                // constructor sampling those owners only when their
                                                // label is already visible.
                                                if (!OptionDisplayObjectID.Value || !owner._f3556_)
                                                {
                                                    circ.FindComponent(pid_comp.ID).GraphProps.visible = OptionDisplayObjectID.Value;
                                                }
                                            }
                                            else if (OptionDisplayObjectID.Value && owner.GraphProps.text_box == null && !owner._f3556_)
                                            {
                                                // When no label exists and the ID should be shown,
                                                // _f3586_ is given either the detailed designation
                                                // format or the two parent-frame settings, depending
                                                // on DetailedDesignation. Its result is passed to
                                                // _f34f1_ to create the label, unless circ._f2db1_
                                                // is set.
                                                bool edt = false;
                                                if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
                                                {
                                                    edt = owner._f3586_(det_spec);
                                                }
                                                else
                                                {
                                                    edt = owner._f3586_(ParentFrame._f1aa9_._f404_, ParentFrame._f1aa9_._f405_);
                                                }
                                                if (!circ._f2db1_)
                                                {
                                                    owner._f34f1_(null, circ, edt, prj);
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }

                            if (!attached_to_connector)
                            {
                                // The skip-fittings setting needs a DKI, the IsSymbol900001 kind
                                // and a positive _f14d8_. _f3a3c_ is created on demand only when
                                // turning the setting on, and turning it off leaves a missing
                                // _f3a3c_ missing.
                                if (comp.DKI != null && comp.IsSymbol900001 && comp._f34d7_._f14d8_ > 0 && !OptionSkipFittingsForLineDesignation.Indeterminate)
                                {
                                    if (OptionSkipFittingsForLineDesignation.Value)
                                    {
                                        if (comp._f3a3c_ == null) comp._f3a3c_ = new FTComponent.SymbolData();
                                        comp._f3a3c_._f3964_ = true;
                                    }
                                    else if (comp._f3a3c_ != null)
                                    {
                                        comp._f3a3c_._f3964_ = false;
                                    }
                                }

                                // Designation fields apply only to visible top-level components
                                // that are not named roots or move-packed, and only when
                                // designation_ctrl was provided.
                                if (comp.attached_object == null && !comp.is_named_root_obj && !comp.is_move_packed && comp.GraphProps.visible && designation_ctrl != null)
                                {
                                    // Components that reference another (_f9de_ positive) keep
                                    // their designating system, prefix and tags. The suppress
                                    // setting further down applies to them as well.
                                    if (comp._f9de_ < 1 && !designation_ctrl.Indeterminate)
                                    {
                                        bool was_defined = comp._f34d7_._f39ce_;
                                        comp._f34d7_.designating_system = designation_ctrl.DesignatingSystem;
                                        // _f39ce_ records whether the system differs from
                                        // IEC81346_2009. On the first switch away from it, the
                                        // current designation is kept in _f39c9_.
                                        comp._f34d7_._f39ce_ = (comp._f34d7_.designating_system != FTComponent.DesignatingSystem.IEC81346_2009);
                                        if (!was_defined && comp._f34d7_._f39ce_)
                                        {
                                            comp._f34d7_._f39c9_ = comp.designation;
                                        }
                                    }

                                    if (comp._f9de_ < 1 && designation_ctrl.checkBoxDefaultPrefixPostfix.CheckState != CheckState.Indeterminate)
                                    {
                                        // A checked default box writes "\0" into both fields,
                                        // which the constructor reads back as the default state.
                                        // Otherwise the prefix and postfix text boxes are copied.
                                        if (designation_ctrl.checkBoxDefaultPrefixPostfix.Checked)
                                        {
                                            comp._f34d7_.PrefixText = comp._f34d7_._f39ca_ = "\0";
                                        }
                                        else
                                        {
                                            comp._f34d7_.PrefixText = designation_ctrl.textBoxPrefix.Text;
                                            comp._f34d7_._f39ca_ = designation_ctrl.textBoxPostfix.Text;
                                        }
                                    }

                                    if (designation_ctrl.checkBoxSuppressIht.CheckState != CheckState.Indeterminate)
                                    {
                                        comp._f34d7_._f3257_ = designation_ctrl.checkBoxSuppressIht.Checked;
                                    }

                                    // The X, Y and Z tags follow the constructor's gate: no
                                    // reference, and _f14d8_ below 1. Turning auto on clears the
                                    // manual text to null, and turning it off copies the matching
                                    // text box.
                                    if (comp._f9de_ < 1 && comp._f34d7_._f14d8_ < 1)
                                    {
                                        if (designation_ctrl.checkBoxIIns.CheckState != CheckState.Indeterminate)
                                        {
                                            comp._f34d7_._f39cb_ = designation_ctrl.checkBoxIIns.Checked;
                                            if (comp._f34d7_._f39cb_)
                                            {
                                                comp._f34d7_._f1292_ = null;
                                            }
                                            else comp._f34d7_._f1292_ = designation_ctrl._fa04_.Text;
                                        }

                                        if (designation_ctrl.checkBoxIPlc.CheckState != CheckState.Indeterminate)
                                        {
                                            comp._f34d7_._f39cc_ = designation_ctrl.checkBoxIPlc.Checked;
                                            if (comp._f34d7_._f39cc_)
                                            {
                                                comp._f34d7_._f1293_ = null;
                                            }
                                            else comp._f34d7_._f1293_ = designation_ctrl._fa03_.Text;
                                        }

                                        if (designation_ctrl.checkBoxIPid.CheckState != CheckState.Indeterminate)
                                        {
                                            comp._f34d7_._f39cd_ = designation_ctrl.checkBoxIPid.Checked;
                                            if (comp._f34d7_._f39cd_)
                                            {
                                                comp._f34d7_._f1294_ = null;
                                            }
                                            else comp._f34d7_._f1294_ = designation_ctrl._fa02_.Text;
                                        }
                                    }
                                }

                                if (!OptionDoDisplayInPartsLists.Indeterminate)
                                {
                                    if (comp.ClassType != FTObject.ObjectType._e166_ || comp._f3993_)
                                    {
                                        if (!comp.is_move_packed && comp.ClassType != FTObject.ObjectType._ec8_ && comp.ClassType != FTObject.ObjectType._e16d_ &&
                                            comp.ClassType != FTObject.ObjectType._e165_ && comp.ClassType != FTObject.ObjectType.Table &&
                                            comp.ClassType != FTObject.ObjectType._e16c_ && !comp._f35c2_)
                                        {
                                            // The parts-list flag is written for non-_f3556_
                                            // components, or for _f3556_ ones that already have it
                                            // set, the same pair of cases the constructor sampled.
                                            if (!comp._f3556_ || comp._f127b_)
                                            {
                                                comp._f127b_ = OptionDoDisplayInPartsLists.Value;

                                                // For a reference copy, the flag is moved to the
                                                // referenced component and cleared locally. For
                                                // example, with a source in another circuit, ticking
                                                // the option sets the source's _f127b_ and leaves
                                                // the copy at false, so only one of the two carries
                                                // the flag.
                                                try
                                                {
                                                    FTCircuit parent_circ;
                                                    FTComponent comp2_pls = ResolveReferencedComponent(comp, out parent_circ);
                                                    if (comp2_pls != comp)
                                                    {
                                                        if (comp2_pls._f127b_ != comp._f127b_)
                                                        {
                                                            // A foreign parent circuit is marked changed only
                                                            // once, and is recorded in changed_parents so that
                                                            // later objects and AssignTerminalToStrip reuse the
                                                            // same list.
                                                            if (parent_circ != circ && !changed_parents.Contains(parent_circ))
                                                            {
                                                                parent_circ._f2f44_(false);
                                                                parent_circ.SetChangedFlag();
                                                                changed_parents.Add(parent_circ);
                                                                parent_circ._f2fb2_(false);
                                                            }
                                                            comp2_pls._f127b_ = comp._f127b_;
                                                            // The changed referenced component gets a new
                                                            // change_count from SharedResources.NewConnectId and
                                                            // is queued for the parts-list layout update after
                                                            // the loop.
                                                            comp2_pls.change_count = SharedResources.NewConnectId;
                                                            lay_update_list.Add(comp2_pls);
                                                        }
                                                        comp._f127b_ = false;
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                }

                                if (comp.GraphProps.zLocation == FTComponent.ComponentGraphics.ZLocation.Undefined || comp.GraphProps.zLocation == FTComponent.ComponentGraphics.ZLocation.Foreground)
                                {
                                    // Only components that were Undefined or Foreground take the
                                    // new value, the same filter the constructor used when it
                                    // filled the layering radio.
                                    comp.GraphProps.zLocation = String2ZLocation[ZLocation.Value];
                                }

                                // In individual mode, each unattached component with _f397a_ below
                                // 1 receives the absolute scale and rotation.
                                // UpdateComponentTransform is then called with the option values,
                                // pivoting on the component's own centre.
                                if (OptionTransformObjectsIndividually.Value)
                                {
                                    if (comp.attached_object == null && comp._f397a_ < 1)
                                    {
                                        if (!ScaleX.Indeterminate)
                                        {
                                            comp.GraphProps._f247_ = ScaleX.Value;
                                        }
                                        if (!ScaleY.Indeterminate)
                                        {
                                            comp.GraphProps._f248_ = ScaleY.Value;
                                        }
                                        if (!Rotation.Indeterminate)
                                        {
                                            comp.GraphProps.rotation = Rotation.Value;
                                        }
                                    }
                                    // The pivot is the centre of the bounding box. For example,
                                    // origin (10, 20) and extent 40 × 10 give a pin of (30, 25).
                                    double pin_x = comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2.0d;
                                    double pin_y = comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2.0d;
                                    comp.UpdateComponentTransform(ScaleX.Value, ScaleY.Value, Rotation.Value, pin_x, pin_y, circ.Components);
                                }
                                else
                                {
                                    // In relative mode, the change is derived from stored pre-move
                                    // values. For example, ScaleX 2 with _f3611_ 1 gives f_x 2,
                                    // and Rotation 90 with rotation_before_move 30 gives r = 60.
                                    // An indeterminate option yields the neutral factor 1 or angle
                                    // 0.
                                    double f_x = (!ScaleX.Indeterminate) ? ScaleX.Value / comp.GraphProps._f3611_ : 1.0d;
                                    double f_y = (!ScaleY.Indeterminate) ? ScaleY.Value / comp.GraphProps._f3612_ : 1.0d;
                                    double r = (!Rotation.Indeterminate) ? Rotation.Value - comp.GraphProps.rotation_before_move : 0.0d;
                                    bool add_update_list = false;
                                    // FTCompare._f3bf1_ is applied to the angle and both factors
                                    // against their neutral values. Only a real change transforms
                                    // the component and queues it for line stretching.
                                    if (!FTCompare._f3bf1_(r, 0F) || !FTCompare._f3bf1_(f_x, 1F) || !FTCompare._f3bf1_(f_y, 1F))
                                    {
                                        add_update_list = true;
                                        FTComponent parent_comp = comp._f399d_();
                                        // Each parent from _f399d_ is handled once. It is rotated
                                        // and scaled when it is unattached with _f397a_ below 1. A
                                        // group parent moves its members through
                                        // UpdatePositionSel, and a lone component transforms
                                        // itself about its centre.
                                        if (!hatching_cnstr_list.Contains(parent_comp))
                                        {
                                            hatching_cnstr_list.Add(parent_comp);
                                            if (parent_comp.attached_object == null && parent_comp._f397a_ < 1)
                                            {
                                                parent_comp.GraphProps.rotation += r;
                                                parent_comp.GraphProps._f247_ *= f_x;
                                                parent_comp.GraphProps._f248_ *= f_y;
                                            }
                                            if (parent_comp.group_members != null && parent_comp.group_members.Count > 0)
                                            {
                                                parent_comp.UpdatePositionSel(f_x, f_y, r, circ.Components);
                                            }
                                            else if (parent_comp == comp)
                                            {
                                                double pin_x = parent_comp.GraphProps.origin.X + parent_comp.GraphProps.extent.Width / 2.0d;
                                                double pin_y = parent_comp.GraphProps.origin.Y + parent_comp.GraphProps.extent.Height / 2.0d;
                                                parent_comp.UpdateComponentTransform(f_x, f_y, r, pin_x, pin_y, circ.Components);
                                            }
                                        }
                                        if (comp.GroupParent != null)
                                        {
                                            // A group member is additionally transformed about its
                                            // parent's centre, so members keep their places
                                            // relative to the group.
                                            double pin_x = parent_comp.GraphProps.origin.X + parent_comp.GraphProps.extent.Width / 2.0d;
                                            double pin_y = parent_comp.GraphProps.origin.Y + parent_comp.GraphProps.extent.Height / 2.0d;
                                            comp.UpdateComponentTransform(f_x, f_y, r, pin_x, pin_y, circ.Components);
                                        }
                                    }
                                    if (add_update_list) to_refresh.Add(comp);
                                }

                                if (comp.ClassType == FTObject.ObjectType._e167_ || comp.ClassType == FTObject.ObjectType._e169_ ||
                                    comp.ClassType == FTObject.ObjectType._e168_)
                                {
                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] gfx = comp.GraphProps.Layers[0]._f37e1_;
                                    // Shape colours are written to the first primitive only when
                                    // layer 0 has exactly one non-hatching primitive, the same
                                    // condition under which the constructor read them.
                                    if (gfx != null && comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
                                    {
                                        if (!DoOverrideColor.Indeterminate)
                                        {
                                            // A ticked override with a uniform colour writes that
                                            // colour. An unticked override, or a ticked one with
                                            // mixed colours, writes black.
                                            if (DoOverrideColor.Value && !ObjectColor.Indeterminate)
                                            {
                                                gfx[0]._f334b_ = ObjectColor.Value;
                                            }
                                            else
                                            {
                                                gfx[0]._f334b_ = Color.Black;
                                            }
                                        }
                                        // The background colour is written first. A definite
                                        // unticked fill-area setting then replaces it with
                                        // Transparent, so this order lets "no fill" win over a
                                        // chosen colour.
                                        if (!BackgroundColor.Indeterminate)
                                        {
                                            gfx[0]._f2e82_ = BackgroundColor.Value;
                                        }
                                        if (!FillAreaWithColor.Indeterminate && !FillAreaWithColor.Value)
                                        {
                                            gfx[0]._f2e82_ = Color.Transparent;
                                        }
                                    }
                                }
                                else if (comp.ClassType == FTObject.ObjectType._ec8_)
                                {
                                    // Parts-list objects keep their object colour in
                                    // PartsListSettings, and off or mixed writes black there.
                                    if (!DoOverrideColor.Indeterminate && comp.GraphProps.text_box != null && comp.GraphProps.text_box.PartsListSettings != null)
                                    {
                                        if (DoOverrideColor.Value && !ObjectColor.Indeterminate)
                                        {
                                            comp.GraphProps.text_box.PartsListSettings._f263a_ = ObjectColor.Value;
                                        }
                                        else
                                        {
                                            comp.GraphProps.text_box.PartsListSettings._f263a_ = Color.Black;
                                        }
                                    }
                                }
                                else if (!DoOverrideColor.Indeterminate)
                                {
                                    if (DoOverrideColor.Value && !ObjectColor.Indeterminate)
                                    {
                                        // A plain component gets the chosen colour when
                                        // overriding. Otherwise it gets Transparent, which the
                                        // constructor shows as black and not overridden.
                                        comp.GraphProps.color = ObjectColor.Value;
                                    }
                                    else
                                    {
                                        comp.GraphProps.color = Color.Transparent;
                                    }
                                }

                                // Line style, line width, line caps, arc angles, fill mode and hatching
                                if (comp.ClassType == FTObject.ObjectType._e16a_ || comp.ClassType == FTObject.ObjectType._e167_ ||
                                    comp.ClassType == FTObject.ObjectType._e169_ || comp.ClassType == FTObject.ObjectType._e168_ || comp.ClassType == FTObject.ObjectType._e16c_)
                                {
                                    // Style and width are written to every primitive of layer 0
                                    // except those marked _f36d1_, while caps and angles below
                                    // touch only the first primitive.
                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] gfx = comp.GraphProps.Layers[0]._f37e1_;
                                    if (gfx != null && gfx.Length > 0)
                                    {
                                        for (int i = 0; i < gfx.Length; i++)
                                        {
                                            if (!gfx[i]._f36d1_ && !LabelLineStyle.Indeterminate)
                                            {
                                                gfx[i].style = LabelLineStyle.Value;
                                            }
                                            if (!gfx[i]._f36d1_ && !LabelLineWidth.Indeterminate)
                                            {
                                                gfx[i].thickness = LabelLineWidth.Value;
                                            }
                                        }
                                        if (gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line || gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc ||
                                            gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_ || gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_)
                                        {
                                            if (!LabelLineStartCap.Indeterminate)
                                            {
                                                gfx[0]._f3527_ = LabelLineStartCap.Value;
                                            }
                                            if (!LabelLineEndCap.Indeterminate)
                                            {
                                                gfx[0]._f3528_ = LabelLineEndCap.Value;
                                            }
                                        }
                                        // Angles are taken from the options when those are
                                        // definite and fall back to the primitive's own values. A
                                        // circle or ellipse with a real angle range is replaced by
                                        // a new primitive built through _f36e3_ or _f36e4_.
                                        if (gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc || gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_ ||
                                            gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle || gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse)
                                        {
                                            double arcStart = gfx[0]._f2f9c_;
                                            double arcEnd = gfx[0].end;
                                            if (!ArcStartingAngle.Indeterminate) arcStart = ArcStartingAngle.Value;
                                            if (!ArcEndingAngle.Indeterminate) arcEnd = ArcEndingAngle.Value;
                                            // A range counts as real when at least one angle is
                                            // non-zero and the two differ. For example, 0 to 0, or
                                            // 90 to 90, takes the else branch, where an arc or
                                            // _e19e_ is rebuilt through _f36e1_ or _f36e2_ into
                                            // its closed form.
                                            if ((arcStart != 0.0d || arcEnd != 0.0d) && arcStart != arcEnd)
                                            {
                                                if (gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle)
                                                {
                                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive gfx0_ = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                                                    gfx0_._f36e3_(new PointD(gfx[0].x1, gfx[0].y1), gfx[0].r1, arcStart, arcEnd,
                                                                  gfx[0].thickness, gfx[0].color, gfx[0]._f2e82_, gfx[0].style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                                                    // Each replacement removes the old first primitive
                                                    // and inserts the new one at index 0 through
                                                    // _f37e5_, so later code keeps addressing index 0.
                                                    comp.GraphProps.Layers[0].RemovePrimitive(gfx[0]);
                                                    comp.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { gfx0_ }, 0);
                                                }
                                                if (gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse)
                                                {
                                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive gfx0_ = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                                                    gfx0_._f36e4_(new PointD(gfx[0].x1, gfx[0].y1), gfx[0].r1, gfx[0].r2, arcStart, arcEnd, gfx[0]._f36d5_,
                                                                  gfx[0].thickness, gfx[0].color, gfx[0]._f2e82_, gfx[0].style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                                                    comp.GraphProps.Layers[0].RemovePrimitive(gfx[0]);
                                                    comp.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { gfx0_ }, 0);
                                                }
                                                gfx[0]._f2f9c_ = arcStart;
                                                gfx[0].end = arcEnd;
                                            }
                                            else
                                            {
                                                if (gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc)
                                                {
                                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive gfx0_ = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                                                    gfx0_._f36e1_(new PointD(gfx[0].x1, gfx[0].y1), gfx[0].r1, gfx[0].thickness, gfx[0].color, gfx[0]._f2e82_, gfx[0].style, true);
                                                    comp.GraphProps.Layers[0].RemovePrimitive(gfx[0]);
                                                    comp.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { gfx0_ }, 0);
                                                }
                                                if (gfx[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_)
                                                {
                                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive gfx0_ = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                                                    gfx0_._f36e2_(new PointD(gfx[0].x1, gfx[0].y1), gfx[0].r1, gfx[0].r2, gfx[0]._f36d5_, gfx[0].thickness, gfx[0].color, gfx[0]._f2e82_, gfx[0].style, true);
                                                    comp.GraphProps.Layers[0].RemovePrimitive(gfx[0]);
                                                    comp.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { gfx0_ }, 0);
                                                }
                                            }
                                            // gfx is re-read because the primitive array may have
                                            // been replaced above. The fill, hatching and
                                            // recentring steps must see the current primitives.
                                            gfx = comp.GraphProps.Layers[0]._f37e1_;
                                        }
                                        if (comp.ClassType == FTObject.ObjectType._e169_ && !TitleFillMode.Indeterminate && comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
                                        {
                                            // Fill mode applies only to _e169_ with a single
                                            // non-hatching primitive and a uniform option value.
                                            gfx[0]._f36d6_ = TitleFillMode.Value == FillModeValue.True;
                                        }
                                        if (comp.ClassType == FTObject.ObjectType._e167_ || comp.ClassType == FTObject.ObjectType._e169_ ||
                                            comp.ClassType == FTObject.ObjectType._e168_)
                                        {
                                            try
                                            {
                                                if (!TitleHatching.Indeterminate)
                                                {
                                                    // h_val is null when hatching is being turned off.
                                                    // The pattern branch then runs even if the hatching
                                                    // control is indeterminate, so hatching can always
                                                    // be removed.
                                                    GalriVia.HatchingParameters h_val = TitleHatching.Value ? HatchingCtrl.Value : null;
                                                    if (!HatchingCtrl.Indeterminate || h_val == null)
                                                    {
                                                        // Both scale flags start from the current hatching,
                                                        // or false when there is none. A definite
                                                        // scale-and-rotate option overrides both with its
                                                        // negation, the inverse of how the constructor read
                                                        // them.
                                                        bool s0_val = (comp.GraphProps.Layers != null && comp.GraphProps.Layers.Length > 0 &&
                                                                       comp.GraphProps.Layers[0].Hatching != null) ? comp.GraphProps.Layers[0].Hatching._f1247_ : false;
                                                        if (!OptionScaleAndRotateHatching.Indeterminate)
                                                        {
                                                            s0_val = !OptionScaleAndRotateHatching.Value;
                                                        }
                                                        bool s1_val = (comp.GraphProps.Layers != null && comp.GraphProps.Layers.Length > 0 &&
                                                                       comp.GraphProps.Layers[0].Hatching != null) ? comp.GraphProps.Layers[0].Hatching._f1248_ : false;
                                                        if (!OptionScaleAndRotateHatching.Indeterminate)
                                                        {
                                                            s1_val = !OptionScaleAndRotateHatching.Value;
                                                        }

                                                        if (gfx != null && comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
                                                        {
                                                            // The new pattern is applied with the component's
                                                            // current scale, rotation and the circuit's basic
                                                            // unit. The inverted fill flag and inverted scale
                                                            // flags are passed along.
                                                            comp.GraphProps.Layers[0]._f37c6_(h_val,
                                                                                              comp.GraphProps._f247_, comp.GraphProps._f248_, comp.GraphProps.rotation,
                                                                                              circ.basic_unit, !gfx[0]._f36d6_, !s0_val, !s1_val);
                                                        }
                                                    }
                                                    else if (gfx != null && comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
                                                    {
                                                        // With hatching on but patterns mixed, each shape
                                                        // keeps its own pattern. Only the scale flags are
                                                        // updated, and the existing hatching is then rebuilt
                                                        // through the shorter _f37c6_ overload.
                                                        if (!OptionScaleAndRotateHatching.Indeterminate && comp.GraphProps.Layers != null && comp.GraphProps.Layers.Length > 0 &&
                                                            comp.GraphProps.Layers[0].Hatching != null)
                                                        {
                                                            comp.GraphProps.Layers[0].Hatching._f1247_ = comp.GraphProps.Layers[0].Hatching._f1248_ = !OptionScaleAndRotateHatching.Value;
                                                        }
                                                        comp.GraphProps.Layers[0]._f37c6_(comp.GraphProps._f247_, comp.GraphProps._f248_, comp.GraphProps.rotation,
                                                                                          circ.basic_unit, !gfx[0]._f36d6_);
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                        // For _e169_, the first primitive is recentred. Rotation
                                        // and scale are cleared, the extent is set from the radii,
                                        // the primitive is placed at 0,0, and the real extent is
                                        // measured. The primitive is then shifted so the real
                                        // centre matches the bounding-box centre, and the saved
                                        // transform is restored.
                                        if (comp.ClassType == FTObject.ObjectType._e169_)
                                        {
                                            double saved_rotation = comp.GraphProps.rotation;
                                            double saved_scale_x = comp.GraphProps._f247_;
                                            double saved_scale_y = comp.GraphProps._f248_;
                                            comp.GraphProps.rotation = 0.0d;
                                            comp.GraphProps._f248_ = 1.0d;
                                            comp.GraphProps._f247_ = 1.0d;
                                            comp.GraphProps.extent = new GalriVia.SizeD(2.0d * gfx[0].r1, 2.0d * gfx[0].r2);
                                            gfx[0].x1 = 0.0d;
                                            gfx[0].y1 = 0.0d;
                                            comp.GraphProps.Layers[0].InvalidateCache();
                                            RectangleD real_extent = comp.GraphProps.GetRealExtent();
                                            // With origin.X 10 and r1 20, the extent width is 40
                                            // and the box centre is 30. A real extent with Left
                                            // -20 and Width 40 has centre 0, so offset_x is 30.
                                            double offset_x = comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2.0d - real_extent.Left - real_extent.Width / 2.0d;
                                            double offset_y = comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2.0d - real_extent.Top - real_extent.Height / 2.0d;
                                            gfx[0].x1 = offset_x;
                                            gfx[0].y1 = offset_y;
                                            comp.GraphProps.rotation = saved_rotation;
                                            comp.GraphProps._f247_ = saved_scale_x;
                                            comp.GraphProps._f248_ = saved_scale_y;
                                            comp.GraphProps.extent = new GalriVia.SizeD(real_extent.Width, real_extent.Height);
                                            // A recentred member of a group makes the parent from
                                            // _f399d_ rebuild its layer list so the group reflects
                                            // the new geometry.
                                            if (comp.GroupParent != null)
                                            {
                                                comp._f399d_().RefreshLayerList();
                                            }
                                        }
                                    }
                                }
                            }

                            if (comp.ClassType == FTObject.ObjectType.Text)
                            {
                                // Texts inside a _f3997_ group parent are skipped entirely,
                                // including the _f2e58_ call at the end of the component branch.
                                if (comp.GroupParent != null && comp.GroupParent._f3997_) continue;

                                if (!TextColor.Indeterminate)
                                {
                                    comp.GraphProps.text_box.color = TextColor.Value;
                                }
                                // The background colour is written only when the colour is
                                // uniform, and it becomes Transparent when the background checkbox
                                // is off. A definite unticked checkbox also clears it when the
                                // colours are mixed.
                                if (!TextBackgroundColor.Indeterminate)
                                {
                                    comp.GraphProps.text_box._f2e82_ = OptionTextBackground.Value ? TextBackgroundColor.Value : Color.Transparent;
                                }
                                if (!OptionTextBackground.Indeterminate && !OptionTextBackground.Value)
                                {
                                    comp.GraphProps.text_box._f2e82_ = Color.Transparent;
                                }
                                // Font name, style and size are copied together from the chosen
                                // font. Mixed fonts, with no choice made, leave all three
                                // untouched.
                                if (font != null)
                                {
                                    comp.GraphProps.text_box.font_name = font.Name;
                                    comp.GraphProps.text_box._f242_ = font.Style;
                                    comp.GraphProps.text_box.height = font.Size;
                                }
                                if (!HorizontalAlignment.Indeterminate && String2AdjH.ContainsKey(HorizontalAlignment.Value))
                                {
                                    comp.GraphProps.text_box._f2ff8_ = String2AdjH[HorizontalAlignment.Value];
                                }
                                if (!VerticalAlignment.Indeterminate && String2AdjV.ContainsKey(VerticalAlignment.Value))
                                {
                                    comp.GraphProps.text_box._f2ff7_ = String2AdjV[VerticalAlignment.Value];
                                }
                                // Rotation is not applied to a text whose parent component, line
                                // or connector owner is also in the selection. That owner's own
                                // transform already positions the text, and rotating it again
                                // would apply the angle twice.
                                try
                                {
                                    if (!Rotation.Indeterminate)
                                    {
                                        bool apply_rot = true;
                                        if (comp.attached_object != null)
                                        {
                                            FTComponent super_comp = comp.attached_object as FTComponent;
                                            if (super_comp != null && objs.Contains(super_comp))
                                            {
                                                apply_rot = false;
                                            }
                                            else
                                            {
                                                FTLine super_line = comp.attached_object as FTLine;
                                                if (super_line != null && objs.Contains(super_line))
                                                {
                                                    apply_rot = false;
                                                }
                                                else
                                                {
                                                    FTConnector super_conn = comp.attached_object as FTConnector;
                                                    if (super_conn != null && super_conn.component != null && objs.Contains(super_conn.component))
                                                    {
                                                        apply_rot = false;
                                                    }
                                                }
                                            }
                                        }
                                        if (apply_rot)
                                        {
                                            comp.GraphProps.rotation = Rotation.Value;
                                        }
                                    }
                                }
                                catch { }
                                comp.GraphProps._f3641_();
                                // Turning framing on with a uniform style sets that style. With
                                // mixed styles, a text without a frame gets Rect and a framed text
                                // keeps its style. A mixed framing state changes the style only of
                                // texts that are already framed.
                                if (!OptionFrameText.Indeterminate)
                                {
                                    if (!OptionFrameText.Value)
                                    {
                                        comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                                    }
                                    else if (!TextFrameStyle.Indeterminate)
                                    {
                                        comp.GraphProps.text_box._f2dd3_ = (FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle)int.Parse(TextFrameStyle.Value);
                                    }
                                    else if (comp.GraphProps.text_box._f2dd3_ == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None)
                                    {
                                        comp.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
                                    }
                                }
                                else if (!TextFrameStyle.Indeterminate && comp.GraphProps.text_box._f2dd3_ != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None)
                                {
                                    comp.GraphProps.text_box._f2dd3_ = (FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle)int.Parse(TextFrameStyle.Value);
                                }
                                if (!OptionFixedTextWidth.Indeterminate)
                                {
                                    // The stored flag is the inverse of the checkbox, mirroring
                                    // the inversion used when sampling.
                                    comp.GraphProps.text_box._f3677_ = !OptionFixedTextWidth.Value;
                                }
                                // A ticked inherit option clears the language to null. Otherwise a
                                // uniform language choice is written, and mixed choices leave each
                                // text as it is.
                                if (!OptionInheritFromCircuit.Indeterminate && OptionInheritFromCircuit.Value)
                                {
                                    comp.GraphProps.text_box._f22fc_ = null;
                                }
                                else if (!LabelLanguage.Indeterminate)
                                {
                                    comp.GraphProps.text_box._f22fc_ = LabelLanguage.Value;
                                }
                            }
                            if (comp.ClassType == FTObject.ObjectType._ec8_ && comp.GraphProps.text_box != null && comp.GraphProps.text_box.PartsListSettings != null)
                            {
                                if (!TextColor.Indeterminate)
                                {
                                    comp.GraphProps.text_box.PartsListSettings._f243_ = TextColor.Value;
                                }
                                if (font != null)
                                {
                                    comp.GraphProps.text_box.PartsListSettings.font_name = font.Name;
                                    comp.GraphProps.text_box.PartsListSettings._f242_ = font.Style;
                                    comp.GraphProps.text_box.PartsListSettings._f241_ = font.Size;
                                }
                                if (!OptionFixedTextWidth.Indeterminate)
                                {
                                    // PartsListSettings stores the fixed-width flag directly,
                                    // without the inversion used for text boxes.
                                    comp.GraphProps.text_box.PartsListSettings._f2eab_ = OptionFixedTextWidth.Value;
                                }
                            }
                            if (comp.ClassType == FTObject.ObjectType.Table && comp.GraphProps.text_box != null)
                            {
                                // The chosen font, text colour and border colour are packed into
                                // one TableStyleChangeParams. Fields left unset are presumably
                                // left unchanged by ApplyUniformStyle.
                                ValdeVan.FluidTools.Table.Base.TableStyleChangeParams used_styles = new ValdeVan.FluidTools.Table.Base.TableStyleChangeParams();
                                if (font != null)
                                {
                                    used_styles.FontFamily = font.Name;
                                    used_styles.FontStyle = font.Style;
                                    // Tables take the point size from SizeInPoints, whereas texts
                                    // and parts lists copy font.Size.
                                    used_styles._f62db_ = font.SizeInPoints;
                                }
                                if (!TextColor.Indeterminate)
                                {
                                    used_styles.FontColor = TextColor.Value;
                                }
                                if (!DoOverrideColor.Indeterminate)
                                {
                                    if (DoOverrideColor.Value && !ObjectColor.Indeterminate)
                                    {
                                        used_styles.BorderColor = ObjectColor.Value;
                                    }
                                    else
                                    {
                                        used_styles.BorderColor = Color.Black;
                                    }
                                }
                                // A linked table is flagged for update only when ApplyUniformStyle
                                // reports a change.
                                if (comp.GraphProps.text_box.TableLink != null && comp.GraphProps.text_box.TableLink.table.ApplyUniformStyle(used_styles))
                                {
                                    comp.GraphProps.text_box.TableLink.update = true;
                                }
                                if (comp.GraphProps.text_box.FlexList != null)
                                {
                                    comp.GraphProps.text_box.FlexList.definition.ApplyUniformStyle(used_styles);
                                }
                            }
                            if (comp.ClassType == FTObject.ObjectType._e165_ && comp._e165_ != null)
                            {
                                string label_str = comp._e165_._f1080_;
                                if (!LabelDirection.Indeterminate)
                                {
                                    // "Reverse" flips each terminal's own direction, so terminals
                                    // with mixed directions stay mixed but are all turned around.
                                    // "BR" and "TL" set the direction absolutely.
                                    if (LabelDirection.Value == "Reverse") comp._e165_._f28fd_ = !comp._e165_._f28fd_;
                                    else if (LabelDirection.Value == "BR") comp._e165_._f28fd_ = true;
                                    else if (LabelDirection.Value == "TL") comp._e165_._f28fd_ = false;
                                }
                                if (!OptionShowDirectionArrow.Indeterminate)
                                {
                                    comp._e165_._f1285_ = OptionShowDirectionArrow.Value;
                                }
                                // A blank or mixed strip choice keeps the terminal's current strip
                                // name, so AssignTerminalToStrip is not asked to move it.
                                if (!TitleTerminalStrip.Indeterminate && !String.IsNullOrEmpty(TitleTerminalStrip.Value))
                                {
                                    label_str = TitleTerminalStrip.Value;
                                }
                                if (!TerminalLevel.Indeterminate)
                                {
                                    // The level is parsed from the combo string. A value that does
                                    // not parse is ignored by the empty catch.
                                    try
                                    {
                                        comp._e165_.level = int.Parse(TerminalLevel.Value);
                                    }
                                    catch { }
                                }

                                // term_level carries the level display state only in the
                                // label-based mode. Otherwise it is -1, and the state goes to
                                // _f39ec_ instead.
                                int term_level = ParentFrame._f1aa9_._f259f_ ? CheckState2Int(DisplayTermLevel) : -1;
                                if (!DisplayTermLevel.Indeterminate)
                                {
                                    comp._e165_._f39ec_ = DisplayTermLevel.Value;
                                }
                                // Strip assignment is called when any of the three display
                                // settings is definite. Each is passed as -1, 0 or 1 through
                                // CheckState2Int, and changed_parents is shared so foreign
                                // circuits are marked changed only once.
                                if (!DisplayTermDesignation.Indeterminate || !DisplayTermStripDesignation.Indeterminate || term_level != -1)
                                {
                                    circ.AssignTerminalToStrip(label_str, comp, prj, false, "",
                                                 CheckState2Int(DisplayTermDesignation), CheckState2Int(DisplayTermStripDesignation), term_level, changed_parents);
                                }
                            }
                            if (comp.ClassType == FTObject.ObjectType._e164_)
                            {
                                // A tri-connector style is applied only when tricon_ctrl exists
                                // and holds a style other than Undefined. Layer 0 is then rebuilt
                                // through _f37e3_.
                                if (tricon_ctrl != null && tricon_ctrl.style != FTComponent.ComponentGraphics.TriConStyle.Undefined)
                                {
                                    comp.GraphProps._f22f3_ = tricon_ctrl.style;
                                    comp.GraphProps.Layers[0]._f37e3_();
                                }
                                // Catalogue data for tri-connectors is written only when a
                                // TriconnectorDki was chosen. _f3517_ runs first on the component,
                                // before WriteCatalogAttributes.
                                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && TriconnectorDki != null)
                                {
                                    comp._f3517_();
                                    comp.WriteCatalogAttributes(TriconnectorDki, method, ParentFrame._f1aa9_._f22fe_);
                                }
                            }
                            if (comp.ClassType == FTObject.ObjectType._e16c_)
                            {
                                double outFactor = 1.0d;
                                string dimScale = comp.GetAttributeValue("~DimensionScale");
                                // Missing attributes fall back to a factor of 1 and 1 decimal.
                                // Commas become dots and the text is parsed with the en-US nfi, so
                                // "2,5" reads as 2.5.
                                if (dimScale != null) double.TryParse(dimScale.Replace(',', '.'), NumberStyles.Float, nfi, out outFactor);
                                double scale = LabelDimensionFactor.Indeterminate ? outFactor : LabelDimensionFactor.Value;
                                double outDecimals = 1.0d;
                                string dimDecimals = comp.GetAttributeValue("~DimensionDecimals");
                                if (dimDecimals != null) double.TryParse(dimDecimals.Replace(',', '.'), NumberStyles.Float, nfi, out outDecimals);
                                double decimals = LabelNumberOfDecimals.Indeterminate ? outDecimals : LabelNumberOfDecimals.Value;
                                bool defaultShowUnit = comp.GetAttributeValue("~ShowUnit") != null;
                                bool defaultApply = OptionShowDimensionUnit.Indeterminate ? defaultShowUnit : OptionShowDimensionUnit.Value;
                                string value_str = comp.GetAttributeValue("~DimensionValue");
                                string unit_str = comp.GetAttributeValue("~DimensionUnit");
                                // With auto mode on, the value is recomputed through _f3a0f_ from
                                // the current unit, which replaces any stored manual value before
                                // the unit conversion below.
                                if (OptionAutoDimensioning.Value)
                                {
                                    double auto_value = comp._f3a0f_(true, unit_str);
                                    value_str = auto_value.ToString();
                                }
                                double outValue = 0.0;
                                // A value that does not parse, or is missing while auto is off,
                                // skips the unit change. Decimals, scale and ShowUnit are still
                                // written afterwards.
                                if (value_str != null && double.TryParse(value_str.Replace(',', '.'), NumberStyles.Float, nfi, out outValue))
                                {
                                    string newUnit;
                                    // The unit kind follows the stored unit, length or angular. A
                                    // uniform choice of the same kind replaces it, and the value
                                    // is recomputed in the new unit and stored with a dot decimal
                                    // separator before ResizeDimension.
                                    if (FTConvert.UnitLengthCheck(unit_str))
                                    {
                                        newUnit = OptionDimensionLengthUnit.Indeterminate ? unit_str : OptionDimensionLengthUnit.Value;
                                    }
                                    else
                                    {
                                        newUnit = OptionDimensionAngularUnit.Indeterminate ? unit_str : OptionDimensionAngularUnit.Value;
                                    }
                                    double newValue = comp._f3a0f_(true, newUnit);
                                    comp.SetAttribute("~DimensionUnit", newUnit, "");
                                    comp.SetAttribute("~DimensionValue", newValue.ToString().Replace(",", "."), "");
                                    comp.ResizeDimension();
                                }
                                comp.SetAttribute("~DimensionDecimals", decimals.ToString().Replace(",", "."), "");
                                comp.SetAttribute("~DimensionScale", scale.ToString().Replace(",", "."), "");
                                // ShowUnit is stored as presence. An absent attribute means
                                // hidden, so turning it off removes the attribute and turning it
                                // on writes "true".
                                if (!defaultApply)
                                {
                                    comp._f3516_("~ShowUnit");
                                }
                                else
                                {
                                    comp.SetAttribute("~ShowUnit", "true", "");
                                }
                            }
                            // _f2e58_ is called once per component after all of its edits.
                            comp._f2e58_();
                        }
                        else
                        {
                            FTLine line = org as FTLine;
                            if (line != null)
                            {
                                if (label_layer > 0 && label_layer < 256)
                                {
                                    line.GraphProps.layer = label_layer;
                                }
                                // Turning on enumeration by connected components also clears
                                // _f39ce_. The designation block further down is skipped for such
                                // lines.
                                if (!OptionEnumerateLinesByConnectedComponents.Indeterminate)
                                {
                                    line._f2fcb_ = OptionEnumerateLinesByConnectedComponents.Value;
                                    if (line._f2fcb_ && line._f34d7_ != null)
                                    {
                                        line._f34d7_._f39ce_ = false;
                                    }
                                }
                                // Fluid lines toggle _f351f_ while other lines reverse their Wire.
                                // Each OK with the option ticked flips the direction again.
                                if (OptionReverseCableDirection.Value)
                                {
                                    if (line.IsFluid)
                                    {
                                        line.GraphProps._f351f_ = !line.GraphProps._f351f_;
                                    }
                                    else
                                    {
                                        line.Wire.Reverse();
                                    }
                                }
                                // Catalogue data is rewritten only for the line kind whose DKI was
                                // chosen through the search buttons. _f3517_ runs before
                                // WriteCatalogAttributes in each case.
                                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                                {
                                    if (line.IsFluid && TubeDki != null)
                                    {
                                        line._f3517_();
                                        line.WriteCatalogAttributes(TubeDki, method, ParentFrame._f1aa9_._f22fe_);
                                    }
                                    else if (line.IsElectric || line.IsElectricSinglePole)
                                    {
                                        if (CableDki != null)
                                        {
                                            line._f3517_();
                                            line.WriteCatalogAttributes(CableDki, method, ParentFrame._f1aa9_._f22fe_);
                                        }
                                    }
                                }

                                // override with user values
                                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                                {
                                    // Typed values overwrite the catalogue data after it is
                                    // written. If the line's DKI carries the attribute, it is
                                    // updated there using the name from SharedResources._f343d_.
                                    // Otherwise a plain line attribute is set.
                                    if (line.IsFluid)
                                    {
                                        if (!TubeLength.Indeterminate)
                                        {
                                            if (line.DKI != null && line.DKI.GetAttribute(FTConst.DKITubeLength) != null)
                                            {
                                                line.DKI.SetAttribute(FTConst.DKITubeLength, SharedResources._f343d_(FTConst.DKITubeLength, method, false), TubeLength.Value, null);
                                            }
                                            else
                                            {
                                                line.SetAttribute(FTConst.DKITubeLength, TubeLength.Value, null);
                                            }
                                        }
                                        if (!TubeCrossSection.Indeterminate)
                                        {
                                            if (line.DKI != null && line.DKI.GetAttribute(FTConst.DKITubeCrossSection) != null)
                                            {
                                                line.DKI.SetAttribute(FTConst.DKITubeCrossSection, SharedResources._f343d_(FTConst.DKITubeCrossSection, method, false), TubeCrossSection.Value, null);
                                            }
                                            else
                                            {
                                                line.SetAttribute(FTConst.DKITubeCrossSection, TubeCrossSection.Value, null);
                                            }
                                        }
                                    }
                                    else if (line.IsElectric || line.IsElectricSinglePole)
                                    {
                                        if (!CableLength.Indeterminate)
                                        {
                                            if (line.DKI != null && line.DKI.GetAttribute(FTConst.DKICableLength) != null)
                                            {
                                                line.DKI.SetAttribute(FTConst.DKICableLength, SharedResources._f343d_(FTConst.DKICableLength, method, false), CableLength.Value, null);
                                            }
                                            else
                                            {
                                                line.SetAttribute(FTConst.DKICableLength, CableLength.Value, null);
                                            }
                                        }
                                        if (!CableCrossSection.Indeterminate)
                                        {
                                            if (line.DKI != null && line.DKI.GetAttribute(FTConst.DKICableCrossSection) != null)
                                            {
                                                line.DKI.SetAttribute(FTConst.DKICableCrossSection, SharedResources._f343d_(FTConst.DKICableCrossSection, method, false), CableCrossSection.Value, null);
                                            }
                                            else
                                            {
                                                line.SetAttribute(FTConst.DKICableCrossSection, CableCrossSection.Value, null);
                                            }
                                        }
                                        if (!CableType.Indeterminate)
                                        {
                                            if (line.DKI != null && line.DKI.GetAttribute(FTConst.DKICableType) != null)
                                            {
                                                line.DKI.SetAttribute(FTConst.DKICableType, SharedResources._f343d_(FTConst.DKICableType, method, false), CableType.Value, null);
                                            }
                                            else
                                            {
                                                line.SetAttribute(FTConst.DKICableType, CableType.Value, null);
                                            }
                                        }
                                    }
                                }
                                try
                                {
                                    // Attribute display for lines follows the same two-step lookup
                                    // as components: a catalogue attribute by _f2d_ first, then a
                                    // user attribute by _f2e_, each paired with its circuit
                                    // default.
                                    if (display_attrib_list != null)
                                    {
                                        List<FTCircuit.AutoAttributeDisplay> defaults = circ.FindCircuitAutoAttributeDisplay(prj);
                                        foreach (PropertyDialogController.AttributeListItem attrib_item in display_attrib_list)
                                        {
                                            FTCircuit.AutoAttributeDisplay ad_item_found = null;
                                            FTComponent.ComponentAttribute display_attrib = line.DKI != null ? line.DKI._f3a08_(attrib_item._f2d_) : null;
                                            if (display_attrib != null)
                                            {
                                                foreach (FTCircuit.AutoAttributeDisplay ad_item in defaults)
                                                {
                                                    if (!ad_item.IsUserAttribute && ad_item._f2e_ == attrib_item._f2d_)
                                                    {
                                                        ad_item_found = ad_item;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                display_attrib = line._f34ec_(attrib_item._f2e_);
                                                if (display_attrib != null)
                                                {
                                                    foreach (FTCircuit.AutoAttributeDisplay ad_item in defaults)
                                                    {
                                                        if (ad_item.IsUserAttribute && ad_item._f2e_ == attrib_item._f2e_)
                                                        {
                                                            ad_item_found = ad_item;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            if (display_attrib != null)
                                            {
                                                ApplyAttributeDisplay(display_attrib, line, attrib_item.state, ad_item_found);
                                            }
                                        }
                                    }
                                }
                                catch { }
                                // Line designations are applied only when SharedResources._f3369_
                                // returns true for FluidDrawV7 and designation_ctrl exists.
                                // Suppress applies to any line with _f34d7_, and the rest only to
                                // lines not enumerated by connected components.
                                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && designation_ctrl != null)
                                {
                                    if (line._f34d7_ != null && designation_ctrl.checkBoxSuppressIht.CheckState != CheckState.Indeterminate)
                                    {
                                        line._f34d7_._f3257_ = designation_ctrl.checkBoxSuppressIht.Checked;
                                    }

                                    if (line._f34d7_ != null && !line._f2fcb_)
                                    {
                                        if (!designation_ctrl.Indeterminate)
                                        {
                                            bool was_defined = line._f34d7_._f39ce_;
                                            line._f34d7_.designating_system = designation_ctrl.DesignatingSystem;
                                            line._f34d7_._f39ce_ = (line._f34d7_.designating_system != FTComponent.DesignatingSystem.IEC81346_2009);
                                            if (!was_defined && line._f34d7_._f39ce_)
                                            {
                                                line._f34d7_._f39c9_ = line.designation;
                                            }
                                        }

                                        if (designation_ctrl.checkBoxDefaultPrefixPostfix.CheckState != CheckState.Indeterminate)
                                        {
                                            if (designation_ctrl.checkBoxDefaultPrefixPostfix.Checked)
                                            {
                                                line._f34d7_.PrefixText = line._f34d7_._f39ca_ = "\0";
                                            }
                                            else
                                            {
                                                line._f34d7_.PrefixText = designation_ctrl.textBoxPrefix.Text;
                                                line._f34d7_._f39ca_ = designation_ctrl.textBoxPostfix.Text;
                                            }
                                        }

                                        // Line tags follow the same _f14d8_ gate and
                                        // auto-clears-text rule as components.
                                        if (line._f34d7_._f14d8_ < 1)
                                        {
                                            if (designation_ctrl.checkBoxIIns.CheckState != CheckState.Indeterminate)
                                            {
                                                line._f34d7_._f39cb_ = designation_ctrl.checkBoxIIns.Checked;
                                                if (line._f34d7_._f39cb_)
                                                {
                                                    line._f34d7_._f1292_ = null;
                                                }
                                                else line._f34d7_._f1292_ = designation_ctrl._fa04_.Text;
                                            }

                                            if (designation_ctrl.checkBoxIPlc.CheckState != CheckState.Indeterminate)
                                            {
                                                line._f34d7_._f39cc_ = designation_ctrl.checkBoxIPlc.Checked;
                                                if (line._f34d7_._f39cc_)
                                                {
                                                    line._f34d7_._f1293_ = null;
                                                }
                                                else line._f34d7_._f1293_ = designation_ctrl._fa03_.Text;
                                            }

                                            if (designation_ctrl.checkBoxIPid.CheckState != CheckState.Indeterminate)
                                            {
                                                line._f34d7_._f39cd_ = designation_ctrl.checkBoxIPid.Checked;
                                                if (line._f34d7_._f39cd_)
                                                {
                                                    line._f34d7_._f1294_ = null;
                                                }
                                                else line._f34d7_._f1294_ = designation_ctrl._fa02_.Text;
                                            }
                                        }
                                    }
                                }

                                if (!OptionDisplayObjectID.Indeterminate)
                                {
                                    try
                                    {
                                        // An existing ID label is shown or hidden directly. When
                                        // none exists and IDs are wanted, one is created, unless
                                        // the designation starts with "?" (for lines not
                                        // enumerated by connected components) or circ._f2db1_ is
                                        // set.
                                        FTComponent pid_comp = line._f34ef_;
                                        if (pid_comp != null && circ.FindComponent(pid_comp.ID) != null)
                                        {
                                            circ.FindComponent(pid_comp.ID).GraphProps.visible = OptionDisplayObjectID.Value;
                                        }
                                        else if (OptionDisplayObjectID.Value)
                                        {
                                            if (!line.designation.StartsWith("?") || line._f2fcb_)
                                            {
                                                if (!circ._f2db1_)
                                                {
                                                    line._f34f1_(circ, det_spec._f1b46_, prj, true);
                                                }
                                            }
                                        }
                                    }
                                    catch { }
                                }
                                if (!OptionDoDisplayInPartsLists.Indeterminate)
                                {
                                    line._f127b_ = OptionDoDisplayInPartsLists.Value;
                                }
                                // Tube-list and wiring-list flags share one field on the line. The
                                // line kind decides which option is written, and single-pole
                                // electric lines are written by neither.
                                if (line.IsFluid && !OptionDoDisplayInTubeLists.Indeterminate)
                                {
                                    line.display_in_tube_or_wiring_lists = OptionDoDisplayInTubeLists.Value;
                                }
                                if (line.IsElectric && !OptionDoDisplayInWiringLists.Indeterminate)
                                {
                                    line.display_in_tube_or_wiring_lists = OptionDoDisplayInWiringLists.Value;
                                }
                                if (line.IsElectric)
                                {
                                    try
                                    {
                                        // Turning the bridge on creates a level object when
                                        // needed. Wire sets level 0, while other types take the
                                        // chosen level. Turning it off removes the level object
                                        // unless _f3539_ is set on it.
                                        if (!OptionLineIsBridge.Indeterminate)
                                        {
                                            if (OptionLineIsBridge.Value)
                                            {
                                                if (line._f353a_ == null)
                                                {
                                                    line._f353a_ = new FTLine.LineLevel();
                                                }
                                                if (!ElectricBridgeType.Indeterminate)
                                                {
                                                    if (String2BridgeType[ElectricBridgeType.Value] == FTLine.LineLevel._f3538_.Wire)
                                                    {
                                                        line._f353a_.level = 0;
                                                    }
                                                    else if (!BridgeLevel.Indeterminate)
                                                    {
                                                        // int.Parse throws on a non-numeric level, and the
                                                        // surrounding catch then leaves the bridge level
                                                        // unchanged.
                                                        line._f353a_.level = int.Parse(BridgeLevel.Value);
                                                    }
                                                }
                                            }
                                            else if (line._f353a_ == null || !line._f353a_._f3539_)
                                            {
                                                line._f353a_ = null;
                                            }
                                        }
                                    }
                                    catch { }
                                }
                                // Lines get black when override is off, whereas components get
                                // Transparent, because only component colours are normalised to
                                // black when sampled.
                                if (!DoOverrideColor.Indeterminate)
                                {
                                    if (DoOverrideColor.Value && !ObjectColor.Indeterminate)
                                    {
                                        line.GraphProps.color = ObjectColor.Value;
                                    }
                                    else
                                    {
                                        line.GraphProps.color = Color.Black;
                                    }
                                }
                                if (!LabelLineStyle.Indeterminate)
                                {
                                    line.GraphProps.style = LabelLineStyle.Value;
                                }
                                if (!LabelLineWidth.Indeterminate)
                                {
                                    line.GraphProps.thickness = LabelLineWidth.Value;
                                }
                                if (!LabelLineStartCap.Indeterminate)
                                {
                                    line.GraphProps._f3527_ = LabelLineStartCap.Value;
                                }
                                if (!LabelLineEndCap.Indeterminate)
                                {
                                    line.GraphProps._f3528_ = LabelLineEndCap.Value;
                                }
                                if (!OptionStraightConnectionLine.Indeterminate)
                                {
                                    line.GraphProps._f3525_ = OptionStraightConnectionLine.Value;
                                }
                            }
                            else if (org is FTConnector)
                            {
                                // Only connectors of Component-class owners are processed, the
                                // same filter used when sampling.
                                FTConnector con = (FTConnector)org;
                                if (con.component != null && con.component.ClassType == FTObject.ObjectType.Component)
                                {
                                    if (!OptionDisplayObjectID.Indeterminate)
                                    {
                                        UpdateConnectorObjectID(con);
                                    }
                                    // A terminator is swapped only when terminator_ctrl exists, a
                                    // type other than NA is chosen, and _f3a80_ returns false for
                                    // this connector.
                                    if (terminator_ctrl != null && ConnectionTerminator.Value != FTConnector.FittingType.NA && !con._f3a80_(circ.Components))
                                    {
                                        circ.SwapEndFitting(ConnectionTerminator.Value, prj, con, false);
                                        // After a swap, the connector maps are rebuilt so that
                                        // _f3ab0_ finds the newly fitted terminator rather than
                                        // the removed one.
                                        FTCircuit._f2ef2_(circ.Components, ref point2con, ref con2point);
                                        FTComponent conn_term = con._f3ab0_(circ.Components, point2con, con2point);
                                        if (conn_term != null)
                                        {
                                            if (TerminatorDki != null)
                                            {
                                                conn_term._f3517_();
                                                conn_term.WriteCatalogAttributes(TerminatorDki, method, ParentFrame._f1aa9_._f22fe_);
                                            }
                                            if (!OptionDisplayTermObjectID.Indeterminate)
                                            {
                                                // Showing the terminator ID makes an existing label
                                                // visible or creates one through _f3586_ and
                                                // _f34f1_. Hiding only affects an existing label.
                                                if (OptionDisplayTermObjectID.Value)
                                                {
                                                    if (conn_term._f34ef_ != null)
                                                    {
                                                        conn_term._f34ef_.GraphProps.visible = true;
                                                    }
                                                    else
                                                    {
                                                        bool edt = conn_term._f3586_(det_spec);
                                                        conn_term._f34f1_(null, circ, edt, prj);
                                                    }
                                                }
                                                else if (conn_term._f34ef_ != null)
                                                {
                                                    conn_term._f34ef_.GraphProps.visible = false;
                                                }
                                            }
                                            if (!OptionDoDisplayTermInPartsLists.Indeterminate)
                                            {
                                                // A terminator newly included in parts lists is
                                                // queued for the parts-list layout update after the
                                                // loop.
                                                conn_term._f127b_ = OptionDoDisplayTermInPartsLists.Value;
                                                if (conn_term._f127b_)
                                                {
                                                    lay_update_list.Add(conn_term);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                    // This loop sits inside the per-object loop, so after each selected object
                    // every component collected so far is passed to StretchConnectionLines again.
                    foreach (FTComponent refresh_comp in to_refresh)
                    {
                        circ.StretchConnectionLines(null, new SetStatusTextDelegate(ParentFrame._f1c9f_), refresh_comp);
                    }
                }
                // The circuit is marked changed once after all objects, even when no option
                // actually differed.
                circ.SetChangedFlag();
                try
                {
                    // Only components from lay_update_list are passed to _f2fd9_. Lines and
                    // connectors in it are ignored here, and the whole step is in its own try.
                    FTCircuit.ComponentList<FTComponent> layupdate = new FTCircuit.ComponentList<FTComponent>();
                    foreach (FTObject item in lay_update_list)
                    {
                        FTComponent item_comp = item as FTComponent;
                        if (item_comp != null)
                        {
                            layupdate.Add(item_comp);
                        }
                    }
                    circ._f2fd9_(layupdate, prj, true, true, false, false, null, false);
                }
                catch { }
                if (prj != null)
                {
                    // The whole selection is added to lay_update_list before
                    // DeterminePositionNumbers, so it covers both the edited objects and any
                    // referenced components changed in other circuits.
                    lay_update_list.AddRange(objs);
                    prj.DeterminePositionNumbers(lay_update_list.ToArray(), new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj));
                }
            }
            catch { }
            circ._f2f46_();
        }
        /// <summary>
        /// An existing connector ID label is shown or hidden, and flag1 mirrors the same value. A
        /// missing label is created only when showing, with a designation that does not start with
        /// "?" and circ._f2db1_ not set. Exceptions are swallowed.
        /// </summary>
        private void UpdateConnectorObjectID(FTConnector con)
        {
            try
            {
                FTComponent pid_comp = con._f3a9a_;
                if (pid_comp != null && circ.FindComponent(pid_comp.ID) != null)
                {
                    FTComponent pid_comp_canv = circ.FindComponent(pid_comp.ID);
                    pid_comp_canv.GraphProps.visible = OptionDisplayObjectID.Value;
                    pid_comp_canv.GraphProps.flag1 = OptionDisplayObjectID.Value;
                }
                else if (OptionDisplayObjectID.Value && con.designation != null && !con.designation.StartsWith("?") && !circ._f2db1_)
                {
                    FTComponent.CreateConnectorDesignation(circ, con, con.designation, circ._f2fd7_(prj),
                                        true, ParentFrame._f1aa9_._f404_, ParentFrame._f1aa9_._f405_, 0.0);
                }
            }
            catch { }
        }
        /// <summary>
        /// With a label, a fixed "dummy.Label" ident is used, so the caption needs no option of its
        /// own. The button cell carries option as its ident and text as its caption.
        /// </summary>
        private void AddButton(StringBuilder sb, String option, String text, String label = null)
        {
            sb.Append("<row>");
            if (!String.IsNullOrEmpty(label))
            {
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                "dummy.Label", label));
            }
            sb.Append(String.Format("<cell type=\"button\" option=\"{0}\" text=\"{1}\"/>",
                                    option, text));
            sb.Append("</row>");
        }
        /// <summary>
        /// The caption is the option ident prefixed with "~", the same naming rule the other
        /// helpers use for labels.
        /// </summary>
        private void AddButton(StringBuilder sb, String option)
        {
            sb.Append("<row>");
            sb.Append(String.Format("<cell type=\"button\" option=\"{0}\" text=\"{1}\"/>",
                                    option, "~" + option));
            sb.Append("</row>");
        }
        /// <summary>
        /// Unlike the other text helpers, the option is registered even when values is empty. In
        /// that case it is marked indeterminate.
        /// </summary>
        private void AddWideTextBox(StringBuilder sb, StringOption option, HashSet<string> values)
        {
            sb.Append("<row>");
            sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                    option.Ident + ".Label", "~" + option.Ident));
            sb.Append(String.Format("<cell type=\"textbox\" option=\"{0}\" col-span=\"2\"/>",
                                    option.Ident));
            sb.Append("</row>");
            if (values.Count == 1)
            {
                option.Value = values.ElementAt(0);
            }
            else
            {
                option.Indeterminate = true;
            }
            options_control.Options.Add(option);
        }
        /// <summary>
        /// String radio groups appear only when values exist. horizontal_alignment adds a
        /// LeftToRight flow direction to the cell.
        /// </summary>
        private void AddRadioButton(StringBuilder sb, StringOption option, HashSet<string> values, bool horizontal_alignment)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident + ".Label", "~" + option.Ident));
                sb.Append(String.Format("<cell type=\"radio\" option=\"{0}\"{1}/>",
                                        option.Ident, horizontal_alignment ? " flow-direction=\"LeftToRight\"" : ""));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        private void AddRadioButton(StringBuilder sb, LookupOption<FillModeValue> option, HashSet<FillModeValue> values, bool horizontal_alignment)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident + ".Label", "~" + option.Ident));
                sb.Append(String.Format("<cell type=\"radio\" option=\"{0}\"{1}/>",
                                        option.Ident, horizontal_alignment ? " flow-direction=\"LeftToRight\"" : ""));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// The enum value is turned into its option string through AdjH2String, and ButtonOK_Click
        /// maps it back with String2AdjH.
        /// </summary>
        private void AddRadioButton(StringBuilder sb, StringOption option, HashSet<FTComponent.ComponentGraphics.TextAlignHor> values)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident + ".Label", "~" + option.Ident));
                sb.Append(String.Format("<cell type=\"radio\" option=\"{0}\"/>",
                                        option.Ident));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = AdjH2String[values.ElementAt(0)];
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        private void AddRadioButton(StringBuilder sb, StringOption option, HashSet<FTComponent.ComponentGraphics.TextAlignVer> values)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident + ".Label", "~" + option.Ident));
                sb.Append(String.Format("<cell type=\"radio\" option=\"{0}\"/>",
                                        option.Ident));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = AdjV2String[values.ElementAt(0)];
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// ZLocation2String holds only Foreground and Background, so the single preset value is
        /// looked up among those two keys.
        /// </summary>
        private void AddRadioButton(StringBuilder sb, StringOption option, HashSet<FTComponent.ComponentGraphics.ZLocation> values)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident + ".Label", "~" + option.Ident));
                sb.Append(String.Format("<cell type=\"radio\" option=\"{0}\"/>",
                                        option.Ident));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = ZLocation2String[values.ElementAt(0)];
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// The bridge type radio has no label cell and always flows left to right. When enabled_id
        /// is given, the cell is enabled by that option.
        /// </summary>
        private void AddRadioButton(StringBuilder sb, StringOption option, HashSet<FTLine.LineLevel._f3538_> values, String enabled_id = null)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                if (enabled_id == null)
                {
                    sb.Append(String.Format("<cell type=\"radio\" option=\"{0}\" flow-direction=\"LeftToRight\"/>",
                                            option.Ident));
                }
                else
                {
                    sb.Append(String.Format("<cell type=\"radio\" option=\"{0}\" flow-direction=\"LeftToRight\" enabled=\"{1}\"/>",
                                            option.Ident, enabled_id));
                }
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = BridgeType2String[values.ElementAt(0)];
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// The row tags are balanced even when the checkbox is dropped. With start_row true and
        /// end_row false, an empty set still writes "&lt;row&gt;", and the following control,
        /// called with start_row false, closes it. For example, with no override values the colour
        /// button still writes "&lt;/row&gt;".
        /// </summary>
        private void AddCheckBox(StringBuilder sb, BooleanOption option, HashSet<bool> values, String text = null, bool start_row = true, bool end_row = true)
        {
            if (values.Count > 0)
            {
                if (start_row)
                {
                    sb.Append("<row>");
                }
                // Without explicit text, the caption is "~" followed by the option ident.
                if (text == null) text = option.Ident;
                sb.Append(String.Format("<cell type=\"checkbox\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident, "~" + text));
                if (end_row)
                {
                    sb.Append("</row>");
                }
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
            else
            {
                if (start_row && !end_row)
                {
                    sb.Append("<row>");
                }
                if (end_row && !start_row)
                {
                    sb.Append("</row>");
                }
            }
        }
        /// <summary>
        /// A fixed value is wrapped in a one-element set, so the checkbox always renders with that
        /// preset and is never indeterminate.
        /// </summary>
        private void AddCheckBox(StringBuilder sb, BooleanOption option, bool value, String text = null, bool start_row = true, bool end_row = true)
        {
            AddCheckBox(sb, option, new HashSet<bool>() { value }, text, start_row, end_row);
        }
        /// <summary>
        /// The label can join a max-width group so labels in one group align. The preset uses
        /// values.First(), which is the same element ElementAt(0) returns in the other helpers.
        /// </summary>
        private void AddTextBox(StringBuilder sb, StringOption option, HashSet<string> values, string label = null)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\" {2}/>",
                                        option.Ident + ".Label", "~" + option.Ident, (!String.IsNullOrEmpty(label)) ? ("max-width-group=\"" + label + "\"") : ""));
                sb.Append(String.Format("<cell type=\"textbox\" option=\"{0}\" col-span=\"1\"/>",
                                        option.Ident));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = values.First();
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// This follows the same row balancing as AddCheckBox. An empty text suppresses the label
        /// cell entirely, and a null text falls back to the option ident.
        /// </summary>
        private void AddColorButton(StringBuilder sb, ColorOption option, HashSet<int> values, String text = null,
                                    bool start_row = true, bool end_row = true, String enabled_id = null)
        {
            if (values.Count > 0)
            {
                if (start_row)
                {
                    sb.Append("<row>");
                }
                if (text == null) text = option.Ident;
                if (!String.IsNullOrEmpty(text))
                {
                    sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                            option.Ident + ".Label", "~" + text));
                }
                if (enabled_id == null)
                {
                    sb.Append(String.Format("<cell type=\"color\" option=\"{0}\"/>",
                                            option.Ident));
                }
                else
                {
                    sb.Append(String.Format("<cell type=\"color\" option=\"{0}\" enabled=\"{1}\"/>",
                                            option.Ident, enabled_id));
                }
                if (end_row)
                {
                    sb.Append("</row>");
                }
                if (values.Count == 1)
                {
                    // The ARGB int stored in the value set is turned back into a Color here.
                    option.Value = Color.FromArgb(values.ElementAt(0));
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
            else
            {
                if (start_row && !end_row)
                {
                    sb.Append("<row>");
                }
                if (end_row && !start_row)
                {
                    sb.Append("</row>");
                }
            }
        }
        /// <summary>
        /// A unit caption cell is added after the text box when unit_str is given. The max-width
        /// group aligns labels such as the two arc angle rows.
        /// </summary>
        private void AddDoubleBox(StringBuilder sb, DoubleOption option, HashSet<double> values, String unit_str = null, string label = null)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\" {2}/>",
                                        option.Ident + ".Label", "~" + option.Ident, (!String.IsNullOrEmpty(label)) ? ("max-width-group=\"" + label + "\"") : ""));
                sb.Append(String.Format("<cell type=\"textbox\" option=\"{0}\" col-span=\"1\"/>",
                                        option.Ident));
                if (unit_str != null)
                {
                    sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                            unit_str + ".Label", "~" + unit_str));
                }
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// Two numeric boxes share one row under a common caption. The row appears when either set
        /// has values, and each option is preset or made indeterminate from its own set.
        /// </summary>
        private void AddDoubleBox(StringBuilder sb, String text, DoubleOption option1, HashSet<double> values1, DoubleOption option2, HashSet<double> values2)
        {
            if (values1.Count > 0 || values2.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        text + ".Label", "~" + text));
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option1.Ident + ".Label", "~" + option1.Ident));
                sb.Append(String.Format("<cell type=\"textbox\" option=\"{0}\"/>",
                                        option1.Ident));
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option2.Ident + ".Label", "~" + option2.Ident));
                sb.Append(String.Format("<cell type=\"textbox\" option=\"{0}\"/>",
                                        option2.Ident));
                sb.Append("</row>");
                if (values1.Count == 1)
                {
                    option1.Value = values1.ElementAt(0);
                }
                else
                {
                    option1.Indeterminate = true;
                }
                options_control.Options.Add(option1);
                if (values2.Count == 1)
                {
                    option2.Value = values2.ElementAt(0);
                }
                else
                {
                    option2.Indeterminate = true;
                }
                options_control.Options.Add(option2);
            }
        }
        /// <summary>
        /// Line caps, width and style each use a dedicated cell type, so the page renders a picker
        /// instead of a plain text box.
        /// </summary>
        private void AddLineCapLookup(StringBuilder sb, LookupOption<LineEndCap> option, HashSet<LineEndCap> values)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident + ".Label", "~" + option.Ident));
                sb.Append(String.Format("<cell type=\"line-cap\" option=\"{0}\"/>",
                                        option.Ident));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        private void AddLineWidth(StringBuilder sb, DoubleOption option, HashSet<double> values)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident + ".Label", "~" + option.Ident));
                sb.Append(String.Format("<cell type=\"line-width\" option=\"{0}\"/>",
                                        option.Ident));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        private void AddLineStyleLookup(StringBuilder sb, LookupOption<LineStyle> option, HashSet<LineStyle> values)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident + ".Label", "~" + option.Ident));
                sb.Append(String.Format("<cell type=\"line-style\" option=\"{0}\"/>",
                                        option.Ident));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// This overload has a fixed col-span and an enabled dependency, used for the language
        /// combo. Like the other combo helpers, it renders nothing when the option's ValueRange is
        /// empty.
        /// </summary>
        private void AddComboBox(StringBuilder sb, StringOption option, HashSet<string> values, string enabled)
        {
            if (option.ValueRange.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                        option.Ident + ".Label", "~" + option.Ident));
                sb.Append(String.Format("<cell type=\"combobox\" option=\"{0}\" enabled=\"{1}\"/>",
                                        option.Ident, enabled));
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// Combo rows depend on ValueRange, not on values. A combo with a range but no sampled
        /// values is still registered, and is marked indeterminate.
        /// </summary>
        private void AddComboBox(StringBuilder sb, string text, StringOption option, HashSet<string> values, int col_span = 1, bool show_label = true, bool start_row = true, bool end_row = false)
        {
            if (option.ValueRange.Count > 0)
            {
                if (start_row)
                {
                    sb.Append("<row>");
                }
                if (show_label)
                {
                    sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                            option.Ident + ".Label", "~" + text));
                }
                sb.Append(String.Format("<cell type=\"combobox\" option=\"{0}\" col-span=\"{1}\"/>",
                                        option.Ident, col_span));
                // end_row defaults to false, so a caller must close the row itself or use the
                // short overload, which closes it by default.
                if (end_row)
                {
                    sb.Append("</row>");
                }
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// The label text is the option ident itself, and the row opens and, by default, closes
        /// here.
        /// </summary>
        private void AddComboBox(StringBuilder sb, StringOption option, HashSet<string> values, int col_span = 1, bool end_row = true)
        {
            AddComboBox(sb, option.Ident, option, values, col_span, true, true, end_row);
        }
        /// <summary>
        /// This matches AddDoubleBox but with a spin cell for integer options such as the decimals
        /// count.
        /// </summary>
        private void AddSpinBox(StringBuilder sb, IntegerOption option, HashSet<int> values, string unit_str = null, string label = null)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\" {2}/>",
                                        option.Ident + ".Label", "~" + option.Ident, (!String.IsNullOrEmpty(label)) ? ("max-width-group=\"" + label + "\"") : ""));
                sb.Append(String.Format("<cell type=\"spin\" option=\"{0}\" col-span=\"1\"/>",
                                        option.Ident));
                if (unit_str != null)
                {
                    sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                            unit_str + ".Label", "~" + unit_str));
                }
                sb.Append("</row>");
                if (values.Count == 1)
                {
                    option.Value = values.ElementAt(0);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
        }
        /// <summary>
        /// The hatching cell is always enabled by TitleHatching. A single null pattern, from shapes
        /// without hatching, counts as indeterminate rather than as a preset.
        /// </summary>
        private void AddHatchingButton(StringBuilder sb, GalriVia.Options.HatchingCtrlOption option,
                                       HashSet<FTComponent.ComponentGraphics.LayerInfo.HatchFillOptions> values, bool show_label, bool start_row = true, bool end_row = true)
        {
            if (values.Count > 0)
            {
                if (start_row)
                {
                    sb.Append("<row>");
                }
                if (show_label)
                {
                    sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                            option.Ident + ".Label", "~" + option.Ident));
                }
                sb.Append(String.Format("<cell type=\"hatching\" option=\"{0}\" enabled=\"TitleHatching\"/>",
                                        option.Ident));
                if (end_row)
                {
                    sb.Append("</row>");
                }
                if (values.Count == 1 && values.ElementAt(0) != null)
                {
                    // The stored fill options are converted to hatching parameters in the
                    // circuit's basic unit before being preset.
                    option.Value = values.ElementAt(0).CreateHatchingParameters(circ.basic_unit);
                }
                else
                {
                    option.Indeterminate = true;
                }
                options_control.Options.Add(option);
            }
            else
            {
                if (start_row && !end_row)
                {
                    sb.Append("<row>");
                }
                if (end_row && !start_row)
                {
                    sb.Append("</row>");
                }
            }
        }
        /// <summary>
        /// Only a custom row is emitted. The tri-connector style preset travels through the public
        /// TriConStyle field instead of an option value.
        /// </summary>
        private void AddTriconLookup(StringBuilder sb, String text, HashSet<FTComponent.ComponentGraphics.TriConStyle> values)
        {
            if (values.Count > 0)
            {
                sb.Append("<row>");
                sb.Append(String.Format("<cell type=\"custom\" option=\"{0}\"/>",
                                        text));
                sb.Append("</row>");
            }
        }
        /// <summary>
        /// A custom cell is always emitted. Its content comes from the Option_Cell_Grid field whose
        /// ident matches text.
        /// </summary>
        private void AddCustomCell(StringBuilder sb, String text)
        {
            sb.Append("<row>");
            sb.Append(String.Format("<cell type=\"custom\" option=\"{0}\"/>",
                                    text));
            sb.Append("</row>");
        }
        /// <summary>
        /// The label names the lookup option while the custom cell shows the symbol table.
        /// ConnectionTerminator is not added to options_control.Options here.
        /// </summary>
        private void AddSymbolTable(StringBuilder sb, LookupOption<FTConnector.FittingType> option, String text)
        {
            sb.Append("<row>");
            sb.Append(String.Format("<cell type=\"label\" option=\"{0}\" text=\"{1}\"/>",
                                    option.Ident + ".Label", "~" + option.Ident));
            sb.Append(String.Format("<cell type=\"custom\" option=\"{0}\"/>",
                                     text));
            sb.Append("</row>");
        }
        /// <summary>
        /// Every page opened here must be closed with "&lt;/page&gt;" by the caller. The column
        /// count sets the grid width of the page's rows.
        /// </summary>
        private void StartPage(StringBuilder sb, String ident, String display_name, String help_link_ref, int columns)
        {
            sb.Append(String.Format("<page ident=\"{0}\" display-name=\"{1}\" help-link-ref=\"{2}\" columns=\"{3}\">",
                                    ident, display_name, help_link_ref, columns));
        }
        /// <summary>
        /// A group must be closed with "&lt;/group&gt;" by the caller. style names one of the
        /// styles declared in the XML header.
        /// </summary>
        private void StartGroup(StringBuilder sb, String text, String style)
        {
            sb.Append(String.Format("<group text=\"{0}\" style=\"{1}\">",
                                    text, style));
        }
    }
}
