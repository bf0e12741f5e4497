/*
 * Lays out parts that were just imported into a circuit, then tidies the whole drawing in place.
 * LayOutImportedCircuit runs one long sequence of passes over the shared circuit. It places
 * unplaced parts in a row, aligns them by their links and redraws their wires. It then hangs
 * branch wires from junctions, squeezes out empty rows and columns, creates attribute label texts
 * and finally moves texts off wires. Each pass works on the positions, lines and connections left
 * by the passes before it, so their order matters. RouteAroundObstacles bends a polyline around
 * obstacle rectangles, using CountObstacleHits and GetPathLengthScore to score the detours it
 * tries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GalriVia
{
    /// <summary>
    /// Has no fields, so an instance carries no state between calls; everything
    /// LayOutImportedCircuit needs arrives through its parameters and the circuit it edits.
    /// </summary>
    public class ImportedCircuitLayout
    {
        public ImportedCircuitLayout()
        {
        }

        /// <summary>
        /// Runs the whole layout on the circuit in place. components holds the imported parts, and
        /// multi_connect maps a hub connector to the connectors that must branch off its wire. The
        /// two label lists describe the designation and attribute texts to create, and
        /// designationLabels is emptied during the first placement pass. Any exception ends the
        /// method silently, and whatever passes already ran stay applied.
        /// </summary>
        public void LayOutImportedCircuit(FTCircuit.ComponentList<FTComponent> components, Dictionary<FTConnector, List<FTConnector>> multi_connect, FTCircuit circuit, List<XMLInOut.AttributeLabel> attributeLabels, List<XMLInOut.DesignationLabel> designationLabels, FTKB kb)
        {
            try
            {
                // The extent is read once, before anything moves, so every newly placed part gets
                // the same Y shift relative to the existing drawing's top.
                RectangleD circuitExtent = circuit.GetRealExtent();
                double nextX = 100.0;
                List<FTComponent> placed = new List<FTComponent>(components.Count);
                foreach (FTComponent component in components)
                {
                    // Only top-level parts that hang on nothing and whose origin X lies below
                    // -10000 count as not yet placed. All other imported parts keep their
                    // positions and are left out of the alignment passes below.
                    if (component.GroupParent == null && component.attached_object == null && component.GraphProps.origin.X < -10000.0)
                    {
                        // Both arguments are shifts. The X shift carries the origin from its
                        // current value to nextX, and the Y shift is 10 minus the circuit's top.
                        // Parts sit side by side with 200 between them: a first part of width 60
                        // lands at 100 and the next one at 360.
                        component.UpdatePosition(0.0 - component.GraphProps.origin.X + nextX, 0.0 - circuitExtent.Top + 10.0);
                        nextX += component.GraphProps.extent.Width + 200.0;
                        placed.Add(component);
                        // Children returned by _f39a1_ join placed so the passes below treat them
                        // too, but this loop does not move them itself.
                        if (component.group_members != null)
                        {
                            foreach (FTComponent child in component._f39a1_)
                            {
                                placed.Add(child);
                            }
                        }
                    }
                }
                // With nothing placed the method returns at once, so none of the routing,
                // compaction or label steps run for an import whose parts were all already
                // positioned.
                if (placed.Count <= 0)
                {
                    return;
                }

                // connectorX maps a connector to the X of its center as last recorded below. A
                // connector is only aligned to a partner that already has an entry, so the first
                // part visited in the first pass has nothing to align to.
                Dictionary<FTConnector, double> connectorX = new Dictionary<FTConnector, double>();
                int passCount = 10;
                int pass = 0;
                // The counter is tested after each round, so the body runs for pass values 0
                // through 10, eleven times in all. On the last round the connector alignment is
                // skipped, and only the overlap push and the X recording run.
                do
                {
                    foreach (FTComponent component in placed)
                    {
                        if (pass < passCount)
                        {
                            // Only the first connector, in GetConnectorsInOrder order, whose
                            // partner has a recorded X is used. If that connector's position is
                            // not Top or Bottom, the search stops without moving the part.
                            foreach (FTConnector connector in component.GetConnectorsInOrder(false, false, false))
                            {
                                if (connector.connection == null || !connectorX.ContainsKey(connector.connection))
                                {
                                    continue;
                                }
                                if (connector._f3abc_() != FTConnector.Pos.Top && connector._f3abc_() != FTConnector.Pos.Bottom)
                                {
                                    break;
                                }
                                bool canMove = true;
                                // When both ends have the same position, for example Top to Top,
                                // the part is not moved; the blocking check below still runs but
                                // cannot allow the move again.
                                if (connector._f3abc_() == connector.connection._f3abc_())
                                {
                                    canMove = false;
                                }
                                RectangleD extent = component.GraphProps.GetRealExtent();
                                // Both bands sit at X 0 with width 10, so the intersection test
                                // below compares vertical ranges only. Another part blocks the
                                // move when it shares some of this part's height.
                                RectangleD band = new RectangleD(0.0, extent.Top, 10.0, extent.Height);
                                // targetX is the origin that puts this connector exactly in line
                                // with its partner's recorded X. Example: an origin of 300, a
                                // connector center of 320 and a partner recorded at 250 give
                                // targetX 230, which is a shift of -70.
                                double targetX = component.GraphProps.origin.X - connector.Center.X + connectorX[connector.connection];
                                foreach (FTComponent other in placed)
                                {
                                    RectangleD otherExtent = other.GraphProps.GetRealExtent();
                                    RectangleD otherBand = new RectangleD(0.0, otherExtent.Top, 10.0, otherExtent.Height);
                                    if (!otherBand.IntersectsWith(band))
                                    {
                                        continue;
                                    }
                                    // A move is refused when it would carry this part's origin
                                    // across the origin of another part in the same band, in
                                    // either direction, so the left-to-right order of parts that
                                    // overlap in height is kept.
                                    if (component.GraphProps.origin.X < other.GraphProps.origin.X && targetX > other.GraphProps.origin.X)
                                    {
                                        canMove = false;
                                        break;
                                    }
                                    if (component.GraphProps.origin.X > other.GraphProps.origin.X && targetX < other.GraphProps.origin.X)
                                    {
                                        canMove = false;
                                        break;
                                    }
                                }
                                if (canMove)
                                {
                                    // The shift is applied only in X, and to the component
                                    // returned by _f399d_ rather than to this part directly.
                                    component._f399d_().UpdatePosition(targetX - component.GraphProps.origin.X, 0.0);
                                }
                                break;
                            }
                        }
                        // The designation labels are created on the first iteration of the first
                        // pass, and the list is then cleared, so later iterations find it empty.
                        // Before CreateConnectorDesignation is called with the label's height,
                        // each label's connector gets its designation and the _f3a7c_ of its
                        // _f3a98_ is set to -1.
                        foreach (XMLInOut.DesignationLabel label in designationLabels)
                        {
                            label.con.designation = label.designation;
                            label.con._f3a98_._f3a7c_ = -1L;
                            FTComponent.CreateConnectorDesignation(circuit, label.con, label.con.designation, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None, true, false, false, label.height);
                        }
                        designationLabels.Clear();
                        // For a top-level part, the first other top-level part in placed order
                        // that lies to its right is pushed right, provided its bounds, widened by
                        // 4 on each side, overlap this part's bounds. Only one part is pushed per
                        // visit, and the push leaves a gap of 12. Example: with this part's right
                        // edge at 500 and the other's left edge at 490, the widened left is 486,
                        // the shift is 22 and the new left edge is 512.
                        if (component.GroupParent == null)
                        {
                            RectangleD bounds = component.GetExtentWithAttachedObjects();
                            foreach (FTComponent other in placed)
                            {
                                if (!object.ReferenceEquals(component, other) && other.GroupParent == null && other.GraphProps.origin.X > component.GraphProps.origin.X)
                                {
                                    RectangleD otherBounds = other.GetExtentWithAttachedObjects();
                                    otherBounds.Inflate(4.0, 0.0);
                                    if (bounds.IntersectsWith(otherBounds))
                                    {
                                        other.UpdatePosition(bounds.Right - otherBounds.Left + 8.0, 0.0);
                                        break;
                                    }
                                }
                            }
                        }
                        // The connectors are recorded after the part has moved, so parts visited
                        // later in the same pass align to the updated positions.
                        foreach (FTConnector connector in component.GetAllConnectors())
                        {
                            connectorX[connector] = connector.Center.X;
                        }
                    }
                }
                while (pass++ < passCount);

                // Every connector listed as a member in multi_connect is marked; the hub keys are
                // not. The horizontal alignment below refuses to move a part that is joined
                // through any marked connector.
                Dictionary<FTConnector, bool> multiConnected = new Dictionary<FTConnector, bool>();
                foreach (List<FTConnector> group in multi_connect.Values)
                {
                    foreach (FTConnector member in group)
                    {
                        multiConnected[member] = true;
                    }
                }
                // Runs up to 100 rounds of alignment. Each round collects offsets for all parts
                // and then applies them, and the rounds stop early once one changes nothing.
                for (int iteration = 0; iteration < 100; iteration++)
                {
                    Dictionary<FTComponent, PointD> offsets = new Dictionary<FTComponent, PointD>();
                    // Handles horizontal chains. A part qualifies when each of its Left connectors
                    // joined to a Right connector of a part further left goes to the same part
                    // with the same center-to-center offset, within 1 in X and in Y. None of those
                    // ends may be marked as multi-connected, and there must be at least two such
                    // pairs.
                    foreach (FTComponent component in circuit.Components)
                    {
                        FTComponent source = null;
                        Dictionary<FTConnector, FTConnector> pairs = new Dictionary<FTConnector, FTConnector>();
                        bool aligned = true;
                        SizeD delta = default(SizeD);
                        foreach (FTConnector connector in component.GetAllConnectors())
                        {
                            if (connector.connection == null || connector.component == null)
                            {
                                continue;
                            }
                            FTConnector target = connector.connection;
                            if (component.GraphProps.origin.X > target.component.GraphProps.origin.X && connector._f3abc_() == FTConnector.Pos.Left && target._f3abc_() == FTConnector.Pos.Right)
                            {
                                if (multiConnected.ContainsKey(connector) || multiConnected.ContainsKey(target))
                                {
                                    aligned = false;
                                    break;
                                }
                                // A pair that leads to a different part, or whose offset differs
                                // from the previous pair's by more than 1, marks the part as not
                                // aligned and ends its check.
                                if (source != null && (!object.ReferenceEquals(source, target.component) || Math.Abs(delta.Width - connector.Center.X + target.Center.X) > 1.0 || Math.Abs(delta.Height - connector.Center.Y + target.Center.Y) > 1.0))
                                {
                                    aligned = false;
                                    break;
                                }
                                delta = new SizeD(connector.Center.X - target.Center.X, connector.Center.Y - target.Center.Y);
                                source = target.component;
                                pairs[connector] = target;
                            }
                        }
                        if (!aligned || source == null || pairs.Count <= 1)
                        {
                            continue;
                        }
                        // factor keeps the X part of the offset only for parts docked ADJ_LEFT.
                        // For other parts it is 0, so they move in Y only.
                        double factor = 0.0;
                        if (component.GraphProps.dock == ADJUSTMENTTYPE.ADJ_LEFT)
                        {
                            factor = 1.0;
                        }
                        // Only the first pair is used, since both paths through the loop body end
                        // with break. The offset brings this connector onto its partner. If the
                        // partner's part already got an offset this round, that offset is added
                        // too, so a chain of parts moves together.
                        foreach (FTConnector key in pairs.Keys)
                        {
                            FTConnector target = pairs[key];
                            if (!offsets.ContainsKey(component))
                            {
                                offsets[component] = new PointD(0.0, 0.0);
                            }
                            offsets[component] = new PointD((offsets[component].X + target.Center.X - key.Center.X) * factor, offsets[component].Y + target.Center.Y - key.Center.Y);
                            if (!offsets.ContainsKey(target.component))
                            {
                                break;
                            }
                            offsets[component] = new PointD((offsets[component].X + offsets[target.component].X) * factor, offsets[component].Y + offsets[target.component].Y);
                            break;
                        }
                    }
                    // Handles vertical stacks with the same test, for Top connectors joined to
                    // Bottom connectors of a part with smaller origin Y. This test has no
                    // multi-connect check and no dock factor, and it needs at least three pairs.
                    foreach (FTComponent component in circuit.Components)
                    {
                        FTComponent source = null;
                        Dictionary<FTConnector, FTConnector> pairs = new Dictionary<FTConnector, FTConnector>();
                        bool aligned = true;
                        SizeD delta = default(SizeD);
                        foreach (FTConnector connector in component.GetAllConnectors())
                        {
                            if (connector.connection == null || connector.component == null)
                            {
                                continue;
                            }
                            FTConnector target = connector.connection;
                            if (component.GraphProps.origin.Y > target.component.GraphProps.origin.Y && connector._f3abc_() == FTConnector.Pos.Top && target._f3abc_() == FTConnector.Pos.Bottom)
                            {
                                if (source != null && (!object.ReferenceEquals(source, target.component) || Math.Abs(delta.Width - connector.Center.X + target.Center.X) > 1.0 || Math.Abs(delta.Height - connector.Center.Y + target.Center.Y) > 1.0))
                                {
                                    aligned = false;
                                    break;
                                }
                                delta = new SizeD(connector.Center.X - target.Center.X, connector.Center.Y - target.Center.Y);
                                source = target.component;
                                pairs[connector] = target;
                            }
                        }
                        if (!aligned || source == null || pairs.Count <= 2)
                        {
                            continue;
                        }
                        foreach (FTConnector key in pairs.Keys)
                        {
                            FTConnector target = pairs[key];
                            if (!offsets.ContainsKey(component))
                            {
                                offsets[component] = new PointD(0.0, 0.0);
                            }
                            // Offsets from this loop are added to any offset the same part already
                            // got in the horizontal loop this round.
                            offsets[component] = new PointD(offsets[component].X + target.Center.X - key.Center.X, offsets[component].Y + target.Center.Y - key.Center.Y);
                            if (!offsets.ContainsKey(target.component))
                            {
                                break;
                            }
                            offsets[component] = new PointD(offsets[component].X + offsets[target.component].X, offsets[component].Y + offsets[target.component].Y);
                            break;
                        }
                    }
                    bool moved = false;
                    foreach (FTComponent component in offsets.Keys)
                    {
                        // A part whose X and Y offsets both pass FTCompare._f4083_ is left alone.
                        // Any other offset is applied to the part's _f399d_ component and counts
                        // as a change.
                        if (FTCompare._f4083_(offsets[component].X) && FTCompare._f4083_(offsets[component].Y))
                        {
                            continue;
                        }
                        moved = true;
                        component._f399d_().UpdatePosition(offsets[component].X, offsets[component].Y);
                    }
                    if (!moved)
                    {
                        break;
                    }
                }

                Dictionary<FTComponent, double> resetX = new Dictionary<FTComponent, double>();
                foreach (FTComponent component in circuit.Components)
                {
                    foreach (FTConnector connector in component.GetAllConnectors())
                    {
                        // For each connector where _f3aab_ returns a non-empty list from the
                        // circuit's parts, both this connector and every listed one lose their
                        // line and their connection. The wire routing below therefore finds no
                        // lines to redraw at those ends.
                        List<FTConnector> shared = connector._f3aab_(circuit.Components);
                        if (shared == null || shared.Count <= 0)
                        {
                            continue;
                        }
                        resetX[component._f399d_()] = 5000.0;
                        connector.line = null;
                        connector.connection = null;
                        foreach (FTConnector other in shared)
                        {
                            resetX[other.component._f399d_()] = 5000.0;
                            other.line = null;
                            other.connection = null;
                        }
                    }
                }

                foreach (FTComponent component in components)
                {
                    // This step relinks text components whose owner was just placed. The text is
                    // renamed to "designation.attribute" and linked by ID, either to the owner
                    // itself (the FTConst.ObjectID suffix) or to the first user attribute whose
                    // name matches the text's suffix.
                    if (component.attached_object != null && component.attached_object is FTComponent && component.ClassType == FTObject.ObjectType.Text && placed.Contains((FTComponent)component.attached_object))
                    {
                        FTComponent owner = (FTComponent)component.attached_object;
                        if (component.GraphProps.text_box.LinkNames == null)
                        {
                            continue;
                        }
                        if (component.GraphProps.text_box.LinkNames[0].EndsWith("." + FTConst.ObjectID))
                        {
                            component.GraphProps.text_box.LinkNames[0] = owner.designation + "." + FTConst.ObjectID;
                            component.GraphProps.text_box.LinkIds = new long[1]
                            {
                                owner.ID
                            };
                            owner._f34ef_ = component;
                            continue;
                        }
                        if (owner.UserAttributes == null)
                        {
                            continue;
                        }
                        // The first attribute whose name matches the suffix wins, and that
                        // attribute's _f3970_ then refers to the text. If no attribute matches,
                        // the text keeps its old link.
                        foreach (FTComponent.ComponentAttribute attribute in owner.UserAttributes)
                        {
                            if (component.GraphProps.text_box.LinkNames[0].EndsWith("." + attribute.name))
                            {
                                component.GraphProps.text_box.LinkNames[0] = owner.designation + "." + attribute.name;
                                component.GraphProps.text_box.LinkIds = new long[1]
                                {
                                    attribute.ID
                                };
                                attribute._f3970_ = component;
                                break;
                            }
                        }
                    }
                }

                // usedRows collects the horizontal bands taken by wires rerouted in this loop, so
                // later fallback routes choose other rows. It spans all connectors, while the
                // obstacle list is rebuilt for each connector.
                List<RectangleD> usedRows = new List<RectangleD>();
                List<PointD> relativePath = new List<PointD>();
                List<PointD> absolutePath = new List<PointD>();
                foreach (FTComponent component in components)
                {
                    foreach (FTConnector connector in component.GetAllConnectors())
                    {
                        // Lines with _f353f_ set keep their shape. Every other line of an imported
                        // part is removed and drawn again.
                        if (connector.line == null || connector.line._f353f_)
                        {
                            continue;
                        }
                        // Obstacles are gathered before the connection is cut. The ID of the
                        // connector's part's _f397e_ is passed to CollectRoutingObstacles, or 0
                        // when that is null.
                        long groupId = (connector.component._f397e_ == null) ? 0 : connector.component._f397e_.ID;
                        List<RectangleD> obstacles = circuit.CollectRoutingObstacles(connector, true, false, groupId);
                        // The old line is kept only so its attributes can be copied onto the new
                        // one. Both ends are disconnected before any new route is made.
                        FTLine oldLine = connector.line;
                        FTConnector target = connector.connection;
                        target.connection = null;
                        connector.connection = null;
                        connector.line = null;
                        FTConnector.Pos startPos = connector._f3abc_();
                        FTConnector.Pos endPos = target._f3abc_();
                        int attempts = 0;
                        bool routed = false;
                        // This is the first choice for a Top connector with larger Y than a Bottom
                        // target: a three-leg route in Y, across, and in Y again. Rows are tried
                        // from 24 before the start in steps of 12, stopping once within 12 of the
                        // target. With a start Y of 200 and a target Y of 100, the rows tried are
                        // 176, 164, 152, 140, 128 and 116.
                        if (connector.Center.Y > target.Center.Y && startPos == FTConnector.Pos.Top && endPos == FTConnector.Pos.Bottom)
                        {
                            relativePath.Clear();
                            absolutePath.Clear();
                            for (double rowY = connector.Center.Y - 24.0; rowY > target.Center.Y + 12.0; rowY -= 12.0)
                            {
                                relativePath.Clear();
                                absolutePath.Clear();
                                relativePath.Add(new PointD(0.0, 0.0));
                                // relativePath holds offsets from the start connector, which is
                                // the form Connect takes. absolutePath holds the same points in
                                // circuit coordinates for the obstacle test.
                                relativePath.Add(new PointD(0.0, rowY - connector.Center.Y));
                                relativePath.Add(new PointD(target.Center.X - connector.Center.X, rowY - connector.Center.Y));
                                relativePath.Add(new PointD(target.Center.X - connector.Center.X, target.Center.Y - connector.Center.Y));
                                foreach (PointD point in relativePath)
                                {
                                    absolutePath.Add(new PointD(connector.Center.X + point.X, connector.Center.Y + point.Y));
                                }
                                // Any segment that hits an obstacle rejects this row, and the next
                                // row is tried.
                                if (CountObstacleHits(absolutePath, obstacles) >= 1)
                                {
                                    continue;
                                }
                                routed = true;
                                connector.Connect(target, relativePath.ToArray(), true, false);
                                // The accepted segments, each widened by 3 on every side, are
                                // added to this connector's obstacle list.
                                for (int k = 1; k < absolutePath.Count; k++)
                                {
                                    RectangleD piece = new RectangleD(absolutePath[k - 1], absolutePath[k]);
                                    piece.Inflate(3.0, 3.0);
                                    obstacles.Add(piece);
                                }
                                break;
                            }
                        }
                        if (!routed)
                        {
                            // This is the fallback for a Top start with larger Y than a target
                            // whose position is Right, Bottom or Left. The route makes a
                            // horizontal run at midY, halfway between the two ends, and its final
                            // column is moved out of tall obstacles.
                            if (connector.Center.Y > target.Center.Y && ((startPos == FTConnector.Pos.Top && endPos == FTConnector.Pos.Right) || (startPos == FTConnector.Pos.Top && endPos == FTConnector.Pos.Bottom) || (startPos == FTConnector.Pos.Top && endPos == FTConnector.Pos.Left)))
                            {
                                List<PointD> path = new List<PointD>();
                                double midY = (target.Center.Y + connector.Center.Y) / 2.0;
                                double startX = connector.Center.X;
                                double endX = target.Center.X;
                                bool retry = true;
                                // One attempts counter serves both checks. After 100 attempts no
                                // further retry is requested, so the loop ends with the current
                                // midY and endX.
                                while (retry)
                                {
                                    retry = false;
                                    foreach (RectangleD row in usedRows)
                                    {
                                        // A run that crosses a row already in use moves 18 further
                                        // in +Y, and both checks start over.
                                        if (row.IntersectsWith(new SegmentD(connector.Center.X, midY, target.Center.X, midY)) > 0.0)
                                        {
                                            midY += 18.0;
                                            if (attempts++ < 100)
                                            {
                                                retry = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (retry)
                                    {
                                        continue;
                                    }
                                    foreach (RectangleD obstacle in obstacles)
                                    {
                                        // An obstacle taller than 8 that the last leg would cross,
                                        // from 6 past the target down to midY, pushes that leg to
                                        // 6 outside the obstacle's nearer side. Example: for an
                                        // obstacle spanning X 100 to 140 and an endX of 130, the
                                        // leg is 30 from the left and 10 from the right, so endX
                                        // becomes 146.
                                        if (obstacle.Height > 8.0 && obstacle.IntersectsWith(new SegmentD(endX, target.Center.Y + 6.0, endX, midY)) > 0.0)
                                        {
                                            if (endX - obstacle.Left > obstacle.Right - endX)
                                            {
                                                endX = obstacle.Right + 6.0;
                                            }
                                            else
                                            {
                                                endX = obstacle.Left - 6.0;
                                            }
                                            if (attempts++ < 100)
                                            {
                                                retry = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                path.Add(new PointD(0.0, 0.0));
                                path.Add(new PointD(startX - connector.Center.X, midY - connector.Center.Y));
                                path.Add(new PointD(endX - connector.Center.X, midY - connector.Center.Y));
                                // When the leg was moved off the target's X, the route goes to the
                                // target's Y and then runs across to it. For a Bottom target that
                                // stretch sits 6 further in +Y, and a last short leg returns to
                                // the connector.
                                double endOffset = 0.0;
                                if (endX != target.Center.X)
                                {
                                    if (endPos == FTConnector.Pos.Bottom)
                                    {
                                        endOffset = 6.0;
                                    }
                                    path.Add(new PointD(endX - connector.Center.X, target.Center.Y - connector.Center.Y + endOffset));
                                }
                                path.Add(new PointD(target.Center.X - connector.Center.X, target.Center.Y - connector.Center.Y + endOffset));
                                if (endOffset != 0.0)
                                {
                                    path.Add(new PointD(target.Center.X - connector.Center.X, target.Center.Y - connector.Center.Y));
                                }
                                connector.Connect(target, path.ToArray(), true, false);
                                // The recorded band is 12 high around midY and spans the X range
                                // between the two connectors, whichever of them lies further left.
                                if (connector.Center.X < target.Center.X)
                                {
                                    usedRows.Add(new RectangleD(connector.Center.X, midY - 6.0, target.Center.X - connector.Center.X, 12.0));
                                }
                                else
                                {
                                    usedRows.Add(new RectangleD(target.Center.X, midY - 6.0, connector.Center.X - target.Center.X, 12.0));
                                }
                            }
                            else if (connector._f3abc_() == FTConnector.Pos.Right && target._f3abc_() == FTConnector.Pos.Top && Math.Abs(connector.Center.X - target.Center.X) < 1.0)
                            {
                                List<PointD> path = new List<PointD>();
                                path.Add(new PointD(0.0, 0.0));
                                path.Add(new PointD(6.0, 0.0));
                                path.Add(new PointD(6.0, target.Center.Y - connector.Center.Y));
                                path.Add(new PointD(target.Center.X - connector.Center.X, target.Center.Y - connector.Center.Y));
                                connector.Connect(target, path.ToArray(), true, false);
                            }
                            else if (connector._f3abc_() == FTConnector.Pos.Bottom && target._f3abc_() == FTConnector.Pos.Left && connector.Center.X < target.Center.X && connector.Center.Y >= target.Center.Y)
                            {
                                double detourY = target.Center.Y + 12.0;
                                int tries = 0;
                                bool retry = true;
                                while (retry)
                                {
                                    retry = false;
                                    foreach (RectangleD row in usedRows)
                                    {
                                        if (row.IntersectsWith(new SegmentD(connector.Center.X, detourY, target.Center.X, detourY)) > 0.0)
                                        {
                                            detourY += 18.0;
                                            if (tries++ < 100)
                                            {
                                                retry = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                List<PointD> path = new List<PointD>();
                                path.Add(new PointD(0.0, 0.0));
                                path.Add(new PointD(0.0, detourY - target.Center.Y));
                                path.Add(new PointD(target.Center.X - connector.Center.X, detourY - target.Center.Y));
                                path.Add(new PointD(target.Center.X - connector.Center.X, target.Center.Y - connector.Center.Y));
                                connector.Connect(target, path.ToArray(), true, false);
                                // The band recorded here is 6 high around detourY and spans from
                                // the connector's X to the target's X.
                                usedRows.Add(new RectangleD(connector.Center.X, detourY - 3.0, target.Center.X - connector.Center.X, 6.0));
                            }
                            else
                            {
                                // All other cases, and a failed first-choice search with no
                                // matching fallback, use the generic Connect overload with a black
                                // standard line.
                                connector.Connect(null, circuit, target, false, null, -1, null, -1, Color.Black, SharedResources.default_line_width, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, 1, 12.0, null);
                            }
                        }
                        // The new line takes over the old line's user attributes, a clone of its
                        // DKI and its _f34d2_ flag, which a later step reads to decide which lines
                        // to disconnect.
                        if (connector.line != null)
                        {
                            connector.line.UserAttributes = oldLine.UserAttributes;
                            connector.line.DKI = oldLine.DKI.Clone(false);
                            connector.line._f34d2_ = oldLine._f34d2_;
                        }
                    }
                }

                // Every line in the circuit, not only the imported ones, passes through
                // RouteAroundObstacles. The points are read with _f354a_, routed, and stored back
                // as offsets from the connector's center before NormaliseRoute runs.
                foreach (FTComponent component in circuit.Components)
                {
                    foreach (FTConnector connector in component.GetAllConnectors())
                    {
                        if (connector.line == null)
                        {
                            continue;
                        }
                        long groupId = (connector.component._f397e_ == null) ? 0 : connector.component._f397e_.ID;
                        List<RectangleD> obstacles = circuit.CollectRoutingObstacles(connector, true, false, groupId);
                        PointD[] points = new PointD[connector.line.GraphProps.point.Count];
                        for (int n = 0; n < connector.line.GraphProps.point.Count; n++)
                        {
                            points[n] = connector.line._f354a_(n);
                        }
                        // The current points are passed in, so RouteAroundObstacles only bends the
                        // present route; it builds its own four-point route only when given fewer
                        // than two points.
                        List<PointD> route = RouteAroundObstacles(connector.Center, connector.connection.Center, obstacles, new List<PointD>(points), 0);
                        points = new PointD[route.Count];
                        for (int n = 0; n < route.Count; n++)
                        {
                            points[n] = new PointD(route[n].X - connector.Center.X, route[n].Y - connector.Center.Y);
                        }
                        connector.line.GraphProps.point = new List<PointD>(points);
                        connector.line.NormaliseRoute();
                    }
                }

                // junctionBranches maps an anchor connector to the connected ends of every
                // junction already hung on its wire, so later members can branch from those new
                // wire pieces. usedColumns maps a rounded X to the offset already given to
                // junctions in that column.
                Dictionary<FTConnector, List<FTConnector>> junctionBranches = new Dictionary<FTConnector, List<FTConnector>>();
                Dictionary<long, double> usedColumns = new Dictionary<long, double>();
                foreach (FTConnector hub in multi_connect.Keys)
                {
                    foreach (FTConnector member in multi_connect[hub])
                    {
                        FTConnector loose = member;
                        FTConnector anchor = hub;
                        // The end that already has a connection carries the wire to split. When
                        // the hub has none, the roles swap and the member becomes the anchor.
                        if (hub.connection == null)
                        {
                            loose = hub;
                            anchor = member;
                        }
                        // A loose end that is already connected needs no branch.
                        if (loose.connection != null)
                        {
                            continue;
                        }
                        FTConnector via = anchor;
                        // When earlier branches exist, a branch is chosen whose span covers the
                        // loose end's X or Y with more than 12 to spare at each end. If several
                        // match, the last one found wins.
                        if (junctionBranches.ContainsKey(anchor))
                        {
                            foreach (FTConnector branch in junctionBranches[anchor])
                            {
                                if (loose.Center.X > Math.Min(branch.Center.X, branch.connection.Center.X) + 12.0 && loose.Center.X < Math.Max(branch.Center.X, branch.connection.Center.X) - 12.0)
                                {
                                    via = branch;
                                }
                                if (loose.Center.Y > Math.Min(branch.Center.Y, branch.connection.Center.Y) + 12.0 && loose.Center.Y < Math.Max(branch.Center.Y, branch.connection.Center.Y) - 12.0)
                                {
                                    via = branch;
                                }
                            }
                            // If no branch covers the loose end, the branch nearest by segment
                            // distance is taken. Only branches that lie more than 32 from the
                            // loose end in X or in Y, measured at both of their ends, are
                            // considered. Their wire must also have a segment spanning the loose
                            // end's X or Y, with more than 12 to the branch's ends.
                            if (object.ReferenceEquals(via, anchor))
                            {
                                double bestDistance = double.MaxValue;
                                foreach (FTConnector branch in junctionBranches[anchor])
                                {
                                    SegmentD branchSegment = new SegmentD(branch.Center, branch.connection.Center);
                                    bool farInY = Math.Abs(loose.Center.Y - branchSegment.p1.Y) > 32.0 && Math.Abs(loose.Center.Y - branchSegment.p2.Y) > 32.0;
                                    bool farInX = Math.Abs(loose.Center.X - branchSegment.p1.X) > 32.0 && Math.Abs(loose.Center.X - branchSegment.p2.X) > 32.0;
                                    if (!farInY && !farInX)
                                    {
                                        continue;
                                    }
                                    if (!(FTCompare.SegmentDistance(loose.Center, branchSegment) < bestDistance))
                                    {
                                        continue;
                                    }
                                    bool crosses = false;
                                    FTLine branchLine = branch.line;
                                    if (branchLine == null)
                                    {
                                        branchLine = branch.connection.line;
                                    }
                                    for (int s = 1; s < branchLine.GraphProps.point.Count; s++)
                                    {
                                        SegmentD part = branchLine._f354b_(s);
                                        double minX = Math.Min(part.p1.X, part.p2.X);
                                        double maxX = Math.Max(part.p1.X, part.p2.X);
                                        if (loose.Center.X > minX && loose.Center.X < maxX && Math.Abs(branch.Center.X - loose.Center.X) > 12.0 && Math.Abs(branch.connection.Center.X - loose.Center.X) > 12.0)
                                        {
                                            crosses = true;
                                            break;
                                        }
                                        double minY = Math.Min(part.p1.Y, part.p2.Y);
                                        double maxY = Math.Max(part.p1.Y, part.p2.Y);
                                        if (loose.Center.Y > minY && loose.Center.Y < maxY && Math.Abs(branch.Center.Y - loose.Center.Y) > 12.0 && Math.Abs(branch.connection.Center.Y - loose.Center.Y) > 12.0)
                                        {
                                            crosses = true;
                                            break;
                                        }
                                    }
                                    if (crosses)
                                    {
                                        bestDistance = FTCompare.SegmentDistance(loose.Center, branchSegment);
                                        via = branch;
                                    }
                                }
                            }
                        }
                        // The wire to split is the via connector's own line or, failing that, its
                        // partner's. With neither there is nothing to split, and the member stays
                        // unconnected.
                        FTLine viaLine = via.line;
                        if (viaLine == null && via.connection != null)
                        {
                            viaLine = via.connection.line;
                        }
                        if (viaLine == null)
                        {
                            continue;
                        }

                        FTLine splitLine = viaLine;
                        int segIndex = 1;
                        // By default the junction sits in the middle of the first segment, with
                        // segment index 1.
                        double junctionX = (viaLine._f354a_(0).X + viaLine._f354a_(1).X) / 2.0;
                        double junctionY = (viaLine._f354a_(0).Y + viaLine._f354a_(1).Y) / 2.0;
                        // For a via wire whose ends share an X, the junction moves to the quarter
                        // point of the first segment whose quarter point lies more than 12 from
                        // the via connector's Y. Example: a segment from Y 100 to 300 has its
                        // quarter point at 150, which is 50 from a via at 100, so that segment is
                        // chosen.
                        if (Math.Abs(via.Center.X - via.connection.Center.X) < 1.0)
                        {
                            for (int s = 1; s < viaLine.GraphProps.point.Count; s++)
                            {
                                SegmentD part = viaLine._f354b_(s);
                                double minY = Math.Min(part.p1.Y, part.p2.Y);
                                double maxY = Math.Max(part.p1.Y, part.p2.Y);
                                double quarterY = (minY * 3.0 + maxY) / 4.0;
                                if (Math.Abs(via.Center.Y - quarterY) > 12.0)
                                {
                                    segIndex = s;
                                    junctionY = quarterY;
                                    break;
                                }
                            }
                        }
                        else if (Math.Abs(viaLine._f354a_(0).X - viaLine._f354a_(1).X) < 1.0)
                        {
                            junctionY = (viaLine._f354a_(0).Y + viaLine._f354a_(1).Y) / 2.0;
                        }
                        // A segment spanning the loose end's X, more than 12 from both wire ends,
                        // sets the junction X to the loose end's X. Otherwise a segment spanning
                        // the loose end's Y sets the junction Y. The first matching segment ends
                        // the search.
                        for (int s = 1; s < viaLine.GraphProps.point.Count; s++)
                        {
                            SegmentD part = viaLine._f354b_(s);
                            double minX = Math.Min(part.p1.X, part.p2.X);
                            double maxX = Math.Max(part.p1.X, part.p2.X);
                            if (loose.Center.X > minX && loose.Center.X < maxX && Math.Abs(via.Center.X - loose.Center.X) > 12.0 && Math.Abs(via.connection.Center.X - loose.Center.X) > 12.0)
                            {
                                segIndex = s;
                                junctionX = loose.Center.X;
                                // Each further junction in the same rounded column sits further
                                // right. The first keeps the loose end's X and records 12, the
                                // second raises the entry to 24 and sits 24 to the right, and the
                                // third sits 36 to the right.
                                if (usedColumns.ContainsKey((long)Math.Round(junctionX)))
                                {
                                    usedColumns[(long)Math.Round(junctionX)] += 12.0;
                                    junctionX += usedColumns[(long)Math.Round(junctionX)];
                                    break;
                                }
                                usedColumns[(long)Math.Round(junctionX)] = 12.0;
                                break;
                            }
                            double minY = Math.Min(part.p1.Y, part.p2.Y);
                            double maxY = Math.Max(part.p1.Y, part.p2.Y);
                            if (loose.Center.Y > minY && loose.Center.Y < maxY && Math.Abs(via.Center.Y - loose.Center.Y) > 12.0 && Math.Abs(via.connection.Center.Y - loose.Center.Y) > 12.0)
                            {
                                segIndex = s;
                                junctionY = loose.Center.Y;
                                break;
                            }
                        }
                        // When the chosen segment is vertical, the anchor's wire and its branch
                        // wires are searched for a horizontal segment longer than 6 whose right
                        // end turns into a vertical segment and lies left of the loose end. The
                        // nearest such end moves the junction onto that vertical segment, at the
                        // horizontal segment's Y, and the split moves to that line.
                        if (splitLine._f354b_(segIndex).IsVertical)
                        {
                            List<FTConnector> candidates = new List<FTConnector>();
                            candidates.Add(anchor);
                            if (junctionBranches.ContainsKey(anchor))
                            {
                                candidates.AddRange(junctionBranches[anchor]);
                            }
                            double bestGap = 10000000000.0;
                            foreach (FTConnector candidate in candidates)
                            {
                                FTLine candidateLine = candidate.line;
                                if (candidateLine == null)
                                {
                                    candidateLine = candidate.connection.line;
                                }
                                for (int s = 1; s < candidateLine.GraphProps.point.Count; s++)
                                {
                                    SegmentD part = candidateLine._f354b_(s);
                                    if (!part.IsHorizontal || !(Math.Abs(part.p1.X - part.p2.X) > 6.0))
                                    {
                                        continue;
                                    }
                                    double x1 = part.p1.X;
                                    double x2 = part.p2.X;
                                    bool turnsVertical = (x1 < x2 && s + 1 < candidateLine.GraphProps.point.Count && candidateLine._f354b_(s + 1).IsVertical)
                                        || (x1 > x2 && s > 1 && candidateLine._f354b_(s - 1).IsVertical);
                                    if (!turnsVertical)
                                    {
                                        continue;
                                    }
                                    double rightX = Math.Max(x1, x2);
                                    if (!(rightX < loose.Center.X) || !(loose.Center.X - rightX < bestGap))
                                    {
                                        continue;
                                    }
                                    bestGap = loose.Center.X - rightX;
                                    via = candidate;
                                    splitLine = candidateLine;
                                    // segIndex names the vertical segment joined at the right end:
                                    // the next one when the horizontal segment runs toward larger
                                    // X, and the previous one otherwise.
                                    segIndex = (x1 < x2) ? (s + 1) : (s - 1);
                                    junctionY = part.p1.Y;
                                    junctionX = rightX;
                                    double limitA = (x1 < x2) ? candidateLine._f354b_(s + 1).p1.Y : candidateLine._f354b_(s - 1).p1.Y;
                                    double limitB = (x1 < x2) ? candidateLine._f354b_(s + 1).p2.Y : candidateLine._f354b_(s - 1).p2.Y;
                                    // The junction slides along the vertical segment in steps of
                                    // 12, toward smaller Y unless it starts within 12 of the
                                    // segment's smaller-Y end. It keeps moving while a horizontal
                                    // segment of another wire crosses the strip from the junction
                                    // to the loose end. Once it passes the segment's ends the
                                    // search stops with that value.
                                    double step = -12.0;
                                    if (junctionY < Math.Min(limitA, limitB) + 12.0)
                                    {
                                        step = 0.0 - step;
                                    }
                                    bool moved = true;
                                    while (moved)
                                    {
                                        moved = false;
                                        foreach (FTComponent owner in circuit.Components)
                                        {
                                            foreach (FTConnector other in owner.GetAllConnectors())
                                            {
                                                if (other.line == null || object.ReferenceEquals(other, via) || object.ReferenceEquals(other, via.connection))
                                                {
                                                    continue;
                                                }
                                                for (int t = 1; t < other.line.GraphProps.point.Count; t++)
                                                {
                                                    PointD start = other.line._f354a_(t - 1);
                                                    PointD end = other.line._f354a_(t);
                                                    if (!(Math.Abs(start.Y - end.Y) < 1.0))
                                                    {
                                                        continue;
                                                    }
                                                    SegmentD segment = new SegmentD(start, end);
                                                    if (!segment.IntersectsWith(new RectangleD(junctionX - 6.0, junctionY - 6.0, Math.Abs(junctionX - loose.Center.X), 12.0)))
                                                    {
                                                        continue;
                                                    }
                                                    junctionY += step;
                                                    if (junctionY < Math.Min(limitA, limitB) || junctionY > Math.Max(limitA, limitB))
                                                    {
                                                        break;
                                                    }
                                                    moved = true;
                                                    break;
                                                }
                                                if (moved)
                                                {
                                                    break;
                                                }
                                            }
                                            if (moved)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // For a via wire whose ends share an X, the junction moves 12 further in
                        // +Y while another wire crosses a 6 by 6 box around it. If that would take
                        // it past the via partner's Y, the value from the start of that round is
                        // restored.
                        bool horizontal = Math.Abs(via.Center.Y - via.connection.Center.Y) < 1.0;
                        bool vertical = Math.Abs(via.Center.X - via.connection.Center.X) < 1.0;
                        if (!horizontal && vertical)
                        {
                            bool settled;
                            do
                            {
                                settled = true;
                                double savedY = junctionY;
                                foreach (FTComponent owner in circuit.Components)
                                {
                                    foreach (FTConnector other in owner.GetAllConnectors())
                                    {
                                        if (other.line == null || object.ReferenceEquals(other, via) || object.ReferenceEquals(other, via.connection))
                                        {
                                            continue;
                                        }
                                        for (int t = 1; t < other.line.GraphProps.point.Count; t++)
                                        {
                                            SegmentD segment = new SegmentD(other.line._f354a_(t - 1), other.line._f354a_(t));
                                            if (segment.IntersectsWith(new RectangleD(junctionX - 3.0, junctionY - 3.0, 6.0, 6.0)))
                                            {
                                                junctionY += 12.0;
                                                if (junctionY > via.connection.Center.Y)
                                                {
                                                    junctionY = savedY;
                                                    settled = true;
                                                    break;
                                                }
                                                settled = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            while (!settled);
                        }
                        // When the hub's position is Top, the via wire is horizontal and the hub
                        // has smaller Y than the junction, the junction is placed 12 right of the
                        // hub part's right edge.
                        if (hub._f3abc_() == FTConnector.Pos.Top && horizontal && hub.Center.Y < junctionY)
                        {
                            RectangleD hubExtent = hub.component.GraphProps.GetRealExtent();
                            junctionX = hubExtent.Right + 12.0;
                        }
                        // In a last nudge, while another wire crosses a 6 by 6 box around the
                        // junction at right angles to the split segment, the junction steps 6
                        // along the split segment: in +Y for a vertical segment and in +X for a
                        // horizontal one. Wires parallel to the split segment do not move it.
                        bool nudged = true;
                        while (nudged)
                        {
                            nudged = false;
                            foreach (FTComponent owner in circuit.Components)
                            {
                                foreach (FTConnector other in owner.GetAllConnectors())
                                {
                                    if (other.line == null || object.ReferenceEquals(other.line, splitLine))
                                    {
                                        continue;
                                    }
                                    for (int t = 1; t < other.line.GraphProps.point.Count; t++)
                                    {
                                        SegmentD segment = other.line._f354b_(t);
                                        if (!segment.IntersectsWith(new RectangleD(junctionX - 3.0, junctionY - 3.0, 6.0, 6.0)))
                                        {
                                            continue;
                                        }
                                        if (segment.IsHorizontal && splitLine._f354b_(segIndex).IsVertical)
                                        {
                                            junctionY += 6.0;
                                            nudged = true;
                                            break;
                                        }
                                        if (segment.IsVertical && splitLine._f354b_(segIndex).IsHorizontal)
                                        {
                                            junctionX += 6.0;
                                            nudged = true;
                                            break;
                                        }
                                    }
                                    if (nudged)
                                    {
                                        break;
                                    }
                                }
                                if (nudged)
                                {
                                    break;
                                }
                            }
                        }
                        // The orientation is read before InsertBranch runs, so it describes the
                        // segment as it was chosen.
                        bool splitVertical = splitLine._f354b_(segIndex).IsVertical;
                        // InsertBranch splits the line and returns the junction part, or null when it
                        // cannot split. On null the loose connector stays unconnected.
                        FTComponent junction = splitLine.InsertBranch(circuit, segIndex, junctionX, junctionY, Color.Black, SharedResources.default_line_width, LineStyle.STY_STDLINE, FTComponent.ComponentGraphics.TriConStyle.Normal, true);
                        if (junction == null)
                        {
                            continue;
                        }
                        // The loose end connects with a default black line to the first connector
                        // of layer 0 on the junction.
                        FTConnector junctionConnector = junction.GraphProps.Layers[0].LayerConnectors[0];
                        loose.Connect(null, circuit, junctionConnector, false, null, -1, null, -1, Color.Black, SharedResources.default_line_width, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, 1, 12.0, null);
                        // A Right loose end on a vertical split is rebuilt when lying right of the
                        // junction matches having smaller Y. The new line goes out by stub, then
                        // in Y to the junction's level, then across to the junction. stub is 12,
                        // plus 12 for each other connector of the same part within 6 in X and with
                        // larger Y, so two such connectors give 36 and the legs stay apart.
                        if (loose._f3abc_() == FTConnector.Pos.Right && splitVertical && (loose.Center.X > junctionConnector.Center.X == loose.Center.Y < junctionConnector.Center.Y))
                        {
                            double stub = 12.0;
                            foreach (FTConnector sibling in loose.component.GetAllConnectors())
                            {
                                if (!object.ReferenceEquals(sibling, loose) && Math.Abs(sibling.Center.X - loose.Center.X) < 6.0 && sibling.Center.Y > loose.Center.Y)
                                {
                                    stub += 12.0;
                                }
                            }
                            loose.line.GraphProps.point.Clear();
                            loose.line.GraphProps.point.Add(new PointD(0.0, 0.0));
                            loose.line.GraphProps.point.Add(new PointD(stub, 0.0));
                            loose.line.GraphProps.point.Add(new PointD(stub, junctionConnector.Center.Y - loose.Center.Y));
                            loose.line.GraphProps.point.Add(new PointD(junctionConnector.Center.X - loose.Center.X, junctionConnector.Center.Y - loose.Center.Y));
                        }
                        // Left loose ends get the same shape with a negative stub. This block and
                        // the next differ only in which X comparison is paired with the Y
                        // comparison.
                        if (loose._f3abc_() == FTConnector.Pos.Left && splitVertical && (loose.Center.X < junctionConnector.Center.X == loose.Center.Y < junctionConnector.Center.Y))
                        {
                            double stub = -12.0;
                            foreach (FTConnector sibling in loose.component.GetAllConnectors())
                            {
                                if (!object.ReferenceEquals(sibling, loose) && Math.Abs(sibling.Center.X - loose.Center.X) < 6.0 && sibling.Center.Y > loose.Center.Y)
                                {
                                    stub -= 12.0;
                                }
                            }
                            loose.line.GraphProps.point.Clear();
                            loose.line.GraphProps.point.Add(new PointD(0.0, 0.0));
                            loose.line.GraphProps.point.Add(new PointD(stub, 0.0));
                            loose.line.GraphProps.point.Add(new PointD(stub, junctionConnector.Center.Y - loose.Center.Y));
                            loose.line.GraphProps.point.Add(new PointD(junctionConnector.Center.X - loose.Center.X, junctionConnector.Center.Y - loose.Center.Y));
                        }
                        if (loose._f3abc_() == FTConnector.Pos.Left && splitVertical && (loose.Center.X > junctionConnector.Center.X == loose.Center.Y < junctionConnector.Center.Y))
                        {
                            double stub = -12.0;
                            foreach (FTConnector sibling in loose.component.GetAllConnectors())
                            {
                                if (!object.ReferenceEquals(sibling, loose) && Math.Abs(sibling.Center.X - loose.Center.X) < 6.0 && sibling.Center.Y > loose.Center.Y)
                                {
                                    stub -= 12.0;
                                }
                            }
                            loose.line.GraphProps.point.Clear();
                            loose.line.GraphProps.point.Add(new PointD(0.0, 0.0));
                            loose.line.GraphProps.point.Add(new PointD(stub, 0.0));
                            loose.line.GraphProps.point.Add(new PointD(stub, junctionConnector.Center.Y - loose.Center.Y));
                            loose.line.GraphProps.point.Add(new PointD(junctionConnector.Center.X - loose.Center.X, junctionConnector.Center.Y - loose.Center.Y));
                        }
                        // A Bottom loose end on a vertical split goes straight in Y to the
                        // junction's level and then runs across.
                        if (loose._f3abc_() == FTConnector.Pos.Bottom && splitVertical && (loose.Center.X > junctionConnector.Center.X == loose.Center.Y < junctionConnector.Center.Y))
                        {
                            loose.line.GraphProps.point.Clear();
                            loose.line.GraphProps.point.Add(new PointD(0.0, 0.0));
                            loose.line.GraphProps.point.Add(new PointD(0.0, junctionConnector.Center.Y - loose.Center.Y));
                            loose.line.GraphProps.point.Add(new PointD(junctionConnector.Center.X - loose.Center.X, junctionConnector.Center.Y - loose.Center.Y));
                        }
                        // The loose line is then routed around obstacles in the same way as the
                        // other wires.
                        PointD[] loosePoints = new PointD[loose.line.GraphProps.point.Count];
                        for (int n = 0; n < loose.line.GraphProps.point.Count; n++)
                        {
                            loosePoints[n] = loose.line._f354a_(n);
                        }
                        long looseGroupId = (loose.component._f397e_ == null) ? 0 : loose.component._f397e_.ID;
                        List<RectangleD> looseObstacles = circuit.CollectRoutingObstacles(loose, true, false, looseGroupId);
                        List<PointD> looseRoute = RouteAroundObstacles(loose.Center, junctionConnector.Center, looseObstacles, new List<PointD>(loosePoints), 0);
                        loosePoints = new PointD[looseRoute.Count];
                        for (int n = 0; n < looseRoute.Count; n++)
                        {
                            loosePoints[n] = new PointD(looseRoute[n].X - loose.Center.X, looseRoute[n].Y - loose.Center.Y);
                        }
                        loose.line.GraphProps.point = new List<PointD>(loosePoints);
                        loose.line.NormaliseRoute();
                        // The junction's connected ends are recorded under the anchor, so later
                        // members of the same hub can branch from the pieces created by the split.
                        if (!junctionBranches.ContainsKey(anchor))
                        {
                            junctionBranches[anchor] = new List<FTConnector>();
                        }
                        foreach (FTConnector junctionEnd in junction.GetAllConnectors())
                        {
                            if (junctionEnd.connection != null)
                            {
                                junctionBranches[anchor].Add(junctionEnd);
                            }
                        }
                    }
                }

                // When the drawing's left edge is above -100 and its top above -200, everything
                // moves so the top-left corner lands at (6, 6). Example: an extent starting at
                // (40, 30) moves by (-34, -24).
                RectangleD circuitBounds = circuit.GetRealExtent();
                if (circuitBounds.Left > -100.0 && circuitBounds.Top > -200.0)
                {
                    FTCircuit.ComponentList<FTComponent> allComponents = new FTCircuit.ComponentList<FTComponent>(circuit.Components.Count, circuit.basic_unit);
                    foreach (FTComponent component in circuit.Components)
                    {
                        allComponents.Add(component);
                    }
                    FTCircuit.MoveObjects(allComponents, new PointD(0.0 - circuitBounds.X + 6.0, 0.0 - circuitBounds.Y + 6.0), false);
                }

                // Compacts rows with a band 20 high that scans from Y 0 toward larger Y.
                // Horizontal wires longer than 8, as strips 6 high, and the padded extents of
                // parts on layer 1 or above, taken via _f399d_, block the band. A blocked band
                // restarts at the blocker's bottom edge.
                double rowTop = 0.0;
                double rowHeight = 20.0;
                while (true)
                {
                    circuitBounds = circuit.GetRealExtent();
                    RectangleD row = new RectangleD(0.0, rowTop, circuitBounds.Width, rowHeight);
                    double nextTop = 1E+10;
                    bool rowEmpty = true;
                    // below gathers only the parts whose padded extent starts beyond the band.
                    // nextTop is the smallest top among those parts and the wires beyond the band,
                    // or 1E+10 when nothing lies there.
                    FTCircuit.ComponentList<FTComponent> below = new FTCircuit.ComponentList<FTComponent>();
                    List<RectangleD> wires = new List<RectangleD>();
                    foreach (FTComponent component in circuit.Components)
                    {
                        foreach (FTConnector connector in component.GetAllConnectors())
                        {
                            if (connector.line == null)
                            {
                                continue;
                            }
                            for (int s = 1; s < connector.line.GraphProps.point.Count; s++)
                            {
                                SegmentD segment = connector.line._f354b_(s);
                                if (segment.IsHorizontal && segment.Length > 8.0)
                                {
                                    wires.Add(new RectangleD(Math.Min(segment.p1.X, segment.p2.X), segment.p1.Y - 3.0, segment.Length, 6.0));
                                }
                            }
                        }
                    }
                    foreach (RectangleD wire in wires)
                    {
                        if (wire.Bottom <= row.Top)
                        {
                            continue;
                        }
                        if (wire.IntersectsWith(row))
                        {
                            rowTop = wire.Bottom;
                            rowEmpty = false;
                            break;
                        }
                        if (wire.Top > row.Bottom && wire.Top < nextTop)
                        {
                            nextTop = wire.Top;
                        }
                    }
                    foreach (FTComponent component in circuit.Components)
                    {
                        if (component.GraphProps.layer < 1)
                        {
                            continue;
                        }
                        RectangleD componentBounds = component._f399d_().GraphProps.GetRealExtentWithPadding();
                        if (componentBounds.Bottom <= row.Top)
                        {
                            continue;
                        }
                        if (componentBounds.IntersectsWith(row))
                        {
                            rowTop = componentBounds.Bottom;
                            rowEmpty = false;
                            break;
                        }
                        if (componentBounds.Top > row.Bottom)
                        {
                            below.Add(component);
                            if (componentBounds.Top < nextTop)
                            {
                                nextTop = componentBounds.Top;
                            }
                        }
                    }
                    // An empty band with parts beyond it closes the gap between its top and
                    // nextTop. Example: with the band at 200 and nextTop at 260, the parts beyond
                    // move up by 60.
                    if (rowEmpty && below.Count > 0)
                    {
                        circuit.ResetAllCompPositions();
                        foreach (FTComponent component in circuit.Components)
                        {
                            foreach (FTConnector connector in component.GetAllConnectors())
                            {
                                if (connector.connection == null || connector.line == null)
                                {
                                    continue;
                                }
                                // Line points are offsets from their start connector. A line
                                // starting at or before the band's top moves its points at or
                                // beyond nextTop back by the gap. A line starting beyond nextTop
                                // moves its points at or before the band's top forward by the gap,
                                // so they stay put in the drawing once its own part has moved.
                                List<PointD> shiftedPoints = new List<PointD>(connector.line.GraphProps.point.Count);
                                shiftedPoints.Add(new PointD(0.0, 0.0));
                                if (connector.Center.Y <= row.Top)
                                {
                                    for (int s = 1; s < connector.line.GraphProps.point.Count; s++)
                                    {
                                        PointD relative = connector.line.Point(s);
                                        PointD absolute = connector.line._f354a_(s);
                                        if (absolute.Y >= nextTop)
                                        {
                                            shiftedPoints.Add(new PointD(relative.X, relative.Y + row.Top - nextTop));
                                        }
                                        else
                                        {
                                            shiftedPoints.Add(new PointD(relative.X, relative.Y));
                                        }
                                    }
                                }
                                if (connector.Center.Y > nextTop)
                                {
                                    for (int s = 1; s < connector.line.GraphProps.point.Count; s++)
                                    {
                                        PointD relative = connector.line.Point(s);
                                        PointD absolute = connector.line._f354a_(s);
                                        if (absolute.Y <= row.Top)
                                        {
                                            shiftedPoints.Add(new PointD(relative.X, relative.Y - row.Top + nextTop));
                                        }
                                        else
                                        {
                                            shiftedPoints.Add(new PointD(relative.X, relative.Y));
                                        }
                                    }
                                }
                                connector.line.GraphProps.point = shiftedPoints;
                            }
                        }
                        // After the move, StretchConnectionLines runs for every part, and the scan
                        // resumes 20 past the band's bottom.
                        FTCircuit.MoveObjects(below, new PointD(0.0, row.Top - nextTop), false);
                        foreach (FTComponent component in circuit.Components)
                        {
                            circuit.StretchConnectionLines(null, null, component);
                        }
                        rowTop = row.Bottom + rowHeight;
                    }
                    else
                    {
                        // A band in use just advances by 20. The scan ends once it passes the
                        // drawing's bottom, which is measured again each round.
                        rowTop += rowHeight;
                        if (rowTop > circuitBounds.Bottom)
                        {
                            break;
                        }
                    }
                }
                foreach (FTComponent component in circuit.Components)
                {
                    foreach (FTConnector connector in component.GetAllConnectors())
                    {
                        if (connector.line != null)
                        {
                            connector.line.NormaliseRoute();
                        }
                    }
                }
                // Connector user attributes move onto the wire. Each one is set on the connector's
                // line or, failing that, on its partner's line, and every connector's list is then
                // cleared, even when there is no line. An exception skips the remaining connectors
                // of that part.
                foreach (FTComponent component in circuit.Components)
                {
                    try
                    {
                        foreach (FTConnector connector in component.GetAllConnectors())
                        {
                            if (connector.UserAttributes != null && connector.UserAttributes.Count > 0 && connector.connection != null)
                            {
                                FTLine line = connector.line;
                                if (line == null)
                                {
                                    line = connector.connection.line;
                                }
                                if (line != null)
                                {
                                    foreach (FTComponent.ComponentAttribute attribute in connector.UserAttributes)
                                    {
                                        line.SetAttribute(attribute.name, attribute.value, attribute.comment);
                                    }
                                }
                            }
                            connector.UserAttributes = null;
                        }
                    }
                    catch
                    {
                    }
                }

                // Creates label texts for parts. Each label becomes a text part under the owner's
                // _f397e_, showing designation.attribute. It is placed at the owner's center plus
                // x_offset in X, and plus _f512_ minus 10 in Y. Labels with no part are skipped.
                foreach (XMLInOut.AttributeLabel label in attributeLabels)
                {
                    FTComponent owner = label.comp;
                    if (owner == null)
                    {
                        continue;
                    }
                    FTComponent parent = owner._f397e_;
                    FTComponent text = new FTComponent(FTObject.ObjectType.Text, parent, false);
                    RectangleD ownerExtent = owner.GraphProps.GetRealExtent();
                    text.GraphProps.origin = owner._f353c_();
                    text.GraphProps.origin.X = owner.GraphProps.center.X + label.x_offset;
                    text.GraphProps.origin.Y = owner.GraphProps.center.Y + label._f512_ - 10.0;
                    text.GraphProps.rotation = label.rotation;
                    text.GraphProps.extent.Width = 10.0;
                    text.GraphProps.extent.Height = 10.0;
                    // The text's layer follows the owner's layer when DrawingLayers._f2e4b_ is
                    // set, and the circuit's current layer otherwise.
                    text.GraphProps.layer = (circuit.DrawingLayers._f2e4b_ ? owner.GraphProps.layer : circuit.DrawingLayers.currentLayer);
                    string[] textLines = new string[1]
                    {
                        owner.designation + "." + label.attrib
                    };
                    // The horizontal alignment comes from the label when it is non-zero. Otherwise
                    // it follows the sign of x_offset: negative aligns right, positive aligns
                    // left, and zero stays centered.
                    FTComponent.ComponentGraphics.TextAlignHor halign = FTComponent.ComponentGraphics.TextAlignHor.Center;
                    if (label.halign != 0)
                    {
                        halign = label.halign;
                    }
                    else
                    {
                        if (label.x_offset < 0.0)
                        {
                            halign = FTComponent.ComponentGraphics.TextAlignHor.Right;
                        }
                        if (label.x_offset > 0.0)
                        {
                            halign = FTComponent.ComponentGraphics.TextAlignHor.Left;
                        }
                    }
                    // The text then moves clear of the owner by half the owner's width, with 10
                    // more for a right-aligned text on the left side. Example: a center X of 100,
                    // a width of 40 and an x_offset of -5 give 95 - 30 = 65.
                    if (halign == FTComponent.ComponentGraphics.TextAlignHor.Right)
                    {
                        if (label.x_offset < 0.0)
                        {
                            text.GraphProps.origin.X -= ownerExtent.Width / 2.0 + 10.0;
                        }
                        else
                        {
                            text.GraphProps.origin.X += ownerExtent.Width / 2.0;
                        }
                    }
                    if (halign == FTComponent.ComponentGraphics.TextAlignHor.Left)
                    {
                        if (label.x_offset > 0.0)
                        {
                            text.GraphProps.origin.X += ownerExtent.Width / 2.0;
                        }
                        else
                        {
                            text.GraphProps.origin.X -= ownerExtent.Width / 2.0;
                        }
                    }
                    // The vertical alignment comes from the label, or else from the sign of
                    // _f512_, but only when y_insert is non-zero. A bottom text moves half the
                    // owner's height toward smaller Y, and a top text moves half the height plus
                    // the label height toward larger Y.
                    FTComponent.ComponentGraphics.TextAlignVer valign = FTComponent.ComponentGraphics.TextAlignVer.Center;
                    if (label.valign != 0)
                    {
                        valign = label.valign;
                    }
                    else
                    {
                        if (label._f512_ < 0.0 && label.y_insert != 0.0)
                        {
                            valign = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                        }
                        if (label._f512_ > 0.0 && label.y_insert != 0.0)
                        {
                            valign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                        }
                    }
                    if (valign == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
                    {
                        text.GraphProps.origin.Y -= ownerExtent.Height / 2.0;
                    }
                    if (valign == FTComponent.ComponentGraphics.TextAlignVer.Top)
                    {
                        text.GraphProps.origin.Y += ownerExtent.Height / 2.0 + label.height;
                    }
                    // A rotated label is switched to left and top alignment only after its
                    // position is set, so the position above used the alignment computed earlier.
                    if (label.rotation > 0.0)
                    {
                        halign = FTComponent.ComponentGraphics.TextAlignHor.Left;
                        valign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                    }
                    text.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(textLines, "Arial", label.height, FontStyle.Regular, 0.0, Color.Black, halign, valign, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                    text.GraphProps.text_box._f2dd3_ = label._f2dd3_;
                    circuit.Components.Add(text);
                    // A label whose attribute ends with FTConst.ObjectID becomes the owner's
                    // designation text; others are attached under the attribute name.
                    if (label.attrib.EndsWith(FTConst.ObjectID))
                    {
                        text.attached_object = owner;
                        owner._f34ef_ = text;
                    }
                    else
                    {
                        owner._f34ed_(label.attrib, text);
                    }
                }
                // These calls run after all the label texts are added, so UpdateTextLinks sees the
                // new texts.
                FTCircuit.AddClosureParts(circuit.Components);
                FTCircuit.UpdateTextLinks(circuit, null, kb);

                // Compacts columns the same way as rows. A band 30 wide scans from X 0 toward
                // larger X, reaching from 10 before the drawing's top for twice its height.
                // Vertical wires longer than 8 and padded part extents block the band. An empty
                // band with parts beyond it pulls them back to its left edge.
                double columnLeft = 0.0;
                double columnWidth = 30.0;
                while (true)
                {
                    circuitBounds = circuit.GetRealExtent();
                    RectangleD column = new RectangleD(columnLeft, circuitBounds.Top - 10.0, columnWidth, circuitBounds.Height * 2.0);
                    double nextLeft = 1E+10;
                    bool columnEmpty = true;
                    FTCircuit.ComponentList<FTComponent> right = new FTCircuit.ComponentList<FTComponent>();
                    List<RectangleD> wires = new List<RectangleD>();
                    foreach (FTComponent component in circuit.Components)
                    {
                        foreach (FTConnector connector in component.GetAllConnectors())
                        {
                            if (connector.line == null)
                            {
                                continue;
                            }
                            for (int s = 1; s < connector.line.GraphProps.point.Count; s++)
                            {
                                SegmentD segment = connector.line._f354b_(s);
                                if (segment.IsVertical && segment.Length > 8.0)
                                {
                                    wires.Add(new RectangleD(segment.p1.X - 3.0, Math.Min(segment.p1.Y, segment.p2.Y), 6.0, segment.Length));
                                }
                            }
                        }
                    }
                    foreach (RectangleD wire in wires)
                    {
                        if (wire.Right <= column.Left)
                        {
                            continue;
                        }
                        if (wire.IntersectsWith(column))
                        {
                            // A blocked band restarts with its left edge set to the blocker's
                            // right edge minus the band width.
                            columnLeft = wire.Right - columnWidth;
                            columnEmpty = false;
                            break;
                        }
                        if (wire.Left > column.Right && wire.Left < nextLeft)
                        {
                            nextLeft = wire.Left;
                        }
                    }
                    foreach (FTComponent component in circuit.Components)
                    {
                        if (component.GraphProps.layer < 1)
                        {
                            continue;
                        }
                        RectangleD componentBounds = component._f399d_().GraphProps.GetRealExtentWithPadding();
                        if (componentBounds.Right <= column.Left)
                        {
                            continue;
                        }
                        if (componentBounds.IntersectsWith(column))
                        {
                            columnLeft = componentBounds.Right - columnWidth;
                            columnEmpty = false;
                            break;
                        }
                        if (componentBounds.Left > column.Right)
                        {
                            right.Add(component);
                            if (componentBounds.Left < nextLeft)
                            {
                                nextLeft = componentBounds.Left;
                            }
                        }
                    }
                    if (columnEmpty && right.Count > 0)
                    {
                        circuit.ResetAllCompPositions();
                        foreach (FTComponent component in circuit.Components)
                        {
                            foreach (FTConnector connector in component.GetAllConnectors())
                            {
                                if (connector.connection == null || connector.line == null)
                                {
                                    continue;
                                }
                                List<PointD> shiftedPoints = new List<PointD>(connector.line.GraphProps.point.Count);
                                shiftedPoints.Add(new PointD(0.0, 0.0));
                                // Line points shift in X as in the row pass. On lines starting at
                                // or before the band, points at or beyond nextLeft move back by
                                // the gap. On lines starting beyond nextLeft, points at or before
                                // the band's left edge move forward by the gap.
                                if (connector.Center.X <= column.Left)
                                {
                                    for (int s = 1; s < connector.line.GraphProps.point.Count; s++)
                                    {
                                        PointD relative = connector.line.Point(s);
                                        PointD absolute = connector.line._f354a_(s);
                                        if (absolute.X >= nextLeft)
                                        {
                                            shiftedPoints.Add(new PointD(relative.X + column.Left - nextLeft, relative.Y));
                                        }
                                        else
                                        {
                                            shiftedPoints.Add(new PointD(relative.X, relative.Y));
                                        }
                                    }
                                }
                                if (connector.Center.X > nextLeft)
                                {
                                    for (int s = 1; s < connector.line.GraphProps.point.Count; s++)
                                    {
                                        PointD relative = connector.line.Point(s);
                                        PointD absolute = connector.line._f354a_(s);
                                        if (absolute.X <= column.Left)
                                        {
                                            shiftedPoints.Add(new PointD(relative.X - column.Left + nextLeft, relative.Y));
                                        }
                                        else
                                        {
                                            shiftedPoints.Add(new PointD(relative.X, relative.Y));
                                        }
                                    }
                                }
                                connector.line.GraphProps.point = shiftedPoints;
                            }
                        }
                        // Parts named by _f3a9a_ on the connectors of moving parts are gathered
                        // first and added after the loop, so they move along with those parts.
                        List<FTComponent> attached = new List<FTComponent>();
                        foreach (FTComponent component in right)
                        {
                            foreach (FTConnector connector in component.GetAllConnectors())
                            {
                                if (connector._f3a9a_ != null && !right.Contains(connector._f3a9a_))
                                {
                                    attached.Add(connector._f3a9a_);
                                }
                            }
                        }
                        right.AddRange(attached);
                        FTCircuit.MoveObjects(right, new PointD(column.Left - nextLeft, 0.0), false);
                        foreach (FTComponent component in circuit.Components)
                        {
                            circuit.StretchConnectionLines(null, null, component);
                        }
                        // After a move, the scan resumes 30 past the band's right edge.
                        columnLeft = column.Right + columnWidth;
                    }
                    else
                    {
                        columnLeft += columnWidth;
                        if (columnLeft > circuitBounds.Right)
                        {
                            break;
                        }
                    }
                }
                foreach (FTComponent component in circuit.Components)
                {
                    foreach (FTConnector connector in component.GetAllConnectors())
                    {
                        if (connector.line != null)
                        {
                            connector.line.NormaliseRoute();
                        }
                    }
                }

                // Parts docked ADJ_SMART_LEFT with no connected Top or Bottom connector slide
                // sideways so that a Left connector lines up with the Right connector it joins on
                // a part further left, when both share a Y within 1. The whole group found by
                // CollectConnectedComponents moves with the part.
                foreach (FTComponent component in circuit.Components)
                {
                    bool hasVertical = false;
                    foreach (FTConnector connector in component.GetAllConnectors())
                    {
                        if (connector.connection != null && connector.component != null && (connector._f3abc_() == FTConnector.Pos.Top || connector._f3abc_() == FTConnector.Pos.Bottom))
                        {
                            hasVertical = true;
                            break;
                        }
                    }
                    if (hasVertical)
                    {
                        continue;
                    }
                    foreach (FTConnector connector in component.GetAllConnectors())
                    {
                        if (connector.connection == null || connector.component == null)
                        {
                            continue;
                        }
                        FTConnector target = connector.connection;
                        if (component.GraphProps.origin.X > target.component.GraphProps.origin.X && connector._f3abc_() == FTConnector.Pos.Left && target._f3abc_() == FTConnector.Pos.Right && component.GraphProps.dock == ADJUSTMENTTYPE.ADJ_SMART_LEFT)
                        {
                            if (!(Math.Abs(target.Center.Y - connector.Center.Y) < 1.0))
                            {
                                continue;
                            }
                            // shift brings the connector onto its partner: a partner at 300 and a
                            // connector at 340 give -40. Each distinct _f399d_ component in the
                            // group moves once, keyed by ID, and only the first qualifying
                            // connector is used.
                            double shift = target.Center.X - connector.Center.X;
                            List<FTComponent> chain = CollectConnectedComponents(component, components);
                            if (chain == null)
                            {
                                continue;
                            }
                            Dictionary<long, FTComponent> shifted = new Dictionary<long, FTComponent>();
                            foreach (FTComponent linked in chain)
                            {
                                FTComponent root = linked._f399d_();
                                if (!shifted.ContainsKey(root.ID))
                                {
                                    root.UpdatePosition(shift, 0.0);
                                    shifted.Add(root.ID, root);
                                }
                            }
                            break;
                        }
                    }
                }

                // Creates label texts for wires. The line comes from the label, from its
                // connector, or from that connector's partner, and each line ID is handled once.
                // The text is then built for line.connector.line, which needs at least two points.
                Dictionary<long, bool> handledLines = new Dictionary<long, bool>();
                foreach (XMLInOut.AttributeLabel label in attributeLabels)
                {
                    try
                    {
                        FTLine line = label.line;
                        if (line == null && label.con != null)
                        {
                            line = label.con.line;
                            if (line == null)
                            {
                                line = label.con.connection.line;
                            }
                        }
                        if (line == null || handledLines.ContainsKey(line.ID))
                        {
                            continue;
                        }
                        handledLines.Add(line.ID, true);
                        if (line.connector == null || line.connector.line == null)
                        {
                            continue;
                        }
                        line = line.connector.line;
                        if (line.GraphProps.point == null || line.GraphProps.point.Count <= 1)
                        {
                            continue;
                        }
                        FTComponent owner = line.connector.component;
                        int layer = line.GraphProps.layer;
                        FTComponent parent = null;
                        if (owner != null)
                        {
                            parent = owner._f397e_;
                        }
                        FTComponent text = new FTComponent(FTObject.ObjectType.Text, parent, false);
                        FTComponent.ComponentGraphics.TextAlignHor lineAlign;
                        double angle;
                        // _f353c_ supplies the text origin and an angle that becomes the text's
                        // rotation. The alignment is fixed at center and top.
                        text.GraphProps.origin = line._f353c_(out lineAlign, out angle, 0, 0.0);
                        text.GraphProps.rotation = angle;
                        text.GraphProps.extent.Width = 10.0;
                        text.GraphProps.extent.Height = 10.0;
                        text.GraphProps.layer = (circuit.DrawingLayers._f2e4b_ ? layer : circuit.DrawingLayers.currentLayer);
                        string[] textLines = new string[1]
                        {
                            line.designation + "." + label.attrib
                        };
                        FTComponent.ComponentGraphics.TextAlignHor halign = FTComponent.ComponentGraphics.TextAlignHor.Center;
                        FTComponent.ComponentGraphics.TextAlignVer valign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                        text.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(textLines, "Arial", label.height, FontStyle.Regular, 0.0, Color.Black, halign, valign, FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                        circuit.Components.Add(text);
                        // As with part labels, the ObjectID suffix makes the text the line's
                        // _f34ef_ and attaches it to the line's part. Other names are attached
                        // through _f34ed_ under the attribute name.
                        if (label.attrib.EndsWith(FTConst.ObjectID))
                        {
                            text.attached_object = owner;
                            line._f34ef_ = text;
                        }
                        else
                        {
                            line._f34ed_(label.attrib, text);
                        }
                    }
                    catch
                    {
                    }
                }
                FTCircuit.UpdateTextLinks(circuit, null, kb);

                // Lists all six orders of three indices, so every choice of which end plays first,
                // second and third is tried.
                int[,] permutations = new int[6, 3]
                {
                    { 0, 1, 2 },
                    { 0, 2, 1 },
                    { 1, 0, 2 },
                    { 1, 2, 0 },
                    { 2, 0, 1 },
                    { 2, 1, 0 }
                };
                // Runs up to 100 cleanup rounds on parts of type _e164_ with exactly three
                // connected ends. When the first and third far connectors form the closest pair
                // and sit level, the third link is remade from a new junction on the first wire.
                // Any change restarts the scan, because components has changed.
                int cleanupRound = 0;
                while (cleanupRound++ < 100)
                {
                    bool restart = false;
                    foreach (FTComponent component in components)
                    {
                        if (component.ClassType != FTObject.ObjectType._e164_)
                        {
                            continue;
                        }
                        try
                        {
                            List<FTConnector> ends = component.GetConnectedConnectors();
                            if (ends.Count != 3)
                            {
                                continue;
                            }
                            for (int p = 0; p < permutations.GetLength(0) && !restart; p++)
                            {
                                FTConnector first = ends[permutations[p, 0]];
                                FTConnector second = ends[permutations[p, 1]];
                                FTConnector third = ends[permutations[p, 2]];
                                FTConnector firstTarget = first.connection;
                                FTConnector secondTarget = second.connection;
                                FTConnector thirdTarget = third.connection;
                                // When the third end leads to another _e164_ part, the far
                                // connector used instead is the first Left connector found beyond
                                // that part, on a part of another type.
                                if (thirdTarget.component.ClassType == FTObject.ObjectType._e164_)
                                {
                                    foreach (FTConnector end in thirdTarget.component.GetConnectedConnectors())
                                    {
                                        if (end.connection.component.ClassType != FTObject.ObjectType._e164_ && end.connection._f3abc_() == FTConnector.Pos.Left)
                                        {
                                            thirdTarget = end.connection;
                                            break;
                                        }
                                    }
                                }
                                FTLine firstLine = (first.line != null) ? first.line : first.connection.line;
                                double firstSecond = FTCompare.Distance(firstTarget.Center, secondTarget.Center);
                                double firstThird = FTCompare.Distance(firstTarget.Center, thirdTarget.Center);
                                double secondThird = FTCompare.Distance(secondTarget.Center, thirdTarget.Center);
                                // The change needs all of the following: the third target's
                                // position is Left, the first and third targets are the closest
                                // pair of the three, the first target lies left of the third, both
                                // share a Y within 2, and the first wire has at least two points.
                                if (thirdTarget._f3abc_() != FTConnector.Pos.Left || !(firstThird < firstSecond) || !(firstThird < secondThird) || !(firstTarget.Center.X < thirdTarget.Center.X) || !(Math.Abs(firstTarget.Center.Y - thirdTarget.Center.Y) < 2.0) || firstLine.GraphProps.point.Count <= 1)
                                {
                                    continue;
                                }
                                // The new junction goes on the first vertical segment of the first
                                // wire that passes 12 beyond the bottom of the first target's
                                // part, strictly between the segment's ends.
                                for (int s = 1; s < firstLine.GraphProps.point.Count; s++)
                                {
                                    SegmentD part = firstLine._f354b_(s);
                                    if (!part.IsVertical)
                                    {
                                        continue;
                                    }
                                    PointD splitPoint = new PointD(part.p1.X, firstTarget.component.GraphProps.GetRealExtent().Bottom + 12.0);
                                    if (!(splitPoint.Y > Math.Min(part.p1.Y, part.p2.Y)) || !(splitPoint.Y < Math.Max(part.p1.Y, part.p2.Y)))
                                    {
                                        continue;
                                    }
                                    FTComponent newJunction = firstLine.InsertBranch(circuit, s, splitPoint.X, splitPoint.Y, Color.Black, SharedResources.default_line_width, LineStyle.STY_STDLINE, FTComponent.ComponentGraphics.TriConStyle.Normal, true);
                                    if (newJunction == null)
                                    {
                                        continue;
                                    }
                                    // The third target is disconnected and then reconnected to the
                                    // new junction by a two-leg route: first in Y to the
                                    // junction's level, then across.
                                    FTComponent oldOwner = thirdTarget.connection.component;
                                    thirdTarget.Disconnect();
                                    PointD[] path = new PointD[3];
                                    path[0] = new PointD(0.0, 0.0);
                                    path[1] = new PointD(0.0, newJunction.GraphProps.center.Y - thirdTarget.Center.Y);
                                    path[2] = new PointD(newJunction.GraphProps.center.X - thirdTarget.Center.X, newJunction.GraphProps.center.Y - thirdTarget.Center.Y);
                                    thirdTarget.Connect(newJunction.GetFirstMarkedConnector(), path, true, false);
                                    // If the old owner is an _e164_ part left with two connected
                                    // ends, _f3304_ is called on those ends. Either way the old
                                    // owner is removed from components, and setting restart ends
                                    // the permutation loop.
                                    if (oldOwner.ClassType == FTObject.ObjectType._e164_)
                                    {
                                        List<FTConnector> remaining = oldOwner.GetConnectedConnectors();
                                        if (remaining.Count == 2)
                                        {
                                            oldOwner._f3304_(remaining[0], remaining[1]);
                                        }
                                    }
                                    components.Remove(oldOwner);
                                    restart = true;
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                        if (restart)
                        {
                            break;
                        }
                    }
                    if (!restart)
                    {
                        break;
                    }
                }

                // Parts docked ADJ_RIGHT, together with what CollectComponentsInColumn collects, move right to close
                // the first level Right-to-Left link. When no such link exists the shift stays 0.
                foreach (FTComponent component in components)
                {
                    if (component.GraphProps.dock != ADJUSTMENTTYPE.ADJ_RIGHT)
                    {
                        continue;
                    }
                    List<FTComponent> attached = new List<FTComponent>();
                    component.CollectComponentsInColumn(circuit, attached);
                    double shift = 0.0;
                    foreach (FTConnector connector in component.GetAllConnectors())
                    {
                        if (connector.connection != null && connector.Center.X < connector.connection.Center.X && connector._f3abc_() == FTConnector.Pos.Right && connector.connection._f3abc_() == FTConnector.Pos.Left && Math.Abs(connector.Center.Y - connector.connection.Center.Y) < 1.0)
                        {
                            shift = connector.connection.Center.X - connector.Center.X;
                            break;
                        }
                    }
                    // Every collected part moves by the same shift, and only the parts that
                    // CollectComponentsInColumn put in the list are moved.
                    foreach (FTComponent linked in attached)
                    {
                        linked.UpdatePosition(shift, 0.0);
                    }
                }
                // Connectors whose line has the _f34d2_ flag, which was copied from the replaced
                // lines earlier, are disconnected. An exception skips the remaining connectors of
                // that part.
                foreach (FTComponent component in circuit.Components)
                {
                    try
                    {
                        foreach (FTConnector connector in component.GetAllConnectors())
                        {
                            if (connector.line != null && connector.line._f34d2_)
                            {
                                connector.Disconnect();
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Handles small single-link parts. A top-level part with _f3a50_ equal to 1,
                // narrower than 13 and with exactly one connected end qualifies when that end is a
                // Top connector with larger Y than the Bottom connector it joins. Such a part
                // drops its wire and moves onto that connector. Example: an own connector at (105,
                // 220) and a target at (100, 180) move the part by (-5, -40).
                foreach (FTComponent component in circuit.Components)
                {
                    if (component.GroupParent != null || component._f3a50_ != 1)
                    {
                        continue;
                    }
                    RectangleD componentExtent = component.GraphProps.GetRealExtent();
                    if (!(componentExtent.Width < 13.0))
                    {
                        continue;
                    }
                    List<FTConnector> ends = component.GetConnectedConnectors();
                    if (ends == null || ends.Count != 1)
                    {
                        continue;
                    }
                    FTConnector own = ends[0];
                    FTConnector target = own.connection;
                    if (target == null || !(own.Center.Y > target.Center.Y) || own._f3abc_() != FTConnector.Pos.Top || target._f3abc_() != FTConnector.Pos.Bottom)
                    {
                        continue;
                    }
                    own.line = null;
                    target.line = null;
                    component.UpdatePosition(0.0 - own.Center.X + target.Center.X, 0.0 - own.Center.Y + target.Center.Y);
                    // The moved part joins the target part's group if there is one, and the
                    // target's connection is then cleared.
                    if (target.component.GroupParent != null)
                    {
                        target.component.GroupParent.group_members.Add(component);
                        component.GroupParent = target.component.GroupParent;
                    }
                    target.connection = null;
                }
                // Every wire is routed around obstacles once more, because the steps above moved
                // parts and removed lines.
                foreach (FTComponent component in circuit.Components)
                {
                    foreach (FTConnector connector in component.GetAllConnectors())
                    {
                        if (connector.line == null)
                        {
                            continue;
                        }
                        long groupId = (connector.component._f397e_ == null) ? 0 : connector.component._f397e_.ID;
                        List<RectangleD> obstacles = circuit.CollectRoutingObstacles(connector, true, false, groupId);
                        PointD[] points = new PointD[connector.line.GraphProps.point.Count];
                        for (int n = 0; n < connector.line.GraphProps.point.Count; n++)
                        {
                            points[n] = connector.line._f354a_(n);
                        }
                        List<PointD> route = RouteAroundObstacles(connector.Center, connector.connection.Center, obstacles, new List<PointD>(points), 0);
                        points = new PointD[route.Count];
                        for (int n = 0; n < route.Count; n++)
                        {
                            points[n] = new PointD(route[n].X - connector.Center.X, route[n].Y - connector.Center.Y);
                        }
                        connector.line.GraphProps.point = new List<PointD>(points);
                        connector.line.NormaliseRoute();
                    }
                }
                // Moves free-standing texts off wires. Each wire segment crossing a text's box
                // pulls the nearer box edge to 2 beyond the segment, and the text then moves by
                // how far the top-left corner moved. Example: a box from Y 100 to 112 and a
                // horizontal wire at 102 move the top edge to 104, so the text moves 4 in +Y.
                // Moving the bottom or right edge does not move the text.
                foreach (FTComponent component in circuit.Components)
                {
                    try
                    {
                        if (component.ClassType == FTObject.ObjectType.Text && component.GroupParent == null)
                        {
                            RectangleD box = component.GraphProps.GetRealExtent();
                            PointD corner = new PointD(box.Left, box.Top);
                            foreach (FTComponent other in circuit.Components)
                            {
                                foreach (FTConnector connector in other.GetAllConnectors())
                                {
                                    if (connector.line == null)
                                    {
                                        continue;
                                    }
                                    for (int s = 1; s < connector.line.GraphProps.point.Count; s++)
                                    {
                                        SegmentD segment = connector.line._f354b_(s);
                                        if (!segment.IntersectsWith(box))
                                        {
                                            continue;
                                        }
                                        if (segment.IsHorizontal)
                                        {
                                            if (Math.Abs(segment.p1.Y - box.Top) < Math.Abs(segment.p1.Y - box.Bottom))
                                            {
                                                box.Top = segment.p1.Y + 2.0;
                                            }
                                            else
                                            {
                                                box.Bottom = segment.p1.Y - 2.0;
                                            }
                                        }
                                        if (segment.IsVertical)
                                        {
                                            if (Math.Abs(segment.p1.X - box.Left) < Math.Abs(segment.p1.X - box.Right))
                                            {
                                                box.Left = segment.p1.X + 2.0;
                                            }
                                            else
                                            {
                                                box.Right = segment.p1.X - 2.0;
                                            }
                                        }
                                    }
                                }
                            }
                            component.GraphProps.origin.X += box.Left - corner.X;
                            component.GraphProps.origin.Y += box.Top - corner.Y;
                        }
                    }
                    catch
                    {
                    }
                }

                // freeAreas starts as the whole drawing and is split around non-text parts until
                // no area wider than 100 and taller than 10 overlaps one. A part's extent is
                // shrunk by 2 for the overlap test and then grown by 4, which leaves a margin of
                // 2. Example: an area from (0,0) to (400,100) split by a part spanning X 100 to
                // 160 and Y 40 to 60 becomes a strip before Y 38, a strip after Y 62, and side
                // pieces before X 98 and after X 162 between Y 38 and 62.
                List<RectangleD> freeAreas = new List<RectangleD>();
                freeAreas.Add(circuit.GetRealExtent());
                bool areaSplit = true;
                while (areaSplit)
                {
                    areaSplit = false;
                    foreach (RectangleD area in freeAreas)
                    {
                        if (!(area.Width > 100.0) || !(area.Height > 10.0))
                        {
                            continue;
                        }
                        foreach (FTComponent component in circuit.Components)
                        {
                            if (component.ClassType == FTObject.ObjectType.Text)
                            {
                                continue;
                            }
                            RectangleD blocked = component.GraphProps.GetRealExtent();
                            blocked.Inflate(-2.0, -2.0);
                            if (!area.IntersectsWith(blocked))
                            {
                                continue;
                            }
                            blocked.Inflate(4.0, 4.0);
                            // The area is removed inside the foreach, and the code then breaks out
                            // of both loops, so the scan starts over on the changed list.
                            freeAreas.Remove(area);
                            if (blocked.Top >= area.Top)
                            {
                                freeAreas.Add(new RectangleD(new PointD(area.Left, area.Top), new PointD(area.Right, blocked.Top)));
                            }
                            if (blocked.Bottom <= area.Bottom)
                            {
                                freeAreas.Add(new RectangleD(new PointD(area.Left, blocked.Bottom), new PointD(area.Right, area.Bottom)));
                            }
                            if (blocked.Left >= area.Left)
                            {
                                freeAreas.Add(new RectangleD(new PointD(area.Left, Math.Max(area.Top, blocked.Top)), new PointD(blocked.Left, Math.Min(area.Bottom, blocked.Bottom))));
                            }
                            if (blocked.Right <= area.Right)
                            {
                                freeAreas.Add(new RectangleD(new PointD(blocked.Right, Math.Max(area.Top, blocked.Top)), new PointD(area.Right, Math.Min(area.Bottom, blocked.Bottom))));
                            }
                            areaSplit = true;
                            break;
                        }
                        if (areaSplit)
                        {
                            break;
                        }
                    }
                }
                // Unrotated texts attached to a line move in Y to the center of the first free
                // area their box overlaps. If none overlaps but areas exist, origin Y becomes the
                // box's center Y, set at the first area checked, because that value is the same
                // for every area.
                foreach (FTComponent component in circuit.Components)
                {
                    if (component.ClassType != FTObject.ObjectType.Text || component.attached_object == null || !(component.attached_object is FTLine) || !FTCompare._f4083_(component.GraphProps.rotation))
                    {
                        continue;
                    }
                    RectangleD box = component.GraphProps.GetRealExtent();
                    double newY = component.GraphProps.origin.Y;
                    double oldY = newY;
                    double bestDistance = double.MaxValue;
                    foreach (RectangleD area in freeAreas)
                    {
                        if (box.IntersectsWith(area))
                        {
                            newY = area.Center.Y;
                            break;
                        }
                        if (Math.Abs(box.Center.Y - oldY) < bestDistance)
                        {
                            newY = box.Center.Y;
                            bestDistance = Math.Abs(newY - oldY);
                        }
                    }
                    component.GraphProps.origin.Y = newY;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gathers start and every part reachable from it through connector._f3aab_ within comps.
        /// Each round rescans the whole collected set, and rounds continue until one finds nothing
        /// new. Parts are keyed by ID, so each appears once. Returns null if an exception occurs.
        /// </summary>
        private static List<FTComponent> CollectConnectedComponents(FTComponent start, FTCircuit.ComponentList<FTComponent> comps)
        {
            try
            {
                Dictionary<long, FTComponent> collected = new Dictionary<long, FTComponent>();
                collected.Add(start.ID, start);
                List<FTComponent> found = new List<FTComponent>();
                while (true)
                {
                    found.Clear();
                    foreach (long id in collected.Keys)
                    {
                        foreach (FTConnector connector in collected[id].GetAllConnectors())
                        {
                            List<FTConnector> shared = connector._f3aab_(comps);
                            if (shared == null)
                            {
                                continue;
                            }
                            foreach (FTConnector other in shared)
                            {
                                if (!collected.ContainsKey(other.component.ID))
                                {
                                    found.Add(other.component);
                                }
                            }
                        }
                    }
                    if (found.Count <= 0)
                    {
                        break;
                    }
                    foreach (FTComponent component in found)
                    {
                        if (!collected.ContainsKey(component.ID))
                        {
                            collected.Add(component.ID, component);
                        }
                    }
                }
                return new List<FTComponent>(collected.Values);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Counts the segments of a polyline that cross at least one obstacle, each segment
        /// counting at most once, so a four-point path scores from 0 to 3. For a vertical segment,
        /// obstacles shorter than 8 are ignored; for a horizontal one, obstacles narrower than 8
        /// are.
        /// </summary>
        private static int CountObstacleHits(List<PointD> points, List<RectangleD> obstacles)
        {
            int hits = 0;
            try
            {
                for (int i = 1; i < points.Count; i++)
                {
                    SegmentD segment = new SegmentD(points[i - 1], points[i]);
                    foreach (RectangleD obstacle in obstacles)
                    {
                        if (!(obstacle.IntersectsWith(segment) > 0.0))
                        {
                            continue;
                        }
                        if (segment.IsVertical && obstacle.Height < 8.0)
                        {
                            continue;
                        }
                        if (segment.IsHorizontal && obstacle.Width < 8.0)
                        {
                            continue;
                        }
                        hits++;
                        break;
                    }
                }
            }
            catch
            {
            }
            return hits;
        }

        /// <summary>
        /// Sums the straight distances between consecutive points and divides by 10;
        /// RouteAroundObstacles adds this to the scores of horizontal detours. A path through
        /// (0,0), (0,50) and (30,50) scores 8.
        /// </summary>
        private static double GetPathLengthScore(List<PointD> points)
        {
            double length = 0.0;
            try
            {
                for (int i = 1; i < points.Count; i++)
                {
                    PointD from = points[i - 1];
                    PointD to = points[i];
                    length += FTCompare.Distance(from, to);
                }
            }
            catch
            {
            }
            return length / 10.0;
        }

        /// <summary>
        /// Bends a polyline from p1 to p2 around obstacles by inserting detour points; points are
        /// in circuit coordinates. The list passed in may be changed and returned. For a full
        /// crossing, detours are tried on both sides at gaps 6 and 12, each refined by a recursive
        /// call one level deeper. The first candidate scoring under 100 is returned, and otherwise
        /// the best one. Recursion stops past depth 6, and the loop stops past 100 points.
        /// </summary>
        public static List<PointD> RouteAroundObstacles(PointD p1, PointD p2, List<RectangleD> obstacles, List<PointD> points, int depth)
        {
            try
            {
                if (depth > 6)
                {
                    return points;
                }
                // With fewer than two points, a four-point route is appended: in Y from p1 to the
                // middle Y, across to p2's X, then to p2. For p1 at (0,0) and p2 at (40,100) this
                // gives (0,0), (0,50), (40,50) and (40,100).
                if (points.Count < 2)
                {
                    points.Add(p1);
                    points.Add(new PointD(p1.X, (p1.Y + p2.Y) / 2.0));
                    points.Add(new PointD(p2.X, (p1.Y + p2.Y) / 2.0));
                    points.Add(p2);
                }
                bool restart;
                do
                {
                    restart = false;
                    if (points.Count > 100)
                    {
                        return points;
                    }
                    for (int i = 1; i < points.Count && !restart; i++)
                    {
                        SegmentD segment = new SegmentD(points[i - 1], points[i]);
                        foreach (RectangleD obstacle in obstacles)
                        {
                            // The test uses each obstacle shrunk by 2 on every side, so a wire
                            // that only touches an edge does not count, while detour points are
                            // measured from the full obstacle.
                            RectangleD inner = obstacle;
                            inner.Inflate(-2.0, -2.0);
                            if (!(inner.IntersectsWith(segment) > 0.0))
                            {
                                continue;
                            }
                            if (segment.IsVertical)
                            {
                                if (obstacle.Height < 8.0)
                                {
                                    continue;
                                }
                                // A vertical segment running toward larger Y through the whole
                                // obstacle is tried around the obstacle's left and right sides.
                                // Four points are inserted: one just before the obstacle, two
                                // corners beside it and one just past it. The score is 100 per hit
                                // plus the point count, so a clear path of 12 points scores 12 and
                                // is returned at once.
                                if (segment.p1.Y <= obstacle.Top && segment.p2.Y >= obstacle.Bottom)
                                {
                                    double bestScore = double.MaxValue;
                                    List<PointD> best = points;
                                    List<PointD> viaLeft = new List<PointD>(points);
                                    List<PointD> viaRight = new List<PointD>(points);
                                    for (double gap = 6.0; gap < 18.0; gap += 6.0)
                                    {
                                        PointD above = new PointD(segment.p1.X, obstacle.Top - gap);
                                        PointD leftTop = new PointD(obstacle.Left - gap, obstacle.Top - gap);
                                        PointD leftBottom = new PointD(obstacle.Left - gap, obstacle.Bottom + gap);
                                        PointD rightTop = new PointD(obstacle.Right + gap, obstacle.Top - gap);
                                        PointD rightBottom = new PointD(obstacle.Right + gap, obstacle.Bottom + gap);
                                        PointD below = new PointD(segment.p1.X, obstacle.Bottom + gap);
                                        viaLeft.Clear();
                                        viaLeft.AddRange(points);
                                        viaRight.Clear();
                                        viaRight.AddRange(points);
                                        viaLeft.InsertRange(i, new PointD[4] { above, leftTop, leftBottom, below });
                                        viaRight.InsertRange(i, new PointD[4] { above, rightTop, rightBottom, below });
                                        viaLeft = RouteAroundObstacles(p1, p2, obstacles, viaLeft, depth + 1);
                                        viaRight = RouteAroundObstacles(p1, p2, obstacles, viaRight, depth + 1);
                                        double leftScore = CountObstacleHits(viaLeft, obstacles) * 100 + viaLeft.Count;
                                        double rightScore = CountObstacleHits(viaRight, obstacles) * 100 + viaRight.Count;
                                        if (leftScore < bestScore)
                                        {
                                            if (leftScore < 100.0)
                                            {
                                                return viaLeft;
                                            }
                                            bestScore = leftScore;
                                            best = new List<PointD>(viaLeft);
                                        }
                                        if (rightScore < bestScore)
                                        {
                                            if (rightScore < 100.0)
                                            {
                                                return viaRight;
                                            }
                                            bestScore = rightScore;
                                            best = new List<PointD>(viaRight);
                                        }
                                    }
                                    return best;
                                }
                                // A vertical segment running through the obstacle toward smaller Y
                                // gets the same treatment, with the points in reverse order.
                                if (segment.p1.Y >= obstacle.Bottom && segment.p2.Y <= obstacle.Top)
                                {
                                    double bestScore = double.MaxValue;
                                    List<PointD> best = points;
                                    List<PointD> viaLeft = new List<PointD>(points);
                                    List<PointD> viaRight = new List<PointD>(points);
                                    for (double gap = 6.0; gap < 18.0; gap += 6.0)
                                    {
                                        PointD below = new PointD(segment.p1.X, obstacle.Bottom + gap);
                                        PointD rightBottom = new PointD(obstacle.Right + gap, obstacle.Bottom + gap);
                                        PointD rightTop = new PointD(obstacle.Right + gap, obstacle.Top - gap);
                                        PointD leftBottom = new PointD(obstacle.Left - gap, obstacle.Bottom + gap);
                                        PointD leftTop = new PointD(obstacle.Left - gap, obstacle.Top - gap);
                                        PointD above = new PointD(segment.p1.X, obstacle.Top - gap);
                                        viaLeft.Clear();
                                        viaLeft.AddRange(points);
                                        viaRight.Clear();
                                        viaRight.AddRange(points);
                                        viaLeft.InsertRange(i, new PointD[4] { below, leftBottom, leftTop, above });
                                        viaRight.InsertRange(i, new PointD[4] { below, rightBottom, rightTop, above });
                                        viaLeft = RouteAroundObstacles(p1, p2, obstacles, viaLeft, depth + 1);
                                        viaRight = RouteAroundObstacles(p1, p2, obstacles, viaRight, depth + 1);
                                        double leftScore = CountObstacleHits(viaLeft, obstacles) * 100 + viaLeft.Count;
                                        double rightScore = CountObstacleHits(viaRight, obstacles) * 100 + viaRight.Count;
                                        if (leftScore < bestScore)
                                        {
                                            if (leftScore < 100.0)
                                            {
                                                return viaLeft;
                                            }
                                            bestScore = leftScore;
                                            best = new List<PointD>(viaLeft);
                                        }
                                        if (rightScore < bestScore)
                                        {
                                            if (rightScore < 100.0)
                                            {
                                                return viaRight;
                                            }
                                            bestScore = rightScore;
                                            best = new List<PointD>(viaRight);
                                        }
                                    }
                                    return best;
                                }
                                if (!(segment.p1.Y >= obstacle.Bottom) || !(segment.p1.Y <= obstacle.Top) || !(segment.p2.Y >= obstacle.Bottom) || !(segment.p2.Y <= obstacle.Top))
                                {
                                    // A vertical segment that enters from the smaller-Y side and
                                    // ends inside the obstacle, followed by a horizontal segment
                                    // ending on its left or right, has its end point replaced by
                                    // three points. These are 6 before the obstacle, the near
                                    // corner, and a point beside the obstacle at the old end's Y.
                                    // The scan then restarts.
                                    if (i + 1 < points.Count && segment.p1.Y <= obstacle.Top && segment.p1.Y < segment.p2.Y && segment.p2.Y <= obstacle.Bottom)
                                    {
                                        SegmentD next = new SegmentD(points[i], points[i + 1]);
                                        if (next.IsHorizontal && next.p2.X <= obstacle.Left)
                                        {
                                            PointD above = new PointD(segment.p1.X, obstacle.Top - 6.0);
                                            PointD corner = new PointD(obstacle.Left - 6.0, obstacle.Top - 6.0);
                                            PointD side = new PointD(obstacle.Left - 6.0, segment.p2.Y);
                                            points.RemoveAt(i);
                                            points.InsertRange(i, new PointD[3] { above, corner, side });
                                            restart = true;
                                            break;
                                        }
                                        if (next.IsHorizontal && next.p2.X >= obstacle.Right)
                                        {
                                            PointD above = new PointD(segment.p1.X, obstacle.Top - 6.0);
                                            PointD corner = new PointD(obstacle.Right + 6.0, obstacle.Top - 6.0);
                                            PointD side = new PointD(obstacle.Right + 6.0, segment.p2.Y);
                                            points.RemoveAt(i);
                                            points.InsertRange(i, new PointD[3] { above, corner, side });
                                            restart = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            // The horizontal checks apply only to horizontal segments and to
                            // obstacles at least 8 wide.
                            if (!segment.IsHorizontal || obstacle.Width < 8.0)
                            {
                                continue;
                            }
                            // A horizontal segment crossing the whole obstacle toward larger X is
                            // tried over and under it. Here each hit costs 1000 and the length
                            // score is added, so a clear path of length 300 with 10 points scores
                            // 40 and is returned at once.
                            if (segment.p1.X <= obstacle.Left && segment.p2.X >= obstacle.Right)
                            {
                                double bestScore = double.MaxValue;
                                List<PointD> best = points;
                                List<PointD> viaTop = new List<PointD>(points);
                                List<PointD> viaBottom = new List<PointD>(points);
                                for (double gap = 6.0; gap < 18.0; gap += 6.0)
                                {
                                    PointD leftSide = new PointD(obstacle.Left - gap, segment.p1.Y);
                                    PointD leftTop = new PointD(obstacle.Left - gap, obstacle.Top - gap);
                                    PointD rightTop = new PointD(obstacle.Right + gap, obstacle.Top - gap);
                                    PointD leftBottom = new PointD(obstacle.Left - gap, obstacle.Bottom + gap);
                                    PointD rightBottom = new PointD(obstacle.Right + gap, obstacle.Bottom + gap);
                                    PointD rightSide = new PointD(obstacle.Right + gap, segment.p1.Y);
                                    viaTop.Clear();
                                    viaTop.AddRange(points);
                                    viaBottom.Clear();
                                    viaBottom.AddRange(points);
                                    viaTop.InsertRange(i, new PointD[4] { leftSide, leftTop, rightTop, rightSide });
                                    viaBottom.InsertRange(i, new PointD[4] { leftSide, leftBottom, rightBottom, rightSide });
                                    viaTop = RouteAroundObstacles(p1, p2, obstacles, viaTop, depth + 1);
                                    viaBottom = RouteAroundObstacles(p1, p2, obstacles, viaBottom, depth + 1);
                                    double topScore = CountObstacleHits(viaTop, obstacles) * 1000 + GetPathLengthScore(viaTop) + viaTop.Count;
                                    double bottomScore = CountObstacleHits(viaBottom, obstacles) * 1000 + GetPathLengthScore(viaBottom) + viaBottom.Count;
                                    if (topScore < bestScore)
                                    {
                                        if (topScore < 100.0)
                                        {
                                            return viaTop;
                                        }
                                        bestScore = topScore;
                                        best = new List<PointD>(viaTop);
                                    }
                                    if (bottomScore < bestScore)
                                    {
                                        if (bottomScore < 100.0)
                                        {
                                            return viaBottom;
                                        }
                                        bestScore = bottomScore;
                                        best = new List<PointD>(viaBottom);
                                    }
                                }
                                return best;
                            }
                            // The mirror case, toward smaller X, inserts the same points in
                            // reverse order.
                            if (segment.p1.X >= obstacle.Right && segment.p2.X <= obstacle.Left)
                            {
                                double bestScore = double.MaxValue;
                                List<PointD> best = points;
                                List<PointD> viaTop = new List<PointD>(points);
                                List<PointD> viaBottom = new List<PointD>(points);
                                for (double gap = 6.0; gap < 18.0; gap += 6.0)
                                {
                                    PointD rightSide = new PointD(obstacle.Right + gap, segment.p1.Y);
                                    PointD rightTop = new PointD(obstacle.Right + gap, obstacle.Top - gap);
                                    PointD leftTop = new PointD(obstacle.Left - gap, obstacle.Top - gap);
                                    PointD rightBottom = new PointD(obstacle.Right + gap, obstacle.Bottom + gap);
                                    PointD leftBottom = new PointD(obstacle.Left - gap, obstacle.Bottom + gap);
                                    PointD leftSide = new PointD(obstacle.Left - gap, segment.p1.Y);
                                    viaTop.Clear();
                                    viaTop.AddRange(points);
                                    viaBottom.Clear();
                                    viaBottom.AddRange(points);
                                    viaTop.InsertRange(i, new PointD[4] { rightSide, rightTop, leftTop, leftSide });
                                    viaBottom.InsertRange(i, new PointD[4] { rightSide, rightBottom, leftBottom, leftSide });
                                    viaTop = RouteAroundObstacles(p1, p2, obstacles, viaTop, depth + 1);
                                    viaBottom = RouteAroundObstacles(p1, p2, obstacles, viaBottom, depth + 1);
                                    double topScore = CountObstacleHits(viaTop, obstacles) * 1000 + GetPathLengthScore(viaTop) + viaTop.Count;
                                    double bottomScore = CountObstacleHits(viaBottom, obstacles) * 1000 + GetPathLengthScore(viaBottom) + viaBottom.Count;
                                    if (topScore < bestScore)
                                    {
                                        if (topScore < 100.0)
                                        {
                                            return viaTop;
                                        }
                                        bestScore = topScore;
                                        best = new List<PointD>(viaTop);
                                    }
                                    if (bottomScore < bestScore)
                                    {
                                        if (bottomScore < 100.0)
                                        {
                                            return viaBottom;
                                        }
                                        bestScore = bottomScore;
                                        best = new List<PointD>(viaBottom);
                                    }
                                }
                                return best;
                            }
                            // A horizontal segment that starts right of an obstacle larger than 18
                            // in both directions and heads left, ending inside it, gets four
                            // points that go around the nearer of the top and bottom edges at a
                            // distance of 6. The points end beside the left edge at the segment's
                            // Y, and the scan then restarts.
                            if (segment.p1.X >= obstacle.Right && segment.p2.X < segment.p1.X && obstacle.Width > 18.0 && obstacle.Height > 18.0)
                            {
                                PointD rightSide = new PointD(obstacle.Right + 6.0, segment.p1.Y);
                                PointD turn;
                                PointD across;
                                if (segment.p1.Y - obstacle.Top < obstacle.Bottom - segment.p1.Y)
                                {
                                    turn = new PointD(obstacle.Right + 6.0, obstacle.Top - 6.0);
                                    across = new PointD(obstacle.Left - 6.0, obstacle.Top - 6.0);
                                }
                                else
                                {
                                    turn = new PointD(obstacle.Right + 6.0, obstacle.Bottom + 6.0);
                                    across = new PointD(obstacle.Left - 6.0, obstacle.Bottom + 6.0);
                                }
                                PointD leftSide = new PointD(obstacle.Left - 6.0, segment.p1.Y);
                                points.InsertRange(i, new PointD[4] { rightSide, turn, across, leftSide });
                                restart = true;
                                break;
                            }
                        }
                    }
                }
                while (restart);
            }
            catch
            {
            }
            // When an exception occurs, the points are returned as they stand.
            return points;
        }
    }

}
