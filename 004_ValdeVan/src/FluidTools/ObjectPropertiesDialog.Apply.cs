using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    public partial class ObjectPropertiesDialog : Form
    {
        private void ButtonApply_Click(object sender, EventArgs e)
        {
            bool editOpen = false;
            try
            {
                // This flag stays set while the edit is applied and is reset on every early
                // return. Code elsewhere in the form reads it while the handler is running.
                _f38d_ = true;
                // Opens the edit on the circuit. Every exit path below, including the
                // duplicate-label and duplicate-attribute cancels, calls _f2f46_ on circ so the
                // two calls stay paired.
                circ._f2f44_(false);
                editOpen = true;
                FTComponent component = circ.FindComponent(_f23d_);
                if (component == null)
                {
                    // The component may have been removed while the dialog was open. The edit is
                    // closed and the dialog dismissed without applying anything.
                    circ._f2f46_();
                    editOpen = false;
                    Close();
                }
                else
                {
                    circ.SetChangedFlag();
                    component.changed = true;
                    component.change_count = SharedResources.NewConnectId;
                    // The label before the edit. It is needed later to rename references in text
                    // boxes, in the circuit and in the project once the label changes.
                    string text = component.designation;
                    // The duplicate-label check runs only when this component is not excluded by
                    // _f3965_ and the label is not linked to another component, either because the
                    // link mode is 0 or because no link target text is entered.
                    if (!component._f3965_ && (comboBoxSymbolType.SelectedIndex == 0 || comboBoxParentDesignation.Text.Length < 1))
                    {
                        // Inside a project every circuit's components are searched, so a label
                        // already used in another circuit also counts as a duplicate.
                        foreach (FTComponent ftcomponent in prj == null ? circ.Components : prj._f43a8_())
                        {
                            if (!ftcomponent._f3965_)
                            {
                                if (!ftcomponent._f35fc_)
                                {
                                    if (!ftcomponent.is_move_packed)
                                    {
                                        if (ftcomponent.ClassType != FTObject.ObjectType.Cable)
                                        {
                                            // Two components where one carries is_position_sensor_target and the
                                            // other has is_pneumatic_cylinder or is_hydraulic_cylinder may share a label. Both
                                            // directions are checked.
                                            if ((!ftcomponent.is_pneumatic_cylinder && !ftcomponent.is_hydraulic_cylinder) || !component.is_position_sensor_target)
                                            {
                                                if ((!component.is_pneumatic_cylinder && !component.is_hydraulic_cylinder) || !ftcomponent.is_position_sensor_target)
                                                {
                                                    // A component whose label is taken from this
                                                    // component, by the link flag together with a
                                                    // matching ID, legitimately carries the same label
                                                    // and is skipped.
                                                    if (!ftcomponent._f34d7_._f39ce_ || ftcomponent._f34d7_._f14d8_ != component.ID)
                                                    {
                                                        if (ftcomponent != component && ftcomponent.designation == textBoxFullDesignation.Text)
                                                        {
                                                            dialog_displayed = true;
                                                            DialogResult dialogResult = MessageBox.Show(SharedResources.TransProg("~QuestionAcceptDuplicatedIdentificationLabel"), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                                            dialog_displayed = false;
                                                            // Accepting the duplicate stops the search, so the
                                                            // user is asked only once. Declining closes the edit
                                                            // and leaves every property unchanged, because
                                                            // nothing has been written yet.
                                                            if (dialogResult == DialogResult.Yes)
                                                            {
                                                                break;
                                                            }
                                                            circ._f2f46_();
                                                            _f38d_ = false;
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Attribute names must be unique among the non-empty rows. Empty or null names
                    // are ignored. A repeated name is reported on the attribute tab, and the user
                    // may keep it or cancel the whole apply.
                    List<string> list = new List<string>();
                    foreach (object obj in dataGridViewUserAttributes.Rows)
                    {
                        string text2 = (string)((DataGridViewRow)obj).Cells[0].Value;
                        if (text2 != null && text2.Length > 0)
                        {
                            if (list.Contains(text2))
                            {
                                dialog_displayed = true;
                                tabControlProperties.SelectedTab = tabPageUserAttributes;
                                DialogResult dialogResult = MessageBox.Show(SharedResources.TransProg("~QuestionAcceptDuplicatedAttributeName"), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                dialog_displayed = false;
                                if (dialogResult == DialogResult.Yes)
                                {
                                    break;
                                }
                                circ._f2f46_();
                                _f38d_ = false;
                                return;
                            }
                            else
                            {
                                list.Add(text2);
                            }
                        }
                    }
                    // Passed true when the label changes or the component is one of the four
                    // drawing types handled further down. Those paths change geometry or
                    // references that other objects depend on.
                    circ._f2fb2_(component.designation != textBoxFullDesignation.Text || component.ClassType == FTObject.ObjectType._e16a_ || component.ClassType == FTObject.ObjectType._e167_ || component.ClassType == FTObject.ObjectType._e169_ || component.ClassType == FTObject.ObjectType._e168_);
                    component._f127b_ = checkBoxDisplayInPartsLists.Checked;
                    component.DKI.part_nr = textBoxPartNumber.Text;
                    component.designation = textBoxFullDesignation.Text;
                    // Only connectors flagged _f3a79_ take the component's label. Other connectors
                    // keep their own label.
                    foreach (FTConnector ftconnector in component.GetAllConnectors())
                    {
                        if (ftconnector._f3a98_ != null && ftconnector._f3a98_._f3a79_)
                        {
                            ftconnector.designation = component.designation;
                        }
                    }
                    component.DKI.description = textBoxDescription.Text;
                    if (tabControlProperties.TabPages.Contains(tabPageDesignationDetails))
                    {
                        // Link mode 2 stores the reference in _f34d7_ and clears the _f9de_ link.
                        // Mode 1 does the reverse. Any other mode clears both, so at most one kind
                        // of link is ever stored.
                        if (comboBoxSymbolType.SelectedIndex == 2)
                        {
                            component._f34d7_._f14d8_ = _f14d8_;
                            component._f34d7_._f1d2b_ = comboBoxParentDesignation.Text;
                            component._f9de_ = 0L;
                            component._f1d2c_ = null;
                        }
                        else if (comboBoxSymbolType.SelectedIndex == 1)
                        {
                            component._f34d7_._f14d8_ = 0L;
                            component._f34d7_._f1d2b_ = null;
                            component._f34d7_._f9f9_ = null;
                            component._f34d7_._f39c6_ = null;
                            component._f9de_ = _f14d8_;
                            FTCircuit foundCircuit = circ;
                            FTComponent ftcomponent2 = circ.FindComponent(_f14d8_);
                            if (ftcomponent2 == null && prj != null)
                            {
                                ftcomponent2 = prj.FindComponent(_f14d8_, out foundCircuit);
                            }
                            if (ftcomponent2 != null)
                            {
                                string designation = ftcomponent2.designation;
                                // A target in another circuit is referred to as "circuit
                                // path.label", while one in the same circuit is referred to by its
                                // label alone.
                                string text3 = foundCircuit != circ ? prj.circuit_tree._f4359_(foundCircuit) + "." + designation : designation;
                                component._f1d2c_ = text3;
                                // The flag from this dialog is moved onto the linked target, with
                                // undo recorded in the target's circuit. The linked component then
                                // has its own flag cleared, so only the target carries it.
                                if (ftcomponent2._f127b_ != component._f127b_)
                                {
                                    SaveChangedAndUndo(changedCircuits, _f663_, undoActions, foundCircuit, "~ActionEditComponentProperties");
                                    ftcomponent2._f127b_ = component._f127b_;
                                }
                                component._f127b_ = false;
                            }
                            else
                            {
                                // The link target could not be found, so the typed text is kept as
                                // the reference.
                                component._f1d2c_ = comboBoxParentDesignation.Text;
                            }
                        }
                        else
                        {
                            component._f34d7_._f14d8_ = 0L;
                            component._f34d7_._f1d2b_ = null;
                            component._f34d7_._f9f9_ = null;
                            component._f34d7_._f39c6_ = null;
                            component._f9de_ = 0L;
                            component._f1d2c_ = null;
                        }
                        component._f34d7_._f1292_ = designationControl._fa04_.Text;
                        component._f34d7_._f1294_ = designationControl._fa02_.Text;
                        component._f34d7_._f39c9_ = designationControl._f9e1_.Text;
                        component._f34d7_._f1293_ = designationControl._fa03_.Text;
                        if (designationControl.checkBoxDefaultPrefixPostfix.Checked)
                        {
                            // Both fields are set to a single NUL character instead of the typed
                            // text when checkBoxDefaultPrefixPostfix is checked.
                            component._f34d7_.PrefixText = (component._f34d7_._f39ca_ = "\0");
                        }
                        else
                        {
                            component._f34d7_.PrefixText = designationControl.textBoxPrefix.Text;
                            component._f34d7_._f39ca_ = designationControl.textBoxPostfix.Text;
                        }
                        component._f34d7_._f39cb_ = designationControl.checkBoxIIns.Checked;
                        component._f34d7_._f39cd_ = designationControl.checkBoxIPid.Checked;
                        component._f34d7_._f39cc_ = designationControl.checkBoxIPlc.Checked;
                        component._f34d7_._f39ce_ = (designationControl.DesignatingSystem != 0);
                        component._f34d7_._f3257_ = designationControl.checkBoxSuppressIht.Checked;
                        foreach (FTConnector ftconnector2 in component.GetAllConnectors())
                        {
                            // The _f3257_ setting is copied to every connector whose _f3a98_
                            // exists and is not flagged _f3a79_. Flagged connectors took the label
                            // in the loop above instead.
                            if (ftconnector2._f3a98_ != null && !ftconnector2._f3a98_._f3a79_)
                            {
                                ftconnector2._f3a98_._f3257_ = component._f34d7_._f3257_;
                            }
                        }
                        component._f34d7_.designating_system = designationControl.DesignatingSystem;
                        // When _f39ce_ is set, the label shown by designationControl replaces the label typed
                        // in the designation box.
                        if (component._f34d7_._f39ce_)
                        {
                            component.designation = designationControl.full_tag;
                        }
                    }
                    try
                    {
                        if (checkBoxTreatAsContactActuator.Visible)
                        {
                            if (checkBoxTreatAsContactActuator.Checked)
                            {
                                // Turning checkBoxTreatAsContactActuator on sets _f3963_ and makes sure an electric-label
                                // connector named "E" exists. The connector is added to the first
                                // layer, creating a "default" layer if the component has none, and
                                // is hidden.
                                if (component._f3a3c_ == null || !component._f3a3c_._f3967_)
                                {
                                    if (component._f3a3c_ == null)
                                    {
                                        component._f3a3c_ = new FTComponent.SymbolData();
                                    }
                                    component._f3a3c_._f3963_ = true;
                                    if (component.GetVirtualConnector() == null)
                                    {
                                        FTConnector ftconnector3 = new FTConnector(FTObject.SymbolType.ElectricLabel);
                                        ftconnector3._f2e1f_ = "E";
                                        ftconnector3.GraphProps._f3a8a_ = new PointD(0.0, 0.0);
                                        ftconnector3._f3a98_ = new FTConnector.ConnectorLabelInfo();
                                        ftconnector3._f3a98_._f3a79_ = true;
                                        ftconnector3._f3a98_.description = "~ElectricContact";
                                        if (component.GraphProps.Layers.Length < 1)
                                        {
                                            component.GraphProps._f3646_("default");
                                        }
                                        FTComponent.ComponentGraphics.LayerInfo firstLayer = component.GraphProps.Layers[0];
                                        component.AddConnector(firstLayer, ftconnector3);
                                    }
                                    FTConnector ftconnector4 = component.GetVirtualConnector();
                                    if (ftconnector4 != null)
                                    {
                                        ftconnector4.GraphProps.visible = false;
                                    }
                                }
                            }
                            else if (!checkBoxTreatAsContactActuator.Checked && component._f3a3c_ != null && component._f3a3c_._f3967_)
                            {
                                // Turning checkBoxTreatAsContactActuator off removes that connector and records its ID in
                                // circ.Components.RemovedIDs.
                                component._f3a3c_._f3963_ = false;
                                FTConnector ftconnector5 = component.GetVirtualConnector();
                                if (ftconnector5 != null)
                                {
                                    component.RemoveConnector(ftconnector5);
                                    circ.Components.RemovedIDs.Add(ftconnector5.ID);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    if (component.TerminalStrip != null)
                    {
                        // Copy of the terminals as they were before the rebuild. The removal pass
                        // below compares against this list, because the strip's array is replaced
                        // in place.
                        List<FTComponent.TerminalStripInfo.TerminalEntry> list2 = new List<FTComponent.TerminalStripInfo.TerminalEntry>(component.TerminalStrip.terminals);
                        try
                        {
                            // The scroll position is saved so the terminal grid can be restored to
                            // the same row after the dialog is rebuilt. A grid with no rows can
                            // throw here, which the empty catch absorbs.
                            _f14df_ = dataGridViewTerminals.FirstDisplayedScrollingRowIndex;
                        }
                        catch
                        {
                        }
                        int num = 0;
                        // The strip is rebuilt from the grid. The array leaves out the grid's
                        // new-row placeholder, so three terminal rows plus the placeholder give a
                        // length of 3. The loop below skips that placeholder, so indices stay in
                        // range.
                        component.TerminalStrip.terminals = new FTComponent.TerminalStripInfo.TerminalEntry[dataGridViewTerminals.Rows.Count - 1];
                        foreach (object obj2 in dataGridViewTerminals.Rows)
                        {
                            DataGridViewRow dataGridViewRow = (DataGridViewRow)obj2;
                            if (!dataGridViewRow.IsNewRow)
                            {
                                DataGridViewTextBoxCell dataGridViewTextBoxCell = (DataGridViewTextBoxCell)dataGridViewRow.Cells[1];
                                FTComponent.TerminalStripInfo.TerminalEntry terminal = new FTComponent.TerminalStripInfo.TerminalEntry();
                                component.TerminalStrip.terminals[num++] = terminal;
                                if (dataGridViewTextBoxCell.Value != null)
                                {
                                    terminal.Label = dataGridViewTextBoxCell.Value.ToString();
                                }
                                if (dataGridViewRow.Tag != null)
                                {
                                    // A row's Tag holds the ID of the linked terminal object. The
                                    // object is looked up in the current circuit first and then
                                    // across the project, so circ2 ends up as the circuit that
                                    // actually owns it.
                                    terminal._fd4a_ = (long)dataGridViewRow.Tag;
                                    FTCircuit circ2 = circ;
                                    FTComponent ftcomponent3 = circ.FindComponent(terminal._fd4a_);
                                    if (ftcomponent3 == null && prj != null)
                                    {
                                        ftcomponent3 = prj.FindComponent(terminal._fd4a_, out circ2);
                                    }
                                    if (ftcomponent3 != null && ftcomponent3.ClassType == FTObject.ObjectType._e165_)
                                    {
                                        if (dataGridViewTextBoxCell.Value != null && dataGridViewTextBoxCell.Value.ToString() != ftcomponent3._e165_.designation)
                                        {
                                            // The owning circuit is registered for undo before the
                                            // change is made, so the snapshot still holds the old
                                            // terminal label.
                                            SaveChangedAndUndo(changedCircuits, _f663_, undoActions, circ2, "~ActionEditComponentProperties");
                                            ftcomponent3._e165_.designation = dataGridViewTextBoxCell.Value.ToString();
                                            ftcomponent3.SetAttribute(FTConst.TerminalDesignation, ftcomponent3._e165_._f34ce_, "");
                                        }
                                        // This branch only registers the circuit for undo and
                                        // makes no change itself. The condition compares _f1080_
                                        // with the component's label.
                                        if (ftcomponent3._e165_._f1080_ != component.designation)
                                        {
                                            SaveChangedAndUndo(changedCircuits, _f663_, undoActions, circ2, null);
                                        }
                                        DataGridViewComboBoxCell dataGridViewComboBoxCell = (DataGridViewComboBoxCell)dataGridViewRow.Cells[2];
                                        if (dataGridViewComboBoxCell.Value != null)
                                        {
                                            try
                                            {
                                                // A level that does not parse as an integer is
                                                // ignored by the catch, and the stored level stays
                                                // as it was.
                                                int num2 = int.Parse(dataGridViewComboBoxCell.Value.ToString());
                                                if (num2 != ftcomponent3._e165_.level)
                                                {
                                                    SaveChangedAndUndo(changedCircuits, _f663_, undoActions, circ2, null);
                                                    ftcomponent3._e165_.level = num2;
                                                    ftcomponent3.SetAttribute(FTConst.TerminalLevel, num2.ToString(), "");
                                                    ftcomponent3.SetAttribute(FTConst.TerminalDesignation, ftcomponent3._e165_._f34ce_, "");
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        DataGridViewComboBoxCell dataGridViewComboBoxCell2 = (DataGridViewComboBoxCell)dataGridViewRow.Cells[3];
                                        if (dataGridViewComboBoxCell2.Value != null && dataGridViewComboBoxCell2.Tag != null)
                                        {
                                            // The combo cell's Tag carries the list of choices it
                                            // was filled from. An entry is matched by its display
                                            // text, and an ID of zero or less clears the link.
                                            foreach (ObjectPropertiesDialog.DesignationItem item in (List<ObjectPropertiesDialog.DesignationItem>)dataGridViewComboBoxCell2.Tag)
                                            {
                                                if (item.ToString() == dataGridViewComboBoxCell2.Value.ToString() && ftcomponent3._e165_._f34ff_._f110e_ != item.id)
                                                {
                                                    SaveChangedAndUndo(changedCircuits, _f663_, undoActions, circ2, null);
                                                    // A positive ID binds the terminal to that
                                                    // connector. The reference string is built for the
                                                    // circuit where the connector is found, searching
                                                    // the owning circuit first and then the project.
                                                    if (item.id > 0L)
                                                    {
                                                        ftcomponent3._e165_._f34ff_._f110e_ = item.id;
                                                        ftcomponent3._e165_._f34ff_.target = item.designation;
                                                        FTConnector ftconnector6 = circ2._ff5e_(item.id);
                                                        if (ftconnector6 == null && prj != null)
                                                        {
                                                            FTCircuit circ3 = circ2;
                                                            ftconnector6 = prj._ff5e_(item.id, out circ3);
                                                            ftcomponent3._e165_._f34ff_._f34fa_ = FTCircuit.BuildCrossPageReference(prj, ftconnector6, circ3);
                                                        }
                                                        else if (ftconnector6 != null)
                                                        {
                                                            // A connector found in the owning circuit gets a
                                                            // local reference of "O", the component ID, a dot
                                                            // and the connector name. For example, ID 42 and
                                                            // connector "E" give "O42.E".
                                                            ftcomponent3._e165_._f34ff_._f34fa_ = "O" + ftconnector6.component.ID.ToString() + "." + ftconnector6._f2e1f_;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ftcomponent3._e165_._f34ff_._f110e_ = 0L;
                                                        ftcomponent3._e165_._f34ff_.target = null;
                                                        ftcomponent3._e165_._f34ff_._f34fa_ = null;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        DataGridViewComboBoxCell dataGridViewComboBoxCell3 = (DataGridViewComboBoxCell)dataGridViewRow.Cells[4];
                                        if (dataGridViewComboBoxCell3.Value != null && dataGridViewComboBoxCell3.Tag != null)
                                        {
                                            foreach (ObjectPropertiesDialog.DesignationItem item2 in (List<ObjectPropertiesDialog.DesignationItem>)dataGridViewComboBoxCell3.Tag)
                                            {
                                                if (item2.ToString() == dataGridViewComboBoxCell3.Value.ToString() && ftcomponent3._e165_._f34fe_._f110e_ != item2.id)
                                                {
                                                    SaveChangedAndUndo(changedCircuits, _f663_, undoActions, circ2, null);
                                                    if (item2.id > 0L)
                                                    {
                                                        ftcomponent3._e165_._f34fe_._f110e_ = item2.id;
                                                        ftcomponent3._e165_._f34fe_.target = item2.designation;
                                                        FTConnector ftconnector7 = circ2._ff5e_(item2.id);
                                                        if (ftconnector7 == null && prj != null)
                                                        {
                                                            FTCircuit circ3 = circ2;
                                                            ftconnector7 = prj._ff5e_(item2.id, out circ3);
                                                            ftcomponent3._e165_._f34fe_._f34fa_ = FTCircuit.BuildCrossPageReference(prj, ftconnector7, circ3);
                                                        }
                                                        else if (ftconnector7 != null)
                                                        {
                                                            ftcomponent3._e165_._f34fe_._f34fa_ = "O" + ftconnector7.component.ID.ToString() + "." + ftconnector7._f2e1f_;
                                                        }
                                                        // For this column a match with a positive ID stops
                                                        // the search after binding. A matching entry with no
                                                        // positive ID falls through to the clearing lines
                                                        // below and then stops.
                                                        break;
                                                    }
                                                    ftcomponent3._e165_._f34fe_._f110e_ = 0L;
                                                    ftcomponent3._e165_._f34fe_.target = null;
                                                    ftcomponent3._e165_._f34fe_._f34fa_ = null;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Terminals that were in the strip before the edit but have no row with
                        // the same linked ID now are deleted from whichever circuit holds them.
                        // That circuit's undo entry is relabelled as a delete action.
                        foreach (FTComponent.TerminalStripInfo.TerminalEntry oldTerminal in list2)
                        {
                            bool flag = false;
                            foreach (FTComponent.TerminalStripInfo.TerminalEntry newTerminal in component.TerminalStrip.terminals)
                            {
                                if (oldTerminal._fd4a_ == newTerminal._fd4a_)
                                {
                                    flag = true;
                                    break;
                                }
                            }
                            if (!flag)
                            {
                                FTCircuit circ4 = circ;
                                FTComponent ftcomponent4 = circ.FindComponent(oldTerminal._fd4a_);
                                if (ftcomponent4 == null && prj != null)
                                {
                                    ftcomponent4 = prj.FindComponent(oldTerminal._fd4a_, out circ4);
                                }
                                if (ftcomponent4 != null && ftcomponent4.ClassType == FTObject.ObjectType._e165_)
                                {
                                    // The undo label is set twice. Registering passes it in, and
                                    // the explicit assignment also overwrites the label of a
                                    // circuit that was already registered with another action.
                                    SaveChangedAndUndo(changedCircuits, _f663_, undoActions, circ4, "~ActionDeleteObjects");
                                    undoActions[circ4] = "~ActionDeleteObjects";
                                    circ4._f2e5d_(ftcomponent4);
                                }
                            }
                        }
                    }
                    if (component._e16b_ != null)
                    {
                        component._e16b_.Count = (int)numericUpDownWireCount.Value;
                    }
                    if (component.ClassType == FTObject.ObjectType._e164_)
                    {
                        component.GraphProps._f22f3_ = _f11f8_.style;
                    }
                    // Unparsable scale text keeps the defaults: scale 1 and rotation 0. Commas are
                    // turned into dots first, so "1,5" and "1.5" both read as 1.5.
                    double num3 = 1.0;
                    if (!double.TryParse(textBoxScaleX.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, _f138_, out num3))
                    {
                        num3 = 1.0;
                    }
                    double num4 = 1.0;
                    if (!double.TryParse(textBoxScaleY.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, _f138_, out num4))
                    {
                        num4 = 1.0;
                    }
                    double num5 = 0.0;
                    double.TryParse(textBoxRotation.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, _f138_, out num5);
                    // The four values are read from the rectangle boxes through
                    // ComponentRectValue, each with its own companion field.
                    double num6 = ComponentRectValue(textBoxLeft.Text, comboBoxLeftUnit);
                    double num7 = ComponentRectValue(textBoxTop.Text, comboBoxTopUnit);
                    double num8 = ComponentRectValue(textBoxWidth.Text, comboBoxWidthUnit);
                    double num9 = ComponentRectValue(textBoxHeight.Text, comboBoxHeightUnit);
                    if (component.ClassType == FTObject.ObjectType._e167_ || component.ClassType == FTObject.ObjectType._e169_ || component.ClassType == FTObject.ObjectType._e168_)
                    {
                        try
                        {
                            component.GraphProps.Layers[0].RemoveHatchLines();
                        }
                        catch
                        {
                        }
                    }
                    if (component.ClassType == FTObject.ObjectType._e169_)
                    {
                        try
                        {
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] arr2 = component.GraphProps.Layers[0]._f37e1_;
                            double num10 = 0.0;
                            double num11 = 0.0;
                            double num12 = arr2[0].r1;
                            double num13 = arr2[0].r2;
                            num10 = double.Parse(textBoxArcStart.Text.Replace(',', '.'), _f138_);
                            num11 = double.Parse(textBoxArcEnd.Text.Replace(',', '.'), _f138_);
                            bool closed = radioButtonPie.Checked;
                            // For type _e169_ a changed width or height becomes the new pair of
                            // radii, r1 and r2.
                            if (!FTCompare.SymbolDoublesNear(_f14dd_, num8, 1E-08) || !FTCompare.SymbolDoublesNear(_f5c0a_, num9, 1E-08))
                            {
                                arr2[0].r1 = num12 = num8;
                                arr2[0].r2 = num13 = num9;
                            }
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive s;
                            s = default(FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive);
                            // A start and end value that are not both zero and that differ produce
                            // an open arc element. Otherwise a full closed shape is built. Equal
                            // radii, within 1E-08, use the circular builder and unequal radii use
                            // the elliptical one.
                            if ((num10 != 0.0 || num11 != 0.0) && num10 != num11)
                            {
                                if (FTCompare.SymbolDoublesNear(num12, num13, 1E-08))
                                {
                                    s._f36e3_(new PointD(arr2[0].x1, arr2[0].y1), num12, num10, num11, arr2[0].thickness, arr2[0].color, arr2[0]._f2e82_, arr2[0].style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, closed);
                                }
                                else
                                {
                                    s._f36e4_(new PointD(arr2[0].x1, arr2[0].y1), num12, num13, num10, num11, arr2[0]._f36d5_, arr2[0].thickness, arr2[0].color, arr2[0]._f2e82_, arr2[0].style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, closed);
                                }
                                // The old element is removed from layer 0 and the rebuilt element
                                // is inserted at index 0, so the shape stays the first element,
                                // which later code reads.
                                component.GraphProps.Layers[0].RemovePrimitive(arr2[0]);
                                component.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[]
                                {
                                    s
                                }, 0);
                                arr2[0]._f2f9c_ = num10;
                                arr2[0].end = num11;
                            }
                            else
                            {
                                if (FTCompare.SymbolDoublesNear(num12, num13, 1E-08))
                                {
                                    s._f36e1_(new PointD(arr2[0].x1, arr2[0].y1), num12, arr2[0].thickness, arr2[0].color, arr2[0]._f2e82_, arr2[0].style, closed);
                                }
                                else
                                {
                                    s._f36e2_(new PointD(arr2[0].x1, arr2[0].y1), num12, num13, arr2[0]._f36d5_, arr2[0].thickness, arr2[0].color, arr2[0]._f2e82_, arr2[0].style, closed);
                                }
                                component.GraphProps.Layers[0].RemovePrimitive(arr2[0]);
                                component.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[]
                                {
                                    s
                                }, 0);
                            }
                        }
                        catch
                        {
                        }
                    }
                    FTComponent ftcomponent5 = component;
                    if (component.AnyConnections)
                    {
                        ftcomponent5 = component._f399d_();
                    }
                    // Rotation is applied as a change. For example, a typed 90 with a current
                    // rotation of 30 rotates by 60.
                    double num14 = num5 - component.GraphProps.rotation;
                    // The scale factors are ratios to the current zoom, which is multiplied by
                    // them later. For example, a typed 2.0 over a current 0.5 gives 4, and 0.5 × 4
                    // = 2.0.
                    double value = num3 / component.GraphProps._f247_;
                    double value2 = num4 / component.GraphProps._f248_;
                    // For components flagged _f3993_ the ratio is taken against marker_scale_width and
                    // marker_scale_height instead of the zoom values.
                    if (component._f3993_)
                    {
                        value = num3 / component.GraphProps.marker_scale_width;
                        value2 = num4 / component.GraphProps.marker_scale_height;
                    }
                    bool flag2 = false;
                    bool flag3 = false;
                    // flag3 marks a changed size. flag2 makes sure ResetAllCompPositions on circ runs at most
                    // once, however many geometry branches apply.
                    if (!FTCompare.SymbolDoublesNear(_f14dd_, num8, 1E-08) || !FTCompare.SymbolDoublesNear(_f5c0a_, num9, 1E-08))
                    {
                        flag3 = true;
                    }
                    if (component.ClassType == FTObject.ObjectType._e16a_ && (!FTCompare.SymbolDoublesNear(_f14dc_, num6, 1E-08) || !FTCompare.SymbolDoublesNear(old_top_cy, num7, 1E-08) || !FTCompare.SymbolDoublesNear(value, 1.0, 1E-08)))
                    {
                        flag3 = true;
                    }
                    if (flag3)
                    {
                        if (!flag2)
                        {
                            circ.ResetAllCompPositions();
                            flag2 = true;
                        }
                        if (component.ClassType == FTObject.ObjectType._e167_)
                        {
                            try
                            {
                                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] arr3 = component.GraphProps.Layers[0]._f37e1_;
                                if (!FTCompare.SymbolDoublesNear(_f14dd_, num8, 1E-08) || !FTCompare.SymbolDoublesNear(_f5c0a_, num9, 1E-08))
                                {
                                    // The rectangle is resized about its centre. For example, a
                                    // width going from 10 to 6 moves x1 by +2.
                                    arr3[0].x1 += (arr3[0].w - num8) / 2.0;
                                    arr3[0].y1 += (arr3[0].h - num9) / 2.0;
                                    arr3[0].w = num8;
                                    arr3[0].h = num9;
                                }
                                component.GraphProps.extent = new SizeD(num8, num9);
                            }
                            catch
                            {
                            }
                        }
                        else if (component.ClassType != FTObject.ObjectType._e169_ && component.ClassType == FTObject.ObjectType._e16a_)
                        {
                            // For type _e16a_ the four boxes are read as two end points. For end
                            // points (0,0) and (4,3) the midpoint is (2,1.5), the length is 5 and
                            // the angle is atan2(-3,4) = -36.87°, which is normalised to 323.13°.
                            // Y is negated, so the angle counts upward on screen.
                            double num15 = (num6 + num8) / 2.0;
                            double num16 = (num7 + num9) / 2.0;
                            double num17 = num8 - num6;
                            double num18 = num9 - num7;
                            double num19 = Math.Sqrt(num17 * num17 + num18 * num18);
                            double num20 = Math.Atan2(-num18, num17) / 3.1415926535897931 * 180.0;
                            if (num20 < 0.0)
                            {
                                num20 += 360.0;
                            }
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] arr4 = component.GraphProps.Layers[0]._f37e1_;
                            // num21 is the part of the extent that lies outside the first element.
                            // It is kept when the length changes, and num6 and num7 become the new
                            // top-left corner.
                            double num21 = component.GraphProps.extent.Width - arr4[0].w;
                            num6 = num15 - num19 / 2.0 - num21 / 2.0;
                            num7 = num16 - component.GraphProps.extent.Height / 2.0;
                            component.GraphProps.rotation = num20;
                            arr4[0].x1 = -num19 / 2.0;
                            arr4[0].x2 = num19 / 2.0;
                            component.GraphProps.extent = new SizeD(num19 + num21, component.GraphProps.extent.Height);
                        }
                    }
                    if (component.ClassType == FTObject.ObjectType._e16a_)
                    {
                        if (!FTCompare.SymbolDoublesNear(_f14dc_, num6, 1E-08) || !FTCompare.SymbolDoublesNear(old_top_cy, num7, 1E-08) || !FTCompare.SymbolDoublesNear(value, 1.0, 1E-08))
                        {
                            if (!flag2)
                            {
                                circ.ResetAllCompPositions();
                                flag2 = true;
                            }
                            // Movement is a change applied both to the graphics and to the
                            // connectors through UpdatePositionOfAttributesAndConnections.
                            double num22 = num6 - component.GraphProps.origin.X;
                            double num23 = num7 - component.GraphProps.origin.Y;
                            component.GraphProps.MoveOrigin(num22, num23);
                            component.UpdatePositionOfAttributesAndConnections(num22, num23);
                            component.GraphProps._f247_ *= value;
                        }
                    }
                    else
                    {
                        if (!FTCompare.SymbolDoublesNear(component.GraphProps.origin.X, num6, 1E-08) || !FTCompare.SymbolDoublesNear(component.GraphProps.origin.Y, num7, 1E-08))
                        {
                            if (!flag2)
                            {
                                circ.ResetAllCompPositions();
                                flag2 = true;
                            }
                            double num24 = num6 - component.GraphProps.origin.X;
                            double num25 = num7 - component.GraphProps.origin.Y;
                            // A type _e169_ shape with exactly one element is positioned by its
                            // element centre, not by its extent corner.
                            if (component.ClassType == FTObject.ObjectType._e169_)
                            {
                                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] graphData = component.GraphProps.Layers[0]._f37e1_;
                                if (graphData != null && component.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1)
                                {
                                    num24 = num6 - (component.GraphProps.origin.X + component.GraphProps.extent.Width / 2.0 + graphData[0].x1);
                                    num25 = num7 - (component.GraphProps.origin.Y + component.GraphProps.extent.Height / 2.0 + graphData[0].y1);
                                }
                            }
                            component.GraphProps.MoveOrigin(num24, num25);
                            component.UpdatePositionOfAttributesAndConnections(num24, num25);
                        }
                        if (!FTCompare._f3bf1_(num14, 0f) || !FTCompare._f3bf1_(value, 1f) || !FTCompare._f3bf1_(value2, 1f))
                        {
                            if (!flag2)
                            {
                                circ.ResetAllCompPositions();
                                flag2 = true;
                            }
                            // A grouped component applies rotation and scale to the object
                            // returned by _f399d_. Children are transformed through UpdatePositionSel when
                            // present, otherwise about the centre of the extent.
                            ftcomponent5.GraphProps.rotation += num14;
                            ftcomponent5.GraphProps._f247_ *= value;
                            ftcomponent5.GraphProps._f248_ *= value2;
                            if (ftcomponent5.group_members != null && ftcomponent5.group_members.Count > 0)
                            {
                                ftcomponent5.UpdatePositionSel(value, value2, num14, circ.Components);
                            }
                            else
                            {
                                double cx = ftcomponent5.GraphProps.origin.X + ftcomponent5.GraphProps.extent.Width / 2.0;
                                double cy = ftcomponent5.GraphProps.origin.Y + ftcomponent5.GraphProps.extent.Height / 2.0;
                                ftcomponent5.UpdateComponentTransform(value, value2, num14, cx, cy, circ.Components);
                            }
                        }
                    }
                    if (component.ClassType == FTObject.ObjectType.Bitmap || component.ClassType == FTObject.ObjectType._e167_ || component.ClassType == FTObject.ObjectType._e169_ || component.ClassType == FTObject.ObjectType._e16a_ || component.ClassType == FTObject.ObjectType._e168_ || component.ClassType == FTObject.ObjectType.Text)
                    {
                        if (radioButtonForeground.Checked)
                        {
                            component.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
                        }
                        else if (radioButtonBackground.Checked)
                        {
                            component.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Background;
                        }
                        else
                        {
                            component.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Symbols;
                        }
                    }
                    // This runs for every component type, whatever the branches above did.
                    component.GraphProps._f3621_ = FTComponent.ComponentGraphics._f361f_._e172_;
                    if (component.ClassType == FTObject.ObjectType.Bitmap)
                    {
                        string text4 = textBoxImageLink.Text;
                        if (text4.Length > 0)
                        {
                            bool flag4 = checkBoxExternalLink.Checked;
                            try
                            {
                                // A file without the checkBoxExternalLink option is copied to a temporary file
                                // so the drawing does not depend on the original path. An image
                                // that is already a shared resource uses that resource's file
                                // instead.
                                if (!flag4)
                                {
                                    SharedResources.ImageBuffer imageResource = SharedResources.GetImageBuffer(text4, false);
                                    if (imageResource != null)
                                    {
                                        text4 = imageResource.file_name;
                                    }
                                    else if (File.Exists(text4))
                                    {
                                        string tempFileName;
                                        try
                                        {
                                            tempFileName = SharedResources.GetTempFileName();
                                            try
                                            {
                                                File.Copy(text4, tempFileName, true);
                                                text4 = tempFileName;
                                            }
                                            catch
                                            {
                                                MessageBox.Show(tempFileName + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            }
                                        }
                                        catch
                                        {
                                            MessageBox.Show(Path.GetTempPath() + "\n" + SharedResources.TransProg("~MessageFailedToCreateTemporaryFile"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                    }
                                    else
                                    {
                                        string text5 = "";
                                        try
                                        {
                                            text5 = component.GraphProps.Layers[0]._f37e1_[0]._f36cf_;
                                        }
                                        catch
                                        {
                                            text5 = "";
                                        }
                                        // The error is reported only when the missing path
                                        // differs, ignoring case, from the image already stored.
                                        // An unchanged missing link stays quiet.
                                        if (text5.ToUpper() != text4.ToUpper())
                                        {
                                            MessageBox.Show(text4 + "\n" + SharedResources.TransProg("~MessageFailedToLoadFile"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                    }
                                }
                                if (File.Exists(text4))
                                {
                                    System.Drawing.Size size;
                                    using (Bitmap bitmap = new Bitmap(text4))
                                    {
                                        size = bitmap.Size;
                                    }
                                    // The old real extent is measured before the image is
                                    // replaced, so the new image can keep its top-left position.
                                    // For example, bounds that start at (10,20) stay at (10,20).
                                    component.GraphProps.Layers[0].InvalidateCache();
                                    RectangleD rectangleD = component.GraphProps.GetRealExtent();
                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] graphData2 = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[1];
                                    // The image is centred on the origin. A 200×100 bitmap spans
                                    // -100..100 and -50..50.
                                    graphData2[0].AddImageLink(text4, new PointD(-size.Width / 2, -size.Height / 2), new SizeD(size), flag4, textBoxImageLink.Text);
                                    component.GraphProps.extent = new SizeD(size);
                                    component.GraphProps.Layers[0]._f37e3_();
                                    component.GraphProps._f37e5_(graphData2, 0, 1);
                                    component.GraphProps.Layers[0].InvalidateCache();
                                    RectangleD realExtent = component.GraphProps.GetRealExtent();
                                    if (component.GroupParent != null)
                                    {
                                        // Inside a group the new image is scaled down by its
                                        // larger growth ratio, so it fits within the old bounds.
                                        // Each zoom keeps its sign and a magnitude of at least
                                        // 0.01.
                                        double val = realExtent.Width / rectangleD.Width;
                                        double val2 = realExtent.Height / rectangleD.Height;
                                        double num26 = Math.Max(val, val2);
                                        component.GraphProps._f247_ /= num26;
                                        component.GraphProps._f248_ /= num26;
                                        if (component.GraphProps._f247_ > 0.0)
                                        {
                                            component.GraphProps._f247_ = Math.Max(component.GraphProps._f247_, 0.01);
                                        }
                                        else
                                        {
                                            component.GraphProps._f247_ = Math.Min(component.GraphProps._f247_, -0.01);
                                        }
                                        if (component.GraphProps._f248_ > 0.0)
                                        {
                                            component.GraphProps._f248_ = Math.Max(component.GraphProps._f248_, 0.01);
                                        }
                                        else
                                        {
                                            component.GraphProps._f248_ = Math.Min(component.GraphProps._f248_, -0.01);
                                        }
                                        realExtent = component.GraphProps.GetRealExtent();
                                    }
                                    component.GraphProps.MoveOrigin(rectangleD.Left - realExtent.Left, rectangleD.Top - realExtent.Top);
                                    circ.SetChangedFlag();
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    if (_f909_ > 0 && tabControlProperties.TabPages.Contains(tabPageConfigureValve))
                    {
                        if (!flag2)
                        {
                            circ.ResetAllCompPositions();
                            flag2 = true;
                        }
                        // Before the valve is assembled the attribute "posNoActuated" is set to 0
                        // and the existing connector IDs are collected. _f38fc_ receives those IDs
                        // and returns components that are added to the circuit.
                        component._f34d1_.SetParameterValue("posNoActuated", 0);
                        HashSet<long> hashSet = component.GetMarkedConnectorIds();
                        RebuildValveSymbol(component, _f909_, true);
                        component.DKI.sym_name = "CONFDV";
                        if (component._f3a3c_ == null)
                        {
                            component._f3a3c_ = new FTComponent.SymbolData();
                        }
                        component._f3a3c_._f52a_ = "directional-valve";
                        FTComponent[] array = component._f38fc_(true, circ.basic_unit, circ._f132f_, hashSet);
                        if (array != null)
                        {
                            circ.Components.AddRange(array);
                        }
                        if (component.GroupParent != null)
                        {
                            component._f399d_().RefreshLayerList();
                        }
                    }
                    if (tabControlProperties.TabPages.Contains(tabPageConfigureCylinder))
                    {
                        if (!flag2)
                        {
                            circ.ResetAllCompPositions();
                            flag2 = true;
                        }
                        try
                        {
                            if (_f357_ > 0.0)
                            {
                                // The slider position is the ratio of the two values clamped to
                                // 0..1. For example, 30 / 100 = 0.3, and with a Maximum of 200 the
                                // position is 60. A non-positive divisor leaves the slider as it
                                // is.
                                double num27 = _f358_ / _f357_;
                                if (num27 < 0.0)
                                {
                                    num27 = 0.0;
                                }
                                if (num27 > 1.0)
                                {
                                    num27 = 1.0;
                                }
                                trackBarPistonPosition.Value = (int)((double)trackBarPistonPosition.Maximum * num27);
                            }
                        }
                        catch
                        {
                        }
                        AssembleCylinder(component, true);
                        if (component._f3a3c_ == null)
                        {
                            component._f3a3c_ = new FTComponent.SymbolData();
                        }
                        component._f3a3c_._f52a_ = "cylinder";
                        if (component.GroupParent != null)
                        {
                            component._f399d_().RefreshLayerList();
                        }
                    }
                    else if (trackBarPistonPosition.Visible)
                    {
                        AssembleCylinder(component, true);
                    }
                    try
                    {
                        if (TabPageSymbolVariants != null && _f14ee_ != null)
                        {
                            _f15c6_(component);
                        }
                    }
                    catch
                    {
                    }
                    if (checkBoxLineColor.Checked)
                    {
                        component.GraphProps.color = colorControl.color;
                    }
                    else
                    {
                        component.GraphProps.color = Color.Transparent;
                    }
                    if (component.ClassType == FTObject.ObjectType._e16a_ || component.ClassType == FTObject.ObjectType._e167_ || component.ClassType == FTObject.ObjectType._e169_ || component.ClassType == FTObject.ObjectType._e168_)
                    {
                        FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] arr5 = component.GraphProps.Layers[0]._f37e1_;
                        arr5[0].style = lineStyleControl.style;
                        arr5[0].thickness = lineWidthControl.thickness;
                        if (component.ClassType == FTObject.ObjectType._e16a_ || component.ClassType == FTObject.ObjectType._e169_ || component.ClassType == FTObject.ObjectType._e168_)
                        {
                            if (startCapControl.Visible)
                            {
                                arr5[0]._f3527_ = startCapControl.cap;
                            }
                            if (endCapControl.Visible)
                            {
                                arr5[0]._f3528_ = endCapControl.cap;
                            }
                        }
                        if (component.ClassType == FTObject.ObjectType._e16a_)
                        {
                            component.GraphProps.color = Color.Transparent;
                            arr5[0].color = colorControl.color;
                        }
                        if (component.ClassType == FTObject.ObjectType._e167_ || component.ClassType == FTObject.ObjectType._e169_ || component.ClassType == FTObject.ObjectType._e168_)
                        {
                            component.GraphProps.color = Color.Transparent;
                            arr5[0].color = colorControl.color;
                            // flag5 means the black fill was set only as a temporary measure so
                            // the extent can be measured with hatching, and it is cleared again
                            // after the measurement.
                            bool flag5 = false;
                            if (checkBoxFillColor.Checked)
                            {
                                if (colorControlFill.Enabled)
                                {
                                    arr5[0]._f2e82_ = colorControlFill.color;
                                }
                                else if (colorControl.Enabled)
                                {
                                    arr5[0]._f2e82_ = component.GraphProps.color;
                                }
                            }
                            else
                            {
                                arr5[0]._f2e82_ = Color.Transparent;
                                if (component.ClassType == FTObject.ObjectType._e169_ && checkBoxHatching.Checked)
                                {
                                    arr5[0]._f2e82_ = Color.Black;
                                    flag5 = true;
                                }
                            }
                            if (component.ClassType == FTObject.ObjectType._e169_)
                            {
                                // The extent is measured with rotation 0 and zoom 1 and the
                                // element at the origin, and the stored values are put back
                                // afterwards. The element is then offset so the shape's centre
                                // matches the extent centre.
                                double rotation = component.GraphProps.rotation;
                                double zf = component.GraphProps._f247_;
                                double zf2 = component.GraphProps._f248_;
                                SizeD extent = component.GraphProps.extent;
                                component.GraphProps.rotation = 0.0;
                                component.GraphProps._f247_ = (component.GraphProps._f248_ = 1.0);
                                component.GraphProps.extent = new SizeD(2.0 * arr5[0].r1, 2.0 * arr5[0].r2);
                                double x = arr5[0].x1;
                                double y = arr5[0].y1;
                                arr5[0].x1 = 0.0;
                                arr5[0].y1 = 0.0;
                                component.GraphProps.Layers[0].InvalidateCache();
                                RectangleD realExtent2 = component.GraphProps.GetRealExtent();
                                if (flag5)
                                {
                                    arr5[0]._f2e82_ = Color.Transparent;
                                }
                                double num28 = component.GraphProps.origin.X + component.GraphProps.extent.Width / 2.0 - realExtent2.Left - realExtent2.Width / 2.0;
                                double num29 = component.GraphProps.origin.Y + component.GraphProps.extent.Height / 2.0 - realExtent2.Top - realExtent2.Height / 2.0;
                                arr5[0].x1 = num28;
                                arr5[0].y1 = num29;
                                component.GraphProps.rotation = rotation;
                                component.GraphProps._f247_ = zf;
                                component.GraphProps._f248_ = zf2;
                                // If the measured size differs, the old extent is restored just
                                // before ResetAllCompPositions on circ runs, then the shape is moved so its
                                // visual centre stays where it was.
                                if (!FTCompare.SymbolDoublesNear(component.GraphProps.extent, new SizeD(realExtent2.Width, realExtent2.Height), 1E-08))
                                {
                                    if (!flag2)
                                    {
                                        component.GraphProps.extent = extent;
                                        circ.ResetAllCompPositions();
                                        flag2 = true;
                                    }
                                    component.GraphProps.MoveOrigin(x + extent.Width / 2.0 - num28 - realExtent2.Width / 2.0, y + extent.Height / 2.0 - num29 - realExtent2.Height / 2.0);
                                }
                                component.GraphProps.extent = new SizeD(realExtent2.Width, realExtent2.Height);
                                if (component.GroupParent != null)
                                {
                                    component._f399d_().RefreshLayerList();
                                }
                            }
                            if (checkBoxHatching.Checked)
                            {
                                if (hatchingControl.Enabled)
                                {
                                    component.GraphProps.Layers[0]._f37c6_(hatchingControl.HatchingSettings, component.GraphProps._f247_, component.GraphProps._f248_, component.GraphProps.rotation, circ.basic_unit, !arr5[0]._f36d6_, checkBoxScaleAndRotateHatching.Checked, checkBoxScaleAndRotateHatching.Checked);
                                }
                            }
                            else
                            {
                                component.GraphProps.Layers[0]._f37c6_(null, 1.0, 1.0, 0.0, 1.0, true, true, true);
                            }
                        }
                    }
                    if (component.GraphProps.text_box != null)
                    {
                        Font font = fontDialog.Font;
                        bool flag6 = component.GraphProps.text_box.TextLines == null || component.GraphProps.text_box.TextLines.Length < 1;
                        // Tabs are replaced by spaces, and the lines are joined and split on
                        // newline, so each stored entry is one line.
                        component.GraphProps.text_box.TextLines = string.Join("\n", richTextBoxText.Lines).Replace("\t", " ").Split(new char[]
                        {
                            '\n'
                        });
                        component.GraphProps.text_box._f367e_ = null;
                        component.GraphProps.text_box.color = colorDialogText.Color;
                        if (checkBoxBackgroundColor.Checked)
                        {
                            component.GraphProps.text_box._f2e82_ = colorDialogBackground.Color;
                        }
                        else
                        {
                            component.GraphProps.text_box._f2e82_ = Color.Transparent;
                        }
                        component.GraphProps.text_box._f242_ = font.Style;
                        component.GraphProps.text_box.font_name = font.Name;
                        component.GraphProps.text_box.height = font.Size;
                        // The chosen font is also stored as the default for later text.
                        _f23f_._f1aa9_._f2356_ = component.GraphProps.text_box.height;
                        _f23f_._f1aa9_._f22ef_ = component.GraphProps.text_box.font_name;
                        _f23f_._f1aa9_._f22f0_ = component.GraphProps.text_box._f242_;
                        component.GraphProps.text_box.IsLinkedText = checkBoxAttributeLink.Checked;
                        if (component.GraphProps.text_box.IsLinkedText)
                        {
                            bool flag7 = false;
                            try
                            {
                                if (component.GraphProps.text_box.LinkNames != null && component.GraphProps.text_box.LinkNames.Length == richTextBoxText.Lines.Length)
                                {
                                    for (int i = 0; i < component.GraphProps.text_box.LinkNames.Length; i++)
                                    {
                                        // Stored lines are kept when each one equals the edited
                                        // line or ends with "." followed by it. The displayed form
                                        // can omit a prefix that the stored form carries.
                                        if (component.GraphProps.text_box.LinkNames[i] != richTextBoxText.Lines[i] && !component.GraphProps.text_box.LinkNames[i].EndsWith("." + richTextBoxText.Lines[i]))
                                        {
                                            flag7 = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    flag7 = true;
                                }
                            }
                            catch
                            {
                                flag7 = true;
                            }
                            if (flag7)
                            {
                                component.GraphProps.text_box.LinkNames = richTextBoxText.Lines;
                                if (component.GraphProps.text_box.LinkNames.Length < 1)
                                {
                                    component.GraphProps.text_box.LinkNames = new string[]
                                    {
                                        ""
                                    };
                                }
                                else
                                {
                                    for (int j = 0; j < component.GraphProps.text_box.LinkNames.Length; j++)
                                    {
                                        // Lines that refer to the old label are renamed. With the
                                        // old label "K1" and the new label "K2", "K1.voltage"
                                        // becomes "K2.voltage".
                                        if (component.GraphProps.text_box.LinkNames[j].StartsWith(text + "."))
                                        {
                                            component.GraphProps.text_box.LinkNames[j] = component.designation + component.GraphProps.text_box.LinkNames[j].Substring(text.Length);
                                        }
                                    }
                                }
                            }
                            try
                            {
                                if (component.GraphProps.text_box.LinkNames.Length != 0)
                                {
                                    // The ID array is kept the same length as the lines. Lines
                                    // without a known attribute link leave their slot as it was.
                                    if (component.GraphProps.text_box.LinkIds == null || component.GraphProps.text_box.LinkNames.Length != component.GraphProps.text_box.LinkIds.Length)
                                    {
                                        component.GraphProps.text_box.LinkIds = new long[component.GraphProps.text_box.LinkNames.Length];
                                    }
                                    for (int k = 0; k < component.GraphProps.text_box.LinkNames.Length; k++)
                                    {
                                        if (AttribLinkIDs.ContainsKey(component.GraphProps.text_box.LinkNames[k]))
                                        {
                                            component.GraphProps.text_box.LinkIds[k] = AttribLinkIDs[component.GraphProps.text_box.LinkNames[k]];
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            component.GraphProps.text_box.LinkNames = null;
                        }
                        if (radioLeft.Checked)
                        {
                            component.GraphProps.text_box._f2ff8_ = FTComponent.ComponentGraphics.TextAlignHor.Left;
                        }
                        if (radioHorizontalCenter.Checked)
                        {
                            component.GraphProps.text_box._f2ff8_ = FTComponent.ComponentGraphics.TextAlignHor.Center;
                        }
                        if (radioRight.Checked)
                        {
                            component.GraphProps.text_box._f2ff8_ = FTComponent.ComponentGraphics.TextAlignHor.Right;
                        }
                        if (radioTop.Checked)
                        {
                            component.GraphProps.text_box._f2ff7_ = FTComponent.ComponentGraphics.TextAlignVer.Top;
                        }
                        if (radioVerticalCenter.Checked)
                        {
                            component.GraphProps.text_box._f2ff7_ = FTComponent.ComponentGraphics.TextAlignVer.Center;
                        }
                        if (radioBottom.Checked)
                        {
                            component.GraphProps.text_box._f2ff7_ = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                        }
                        if (checkBoxFrameText.Checked)
                        {
                            _f14d4_ = comboBoxFrameStyle.SelectedIndex;
                            if (_f14d4_ == 1)
                            {
                                component.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e195_;
                            }
                            else if (_f14d4_ == 2)
                            {
                                component.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape;
                            }
                            else if (_f14d4_ == 3)
                            {
                                component.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse;
                            }
                            else
                            {
                                component.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
                            }
                        }
                        else
                        {
                            component.GraphProps.text_box._f2dd3_ = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                        }
                        component.GraphProps.text_box._f3677_ = !checkBoxFixedTextWidth.Checked;
                        // Text is recomputed immediately when it is not linked to attributes and
                        // either _f3677_ is set or the box was empty before the edit.
                        if (!component.GraphProps.text_box.IsLinkedText && (component.GraphProps.text_box._f3677_ || flag6))
                        {
                            FTCircuit.ComponentList<FTComponent> componentList = new FTCircuit.ComponentList<FTComponent>(1, circ.basic_unit);
                            componentList.Add(component);
                            SharedResources.LanguageTable globalVariables = SharedResources.GetTranslationTable(circ, prj);
                            FTCircuit._f2f05_(componentList, circ, prj, globalVariables, null);
                            component.GraphProps._f3641_();
                        }
                        if (checkBoxInheritFromCircuit.Checked)
                        {
                            component.GraphProps.text_box._f22fc_ = null;
                        }
                        else if (comboBoxTranslationDatabase.SelectedItem != null && comboBoxTranslationDatabase.SelectedItem is AdoDb.LanguageDef)
                        {
                            AdoDb.LanguageDef dbEntry = (AdoDb.LanguageDef)comboBoxTranslationDatabase.SelectedItem;
                            component.GraphProps.text_box._f22fc_ = dbEntry.name_id;
                        }
                    }
                    // Runs only when at least one geometry step ran ResetAllCompPositions on circ.
                    if (flag2)
                    {
                        circ.StretchConnectionLines(null, new SetStatusTextDelegate(_f23f_._f1c9f_), component);
                    }
                    // flag8 holds the result of _f3586_ and is passed to each later _f34f1_ call.
                    bool flag8 = false;
                    if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
                    {
                        DesignationFormat designationFormat = circ.GetDesignationFormat(prj);
                        flag8 = component._f3586_(designationFormat);
                    }
                    else
                    {
                        flag8 = component._f3586_(_f23f_._f1aa9_._f404_, _f23f_._f1aa9_._f405_);
                    }
                    try
                    {
                        FTComponent tubeParent = component._f34ef_;
                        if (tubeParent != null && circ.FindComponent(tubeParent.ID) != null)
                        {
                            circ.FindComponent(tubeParent.ID).GraphProps.visible = _f1676_.Checked;
                        }
                        else if (_f1676_.Checked)
                        {
                            // The check compares the text with the old label followed by
                            // FTConst.DotObjectID, so the label is checked as it was before the edit.
                            if (component.GraphProps.text_box == null || !richTextBoxText.Text.Equals(text + FTConst.DotObjectID))
                            {
                                if (circ._f2db1_)
                                {
                                    if (wiring_circuit != null)
                                    {
                                        // A separate wiring circuit gets its own open and close
                                        // pair around the _f34f1_ call.
                                        wiring_circuit._f2f44_(false);
                                        FTComponent tube = wiring_circuit.FindComponent(tube_id);
                                        if (tube != null)
                                        {
                                            component._f34f1_(tube, wiring_circuit, flag8, prj);
                                        }
                                        wiring_circuit._f2f46_();
                                        wiring_circuit.SetChangedFlag();
                                    }
                                    else
                                    {
                                        component._f34f1_(null, circ, flag8, prj);
                                    }
                                }
                                else
                                {
                                    component._f34f1_(null, circ, flag8, prj);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    foreach (DataGridViewRow dataGridViewRow2 in dataGridViewCatalogue.Rows)
                    {
                        try
                        {
                            // Rows whose attribute no longer exists on the component are moved
                            // into the attribute grid before both grids are written back. Clearing
                            // the old row's Tag keeps the attribute from being written twice.
                            string id = ((FTComponent.ComponentAttribute)dataGridViewRow2.Tag).id;
                            if (component.DKI._f3a08_(id) == null)
                            {
                                DataGridViewTextBoxCell dataGridViewTextBoxCell2 = new DataGridViewTextBoxCell();
                                dataGridViewTextBoxCell2.Value = dataGridViewRow2.Cells[0].Value;
                                dataGridViewTextBoxCell2.Tag = dataGridViewRow2.Cells[0].Tag;
                                DataGridViewTextBoxCell dataGridViewTextBoxCell3 = new DataGridViewTextBoxCell();
                                dataGridViewTextBoxCell3.Value = dataGridViewRow2.Cells[1].Value;
                                if (!((FTComponent.ComponentAttribute)dataGridViewRow2.Tag)._f3971_)
                                {
                                    dataGridViewTextBoxCell3.Tag = dataGridViewRow2.Cells[1].Tag;
                                }
                                DataGridViewCheckBoxCell dataGridViewCheckBoxCell = new DataGridViewCheckBoxCell();
                                if (dataGridViewRow2.Cells.Count > 2)
                                {
                                    dataGridViewCheckBoxCell.Value = dataGridViewRow2.Cells[2].Value;
                                    dataGridViewCheckBoxCell.Tag = dataGridViewRow2.Cells[2].Tag;
                                }
                                DataGridViewTextBoxCell dataGridViewTextBoxCell4 = new DataGridViewTextBoxCell();
                                dataGridViewTextBoxCell4.Value = ((FTComponent.ComponentAttribute)dataGridViewRow2.Tag).comment;
                                DataGridViewRow dataGridViewRow3 = new DataGridViewRow();
                                dataGridViewRow3.Cells.Add(dataGridViewTextBoxCell2);
                                dataGridViewRow3.Cells.Add(dataGridViewTextBoxCell3);
                                // The extra cells are added only when the target grid has more
                                // columns than the row already has cells.
                                if (dataGridViewCatalogue.ColumnCount > dataGridViewRow3.Cells.Count)
                                {
                                    dataGridViewRow3.Cells.Add(dataGridViewCheckBoxCell);
                                    dataGridViewRow3.Cells.Add(dataGridViewTextBoxCell4);
                                }
                                dataGridViewRow3.Tag = dataGridViewRow2.Tag;
                                dataGridViewRow2.Tag = null;
                                dataGridViewUserAttributes.Rows.Add(dataGridViewRow3);
                            }
                        }
                        catch
                        {
                        }
                    }
                    circ.ApplyUserAttributes(component, dataGridViewUserAttributes, -1, prj);
                    circ.ApplyAutoAttributes(component, dataGridViewCatalogue, -1, prj);
                    if (!string.IsNullOrEmpty(component.DKI.part_nr))
                    {
                        // The part number and description are also stored as attributes. An
                        // existing entry is updated under the label for the current circuit, and a
                        // new one gets the component's own label.
                        if (component.DKI._f3a08_(FTConst.DKIPartNumber) != null)
                        {
                            string label_id = circ._f2efc_(prj);
                            component.DKI.SetAttribute(FTConst.DKIPartNumber, SharedResources._f343d_(FTConst.DKIPartNumber, label_id, false), component.DKI.part_nr, "");
                        }
                        else
                        {
                            component.SetAttribute(FTConst.DKIPartNumber, component.DKI.part_nr, component._f3519_(FTConst.DKIPartNumber));
                        }
                    }
                    if (!string.IsNullOrEmpty(component.DKI.description))
                    {
                        if (component.DKI._f3a08_(FTConst.DKIDescription) != null)
                        {
                            string label_id2 = circ._f2efc_(prj);
                            component.DKI.SetAttribute(FTConst.DKIDescription, SharedResources._f343d_(FTConst.DKIDescription, label_id2, false), component.DKI.description, "");
                        }
                        else
                        {
                            component.SetAttribute(FTConst.DKIDescription, component.DKI.description, component._f3519_(FTConst.DKIDescription));
                        }
                    }
                    if (component._e16b_ != null)
                    {
                        component.SetAttribute(FTConst.LabelNumberOfWires, component._e16b_.Count.ToString(), component._f3519_(FTConst.LabelNumberOfWires));
                        if (prj != null)
                        {
                            prj.SetChangedFlag(circ);
                        }
                    }
                    // The combo box is zero-based and layers start at 1, so index 0 means layer 1.
                    // Children on the old layer move with the parent, while children on other
                    // layers stay where they are.
                    int num30 = comboBoxLayer.SelectedIndex + 1;
                    int layer = component.GraphProps.layer;
                    component.GraphProps.layer = num30;
                    List<FTComponent> list3 = component._f351d_(false);
                    if (list3 != null && list3.Count > 0)
                    {
                        foreach (FTComponent ftcomponent6 in list3)
                        {
                            if (ftcomponent6.GraphProps.layer == layer)
                            {
                                ftcomponent6.GraphProps.layer = num30;
                            }
                        }
                    }
                    try
                    {
                        if (tabControlProperties.TabPages.Contains(tabPageConnectionLabels))
                        {
                            foreach (Control control in _f16be_.Controls)
                            {
                                if (control is LabelCtrl._c2a6_)
                                {
                                    LabelCtrl._c2a6_ labelControl = (LabelCtrl._c2a6_)control;
                                    if (labelControl.Visible)
                                    {
                                        labelControl._f4cdd_(component, designationControl.checkBoxSuppressIht.Checked, _f23f_._f1aa9_._f404_, _f23f_._f1aa9_._f405_);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // The handler list is rebuilt from scratch. A handler is kept only when its
                    // text is not empty and an entry past index 0 is chosen, and null is stored
                    // when none qualify.
                    component.event_handlers = null;
                    List<FTComponent.EventHandlerItem> list4 = new List<FTComponent.EventHandlerItem>();
                    if (textBoxLeftClickTarget.Text.Length > 0 && comboBoxLeftClickAction.SelectedIndex > 0)
                    {
                        FTComponent.EventHandlerItem handler = (FTComponent.EventHandlerItem)comboBoxLeftClickAction.SelectedItem;
                        list4.Add(new FTComponent.EventHandlerItem(FTComponent.EventHandlerItem._f3969_._e19f_, textBoxLeftClickTarget.Text, handler._f520_));
                    }
                    if (textBoxLeftDoubleClickTarget.Text.Length > 0 && comboBoxLeftDoubleClickAction.SelectedIndex > 0)
                    {
                        FTComponent.EventHandlerItem handler2 = (FTComponent.EventHandlerItem)comboBoxLeftDoubleClickAction.SelectedItem;
                        list4.Add(new FTComponent.EventHandlerItem(FTComponent.EventHandlerItem._f3969_._e1a0_, textBoxLeftDoubleClickTarget.Text, handler2._f520_));
                    }
                    if (textBoxRightClickTarget.Text.Length > 0 && comboBoxRightClickAction.SelectedIndex > 0)
                    {
                        FTComponent.EventHandlerItem handler3 = (FTComponent.EventHandlerItem)comboBoxRightClickAction.SelectedItem;
                        list4.Add(new FTComponent.EventHandlerItem(FTComponent.EventHandlerItem._f3969_._e1a1_, textBoxRightClickTarget.Text, handler3._f520_));
                    }
                    if (textBoxRightDoubleClickTarget.Text.Length > 0 && comboBoxRightDoubleClickAction.SelectedIndex > 0)
                    {
                        FTComponent.EventHandlerItem handler4 = (FTComponent.EventHandlerItem)comboBoxRightDoubleClickAction.SelectedItem;
                        list4.Add(new FTComponent.EventHandlerItem(FTComponent.EventHandlerItem._f3969_._e1a2_, textBoxRightDoubleClickTarget.Text, handler4._f520_));
                    }
                    if (textBoxMouseOverTarget.Text.Length > 0 && comboBoxMouseOverAction.SelectedIndex > 0)
                    {
                        FTComponent.EventHandlerItem handler5 = (FTComponent.EventHandlerItem)comboBoxMouseOverAction.SelectedItem;
                        list4.Add(new FTComponent.EventHandlerItem(FTComponent.EventHandlerItem._f3969_._e1a3_, textBoxMouseOverTarget.Text, handler5._f520_));
                    }
                    if (list4.Count > 0)
                    {
                        component.event_handlers = list4;
                    }
                    string description = circ.description;
                    // Every reference to the old label is renamed: the plain label, the form with
                    // the circuit description as prefix, and the project path form.
                    if (text != component.designation)
                    {
                        if (!SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
                        {
                            component._f34d7_._f39ce_ = false;
                        }
                        FTCircuit._f2f50_(circ.Components, text, component.designation);
                        FTCircuit._f2f50_(circ.Components, description + "." + text, description + "." + component.designation);
                        if (prj != null)
                        {
                            string circuitPath = prj.circuit_tree._f4359_(circ);
                            if (circuitPath != null)
                            {
                                prj.circuit_tree._f2f50_(circuitPath + "." + text, circuitPath + "." + component.designation);
                            }
                        }
                    }
                    if (checkBoxDoNotUseForLineDesignation.Checked)
                    {
                        if (component._f3a3c_ == null)
                        {
                            component._f3a3c_ = new FTComponent.SymbolData();
                        }
                        component._f3a3c_._f3964_ = true;
                        // With a linked label, lines to connectors whose component carries the
                        // linked label are dropped from tube and wiring lists and their _f34ef_
                        // objects are hidden.
                        if (component._f34d7_._f39ce_ && component._f34d7_._f14d8_ > 0L)
                        {
                            foreach (FTConnector ftconnector8 in component.GetAllConnectors())
                            {
                                if (ftconnector8.connection != null && ftconnector8.connection.component.designation == comboBoxParentDesignation.Text)
                                {
                                    FTLine ftline = (ftconnector8.line != null) ? ftconnector8.line : ftconnector8.connection.line;
                                    if (ftline != null)
                                    {
                                        ftline._f127b_ = false;
                                        ftline.display_in_tube_or_wiring_lists = false;
                                        if (ftline._f34ef_ != null)
                                        {
                                            ftline._f34ef_.GraphProps.visible = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (component._f3a3c_ != null)
                    {
                        component._f3a3c_._f3964_ = false;
                    }
                    if (prj != null && prj.circuit_tree != null)
                    {
                        prj.SetChangedFlag(circ);
                    }
                    // The edit is committed as one undo step before any other circuit is touched.
                    circ._f3009_("~ActionEditComponentProperties", true, false, -1L, false, false);
                    circ.ClearHighlighting();
                    try
                    {
                        if (component.ClassType == FTObject.ObjectType.Bitmap && component.GraphProps.layer < 1)
                        {
                            circ.drawing_frame.inherit = false;
                        }
                    }
                    catch
                    {
                    }
                    FTCircuit ftcircuit = circ;
                    FTComponent ftcomponent9 = component;
                    // A linked component is checked against the project using its link target.
                    // ftcircuit is set to the circuit that holds that target.
                    if (component._f35fc_ && component._f9de_ > 0L)
                    {
                        ftcircuit = circ;
                        ftcomponent9 = ((prj != null) ? prj.FindComponent(component._f9de_, out ftcircuit) : circ.FindComponent(component._f9de_));
                    }
                    if (prj != null && prj.StaticPosNo != null && prj.StaticPosNo.EvaluatePosNo)
                    {
                        bool flag10 = false;
                        if (!string.IsNullOrEmpty(_f10cf_))
                        {
                            string attributeValue = component.GetAttributeValue(_f10cf_);
                            if (!string.IsNullOrEmpty(_f153f_) && _f153f_ != attributeValue)
                            {
                                dialog_displayed = true;
                                DialogResult dialogResult2 = MessageBox.Show(prj._f4399_, "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                dialog_displayed = false;
                                if (dialogResult2 == DialogResult.Yes)
                                {
                                    // If the user agrees, the value is written to the target and
                                    // checked by AssignUserPositionNumber. A rejected value puts the previous value
                                    // back.
                                    ftcomponent9.SetAttribute(_f10cf_, _f153f_, component._f3519_(_f10cf_));
                                    if (prj.AssignUserPositionNumber(ftcomponent9, attributeValue, ftcircuit, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj)))
                                    {
                                        flag10 = true;
                                    }
                                    else
                                    {
                                        component.SetAttribute(_f10cf_, attributeValue, component._f3519_(_f10cf_));
                                    }
                                }
                            }
                        }
                        if (!flag10)
                        {
                            prj.DeterminePositionNumbers(new FTCircuit.ComponentList<FTComponent>
                            {
                                ftcomponent9
                            }, null, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj));
                        }
                        // The result from the target is copied back onto this component, or the
                        // attribute is removed when the target has none.
                        if (ftcomponent9 != component)
                        {
                            string attributeValue2 = ftcomponent9.GetAttributeValue(_f10cf_);
                            if (!string.IsNullOrEmpty(attributeValue2))
                            {
                                component.SetAttribute(_f10cf_, attributeValue2, ftcomponent9._f3519_(_f10cf_));
                            }
                            else
                            {
                                component._f3516_(_f10cf_);
                            }
                            ftcomponent9.change_count = SharedResources.NewConnectId;
                            SaveChangedAndUndo(changedCircuits, _f663_, undoActions, ftcircuit, null);
                        }
                    }
                    circ._f2fd9_(new FTCircuit.ComponentList<FTComponent>
                    {
                        ftcomponent9
                    }, prj, true, true, false, false, _f14fe_, false);
                    circ._f2f46_();
                    editOpen = false;
                    // Other circuits touched during the apply get their own undo steps, labelled
                    // per circuit and tied to this circuit's step ID, and are then closed. Both
                    // lists are cleared so the next apply starts empty.
                    foreach (FTCircuit ftcircuit2 in _f663_)
                    {
                        ftcircuit2._f3009_((string)undoActions[ftcircuit2], true, false, circ._f3005_, false, false);
                    }
                    _f663_.Clear();
                    undoActions.Clear();
                    foreach (FTCircuit ftcircuit3 in changedCircuits)
                    {
                        ftcircuit3._f2f46_();
                    }
                    changedCircuits.Clear();
                    try
                    {
                        if (component._f35fc_ && component._f9de_ > 0L && ftcomponent9 != null && ftcircuit != null)
                        {
                            ftcircuit._f2f44_(false);
                            ftcircuit.SetChangedFlag();
                            ftcomponent9.CopyCatalogDataFrom(component, false);
                            ftcircuit._f2f46_();
                        }
                    }
                    catch
                    {
                    }
                    circ._f2e58_();
                    richTextBoxText.Lines = null;
                    // The dialog is rebuilt from the stored state unless a message box was showing
                    // during the apply.
                    if (!dialog_displayed)
                    {
                        dataGridViewUserAttributes.Rows.Clear();
                        SetupDialog(false);
                    }
                    RenderPreview(component);
                }
            }
            catch
            {
                if (editOpen)
                {
                    circ._f2f46_();
                }
                foreach (FTCircuit openCircuit in changedCircuits)
                {
                    openCircuit._f2f46_();
                }
                changedCircuits.Clear();
                _f663_.Clear();
                undoActions.Clear();
                _f38d_ = false;
            }
        }
        private bool dialog_displayed;
    }
}
