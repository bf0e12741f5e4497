/*
 * Replaces the part behind a selected component or group in a circuit. The current selection is
 * recorded as the old components, _f1ea8_ inserts the new part, and the new selection is read back
 * as the replacement set. Old and new members are paired by grid position relative to each group's
 * origin (GetGroupOrigin, SetupCompPositions) and then by symbol name. That pairing drives the
 * copying of attributes, designations, attached objects and connections (GetConnectorMapping)
 * before the unpaired old components are removed. The new set is shifted onto the old origin,
 * references to the v_circ component are pointed at main_comp, and the circuit and project are
 * flagged as changed.
 */
using System;
using System.Collections.Generic;
using GalriVia;
using static GalriVia.XMLInOut;
using System.Windows.Forms;
using PFDCanvas = FluidTools.DistributePagesHelpers;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Passed to FTCircuit.UpdateTextLinks once a replacement has rewritten its ids.
        /// </summary>
        public FTKB KnowledgeBase;
        /// <summary>
        /// Its _f10e3_ is called right after the new part is inserted and before the new selection
        /// is checked for null.
        /// </summary>
        public DrawingView PartCatalog { get; }

        /// <summary>
        /// Returns false when the new selection is null or an exception escapes. Returns true after
        /// a full replacement, and also early when no locked component can be chosen; in that case
        /// nothing is moved or flagged as changed. When group_comp is given, it stands in for
        /// main_comp as the old side for origin and position mapping. Changes made before an
        /// exception are kept, because the catch only swallows it.
        /// </summary>
        private bool ReplaceComponentPart(FTCircuit circ, FTProject Project, FTComponent main_comp, FTCircuit v_circ,
            FTComponent group_comp, string ident1, string ident2, string part_nr)
        {
            try
            {
                // Retrieve all selected components
                List<FTComponent> sel_comp = new List<FTComponent>();
                // For each connector of a selected component, bpc keeps the component _f3ab0_
                // finds for it. After the old component is deleted, that component can then be put
                // back on the matching new connector.
                Dictionary<FTConnector, FTComponent> bpc = new Dictionary<FTConnector, FTComponent>();
                foreach (FTComponent c in circ.Components)
                {
                    if (c.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    {
                        // sel_comp is filled before the new part is inserted, so it holds the old
                        // components. Entries that get re-parented are removed from it later, and
                        // whatever remains is deleted from the circuit.
                        sel_comp.Add(c);
                        if (c.AnyConnections)
                        {
                            foreach (FTConnector conn in c.GetAllConnectors())
                            {
                                // Only connectors whose fitting type is not None are looked up,
                                // and only non-null results are stored.
                                if (conn._f3a9c_ != FTConnector.FittingType.None)
                                {
                                    FTComponent bp = conn._f3ab0_(circ.Components);
                                    if (bp != null) bpc[conn] = bp;
                                }
                            }
                        }
                    }
                }

                // The language comes from v_circ when one is given, else from circ, and is reused
                // for the ident attribute names near the end.
                string language = v_circ != null ? v_circ._f2efc_(Project) : circ._f2efc_(Project);

                // Create a DKI DB structure that will be used to replace the dki of main component
                DkiDbStruct dkiStruct = new DkiDbStruct();
                dkiStruct.ident1 = ident1;
                dkiStruct.ident2 = ident2;
                dkiStruct.partno = part_nr;
                dkiStruct._f13ec_ = false; // V7.10.107 - allowing int/external ports for changing parts for main comp or group comp
                // The last argument is true unless Shift is held while the replacement runs.
                _f1ea8_(language, new List<DkiDbStruct> { dkiStruct },
                        !((Control.ModifierKeys & Keys.Shift) == Keys.Shift));

                // Read again after _f1ea8_, so from here on comps is handled as the new set.
                FTCircuit.ComponentList<FTComponent> comps = circ.GetSelectedComponents();
                PartCatalog._f10e3_();

                if (comps == null) return false;

                // Brings the new components to the circuit's basic unit before their positions are
                // compared.
                FTCircuit.ChangeBasicUnit(comps, circ.basic_unit, false);

                // V7.10.107 - supporting locked group comp
                FTComponent locked_comp = null;
                // A top-level group in the new set takes precedence over the fallback below, and
                // the first such group found is used.
                foreach (FTComponent c in comps)
                {
                    if (c.group_members != null && c.GroupParent == null)
                    {
                        locked_comp = c;
                        break;
                    }
                }
                // Falls back to the only top-level component with no attached_object and with AnyConnections set.
                // If two such components qualify, neither is chosen and the method returns true
                // without replacing.
                if (locked_comp == null)
                {
                    foreach (FTComponent c in comps)
                    {
                        if (c.ClassType == FTObject.ObjectType.Component && c.attached_object == null && c.AnyConnections &&
                            c.GroupParent == null)
                        {
                            if (locked_comp != null)
                            {
                                locked_comp = null;
                                break;
                            }
                            locked_comp = c;
                        }
                    }
                }

                // Without a locked component nothing further happens, and no changed flag is set.
                if (locked_comp == null) return true;
                // try to map connectors
                List<FTComponent> added = new List<FTComponent>();
                // re_map maps each new component to its old one and re_map_rev does the reverse.
                // Both are always written together, so they stay inverse.
                Dictionary<FTComponent, FTComponent> re_map = new Dictionary<FTComponent, FTComponent>();
                // V7.10.110 - fixed problem of matching pneumatic in/out 
                Dictionary<FTComponent, FTComponent> re_map_rev = new Dictionary<FTComponent, FTComponent>();
                // Each side is measured from its own origin, so the two groups need not sit in the
                // same place. Example: an old member at (260,140) with origin (200,100) and a new
                // member at (560,340) with origin (500,300) both lie at offset (60,40) and share a
                // key.
                PointD from_pos = group_comp != null ? GetGroupOrigin(group_comp) : GetGroupOrigin(main_comp);
                Dictionary<long, FTComponent> from_comps = group_comp != null
                    ? SetupCompPositions(group_comp, from_pos.X, from_pos.Y)
                    : SetupCompPositions(main_comp, from_pos.X, from_pos.Y);
                PointD to_pos = GetGroupOrigin(locked_comp);
                Dictionary<long, FTComponent> to_comps = SetupCompPositions(locked_comp, to_pos.X, to_pos.Y);
                foreach (long p in from_comps.Keys)
                {
                    FTComponent c;
                    // Sharing a grid cell is not enough on its own. The pair also needs the same
                    // symbol name or the same number of pneumatic connectors.
                    if (to_comps.TryGetValue(p, out c))
                    {
                        FTComponent c_from = from_comps[p];
                        // V7.10.107 - match string comps at the same side of pneumatic
                        if (c_from.DKI.sym_name == c.DKI.sym_name ||
                            c_from.CountConnectors(FTObject.SymbolType.Pneumatic) == c.CountConnectors(FTObject.SymbolType.Pneumatic))
                        {
                            re_map[c] = c_from;
                            re_map_rev[c_from] = c;
                        }
                    }
                }

                // symbol name only count: V7.10.107
                Dictionary<string, int> re_map_count = new Dictionary<string, int>();
                // Symbol names are counted over the unmatched new and unmatched old components
                // together. Only a total of exactly 2 lets a leftover new component look for an
                // old one of that name. Example: one leftover valve on each side gives 2, so they
                // can pair; three leftovers give 3, so none of them is paired here.
                foreach (FTComponent c in to_comps.Values)
                {
                    if (!re_map.ContainsKey(c) && !string.IsNullOrEmpty(c.DKI.sym_name))
                    {
                        if (!re_map_count.ContainsKey(c.DKI.sym_name)) re_map_count[c.DKI.sym_name] = 1;
                        else re_map_count[c.DKI.sym_name]++;
                    }
                }
                foreach (FTComponent c in from_comps.Values)
                {
                    if (!re_map_rev.ContainsKey(c) && !string.IsNullOrEmpty(c.DKI.sym_name))
                    {
                        if (!re_map_count.ContainsKey(c.DKI.sym_name)) re_map_count[c.DKI.sym_name] = 1;
                        else re_map_count[c.DKI.sym_name]++;
                    }
                }
                foreach (FTComponent c in to_comps.Values)
                {
                    // re_map_count is not updated while pairing. Each old component is still taken
                    // at most once, because re_map_rev is checked.
                    if (!re_map.ContainsKey(c) && !string.IsNullOrEmpty(c.DKI.sym_name) &&
                        re_map_count[c.DKI.sym_name] == 2)
                    {
                        // for valve match pairs of two
                        foreach (FTComponent c_from in from_comps.Values)
                        {
                            if (!re_map_rev.ContainsKey(c_from) && c.DKI.sym_name == c_from.DKI.sym_name &&
                                c_from.CountConnectors(FTObject.SymbolType.Pneumatic) == c.CountConnectors(FTObject.SymbolType.Pneumatic))
                            {
                                re_map[c] = c_from;
                                re_map_rev[c_from] = c;
                                break;
                            }
                        }
                    }
                }

                // Copies user attributes and DKI data from each matched old component to its new
                // counterpart.
                foreach (FTComponent c in sel_comp)
                {
                    FTComponent c_to;
                    if (re_map_rev.TryGetValue(c, out c_to))
                    {
                        c_to.UserAttributes = c.UserAttributes;
                        if (c.DKI != null)
                        {
                            // A missing DKI on the new side gets a fresh DkiInfo. With equal
                            // symbol names, the old DKI object is assigned. Otherwise the new DKI
                            // stays, and only the description below is copied.
                            if (c_to.DKI == null)
                            {
                                c_to.DKI = new FTComponent.DkiInfo();
                            }
                            else if (c.DKI.sym_name == c_to.DKI.sym_name)
                            {
                                c_to.DKI = c.DKI;
                            }
                            c_to.DKI.description = c.DKI.description;
                        }
                    }
                }

                // Iterates a snapshot, because sel_comp shrinks inside the loop.
                foreach (FTComponent c in sel_comp.ToArray())
                {
                    FTComponent c_to;
                    if (re_map_rev.TryGetValue(c, out c_to))
                    {
                        c_to._f34d7_ = c._f34d7_;
                        c_to.designation = c.designation;
                        // V7.10.107 - copying connector designation
                        foreach (FTConnector conn in c)
                        {
                            // Connectors are matched by _f2e1f_. An old connector with no
                            // counterpart passes nothing on.
                            FTConnector conn_to = c_to.FindConnectorByIdent(conn._f2e1f_);
                            if (conn_to != null)
                            {
                                conn_to.designation = conn.designation;
                                conn_to._f3a98_ = conn._f3a98_; // V7.10.111
                            }
                        }
                        // Components returned by _f351d_ move over to the new component. _f34ef_
                        // and attribute links that pointed at them are redirected to c_to's side,
                        // and their attached_object becomes c_to. They are also dropped from
                        // sel_comp, so the deletion below spares them.
                        FTCircuit.ComponentList<FTComponent> cl = c._f351d_(false);
                        if (cl != null)
                        {
                            foreach (FTComponent c2 in cl)
                            {
                                if (c2 == c._f34ef_) c_to._f34ef_ = c2;
                                foreach (FTComponent.ComponentAttribute ca in c.AllAttributes)
                                    if (ca._f3970_ == c2)
                                    {
                                        FTComponent.ComponentAttribute ca_to =
                                            c_to._f34eb_(ca.id != null ? ca.id : ca.name);
                                        if (ca_to != null) ca_to._f3970_ = c2;
                                    }

                                c2.attached_object = c_to;
                                sel_comp.Remove(c2);
                            }
                        }
                    }
                }

                // Old components still listed are removed from the circuit but stay in sel_comp
                // for the connection transfer and cleanup below.
                foreach (FTComponent c in sel_comp) circ.Components.Remove(c);

                // add missing new comp
                double x_offset = (from_pos.X) - (to_pos.X);
                // The whole new set is moved so its origin lands on the old one. Example: from_pos
                // (200,100) and to_pos (500,300) give an offset of (-300,-200).
                double y_offset = (from_pos.Y) - (to_pos.Y);

                foreach (FTComponent c in comps)
                {
                    c.GraphProps.origin.X += x_offset;
                    c.GraphProps.origin.Y += y_offset;
                }

                FTComponent v_comp = null;
                // Each component has its own try, so an exception skips only the remaining steps
                // for that component.
                foreach (FTComponent comp1 in comps)
                {
                    try // V6.5.46
                    {
                        // v_comp is searched lazily, and the first found component that lives in
                        // v_circ is kept for every later component. References to it through
                        // _f34d7_._f14d8_, _f9de_ or a single text link are then pointed at
                        // main_comp.
                        if (comp1._f34d7_._f14d8_ > 0)
                        {
                            if (v_comp == null)
                            {
                                FTCircuit ccirc;
                                FTComponent vvv_comp = Project.FindComponent(comp1._f34d7_._f14d8_, out ccirc);
                                if (vvv_comp != null && ccirc == v_circ) v_comp = vvv_comp;
                            }

                            if (v_comp != null && comp1._f34d7_._f14d8_ == v_comp.ID)
                            {
                                // For prj 624
                                comp1._f34d7_._f14d8_ = main_comp.ID;
                            }
                        }

                        if (comp1._f9de_ > 0) // Connector Placeholder
                        {
                            if (v_comp == null)
                            {
                                FTCircuit ccirc;
                                FTComponent vvv_comp = Project.FindComponent(comp1._f9de_, out ccirc);
                                if (vvv_comp != null && ccirc == v_circ) v_comp = vvv_comp;
                            }

                            if (v_comp != null && comp1._f9de_ == v_comp.ID)
                            {
                                // For prj 624
                                comp1._f9de_ = main_comp.ID;
                            }
                        }

                        // Only text boxes linked to exactly one id are redirected.
                        if (comp1.GraphProps.text_box != null && comp1.GraphProps.text_box.IsLinkedText &&
                            comp1.GraphProps.text_box.LinkIds.Length == 1)
                        {
                            if (v_comp == null)
                            {
                                FTCircuit ccirc;
                                FTComponent vvv_comp = Project.FindComponent(comp1.GraphProps.text_box.LinkIds[0], out ccirc);
                                if (vvv_comp != null && ccirc == v_circ) v_comp = vvv_comp;
                            }

                            if (v_comp != null)
                            {
                                // For prj 624
                                if (comp1.GraphProps.text_box.LinkIds[0] == v_comp.ID)
                                {
                                    comp1.GraphProps.text_box.LinkIds[0] = main_comp.ID;
                                }
                                else // link to dki attributes
                                {
                                    // When the link is not v_comp itself, it may name one of
                                    // v_comp's DKI attributes by ID. It is then replaced with the
                                    // id main_comp._f351b_ returns for that attribute's id.
                                    foreach (FTComponent.ComponentAttribute attrib in v_comp.DKI.Attributes)
                                    {
                                        if (attrib.ID == comp1.GraphProps.text_box.LinkIds[0])
                                        {
                                            comp1.GraphProps.text_box.LinkIds[0] = main_comp._f351b_(attrib.id);
                                        }
                                    }
                                }
                            }
                        }


                        // Connections are moved only from old components that will actually be
                        // deleted, so re-parented ones keep theirs. A target connector is used
                        // only when is_unattached holds and _f39b6_(comps) is false.
                        if (re_map.TryGetValue(comp1, out FTComponent from_c) && sel_comp.Contains(from_c))
                        {
                            // Remap connection
                            var conn_map = GetConnectorMapping(from_c, comp1);

                            // A connection on an old connector moves to its mapped new connector.
                            // An old connector without a connection may instead get the component
                            // recorded in bpc put back onto the mapped connector.
                            foreach (FTConnector c in from_c.GetAllConnectors())
                            {
                                if (c.connection != null)
                                {
                                    // V7.10.107 copying connection
                                    FTConnector conn1;
                                    if (conn_map.TryGetValue(c, out conn1) && conn1.is_unattached && !conn1._f39b6_(comps))
                                    {
                                        // The link is two-way, so both ends are reset. The old end
                                        // is then cleared, so the cleanup below leaves this
                                        // connection alone.
                                        conn1.connection = c.connection;
                                        conn1.connection.connection = conn1;
                                        c.connection = null;
                                        // The line belongs to whichever end holds it. If the old
                                        // end had it, it moves to conn1; otherwise the partner's
                                        // line is only adjusted to the new position.
                                        if (c.line != null)
                                        {
                                            c.line.connector = conn1;
                                            conn1.line = c.line;
                                            c.line = null;
                                            PFDCanvas.AdjustLine(conn1.line);
                                        }
                                        else if (conn1.connection.line != null)
                                        {
                                            PFDCanvas.AdjustLine(conn1.connection.line);
                                        }
                                    }
                                }
                                else
                                {
                                    FTConnector conn2;
                                    // Taken only when the recorded component was deleted with the
                                    // old selection, that is, when it is no longer in
                                    // circ.Components.
                                    if (bpc.ContainsKey(c) && !circ.Components.Contains(bpc[c]) && conn_map.TryGetValue(c, out conn2)
                                        && conn2.is_unattached && !conn2._f39b6_(comps))
                                    {
                                        FTComponent bp = bpc[c];
                                        bp.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
                                        conn2._f3a9c_ = c._f3a9c_;
                                        // Shifts the component by the displacement between the old
                                        // and new connector centres, so it sits on conn2 as it sat
                                        // on c.
                                        bp.GraphProps.origin += new PointD(conn2.Center - c.Center);
                                        circ.Components.Add(bp);
                                        // It joins the new component's group when there is one. It
                                        // is recorded in added either way.
                                        if (comp1.GroupParent != null)
                                        {
                                            bp.GroupParent = comp1.GroupParent;
                                            comp1.GroupParent.group_members.Add(bp);
                                        }
                                        bpc.Remove(c);
                                        added.Add(bp);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                //---- V6.5.46 ---
                foreach (FTComponent c in sel_comp)
                {
                    // For each deleted component, any connection still attached is cut. The line
                    // reference is dropped from whichever end holds it and the partner's back-link
                    // is cleared, which leaves the partner unconnected.
                    foreach (FTConnector conn in c.GetAllConnectors())
                    {
                        if (conn.connection != null)
                        {
                            if (conn.line != null)
                            {
                                conn.line = null;
                            }
                            else if (conn.connection.line != null)
                            {
                                conn.connection.line = null;
                            }

                            conn.connection.connection = null;
                        }
                    }
                }

                if (locked_comp != null) locked_comp.RefreshLayerList();
                // For prj 624
                if (v_circ != null && v_comp != null)
                    v_circ.Components.Remove(v_comp);
                // If components were put back and the new part is not itself a group, a group
                // component of type _e166_ is built from locked_comp plus the added ones. It is
                // marked selected and its group links are repaired.
                if (added.Count > 0 && locked_comp.group_members == null)
                {
                    FTCircuit.ComponentList<FTComponent> t1 = new FTCircuit.ComponentList<FTComponent>() { locked_comp };
                    t1.AddRange(added);
                    if (t1.Count > 1)
                    {
                        FTComponent c1 = new FTComponent(FTObject.ObjectType._e166_);
                        c1.group_members = t1;
                        c1.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
                        circ.Components.Add(c1);
                        FTCircuit.RepairGroupLinks(circ.Components);
                        c1.RefreshLayerList();
                    }
                }

                // main_comp takes the new part number and ident codes. Their attribute names are
                // localized for the language chosen above.
                main_comp.DKI.part_nr = part_nr;
                main_comp.DKI.SetAttribute(FTConst.DKIIdentCode1, SharedResources._f343d_(FTConst.DKIIdentCode1, language, false), ident1, "");
                main_comp.DKI.SetAttribute(FTConst.DKIIdentCode2, SharedResources._f343d_(FTConst.DKIIdentCode2, language, false), ident2, "");

                // Fix external pneumatic port connections on child comps
                Dictionary<FTConnector, FTConnector> new_conn_map = new Dictionary<FTConnector, FTConnector>();
                // Looks at new components that refer through _f34d7_ to an external port (_f39ce_
                // set, _f14d8_ positive, virtual connector present). Keyed by a connector found
                // via circ._ff5e_, new_conn_map stores the reference connector on sc and
                // remove_port_map stores the new component to drop.
                Dictionary<FTConnector, FTComponent> remove_port_map = new Dictionary<FTConnector, FTComponent>();
                foreach (FTComponent c in comps)
                {
                    if (c._f34d7_._f39ce_ && c._f34d7_._f14d8_ > 0 && c.GetVirtualConnector() != null)
                    {
                        // sc is found by id in circ, and its re_map entry is its matched
                        // counterpart. Reference connectors on sc and on that counterpart are
                        // paired by _f2e1f_.
                        FTComponent sc = circ.FindComponent(c._f34d7_._f14d8_);
                        if (sc != null && sc._f3a3c_ != null && sc._f3a3c_._f3968_ != null && sc.GetVisibleReferenceConnectors() != null)
                        {
                            foreach (FTConnector c_old in sc.GetVisibleReferenceConnectors())
                            {
                                // The LinkNames of each reference connector's text box is cleared,
                                // whether or not that connector matches.
                                if (c_old._f3a9a_ != null && c_old._f3a9a_.GraphProps.text_box != null)
                                    c_old._f3a9a_.GraphProps.text_box.LinkNames = null;
                                if (c_old._f3a98_ != null && c_old._f3a98_._f110e_ == c.GetVirtualConnector().ID)
                                {
                                    FTComponent npc;
                                    re_map.TryGetValue(sc, out npc);
                                    if (npc != null && npc._f3a3c_ != null && npc._f3a3c_._f3968_ != null &&
                                        npc.GetVisibleReferenceConnectors() != null)
                                    {
                                        foreach (FTConnector c_new in npc.GetVisibleReferenceConnectors())
                                        {
                                            if (c_new._f3a98_ != null && c_old._f2e1f_ == c_new._f2e1f_)
                                            {
                                                // nci is the connector whose id the counterpart's
                                                // _f3a98_._f110e_ holds. If none is found, this
                                                // reference connector is skipped.
                                                FTConnector nci = circ._ff5e_(c_new._f3a98_._f110e_);
                                                if (nci == null)
                                                    break;
                                                new_conn_map[nci] = c_old;
                                                remove_port_map[nci] = c;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                List<FTComponent> remove_ports = new List<FTComponent>();
                // A component outside the new set whose virtual connector is a key of new_conn_map
                // keeps its place, and the reference connector's _f3a98_ is pointed at it. The new
                // component recorded for that key is queued and removed after this loop, since
                // circ.Components is being enumerated.
                foreach (FTComponent c in circ.Components)
                {
                    if (!comps.Contains(c) && c._f34d7_._f39ce_ && c._f34d7_._f14d8_ > 0 &&
                        c.GetVirtualConnector() != null)
                    {
                        // map to new connector
                        FTConnector new_conn;
                        if (new_conn_map.TryGetValue(c.GetVirtualConnector(), out new_conn))
                        {
                            remove_ports.Add(remove_port_map[c.GetVirtualConnector()]);
                            new_conn._f3a98_._f110e_ = c.GetVirtualConnector().ID;
                            new_conn._f3a98_._f3a7c_ = c.ID;
                            new_conn._f3a98_._f34fa_ = c.designation;
                        }
                    }
                }
                foreach (FTComponent c in remove_ports)
                    circ.Components.Remove(c);
                // Text links are refreshed after all the ids above have been rewritten.
                FTCircuit.UpdateTextLinks(circ, Project, KnowledgeBase); // fix for prj 681
            //For Prj 624
            // Updating circuit even if only a V Circuit comp was moved as string 
            if (v_circ != null)
            {
                // v_circ is flagged even when the only change there was moving its component out.
                v_circ.SetChangedFlag();
            }

            circ.SetChangedFlag();
            Project.SetChangedFlag(circ);
            return true;
            }
            catch
            {
            }
            // Reached only when an exception was swallowed.
            return false;
        }

        /// <summary>
        /// Pairs old connectors with new ones in two passes. The first pass matches equal _f2e1f_;
        /// if several new connectors share an ident, the last one wins. The second pass gives each
        /// leftover old connector, in order, the nearest new connector still unused, measured
        /// between _f3a8a_ positions. An exception returns the map built so far.
        /// </summary>
        private Dictionary<FTConnector, FTConnector> GetConnectorMapping(FTComponent old_comp, FTComponent new_comp)
        {
            Dictionary<FTConnector, FTConnector> conn_map = new Dictionary<FTConnector, FTConnector>();
            HashSet<FTConnector> mapped = new HashSet<FTConnector>();
            try
            {
                // find exact matches
                foreach (FTConnector conn_old in old_comp.GetAllConnectors())
                {
                    foreach (FTConnector conn_new in new_comp.GetAllConnectors())
                    {
                        if (conn_old._f2e1f_ == conn_new._f2e1f_)
                        {
                            conn_map[conn_old] = conn_new;
                            mapped.Add(conn_old);
                            mapped.Add(conn_new);
                        }
                    }
                }
                // find rest of connectors according to minimum distance
                foreach (FTConnector conn_old in old_comp.GetAllConnectors())
                {
                    if (mapped.Contains(conn_old)) continue;
                    FTConnector conn_new1 = null;
                    // Example: distances of 12 and 5 to two free new connectors pick the second.
                    // The choice is greedy, so earlier old connectors claim the closest ones
                    // first.
                    double dist = Double.MaxValue;
                    foreach (FTConnector conn_new in new_comp.GetAllConnectors())
                    {
                        if (mapped.Contains(conn_new)) continue;
                        double d1 = FTCompare.Distance(conn_old.GraphProps._f3a8a_, conn_new.GraphProps._f3a8a_);
                        if (d1 < dist)
                        {
                            conn_new1 = conn_new;
                            dist = d1;
                        }
                    }
                    // When every new connector is already taken, the old connector stays unmapped.
                    if (conn_new1 != null)
                    {
                        conn_map[conn_old] = conn_new1;
                        mapped.Add(conn_old);
                        mapped.Add(conn_new1);
                    }
                }
            }
            catch
            {
            }
            return conn_map;
        }

        /// <summary>
        /// Takes the smallest X and the smallest Y separately over members that are components
        /// wider than 30, recursing into nested groups, so the two may come from different members.
        /// Example: members at (100,40) and (60,80) give (60,40). A non-group returns its own
        /// origin, and a group with no qualifying member returns double.MaxValue for both.
        /// </summary>
        private static PointD GetGroupOrigin(FTComponent group_comp)
        {
            double min_x = double.MaxValue;
            double min_y = double.MaxValue;
            if (group_comp.group_members == null)
                return new PointD(group_comp.GraphProps.origin.X, group_comp.GraphProps.origin.Y);
            foreach (FTComponent c in group_comp.group_members)
            {
                if (c.ClassType == FTObject.ObjectType.Component && c.GraphProps.GetRectangle().Width > 30)
                {
                    if (c.GraphProps.origin.Y < min_y) min_y = c.GraphProps.origin.Y;
                    if (c.GraphProps.origin.X < min_x)
                    {
                        min_x = c.GraphProps.origin.X;
                    }
                }
                else if (c.group_members != null)
                {
                    PointD p = GetGroupOrigin(c);
                    if (p.Y < min_y) min_y = p.Y;
                    if (p.X < min_x) min_x = p.X;
                }
            }

            return new PointD(min_x, min_y);
        }

        /// <summary>
        /// Maps each component of a group to a grid-position key relative to the given origin.
        /// Components with a non-null attached_object are skipped, and nested groups recurse into the same
        /// dictionary. Any exception leaves a partially filled map, which is returned as it stands.
        /// </summary>
        private static Dictionary<long, FTComponent> SetupCompPositions(FTComponent group_comp, double ori_x,
            double ori_y, Dictionary<long, FTComponent> comp_pos = null)
        {
            // Each offset is rounded, cast to int and then divided by MaxLRUItems with integer
            // division, and x*100000+y joins the two cell indices. Example: cells x=3 and y=7 give
            // key 300007. A later component in the same cell overwrites the earlier one.
            void SetupCompPosition(FTComponent c)
            {
                int x = (int)Math.Round(c.GraphProps.origin.X - ori_x) / MaxLRUItems;
                int y = (int)Math.Round(c.GraphProps.origin.Y - ori_y) / MaxLRUItems;
                long p = x * 100000 + y;
                comp_pos[p] = c;
            }

            // Recursive calls pass the shared dictionary, so nested members land in one map.
            if (comp_pos == null) comp_pos = new Dictionary<long, FTComponent>();
            try
            {
                // A component that is not a group is mapped on its own.
                if (group_comp.group_members == null)
                {
                    SetupCompPosition(group_comp);
                    return comp_pos;
                }
                foreach (FTComponent c in group_comp.group_members)
                {
                    if (c.ClassType == FTObject.ObjectType.Component && c.attached_object == null)
                    {
                        SetupCompPosition(c);
                    }
                    else if (c.group_members != null)
                    {
                        SetupCompPositions(c, ori_x, ori_y, comp_pos);
                    }
                }
            }
            catch
            {
            }

            return comp_pos;

        }

        // V7.1.x - Generate Interface Lists        
        public void OnGenerateInterfaceListsClick(object sender, EventArgs e)
        {
            // Runs CombineSymbolGroups with false.
            CombineSymbolGroups(false);
        }
    }
}
