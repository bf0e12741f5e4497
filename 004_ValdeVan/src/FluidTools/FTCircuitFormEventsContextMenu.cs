/*
 * Supplies the circuit editor form's context-menu handlers and the navigation logic behind them.
 * Most handlers pass sender and arguments unchanged to ParentWnd. The rest act on the circuit with
 * one sequence: CommitTransaction, change the circuit, AddToHistory, SetChangedFlag, then refresh
 * views and the navigate bar. NavigateTo maps the current selection to a related object, such as a
 * grouped part, label, connector, cable, IO signal, power supply or template-tagged component, and
 * jumps to it. Called with only_evaluate set, NavigateTo and HideMechanicalConnection only report
 * whether the action is possible, so callers can use them to decide which menu entries to enable.
 * The opening handlers set the check, enable and visibility state of menu items from the current
 * selection.
 */
using GalriVia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    public partial class FTCircuitForm : Form
    {
        #region MechanicalConnection
        /// <summary>
        /// With only_evaluate set, this returns RemoveMechanicalConnections' answer in evaluate
        /// mode and changes nothing. Otherwise it clears the selection, commits, and removes the
        /// connections. On success it adds a history entry, marks the circuit changed and redraws.
        /// It returns true only when something was removed. Any exception is swallowed and reported
        /// as false.
        /// </summary>
        public bool HideMechanicalConnection(bool only_evaluate)
        {
            try
            {
                // The first argument true is the evaluate form of the call. The real call below
                // passes false.
                if (only_evaluate)
                    return RemoveMechanicalConnections(true, true);

                ClearSelectionAndErrorFlags();
                // The commit closes pending work, so the removal starts from a committed state
                // that RollbackTransaction can return to.
                circuit.CommitTransaction();

                // Only this successful branch records history and refreshes connections, views and
                // the navigate bar.
                if (RemoveMechanicalConnections(false, true))
                {
                    circuit.AddToHistory("~MenuItemHideMechanicalConnection", true, false, -1L, false, false);
                    circuit.SetChangedFlag();
                    circuit.RefreshConnections();
                    InvalidateAllViews(false);
                    ParentWnd.UpdateNavigateBar();
                    return true;
                }

                // Reached only when RemoveMechanicalConnections reported false. The circuit goes
                // back to the state committed above, and the method falls through to return false.
                circuit.RollbackTransaction();
            }
            catch
            {
            }
            return false;
        }
        #endregion MechanicalConnection

        #region NavigateToolStripMenuItems
        /// <summary>
        /// Runs a real navigation, not evaluate mode, for the current selection. The boolean result
        /// is ignored because a real call never returns true.
        /// </summary>
        private void SketchLayerToolStripMenuItemsClick(object sender, EventArgs e)
        {
            NavigateTo(false);
        }

        /// <summary>
        /// Handles one generated sub-item whose Tag holds a component ID as a long. Items with any
        /// other Tag do nothing. Exceptions, including a failed cast when the sender is not a
        /// ToolStripMenuItem, are swallowed.
        /// </summary>
        private void SketchLayerToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;

                // The `is long` test already rejects null, so the null check adds nothing.
                if (item.Tag != null && item.Tag is long)
                {
                    long cid = (long)item.Tag;
                    // This uses the form's own FindComponent, not the circuit's. A null result
                    // means no jump.
                    FTComponent component = FindComponent(cid);

                    if (component != null)
                        ParentWnd.Menu_JumpToSelectedSubElement_Click(component);
                }
            }
            catch
            {
            }
        }
        #endregion NavigateToolStripMenuItems

        #region InsertCrossReferenceToolStripMenuItems
        /// <summary>
        /// Tag must be a long[] of exactly two IDs. Index 0 is the referenced component and index 1
        /// is the target in this circuit. The handler builds a Text component that carries a
        /// cross-reference label, places it beside the target, moves it below text boxes it
        /// overlaps, links it to the target as a child, then commits and adds it to the circuit
        /// with a history entry. If either component is missing, nothing happens.
        /// </summary>
        private void InsertCrossReferenceToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                if (item.Tag != null && item.Tag is long[] && ((long[])item.Tag).Length == 2)
                {
                    long cid = ((long[])item.Tag)[1];
                    // The target is looked up only in the current circuit. There is no project
                    // fallback.
                    FTComponent target = circuit.FindComponent(cid);

                    long cid2 = ((long[])item.Tag)[0];
                    FTCircuit cir = circuit;
                    // The referenced component is looked up locally first. cir starts as the
                    // current circuit so the label prefix is right when the local lookup succeeds.
                    FTComponent referenced_component = circuit.FindComponent(cid2);
                    FTProject project = ParentWnd.GetActiveProject(circuit);
                    if (referenced_component == null && project != null && project.Circuits != null)
                    {
                        // The project-wide lookup replaces cir with the circuit that holds the
                        // component. That circuit's index later becomes the label prefix.
                        referenced_component = project.FindComponent(cid2, out cir);
                    }
                    if (referenced_component != null && target != null)
                    {
                        // The defaults place the label left-aligned and centred to the right of
                        // the target. They apply when no connector leads to the referenced
                        // component, or when that connector is on the right side.
                        FTComponent.ComponentGraphics.Halign align = FTComponent.ComponentGraphics.Halign.Left;
                        FTComponent.ComponentGraphics.Valign valign = FTComponent.ComponentGraphics.Valign.Center;

                        FTComponent cross_reference_component = new FTComponent(FTObject.ObjectType.Text, null, false);
                        // The label gets a fixed 10 by 10 extent. Only its origin is adjusted
                        // below.
                        cross_reference_component.GraphProps.extent.Width = 10;
                        cross_reference_component.GraphProps.extent.Height = 10;
                        // The box leaves out the target's own text boxes, so its labels do not
                        // push the cross-reference further away.
                        RectangleD tbox = target.GraphProps.GetExtentExclusiveTextBoxes();
                        // Example: with tbox Left 100, Top 50, Width 40, Height 20, the default
                        // origin is (150, 60), ten units right of the box at its vertical centre.
                        cross_reference_component.GraphProps.origin = new PointD(tbox.Right + 10, tbox.Top + tbox.Height / 2d);

                        // The first connector whose connection targets the referenced ID decides
                        // the side, and the loop breaks after it. With the same box: Left gives
                        // right alignment at (90, 60), Top gives centred at (120, 30), and Bottom
                        // gives centred at (120, 80).
                        foreach (FTConnector conn_response in target.GetAllConnectors())
                        {
                            if (conn_response._connection != null && conn_response._connection.target == cid2)
                            {
                                if (conn_response.GetPosition() == FTConnector.Pos.Left)
                                {
                                    align = FTComponent.ComponentGraphics.Halign.Right;
                                    cross_reference_component.GraphProps.origin = new PointD(tbox.Left - 10, tbox.Top + tbox.Height / 2);
                                }
                                if (conn_response.GetPosition() == FTConnector.Pos.Top)
                                {
                                    align = FTComponent.ComponentGraphics.Halign.Center;
                                    cross_reference_component.GraphProps.origin = new PointD(tbox.Left + tbox.Width / 2, tbox.Top - 20);
                                }
                                if (conn_response.GetPosition() == FTConnector.Pos.Bottom)
                                {
                                    align = FTComponent.ComponentGraphics.Halign.Center;
                                    cross_reference_component.GraphProps.origin = new PointD(tbox.Left + tbox.Width / 2, tbox.Bottom + 10);
                                }
                                break;
                            }
                        }

                        // The configured font size serves as the label's height in the overlap
                        // test below. A fixed 50 units serves as its width.
                        double size = GalriVia.Options.Settings.CrossReferenceFontSize.Value;

                        // A single pass in collection order. If the label's band from Y to Y+size
                        // meets a text-bearing component's extent widened by 4 units vertically,
                        // and the band from X to X+50 meets it horizontally, the label moves to 4
                        // units below that extent. Components already passed are not checked again
                        // after a move. The label is not yet in Components, so it never tests
                        // against itself.
                        foreach (FTComponent c in circuit.Components)
                        {
                            if (c.GraphProps.text_box != null)
                            {
                                RectangleD ctbox = c.GraphProps.GetRealExtent();

                                // Example: size 3, label at (150, 60), extent Top 58, Bottom 70,
                                // Left 120, Right 180. 63 > 54, 60 < 74, 200 > 120 and 150 < 180
                                // all hold, so Y becomes 74.
                                if (cross_reference_component.GraphProps.origin.Y + size > ctbox.Top - 4 && cross_reference_component.GraphProps.origin.Y < ctbox.Bottom + 4)
                                    if (cross_reference_component.GraphProps.origin.X + 50 > ctbox.Left && cross_reference_component.GraphProps.origin.X < ctbox.Right)
                                    {
                                        cross_reference_component.GraphProps.origin.Y = ctbox.Bottom + 4;
                                    }
                            }
                        }

                        // The label takes the target's layer, so it is shown with the target.
                        cross_reference_component.GraphProps.layer = target.GraphProps.layer;

                        string[] param;
                        // With a project, the label text is the containing circuit's index, a dot,
                        // the designation and the CrossReference suffix. Example: index 2 and
                        // designation V1 give "2.V1" followed by the suffix. Without a project,
                        // the index and dot are left out.
                        if (project != null)
                        {
                            param = new string[] { project.Circuits.FindIndexOfCircuit(cir) + "." + referenced_component.designation + FTConst.CrossReference };
                        }
                        else
                        {
                            param = new string[] { referenced_component.designation + FTConst.CrossReference };
                        }
                        cross_reference_component.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(param, FTComponent.ComponentGraphics.FTTextBox.FontSizes.Size1, 0, Color.Black, align, valign, FTComponent.ComponentGraphics.FTTextBox.TextType.CrossReference);
                        // LinkID holds the referenced ID, so NavigateTo can follow the label
                        // through EvaluateTextLink on the ID instead of parsing its text.
                        cross_reference_component.GraphProps.text_box.LinkID = new long[] { cid2 };
                        // NavigateTo reads this flag when a selected text's parent must be chosen.
                        // It keeps the label itself as the selection.
                        cross_reference_component.is_cross_reference_object = true;
                        cross_reference_component.GraphProps.AddHighlight(FTComponent.ComponentGraphics.HighlightType.AnimatedHighlighted);

                        // The link runs both ways. The label's parentObject is the target, and the
                        // target's child list is created when first needed and then holds the
                        // label.
                        cross_reference_component.parentObject = target;
                        if (target.cross_reference_child_components == null)
                            target.cross_reference_child_components = new List<FTComponent>();

                        target.cross_reference_child_components.Add(cross_reference_component);

                        // The commit comes before Components.Add, so the new label enters the
                        // circuit after earlier pending work is closed. AddToHistory then records
                        // the insertion.
                        circuit.CommitTransaction();

                        circuit.Components.Add(cross_reference_component);
                        circuit.AddToHistory("~MenuItemInsertCrossReference", true, false, -1L, false, false);
                        circuit.SetChangedFlag();
                        ParentWnd.UpdateNavigateBar();
                    }
                }
            }
            catch
            {
            }

        }
        #endregion InsertCrossReferenceToolStripMenuItems

        #region NavigateToContextMenuEvents
        /// <summary>
        /// Resolves the selection to a related object in stages: group by part number, fall back to
        /// the general selection, handle a selected text label, then dispatch on a single selected
        /// component or fall back to a connector. Every `return true` sits under only_evaluate, so
        /// a real call highlights and jumps as a side effect and always returns false. In evaluate
        /// mode the first jumpable target returns true. Exceptions are swallowed as false.
        /// </summary>
        public bool NavigateTo(bool only_evaluate)
        {
            try
            {
                #region SortAndGroupSelected
                FTCircuit.ItemList<FTComponent> selected_components = null;

                FTCircuit.ItemList<FTComponent> selected_comp_list = circuit.GetSelectedComponents(2);

                // Runs only for a single selected component with children. Its selected children
                // are grouped by the part number on their first connector.
                if (selected_comp_list?.Count == 1 && selected_comp_list[0].Children != null)
                {
                    long partNumber = 0;
                    foreach (FTComponent component in selected_comp_list[0].Children)
                    {
                        if (component._editor_selected)
                        {
                            FTConnector connector = component.GetFirstConnector();

                            // Children without a connector, connection or positive part number are
                            // skipped and do not affect the grouping.
                            if (connector != null && connector._connection != null && connector._connection.part_number > 0)
                            {
                                // The first numbered child becomes the only selection. Later
                                // children with the same number are not added. A child with a
                                // different number ends navigation with false. Example: A(5) and
                                // B(5) give [A], while A(5) and B(7) give false.
                                if (partNumber < 1)
                                {
                                    partNumber = connector._connection.part_number;
                                    selected_components = new FTCircuit.ItemList<FTComponent>();
                                    selected_components.Add(component);
                                }
                                else
                                {
                                    if (partNumber != connector._connection.part_number)
                                        return false;
                                }
                            }
                        }
                    }
                }

                // When no numbered child was found, the general component selection is used
                // instead.
                if (selected_components == null)
                    selected_components = circuit.GetComponentSelection(3);
                #endregion SortAndGroupSelected

                // Reached when no component selection is usable. A single primary-selected text is
                // mapped to its owner, or, when its parent is a connector, to that connector's
                // connection target. This stage has its own try, so a failure here still lets the
                // later branches run.
                if (selected_components == null || selected_components.Count < 1)
                {
                    #region HandleCrossReference
                    try
                    {
                        FTCircuit.ItemList<FTComponent> selected_comp_list2 = circuit.GetPrimarySelectedComponents(2);

                        if (selected_comp_list2?.Count == 1)
                        {
                            FTComponent selected = selected_comp_list2[0];
                            if (selected.type == FTObject.ObjectType.Text && selected.parentObject != null)
                            {
                                FTComponent parent = selected.parentObject as FTComponent;

                                if (parent != null)
                                {
                                    // The order of tests sets priority. A power-supply parent
                                    // wins, then the label's own cross-reference flag, then a
                                    // parent with a connector, then a cable or IO-signal parent. A
                                    // parent that matches none leaves the selection null.
                                    if (parent.type == FTObject.ObjectType.Component && parent.is_power_supply)
                                        selected_components = new FTCircuit.ItemList<FTComponent>() { parent };
                                    else if (selected_comp_list2[0].is_cross_reference_object)
                                        selected_components = selected_comp_list2;
                                    else if (parent.GetFirstConnector() != null)
                                        selected_components = new FTCircuit.ItemList<FTComponent>() { parent };
                                    else if (parent.type == FTObject.ObjectType.Cable)
                                        selected_components = new FTCircuit.ItemList<FTComponent>() { parent };
                                    else if (parent.type == FTObject.ObjectType.IOSignal)
                                        selected_components = new FTCircuit.ItemList<FTComponent>() { parent };
                                }

                                // The text's parent is also tried as a connector. Its connection
                                // needs a positive part number before a target is searched.
                                FTConnector conn_response = selected.parentObject as FTConnector;

                                if (conn_response != null && conn_response.component != null)
                                    if (conn_response._connection != null && conn_response._connection.part_number > 0)
                                    {
                                        FTComponent connection_target = circuit.FindComponent(conn_response._connection.target);

                                        if (connection_target == null)
                                        {
                                            FTCircuit c;
                                            // If the target is not in the local circuit, it is
                                            // searched across the active project. A missing
                                            // project gives null and no jump.
                                            connection_target = ParentWnd.GetActiveProject(circuit)?.FindComponent(conn_response._connection.target, out c);
                                        }

                                        if (connection_target != null)
                                        {
                                            if (only_evaluate)
                                                return true;
                                            else
                                            {
                                                if (CanHighlightComponent(connection_target))
                                                {
                                                    connection_target.GraphProps.AddHighlight(FTComponent.ComponentGraphics.HighlightType.AnimatedHighlighted);
                                                }
                                                // A jump here does not return. The selection stays
                                                // null, so the fallback branch for no single
                                                // selection further below also runs.
                                                ParentWnd.Menu_JumpToSelectedSubElement_Click(connection_target);
                                            }
                                        }
                                    }
                            }
                        }
                    }
                    catch
                    {
                    }
                    #endregion HandleCrossReference
                }

                if (selected_components != null && selected_components.Count == 1)
                {
                    #region IfTaggedCircuit
                    // A template-tagged component is handled in this block, which always returns.
                    // In evaluate mode it reports true without checking whether another template
                    // with the same name exists.
                    if (!string.IsNullOrEmpty(selected_components[0].TemplateName))
                    {
                        if (only_evaluate)
                            return true;
                        else
                        {
                            ClearSelectionAndErrorFlags();

                            try
                            {
                                FTComponent[] Templates = ParentWnd.EvaluateTemplates(circuit);
                                // More than one template is required because the selection is
                                // itself a template. Each other template with the same name is
                                // highlighted if allowed and jumped to in turn.
                                if (Templates != null && Templates.Length > 1)
                                {
                                    string des = selected_components[0].TemplateName;

                                    foreach (FTComponent temp in Templates)
                                    {
                                        if (selected_components[0] != temp)
                                            if (temp.TemplateName == des)
                                            {
                                                if (CanHighlightComponent(temp))
                                                {
                                                    temp.GraphProps.AddHighlight(FTComponent.ComponentGraphics.HighlightType.AnimatedHighlighted);
                                                }

                                                ParentWnd.Menu_JumpToSelectedSubElement_Click(temp);
                                            }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        return false;
                    }
                    #endregion IfTaggedCircuit

                    else
                    {
                        FTComponent parent = null;
                        FTComponent search_comp = null;

                        // A component with at least two children is treated as a link between its
                        // connectors' root components. The first root supplies the reference text
                        // and the second root is searched. A single component with a text box
                        // searches itself. Anything else goes to the type dispatch further below.
                        if (selected_components[0].Children != null && selected_components[0].Children.Count >= 2)
                        {
                            parent = selected_components[0].GetFirstConnector_root();
                            search_comp = selected_components[0].GetSecondConnector_root();
                        }
                        else if (selected_components[0].GraphProps.text_box != null)
                            search_comp = selected_components[0];

                        FTProject prj = ParentWnd.GetActiveProject(circuit);

                        if (search_comp != null)
                        {
                            string attribute_value = "";
                            if (parent != null)
                            {
                                // The Reference attribute is kept only when the parent's text box
                                // exists and has _show_instead_of_id_ set. Otherwise the parent's
                                // first text line is used, or an empty string when there is no
                                // text.
                                attribute_value = parent.GetAttributeValue("Reference");
                                if (parent.GraphProps.text_box == null || !parent.GraphProps.text_box._show_instead_of_id_)
                                    attribute_value = parent.GraphProps.text_box != null && parent.GraphProps.text_box._text_ != null && parent.GraphProps.text_box._text_.Length > 0 ? parent.GraphProps.text_box._text_[0] : "";
                            }

                            try
                            {
                                // A non-empty object text value on search_comp overrides the
                                // parent-derived key. The first matching suffix is stripped, with
                                // CrossReference2 tested before CrossReference, then
                                // InterPageReference. A value without any of these suffixes leaves
                                // the key unchanged.
                                if (search_comp.GraphProps.text_box != null && search_comp.GraphProps.text_box._object_text_box_value_ != null && search_comp.GraphProps.text_box._object_text_box_value_.Length > 0 && !string.IsNullOrEmpty(search_comp.GraphProps.text_box._object_text_box_value_[0]))
                                {
                                    string ref_str = search_comp.GraphProps.text_box._object_text_box_value_[0];

                                    if (ref_str.EndsWith(FTConst.CrossReference2))
                                    {
                                        attribute_value = ref_str.Substring(0, ref_str.Length - FTConst.CrossReference2.Length);
                                    }
                                    else if (ref_str.EndsWith(FTConst.CrossReference))
                                    {
                                        attribute_value = ref_str.Substring(0, ref_str.Length - FTConst.CrossReference.Length);
                                    }
                                    else if (ref_str.EndsWith(FTConst.InterPageReference))
                                    {
                                        attribute_value = ref_str.Substring(0, ref_str.Length - FTConst.InterPageReference.Length);
                                    }
                                }
                            }
                            catch
                            { }

                            FTComponent[] result = null;
                            // A LinkID, such as the one the insert handler sets on cross-reference
                            // labels, takes priority over the text key.
                            if (selected_components[0].GraphProps.text_box != null && selected_components[0].GraphProps.text_box.LinkID != null)
                                result = FTCircuit.EvaluateTextLink(selected_components[0].GraphProps.text_box.LinkID, circuit, prj);
                            else
                                result = FTCircuit.EvaluateTextLink(attribute_value, circuit, prj);

                            if (result != null && result.Length > 0)
                            {
                                foreach (FTComponent component in result)
                                {
                                    // The selection itself is skipped, so a link that resolves
                                    // only to itself yields no jump. In real mode, text links are
                                    // updated before each highlight and jump.
                                    if (component != null && component != selected_components[0])
                                    {
                                        if (only_evaluate)
                                            return true;
                                        else
                                        {
                                            FTCircuit.UpdateTextLinks(circuit, prj, ParentWnd.TextLinkOptions);

                                            if (CanHighlightComponent(component))
                                            {
                                                component.GraphProps.AddHighlight(FTComponent.ComponentGraphics.HighlightType.AnimatedHighlighted);
                                            }

                                            ParentWnd.Menu_JumpToSelectedSubElement_Click(component);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Reached when the component lookup gives null or an empty array.
                                // The same LinkID or text key is then tried against lines, with
                                // line highlighting and a line jump.
                                FTLine[] result_line = null;
                                if (selected_components[0].GraphProps.text_box != null && selected_components[0].GraphProps.text_box.LinkID != null)
                                    result_line = FTCircuit.EvaluateTextLinkLine(selected_components[0].GraphProps.text_box.LinkID, circuit, prj);
                                else
                                    result_line = FTCircuit.EvaluateTextLinkLine(attribute_value, circuit, prj);

                                if (result_line != null)
                                {
                                    foreach (FTLine line in result_line)
                                    {
                                        if (line != null)
                                        {
                                            if (only_evaluate)
                                                return true;
                                            else
                                            {
                                                FTCircuit.UpdateTextLinks(circuit, prj, ParentWnd.TextLinkOptions);

                                                if (CanHighlightLine(line))
                                                {
                                                    line.GraphProps.AddHighlight(FTLine.LineGraphics.HighlightType.AnimatedHighlighted);
                                                }

                                                ParentWnd.Menu_JumpToSelectedLine_Click(line);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A power supply needs a non-empty COMPONENT_TYPE text. The first
                            // evaluated component whose COMPONENT_TYPE text matches it exactly is
                            // the target, and the break stops after one jump. This block always
                            // returns.
                            if (selected_components[0].type == FTObject.ObjectType.Component && selected_components[0].is_power_supply)
                            {
                                try
                                {
                                    string attribute_value = selected_components[0].GetAttributeText(FTConst.COMPONENT_TYPE);

                                    if (string.IsNullOrEmpty(attribute_value))
                                        return false;

                                    FTComponent[] components = circuit.EvaluateComponents(FTObject.ConnectionType.NA, false, selected_components[0].ID, prj);

                                    if (components != null)
                                        foreach (FTComponent comp in components)
                                        {
                                            string a2 = comp.GetAttributeText(FTConst.COMPONENT_TYPE);

                                            if (!string.IsNullOrEmpty(a2) && attribute_value == a2)
                                            {
                                                if (only_evaluate)
                                                    return true;
                                                else
                                                {
                                                    FTCircuit.UpdateTextLinks(circuit, prj, ParentWnd.TextLinkOptions);
                                                    if (CanHighlightComponent(comp))
                                                    {
                                                        comp.GraphProps.AddHighlight(FTComponent.ComponentGraphics.HighlightType.AnimatedHighlighted);
                                                    }

                                                    ParentWnd.Menu_JumpToSelectedSubElement_Click(comp);
                                                    break;
                                                }
                                            }
                                        }
                                }
                                catch { }

                                return false;
                            }
                            else if (selected_components[0].type == FTObject.ObjectType.Cable && selected_components[0].Cable != null)
                            {
                                try
                                {
                                    FTCircuit c = circuit;
                                    FTComponent comp_resp = circuit.FindCableComponent(selected_components[0].ID);

                                    if (comp_resp == null)
                                    {
                                        comp_resp = prj?.FindCableComponent(selected_components[0].ID, out c);
                                    }

                                    if (comp_resp != null)
                                    {
                                        if (only_evaluate)
                                            return true;
                                        else
                                        {
                                            ParentWnd.Menu_JumpToSelectedSubElement_Click(comp_resp);
                                        }
                                    }
                                }
                                catch { }

                                return false;
                            }
                            else if (selected_components[0].type == FTObject.ObjectType.IOSignal && selected_components[0].IO_Signal != null)
                            {
                                try
                                {
                                    FTCircuit c = circuit;
                                    FTComponent comp_resp = circuit.FindIOSignalComponent(selected_components[0].ID);

                                    if (comp_resp == null)
                                    {
                                        comp_resp = prj?.FindIOSignalComponent(selected_components[0].ID, out c);
                                    }

                                    if (comp_resp != null)
                                    {
                                        if (only_evaluate)
                                            return true;
                                        else
                                        {
                                            ParentWnd.Menu_JumpToSelectedSubElement_Click(comp_resp);
                                        }
                                    }
                                }
                                catch { }

                                return false;
                            }
                            else
                            {
                                // The generic case follows the component's first connector to the
                                // connector at the other end. A component without a connector
                                // gives no jump.
                                FTConnector conn_response = selected_components[0].GetFirstConnector();

                                if (conn_response != null)
                                {
                                    FTCircuit cir = circuit;
                                    FTConnector connection_target = null;

                                    if (prj != null)
                                    {
                                        FTObject fto = null;
                                        // An editor-selected component is resolved by its
                                        // connection's part number across the project. Otherwise
                                        // its connection points are searched by connector ID.
                                        if (selected_components[0]._editor_selected)
                                        {
                                            if (conn_response._connection != null)
                                                fto = prj.FindObjectToConnection(conn_response._connection.part_number, out cir);
                                        }
                                        else
                                        {
                                            var conns = prj.FindConnectionPoint(conn_response.ID, out cir);

                                            // Exactly one connection point is followed directly.
                                            // Several are followed only when the component belongs
                                            // to a group and GetCompList on the found circuit
                                            // holds exactly one entry whose parent is this
                                            // connector. In that case the choice is left to
                                            // AmbiguousSymbolResolver, or true is reported in
                                            // evaluate mode.
                                            if (conns != null && conns.Length == 1)
                                            {
                                                fto = conns[0];
                                            }
                                            else if (conns != null && conns.Length > 1 && selected_components[0].parent_group != null)
                                            {
                                                var pcomp = cir.GetCompList(1, false);

                                                if (pcomp != null && pcomp.Count == 1 && pcomp[0].parentObject == conn_response)
                                                {
                                                    if (only_evaluate)
                                                        return true;

                                                    else
                                                        ParentWnd.AmbiguousSymbolResolver(cir, pcomp[0]);
                                                }
                                            }
                                        }
                                        // Only a connector result is followed. Other object types
                                        // found by part number are ignored.
                                        if (fto != null && fto is FTConnector)
                                        {
                                            connection_target = (FTConnector)fto;
                                        }
                                    }
                                    else if (selected_components[0]._editor_selected)
                                    {
                                        if (conn_response._connection != null)
                                            connection_target = circuit.FindConverter(conn_response._connection.part_number);
                                    }
                                    else
                                    {
                                        var conns = circuit.FindConnectionPoint(conn_response.ID);

                                        if (conns != null && conns.Length == 1)
                                        {
                                            connection_target = conns[0];
                                        }
                                        else if (conns != null && conns.Length > 1 && selected_components[0].parent_group != null)
                                        {
                                            FTCircuit.ItemList<FTComponent> pcomp = circuit.GetCompList(1, false);

                                            if (pcomp != null && pcomp.Count == 1 && pcomp[0].parentObject == conn_response)
                                            {
                                                if (only_evaluate)
                                                    return true;

                                                else
                                                    ParentWnd.AmbiguousSymbolResolver(circuit, pcomp[0]);
                                            }
                                        }
                                    }

                                    // The jump goes to the component that owns the connector at
                                    // the other end.
                                    if (connection_target != null && connection_target.component != null)
                                    {
                                        if (only_evaluate)
                                            return true;
                                        else
                                            ParentWnd.Menu_JumpToSelectedSubElement_Click(connection_target.component);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached when there is no single component selection. A single entry from
                    // GetCompList whose parent is a connector jumps back to that connector's
                    // component.
                    FTCircuit.ItemList<FTComponent> prim_selection = circuit.GetCompList(2, false);
                    if (prim_selection != null && prim_selection.Count == 1)
                    {
                        FTComponent prim = prim_selection[0];

                        if (prim.parentObject != null && prim.parentObject is FTConnector parent)
                        {
                            if (parent.component != null)
                            {
                                if (only_evaluate)
                                    return true;
                                else
                                    ParentWnd.Menu_JumpToSelectedSubElement_Click(parent.component);
                            }
                        }
                    }
                    else
                    {
                        // if parent object is cross connector, go back to component
                        var selected_connector = circuit.GetConnectorSelection(2);

                        if (selected_connector?.Count == 1)
                        {
                            var cconnector = selected_connector[0];

                            if (cconnector._connection != null)
                            {
                                FTConnector connection_target = null;
                                FTProject prj = ParentWnd.GetActiveProject(circuit);

                                // The connection's part number is resolved project-wide only when
                                // the project reports a cross connector for this circuit.
                                // Otherwise FindConverter searches the current circuit.
                                if (prj != null && prj.Circuits != null && prj.EvaluateCrossConnector(circuit))
                                {
                                    FTCircuit cir = circuit;
                                    FTObject fto = prj.FindObjectToConnection(cconnector._connection.part_number, out cir);

                                    if (fto != null && fto is FTConnector)
                                    {
                                        connection_target = (FTConnector)fto;
                                    }
                                }
                                else
                                {
                                    connection_target = circuit.FindConverter(cconnector._connection.part_number);
                                }

                                if (connection_target != null && connection_target.component != null)
                                {
                                    if (only_evaluate)
                                        return true;
                                    else
                                        ParentWnd.Menu_JumpToSelectedSubElement_Click(connection_target.component);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        #endregion NavigateToContextMenuEvents

        #region ZoomContextMenuEvents
        /// <summary>
        /// The zoom handlers pass sender and arguments unchanged to the parent window.
        /// </summary>
        private void MenuZoomInClick(object sender, EventArgs e)
        {
            ParentWnd.MenuZoomInClick(sender, e);
        }
        private void MenuZoomOutClick(object sender, EventArgs e)
        {
            ParentWnd.MenuZoomOutClick(sender, e);
        }
        private void ZoomButtonClick(object sender, EventArgs e)
        {
            ParentWnd.ZoomButtonClick(sender, e);
        }
        private void FitToScreenButtonClick(object sender, EventArgs e)
        {
            ParentWnd.FitToScreenButtonClick(sender, e);
        }
        #endregion ZoomContextMenuEvents

        #region MechanicalConnectionContextMenuEvents
        private void ShowMechanicalConnectionClick(object sender, EventArgs e)
        {
            // false runs the action instead of only evaluating it.
            ShowMechanicalConnection(false);
        }

        private void HideMechanicalConnectionClick(object sender, EventArgs e)
        {
            // HideMechanicalConnection(false) does its own clear, commit, history and refresh when
            // it removes something. The history entry and refresh steps after the call here run
            // whatever its result.
            ClearSelectionAndErrorFlags();
            circuit.CommitTransaction();
            HideMechanicalConnection(false);
            circuit.AddToHistory("~MenuItemHideMechanicalConnection", true, false, -1L, false, false);
            circuit.SetChangedFlag();
            circuit.RefreshConnections();
            InvalidateAllViews(false);
            ParentWnd.UpdateNavigateBar();
        }
        #endregion MechanicalConnectionContextMenuEvents

        #region LineContextMenuEvents
        private void SplitLineClick(object sender, EventArgs e)
        {
            // Each line handler passes false, so the action runs instead of only being evaluated.
            SplitLine(false);
        }

        private void StraightLineClick(object sender, EventArgs e)
        {
            SetStraightLine(false);
        }

        private void OrthogonalLineClick(object sender, EventArgs e)
        {
            SetOrthogonalLine(false);
        }

        private void JoinLinesClick(object sender, EventArgs e)
        {
            JoinLines(false);
        }
        #endregion LineContextMenuEvents

        #region ViewContextMenuEvents
        private void ZoomPreviousClick(object sender, EventArgs e)
        {
            ParentWnd.ZoomPreviousClick(sender, e);
        }

        private void RedrawClick(object sender, EventArgs e)
        {
            ParentWnd.RedrawClick(sender, e);
        }

        private void ZoomToPageClick(object sender, EventArgs e)
        {
            ParentWnd.ZoomToPageClick(sender, e);
        }

        private void ContextMenuZoomInSelectedClick(object sender, EventArgs e)
        {
            // All selected components are passed, with this circuit, to the parent window's zoom.
            FTCircuit.ItemList<FTComponent> comp_selection = circuit.GetAllSelectedComponents(-1);
            ParentWnd.ContextMenuZoomInSelectedClick(circuit, comp_selection);
        }
        #endregion ViewContextMenuEvents

        #region ObjectHandlingContextMenuEvents
        private void CutClick(object sender, EventArgs e)
        {
            ParentWnd.CutClick(sender, e);
        }

        private void CopyClick(object sender, EventArgs e)
        {
            ParentWnd.CopyClick(sender, e);
        }

        private void PasteClick(object sender, EventArgs e)
        {
            ParentWnd.PasteClick(sender, e);
        }

        private void DeleteClick(object sender, EventArgs e)
        {
            // Delete maps to the parent window's MenuItemDelete_Click handler, whose name differs
            // from this menu's name.
            ParentWnd.MenuItemDelete_Click(sender, e);
        }

        private void RotateLeftClick(object sender, EventArgs e)
        {
            // The rotate and mirror handlers pass sender and arguments unchanged to the parent
            // window.
            ParentWnd.RotateLeftClick(sender, e);
        }

        private void RotateRightClick(object sender, EventArgs e)
        {
            ParentWnd.RotateRightClick(sender, e);
        }

        private void Rotate180Click(object sender, EventArgs e)
        {
            ParentWnd.Rotate180Click(sender, e);
        }

        private void MirrorHorizontalClick(object sender, EventArgs e)
        {
            ParentWnd.MirrorHorizontalClick(sender, e);
        }

        private void MirrorVerticalClick(object sender, EventArgs e)
        {
            ParentWnd.MirrorVerticalClick(sender, e);
        }

        private void ResetRotationClick(object sender, EventArgs e)
        {
            ParentWnd.ResetRotationClick(sender, e);
        }
        #endregion ObjectHandlingContextMenuEvents

        #region TemplateContextMenuEvents
        private void SetAsTemplateClick(object sender, EventArgs e)
        {
            // The template handlers pass sender and arguments unchanged to the parent window.
            ParentWnd.SetAsTemplateClick(sender, e);
        }

        private void RemoveAsTemplateClick(object sender, EventArgs e)
        {
            ParentWnd.RemoveAsTemplateClick(sender, e);
        }

        private void ApplyAsTemplateClick(object sender, EventArgs e)
        {
            ParentWnd.ApplyAsTemplateClick(sender, e);
        }
        #endregion TemplateContextMenuEvents

        #region PropertiesContextMenuEvents
        private void PropertiesClick(object sender, EventArgs e)
        {
            // Properties maps to the parent window's MenuItemProperties_Click handler.
            ParentWnd.MenuItemProperties_Click(sender, e);
        }

        private void SetAsDefaultClick(object sender, EventArgs e)
        {
            // Set-as-default maps to the parent window's FluidApplication_SetAsDefault_ handler.
            ParentWnd.FluidApplication_SetAsDefault_( sender, e);
        }

        private void MenuApplyDefaultPropsClick(object sender, EventArgs e)
        {
            ParentWnd.ApplyDefaultProperties_Click(sender, e);
        }
        #endregion PropertiesContextMenuEvents

        #region ContextMenus
        /// <summary>
        /// Before the line menu opens, this sets the default-properties items and the straight or
        /// orthogonal check marks from the selected lines, then translates the items.
        /// </summary>
        private void ContextMenuLineOpening(object sender, CancelEventArgs e)
        {
            // Without the enabled product, the set-as-default item, the apply-defaults item and
            // their separator are hidden. With it, apply-defaults is enabled only when default
            // line properties exist, and its check mirrors auto-apply.
            if (SharedResources.IsProductEnabled(SharedResources.Product.FluidDrawV7))
            {
                ContextMenuApplyDefaultProps.Enabled = FTCircuit.DefaultLineProperties != null;
                ContextMenuApplyDefaultProps.Checked = FTCircuit.AutoApplyDefaultProperties;
            }
            else
                ContextMenuSetAsDefault.Visible = ContextMenuApplyDefaultProps.Visible = toolStripSeparatorSetAsDefault.Visible = false;


            try
            {
                ParentWnd.UpdateNavigateBar(true);
                List<FTLine> selectedLines = circuit.GetLineSelection(-1);

                if (selectedLines != null && selectedLines.Count > 0)
                {
                    bool non_ortho = false;
                    bool ortho = false;

                    // Each selected line counts as either orthogonal or not. This determines
                    // whether the selection is all of one kind or mixed.
                    foreach (FTLine line in selectedLines)
                    {
                        if (line.GraphProps.orthogonalVariant)
                        {
                            ortho = true;
                        }
                        else
                            non_ortho = true;

                        // Once both kinds are seen the result is mixed, so the remaining lines
                        // need not be checked.
                        if (ortho && non_ortho) break;
                    }

                    // All orthogonal lines check Straight, all non-orthogonal lines check
                    // Orthogonal, and a mixed selection clears both.
                    if (ortho && !non_ortho)
                    {
                        ContextMenuOrthogonalLine.Checked = false;
                        ContextMenuStraightLine.Checked = true;
                    }
                    else if (non_ortho && !ortho)
                    {
                        ContextMenuStraightLine.Checked = false;
                        ContextMenuOrthogonalLine.Checked = true;
                    }
                    else
                    {
                        ContextMenuOrthogonalLine.Checked = ContextMenuStraightLine.Checked = false;
                    }
                }
                else
                {
                    // With no selected lines, neither item is checked.
                    ContextMenuOrthogonalLine.Checked = ContextMenuStraightLine.Checked = false;
                }
            }
            catch
            {
            }

            // Translation runs outside the try, so it happens even when reading the selection
            // throws.
            SharedResources.TranslateControls(contextMenuStripLine.Items);
        }

        /// <summary>
        /// Before the connector menu opens, this sets terminator item visibility and enabling from
        /// the selected connectors. The counts split connectors into pneumatic, pneumatic supported
        /// by a stopper, and hydraulic.
        /// </summary>
        private void ConnectorContextMenuOpening(object sender, CancelEventArgs e)
        {
            ParentWnd.UpdateNavigateBar(true);
            SharedResources.TranslateControls(contextMenuStripConnector.Items);

            try
            {
                List<FTConnector> conn_sel = circuit.GetConnectorSelection();

                int count_pneu = 0;
                int count_pneu_supported_connectors = 0;
                int count_hydr = 0;

                if (conn_sel != null)
                {
                    foreach (FTConnector conn in conn_sel)
                    {
                        if (conn.conn_type == FTObject.ConnectionType.Pneumatic)
                        {
                            count_pneu++;

                            if (conn.IsSupportedByPneumaticStopper(circuit.AllObjects, true))
                                count_pneu_supported_connectors++;
                        }
                        else if (conn.conn_type == FTObject.ConnectionType.Hydraulic)
                            count_hydr++;
                    }
                }

                // Terminator items are handled only when every selected connector is pneumatic or
                // hydraulic. An empty selection also passes, because 0 equals 0.
                if (conn_sel != null && count_pneu + count_hydr == conn_sel.Count)
                {
                    // Any hydraulic connector hides all terminator entries. Otherwise they are
                    // shown, and S0 is enabled only when every pneumatic connector is
                    // stopper-supported. Example: 3 pneumatic with 2 supported disables S0.
                    if (count_hydr > 0)
                    {
                        TerminatorS1.Visible = TerminatorS0.Visible = TerminatorS2.Visible = TerminatorS3.Visible = TerminatorS4.Visible = TerminatorF.Visible = false;
                    }
                    else
                    {
                        TerminatorS1.Visible = TerminatorS0.Visible = TerminatorS2.Visible = TerminatorS3.Visible = TerminatorS4.Visible = TerminatorF.Visible = true;

                        TerminatorS0.Enabled = count_pneu_supported_connectors == count_pneu;
                    }

                    bool part_of_connection = false;
                    // The terminator submenu is enabled when any connector already has a
                    // terminator, or is virtual and fails RqValidTerminatorPlacement. An empty
                    // selection leaves it disabled.
                    foreach (FTConnector conn in conn_sel)
                    {
                        if (conn.terminator != FTConnector.TerminatorType.None || (conn.virtual_connector && !conn.RqValidTerminatorPlacement(circuit.Components)))
                        {
                            part_of_connection = true;
                            break;
                        }
                    }

                    ConnectorContextMenuTerminator.Enabled = part_of_connection;
                }
                else
                    ConnectorContextMenuTerminator.Enabled = false;
            }
            catch
            {
                // A failure while reading the selection disables the terminator submenu.
                // Visibility and S0 keep whatever state was already set.
                ConnectorContextMenuTerminator.Enabled = false;
            }
        }
        #endregion ContextMenus
    }
}
