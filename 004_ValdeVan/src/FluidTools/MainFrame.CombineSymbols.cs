/*
 * Merges the groups of one symbol, spread over several circuits of a project, into a single group
 * on the active circuit; with checkOnly it only reports whether such a merge is possible. The
 * worker delegate first finds the one component in prj._f43b6_ that the active circuit's
 * components refer to by ID. It then collects every group root referring to it, together with its
 * circuit, and pulls each group's modules together. It takes the members out of their circuits,
 * chains the circuits left to right through matching index components, lays them out side by side
 * and adds them to the active circuit. The executed and circuitUnmodified collections record which
 * circuits were touched, so the worker's finally block can call _f3012_ after a failure and
 * _f2f46_ where needed. CombineSymbolGroups pauses three timers, runs the worker directly or
 * inside a CancellableProgressDialog, and restores the timers and _f1aca_._fdcf_ in its own
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalriVia;
using ValdeVan.Common.Controls;
using Options = GalriVia.Options;
namespace FluidTools
{
	public partial class MainFrame : Form
	{
        /// <summary>
        /// Returns true when a check finds groups in at least two places, or when the merge reaches
        /// its commit step and the dialog closes with OK; otherwise returns false.
        /// </summary>
        public bool CombineSymbolGroups(bool checkOnly)
		{
			// Without the FluidDrawV7 feature reported by _f3369_, or with no MDI child open,
			// nothing is touched and false is returned before _fdcf_ is set.
			if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
			{
				return false;
			}
			if (ActiveMdiChild == null)
			{
				return false;
			}
			// _fdcf_ stays set for the whole operation and is cleared only in the outer finally
			// block.
			_f1aca_._fdcf_ = true;
            // success is written inside the worker closure and read after it returns; it stays
            // false unless the check passes or the merge reaches its commit step.
            bool success               = false;
			// The worker returns an already completed task, so all of its work, including the
			// exceptions it swallows, runs synchronously inside the call.
			Func<CancellableProgressDialog, System.Threading.CancellationToken, Task> worker = delegate (CancellableProgressDialog dlg, System.Threading.CancellationToken token)
			{
                // Maps each circuit to the _f2f44_(false) value read before the circuit was
                // changed; the finally block calls _f2f46_ on every circuit recorded with false,
                // whether or not the merge succeeded.
                Dictionary<FTCircuit, bool>  circuitUnmodified = new Dictionary<FTCircuit, bool>();
                // Circuits on which _f2fb2_ has been called, each at most once and only outside
                // check mode; on failure each gets _f3012_, and on success they are committed and
                // the set is cleared.
                HashSet<FTCircuit>           executed          = new HashSet<FTCircuit>();
				try
				{
					FTCircuit                        cir             = _f1aca_._fdac_;
					if (cir!= null)
					{
						FTProject prj = _f1456_(cir);
						if (prj != null)
						{
							if (!checkOnly)
							{
								// Only a real merge refreshes automatic data first, and the
								// default token means this step cannot be cancelled; the check
								// runs on the project as it stands.
								UpdateAutomaticData(prj, default(System.Threading.CancellationToken), null);
							}
							try
							{
                                // The active circuit's value is recorded before any change is made
                                // to it.
                                circuitUnmodified[cir] = cir._f2f44_(false);
								// minX becomes the leftmost real-extent edge of the active
								// circuit's connected components before anything moves; near the
								// end it is reused as the left position of the merged result.
								List<FTComponent> xcoords = cir._f3318_(-1);
								double minX = double.MaxValue;
								foreach (var xcoord in xcoords)
								{
									if (xcoord.AnyConnections)
									{
										var extent = xcoord.GraphProps.GetRealExtent();
										if (extent.Left < minX) minX = extent.Left;
                                    }
                                }
								FTComponent mptsym = null;
                                try
                                {
                                    // Every component on the active circuit with a positive
                                    // _f34d7_._f14d8_ must resolve in mif to one and the same
                                    // component; a second, different match ends the worker with
                                    // failure. Exceptions in this search are swallowed, leaving
                                    // mptsym as far as it got.
                                    FTCircuit mif = prj._f43b6_(false);
                                    if (mif!= null)
                                    {
                                        circuitUnmodified[mif] = mif._f2f44_(false);
                                        foreach (FTComponent xcoord in xcoords)
                                        {
                                            if (xcoord._f34d7_._f14d8_ > 0)
                                            {
                                                FTComponent temp = mif.FindComponent(xcoord._f34d7_._f14d8_);
                                                if (temp != null)
                                                {
                                                    if (mptsym != null && mptsym != temp)
                                                    {
                                                        success = false; 
                                                        return Task.CompletedTask;
                                                    }
                                                    else
                                                    {
                                                        mptsym = temp;
                                                        // The active circuit gets _f2fb2_ once, on its first
                                                        // match, so the finally block can call _f3012_ on it
                                                        // if a later step fails.
                                                        if (!checkOnly && !executed.Contains(cir)) { cir._f2fb2_(); executed.Add(cir); }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch { }
                                // With mif null, or with no referenced component found, there is
                                // nothing to combine.
                                if (mptsym == null)
                                {
                                    success = false; 
                                    return Task.CompletedTask;
                                }
                                // Keys are group roots belonging to mptsym, each mapped to the
                                // circuit where it was first seen; one circuit can contribute
                                // several keys.
                                Dictionary<FTComponent, FTCircuit> masterCircuits = new Dictionary<FTComponent, FTCircuit>();
                                foreach (FTCircuit circuit in prj.circuit_tree)
                                {
                                    // Only the first value per circuit is kept, so the values
                                    // already read for the active circuit and mif are not
                                    // overwritten.
                                    if (!circuitUnmodified.ContainsKey(circuit))
                                    {
                                        circuitUnmodified[circuit] = circuit._f2f44_(false);
                                    }
                                    try
                                    {
                                        List<FTComponent> newSel = new List<FTComponent>();
                                        foreach (FTComponent comp in circuit.Components)
                                        {
                                            // Only components with pneumatic or hydraulic
                                            // connectors that refer to mptsym's ID are considered.
                                            if (comp.HasPneumaticHydraulicConnectors && comp._f34d7_._f14d8_ == mptsym.ID)
                                            {
                                                FTComponent parent = comp._f399d_();
                                                // A loose component with no group parent that is its
                                                // own _f399d_ root and has _f34d7_._f39ce_ set is
                                                // wrapped in a new _e166_ group with its related
                                                // components, so it can be handled like the grouped
                                                // ones. The new group is added to the circuit after
                                                // the loop, outside the enumeration of
                                                // circuit.Components.
                                                if (comp.GroupParent == null && parent == comp && comp._f34d7_._f39ce_ && comp._f34d7_._f14d8_ == mptsym.ID)
                                                {
                                                    parent = new FTComponent(FTObject.ObjectType._e166_);
                                                    parent.group_members = new FTCircuit.ComponentList<FTComponent>() { comp };
                                                    var subele = comp.GetAllRelatedComponents();
                                                    if (subele != null && subele.Count > 0)
                                                    {
                                                        parent.group_members.AddRange(subele);
                                                    }
                                                    comp.GroupParent = parent;
                                                    newSel.Add(parent);
                                                }
                                                // Only roots that are named and have members become
                                                // keys, and a root met again keeps its first
                                                // circuit. Each circuit that contributes a key gets
                                                // _f2fb2_ once when merging.
                                                if (parent != null && parent.is_named_root_obj && parent.group_members != null && !masterCircuits.ContainsKey(parent))
                                                {
                                                    masterCircuits.Add(parent, circuit);

                                                    if (!checkOnly && !executed.Contains(circuit))
                                                    {
                                                        circuit._f2fb2_(); executed.Add(circuit);
                                                    }
                                                }
                                            }
                                        }
                                        // RepairGroupLinks and RefreshLayerList run after each new
                                        // group is added; an exception in one circuit is swallowed
                                        // and the scan goes on with the next.
                                        foreach (var newComp in newSel)
                                        {
                                            circuit.Components.Add(newComp);
                                            FTCircuit.RepairGroupLinks(circuit.Components);
                                            newComp.RefreshLayerList();
                                        }
                                    }
                                    catch { }
                                }
								// A merge needs groups from at least two places; with one or none,
								// success stays false and nothing below runs. In check mode
								// reaching two is the whole answer, returned before any layout
								// change.
								if (masterCircuits.Count > 1)
								{
									if (checkOnly)
									{
										success = true; 
										return Task.CompletedTask;
                                    }
                                    // First pass, per group: splits the members into modules and
                                    // closes horizontal gaps between neighbouring modules whose
                                    // facing connectors line up.
                                    foreach (FTComponent master in masterCircuits.Keys)
                                    {
                                        List<Module> modules           = new List<Module>();

                                        Dictionary<FTComponent, HashSet<FTComponent>> compModule = new Dictionary<FTComponent, HashSet<FTComponent>>();
                                        List<HashSet<FTComponent>> moduleSets         = new List<HashSet<FTComponent>>();

                                        FTCircuit.ComponentList<FTComponent> allmastercomps          = new FTCircuit.ComponentList<FTComponent>(master._f39a1_);

                                        foreach (FTComponent curr in allmastercomps)
                                        {
                                            if (!compModule.ContainsKey(curr) && curr.AnyConnections)
                                            {
                                                // tempVisited starts with curr's unconnected
                                                // connectors. Each round asks _f3aab_ for matching
                                                // connectors among the group's members, adds those
                                                // plus every connector of their components, and
                                                // stops once a round adds nothing. A component with
                                                // no unconnected connector forms a module of its
                                                // own.
                                                HashSet<FTConnector>                   tempVisited = new HashSet<FTConnector>();
                                                foreach (var connector in curr.GetAllConnectors())
                                                {
                                                    if (connector.connection == null)
                                                    {
                                                        tempVisited.Add(connector);
                                                    }
                                                }
                                                if (tempVisited.Count > 0)
                                                {
                                                    HashSet<FTConnector>                   newFound = new HashSet<FTConnector>();
                                                    do
                                                    {
                                                        newFound.Clear();

                                                        foreach (var connector in tempVisited)
                                                        {
                                                            if (connector.connection == null)
                                                            {
                                                                // _f3aab_ is given only allmastercomps, so a module
                                                                // never reaches beyond this group's members.
                                                                var findConnection = connector._f3aab_(allmastercomps);
                                                                if (findConnection != null && findConnection.Count > 0)
                                                                {
                                                                    foreach (FTConnector c in findConnection)
                                                                    {
                                                                        if (!tempVisited.Contains(c))
                                                                        {
                                                                            newFound.Add(c);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        foreach (FTConnector c in newFound)
                                                        {
                                                            tempVisited.Add(c);
                                                            foreach (var eCon in c.component.GetAllConnectors())
                                                            {
                                                                tempVisited.Add(eCon);
                                                            }
                                                        }
                                                    } while (newFound.Count > 0);
                                                }

                                                // Every member is mapped to the same set object, so
                                                // later members already in a module are skipped by
                                                // the ContainsKey test.
                                                HashSet<FTComponent> modComps = new HashSet<FTComponent>();
                                                modComps.Add(curr);
                                                foreach (FTConnector c in tempVisited)
                                                {
                                                    modComps.Add(c.component);
                                                }
                                                foreach (var temp in modComps)
                                                {
                                                    compModule[temp] = modComps;
                                                }
                                                moduleSets.Add(modComps);
                                            }
                                        }
                                        // For each module, left and right are the smallest and
                                        // largest connector X; leftCons and rightCons hold the
                                        // connectors within one unit of those edges, ordered by Y.
                                        foreach (HashSet<FTComponent> mods in moduleSets)
                                        {
                                            double left = double.MaxValue;
                                            double right = double.MinValue;
                                            foreach (FTComponent comp in mods)
                                            {
                                                foreach (FTConnector con in comp.GetAllConnectors())
                                                {
                                                    if (con.Center.X < left) left = con.Center.X;
                                                    if (con.Center.X > right) right = con.Center.X;
                                                }
                                            }
                                            List<FTConnector> leftCons = new List<FTConnector>();
                                            List<FTConnector> rightCons = new List<FTConnector>();
                                            foreach (FTComponent comp in mods)
                                            {
                                                foreach (FTConnector con in comp.GetAllConnectors())
                                                {
                                                    if (Math.Abs(con.Center.X - left) < 1)
                                                    {
                                                        leftCons.Add(con);
                                                    }
                                                    if (Math.Abs(con.Center.X - right) < 1)
                                                    {
                                                        rightCons.Add(con);
                                                    }
                                                }
                                            }
                                            leftCons.Sort(delegate (FTConnector a, FTConnector b)
                                            {
                                                // The int cast truncates the difference, so
                                                // connectors less than one unit apart in Y compare
                                                // as equal and keep no set order.
                                                return (int)(a.Center.Y - b.Center.Y);
                                            });
                                            rightCons.Sort(delegate (FTConnector a, FTConnector b)
                                            {
                                                return (int)(a.Center.Y - b.Center.Y);
                                            });
                                            var module = new Module(mods, left, right, leftCons, rightCons);
                                            modules.Add(module);
                                        }
                                        if (modules.Count > 1)
                                        {
                                            // Sorted by minimum so each module is compared with
                                            // its left neighbour; the int cast makes minima less
                                            // than one unit apart compare as equal.
                                            modules.Sort(delegate (Module a, Module b)
                                            {
                                                return (int)(a.minimum - b.minimum);
                                            });
                                            Module prev = modules[0];
                                            for (int m = 1; m < modules.Count; m++)
                                            {
                                                var current = modules[m];
                                                // Two neighbours join only when prev._f1e05_ and
                                                // current._f1e04_ have the same count and, index by
                                                // index, equal Y per FTCompare._f3bf1_, with neither
                                                // connector of a pair connected to anything but its
                                                // partner.
                                                if (prev._f1e05_.Count == current._f1e04_.Count)
                                                {
                                                    bool overlap = true;
                                                    for (int i = 0; i < current._f1e04_.Count; i++)
                                                    {
                                                        var pcon = prev._f1e05_[i];
                                                        var ccon = current._f1e04_[i];

                                                        if (!FTCompare._f3bf1_(pcon.Center.Y, ccon.Center.Y))
                                                        {
                                                            overlap = false;
                                                            break;
                                                        }
                                                        if ((ccon.connection != null && ccon.connection != pcon) ||
                                                            (pcon.connection != null && pcon.connection != ccon))
                                                        {
                                                            overlap = false;
                                                            break;
                                                        }

                                                    }
                                                    if (overlap)
                                                    {
                                                        // dist is the gap between the two modules. Example:
                                                        // prev.maximum 100 and current.minimum 130 give dist
                                                        // 30, so current's connectors in _f1e04_ are
                                                        // disconnected and its components move left by 30.
                                                        double dist = current.minimum - prev.maximum;
                                                        if (dist > 0)
                                                        {
                                                            foreach (var ccon in current._f1e04_)
                                                            {
                                                                ccon.Disconnect();
                                                            }
                                                            // Along with the module's components go their
                                                            // _f351d_ elements and any neighbour without a group
                                                            // parent connected to them, with that neighbour's
                                                            // elements.
                                                            HashSet<FTComponent> visited = new HashSet<FTComponent>();
                                                            foreach (var comp in current.comps)
                                                            {
                                                                visited.Add(comp);
                                                                var subEle = comp._f351d_(false);
                                                                if (subEle != null)
                                                                {
                                                                    foreach (FTComponent ele in subEle)
                                                                    {
                                                                        visited.Add(ele);
                                                                    }
                                                                }

                                                                foreach (FTConnector con in comp.GetAllConnectors())
                                                                {
                                                                    if (con.connection != null && con.connection.component.GroupParent == null)
                                                                    {
                                                                        visited.Add(con.connection.component);
                                                                        var subCompEle = con.connection.component._f351d_(false);
                                                                        if (subCompEle != null)
                                                                        {
                                                                            foreach (FTComponent ele in subCompEle)
                                                                            {
                                                                                visited.Add(ele);
                                                                            }
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                            // visited is a set, so a component reached through
                                                            // several routes moves only once.
                                                            foreach (var vIsited in visited)
                                                            {
                                                                vIsited.GraphProps.origin.X -= dist;
                                                            }
                                                        }
                                                        // maximum is lowered by dist so the next gap is
                                                        // measured against the moved module; in the example
                                                        // above a maximum of 200 becomes 170.
                                                        current.maximum -= dist;
                                                    }
                                                }
                                                // prev advances whether or not the pair joined, so
                                                // only direct neighbours in sorted order are
                                                // compared.
                                                prev = current;
                                            }
                                        }

                                    }
									// Taken before the reordering below, so mainmptsym stays the
									// first key in the order the groups were found.
									FTComponent mainmptsym = masterCircuits.Keys.First();
									Dictionary<FTComponent, List<FTComponent>> allComps = new Dictionary<FTComponent, List<FTComponent>>();

									foreach (FTComponent key in masterCircuits.Keys)
									{
										FTCircuit currCir = masterCircuits[key];

										HashSet<FTComponent> masterVisited = new HashSet<FTComponent>();

										// Collects each group's members plus, for each connector
										// tied to another by a line on either side, that
										// neighbour's _f399d_ root and its _f3a69_ elements.
										foreach (FTComponent current in key._f39a1_)
										{
											masterVisited.Add(current);
											foreach (FTConnector currCon in current.GetAllConnectors())
											{
												if (currCon.connection != null)
												{
                                                    if (currCon.line != null || currCon.connection.line != null)
                                                    {
														FTConnector xCon = currCon.connection;
														if (xCon.component != null)
														{
															FTComponent        compGP = xCon.component._f399d_();
															masterVisited.Add(compGP);
															foreach (var subComp in compGP._f3a69_())
															{
																masterVisited.Add(subComp);
															}
														}
                                                    }
												}
											}
										}
										// All collected components are removed from their circuit,
										// and allComps keeps them as the list that later steps
										// move and merge; a group that yields nothing gets no
										// entry.
										if (masterVisited.Count > 0)
										{
											foreach (var vis in masterVisited)
											{
												currCir.Components.Remove(vis);
											}

											allComps[key] = masterVisited.ToList();
										}
									}

									// Maps each PotentialTarget name of a _f35c2_ component
									// connected to a compact component to the circuits where it
									// occurs; a name found in exactly two circuits marks the link
									// pieces removed further down.
									Dictionary<string, HashSet<FTCircuit>> foundCircuitMap     = new Dictionary<string, HashSet<FTCircuit>>();

                                    foreach (var key in masterCircuits.Keys)
                                    {
                                        FTCircuit circ = masterCircuits[key];
                                        foreach (var comp in allComps[key])
                                        {
                                            if (comp._f35c2_)
                                            {
                                                foreach (FTConnector conn in comp.GetAllConnectors())
                                                {
                                                    if (conn.connection != null && conn.connection.component != null && conn.connection.component.IsCompact)
                                                    {
                                                        string circuitName = comp._f3519_(FTConst.PotentialTarget);
                                                        // An empty name stops the scan of this component's
                                                        // connectors, and after the first match the
                                                        // component is counted only once.
                                                        if (string.IsNullOrEmpty(circuitName)) break;
                                                        if (foundCircuitMap.ContainsKey(circuitName))
                                                        {
                                                            foundCircuitMap[circuitName].Add(circ);
                                                        }
                                                        else
                                                        {
                                                            foundCircuitMap[circuitName] = new HashSet<FTCircuit>() { circ };
                                                        }
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    Dictionary<string, FTCircuit> indexMap = new Dictionary<string, FTCircuit>();
									Dictionary<string, FTCircuit> indexMap2 = new Dictionary<string, FTCircuit>();
									Dictionary<string, FTCircuit> indexMapT = new Dictionary<string, FTCircuit>();
									Dictionary<FTCircuit, HashSet<string>> indexCircuit = new Dictionary<FTCircuit, HashSet<string>>();
									Dictionary<FTCircuit, HashSet<string>> indexCircuit2 = new Dictionary<FTCircuit, HashSet<string>>();
									Dictionary<FTCircuit, HashSet<string>> indexCircuitT = new Dictionary<FTCircuit, HashSet<string>>();

									// Finds each group's index components: _f35c2_ components
									// drawn INTL or INTR whose name is in foundCircuitMap or that
									// IsIndexComponent accepts. intlcom ends on the leftmost INTL
									// and intrcom on the rightmost INTR.
									foreach (var key in masterCircuits.Keys)
									{
										FTComponent intlcom = null;
										FTComponent intrcom = null;
										var circuitfound = masterCircuits[key];
										var currCir = allComps[key];
										foreach (var current in currCir)                       // Look through all components on valve terminal for index components
										{
											if (current._f35c2_)
											{
												if (current.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL || 
                                                    current.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR)                 // Index component
                                                {
													var circuitName = current._f3519_(FTConst.PotentialTarget);
													if (!string.IsNullOrEmpty(circuitName))     // If it has a circuit name
													{
														if (foundCircuitMap.ContainsKey(circuitName) || IsIndexComponent(current, key))         // Check if it found the circuit name in one of the circuits
														{
															// Both start at the first index component found,
															// whatever its style.
															if (intlcom == null && intrcom == null)
															{
																intlcom = intrcom = current;
															}
															else
															{
																// Only a component of the matching style replaces
																// the first one, so an INTR found first also stays
																// in intlcom unless an INTL further left turns up.
																if (current.GraphProps.center.X < intlcom.GraphProps.center.X && current.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL)
                                                                {
																	intlcom = current;
																}
																if (current.GraphProps.center.X > intrcom.GraphProps.center.X && current.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR)
                                                                {
																	intrcom = current;
																}
                                                            }
														}
													}
												}
											}
                                        }
                                        if (intlcom != null && intrcom != null)                        // If there were index components on the gp
										{
											// With two distinct columns, named components within
											// one unit of intlcom's X go to the left maps
											// (indexMap, indexCircuit) and those near intrcom's X
											// to the right maps (indexMap2, indexCircuit2).
											if (intlcom != intrcom)
											{
												foreach (var current in currCir)
												{
													if (current._f35c2_)
													{
														var name = current._f3519_(FTConst.PotentialTarget);
														if (!string.IsNullOrEmpty(name))
														{
															if (Math.Abs(current.GraphProps.center.X - intlcom.GraphProps.center.X) < 1)
															{
																indexMap[name] = circuitfound;
																if (indexCircuit.ContainsKey(circuitfound))
																{
																	indexCircuit[circuitfound].Add(name);
																}
																else
																{
																	indexCircuit[circuitfound] = new HashSet<string>() { name };
																}
															}
															if (Math.Abs(current.GraphProps.center.X - intrcom.GraphProps.center.X) < 1)
															{
																indexMap2[name] = circuitfound;
																if (indexCircuit2.ContainsKey(circuitfound))
																{
																	indexCircuit2[circuitfound].Add(name);
																}
																else
																{
																	indexCircuit2[circuitfound] = new HashSet<string>() { name };
																}
															}
														}
                                                    }
                                                }
                                            }
                                            else
                                            {
												// With a single column, its side is judged against
												// the group root: at or left of key's origin it is a
												// left index, within _fe55_ of key's right edge a
												// right index, otherwise it goes to the T maps,
												// which the ordering treats as either side.
												foreach (var current in currCir)
												{
													if (current._f35c2_)
													{
														var name = current._f3519_(FTConst.PotentialTarget);
														if (!string.IsNullOrEmpty(name))
														{
															if (Math.Abs(current.GraphProps.center.X - intlcom.GraphProps.center.X) < 1)
															{
																if (current.GraphProps.center.X <= key.GraphProps.origin.X)
																{
																	indexMap[name] = circuitfound;
																	if (indexCircuit.ContainsKey(circuitfound))
																	{
																		indexCircuit[circuitfound].Add(name);
																	}
																	else
																	{
																		indexCircuit[circuitfound] = new HashSet<string>() { name };
																	}
																}
																else if (current.GraphProps.center.X + _fe55_ >= key.GraphProps.right)
																{
																	indexMap2[name] = circuitfound;
																	if (indexCircuit2.ContainsKey(circuitfound))
																	{
																		indexCircuit2[circuitfound].Add(name);
																	}
																	else
																	{
																		indexCircuit2[circuitfound] = new HashSet<string>() { name };
																	}
																}
																else
																{
																	indexMapT[name] = circuitfound;
																	if (indexCircuitT.ContainsKey(circuitfound))
																	{
																		indexCircuitT[circuitfound].Add(name);
																	}
																	else
																	{
																		indexCircuitT[circuitfound] = new HashSet<string>() { name };
																	}
                                                                }
															}
														}
                                                    }
                                                }
                                            }
										}
                                    }

                                    // Orders the circuits from left to right. The first walk
                                    // starts at the active circuit and, from its left names, or
                                    // its T names when it has no left ones, jumps to an unvisited
                                    // circuit holding the same name on its right or T side.
                                    HashSet<FTCircuit> visitedIndex = new HashSet<FTCircuit>();
									int safety = 0;

									FTCircuit zeroIndexCircuit = cir;
									while (indexCircuit.ContainsKey(zeroIndexCircuit) || indexCircuitT.ContainsKey(zeroIndexCircuit))
									{
										CheckCancel(safety, ref dlg);
										visitedIndex.Add(zeroIndexCircuit);
										var names = (indexCircuit.ContainsKey(zeroIndexCircuit)) ? indexCircuit[zeroIndexCircuit] : indexCircuitT[zeroIndexCircuit];
										var prev = zeroIndexCircuit;
										foreach (var name in names)
										{
											if (indexMap2.ContainsKey(name) && indexMap2[name] != zeroIndexCircuit && !visitedIndex.Contains(indexMap2[name]))
											{
												zeroIndexCircuit = indexMap2[name];
												break;
											}
											if (indexMapT.ContainsKey(name) && indexMapT[name] != zeroIndexCircuit && !visitedIndex.Contains(indexMapT[name]))
											{
												zeroIndexCircuit = indexMapT[name];
												break;
											}
										}
										// A pass without a jump ends the walk, leaving
										// zeroIndexCircuit on the leftmost circuit reached.
										if (prev == zeroIndexCircuit) break;

										// safety is not reset between the two walks, so together
										// they stop after a little over a hundred steps.
										if (safety++ > 100) break;
									}
									// Cleared so the second walk may pass through circuits seen in
									// the first.
									visitedIndex.Clear();
									List<FTCircuit> orderedIndex = new List<FTCircuit> { zeroIndexCircuit };
									// Follows right names, or T names when there are none, to the
									// circuit holding the same name on its left or T side,
									// appending each. Example: A's right name X sits on B's left
									// and B's right name Y on C's left, so orderedIndex becomes A,
									// B, C.
									while (indexCircuit2.ContainsKey(zeroIndexCircuit) || indexCircuitT.ContainsKey(zeroIndexCircuit))
									{
										visitedIndex.Add(zeroIndexCircuit);
										var names = (indexCircuit2.ContainsKey(zeroIndexCircuit)) ? indexCircuit2[zeroIndexCircuit] : indexCircuitT[zeroIndexCircuit];
										var prev = zeroIndexCircuit;
										foreach (var name in names)
										{
											if (indexMap.ContainsKey(name) && indexMap[name] != zeroIndexCircuit && !visitedIndex.Contains(indexMap[name]))
											{
												orderedIndex.Add(zeroIndexCircuit = indexMap[name]);
												break;
											}
											if (indexMapT.ContainsKey(name) && indexMapT[name] != zeroIndexCircuit && !visitedIndex.Contains(indexMapT[name]))
											{
												orderedIndex.Add(zeroIndexCircuit = indexMapT[name]);
                                                break;
											}
                                        }
										if (prev == zeroIndexCircuit) break;
										if (safety++ > 100) break;
                                    }
									// Every touched circuit and every group must be in the chain;
									// otherwise a warning is shown and the worker fails, so the
									// finally block calls _f3012_ on the touched circuits.
									if(orderedIndex.Count != executed.Count || orderedIndex.Count != masterCircuits.Count)
                                    {
										_fd00_(SharedResources.TransProg("~MessageValveTerminalCouldNotBeReconstructed"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
										success = false;
										return Task.CompletedTask;
                                    }
									
									// Rebuilds masterCircuits in chain order, keeping for each
									// circuit only the first group found in it; the layout loop
									// below visits groups in this insertion order.
									Dictionary<FTComponent, FTCircuit>	newOrdering		= new Dictionary<FTComponent,FTCircuit>();
									foreach (var index in orderedIndex)
                                    {
										foreach (var master in masterCircuits.Keys)
                                        {
											if (masterCircuits[master] == index)
                                            {
												newOrdering.Add(master, index);
												break;
                                            }
                                        }
                                    }
									masterCircuits = newOrdering;

									// pagesize is the X where the next group's leftmost root
									// connector goes: 24 for the first group, then the previous
									// group's rightmost. mod2start and mod2startconscnt carry the
									// previous group's right-edge Y and connector count.
									double pagesize = 24;
									double mod2start = 0;
									int mod2startconscnt = 0;
									List<FTComponent> titles = new List<FTComponent>();
									HashSet<FTConnector> newProcess = new HashSet<FTConnector>();
									foreach (var key in masterCircuits.Keys)
									{
										FTCircuit currCir = masterCircuits[key];
										var currCir2 = allComps[key];

										HashSet<FTComponent> pmpVisited = new HashSet<FTComponent>();

										foreach (FTComponent current in currCir2)
										{
											if (current._f35c2_)
											{
												// Index component
												var circuitName = current._f3519_(FTConst.PotentialTarget);
												// Index components whose name occurs in exactly two
												// circuits are the link pieces between neighbours;
												// they, their related components and the components
												// they connect to are disconnected.
												if (!string.IsNullOrEmpty(circuitName) && foundCircuitMap.ContainsKey(circuitName) && foundCircuitMap[circuitName].Count == 2)
												{
													pmpVisited.Add(current);
													foreach (FTComponent subComp in current.GetAllRelatedComponents())
													{
														pmpVisited.Add(subComp);
													}
													foreach (FTConnector currCon in current.GetAllConnectors())
													{
														if (currCon.connection != null)
														{
															FTComponent comp = currCon.connection.component;
															pmpVisited.Add(comp);
															foreach (FTConnector subCon in comp.GetAllConnectors())
															{
																if (subCon.connection != null)
																{
                                                                    if (comp.GroupParent == key)
                                                                    {
                                                                        newProcess.Add(subCon);
                                                                    }
																	subCon.Disconnect();
																}
															}

															currCon.Disconnect();
														}
													}
												}
											}
										}										
										// Each piece leaves the list, its group's members and the
										// circuit, and its GroupParent is cleared.
										foreach (var comp in pmpVisited)
										{
											currCir2.Remove(comp);
											if (comp.GroupParent != null)
											{
												comp.GroupParent.group_members.Remove(comp);
												comp.GroupParent = null;
											}
											currCir.Components.Remove(comp);
                                        }

										// Now move
										double minx = double.MaxValue;
										// miny and maxy hold X values: the leftmost and rightmost
										// connector X of components of ClassType Component whose
										// _f399d_ root is the key.
										double miny = double.MaxValue;
										foreach (var comp in currCir2)
										{
											foreach (var con in comp.GetAllConnectors())
											{
												if (con.Center.X < minx) minx = con.Center.X;
											}
											if (comp.ClassType == FTObject.ObjectType.Component && comp._f399d_() == key)
											{
												foreach (var cons in comp.GetAllConnectors())
												{
													if (cons.Center.X < miny) miny = cons.Center.X;
												}
											}
										}
										double maxx = pagesize;
										double maxy = pagesize;
										// xdiff moves the group so miny lands on pagesize.
										// Example: pagesize 24 and miny 300 give xdiff 276; if the
										// key's rightmost connector then sits at 180, maxy is 180
										// and becomes the next pagesize.
										double xdiff = miny - pagesize;
										foreach (var comp in currCir2)
										{
											comp.GraphProps.origin.X -= xdiff;
											foreach (var con in comp.GetAllConnectors())
											{
												if (con.Center.X > maxx) maxx = con.Center.X;
                                            }
											if (comp.ClassType == FTObject.ObjectType.Component && comp._f399d_() == key)
											{
												foreach (var cons in comp.GetAllConnectors())
												{
													if (cons.Center.X > maxy) maxy = cons.Center.X;
												}
											}
                                        }
										// miny now holds its shifted value, equal to pagesize.
										miny -= xdiff;
										// Counts the key's connectors on the left and right edges
										// and records the largest Y on each.
										int miny_count = 0;
										int maxy_count = 0;
										double miny_y_max = double.MinValue;
										double maxy_y_max = double.MinValue;
										foreach (var comp in currCir2)
										{
											if (comp.ClassType == FTObject.ObjectType.Component && comp._f399d_() == key)
											{
												foreach (var cons in comp.GetAllConnectors())
												{
													if (Math.Abs(cons.Center.X - miny) < 1)
													{
														miny_count++;
														if (cons.Center.Y > miny_y_max) miny_y_max = cons.Center.Y;
													}
													if (Math.Abs(cons.Center.X - maxy) < 1)
													{
														maxy_count++;
														if (cons.Center.Y > maxy_y_max) maxy_y_max = cons.Center.Y;
													}
												}
											}
                                        }
										
										// When the left edge has as many connectors as the
										// previous right edge, the group shifts so its largest
										// left-edge Y equals mod2start; otherwise it stays and
										// mod2start restarts here. Example: mod2start 100, left
										// max 160, right max 200: it moves by 60 and mod2start
										// becomes 200 - 160 + 100 = 140.
										if (miny_count > 0 && mod2startconscnt == miny_count)
										{
											foreach (var comp in currCir2)
											{
												comp.GraphProps.origin.Y -= miny_y_max - mod2start;
											}
                                        }
                                        else mod2start = miny_y_max;

										// For the first group the count is still 0, so it is never
										// shifted vertically.
										mod2startconscnt = maxy_count;

										// Carries the right edge's largest Y, in the shifted
										// frame, on to the next group.
										mod2start = maxy_y_max - miny_y_max + mod2start;
                                        List<FTComponent> remove = new List<FTComponent>();
										foreach (var current in currCir2)
										{
											// Linked texts whose first link name contains
											// VirtualObjects are kept as titles only from the
											// active circuit; those from other circuits leave the
											// list and their group.
											if (current.ClassType == FTObject.ObjectType.Text && current.GraphProps.text_box != null && current.GraphProps.text_box.IsLinkedText && current.GraphProps.text_box.LinkNames != null && current.GraphProps.text_box.LinkNames.Length > 0 && current.GraphProps.text_box.LinkNames[0].Contains(FTConst.VirtualObjects))
                                            {
												if (currCir == cir)
												{
													titles.Add(current);
												}
                                                else
                                                {
													remove.Add(current);
												}
                                            }
                                        }
										foreach(var rm in remove)
                                        {
											currCir2.Remove(rm);
											if (rm.GroupParent != null && rm.GroupParent.group_members != null && rm.GroupParent.group_members.Contains(rm))
											{
												rm.GroupParent.group_members.Remove(rm);
												rm.GroupParent = null;
											}
										}
										// Every group except mainmptsym hands its members to
										// mainmptsym and is itself left out of the list, so a
										// single group remains on cir.
										if (key != mainmptsym)
										{
											// Join with valve terminal
											if (key.group_members != null)
											{
												mainmptsym.group_members.AddRange(key.group_members);
												foreach (var element in key.group_members)
                                                {
													element.GroupParent = mainmptsym;
                                                }
												currCir2.Remove(key);
											}
										}
										// The list, already removed from its own circuit, is added
										// to the active circuit.
										cir.Components.AddRange(currCir2);
										// This group's rightmost root connector becomes the start
										// position of the next group.
										pagesize = maxy;
									}

                                    // Pairs leftover _f35c2_ components by name; for each pair the
                                    // two far-side connectors are joined directly and both
                                    // components leave cir. Removing the name after a pair lets a
                                    // third with the same name start a new pair.
                                    Dictionary<string, FTComponent> counterMap = new Dictionary<string, FTComponent>();

									foreach (var master in masterCircuits.Keys)
                                    {
                                        foreach (var current in allComps[master])
                                        {
											if (current._f35c2_)
                                            {
												var name = current._f3519_(FTConst.PotentialTarget);
												if (!string.IsNullOrEmpty(name))
                                                {
													var cons = current.GetConnectedConnectors();
													// Only components with exactly one connected
													// connector take part, and con is the connector on
													// the far side.
													if (cons != null && cons.Count == 1 && cons[0].connection != null)
                                                    {
														var con = cons[0].connection;
														if (counterMap.ContainsKey(name))
                                                        {
															var comp = counterMap[name];
															var ocon = comp.GetConnectedConnectors()[0].connection;

															try
															{
																FTLine line, oline;
																if (con.line != null)
																{
																	line = con.line;
																}
																else
																{
																	line = con.connection.line;
																}
																if (ocon.line != null)
																{
																	oline = ocon.line;
																}
																else
																{
																	oline = ocon.connection.line;
																}
																// Keeps a clone of the line whose designation does
																// not start with "?", preferring this component's
																// line, and gives it the points of the freshly drawn
																// connecting line.
																FTLine firstLine = (!line.designation.StartsWith("?")) ? line : oline;
																firstLine = firstLine.Clone(true, true, false);
																con.Disconnect();
																ocon.Disconnect();
																con.Connect(null, cir, ocon, false, null, -1, null, -1, Color.Black, SharedResources.default_line_width, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, 1, _fe55_, null);
																firstLine.GraphProps.point = con.line.GraphProps.point;
																con.line = firstLine;
																firstLine.connector = con;
															}
															catch
															{
															}
															// Both components are removed even when the
															// reconnection threw and was swallowed.
															cir.Components.Remove(current);
															cir.Components.Remove(comp);
															counterMap.Remove(name);
														}
                                                        else
                                                        {
															counterMap[name] = current;
														}

                                                    }
                                                }
											}
                                        }
                                    }
									// Commits the active circuit, then each other touched circuit
									// with cir._f3005_ passed along.
									string menu_text = "~MenuItemCombineSymbols";
									cir._f3009_(menu_text, true, !Options.FTOptions.CommonUndoStack.Value, -1, false, false);
									// cir leaves executed first so the loop below commits only the
									// other circuits.
									executed.Remove(cir);

									foreach (var org in executed)
									{
										// A circuit whose flag _f3309_ is false is closed with
										// stacking and then passed to CloseEditorWindows and ParkCircuit on the
										// project.
										bool stack = org._f3309_ == false;
										org._f3009_(menu_text, true, false, cir._f3005_, false, stack);
										if (stack)
										{
											CloseEditorWindows(org.file_name);
											prj.ParkCircuit(org);
										}
                                    }
									// Emptied before success is set, so the finally block has
									// nothing to call _f3012_ on; success stays true even if a
									// later layout step throws.
									executed.Clear();
									
									success = true;

									cir._ff61_();
									FTCircuit.RepairGroupLinks(cir.Components);
									mainmptsym.RefreshLayerList();
									
									CheckCancel(100, ref dlg);

									// compMinX is the leftmost real-extent edge and compMinXConn
									// the leftmost connector X over all merged components.
									double compMinX = double.MaxValue;
									double compMinXConn = double.MaxValue;
									foreach (var com in masterCircuits.Keys)
									{
										foreach (var current in allComps[com])
										{
											if (current.AnyConnections)
											{

												var ext = current.GraphProps.GetRealExtent();
												if (ext.Left < compMinX) compMinX = ext.Left;

												foreach (FTConnector con in current.GetAllConnectors())
												{
													if (con.Center.X < compMinXConn) compMinXConn = con.Center.X;
												}
											}
										}
									}
									double distxx = minX;
									// distcomb is the grid spacing for cir's basic unit.
									double distcomb = _f1aa9_.GridSpacing(cir.basic_unit);
									// move snaps the leftmost connector onto the grid once the
									// left edge sits at minX. Example: compMinX 50, compMinXConn
									// 56, minX 20, grid 4: the sum 26 rounds up to 28, move is 2
									// and the shift 20 - 50 + 2 = -28, taking the connector to 28
									// and the edge to 22.
									double move = Math.Ceiling((-compMinX + compMinXConn + distxx) / distcomb) * distcomb - (-compMinX + compMinXConn+distxx);

									foreach (var com in masterCircuits.Keys)
                                    {
                                        foreach (var current in allComps[com])
                                        {
											current.GraphProps.origin += new PointD(distxx - compMinX + move, 0);
                                        }
                                    }

									int count = 1;
									// Titles linked to ObjectID go above and left of mainmptsym's
									// origin; identification-code and type titles are centred
									// below it. Other titles keep their place.
									foreach (var title in titles)
									{
										var text = title.GraphProps.text_box.LinkNames[0];
										if (text.Contains(FTConst.ObjectID))
										{
											title.GraphProps.origin = new PointD(mainmptsym.GraphProps.origin.X - title.GraphProps.extent.Width, mainmptsym.GraphProps.origin.Y - title.GraphProps.extent.Height);
										}
										else if (text.Contains(FTConst.DKIIdentCode1) || text.Contains(FTConst.DKIIdentCode2) || text.Contains(FTConst.DKIType))
										{
											// count starts at 1, so the first such title sits 24
											// below the symbol's bottom, the next 48.
											title.GraphProps.origin = new PointD(mainmptsym.GraphProps.center.X - title.GraphProps.extent.Width / 2, mainmptsym.GraphProps.origin.Y + mainmptsym.GraphProps.extent.Height + 24 * count++);
										}
									}

									mainmptsym.SetStateNoRecursion(FTComponent.ComponentGraphics.DrawState.Selected);
									// Moves everything on cir so no part of the real extent has a
									// negative X or Y; only the negative axes are corrected.
									var extent = FTCircuit.GetRealExtent(cir.Components);
									if (extent.X < 0 && extent.Y < 0)
									{
										FTCircuit.MoveObjects(cir.Components, new PointD(-extent.X, -extent.Y), true);
									}
									else if (extent.X < 0)
									{
										FTCircuit.MoveObjects(cir.Components, new PointD(-extent.X, 0), true);
									}
									else if (extent.Y < 0)
									{
										FTCircuit.MoveObjects(cir.Components, new PointD(0, -extent.Y), true);
									}
									cir._f2e58_();
								}
									
							}
							catch
							{
							}

						}

					}
				}
				catch
				{
				}
				finally
				{
					// On failure each circuit prepared with _f2fb2_ gets _f3012_; after a commit
					// the set is already empty.
					if(!success)
                    {
                        foreach (FTCircuit zCir in executed)
                        {
                            zCir._f3012_();
                        }
                    }
					foreach (FTCircuit zCir in circuitUnmodified.Keys)                 
					{
						if (!circuitUnmodified[zCir])
						{
							zCir._f2f46_();
						}
					}
				}
				// Raised only after cleanup has run; in check mode the default token is never
				// cancelled.
				token.ThrowIfCancellationRequested();
                return Task.CompletedTask;
			};
			// Timers are paused while the worker runs and restarted in the finally block on every
			// path, including the early returns.
			CaptureTimer.Stop();
			tmr_IdleAction.Stop();
			tmr_IdleRefresh.Stop();
			try
			{
				if (checkOnly)
				{
					// Check mode calls the worker directly with no dialog; every check path
					// returns before any step that uses dlg.
					worker(null, default(System.Threading.CancellationToken));
					return success;
				}
				else
				{
					using (CancellableProgressDialog dlg = new CancellableProgressDialog(AppName, SharedResources.TransProg("~ButtonCancel"), worker))
					{
						dlg.OperationName     = SharedResources.TransProg("~MenuItemCombineSymbols");
						dlg.InfoText     = SharedResources.TransProg("~TitlePleaseWait");
						
						// Any result other than OK returns false, even if the worker set success.
						if (dlg.ShowDialog(this) != DialogResult.OK)
						{
							return false;
						}
						// Fitting and redrawing happen only after an OK result.
						_f1aca_.FitToWindow(1);
						_f1aca_.InvalidateAllViews(false);
					}
				}
			}
			catch
			{
			}
			finally
			{
                CaptureTimer.Start();
                tmr_IdleAction.Start();
                tmr_IdleRefresh.Start();
                _f1aca_._fdcf_ = false;
			}
			// Reached after the dialog path completes or an exception is swallowed; the earlier
			// returns skip this redraw.
			_f1aca_.InvalidateAllViews(false);
			return success;
		}
	}

};
