/*
 * Computes where a component's notification label goes, reads slot, motor and cylinder ranges from
 * the component's parameters, and walks and transforms group hierarchies. GetNotificationPoint
 * turns the component and its unfixed connectors into DomainTools records and asks the shared
 * engine idp for signal usages. It then converts the chosen usage's alignment flags into a point
 * and text alignment, and uses GetProposedNotification when anything fails. The slot, motor and
 * cylinder readers share one pattern: labelN entries paired with real parameters xN1 and xN2,
 * ordered so that left does not exceed right. Group helpers recurse upward through GroupParent or
 * downward through group_members, and MoveObject places a component and its members using a
 * parent's original and current transforms.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Runtime.Caching;
using System.Linq;
using DomainTools = TelriBex.LabelPositionRules;

namespace GalriVia
{
    public partial class FTComponent : FTObject, IEnumerable
    {
        /// <summary>
        /// If attrib_text's real extent overlaps rect, moves the proposed point (x, y) just past
        /// that extent and clears ok so the caller can tell a collision happened. With no overlap,
        /// nothing changes and ok keeps its value. On each axis a positive direction places the
        /// coordinate at the far edge plus the offset, a negative one at the near edge plus the
        /// offset, and zero leaves that axis alone. For example, extent X=10, Width=20, x_dir=1 and
        /// x_offset=2 give x=32.
        /// </summary>
        private static void SetPosition(double x_offset, double y_offset, int x_dir, int y_dir, ref double x, ref double y, ref bool ok, RectangleD rect, FTComponent attrib_text)
        {
            RectangleD extent = attrib_text.GraphProps.GetRealExtent();
            if (extent.IntersectsWith(rect))
            {
                if (x_dir > 0)
                {
                    x = extent.X + extent.Width + x_offset;
                }
                else if (x_dir < 0)
                {
                    x = extent.X + x_offset;
                }
                if (y_dir > 0)
                {
                    y = extent.Y + extent.Height + y_offset;
                }
                else if (y_dir < 0)
                {
                    y = extent.Y + y_offset;
                }
                ok = false;
            }
        }

        /// <summary>
        /// Returns the absolute point for this component's notification text and sets both
        /// alignments through the out parameters. notification_pin_name is changed only when the
        /// chosen usage carries a name. The method uses GetProposedNotification, with both
        /// alignments left at Center, after any exception, when the engine returns no usage, or
        /// when the chosen usage has a NaN coordinate.
        /// </summary>
        public PointD GetNotificationPoint(FTKB kb, FTConnector con, out FTComponent.ComponentGraphics.TextAlignHor h_align, out FTComponent.ComponentGraphics.TextAlignVer v_align, ref string notification_pin_name, bool consider_exceptions, double scale)
        {
            FTComponent comp = this;
            // Both alignments start at Center so they hold a value on every return path, including
            // the fallback.
            h_align = FTComponent.ComponentGraphics.TextAlignHor.Center;
            v_align = FTComponent.ComponentGraphics.TextAlignVer.Center;
            DomainTools.FTComponent dt_comp;
            List<DomainTools.FTConnector> connectors;
            DomainTools.FTConnector connector;
            DomainTools.FTSignalUsage[] signals;
            DomainTools.FTSignalUsage signal;
            double pos_x, pos_y, old_rotation;

            try
            {
                // idp is built on first use under idLock. The shared stream is rewound before
                // construction so the engine reads it from the start, and rewound again afterwards
                // so the next reader also starts at position 0.
                lock (idLock)
                {
                    // Both rewinds are skipped when the shared stream is null, and idp is then
                    // constructed with null.
                    if (SharedResources._f3428_ != null)
                        SharedResources._f3428_.Position = 0;
                    if (idp == null)
                    {
                        idp = new DomainTools(SharedResources._f3428_);
                    }
                    if (SharedResources._f3428_ != null)
                        SharedResources._f3428_.Position = 0;
                }
                dt_comp = new DomainTools.FTComponent();
                // The component is domain E only when _f34d7_ exists, is active and uses the
                // Electric designating system; every other case, including a null _f34d7_, maps to
                // P.
                dt_comp.domain = comp._f34d7_ != null && comp._f34d7_.is_active && comp._f34d7_.designating_system == FTComponent.DesignatingSystem.Electric ? DomainTools.FTDomain.E : DomainTools.FTDomain.P;
                dt_comp.width = comp.GraphProps.extent.Width;
                dt_comp.height = comp.GraphProps.extent.Height;
                dt_comp.ID = comp.ID;
                dt_comp.symbolName = comp.DKI.sym_name;
                // A trailing "_N" is stripped from the symbol name sent to the engine, so
                // "Valve_N" is looked up as "Valve". The same suffix is checked again after the
                // engine call to override the default placement.
                if (dt_comp.symbolName != null && dt_comp.symbolName.EndsWith("_N"))
                    dt_comp.symbolName = comp.DKI.sym_name.Substring(0, dt_comp.symbolName.Length - 2);

                // Connector records are built only when a specific connector is requested. With
                // con null, dt_comp.connectors is not assigned here and no connector can be
                // matched later.
                if (con != null)
                {
                    connectors = new List<DomainTools.FTConnector>();
                    // Connectors are gathered from every layer in layer order, and each layer's
                    // reference offset is applied to its own connectors.
                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in GraphProps.Layers)
                    {
                        if (layer.Connectors != null)
                        {
                            foreach (FTConnector fcon in layer.Connectors)
                            {
                                // Connectors with a fixed scale are left out of the list sent to
                                // the engine, so they can never be chosen as the matching usage
                                // below.
                                if (fcon.fixed_scale == null || !fcon.fixed_scale.is_fixed)
                                {
                                    connector = new DomainTools.FTConnector();
                                    connector.ID = fcon.ID;
                                    // ElectricLabel and PropElectricLabel both map to Z. Any
                                    // symbol type not listed falls to P, which selects the first
                                    // layer-name table below.
                                    if (fcon.domain == FTObject.SymbolType.Electric)
                                    {
                                        connector.domain = DomainTools.FTDomain.E;
                                    }
                                    else if (fcon.domain == FTObject.SymbolType.ElectricLabel)
                                    {
                                        connector.domain = DomainTools.FTDomain.Z;
                                    }
                                    else if (fcon.domain == FTObject.SymbolType.PropElectricLabel)
                                    {
                                        connector.domain = DomainTools.FTDomain.Z;
                                    }
                                    else if (fcon.domain == FTObject.SymbolType.Hydraulic)
                                    {
                                        connector.domain = DomainTools.FTDomain.H;
                                    }
                                    else
                                    {
                                        connector.domain = DomainTools.FTDomain.P;
                                    }
                                    // Positions are moved into the engine's frame by adding half
                                    // the component's size and the layer's reference offset. For a
                                    // 40 by 20 component, a connector at (-20, 0) on a layer with
                                    // reference (5, 0) becomes (5, 10).
                                    connector.x = (fcon.GraphProps.position.X + dt_comp.width / 2) + layer.reference_x;
                                    connector.y = (fcon.GraphProps.position.Y + dt_comp.height / 2) + layer.reference_y;
                                    // A non-empty proper_name always wins. Only unnamed P and H
                                    // connectors get a MoGateMapping from their layer name,
                                    // compared after ToUpper so case is ignored. Unnamed E or Z
                                    // connectors, and layers not listed, get no mapping.
                                    if (!string.IsNullOrEmpty(fcon.proper_name))
                                    {
                                        connector.MoGateMapping = fcon.proper_name;
                                    }
                                    else if (connector.domain == DomainTools.FTDomain.P)
                                    {
                                        // In the P table, left and right variants of one layer
                                        // family share a value; for example, APNEUL and APNEUEML
                                        // both give PL.
                                        if (layer.name.ToUpper() == "EXTSUPL")
                                        {
                                            connector.MoGateMapping = "SEL";
                                        }
                                        else if (layer.name.ToUpper() == "EXTSUPR")
                                        {
                                            connector.MoGateMapping = "SER";
                                        }
                                        else if (layer.name.ToUpper() == "APNEUL")
                                        {
                                            connector.MoGateMapping = "PL";
                                        }
                                        else if (layer.name.ToUpper() == "APNEUR")
                                        {
                                            connector.MoGateMapping = "PR";
                                        }
                                        else if (layer.name.ToUpper() == "APNEUEML")
                                        {
                                            connector.MoGateMapping = "PL";
                                        }
                                        else if (layer.name.ToUpper() == "APNEUEMR")
                                        {
                                            connector.MoGateMapping = "PR";
                                        }
                                        else if (layer.name.ToUpper() == "PLAIREXL")
                                        {
                                            connector.MoGateMapping = "PLE";
                                        }
                                        else if (layer.name.ToUpper() == "PLAIREXR")
                                        {
                                            connector.MoGateMapping = "PRE";
                                        }
                                    }
                                    else if (connector.domain == DomainTools.FTDomain.H)
                                    {
                                        // The H table repeats the EXTSUPL and EXTSUPR entries with
                                        // the same values as P and adds its own left and right
                                        // layers.
                                        if (layer.name.ToUpper() == "EXTSUPL")
                                        {
                                            connector.MoGateMapping = "SEL";
                                        }
                                        else if (layer.name.ToUpper() == "EXTSUPR")
                                        {
                                            connector.MoGateMapping = "SER";
                                        }
                                        else if (layer.name.ToUpper() == "AHYDL")
                                        {
                                            connector.MoGateMapping = "HL";
                                        }
                                        else if (layer.name.ToUpper() == "AHYDR")
                                        {
                                            connector.MoGateMapping = "HR";
                                        }
                                        else if (layer.name.ToUpper() == "AHYDEML")
                                        {
                                            connector.MoGateMapping = "HL";
                                        }
                                        else if (layer.name.ToUpper() == "AHYDEMR")
                                        {
                                            connector.MoGateMapping = "HR";
                                        }
                                    }

                                    // Every unfixed connector is added whether or not it received
                                    // a mapping.
                                    connectors.Add(connector);
                                }
                            }
                        }
                    }
                    // The list becomes an array even when empty, so whenever con is set the engine
                    // receives a connectors array.
                    dt_comp.connectors = connectors.ToArray();
                }
                // A null or empty result sends control to the fallback at the end of the method.
                signals = idp.GetSignalUsage(dt_comp, scale, consider_exceptions);
                if (signals != null && signals.Length > 0)
                {

                    // The first usage is the default. For an "_N" symbol, its placement is
                    // overridden to bottom-centred at x = width/2 - 4 and y = -4, so a width of 40
                    // gives (16, -4).
                    signal = signals[0];
                    if (comp.DKI.sym_name != null && comp.DKI.sym_name.EndsWith("_N"))
                    {
                        signal.alignment = DomainTools.Alignment.CenterH | DomainTools.Alignment.Bottom;
                        signal.x = dt_comp.width / 2 - 4;
                        signal.y = -4;
                    }
                    // When a connector was given and several usages exist, the usage whose ID
                    // equals the connector's ID replaces the default. If none matches, the first
                    // usage is kept, including any "_N" override. A single usage is used as it is,
                    // even if its ID differs.
                    if (con != null && signals.Length > 1)
                    {
                        foreach (DomainTools.FTSignalUsage sig in signals)
                        {
                            if (sig.ID == con.ID)
                            {
                                signal = sig;
                                break;
                            }
                        }
                    }
                    // NaN in either coordinate means the engine gave no placement, and the method
                    // falls through to the fallback.
                    if (!double.IsNaN(signal.x) && !double.IsNaN(signal.y))
                    {
                        // pos_x and pos_y start at the component origin, are adjusted by the
                        // alignment rules below, and finally have the usage coordinates added.
                        pos_x = comp.GraphProps.origin.X;
                        pos_y = comp.GraphProps.origin.Y;
                        try
                        {
                            // For an oriented connector, the engine's placement is replaced by the
                            // connector's centre plus its Offset, taken relative to the component
                            // origin. The component's rotation is set to 0 while Center and Offset
                            // are read and is then restored.
                            if (con != null && con.Orientation > 0) // connector has orientation
                            {
                                old_rotation = comp.GraphProps.rotation;
                                comp.GraphProps.rotation = 0;
                                signal.x = con.Center.X + con.Offset.X - pos_x;
                                signal.y = con.Center.Y + con.Offset.Y - pos_y;
                                comp.GraphProps.rotation = old_rotation;

                                // As the case comments show, orientations 1 to 9 run across a 3 by
                                // 3 grid. This switch chooses Left, Right or CenterH from the
                                // column, and the next switch adds Bottom, Top or CenterV from the
                                // row.
                                switch (con.Orientation)
                                {
                                    case 1:         // Top left
                                    case 4:         // middle left
                                    case 7:         // bottom left
                                        signal.alignment = DomainTools.Alignment.Left;
                                        break;
                                    case 3:         // Top right
                                    case 6:         // middle right
                                    case 9:         // bottom right
                                        signal.alignment = DomainTools.Alignment.Right;
                                        break;
                                    default:
                                        signal.alignment = DomainTools.Alignment.CenterH;
                                        break;
                                }

                                // Top-row orientations anchor the text's bottom and add 8 to
                                // pos_y, middle-row ones add 3, and bottom-row ones leave y alone.
                                // These shifts add to the ones applied by the alignment tests
                                // below.
                                switch (con.Orientation)
                                {
                                    case 1:
                                    case 2:
                                    case 3:
                                        signal.alignment |= DomainTools.Alignment.Bottom;
                                        pos_y += 8;
                                        break;
                                    case 7:
                                    case 8:
                                    case 9:
                                        signal.alignment |= DomainTools.Alignment.Top;
                                        // no change in y location
                                        break;
                                    default:
                                        signal.alignment |= DomainTools.Alignment.CenterV;
                                        pos_y += 3;
                                        break;
                                }

                            }
                        }
                        catch { }
                        // Flags are tested in the order Left, Right, then centre, so a usage
                        // carrying both Left and Right is treated as Left. Right moves pos_x by
                        // -12, centre moves it by -6, and Left adds nothing.
                        if ((signal.alignment & DomainTools.Alignment.Left) == DomainTools.Alignment.Left)
                        {
                            h_align = FTComponent.ComponentGraphics.TextAlignHor.Left;
                        }
                        else if ((signal.alignment & DomainTools.Alignment.Right) == DomainTools.Alignment.Right)
                        {
                            pos_x = pos_x - 12;
                            h_align = FTComponent.ComponentGraphics.TextAlignHor.Right;
                        }
                        else
                        {
                            pos_x = pos_x - 6;
                            h_align = FTComponent.ComponentGraphics.TextAlignHor.Center;
                        }
                        // Vertical flags follow the same pattern: Top adds nothing, Bottom
                        // subtracts 10 and centre subtracts 5. For example, orientation 2 gives
                        // CenterH|Bottom, so pos_x moves by -6 and pos_y gets +8 then -10, a net
                        // change of -2.
                        if ((signal.alignment & DomainTools.Alignment.Top) == DomainTools.Alignment.Top)
                        {
                            v_align = FTComponent.ComponentGraphics.TextAlignVer.Top;
                        }
                        else if ((signal.alignment & DomainTools.Alignment.Bottom) == DomainTools.Alignment.Bottom)
                        {
                            pos_y = pos_y - 10;
                            v_align = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                        }
                        else
                        {
                            pos_y = pos_y - 5;
                            v_align = FTComponent.ComponentGraphics.TextAlignVer.Center;
                        }

                        // When the usage names no pin, the caller's notification_pin_name is
                        // returned unchanged.
                        if (!string.IsNullOrEmpty(signal.usedName))
                        {
                            notification_pin_name = signal.usedName;
                            try
                            {
                                // With symbol specifications enabled, the engine's name is
                                // translated through the connector_mapping of the entry keyed by
                                // _f3a49_. A name absent from the mapping, a missing entry, or an
                                // exception during the lookup leaves the engine's name in place.
                                if (SharedResources.UseSymbolSpecification && !string.IsNullOrEmpty(notification_pin_name) && _f3a49_ != null)
                                {
                                    SymbolSpec symbol_info;
                                    if (SharedResources.SymbolSpecification.TryGetValue(_f3a49_, out symbol_info) && symbol_info.connector_mapping != null)
                                    {
                                        string new_name;

                                        if (symbol_info.connector_mapping.TryGetValue(notification_pin_name, out new_name))
                                        {
                                            notification_pin_name = new_name;
                                        }
                                    }

                                }
                            }
                            catch
                            {
                            }

                        }
                        // The result is the adjusted origin plus the usage offset, in the same
                        // coordinates as GraphProps.origin.
                        return new PointD(pos_x + signal.x, pos_y + signal.y);
                    }
                }
            }
            catch
            {
            }
            // This line is reached after an exception, an empty usage list or a NaN placement.
            return this.GetProposedNotification();
        }

        /// <summary>
        /// Searches this component first, then its members depth-first, for a cross-reference text
        /// box whose first line marks the wanted end. With get_target true, that line must be
        /// "Target" or end with FTConst.PotentialTarget or DotPotentialTarget; otherwise it must be
        /// exactly "Reference". The first match in member order wins. If no subtree matches, a
        /// cross-reference object with exactly three members falls back to position: member 1 is
        /// the element and member 2 the target, provided both have text boxes. Returns null when
        /// nothing qualifies.
        /// </summary>
        private FTComponent GetComponentHavingElement(bool get_target)
        {
            if (GraphProps.text_box != null && GraphProps.text_box.is_cross_ref_target && GraphProps.text_box.lines != null && GraphProps.text_box.lines.Length > 0)
            {
                if (get_target)
                {
                    if (GraphProps.text_box.lines[0] == "Target" || GraphProps.text_box.lines[0].EndsWith(FTConst.PotentialTarget) || GraphProps.text_box.lines[0].EndsWith(FTConst.DotPotentialTarget))
                    {
                        return this;
                    }
                }
                else
                {
                    if (GraphProps.text_box.lines[0] == "Reference")
                    {
                        return this;
                    }
                }
            }
            // Members are searched before this component's own positional fallback is tried.
            if (group_members != null && group_members.Count > 0)
            {
                foreach (FTComponent comp in group_members)
                {
                    FTComponent result = comp.GetComponentHavingElement(get_target);
                    if (result != null)
                    {
                        return result;
                    }
                }
                // The fallback runs at every level of the recursion, so a nested three-member
                // cross-reference object can return its member before later siblings at the outer
                // level are searched.
                if (is_cross_reference_object && group_members.Count == 3)
                {
                    FTComponent comp1 = group_members[1];
                    FTComponent comp2 = group_members[2];
                    if (comp1.GraphProps.text_box != null && comp2.GraphProps.text_box != null)
                    {
                        return get_target ? comp2 : comp1; // First component Element, second is Target
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the "Reference" end, or member 1 of a three-member cross-reference object, or
        /// null.
        /// </summary>
        public FTComponent GetFirstComponentHavingElement()
        {
            return GetComponentHavingElement(false);
        }

        /// <summary>
        /// Returns the "Target" or potential-target end, or member 2 of a three-member
        /// cross-reference object, or null.
        /// </summary>
        public FTComponent GetComponentHavingTarget()
        {
            return GetComponentHavingElement(true);
        }

        /// <summary>
        /// Builds slot ranges for a position sensor from two sources and returns them sorted by
        /// SlotInfoComparer; any other component gets an empty array. The first source pairs
        /// attributes label1 to label6 on _f34d1_ with real parameters xN1 and xN2. The second
        /// reads numbered keys from the Slots dictionary. A slot from the first source is added
        /// only when both parameters are reals.
        /// </summary>
        public FTComponent.SlotInfo[] GetSlotInfos(bool use_mo_unit)
        {
            List<FTComponent.SlotInfo> temp_slots = new List<SlotInfo>();
            if (!this.is_position_sensor)
            {
                return temp_slots.ToArray();
            }
            if (_f34d1_ != null && _f34d1_.MoName != null)
            {
                // Slot numbers 1 to 6 are probed whatever GetNumberOfSlots would report. A slot
                // with an empty label, or whose xN1 is not a real, is skipped.
                for (int i = 1; i <= 6; i++)
                {
                    string label_id = "label" + i;
                    string label_str = _f34d1_.GetAttributeValue(label_id);
                    if (!string.IsNullOrEmpty(label_str))
                    {
                        string x1 = "x" + i + "1";
                        string x2 = "x" + i + "2";
                        double left = 0, right = 0;
                        FTUnitLength unit = FTUnitLength.Unit_mm;
                        FTKB.KBClass.FTParameter p1 = _f34d1_.GetParameterByName(x1);
                        if (p1 != null && p1 is FTKB.KBClass.FTParameterReal)
                        {
                            // With use_mo_unit, the left value and the unit come from the
                            // parameter's mo_unit, otherwise from its own unit. The unit then
                            // defaults to millimetres only if neither branch runs.
                            if (use_mo_unit)
                            {
                                left = ((FTKB.KBClass.FTParameterReal)p1).GetMoUnitValue();
                                unit = FTConvert.GetFTUnitLength(p1.mo_unit.GetUnitString());
                            }
                            else
                            {
                                left = ((FTKB.KBClass.FTParameterReal)p1).GetValue(p1.unit.GetUnitString());
                                unit = FTConvert.GetFTUnitLength(p1.unit.GetUnitString());
                            }
                            FTKB.KBClass.FTParameter p2 = _f34d1_.GetParameterByName(x2);
                            if (p2 != null && p2 is FTKB.KBClass.FTParameterReal)
                            {
                                // The right end is requested in the unit chosen for the left end,
                                // so both ends of a slot are reported in one unit.
                                right = ((FTKB.KBClass.FTParameterReal)p2).GetValue(FTConvert.GetUnitLengthStr(unit));

                                // Ends are swapped only when both are non-negative and reversed;
                                // for example, left 50 and right 20 become 20 to 50. A negative
                                // end leaves the order as read.
                                if (left >= 0 && right >= 0 && right < left)
                                {
                                    double temp = right;
                                    right = left;
                                    left = temp;
                                }

                                SlotInfo info = new SlotInfo()
                                 {
                                     number = i,
                                     label = label_str,
                                     left = left,
                                     right = right,
                                     unit = unit
                                 };

                                temp_slots.Add(info);


                            }
                        }
                    }

                }
            }


            // Slots keys are numbered from 0. pos{n} and label{n} must both exist, while pos_l_{n}
            // and pos_r_{n} are optional. count is incremented before use, so the entry read from
            // the keys ending in 0 gets number 1.
            int count = 0;
            if (Slots != null)
            {
                try
                {
                    // The loop has no fixed bound. Keys 0 to 6 are always probed, and the scan
                    // stops at the first missing pos/label pair after that, so it continues past 6
                    // as long as entries keep being found.
                    while (true)
                    {
                        string label_id = "label" + count;
                        string position_l_id = "pos_l_" + count;
                        string position_r_id = "pos_r_" + count;
                        string row_id = "pos" + count;
                        count++;
                        if (Slots.ContainsKey(row_id) && Slots.ContainsKey(label_id))
                        {
                            string u_name = Slots[label_id];
                            // An entry with an empty or null label is skipped but does not end the
                            // scan.
                            if (u_name != null && u_name != "")
                            {
                                double row = -1;
                                double pl = -1;
                                double pr = -1;
                                if (Slots.ContainsKey(row_id))
                                {
                                    // Double.Parse uses the current culture. A value that fails to
                                    // parse throws, and the catch below ends the scan while
                                    // keeping the slots already collected.
                                    row = Double.Parse(Slots[row_id]);
                                }
                                if (Slots.ContainsKey(position_l_id))
                                {
                                    pl = Double.Parse(Slots[position_l_id]);
                                }
                                if (Slots.ContainsKey(position_r_id))
                                {
                                    pr = Double.Parse(Slots[position_r_id]);
                                }
                                // Missing or negative side positions fall back to the row value.
                                // For example, pos0="12", pos_l_0="30" and pos_r_0="10" give pl 30
                                // and pr 10, which the swap below turns into 10 to 30.
                                if (pl < 0) pl = row;
                                if (pr < 0) pr = row;
                                // When both sides end up equal and the row is valid, they are
                                // reset to the row.
                                if (FTCompare.IsEqual(pl, pr) && row >= 0)
                                {
                                    pl = pr = row;
                                }
                                if (pl >= 0 && pr >= 0 && pr < pl)
                                {
                                    double temp = pr;
                                    pr = pl;
                                    pl = temp;
                                }
                                // Slots from this source have no unit assigned here, so
                                // SlotInfo.unit keeps whatever default the type gives.
                                SlotInfo new_info = new SlotInfo()
                                 {
                                     number = count,
                                     label = u_name,
                                     left = pl,
                                     right = pr
                                 };

                                temp_slots.Add(new_info);

                            }
                        }
                        else
                        {
                            if (count > 6)
                                break;          // Starts at 0
                        }
                    }
                }
                catch { }
            }
            // Entries from both sources are sorted together, so the result follows
            // SlotInfoComparer's order rather than the order of reading.
            var sorted = temp_slots.ToArray();
            Array.Sort(sorted, new FTComponent.SlotInfoComparer());
            return sorted;
        }

        /// <summary>
        /// Counts consecutive labelN parameters on _f34d1_, starting at label1 and stopping at the
        /// first gap, so label1, label2 and label4 give 2. Returns 0 when label1 is missing or when
        /// the lookup throws, which includes a null _f34d1_.
        /// </summary>
        public int GetNumberOfSlots()
        {
            int slot_count = 0;
            try
            {
                int index = 1;
                while (true)
                {
                    string label_id = "label" + index.ToString();
                    if (_f34d1_.GetParameterByName(label_id) != null)
                    {
                        slot_count = index;
                    }
                    else
                    {
                        break;
                    }
                    index++;
                }
            }
            catch { }
            return slot_count;
        }

        /// <summary>
        /// Returns angle ranges for a semi-rotary motor, one per usable slot, in slot order;
        /// components without a motor get an empty array. Each entry needs a non-empty labelN
        /// attribute and real xN1 and xN2 parameters. The unit defaults to degrees but is replaced
        /// by the parameter's unit, or by its mo_unit when use_mo_unit is set.
        /// </summary>
        public MotorInfo[] GetMotorInfo(bool use_mo_unit)
        {
            List<MotorInfo> infos = new List<MotorInfo>();
            if (!this.has_motor)
            {
                return infos.ToArray();
            }
            if (_f34d1_ != null)
            {
                // The loop bound calls GetNumberOfSlots on every test, so the count of labelN
                // parameters limits which attributes are read.
                for (int index = 1; index <= GetNumberOfSlots(); index++)
                {
                    string label_id = "label" + index.ToString();
                    string u_name = _f34d1_.GetAttributeValue(label_id);
                    if (!string.IsNullOrEmpty(u_name))
                    {
                        string x1 = "x" + index + "1";
                        string x2 = "x" + index + "2";
                        double left = 0, right = 0;
                        FTUnitAngle unit = FTUnitAngle.Unit_deg;
                        FTKB.KBClass.FTParameter p1 = _f34d1_.GetParameterByName(x1);
                        if (p1 != null && p1 is FTKB.KBClass.FTParameterReal)
                        {
                            if (use_mo_unit)
                            {
                                left = ((FTKB.KBClass.FTParameterReal)p1).GetMoUnitValue();
                                unit = FTConvert.GetFTUnitAngle(p1.mo_unit.GetUnitString());
                            }
                            else
                            {
                                left = ((FTKB.KBClass.FTParameterReal)p1).GetValue(p1.unit.GetUnitString());
                                unit = FTConvert.GetFTUnitAngle(p1.unit.GetUnitString());
                            }
                            FTKB.KBClass.FTParameter p2 = _f34d1_.GetParameterByName(x2);
                            if (p2 != null && p2 is FTKB.KBClass.FTParameterReal)
                            {
                                // The right end is read in the left end's angle unit, and a
                                // reversed non-negative pair such as 90 and 30 is stored as 30 to
                                // 90.
                                right = ((FTKB.KBClass.FTParameterReal)p2).GetValue(FTConvert.GetUnitAngleStr(unit));
                                if (left >= 0 && right >= 0 && right < left)
                                {
                                    double temp = right;
                                    right = left;
                                    left = temp;
                                }
                                // MotorInfo is filled field by field without new, which C# allows
                                // for a struct only once every field is assigned before use; all
                                // five are set before Add.
                                FTComponent.MotorInfo info;
                                info.number = index;
                                info.label = u_name;
                                info.left = left;
                                info.right = right;
                                info.unit = unit;
                                infos.Add(info);
                            }
                        }
                    }
                }
                return infos.ToArray();
            }
            return infos.ToArray();
        }

        /// <summary>
        /// Uses the same slot walk as GetMotorInfo, but runs only for fluidic muscles and reads
        /// lengths that default to millimetres instead of angles.
        /// </summary>
        public CylinderInfo[] GetCylinderInfo(bool use_mo_unit)
        {
            List<CylinderInfo> infos = new List<CylinderInfo>();
            if (!this.is_fluidic_muscle)
            {
                return infos.ToArray();
            }
            if (_f34d1_ != null)
            {
                for (int index = 1; index <= GetNumberOfSlots(); index++)
                {
                    string label_id = "label" + index.ToString();
                    string u_name = _f34d1_.GetAttributeValue(label_id);
                    if (!string.IsNullOrEmpty(u_name))
                    {
                        string x1 = "x" + index + "1";
                        string x2 = "x" + index + "2";
                        double left = 0, right = 0;
                        FTUnitLength unit = FTUnitLength.Unit_mm;
                        FTKB.KBClass.FTParameter p1 = _f34d1_.GetParameterByName(x1);
                        if (p1 != null && p1 is FTKB.KBClass.FTParameterReal)
                        {
                            if (use_mo_unit)
                            {
                                left = ((FTKB.KBClass.FTParameterReal)p1).GetMoUnitValue();
                                unit = FTConvert.GetFTUnitLength(p1.mo_unit.GetUnitString());
                            }
                            else
                            {
                                left = ((FTKB.KBClass.FTParameterReal)p1).GetValue(p1.unit.GetUnitString());
                                unit = FTConvert.GetFTUnitLength(p1.unit.GetUnitString());
                            }
                            FTKB.KBClass.FTParameter p2 = _f34d1_.GetParameterByName(x2);
                            if (p2 != null && p2 is FTKB.KBClass.FTParameterReal)
                            {
                                // As with motors, both ends share the unit chosen for the left
                                // end, and reversed non-negative ends are swapped.
                                right = ((FTKB.KBClass.FTParameterReal)p2).GetValue(FTConvert.GetUnitLengthStr(unit));
                                if (left >= 0 && right >= 0 && right < left)
                                {
                                    double temp = right;
                                    right = left;
                                    left = temp;
                                }
                                // Like MotorInfo, CylinderInfo is assigned field by field, so
                                // every field is set before the value is added.
                                FTComponent.CylinderInfo info;
                                info.number = index;
                                info.label = u_name;
                                info.left = left;
                                info.right = right;
                                info.unit = unit;
                                infos.Add(info);
                            }
                        }
                    }
                }
                return infos.ToArray();
            }
            return infos.ToArray();
        }

        /// <summary>
        /// Computes a rectangle from the origins of every connector returned by GetAllConnectors.
        /// The corner is shifted by 5 while the size is the raw span; for example, connectors at
        /// (0, 0) and (20, 10) give X 5, Y 5, width 20 and height 10. With no connectors, the
        /// sentinels remain and the result is at (1005, 1005) with width and height -2000.
        /// </summary>
        public RectangleD GetBoundingBox()
        {
            double x1 = 1000;
            double y1 = 1000;
            double x2 = -1000;
            double y2 = -1000;

            foreach (FTConnector con in GetAllConnectors())
            {
                if (con.Origin.X < x1) x1 = con.Origin.X;
                if (con.Origin.X > x2) x2 = con.Origin.X;
                if (con.Origin.Y < y1) y1 = con.Origin.Y;
                if (con.Origin.Y > y2) y2 = con.Origin.Y;
            }
            return new RectangleD(x1 + 5, y1 + 5, x2 - x1, y2 - y1);
        }

        #region Groups

        /// <summary>
        /// Is this component a member of the given group? Either directly, or through one or more group nestings.
        /// </summary>
        /// <param name="group">Group component</param>
        /// <returns>True if a member</returns>
        public bool IsMemberOfLabelGroup(FTComponent group)
        {
            try
            {
                if (this.GroupParent == null) // If the parent is null, the child must also be null
                    return group == null;
                // Casting to object forces a reference comparison, so no == operator defined on
                // FTComponent or its base can affect the match.
                if ((object)this.GroupParent == (object)group) // If the child is found in the group then they match
                    return true;
                // With group null, the walk keeps climbing until it reaches a component without a
                // parent, so null returns true for every component unless an exception occurs.
                return this.GroupParent.IsMemberOfLabelGroup(group); // Recursive call to the parent of the child
            }
            catch
            {
                // An exception anywhere in the walk gives false.
                return false;
            }
        }

        /// <summary>
        /// Setting the property stores the reference first. For model names containing
        /// Digital.Logo.Switch or Digital.Logo.OutputQ, it then mirrors whether a parent is set
        /// into the location attribute: 1 with a parent, 0 when cleared. A failing attribute write
        /// is ignored, and the stored value remains set.
        /// </summary>
        public FTComponent invisible_group_parent
        {
            get { return _f397c_; }
            set
            {
                _f397c_ = value;
                try
                {
                    if (_f34d1_ != null && _f34d1_.MoName != null)
                    {
                        if (_f34d1_.MoName.Contains("Digital.Logo.Switch") ||
                        _f34d1_.MoName.Contains("Digital.Logo.OutputQ"))
                        {
                            _f34d1_.SetAttributeValue("location", value == null ? 0 : 1);
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Also returns false when _f34d1_ is null.
        /// </summary>
        public bool is_multi_pin
        {
            get { return _f34d1_ != null && _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("ET.IO.MultiPin"); }
        }

        public bool is_pneumatic_or_hydraulic_or_electric
        {
            get { return _f34d1_.MoName != null && (_f34d1_.MoName.StartsWith("Pneu") || _f34d1_.MoName.StartsWith("Hyd") || _f34d1_.MoName.StartsWith("ET") || _f34d1_.MoName.StartsWith("Digital")); }
        }

        /// <summary>
        /// Contains is used rather than StartsWith, so "FluidicMuscle" may appear anywhere in the
        /// model name.
        /// </summary>
        public bool is_fluidic_muscle
        {
            get { return _f34d1_.MoName != null && _f34d1_.MoName.Contains("FluidicMuscle"); }
        }

        public bool has_motor
        {
            get { return _f34d1_.MoName!=null && _f34d1_.MoName.Contains("SemiRotaryMotor"); }
        }

        public bool has_semi_rotary_motor_fluidic_muscle
        {
            get { return has_motor || is_fluidic_muscle;}
        }

        public bool is_pneumatic_cylinder
        {
            get { return _f34d1_.MoName != null && (_f34d1_.MoName.StartsWith("Pneu.Actuator.CYL_CONF") || _f34d1_.MoName.StartsWith("Pneu.Actuator.Cylinder")); }
        }
        /// <summary>
        /// Operator precedence makes this is_pneumatic_cylinder OR (a non-null name AND the
        /// MultiPositionCylinder prefix).
        /// </summary>
        public bool is_pneumatic_cylinder_or_3_4_position_cylinder
        {
            get { return is_pneumatic_cylinder || _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("Pneu.Actuator.MultiPositionCylinder"); }
        }
        public bool is_3_4_position_cylinder
        {
            get { return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("Pneu.Actuator.MultiPositionCylinder"); }
        }
        public bool is_hydraulic_cylinder
        {
            get { return _f34d1_.MoName != null && (_f34d1_.MoName.StartsWith("Hyd.Actuator.CYL_CONF") || _f34d1_.MoName.StartsWith("Hyd.Actuator.Cylinder")); }
        }
        public bool is_hydraulic_dual_function_cylinder
        {
            get { return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("Hyd.Actuator.DualFunctionCylinder"); }
        }
        public bool is_hydraulic_cylinder_or_loading_unit
        {
            get { 
                // Loading units are matched by exact name, and only the _1 and _2 variants count.
                return is_hydraulic_cylinder || _f34d1_.MoName != null && (_f34d1_.MoName == "Hyd.Actuator.LoadingUnit_1" || _f34d1_.MoName == "Hyd.Actuator.LoadingUnit_2");
            }
        }

        public bool is_directional_valve_pneu
        {
            get { return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("Pneu.DirectionalValve"); }
        }

        public bool is_directional_valve_hyd
        {
            get { return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("Hyd.DirectionalValve"); }
        }

        public bool is_position_sensor
        {
            get
            {
                return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("Mech.FS3.DistanceRule");
            }
        }

        public bool is_position_sensor_target
        {
            get
            {
                // This check depends on the symbol type of _f3a3c_; the model name only has to be
                // non-null.
                return _f34d1_.MoName != null && _f3a3c_ != null && _f3a3c_.sym_type == "position-sensor-target";
            }
        }

        public bool is_waveform_generator
        {
            get { return _f34d1_.MoName != null && _f34d1_.MoName.StartsWith("ET.Source.WaveformGenerator"); }
        }

        public bool is_pressure_sensor
        {
            get 
            {
                try
                {
                    // Requires _f3965_ to be true, a non-cross-reference symbol whose type
                    // contains "pressure", and a non-null result from
                    // GetALIsPressureSensorEquipmentInfo. The && order means the equipment lookup
                    // runs only after the other tests pass. Any exception, such as from a null
                    // sym_type, gives false.
                    return _f3965_ && _f3a3c_ != null && !_f3a3c_.is_cross_reference
                        && _f3a3c_.sym_type.Contains("pressure") && GetALIsPressureSensorEquipmentInfo() != null;
                }
                catch
                {
                }
                return false;
            }
        }

        public bool is_manual_switch
        {
            get { return _f34d1_.MoName != null && _f34d1_.MoName.Contains("ET.Switch.") && _f34d1_.MoName.Contains("SwitchManual"); }
        }

        public bool is_prox_switch
        {
            get { return _f34d1_.MoName != null && _f34d1_.MoName.Contains("ET.Switch.") && _f34d1_.MoName.Contains("ProximitySwitch"); }
        }

        public bool is_no_detent_switch
        {
            // Adds one substring test to those of is_manual_switch, so every no-detent switch is
            // also a manual switch.
            get { return _f34d1_.MoName != null && _f34d1_.MoName.Contains("ET.Switch.") && _f34d1_.MoName.Contains("SwitchManual") && _f34d1_.MoName.Contains("NoDetent"); }
        }

        public bool is_switch_configurable
        {
            get { return _f34d1_.MoName != null && _f34d1_.MoName.Contains("Automotive.Switch.SwitchConfigurable"); }
        }

        public bool is_named_root_obj
        {
            get
            {
                // A component with a member list, even an empty one, counts unless _f3993_ is set.
                // The same flag marks packed parents in is_move_packed,
                // GetParentMostComponentSpecial and HasEditableLayer.
                return group_members != null && !_f3993_;
            }
        }

        public bool is_cross_page_ref
        {
            get
            {
                // Cross-page references are text boxes of type Normal; is_cross_ref_target_or_link
                // accepts this type and CrossReferenceTarget.
                return GraphProps.text_box != null && GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.Normal;
            }
        }

        public bool has_element
        {
            get
            {
                return GraphProps.text_box != null && GraphProps.text_box.element != null;
            }
        }

        public bool is_cross_ref_target
        {
            get
            {
                return GraphProps.text_box != null && GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.CrossReferenceTarget;
            }
        }

        public bool is_cross_ref_target_or_link
        {
            get
            {
                return GraphProps.text_box != null && (GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.Normal || GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.CrossReferenceTarget);
            }
        }

        public bool has_cross_ref_target_component
        {
            get
            {
                // Only direct members are checked for object_type _e16c_; nested members are not
                // searched.
                if (group_members != null)
                {
                    foreach (FTComponent comp in group_members)
                    {
                        if (comp.object_type == FTObject.ObjectType._e16c_)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Chooses the designation source case by case. A Parameter object with _e165_ returns its
        /// GroupMemberships and id 0. With _f35c2_ set, it returns the PotentialDesignation
        /// attribute and keeps this component's ID. Otherwise, it uses the designation and ID of
        /// GetParentMostComponentSpecial. Null values become empty strings. After an exception, ""
        /// is returned and id keeps its last assigned value.
        /// </summary>
        public string GetDesignationAndID(out long id)
        {
            id = ID;
            try
            {
                if (object_type == FTObject.ObjectType.Parameter && _e165_ != null)
                {
                    id = 0;
                    return _e165_.GroupMemberships == null ? "" : _e165_.GroupMemberships;
                }
                if (_f35c2_)
                {
                    // GetAttributeValue is called twice, once for the null test and once for the
                    // value.
                    return GetAttributeValue(FTConst.PotentialDesignation) == null ? "" : GetAttributeValue(FTConst.PotentialDesignation);
                }
                FTComponent comp = GetParentMostComponentSpecial();
                id = comp.ID;
                return comp.designation == null ? "" : comp.designation;
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Get the designation for this object.
        /// </summary>
        /// <returns>Designation string, or empty string if none</returns>
        public string GetDesignationAndID()
        {
            long temp;
            return GetDesignationAndID(out temp);
        }

        /// <summary>
        /// Follows GroupParent to the root; a component without a parent is its own root.
        /// </summary>
        public FTComponent GetParentMostComponent()
        {
            if (this.GroupParent == null)
            {
                return this;
            }
            return this.GroupParent.GetParentMostComponent();
        }

        /// <summary>
        /// Walks to the root but returns the outermost ancestor with _f3993_ set, or comp if none
        /// has it. For example, if A (flag set) contains B (flag set), which contains C, then from
        /// C comp becomes B, then A, and A is returned.
        /// </summary>
        private FTComponent GetParentMostComponentSpecial(FTComponent comp)
        {
            if (this.GroupParent == null)
            {
                return comp;
            }
            if (this.GroupParent._f3993_)
            {
                comp = this.GroupParent;
            }
            return this.GroupParent.GetParentMostComponentSpecial(comp);
        }

        public FTComponent GetParentMostComponentSpecial()
        {
            return GetParentMostComponentSpecial(this);
        }

        /// <summary>
        /// For a group with members and _f3993_ clear, returns true if a leaf member sits on a
        /// layer whose index is 0 to 255 and whose entry in layers is null or editable, or if a
        /// nested group reports true. Members with indexes outside that range are ignored.
        /// Components without members, or with _f3993_ set, count as editable. layers is indexed
        /// directly by layer index, so it needs an entry for each index that occurs.
        /// </summary>
        public bool HasEditableLayer(FTCircuit.DrawingLayer[] layers)
        {
            if (group_members != null && group_members.Count > 0 && !_f3993_)
            {
                bool editable = false;
                foreach (FTComponent comp in group_members)
                {
                    // A nested group's own layer is never checked, and a nested group that reports
                    // false is skipped, so the search goes on with the next member.
                    if (comp.group_members != null && comp.group_members.Count > 0)
                    {
                        if (!comp.HasEditableLayer(layers))
                        {
                            continue;
                        }
                        return true;
                    }
                    int layer_index = comp.GraphProps.layer;
                    if (layer_index >= 0 && layer_index <= 255)
                    {
                        if (layers[layer_index] == null || layers[layer_index].editable)
                        {
                            editable = true;
                            break;
                        }
                    }
                }
                return editable;
            }
            return true;
        }

        /// <summary>
        /// Enumeration including this component and all its sub-components
        /// </summary>
        public IEnumerable<FTComponent> all_components
        {
            // The walk is lazy and pre-order: this component first, then each member's whole
            // subtree in member order.
            get
            {
                yield return this;
                if (group_members!=null)
                {
                    foreach (FTComponent comp in group_members)
                    {
                        foreach (FTComponent child in comp.all_components)
                        {
                            yield return child;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when any ancestor, not the component itself, has _f3993_ set; top-level components
        /// are never move-packed.
        /// </summary>
        public bool is_move_packed
        {
            get
            {
                if (GroupParent == null)
                {
                    return false;
                }
                if (GroupParent._f3993_)
                {
                    return true;
                }
                return GroupParent.is_move_packed;
            }
        }
        #endregion

        #region MoveObject
        /// <summary>
        /// Rotates c about this component's centre. The offset is turned by this component's
        /// current rotation, and the angle is added to c's rotation. Then the call recurses so that
        /// each child of c is rotated about this component.
        /// </summary>
        void MoveObject(FTComponent c, double angle)
        {
            double center_x = this.GraphProps.origin.X + this.GraphProps.extent.Width / 2;
            double center_y = this.GraphProps.origin.Y + this.GraphProps.extent.Height / 2;
            double child_x = c.GraphProps.origin.X + c.GraphProps.extent.Width / 2;
            double temp = center_x - child_x;
            double child_y = c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2;
            double temp1 = center_y - child_y;
            // angle never enters the position calculation. It is only added to c's rotation, and
            // c's centre is set to this centre minus the turned offset.
            double rotated_x = FTObject.Rotate(1, -this.GraphProps.rotation, temp, temp1);
            double rotated_y = FTObject.Rotate(0, -this.GraphProps.rotation, temp, temp1);
            c.GraphProps.rotation = c.GraphProps.rotation + angle;
            c.GraphProps.origin.X = center_x - rotated_x - c.GraphProps.extent.Width / 2;
            c.GraphProps.origin.Y = center_y - rotated_y - c.GraphProps.extent.Height / 2;
            if (c.group_members != null)
            {
                foreach (FTComponent comp in c.group_members)
                {
                    // Descendants are placed by this component rather than by c, so every level of
                    // the subtree is turned around this same centre.
                    this.MoveObject(comp, angle);
                }
            }
        }


        /// <summary>
        /// Move, rotate and resize object
        /// Rotation occurs around previous origin
        /// </summary>
        /// <param name="fx">New X scaling factor</param>
        /// <param name="fy">New Y scaling factor</param>
        /// <param name="r">New rotation angle</param>
        /// <param name="tx">New X position of bounding box</param>
        /// <param name="ty">New Y position of bounding box</param>
        /// <param name="comp">preceding object in layered assembly</param>
        /// <param name="scale_object"></param>
        /// <param name="rotate_object"></param>
        public void MoveObject(FTComponent comp, double fx, double fy, double r, double tx, double ty, bool scale_object, bool rotate_object)
        {
            // The offset from this component's centre at its original origin to the target point
            // (tx, ty) is taken into comp's original frame: it is rotated by minus comp's original
            // rotation and divided by comp's original scale. It is then scaled by comp's current
            // scale and rotated by comp's current rotation. A zero original scale gives infinite
            // or NaN offsets.
            double center_x = GraphProps.original_origin.X + GraphProps.extent.Width / 2;
            double temp = tx - center_x;
            double center_y = GraphProps.original_origin.Y + GraphProps.extent.Height / 2;
            double temp1 = ty - center_y;
            double offset_x = FTObject.Rotate(1, -comp.GraphProps.original_rotation, temp, temp1);
            double offset_y = FTObject.Rotate(0, -comp.GraphProps.original_rotation, temp, temp1);
            double temp2 = offset_x / comp.GraphProps.original_scale_x;
            double unscaled_y = offset_y / comp.GraphProps.original_scale_y;
            double temp3 = temp2 * comp.GraphProps.scale_x;
            double scaled_y = unscaled_y * comp.GraphProps.scale_y;
            offset_x = FTObject.Rotate(1, comp.GraphProps.rotation, temp3, scaled_y);
            offset_y = FTObject.Rotate(0, comp.GraphProps.rotation, temp3, scaled_y);
            // When scaling, this component's scale becomes its original scale times fx and fy.
            // Otherwise, its size stays the same and the offset is recomputed through
            // OldScaleToNewScale, so only its position follows the scaling.
            if (scale_object)
            {
                GraphProps.scale_x = GraphProps.original_scale_x * fx;
                GraphProps.scale_y = GraphProps.original_scale_y * fy;
            }
            else
            {
                PointD new_pos = OldScaleToNewScale(-offset_x + tx - GraphProps.extent.Width / 2, -offset_y + ty - GraphProps.extent.Height / 2, fx, fy);
                offset_x = -new_pos.X + tx - GraphProps.extent.Width / 2;
                offset_y = -new_pos.Y + ty - GraphProps.extent.Height / 2;
            }
            // Without rotate_object, the new angle passes through FixAngle; with it, the sum is
            // used as it is. Either way the base is original_rotation, so repeated calls with the
            // same r do not accumulate.
            if (rotate_object)
            {
                GraphProps.rotation = GraphProps.original_rotation + r;
            }
            else
            {
                GraphProps.rotation = FixAngle(GraphProps.original_rotation + r);
            }
            // The new origin puts this component's centre at (tx, ty) minus the transformed
            // offset.
            GraphProps.origin.X = tx - offset_x - GraphProps.extent.Width / 2;
            GraphProps.origin.Y = ty - offset_y - GraphProps.extent.Height / 2;
            if (group_members != null)
            {
                foreach (FTComponent comp1 in group_members)
                {
                    // Each member is moved around comp's current centre, read on every iteration.
                    // If comp is this component, that centre reflects the origin just set above.
                    double parent_x = comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2;
                    double parent_y = comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2;
                    // Cross-reference parts and children with attached_object set are moved but not scaled
                    // or rotated.
                    bool flag = comp1.attached_object == null && !is_cross_reference_object;
                    // flag is passed as both scale_object and rotate_object, so a member is either
                    // scaled and rotated or only moved.
                    comp1.MoveObject(comp, fx, fy, r, parent_x, parent_y, flag, flag);
                }
            }
        }

        #endregion
    }
}
