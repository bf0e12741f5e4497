/*
 * Fills the component properties dialog from a single circuit element. SetupDialog finds the
 * element by component_id in circ, then fills the tabs in a fixed order: project settings, title,
 * attributes, valve and profile, geometry, texts with linked attributes, symbol variants, event
 * handlers, assembly-path connectors, designation and owner, and finally which tab to open. It
 * runs between circ.BeginUpdate and EndUpdate with form layout suspended, and the catch undoes
 * both if setup fails. Some steps also change the component itself, such as unit conversion,
 * removed virtual texts, copied default parameters and rewritten linked text lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using GalriVia;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.IO;

namespace FluidTools
{
    public partial class SetCompAttributesForm
    {
        /// <summary>
        /// Loads the element named by component_id into every tab of the dialog. Returns false and
        /// closes the form when the element no longer exists in the circuit. Any exception escaping
        /// the setup also yields false, but then the form is left open. In that case the form layout
        /// is resumed and the circuit update is ended if they had already been begun.
        /// </summary>
        public bool SetupDialog(bool remove_virtual_circ_display_texts = false)
        {
            // Becomes true only after both BeginUpdate and SuspendLayout have run. The catch tests
            // it so that it never ends an update or resumes a layout that was not begun. An
            // exception thrown before that point, for example while the link label is being built,
            // therefore leaves circ untouched.
            bool update_begun = false;
            try
            {
                // If the element has been deleted since the dialog was requested, the form closes
                // itself and the caller gets false. No update has been begun yet, so there is
                // nothing to undo.
                FTComponent comp = circ.FindComponent(component_id);
                if (comp == null)
                {
                    Close();
                    return false;
                }

                // Local function that captures comp. It is true only when the DKI symbol name
                // starts with "CONF". Any exception in the property chain is swallowed and gives
                // false, so callers can use it in conditions without their own try block. It is
                // reused later to decide about the valve profile tab.
                bool IsConfigurationSymbol()
                {
                    try
                    {
                        return comp.DKI != null && comp.DKI.sym_name != null && comp.DKI.sym_name.StartsWith("CONF");
                    }
                    catch { }
                    return false;
                }

                // Project-level settings are only read when a project is attached. Without one,
                // obj_name and the delimiter link label are left as a previous setup left them.
                if (prj != null)
                {
                    // obj_name is only refreshed when the project names an attribute for object
                    // names. If that name is null or empty, obj_name keeps its earlier value.
                    obj_name_attrib_name = prj.prj_settings?.obj_name_attrib_name;
                    if (!string.IsNullOrEmpty(obj_name_attrib_name))
                        obj_name = comp.GetAttributeValue(obj_name_attrib_name);
                    try
                    {
                        // The delimiter link label is created only once, for text objects, and the
                        // null check stops a repeated setup from adding a second control. It is
                        // added hidden, and UpdateLinkLabelDelim runs on every setup whether or
                        // not the label exists. Failures here are ignored so they cannot stop the
                        // rest of the dialog.
                        if (comp.ObjType == FTObject.ObjectType.Text && linklabel_delim == null)
                        {
                            linklabel_delim = new LinkLabel();
                            linklabel_delim.Margin = new Padding(3, 3, 3, 3);
                            linklabel_delim.AutoSize = true;
                            // Top is computed from the label's height at this moment. This puts
                            // its bottom edge one margin above the bottom of the client area, less
                            // the PreviewBox bottom margin. Left lines up with the PreviewBox.
                            linklabel_delim.Top = ClientRectangle.Height - PreviewBox.Margin.Bottom - linklabel_delim.Margin.Top - linklabel_delim.Height;
                            linklabel_delim.Left = PreviewBox.Left;
                            linklabel_delim.Size = new System.Drawing.Size(298, 47);
                            linklabel_delim.TabIndex = 0;
                            linklabel_delim.UseMnemonic = false;
                            this.Controls.Add(linklabel_delim);
                            linklabel_delim.LinkClicked += new LinkLabelLinkClickedEventHandler(linklabel_delim_LinkClicked);
                            linklabel_delim.Visible = false;
                        }
                        UpdateLinkLabelDelim();
                    }
                    catch { }

                }
                // The order matters: the circuit update and the form layout suspension are begun
                // first, and only then is the flag set. The success path ends with ResumeLayout,
                // PerformLayout and EndUpdate. The catch uses the flag to undo the same pair.
                circ.BeginUpdate(false);
                this.SuspendLayout();
                update_begun = true;

                // For device-mode elements the component is converted to imperial units before any
                // value is read. Every number shown below therefore comes from the converted data.
                // The converted component is also what remains in the circuit.
                if (comp.IsDeviceMode)
                {
                    comp.ToImperialUnits();
                }
                // tab_general is hidden before anything else is filled in, and the event handler
                // block further down only runs if the page is still in TabControlProperties.
                HideTabPage(tab_general);

                // Title example: designation "V1" gives "V1  " followed by the translated title
                // text, with two spaces as separator.
                string windowTitle = comp.designation + "  ";
                windowTitle += SharedResources.TransProg("~TitleObjectProperties");
                this.Text = windowTitle;

                // Line objects clear the x label text and hide the y label and box, because a
                // line's position is edited through its start and end points, which are set
                // further down.
                if (comp.ObjType == FTObject.ObjectType.Line)
                {
                    label_x.Text = "";
                    label_y.Visible = textBox_y.Visible = false;
                }
                attribute_failure_cr.Visible = false;

                // Index chosen for cbx_synsel at the end of the designation block. It stays 0
                // unless the element has a default-designation owner (1) or an attribute owner as
                // a circuit symbol (2).
                int newtabsel = 0;
                try
                {
                    // The ID control is enabled only when the variable and macro scan finds at
                    // least one id. A null result, an empty id list or any exception during the
                    // scan leaves it disabled.
                    SharedResources.VariableMacroDefs vmd = SharedResources.FindVarsAndMacros(circ, prj);

                    if (vmd != null && vmd.ids.Count > 0)
                    {
                        ID_CompCtrl.Enabled = true;
                    }
                    else
                        ID_CompCtrl.Enabled = false;
                }
                catch
                {
                    ID_CompCtrl.Enabled = false;
                }


                // Only when the caller asks for it and the circuit flag tested here is set are the
                // element's virtual display text components removed from circ.Components. This
                // changes the circuit while it is in update mode, before the attribute list is
                // built.
                if (remove_virtual_circ_display_texts && circ.IsFromEPLAN)
                {
                    List<FTComponent> virtualDisplayTexts = comp.GetVirtualDisplayTextComponents(true);
                    if (virtualDisplayTexts != null && virtualDisplayTexts.Count > 0)
                    {
                        foreach (FTComponent fc in virtualDisplayTexts)
                        {
                            circ.Components.Remove(fc);
                        }
                    }
                }

                try
                {
                    // Objects of type Component get the five fixed attributes added first, so they
                    // are present when the attribute list and the part number and description
                    // fallbacks are read later. Errors while adding them are ignored.
                    if (comp.ObjType == FTObject.ObjectType.Component)
                    {
                        AddAttribute(comp, FTConst.COMP_DKI_MAN_NR);
                        AddAttribute(comp, FTConst.COMP_DKI_EIGEN_NR);
                        AddAttribute(comp, FTConst.COMP_DKI_BSCHR);
                        AddAttribute(comp, FTConst.COMP_DKI_BESTELLNR);
                        AddAttribute(comp, FTConst.COMP_DKI_LIEFERANT);
                    }
                }
                catch { }

                // The clear entry always comes first. After it, one entry follows for each
                // attribute with a non-empty value, using its id or, when the id is empty, its
                // name. An attribute with name "Color", no id and value "red" is listed as
                // "Color". One with an empty value is skipped.
                list_Attributes.Add(FTConst.CLEAR_ATTRIBUTE);
                foreach (FTComponent.ComponentAttribute attr in comp.attribs)
                {
                    if (!string.IsNullOrEmpty(attr.value))
                        list_Attributes.Add(string.IsNullOrEmpty(attr.id) ? attr.name : attr.id);
                }


                setup_opc_dde_tabpages(comp);

                PopulateLayerList();

                // A terminal strip loads its rows first, and the spin control is then set to one
                // less than the row count of listView_terminalstrip. For example, 5 rows give 4.
                if (comp.TerminalStrip != null)
                {
                    SetupTerminalStrip(comp.TerminalStrip);
                    numericUpDown.Value = (decimal)(listView_terminalstrip.Rows.Count - 1);
                }
                // After the bundle is loaded, its sort mode is copied into the spin control.
                // Assigning a NumericUpDown value outside its Minimum..Maximum range throws, and
                // the empty catch then leaves the control at its previous value.
                if (comp.CableBundle != null)
                {
                    SetupCableBundle(comp.CableBundle);
                    try
                    {
                        cbx_sortmode.Value = (decimal)comp.CableBundle.sort_mode;
                    }
                    catch { }
                }


                // The five event handler combo boxes are filled here. This must happen before the
                // general tab block further down, which selects items in these boxes by evthnd_id.
                FillEventHandlerComboBox(numericUpDown_ribbon);
                FillEventHandlerComboBox(numericUpDown_volume_flow);
                FillEventHandlerComboBox(numericUpDown_diameter);
                FillEventHandlerComboBox(numericUpDown_pressure_min);
                FillEventHandlerComboBox(numericUpDown_pressure_max);

                // Reset on every setup so that a value from an earlier element cannot bring back
                // the valve tab for a non-valve element.
                valve_pin_count = 0;

                // hyd_elem and the name prefix default to the pneumatic variant whenever a model
                // name exists. A hydraulic element switches both to the hydraulic reference
                // element and the "Hyd" prefix.
                FTComponent hyd_elem = SharedResources.null_fc;
                string modevisualization = "";
                if (comp.MoAttr.MoName != null)
                {
                    modevisualization = "Pneu";

                    if (comp.IsHydraulic)
                    {
                        hyd_elem = SharedResources.null_fc_inv;
                        modevisualization = "Hyd";
                        // Hydraulic elements hide the float, pressure and flow takeover boxes in
                        // both the electrical and the PLC group. The mod-attribute boxes are moved
                        // up to the y position of the hidden float box so no gap is left, and both
                        // group titles are relabelled.
                        checkBox_el_takeover_float_attrib.Visible = checkBox_plc_takeover_float_attrib.Visible = false;
                        checkBox_el_takeover_pressure_attrib.Visible = checkBox_el_takeover_flow_attrib.Visible = false;
                        checkBox_plc_takeover_pressure_attrib.Visible = checkBox_plc_takeover_flow_attrib.Visible = false;
                        checkBox_el_takeover_mod_attribut.Location = new Point(checkBox_el_takeover_mod_attribut.Location.X, checkBox_el_takeover_float_attrib.Location.Y);
                        checkBox_plc_takeover_mod_attribut.Location = new Point(checkBox_plc_takeover_mod_attribut.Location.X, checkBox_plc_takeover_float_attrib.Location.Y);
                        groupBox_el_takeover.Text = groupBox_plc_takeover.Text = SharedResources.TransProg("~LabelHydraulically");
                    }
                    // The pin count comes only from an exact model name match with the chosen
                    // prefix. For example, a hydraulic element named
                    // "Hyd.DirectionalValve.FourPins" gives 4. A hydraulic element whose name uses
                    // the "Pneu" prefix, or any other name, gives 0.
                    if (comp.MoAttr.MoName == modevisualization + ".DirectionalValve.TwoPins")
                        valve_pin_count = 2;
                    else if (comp.MoAttr.MoName == modevisualization + ".DirectionalValve.ThreePins")
                        valve_pin_count = 3;
                    else if (comp.MoAttr.MoName == modevisualization + ".DirectionalValve.FourPins")
                        valve_pin_count = 4;
                    else if (comp.MoAttr.MoName == modevisualization + ".DirectionalValve.FivePins")
                        valve_pin_count = 5;
                    else if (comp.MoAttr.MoName == modevisualization + ".DirectionalValve.SixPins")
                        valve_pin_count = 6;
                    else if (comp.MoAttr.MoName == modevisualization + ".DirectionalValve.SevenPins")
                        valve_pin_count = 7;
                    else if (comp.MoAttr.MoName == modevisualization + ".DirectionalValve.EightPins")
                        valve_pin_count = 8;
                    else if (comp.MoAttr.MoName == modevisualization + ".DirectionalValve.NinePins")
                        valve_pin_count = 9;
                    else if (comp.MoAttr.MoName == modevisualization + ".DirectionalValve.TenPins")
                        valve_pin_count = 10;
                }
                // A non-zero pin count sets up the valve tab from the element and its reference
                // element. With 0 the valve tab is hidden. The count is kept in valve_pin_count
                // because the assembly-path tab also depends on it.
                if (valve_pin_count > 0)
                    SetupWayValve(comp, hyd_elem, valve_pin_count);
                else
                    HideTabPage(tab_valve);

                // Standard and expert tags load the profile tab with their matching reference
                // profile. All other elements hide it. For standard and expert tags it may still
                // be hidden later, when the text extension group is moved to the graphics tab.
                if (comp.is_tag_standard)
                {
                    SetupProfile(comp, SharedResources.null_fc_stdfluid_prof);
                }
                else if (comp.is_tag_expert)
                {
                    SetupProfile(comp, SharedResources.null_fc_expfluid_prof);
                }
                else
                    HideTabPage(tab_valveprofile);
                try
                {
                    // The go-to button is shown only when the element has a master connector. It
                    // is enabled only if FindTargetCon resolves a target for that connector. Any
                    // exception hides the button.
                    FTConnector con = comp.GetMasterConnector();
                    if (con != null)
                    {
                        button_goto_ext.Visible = true;
                        FTCircuit con_circ = null;
                        button_goto_ext.Enabled = FindTargetCon(con, ref con_circ) != null;
                    }
                    else
                        button_goto_ext.Visible = false;
                }
                catch { button_goto_ext.Visible = false; }

                try
                {
                    // The allow-connections box appears only for elements without a text box that
                    // are not wires, terminal strips, line ends, cables or busbars. It is checked
                    // only if media attributes exist and allow connections.
                    if (comp.GraphProps.text_box == null && comp.ObjType != FTObject.ObjectType.Wire && comp.ObjType != FTObject.ObjectType.TerminalStrip && comp.ObjType != FTObject.ObjectType.LineEnd && comp.ObjType != FTObject.ObjectType.Cable && comp.ObjType != FTObject.ObjectType.Busbar)
                    {
                        checkBox_allow_connections.Visible = true;
                        checkBox_allow_connections.Checked = comp.MediaAttribs != null && comp.MediaAttribs.allow_connections;
                    }
                    else
                        checkBox_allow_connections.Visible = false;
                }
                catch
                {
                    checkBox_allow_connections.Visible = false;
                }
                // Only an EpcadMid of exactly 2 loads the jumper box. enable_stage_state is true
                // only while Checked is assigned from the component, and reset right after. Any
                // other value leaves the box disabled and unchanged.
                if (comp.EpcadMid == 2)
                {
                    enable_stage_state = true;
                    checkBox_jumper.Checked = comp.MediaAttribs != null && comp.MediaAttribs.owner_has_jumper;
                    enable_stage_state = false;
                }
                else
                    checkBox_jumper.Enabled = false;
                // The graphics tab is hidden when there are no layers, or the first layer has no
                // primitives. Text-box elements and device-mode elements keep it either way.
                if (comp.GraphProps.Layers == null || comp.GraphProps.Layers.Length < 1 || comp.GraphProps.Layers[0].get_prim_count < 1)
                {
                    if (comp.GraphProps.text_box == null && !comp.IsDeviceMode)
                        HideTabPage(tab_graphics);
                }

                // Device-mode elements show r_center, other elements show center. Both are
                // formatted with the form's culture and DefaultFormat, and so is the rotation.
                if (comp.IsDeviceMode)
                {
                    textBox_x.Text = string.Format(culture, DefaultFormat, comp.GraphProps.r_center_x);
                    textBox_y.Text = string.Format(culture, DefaultFormat, comp.GraphProps.r_center_y);
                }
                else
                {
                    textBox_x.Text = string.Format(culture, DefaultFormat, comp.GraphProps.center_x);
                    textBox_y.Text = string.Format(culture, DefaultFormat, comp.GraphProps.center_y);
                }

                textBox_rotation.Text = string.Format(culture, DefaultFormat, comp.GraphProps.rotation);

                // Each unit label is configured before its value is formatted, because
                // GetImperialOrMetricText is passed that label. For arcs, rectangles and lines
                // these boxes are filled again below with geometry-specific values.
                SetupAsImperialOrMetricFormat(label_unit_origin_x);
                textbox_origin_x.Text = GetImperialOrMetricText(comp.GraphProps.origin.X, label_unit_origin_x);
                SetupAsImperialOrMetricFormat(label_unit_origin_y);
                textbox_origin_y.Text = GetImperialOrMetricText(comp.GraphProps.origin.Y, label_unit_origin_y);
                SetupAsImperialOrMetricFormat(label_unit_width);
                textbox_width.Text = GetImperialOrMetricText(comp.GraphProps.extent.Width, label_unit_width);
                SetupAsImperialOrMetricFormat(label_unit_height);
                textbox_height.Text = GetImperialOrMetricText(comp.GraphProps.extent.Height, label_unit_height);

                // A transparent border colour means no border. The colour control then shows black
                // and is disabled, filling is disabled and the border box is unchecked. Any other
                // colour checks the border box.
                colorControlBorder.color = comp.GraphProps.color;
                if (FTCompare.ColEqual(comp.GraphProps.color, Color.Transparent))
                {
                    colorControlBorder.color = Color.Black;
                    colorControlBorder.Enabled = false;
                    chkbx_fill.Enabled = false;
                    chkbx_border_enabled.Checked = false;
                }
                else
                    chkbx_border_enabled.Checked = true;

                // For standard or expert tags that are not configuration symbols, and only when
                // the FluidDrawV7 feature is available, the text extension group is moved onto the
                // graphics tab and the valve profile tab set up earlier is hidden again.
                if (comp.is_tag_standard || comp.is_tag_expert)
                {
                    if (!IsConfigurationSymbol() && SharedResources.IsFeatureAvailable(SharedResources.AvailableFeatures.FluidDrawV7))
                    {
                        // An inner SuspendLayout/ResumeLayout pair, balanced in the finally block.
                        // The outer suspension begun before still holds until the end of setup.
                        // Errors while moving controls are ignored.
                        this.SuspendLayout();
                        try
                        {
                            // The parent check makes the move happen only once. A repeated setup
                            // finds the group already on tab_graphics and leaves the layout alone.
                            if (text_extention_group.Parent != tab_graphics)
                            {
                                text_extention_group.Parent.Controls.Remove(text_extention_group);
                                tab_graphics.Controls.Add(text_extention_group);
                                // diff keeps the vertical gap between the size group box and the
                                // border box. Example: group box top 120 and border box top 90
                                // give diff 30. If the group box moves to 200, the border box goes
                                // to 170. The extension group is then stacked below the group box,
                                // with both margins between them.
                                int diff = groupBox_datumsize.Top - chkbx_border_enabled.Top;
                                groupBox_datumsize.Location = new Point(label15.Left, label15.Bottom + label15.Margin.Bottom + groupBox_datumsize.Margin.Top);
                                chkbx_border_enabled.Top = groupBox_datumsize.Top - diff;
                                text_extention_group.Location = new Point(groupBox_datumsize.Left, groupBox_datumsize.Bottom + groupBox_datumsize.Margin.Bottom + text_extention_group.Margin.Top);
                            }
                        }
                        catch { }
                        finally
                        {
                            this.ResumeLayout();
                        }
                        HideTabPage(tab_valveprofile);
                    }
                }
                // Geometric primitives get detailed editing only when the first layer holds
                // exactly one primitive, whose values fill the controls. With more than one, or
                // none, the fill, hatching and end-position controls are hidden. Types that are
                // not geometric also lose the style, thickness, cap and end-point controls.
                if (comp.ObjType == FTObject.ObjectType.Line || comp.ObjType == FTObject.ObjectType.Rectangle || comp.ObjType == FTObject.ObjectType.Arc || comp.ObjType == FTObject.ObjectType.Polygon)
                {
                    FTComponent.ComponentGraphics.Layer.Prim[] prims = comp.GraphProps.Layers[0].prims;
                    if (prims != null && comp.GraphProps.Layers[0].PrimCount == 1)
                    {
                        if (comp.ObjType == FTObject.ObjectType.Line || comp.ObjType == FTObject.ObjectType.Arc || comp.ObjType == FTObject.ObjectType.Polygon)
                        {
                            // Lines, arcs and polygons show the start and end caps of the single
                            // primitive. Rectangles hide both cap controls and their labels.
                            StartCapCtrl.cap = prims[0].cap_start;
                            EndCapCtrl.cap = prims[0].cap_end;
                        }
                        else
                        {
                            label23.Visible = false;
                            StartCapCtrl.Visible = false;
                            label24.Visible = false;
                            EndCapCtrl.Visible = false;
                        }
                        // With a single primitive the border is always enabled and checked, and
                        // the border box is hidden so it cannot be turned off. If the component
                        // colour is transparent, the primitive's own colour is shown instead of
                        // the black set above.
                        colorControlBorder.Enabled = true;
                        if (FTCompare.ColEqual(comp.GraphProps.color, Color.Transparent))
                            colorControlBorder.color = prims[0].color;
                        chkbx_border_enabled.Checked = true;
                        chkbx_border_enabled.Visible = false;

                        // Of the four geometric types, only Line reaches this branch. A line has
                        // no area, so every fill and hatching control is hidden. label3 then takes
                        // the place of the hidden border box.
                        if (comp.ObjType != FTObject.ObjectType.Rectangle && comp.ObjType != FTObject.ObjectType.Arc && comp.ObjType != FTObject.ObjectType.Polygon)
                        {
                            chkbx_fill.Visible = false;
                            colorControlFill.Visible = false;
                            label26.Visible = false;
                            chkbx_fillhatching.Visible = false;
                            checkBox_FinalExchange.Visible = false;
                            label27.Visible = false;
                            colorControlHatching.Visible = false;
                            label121.Visible = false;
                            if (comp.ObjType == FTObject.ObjectType.Line)
                            {
                                label3.Location = new Point(chkbx_border_enabled.Location.X, chkbx_border_enabled.Location.Y);
                                label3.Visible = true;
                            }
                        }
                        else
                        {
                            label3.Location = new Point(chkbx_border_enabled.Location.X, chkbx_border_enabled.Location.Y);
                            label3.Visible = true;
                            // Filling is on exactly when the primitive's fill colour is not
                            // transparent. When it is off, the fill colour control shows black and
                            // is disabled.
                            if (!FTCompare.ColEqual(prims[0].fill_color, Color.Transparent))
                            {
                                chkbx_fill.Checked = true;
                                colorControlFill.Enabled = true;
                                colorControlFill.color = prims[0].fill_color;
                            }
                            else
                            {
                                chkbx_fill.Checked = false;
                                colorControlFill.Enabled = false;
                                colorControlFill.color = Color.Black;
                            }

                            // When the first layer has hatching, hatching is checked and its
                            // settings are loaded, upgraded against the circuit's default hatching
                            // options. The final-exchange box is unchecked only when both red_off
                            // and export_last are true. Without hatching, both hatching controls
                            // are unchecked or disabled.
                            if (comp.GraphProps.Layers != null && comp.GraphProps.Layers.Length > 0 && comp.GraphProps.Layers[0].Hatching != null)
                            {
                                chkbx_fillhatching.Checked = colorControlHatching.Enabled = true;
                                checkBox_FinalExchange.Checked = (!comp.GraphProps.Layers[0].Hatching.red_off || !comp.GraphProps.Layers[0].Hatching.export_last);
                                colorControlHatching.HatchingSettings = comp.GraphProps.Layers[0].Hatching.GetNewHatchingOptionsIfOld(circ.DefaultHatchingOptions);
                            }
                            else
                            {
                                checkBox_FinalExchange.Enabled = chkbx_fillhatching.Checked = false;
                                colorControlHatching.Enabled = false;
                            }
                        }

                        // Line style and thickness come from the single primitive for every
                        // geometric type that reaches here.
                        style_ctl_line.style = prims[0].style;
                        thickness_ctl_line.thickness = prims[0].thickness;

                        // Arcs show radius and end and the drawing direction. The two direction
                        // boxes are always set to opposite values, so exactly one of them is
                        // checked.
                        if (comp.ObjType == FTObject.ObjectType.Arc)
                        {
                            textbox_radius.Text = prims[0].radius.ToString();
                            textbox_end.Text = prims[0].end.ToString();
                            checkbox_drawCA.Checked = prims[0].CA;
                            checkbox_drawCCW.Checked = !checkbox_drawCA.Checked;
                        }
                        else
                        {
                            textbox_endposition.Visible = false;
                            label121.Visible = false;
                        }

                        if (comp.ObjType == FTObject.ObjectType.Rectangle
                            || comp.ObjType == FTObject.ObjectType.Line
                            || comp.ObjType == FTObject.ObjectType.Arc)
                        {
                            // Rectangles keep their primitive's width and height in old_width and
                            // old_height, and those are the values shown in the size boxes.
                            if (comp.ObjType == FTObject.ObjectType.Rectangle)
                            {
                                old_width = prims[0].w;
                                textbox_width.Text = GetImperialOrMetricText(old_width, label_unit_width);
                                old_height = prims[0].h;
                                textbox_height.Text = GetImperialOrMetricText(old_height, label_unit_height);
                            }
                            else if (comp.ObjType == FTObject.ObjectType.Arc)
                            {
                                // For arcs the origin boxes show the circle centre: origin plus
                                // half the extent plus the primitive offset. Example: origin.X 10,
                                // width 40 and x1 5 give cx 35. The size boxes show the two radii
                                // r1 and r2, which are stored in old_width and old_height.
                                label123.Text = SharedResources.TransProg("~LabelCircleCenter") + " cx";
                                label120.Text = SharedResources.TransProg("~LabelCircleCenter") + " cy";

                                textbox_origin_x.Text = GetImperialOrMetricText(comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2d + prims[0].x1, label_unit_origin_x);
                                textbox_origin_y.Text = GetImperialOrMetricText(comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2d + prims[0].y1, label_unit_origin_y);
                                label122.Text = SharedResources.TransProg("~LabelRadius") + " rx";
                                label125.Text = SharedResources.TransProg("~LabelRadius") + " ry";

                                old_width = prims[0].r1;
                                textbox_width.Text = GetImperialOrMetricText(old_width, label_unit_width);
                                old_height = prims[0].r2;
                                textbox_height.Text = GetImperialOrMetricText(old_height, label_unit_height);
                            }
                            else
                            {
                                // For lines, d1/d3 is the centre of the bounding box, and the
                                // start and end points are the centre plus the rotated offsets
                                // -w/2 and +w/2 along x. FTObject.LocationRotation is called with
                                // 1 for the x part and 0 for the y part. Example: origin (10,20)
                                // and extent 40x10 give the centre (30,25).
                                double d1 = comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2d;
                                double d3 = comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2d;
                                double d2 = d1 + FTObject.LocationRotation(1, comp.GraphProps.rotation, -prims[0].w / 2, 0);
                                double d4 = d3 + FTObject.LocationRotation(0, comp.GraphProps.rotation, -prims[0].w / 2, 0);
                                double d5 = d1 + FTObject.LocationRotation(1, comp.GraphProps.rotation, prims[0].w / 2, 0);
                                double d6 = d3 + FTObject.LocationRotation(0, comp.GraphProps.rotation, prims[0].w / 2, 0);
                                // The four boxes are reused for the line's start and end points,
                                // which are kept in old_top_cx, old_top_cy, old_width and
                                // old_height. All four are formatted with the width unit label,
                                // and the labels are renamed to start point, end point, x and y.
                                textbox_origin_x.Text = GetImperialOrMetricText(old_top_cx = d2, label_unit_width);
                                textbox_origin_y.Text = GetImperialOrMetricText(old_top_cy = d4, label_unit_width);
                                textbox_width.Text = GetImperialOrMetricText(old_width = d5, label_unit_width);
                                textbox_height.Text = GetImperialOrMetricText(old_height = d6, label_unit_width);

                                label15.Text = SharedResources.TransProg("~LineStartPoint");
                                label119.Text = SharedResources.TransProg("~LineEndPoint");
                                label123.Text = "x";
                                label120.Text = "y";
                                label122.Text = "x";
                                label125.Text = "y";
                            }
                        }
                        else
                        {
                            // Polygons do not show label119.
                            label119.Visible = false;
                        }
                    }
                    else
                    {
                        colorControlFill.Visible = false;
                        chkbx_fill.Visible = false;
                        label26.Visible = false;
                        label121.Visible = false;
                        chkbx_fillhatching.Visible = false;
                        checkBox_FinalExchange.Visible = false;
                        label27.Visible = false;
                        colorControlHatching.Visible = false;
                        textbox_endposition.Visible = false;
                    }
                }
                else
                {
                    colorControlFill.Visible = false;
                    chkbx_fill.Visible = false;
                    label26.Visible = false;
                    label121.Visible = false;
                    chkbx_fillhatching.Visible = false;
                    checkBox_FinalExchange.Visible = false;
                    label27.Visible = false;
                    colorControlHatching.Visible = false;
                    textbox_endposition.Visible = false;
                    label_style.Visible = false;
                    label_thickness.Visible = false;
                    style_ctl_line.Visible = false;
                    thickness_ctl_line.Visible = false;
                    label23.Visible = false;
                    StartCapCtrl.Visible = false;
                    label24.Visible = false;
                    EndCapCtrl.Visible = false;
                    label119.Visible = false;
                }

                // An element without parameters gets a copy of default_param_list, and the circuit
                // is marked changed. Opening the dialog can therefore mark the circuit as modified
                // even if the user cancels.
                if (comp.MoAttr.Parameter == null && default_param_list != null)
                {
                    comp.MoAttr.Parameter = default_param_list.CopyParamList();
                    circ.SetChangedFlag();
                }

                // comp.DKI is read without a null check here and below. A null DKI throws, and the
                // outer catch then returns false.
                if (comp.DKI.sym_name != null)
                    textBox_symname.Text = comp.DKI.sym_name;

                // The part number comes from the first non-empty source: the DKI part number, then
                // the element's own attribute, then the same attribute stored on the DKI. If all
                // are empty, the text box keeps whatever it already holds.
                if (!string.IsNullOrEmpty(comp.DKI.part_nr))
                    txtbx_partnumber.Text = comp.DKI.part_nr;
                else if (!string.IsNullOrEmpty(comp.GetAttributeValue(FTConst.COMP_DKI_BESTELLNR)))
                    txtbx_partnumber.Text = comp.GetAttributeValue(FTConst.COMP_DKI_BESTELLNR);
                else if (!string.IsNullOrEmpty(comp.DKI.GetAttributeValue(FTConst.COMP_DKI_BESTELLNR)))
                    txtbx_partnumber.Text = comp.DKI.GetAttributeValue(FTConst.COMP_DKI_BESTELLNR);


                if (comp.designation != null)
                    designationTextBox.Text = comp.designation;


                // The description uses the same three-step fallback as the part number: the DKI
                // description, then the element's attribute, then the DKI attribute.
                if (!string.IsNullOrEmpty(comp.DKI.description))
                    description_tb.Text = comp.DKI.description;
                else if (!string.IsNullOrEmpty(comp.GetAttributeValue(FTConst.COMP_DKI_BSCHR)))
                    description_tb.Text = comp.GetAttributeValue(FTConst.COMP_DKI_BSCHR);
                else if (!String.IsNullOrEmpty(comp.DKI.GetAttributeValue(FTConst.COMP_DKI_BSCHR)))
                    description_tb.Text = comp.DKI.GetAttributeValue(FTConst.COMP_DKI_BSCHR);

                chkbx_label_visible.Checked = comp.uniquename_visible;
                FTComponent lab_attr_comp = comp.LabelAttributeComponent;
                // The copy-label box is checked when the element's label attribute component is
                // visible and can still be found in circ. Otherwise it is checked only for a
                // top-level element whose visible text box has exactly one line equal to its
                // designation followed by FTConst.DESIGNATION_REPLACE_SIGN0.
                if (lab_attr_comp != null && lab_attr_comp.GraphProps.visible && circ.FindComponent(lab_attr_comp.ID) != null)
                {
                    checkbox_attribute_copylabel.Checked = true;
                }
                else
                {
                    if (comp.ParentGroup == null && comp.GraphProps.text_box != null && comp.GraphProps.text_box.visible && comp.GraphProps.text_box.Lines != null
                    && comp.GraphProps.text_box.Lines.Length == 1 && comp.GraphProps.text_box.Lines[0].Equals(comp.designation + FTConst.DESIGNATION_REPLACE_SIGN0))
                    {
                        checkbox_attribute_copylabel.Checked = true;
                    }
                    else
                        checkbox_attribute_copylabel.Checked = false;
                }

                try
                {
                    // The variants tab is built at most once per form. Once TabPageSymbolVariants
                    // is set, later setups leave it as it is, so repeated calls never add a second
                    // page.
                    if (TabPageSymbolVariants == null)
                    {
                        // Variants come from the element's variant list when it has one. Each
                        // option description is translated, and selected_index is the position of
                        // the option whose id equals the variant's selected id. If none matches,
                        // selected_index keeps its default.
                        bool have_variant_tab = comp.GraphProps.list_variants != null;
                        if (have_variant_tab)
                        {
                            // Populate Symbol variants TabPage
                            TabPageSymbolVariants = new TabPage("Varianten");
                            SharedResources.TranslateControls(TabPageSymbolVariants);
                            TabControlProperties.TabPages.Add(TabPageSymbolVariants);
                            List<ctrlSymbolVariants.VariantSelSettings> lst_vs_settings1 = new List<ctrlSymbolVariants.VariantSelSettings>();
                            foreach (var sva in comp.GraphProps.list_variants)
                            {
                                ctrlSymbolVariants.VariantSelSettings vss = new ctrlSymbolVariants.VariantSelSettings();
                                vss.description = SharedResources.TransProg(sva.descr);
                                List<string> lstopts = new List<string>();
                                int i = 0;
                                foreach (var svao in sva.options)
                                {
                                    lstopts.Add(SharedResources.TransProg(svao.descr));
                                    if (sva.selected == svao.id)
                                        vss.selected_index = i;
                                    i++;
                                }
                                vss.values = lstopts.ToArray();
                                lst_vs_settings1.Add(vss);
                            }
                            symbolVariantsCtrl = new ctrlSymbolVariants(lst_vs_settings1, UpdatePreview);
                            TabPageSymbolVariants.Controls.Add(symbolVariantsCtrl);
                            symbolVariantsCtrl.Dock = DockStyle.Fill;
                        }
                        else
                        {
                            // Without a variant list, layers named with the "VARIANT0_" prefix are
                            // counted as variants. The first such layer is enough to build the
                            // tab.
                            foreach (var x in comp.GraphProps.Layers)
                            {
                                if (x.name.StartsWith("VARIANT0_"))
                                {
                                    have_variant_tab = true;
                                    break;
                                }
                            }
                            if (have_variant_tab) // old variant tab
                            {
                                // Populate Symbol variants TabPage
                                TabPageSymbolVariants = new TabPage("Varianten");
                                SharedResources.TranslateControls(TabPageSymbolVariants);
                                TabControlProperties.TabPages.Add(TabPageSymbolVariants);
                                ctrlSymbolVariants.VariantSelSettings vss = new ctrlSymbolVariants.VariantSelSettings();
                                vss.description = "Trennscheiben-Position";
                                List<string> lstopts = new List<string>();
                                int i = 0;
                                foreach (var x in comp.GraphProps.Layers)
                                {
                                    if (x.name.StartsWith("VARIANT0_"))
                                    {
                                        // The option text is the number after the prefix, parsed
                                        // as an int and printed again. Example: layers
                                        // "VARIANT0_01" (hidden) and "VARIANT0_2" (visible) give
                                        // options "1" and "2", with selected_index 1. A suffix
                                        // that is not numeric throws, and the catch below clears
                                        // the variant fields.
                                        lstopts.Add(int.Parse(x.name.Substring("VARIANT0_".Length)).ToString());
                                        if (x.visible)
                                            vss.selected_index = i;
                                        i++;
                                    }
                                }
                                vss.values = lstopts.ToArray();
                                List<ctrlSymbolVariants.VariantSelSettings> lst_vs_settings1 = new List<ctrlSymbolVariants.VariantSelSettings>();
                                lst_vs_settings1.Add(vss);
                                symbolVariantsCtrl = new ctrlSymbolVariants(lst_vs_settings1, UpdatePreview);
                                TabPageSymbolVariants.Controls.Add(symbolVariantsCtrl);
                                symbolVariantsCtrl.Dock = DockStyle.Fill;
                            }
                        }
                    }
                }
                catch
                {
                    // After a failure both fields are cleared, so the null check lets a later
                    // setup try to build the variants tab again.
                    TabPageSymbolVariants = null;
                    symbolVariantsCtrl = null;
                }

                // Without a text box the text tab is hidden. With one, the file-name and extended
                // tabs and the image browse button are hidden instead.
                if (comp.GraphProps.text_box == null)
                    HideTabPage(tab_text);
                else
                {
                    button_browse_image.Visible = false;
                    HideTabPage(tab_filename);
                    HideTabPage(tab_extended);

                    FillLinkLabelIDs(comp);
                    // Text lines are loaded only while the edit box is empty, so text already
                    // present there is not replaced by a repeated setup. A hidden text box falls
                    // back to the M2M default text, and then to the CMD default text.
                    if (tbx_textnew.Lines == null || tbx_textnew.Lines.Length < 1)
                    {
                        if (comp.GraphProps.text_box.visible)
                        {
                            // Linked attribute lines are rewritten only when there is one link id
                            // per text line. A line whose attrink_prop entry exists and has at
                            // least two elements is left as it is.
                            if (comp.GraphProps.text_box.attrink_lids != null && comp.GraphProps.text_box.attrink_lids.Length == comp.GraphProps.text_box.Lines.Length)
                            {
                                for (int i = 0; i < comp.GraphProps.text_box.attrink_lids.Length; i++)
                                {
                                    if (comp.GraphProps.text_box.attrink_prop == null || comp.GraphProps.text_box.attrink_prop.Length - 1 < i || comp.GraphProps.text_box.attrink_prop[i] == null || comp.GraphProps.text_box.attrink_prop[i].Length < 2)
                                    {
                                        try
                                        {
                                            // The link id is recorded under the line text both
                                            // before and after the rewrite, so AttribLinkIDs
                                            // resolves the old and the new spelling to the same
                                            // id. Ids of zero or less and empty lines are not
                                            // recorded.
                                            long curlaid = comp.GraphProps.text_box.attrink_lids[i];
                                            try
                                            {
                                                if (curlaid > 0 && !string.IsNullOrEmpty(comp.GraphProps.text_box.Lines[i]))
                                                    AttribLinkIDs[comp.GraphProps.text_box.Lines[i]] = curlaid;
                                            }
                                            catch { }
                                            FTCircuit clabcirc = circ;
                                            // The link target is the parent group if the element
                                            // has one. Otherwise it is looked up in circ, then in
                                            // the whole project as a component or RDT, then as a
                                            // line, then as a connector. A project hit sets
                                            // clabcirc to the circuit that holds the target.
                                            object la_group = comp.ParentGroup != null ? comp.ParentGroup : circ.FindCompOrRDT(curlaid);
                                            if (prj != null)
                                            {
                                                if (la_group == null)
                                                    la_group = prj.FindCompOrRDT(curlaid, out clabcirc);
                                                if (la_group == null)
                                                    la_group = prj.FindLine(curlaid);
                                                if (la_group == null)
                                                    la_group = prj.FindConnector(curlaid);
                                            }
                                            if (la_group != null)
                                            {
                                                // Only the text after the last dot is kept and
                                                // prefixed with the target's designation. Example:
                                                // line "K1.Pressure" linked to component "K2"
                                                // becomes "K2.Pressure". If the target lies in
                                                // another circuit and is not a circuit symbol, the
                                                // project's full prefix of that circuit plus a dot
                                                // comes first.
                                                string[] ltxts = comp.GraphProps.text_box.Lines[i].Split('.');
                                                int len = ltxts.Length;
                                                if (la_group is FTComponent)
                                                {
                                                    var cla = (FTComponent)la_group;
                                                    string r1 = ltxts[len - 1];
                                                    string replcla = cla.designation + "." + r1;
                                                    if (clabcirc == circ || cla.ownerdata.isCircuitSymbol)
                                                        comp.GraphProps.text_box.Lines[i] = replcla;
                                                    else if (prj != null)
                                                        comp.GraphProps.text_box.Lines[i] = prj.prj_options.GetFullPrefix(clabcirc) + "." + replcla;
                                                }
                                                else if (la_group is FTLine)
                                                {
                                                    var cla = (FTLine)la_group;
                                                    string r1 = ltxts[len - 1];
                                                    string replcla = cla.designation + "." + r1;
                                                    if (clabcirc == circ || cla.ownerdata.isCircuitSymbol)
                                                        comp.GraphProps.text_box.Lines[i] = replcla;
                                                    else if (prj != null)
                                                        comp.GraphProps.text_box.Lines[i] = prj.prj_options.GetFullPrefix(clabcirc) + "." + replcla;
                                                }
                                                else if (la_group is FTConnector)
                                                {
                                                    // A connector target is written as component
                                                    // designation, connector designation and the last
                                                    // text part, joined by dots, for example
                                                    // "K2.X1.Pressure". A connector without a component
                                                    // leaves the line unchanged.
                                                    var cla = (FTConnector)la_group;
                                                    FTComponent clacomp = cla.component;
                                                    string r1 = ltxts[len - 1];
                                                    if (clacomp != null)
                                                    {
                                                        string replcla = clacomp.designation + "." + cla.designation + "." + r1;
                                                        if (clabcirc == circ || clacomp.ownerdata.isCircuitSymbol)
                                                            comp.GraphProps.text_box.Lines[i] = replcla;
                                                        else if (prj != null)
                                                            comp.GraphProps.text_box.Lines[i] = prj.prj_options.GetFullPrefix(clabcirc) + "." + replcla;
                                                    }
                                                }
                                                else if (la_group is FTCircuit)
                                                {
                                                    // The right-to-left regex captures the text after
                                                    // the last dot. For the current circuit only that
                                                    // tail is kept, so "P1.Title" becomes "Title". For
                                                    // another circuit, everything before the last dot is
                                                    // replaced by that circuit's full prefix, and a line
                                                    // without a dot simply gets the prefix and a dot in
                                                    // front.
                                                    var cla = (FTCircuit)la_group;
                                                    if (cla == circ)
                                                        comp.GraphProps.text_box.Lines[i] = Regex.Replace(comp.GraphProps.text_box.Lines[i], "^(.*?)\\.(?<a>.*?)$", "${a}", RegexOptions.RightToLeft);
                                                    else if (comp.GraphProps.text_box.Lines[i].Contains("."))
                                                        comp.GraphProps.text_box.Lines[i] = Regex.Replace(comp.GraphProps.text_box.Lines[i], "^(.*?)\\.(?<a>.*?)$",
                                                            prj.prj_options.GetFullPrefix(cla) + ".${a}", RegexOptions.RightToLeft);
                                                    else
                                                        comp.GraphProps.text_box.Lines[i] = prj.prj_options.GetFullPrefix(cla) + "." + comp.GraphProps.text_box.Lines[i];
                                                }
                                                else if (la_group is FTTreeNode)
                                                {
                                                    FTTreeNode cla = (FTTreeNode)la_group;
                                                    if (cla != null)
                                                    {
                                                        // Tree nodes keep the last dot and everything after
                                                        // it, and everything before that dot is replaced by
                                                        // the node's full prefix. A line without any dot
                                                        // does not match, so it stays unchanged.
                                                        comp.GraphProps.text_box.Lines[i] = Regex.Replace(comp.GraphProps.text_box.Lines[i], "^(.*?)(?<a>\\..*?)$",
                                                            prj.prj_options.GetFullPrefix(cla) + "${a}", RegexOptions.RightToLeft);
                                                    }
                                                }
                                            }
                                            try
                                            {
                                                if (curlaid > 0 && !string.IsNullOrEmpty(comp.GraphProps.text_box.Lines[i]))
                                                    AttribLinkIDs[comp.GraphProps.text_box.Lines[i]] = curlaid;
                                            }
                                            catch { }

                                        }
                                        catch { }
                                    }
                                }
                            }
                            // The edit box shows the lines after the rewrite, so linked attributes
                            // appear under their current designations. The rewrite has also
                            // changed the text box lines of the component itself.
                            tbx_textnew.Lines = comp.GraphProps.text_box.Lines;
                        }
                        else if (comp.GraphProps.text_box.default_text_M2M != null)
                        {
                            tbx_textnew.Lines = comp.GraphProps.text_box.default_text_M2M;
                        }
                        else
                        {
                            tbx_textnew.Lines = comp.GraphProps.text_box.default_text_CMD;
                        }
                    }
                    tbx_textnew.Focus();

                    // The text box's visibility drives the visible box and enables the percentage
                    // and auto-height controls. adjust_tab_fill_vis runs after these are set.
                    check_chgbl_text.Checked = comp.GraphProps.text_box.visible;

                    numericUpDown_percent.Enabled = comp.GraphProps.text_box.visible;
                    chkbx_autoheight.Enabled = comp.GraphProps.text_box.visible;

                    adjust_tab_fill_vis();

                    colorButton_text.Color = comp.GraphProps.text_box.color;
                    // A fill colour that is not transparent checks the text fill box and shows
                    // that colour. A transparent fill disables the fill label and sets the button
                    // to transparent.
                    if (!FTCompare.IsTransparent(comp.GraphProps.text_box.fill_color))
                    {
                        chkbx_text_fill.Checked = true;
                        colorButton_text_fill.Color = comp.GraphProps.text_box.fill_color;
                    }
                    else
                    {
                        label_text_fill.Enabled = false;
                        colorButton_text_fill.Color = Color.Transparent;
                    }

                    // The font button uses the text box's real height, while the edit box always
                    // uses size 12 with the same font name and weight. This keeps the edit box
                    // readable whatever the drawing text size is.
                    btn_text_font.Font = SharedResources.GetFont(null, comp.GraphProps.text_box.font_name, comp.GraphProps.text_box.height, comp.GraphProps.text_box.bold);
                    tbx_textnew.Font = SharedResources.GetFont(null, comp.GraphProps.text_box.font_name, 12, comp.GraphProps.text_box.bold);

                    FTComponent.ComponentGraphics.TextHAlign halign = comp.GraphProps.text_box.halign;
                    FTComponent.ComponentGraphics.TextVAlign valign = comp.GraphProps.text_box.valign;

                    halign_tb_l.Checked = halign == FTComponent.ComponentGraphics.TextHAlign.Left;
                    halign_tb_c.Checked = halign == FTComponent.ComponentGraphics.TextHAlign.Center;
                    halign_tb_r.Checked = halign == FTComponent.ComponentGraphics.TextHAlign.Right;

                    valign_tb_t.Checked = valign == FTComponent.ComponentGraphics.TextVAlign.Top;
                    valign_tb_c.Checked = valign == FTComponent.ComponentGraphics.TextVAlign.Center;
                    valign_tb_b.Checked = valign == FTComponent.ComponentGraphics.TextVAlign.Bottom;
                    checkBox_F.Checked = comp.GraphProps.text_box.textframestyle != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                    // The frame style combo starts at textframe_selected_index, and each known
                    // frame style then overrides it with its fixed index 0 to 3. With style None
                    // the field's value stays selected, but the combo is disabled because the
                    // frame box is unchecked.
                    combobox_textframestyle.SelectedIndex = textframe_selected_index;
                    if (comp.GraphProps.text_box.textframestyle == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect)
                        combobox_textframestyle.SelectedIndex = 0;
                    if (comp.GraphProps.text_box.textframestyle == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipsoid)
                        combobox_textframestyle.SelectedIndex = 1;
                    if (comp.GraphProps.text_box.textframestyle == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape)
                        combobox_textframestyle.SelectedIndex = 2;
                    if (comp.GraphProps.text_box.textframestyle == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse)
                        combobox_textframestyle.SelectedIndex = 3;
                    combobox_textframestyle.Enabled = checkBox_F.Checked;

                    // The reset box shows the opposite of change_text_prohibit.
                    check_Reset_Change_Text.Checked = !comp.GraphProps.text_box.change_text_prohibit;
                }
                // The file-name tab is filled only when the first layer's first primitive is a
                // bitmap with an image link. Embedded images show the link and enable the box.
                // Other images show image_file in a disabled box.
                if (comp.GraphProps.Layers != null && comp.GraphProps.Layers.Length != 0 && comp.GraphProps.Layers[0].get_prim_count > 0
                        && comp.GraphProps.Layers[0].prims[0].prim_type == FTComponent.ComponentGraphics.Layer.Prim.PrimType.Bitmap && comp.GraphProps.Layers[0].prims[0].image_link != null)
                {
                    if (comp.GraphProps.Layers[0].prims[0].embedded)
                    {
                        textBox_imagelink.Text = comp.GraphProps.Layers[0].prims[0].image_link;
                        textBox_imagelink.Enabled = true;
                        radioBtn_imagelink2.Checked = true;
                    }
                    else
                    {
                        textBox_imagelink.Text = comp.GraphProps.Layers[0].prims[0].image_file;
                        textBox_imagelink.Enabled = false;
                        radioBtn_imagelink2.Checked = false;
                    }
                    // The second image radio button is enabled only when the box holds a path of
                    // an existing file. An empty text never reaches File.Exists.
                    radioBtn_imagelink2.Enabled = textBox_imagelink.Text.Length > 0
                        && File.Exists(textBox_imagelink.Text);
                }
                else
                {
                    HideTabPage(tab_filename);
                    button_browse_image.Visible = false;
                }
                // The foreground/background choice exists only for bitmaps, rectangles, arcs,
                // lines, polygons and texts. Any z location other than Background counts as
                // foreground. All other types hide the group.
                if (comp.ObjType == FTObject.ObjectType.Bitmap || comp.ObjType == FTObject.ObjectType.Rectangle || comp.ObjType == FTObject.ObjectType.Arc || comp.ObjType == FTObject.ObjectType.Line || comp.ObjType == FTObject.ObjectType.Polygon || comp.ObjType == FTObject.ObjectType.Text)
                {
                    radioBtn_z_axis.Checked = comp.GraphProps.z_axis != FTComponent.ComponentGraphics.ZLocation.Background;
                    radioBtn_z_axis2.Checked = comp.GraphProps.z_axis == FTComponent.ComponentGraphics.ZLocation.Background;
                }
                else
                    groupBox_z_axis.Visible = false;

                // DKI attributes are loaded first. SetupUserAttributes then gets true only when
                // listView_Attribute already has more than one row, so the order of these two
                // calls matters.
                SetupDKIAttributes(comp.DKI, false);
                SetupUserAttributes(comp.UserAttributes, (listView_Attribute.RowCount > 1));

                // The description sub-attribute box is checked only when a user attribute
                // component for the description exists and is visible.
                FTComponent descr_att_sub = comp.GetUserAttribute(FTConst.COMP_DKI_BSCHR);
                if (descr_att_sub != null && descr_att_sub.GraphProps.visible)
                {
                    checkBox_discr_att_sub.Checked = true;
                }
                else
                    checkBox_discr_att_sub.Checked = false;


                // Each field and combo box is cleared first, and then each event handler of a
                // known type fills its field and selects the combo item with the same evthnd_id.
                // If no item matches, index 0 stays selected. A later handler of the same type
                // overwrites an earlier one.
                if (TabControlProperties.TabPages.Contains(tab_general))
                {
                    tab_general.SuspendLayout();
                    comp_name.Text = "";
                    numericUpDown_ribbon.SelectedIndex = 0;
                    comp_flow.Text = "";
                    numericUpDown_volume_flow.SelectedIndex = 0;
                    comp_diameter.Text = "";
                    numericUpDown_diameter.SelectedIndex = 0;
                    comp_pressure_min.Text = "";
                    numericUpDown_pressure_min.SelectedIndex = 0;
                    comp_pressure_max.Text = "";
                    numericUpDown_pressure_max.SelectedIndex = 0;

                    if (comp.event_handlers != null)
                    {
                        foreach (FTComponent.EventHandler e in comp.event_handlers)
                        {
                            switch (e.type)
                            {
                                case FTComponent.EventHandler.EventType.Name:
                                    comp_name.Text = e.obj;
                                    foreach (FTComponent.EventHandler rt in numericUpDown_ribbon.Items)
                                    {
                                        if (rt.evthnd_id == e.evthnd_id)
                                        {
                                            numericUpDown_ribbon.SelectedItem = rt;
                                            break;
                                        }
                                    }
                                    break;
                                case FTComponent.EventHandler.EventType.VolumeFlow:
                                    comp_flow.Text = e.obj;
                                    foreach (FTComponent.EventHandler rt in numericUpDown_volume_flow.Items)
                                    {
                                        if (rt.evthnd_id == e.evthnd_id)
                                        {
                                            numericUpDown_volume_flow.SelectedItem = rt;
                                            break;
                                        }
                                    }
                                    break;
                                case FTComponent.EventHandler.EventType.Diameter:
                                    comp_diameter.Text = e.obj;
                                    foreach (FTComponent.EventHandler rt in numericUpDown_diameter.Items)
                                    {
                                        if (rt.evthnd_id == e.evthnd_id)
                                        {
                                            numericUpDown_diameter.SelectedItem = rt;
                                            break;
                                        }
                                    }
                                    break;
                                case FTComponent.EventHandler.EventType.PressureMin:
                                    comp_pressure_min.Text = e.obj;
                                    foreach (FTComponent.EventHandler rt in numericUpDown_pressure_min.Items)
                                    {
                                        if (rt.evthnd_id == e.evthnd_id)
                                        {
                                            numericUpDown_pressure_min.SelectedItem = rt;
                                            break;
                                        }
                                    }
                                    break;
                                case FTComponent.EventHandler.EventType.PressureMax:
                                    comp_pressure_max.Text = e.obj;
                                    foreach (FTComponent.EventHandler rt in numericUpDown_pressure_max.Items)
                                    {
                                        if (rt.evthnd_id == e.evthnd_id)
                                        {
                                            numericUpDown_pressure_max.SelectedItem = rt;
                                            break;
                                        }
                                    }
                                    break;

                            }
                        }
                    }
                    tab_general.ResumeLayout();
                }


                // Without an event source the event tab is hidden and also removed from
                // all_tab_pages. The event and extended tabs are then hidden whether or not there
                // is an event source.
                if (event_source == null)
                {
                    HideTabPage(tab_Event);
                    all_tab_pages.Remove(tab_Event);
                }

                HideTabPage(tab_extended);
                HideTabPage(tab_Event);
                if (TabControlProperties.TabPages.Contains(tab_assembly_path))
                {
                    bool has_assembly_path_conn = false;
                    try
                    {
                        // Every connector id control in the assembly-path group is reset to
                        // conn_id 0, hidden and given the current project, circuit, element and
                        // designation options, so values from an earlier element cannot carry
                        // over. A slot counts as taken only once its conn_id is 1 or more.
                        foreach (Control ctrl in groupBox_assembly_path.Controls)
                        {
                            if (ctrl is LabelCtrl.ConnIdCtrl conn_id_ctrl)
                            {
                                conn_id_ctrl.conn_id = 0;
                                conn_id_ctrl.prj = prj;
                                conn_id_ctrl.circ = circ;
                                conn_id_ctrl.component_id = component_id;
                                conn_id_ctrl.Visible = false;
                                conn_id_ctrl.designation_options = settings.designation_options;
                            }
                        }

                        List<FTConnector> mount_connectors = new List<FTConnector>();
                        string sensor1_text = null;
                        string sensor2_text = null;
                        string sensor3_text = null;
                        string beltmotor_text = null;
                        string separator_text = null;

                        // Conveyor modules use fixed connector names: three sensors, a motor and a
                        // separator for the first model, and two sensors and a motor for the
                        // second and third. Any other element offers all its connectors. Names the
                        // module lacks are left empty.
                        if (comp.MoAttr.MoName == "Animations.ConveyorModule")
                        {
                            FTConnector BG1_connector = comp.GetConnector("BG1");
                            FTConnector BG2_connector = comp.GetConnector("BG2");
                            FTConnector BG3_connector = comp.GetConnector("BG3");
                            FTConnector MRI_connector = comp.GetConnector("MRI");
                            FTConnector MB_connector = comp.GetConnector("MB");
                            mount_connectors.Add(BG1_connector);
                            mount_connectors.Add(BG2_connector);
                            mount_connectors.Add(BG3_connector);
                            mount_connectors.Add(MRI_connector);
                            mount_connectors.Add(MB_connector);
                            sensor1_text = SharedResources.TransProg("~Sensor") + " 1";
                            sensor2_text = SharedResources.TransProg("~Sensor") + " 2";
                            sensor3_text = SharedResources.TransProg("~Sensor") + " 3";
                            beltmotor_text = SharedResources.TransProg("~BeltMotor");
                            separator_text = SharedResources.TransProg("~Separator");
                        }
                        else if (comp.MoAttr.MoName == "Animations.ConveyorModule2" || comp.MoAttr.MoName == "Animations.ConveyorModule3")
                        {
                            FTConnector BG1_connector = comp.GetConnector("BG1");
                            FTConnector BG2_connector = comp.GetConnector("BG2");
                            FTConnector QAI_connector = comp.GetConnector("QAI");
                            mount_connectors.Add(BG1_connector);
                            mount_connectors.Add(BG2_connector);
                            mount_connectors.Add(QAI_connector);
                            sensor1_text = SharedResources.TransProg("~Sensor") + " 1";
                            sensor2_text = SharedResources.TransProg("~Sensor") + " 2";
                            beltmotor_text = SharedResources.TransProg("~BeltMotor");
                        }
                        else
                        {
                            foreach (FTConnector conns in comp.GetAllConnectors())
                            {
                                mount_connectors.Add(conns);
                            }
                        }


                        try
                        {
                            // Connectors are ordered with ConnSort relative to the element centre.
                            // The order decides which slot each one fills. A sort failure keeps
                            // the original order.
                            if (mount_connectors.Count > 1)
                                mount_connectors.Sort(new ConnSort(comp.GraphProps.center));
                        }
                        catch
                        {
                        }

                        // Only visible connectors with attributes that are not internal take part.
                        // A connector left of the centre, or any connector once the module slot is
                        // taken, goes into the next free sensor slot while sensor 3 is free. All
                        // other connectors fill the belt motor, separator and module slots, in
                        // that order. Example: left, right, right gives sensor 1, belt motor and
                        // separator.
                        foreach (FTConnector conn in mount_connectors)
                        {
                            if (conn.ConnAttribs != null && !conn.ConnAttribs.is_internal && conn.GraphProps.visible)
                            {
                                has_assembly_path_conn = true;
                                if (conn.Center.X < comp.GraphProps.center.X || connIdCtrl_module.conn_id > 0)
                                {
                                    if (connIdCtrl_sensor3.conn_id < 1)
                                    {
                                        if (connIdCtrl_sensor1.conn_id < 1)
                                        {
                                            connIdCtrl_sensor1.SetConnector(conn, sensor1_text);
                                        }
                                        else if (connIdCtrl_sensor2.conn_id < 1)
                                        {
                                            connIdCtrl_sensor2.SetConnector(conn, sensor2_text);
                                        }
                                        else if (connIdCtrl_sensor3.conn_id < 1)
                                        {
                                            connIdCtrl_sensor3.SetConnector(conn, sensor3_text);
                                        }
                                        continue;
                                    }
                                }

                                if (connIdCtrl_beltmotor.conn_id < 1)
                                {
                                    connIdCtrl_beltmotor.SetConnector(conn, beltmotor_text);
                                }
                                else if (connIdCtrl_separator.conn_id < 1)
                                {
                                    connIdCtrl_separator.SetConnector(conn, separator_text);
                                }
                                else if (connIdCtrl_module.conn_id < 1)
                                {
                                    connIdCtrl_module.SetConnector(conn, null);
                                }


                            }
                        }
                    }
                    catch
                    {

                    }
                    // The assembly-path tab stays visible if at least one connector qualified or
                    // the element is a way valve. Each connector id control is then refreshed from
                    // the element.
                    if (has_assembly_path_conn == false && valve_pin_count < 1)
                        HideTabPage(tab_assembly_path);
                    else
                    {
                        foreach (Control ctrl in groupBox_assembly_path.Controls)
                        {
                            if (ctrl is LabelCtrl.ConnIdCtrl conn_id_ctrl)
                            {
                                conn_id_ctrl.UpdateComponent(comp);
                            }
                        }
                    }

                }

                // The terminal strip, cable and busbar tabs are shown only for elements of their
                // own type.
                if (comp.ObjType != FTObject.ObjectType.TerminalStrip)
                {
                    HideTabPage(tab_terminal_strip);
                }
                if (comp.ObjType != FTObject.ObjectType.CableBundle)
                {
                    HideTabPage(tab_cable);
                }
                if (comp.ObjType != FTObject.ObjectType.Busbar)
                {
                    HideTabPage(tab_busbar);
                }
                if (SharedResources.IsFeatureAvailable(SharedResources.AvailableFeatures.DetailedDesignation))
                {
                    // The detailed designation control is set up again only when the user has not
                    // edited the name, or its first field is empty. Holding Shift while this runs
                    // passes false as the last-but-one flag. comp_name_edited is reset at the end
                    // of this block.
                    if ((!comp_name_edited) || cd_formname.designation1.Text == null || cd_formname.designation1.Text.Length < 1)
                    {
                        long comp_parent_id = -1;

                        FTConnector master_conn = comp.GetMasterConnector();
                        if (master_conn != null)
                            comp_parent_id = master_conn.ID;
                        cd_formname.Setup(comp.ownerdata, comp.designation, comp_parent_id, circ, prj, UpdateFullComponentIDPreview, designationTextBox, designation_tb, settings.designation_options, OpenDesgOptsCallBack, DesignationSystemChangedCallback, !(ModifierKeys == Keys.Shift), null);
                        _is_open_check_designation_form = cd_formname.checkBox_macro.Checked;
                    }
                    List<string> desgs = new List<string>();
                    designation_combobox.Items.Clear();
                    // Candidates for the owner combo are the other non-drawing circuit symbols in
                    // circ that have no attribute owner and are neither deleted nor replaced. With
                    // more than one candidate, they are sorted with SortedNameComparer.
                    foreach (FTComponent c in circ.Components)
                    {
                        if (!c.IsDrawingComponent && c.ownerdata.isCircuitSymbol && c.ownerdata.attribOwnerID <= 0 && c.ID != comp.ID &&
                            !c.component_deleted && !c.replaced)
                        {
                            string ds = c.designation;
                            desgs.Add(ds);
                        }
                    }

                    try
                    {
                        if (desgs.Count > 1)
                            desgs.Sort(new SortedNameComparer());
                    }
                    catch { }

                    designation_combobox.Items.AddRange(desgs.ToArray());
                    // A default-designation owner wins over an attribute owner. The owner is
                    // looked up in circ first and then in the project. If it is not found, the
                    // stored full or owner name is shown instead. newtabsel becomes 1 or 2
                    // accordingly, and only the attribute-owner case sets ownerisset.
                    if (comp.comp_is_default_dsg > 0)
                    {
                        ownerid = comp.comp_is_default_dsg;

                        FTCircuit attr_owner_clabcirc = circ;
                        FTComponent attr_owner_comp = circ.FindComponent(ownerid);
                        if (attr_owner_comp == null && prj != null)
                            attr_owner_comp = prj.FindComponent(ownerid, out attr_owner_clabcirc);
                        if (attr_owner_comp != null)
                            designation_combobox.Text = attr_owner_comp.designation;
                        else
                            designation_combobox.Text = comp.ownercomp_fullds;
                        newtabsel = 1;
                    }
                    else if (comp.ownerdata.isCircuitSymbol && comp.ownerdata.attribOwnerID > 0)
                    {
                        ownerid = comp.ownerdata.attribOwnerID;
                        FTCircuit attr_owner_clabcirc = circ;
                        FTComponent attr_owner_comp = circ.FindComponent(ownerid);
                        if (attr_owner_comp == null && prj != null)
                            attr_owner_comp = prj.FindComponent(ownerid, out attr_owner_clabcirc);
                        if (attr_owner_comp != null)
                            designation_combobox.Text = attr_owner_comp.designation;
                        else
                            designation_combobox.Text = comp.ownerdata.attribOwnerName;
                        newtabsel = 2;
                        ownerisset = true;
                    }
                    cbx_synsel.SelectedIndex = newtabsel;
                    // The third option exists only for circuit symbols. For other elements a
                    // selection of index 2 is moved to 0 before item 2 is removed, so the combo
                    // never keeps a selection on an item that is removed.
                    if (comp.ownerdata.isCircuitSymbol)
                    {
                        if (cbx_synsel.Items.Count < 3)
                            cbx_synsel.Items.Add(SharedResources.TransProg("~SubSymbol"));
                    }
                    else
                    {
                        if (cbx_synsel.SelectedIndex == 2)
                            cbx_synsel.SelectedIndex = 0;
                        if (cbx_synsel.Items.Count > 2)
                            cbx_synsel.Items.RemoveAt(2);
                    }
                    // If the parent or reference object was updated, the label-visible box is read
                    // again from the component.
                    if (UpdateParentOrReferenceObject(comp))
                    {
                        chkbx_label_visible.Checked = comp.uniquename_visible;
                    }

                    comp_name_edited = false;
                }
                else
                {
                    // Without the detailed designation feature, the plain text box gets the
                    // designation and the designation tab is hidden.
                    designation_tb.Text = comp.designation;
                    HideTabPage(designationTB);
                }


                if (comp.ObjType == FTObject.ObjectType.Busbar)
                {
                    CompEndCtrl.style = comp.GraphProps.end_style;
                    CompEndCtrl.show_none_option = false;
                    bool anyElectric = false;
                    // Only the first connector is examined, because both branches leave the loop.
                    // If the busbar has no connectors, or its first one is not electric, the plug
                    // and socket end options are hidden.
                    foreach (FTConnector c in comp.GetAllConnectors())
                    {
                        if (c.ConnType != FTObject.ConnectorType.Electric && c.ConnType != FTObject.ConnectorType.ElectricSinglePole)
                            break;
                        anyElectric = true;
                        break;
                    }
                    if (!anyElectric)
                    {
                        CompEndCtrl.show_electric_plug = false;
                        CompEndCtrl.show_electric_socket = false;
                    }


                    List<FTConnector> master_conns = comp.GetAllMasterConnectors();

                    try
                    {
                        // Each master connector's facing number marks one end: 4 sets has_left, 6
                        // sets le, 8 sets has_top and 2 sets has_bottom. Other values mark
                        // nothing. If reading fails, all four are set true so that every end stays
                        // available.
                        CompEndCtrl.has_left = CompEndCtrl.le = CompEndCtrl.has_top = CompEndCtrl.has_bottom = false;
                        foreach (FTConnector c in master_conns)
                        {
                            int NumberOfCompFacingDirection = c.GetNumberOfCompFacingDirection();
                            if (NumberOfCompFacingDirection == 4)
                                CompEndCtrl.has_left = true;
                            else if (NumberOfCompFacingDirection == 6)
                                CompEndCtrl.le = true;
                            else if (NumberOfCompFacingDirection == 8)
                                CompEndCtrl.has_top = true;
                            else if (NumberOfCompFacingDirection == 2)
                                CompEndCtrl.has_bottom = true;
                        }
                    }
                    catch
                    {
                        CompEndCtrl.has_left = CompEndCtrl.le = CompEndCtrl.has_top = CompEndCtrl.has_bottom = true;
                    }


                    CompEndCtrl.Setup();

                    // The starting tab and the busbar callback are set only while the form is not
                    // yet visible. A setup run on a form that is already shown keeps the user's
                    // current tab.
                    if (!this.Visible)
                    {
                        TabControlProperties.SelectedTab = tab_busbar;
                        CompEndCtrl.callback = CompEndCtrl_CallBack;
                    }
                }
                else if (comp.ObjType == FTObject.ObjectType.Line || comp.ObjType == FTObject.ObjectType.Rectangle || comp.ObjType == FTObject.ObjectType.Arc || comp.ObjType == FTObject.ObjectType.Bitmap || comp.ObjType == FTObject.ObjectType.Polygon)
                {
                    if (!this.Visible)
                    {
                        TabControlProperties.SelectedTab = tab_graphics;
                    }
                }
                else if (!this.Visible)
                {
                    // Before the form is shown, the starting tab is chosen by the first match:
                    // terminal strip, cable bundle, valve, profile for configuration symbols,
                    // attributes for elements without pins or text, explosion for elements with
                    // both, or text. Terminal strips and bundles also lose the graphics tab.
                    if (comp.ObjType == FTObject.ObjectType.TerminalStrip)
                    {
                        HideTabPage(tab_graphics);
                        TabControlProperties.SelectedTab = tab_terminal_strip;
                    }
                    else if (comp.ObjType == FTObject.ObjectType.CableBundle)
                    {
                        HideTabPage(tab_graphics);
                        TabControlProperties.SelectedTab = tab_cable;
                    }
                    else if (TabControlProperties.TabPages.Contains(tab_valve))
                    {
                        TabControlProperties.SelectedTab = tab_valve;
                    }
                    else if (TabControlProperties.TabPages.Contains(tab_valveprofile) && IsConfigurationSymbol())
                    {
                        TabControlProperties.SelectedTab = tab_valveprofile;
                    }
                    else if (comp.DKI.pin_count < 1 && comp.GraphProps.text_box == null)
                    {
                        TabControlProperties.SelectedTab = tab_attribute;
                    }
                    else if (comp.DKI.pin_count > 0 && comp.GraphProps.text_box != null)
                    {
                        TabControlProperties.SelectedTab = tab_explosion;
                    }
                    else if (comp.GraphProps.text_box != null)
                    {
                        TabControlProperties.SelectedTab = tab_text;
                    }
                }
                try
                {
                    // A tab requested through the tab field overrides the default choice, but only
                    // if that page is still in the tab control. OPC and DDE requests instead put
                    // the OPC control into the matching client mode. Errors here do not fail the
                    // setup.
                    if (tab == CompAttribsTabPagesArgs.Valve && TabControlProperties.TabPages.Contains(tab_valve))
                    {
                        TabControlProperties.SelectedTab = tab_valve;
                    }
                    if (tab == CompAttribsTabPagesArgs.ValveProfile && TabControlProperties.TabPages.Contains(tab_valveprofile) && IsConfigurationSymbol())
                    {
                        TabControlProperties.SelectedTab = tab_valveprofile;
                    }
                    if (tab == CompAttribsTabPagesArgs.ExternalLoad && TabControlProperties.TabPages.Contains(TabPageExternalLoad))
                    {
                        TabControlProperties.SelectedTab = TabPageExternalLoad;
                    }
                    if (tab == CompAttribsTabPagesArgs.ForceProfile && TabControlProperties.TabPages.Contains(TabPageForceProfile))
                    {
                        TabControlProperties.SelectedTab = TabPageForceProfile;
                    }
                    if (tab == CompAttribsTabPagesArgs.DistanceRule && TabControlProperties.TabPages.Contains(TabPageDistanceRule))
                    {
                        TabControlProperties.SelectedTab = TabPageDistanceRule;
                    }
                    if (tab == CompAttribsTabPagesArgs.Attributes && TabControlProperties.TabPages.Contains(tab_attribute))
                    {
                        TabControlProperties.SelectedTab = tab_attribute;
                    }
                    if (tab == CompAttribsTabPagesArgs.AssemblyPath && TabControlProperties.TabPages.Contains(tab_assembly_path))
                    {
                        TabControlProperties.SelectedTab = tab_assembly_path;
                    }

                    if (tab == CompAttribsTabPagesArgs.Graphics && TabControlProperties.TabPages.Contains(tab_graphics))
                    {
                        TabControlProperties.SelectedTab = tab_graphics;
                    }

                    if (tab == CompAttribsTabPagesArgs.FileName && TabControlProperties.TabPages.Contains(tab_filename))
                    {
                        TabControlProperties.SelectedTab = tab_filename;
                    }

                    if (tab == CompAttribsTabPagesArgs.Event && TabControlProperties.TabPages.Contains(tab_Event))
                    {
                        TabControlProperties.SelectedTab = tab_Event;
                    }
                    if (tab == CompAttribsTabPagesArgs.Animation && TabControlProperties.TabPages.Contains(CO_Animation))
                    {
                        TabControlProperties.SelectedTab = CO_Animation;
                    }
                    if (tab == CompAttribsTabPagesArgs.OPC)
                    {
                        if (opcControlCtrl != null)
                            opcControlCtrl.action(Form_Opc_Dde_OPCControlCtrl.ClientMode.opc);
                    }
                    if (tab == CompAttribsTabPagesArgs.DDE)
                    {
                        if (opcControlCtrl != null)
                            opcControlCtrl.action(Form_Opc_Dde_OPCControlCtrl.ClientMode.dde);
                    }
                }
                catch { }
                // The outer layout suspension ends without an immediate layout, and PerformLayout
                // then lays out once. EndUpdate balances the BeginUpdate from the start, and only
                // then is true returned.
                this.ResumeLayout(false);
                this.PerformLayout();
                circ.EndUpdate();
                return true;
            }
            catch
            {
                // Any exception after the update began resumes the layout and ends the circuit
                // update, and false is returned. Unlike a missing element, this path does not
                // close the form.
                if (update_begun)
                {
                    this.ResumeLayout(false);
                    circ.EndUpdate();
                }
            }
            return false;
        }
        /// <summary>
        /// Symbol variants page, created at most once per form and added to TabControlProperties.
        /// It is cleared only when building it fails.
        /// </summary>
        private TabPage TabPageSymbolVariants;
        /// <summary>
        /// Read by the designation block and reset to false at its end. It is set true outside this
        /// method.
        /// </summary>
        private bool comp_name_edited;
        /// <summary>
        /// True only while the jumper box is being set from the component during setup, and false
        /// at all other times.
        /// </summary>
        private bool enable_stage_state;
        /// <summary>
        /// Delimiter link label, created once and only for text objects in a project, and added to
        /// the form hidden.
        /// </summary>
        private LinkLabel linklabel_delim;
        private string obj_name;
        /// <summary>
        /// old_width and old_height hold the first geometry loaded: width and height for
        /// rectangles, radii for arcs, or the end point for lines.
        /// </summary>
        private double old_height;
        /// <summary>
        /// Start point of a line as it was loaded. Only line objects set these two fields.
        /// </summary>
        private double old_top_cx;
        private double old_top_cy;
        private double old_width;
        /// <summary>
        /// Set only when the attribute-owner branch of the designation block runs. It is never
        /// reset here.
        /// </summary>
        private bool ownerisset;
        private ctrlSymbolVariants symbolVariantsCtrl;
        /// <summary>
        /// Number of valve pins taken from the model name, from 2 to 10, or 0 when the element is
        /// not a way valve. It also keeps the assembly-path tab visible.
        /// </summary>
        private int valve_pin_count;
    }
}
