/*
 * Refreshes every derived text, link and cross-link held by a circuit's components, changing the
 * components in place and returning the same list, or null when the background worker asks to
 * cancel. It first gets a reference dictionary and an object table, either project-wide when a
 * project and circuit tree apply, or from the reference circuit alone. It then runs fixed stages
 * in order: dimension values, Grafcet step slots, switches, cable bundles, terminal strips,
 * potentials, cross references, connector pairing, parent and object references, reference text
 * boxes, and finally static tables. The stages share the object table, where a positive ID maps to
 * an object and the negated ID maps to the circuit that owns it. Each stage only ever raises the
 * changed, props_updated and drg_param_wires_updated flags, so they report whether any stage
 * changed anything.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Text;

using ValdeVan.FluidTools.Table.Base;
using System.Text.RegularExpressions;

namespace GalriVia
{
	public partial class FTCircuit
	{
		/// <summary>
		/// Callers may pass references, ref_tree, object_table and component_circs as null to have
		/// them computed here. A non-null bgw enables the cancellation checks and also tells the
		/// circuit tree queries, through a bool, that a worker is running. A null return means the
		/// run stopped partway; edits already made to components are not rolled back.
		/// </summary>
		public static ComponentList<FTComponent> UpdateTextLinks(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj,
			FTObject.ReferenceDictionary references, FTProject.ReferenceTree ref_tree, Hashtable object_table
			, Dictionary<long, FTCircuit> component_circs, FTComponent[] pot_tri_cons, FTKB kb
			, out bool changed, out bool props_updated, out bool drg_param_wires_updated, ref bool ces_updated
			, BackgroundWorker bgw)
		{
			// All three out flags start false and are only ever set to true below, so together
			// they report whether any stage changed something.
			changed = false;
			props_updated = false;
			drg_param_wires_updated = false;
			
			// Both suffixes stay null without a project or circuit tree, and they are only passed
			// on to FormatContents.
			string prj_de_pa_suffix = null;
			string prj_de_label_suffix = null;
			if (prj != null && prj.circuit_tree != null)
			{
				// The prefix of the reference circuit with a trailing dot, e.g. a prefix "P1.S2"
				// gives "P1.S2.", so a name can be joined to it directly.
				prj_de_pa_suffix = prj.circuit_tree.GetDesignationPrefix(ref_circ) + ".";
				prj_de_label_suffix = prj.circuit_tree.GetLabelPrefix(ref_circ) + ".";
			}
			
			////////////////////////////////////////////
			// update formulas that refer to dimension values
			////////////////////////////////////////////
            SharedResources.DebugLog("update dimension values");
			// Dimension values are recomputed before the reference-text stage further down, which
			// reads dimension components through DKI and skips dimension value labels.
			foreach (FTComponent comp in comps)
            {
				// Cancellation returns null, not comps; callers must treat null as aborted.
				if (bgw != null && bgw.CancellationPending) return null;

				if (comp.component_type == FTObject.ObjectType.Dimension)
				{
					comp.UpdateDimensionValue(true);
				}
			}
			
			////////////////////////////////////////////
			// update Grafcet text display attributes
			////////////////////////////////////////////
            SharedResources.DebugLog("update parameter text display attributes");
			// Two passes. The first clears each step's ActivatedByStep slot and maps every
			// enclosed step designation to the names of the Grafcets that enclose it. The second
			// writes that list into the step with that name, so a step that is no longer enclosed
			// keeps an empty slot.
			if (SharedResources.IsFeatureEnabled(SharedResources._f3363_.Grafcet))
			{
				Dictionary<string, string> stepdesignation_bygrafcet = new Dictionary<string, string>();
				Dictionary<string, FTComponent> steps_byname = new Dictionary<string, FTComponent>();
				foreach (FTComponent Comp in comps)
                {
					if (bgw != null && bgw.CancellationPending) return null;

					try
					{
						if (Comp.is_grafcet)
						{
							//Grafcets
							string flags = Comp.TypeInfo.GetParameter("flags");
							// This is a substring test, so any flags text containing "enclosing"
							// marks an enclosing Grafcet.
							if (!string.IsNullOrEmpty(flags) && flags.Contains("enclosing"))
							{
								string enclosedSubs = Comp.TypeInfo.GetParameter("enclosedSubs");
								if (!string.IsNullOrEmpty(enclosedSubs))
								{
									string grafcet_name = Comp.TypeInfo.GetParameter("name");
									string subGrafcetIndex = Comp.TypeInfo.GetParameter("subGrafcet");
									if (!string.IsNullOrEmpty(subGrafcetIndex))
									{
										// A sub-Grafcet index gives a qualified name, e.g. name
										// "Main" with subGrafcet "2" gives "G2.Main".
										grafcet_name = "G" + subGrafcetIndex + "." + grafcet_name;
									}
									// Comma, semicolon and space all separate names, and empty
									// pieces are dropped, so "S1, S2;S3" gives S1, S2 and S3.
									string[] substep_designations = enclosedSubs.Split(",; ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
									if (substep_designations != null && substep_designations.Length > 0)
									{
										foreach (string substep_designation in substep_designations)
										{
											// A step enclosed by several Grafcets gets every name,
											// e.g. "G2.Main, Aux".
											if (stepdesignation_bygrafcet.ContainsKey(substep_designation))
											{
												stepdesignation_bygrafcet[substep_designation] += ", " + grafcet_name;
											}
											else
											{
												stepdesignation_bygrafcet[substep_designation] = grafcet_name;
											}
										}	
									}
								}
							}
						}
						else if (Comp.is_grafcet_step)
						{
							//Steps
							if (Comp.Slots != null && Comp.Slots.ContainsKey("ActivatedByStep"))
							{
								// The slot is cleared only when it already exists; steps without
								// it receive it in the second pass if something encloses them.
								Comp.Slots["ActivatedByStep"] = "";
							}
							string step_name = Comp.TypeInfo.GetParameter("name");
							if (!string.IsNullOrEmpty(step_name))
							{
								// Step names are keys, so if two steps share a name only the last
								// one seen gets the slot.
								steps_byname[step_name] = Comp;
							}
						}
					}
					catch {} //ignore errors here
				}
				// Designations with no step of that name are skipped, since only keys found in
				// steps_byname are written.
				foreach (string substep_designation in stepdesignation_bygrafcet.Keys)
                {
					if (bgw != null && bgw.CancellationPending) return null;

					try
					{
						// A step whose Slots is null gets a new dictionary before the value is
						// stored.
						if (steps_byname.ContainsKey(substep_designation))
						{
							FTComponent step = steps_byname[substep_designation];
							if (step.Slots == null)
							{
								step.Slots = new Dictionary<string, string>();
							}
							if (step.Slots.ContainsKey("ActivatedByStep"))
							{
								step.Slots["ActivatedByStep"] = stepdesignation_bygrafcet[substep_designation];
							}
							else
							{
								step.Slots.Add("ActivatedByStep", stepdesignation_bygrafcet[substep_designation]);
							}
						}
					}
					catch {} //ignore errors here
				}
			}
			
			// These designation format values belong to the reference circuit. They are read once
			// here and passed to the cable and terminal collectors and to FormatContents.
			DesignationFormat sde_variant = ref_circ.GetDesignationFormat(prj);
			string ref_prefix = ref_circ.GetReferencePrefix(prj);
			string pge_prefix = ref_circ.GetPagePrefix(prj);
			string pge_suffix = ref_circ.GetPageSuffix(prj);
			string variant_suffix = ref_circ.GetVariantSuffix(prj);
			bool set_variant_modified = ref_circ.IsVariantModified(prj);

            // component_circs is only filled when the caller passed null and the project path
            // applies; otherwise it stays null and is passed on as it is.
            if (component_circs == null)
            {
                SharedResources.DebugLog("GetComponentCircuits");
                if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
                {
                    component_circs = prj.GetComponentCircuits();
                }
            }
			
			// Project path: references and object_table are collected again only when either is
			// null, and then both are replaced, together with ref_tree.
			if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
			{
				if (object_table == null || references == null)
                {
                    SharedResources.DebugLog("CollectReferences start");
					// The boolean arguments are passed as they stand; the same flags select what
					// is collected in the local branch below.
					prj.CollectReferences(ref_circ, out ref_tree, out references, true, true, true, true, true, false, false, true);
                    SharedResources.DebugLog("CollectReferences end");
                    SharedResources.DebugLog("CollectObjectIDs start");
					object_table = prj.CollectObjectIDs(ref_circ);
                    SharedResources.DebugLog("CollectObjectIDs end");
                }
			}
			else
			{
				// Local path: the caller's references, tree and object table are always discarded
				// and rebuilt from ref_circ alone.
				references = new FTObject.ReferenceDictionary();
				// The root node's text comes from the translated "~AttributeTree" entry.
				ref_tree = new FTProject.ReferenceTree(SharedResources.TransProg("~AttributeTree"), 0, null, null);
				ref_tree = FTTreeNode.AddCircuitReferences(ref_circ, null, "", references, ref_tree, 
					true, true, true, true, true, true, false, false, null, false);
				object_table = ref_circ.CollectObjectIDs();
			}
			
			////////////////////////////////////////////
			// fill the controller field format
			////////////////////////////////////////////
			SharedResources.LanguageTable pdi = null;
			// pdi is the circuit-wide PLC designation table applied to reference text contents
			// below, unless a text box has its own controller_info.
			pdi = SharedResources.GetPLCDesignationInfo(ref_circ, prj);

			////////////////////////////////////////////
			// fill the cables array
			////////////////////////////////////////////
            SharedResources.DebugLog("cables");
            SharedResources.DebugLog("switches");
			Dictionary<FTComponent, FTCircuit> switch_comps;
			// Project path: switch components come from the whole circuit tree. Local path: only
			// comps with switch_info.on, each mapped to ref_circ.
			if (prj != null && prj._f2e71_(ref_circ))
            {
				switch_comps = prj.circuit_tree.GetSwitchComps(bgw != null);
			}
			else
			{
				switch_comps = new Dictionary<FTComponent, FTCircuit>();
				foreach (FTComponent comp in comps)
                {
					if (comp.switch_info != null && comp.switch_info.on)
					{
						switch_comps.Add(comp, ref_circ);
					}
				}
			}
			// UpdateSwitchLinks reports changes through the shared changed flag.
			UpdateSwitchLinks(prj, ref_circ, comps, switch_comps, component_circs, ref changed, bgw);

            ////////////////////////////////////////////
            // update cable references
            ////////////////////////////////////////////
            SharedResources.DebugLog("cables");
            // cableref maps a bundle ID to a Hashtable of cable ID to cable component, as read
            // back in the bundle loop below.
            Hashtable cableref = new Hashtable(comps.Count);
			ComponentList<FTComponent> cable_bundles = new ComponentList<FTComponent>();
			foreach (FTComponent comp in comps)
            {
				if (comp.component_type == FTObject.ObjectType.CableBundle)
				{
					cable_bundles.Add(comp);
				}
			}

			// Alien-wire cables and cables without Cable info are left out of the local
			// collection.
			ComponentList<FTComponent> cables_of_ref_circ = new ComponentList<FTComponent>();
			foreach (FTComponent comp in comps)
			{
				if (comp.component_type == FTObject.ObjectType.Cable && comp.Cable != null && !comp.Cable.alien_wire)
				{
					cables_of_ref_circ.Add(comp);
				}
			}
			// The collection runs twice into the same cableref: first the local cables, then the
			// project-wide cable components. Both runs use only the local bundles.
			CollectCables(cables_of_ref_circ.ToArray(), cable_bundles.ToArray(), 
				object_table, cableref, sde_variant, ref_prefix, pge_prefix, pge_suffix, bgw);
			FTComponent[] cbcbs;
			if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
            {
				cbcbs = prj.circuit_tree.GetCableComponents(null, bgw != null);
				if (cbcbs != null && cbcbs.Length > 0)
                {
					CollectCables(cbcbs, cable_bundles.ToArray(),
                        object_table, cableref, sde_variant, ref_prefix, pge_prefix, pge_suffix, bgw);
                }
            }
			
            ////////////////////////////////////////////
            // update components that use the cables array
            ////////////////////////////////////////////
            foreach (FTComponent comp in comps)
            {
                try
                {
                    if (comp.component_type == FTObject.ObjectType.CableBundle)
                    {
                        // A bundle without harness info gets an empty one, so the entry loop below
                        // runs over an empty list.
                        if (comp.CableBundle == null)
                        {
                            comp.CableBundle = new FTComponent.HarnessInfo();
                        }

                        // cables2 is null when no cable was collected for this bundle; then
                        // existing entries are only checked, and nothing is added.
                        Hashtable cables2 = (Hashtable)cableref[comp.ID];
                        // changed_cables is the bundle's own list, not a copy, so adds and removes
                        // through it change the bundle.
                        List<FTComponent.HarnessInfo.HarnessCable> changed_cables = comp.CableBundle.cables;
                        List<FTComponent.HarnessInfo.HarnessCable> del_cab
                            = new List<FTComponent.HarnessInfo.HarnessCable>();
						// For each existing entry: relink it by original name if its cable is no
						// longer collected for this bundle, refresh its designation when its cable
						// is collected, and queue it for deletion when it has neither ID nor
						// designation, or its ID no longer names a cable in the object table.
						foreach (FTComponent.HarnessInfo.HarnessCable cable_info in comp.CableBundle.cables)
                        {
                            // The original-name reference gives the IDs of the objects that
                            // carried this designation; the first of them that is a Cable in the
                            // object table becomes the entry's cable.
                            if (cable_info.cable_id != 0 && cables2 != null && !cables2.ContainsKey(cable_info.cable_id))
                            {
                                Dictionary<long, string> ht3 = references.GetValue(cable_info.designation + FTConst.ReferenceKey_OriginalName);
                                if (ht3 != null && ht3.Count > 0)
                                {
                                    foreach (long id2 in ht3.Keys)
                                    {
                                        if (object_table.ContainsKey(id2) 
                                            && object_table[id2] is FTComponent
                                            && ((FTComponent)object_table[id2]).component_type == FTObject.ObjectType.Cable)
                                        {
                                            cable_info.cable_id = id2;
                                            break;
                                        }
                                    }
                                }
                            }
                            // A matched cable is removed from cables2, so only cables that have no
                            // entry yet remain for the add loop.
                            if (cable_info.cable_id > 0 && cables2 != null && cables2.ContainsKey(cable_info.cable_id))
                            {
                                FTComponent cable2 = (FTComponent)cables2[cable_info.cable_id];
                                // The negated cable ID looks up the circuit that owns the cable,
                                // which GetRelativeDesignation needs.
                                FTCircuit cable2circ = (FTCircuit)object_table[-cable2.ID];

                                cable_info.designation = GetRelativeDesignation(ref_circ, prj, cable2, cable2circ, cable2.designation);
                                cables2.Remove(cable_info.cable_id);
                            }
                            // cable_id < 1 covers both zero and negative IDs.
                            if (cable_info.cable_id < 1 && string.IsNullOrEmpty(cable_info.designation))
                            {
                                del_cab.Add(cable_info);
                                continue;
                            }
                            else
                            {
                                if (cable_info.cable_id > 0 && !object_table.Contains(cable_info.cable_id))
                                {
                                    del_cab.Add(cable_info);
                                    continue;
                                }
                                else
                                {
                                    if (cable_info.cable_id > 0 && object_table.Contains(cable_info.cable_id))
                                    {
                                        object o = object_table[cable_info.cable_id];
                                        if (!(o is FTComponent))
                                        {
                                            del_cab.Add(cable_info);
                                            continue;
                                        }
                                        else
                                        {
                                            FTComponent cie2 = (FTComponent)o;
                                            // Entries pointing at non-cables, cables without Cable
                                            // info, or alien wires are removed too.
                                            if ((cie2.component_type != FTObject.ObjectType.Cable || cie2.Cable == null || cie2.Cable.alien_wire))
                                            {
                                                del_cab.Add(cable_info);
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Any cables left in cables2 get new entries at the end of the list.
                        // Hashtable order is not defined, so their order is not defined either.
                        if (cables2 != null && cables2.Count > 0)
                        {
                            foreach (FTComponent c in cables2.Values)
                            {
                                FTComponent.HarnessInfo.HarnessCable ci = new FTComponent.HarnessInfo.HarnessCable();
                                ci.cable_id = c.ID;
                                FTCircuit cir = (FTCircuit)object_table[-c.ID];

                                ci.designation = GetRelativeDesignation(ref_circ, prj, c, cir, c.designation);
                                changed_cables.Add(ci);
                                drg_param_wires_updated = changed = true;
                            }
                        }
						// Removal waits until after the entry loop, because removing from a List
						// inside its own foreach throws InvalidOperationException.
						foreach (FTComponent.HarnessInfo.HarnessCable ci in del_cab)
                        {
                            changed_cables.Remove(ci);
                            drg_param_wires_updated = changed = true;
                        }
                    }
                }
                catch { }
            }


            ////////////////////////////////////////////
            // fill the terminals array
            ////////////////////////////////////////////
            SharedResources.DebugLog("terminals");
            // terminalref maps a terminal strip ID to a dictionary of terminal ID to terminal
            // component.
            Dictionary<long, Dictionary<long, FTComponent>> terminalref = new Dictionary<long, Dictionary<long, FTComponent>>(comps.Count);
            ComponentList<FTComponent> tstrips = new ComponentList<FTComponent>();
			foreach (FTComponent comp in comps)
            {
				if (comp.component_type == FTObject.ObjectType.TerminalStrip)
                {
					tstrips.Add(comp);
				}
            }

            ComponentList<FTComponent> terminals = new ComponentList<FTComponent>();
			foreach (FTComponent comp in comps)
            {
				if (comp.component_type == FTObject.ObjectType.Terminal)
                {
					terminals.Add(comp);
				}
			}
			
            // As with cables, local terminals are collected first and then project-wide ones, into
            // the same map and for the local strips only.
            CollectTerminals(terminals.ToArray(), tstrips.ToArray(),
				object_table, terminalref, sde_variant, ref_prefix, pge_prefix, pge_suffix, bgw);
			
            FTComponent[] tec;
			if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
            {
				tec = prj.circuit_tree.GetTerminalComponents(null, bgw != null);
                if (tec != null && tec.Length > 0)
                {
					CollectTerminals(tec, tstrips.ToArray(),
                        object_table, terminalref, sde_variant, ref_prefix, pge_prefix, pge_suffix, bgw);
                }
            }
			
            ////////////////////////////////////////////
            // update components that use the terminals array
            ////////////////////////////////////////////
            UpdateTerminalConnections(comps, ref_circ, prj, object_table, references, ref_circ.root_node,
				pot_tri_cons, ref changed, bgw);
			
            foreach (FTComponent comp in comps)
            {
                try
                {
                    if (comp.component_type == FTObject.ObjectType.TerminalStrip)
                    {
                        if (comp.TerminalStrip == null)
                        {
                            comp.TerminalStrip = new FTComponent.TerminalStripInfo();
                        }

                        Dictionary<long, FTComponent> terminals2 = terminalref.ContainsKey(comp.ID)
                            ? terminalref[comp.ID] : null;
						// Every entry is first marked deleted and only cleared when it matches a
						// collected terminal. Unmatched entries stay in the list with deleted set.
						foreach (FTComponent.TerminalStripInfo.TerminalEntry ti in comp.TerminalStrip.terminals)
                        {
                            try
                            {
                                ti.deleted = true;

                                string ti_designation = null;
                                // The entry's own part starts at the last place the strip
                                // designation occurs, e.g. "=A1-X1:3" with strip "-X1" gives index
                                // 3 and "-X1:3". When the strip designation is at index 0 or
                                // missing, ti_designation stays null.
                                if (!string.IsNullOrEmpty(ti.designation) && !string.IsNullOrEmpty(comp.designation))
                                {
                                    int idx = ti.designation.LastIndexOf(comp.designation);
                                    if (idx > 0 && idx < ti.designation.Length)
                                    {
                                        ti_designation = ti.designation.Substring(idx);
                                    }
                                }

                                // Only entries without an ID are matched by designation; the first
                                // terminal whose designation is equal wins.
                                if (terminals2 != null && ti.terminal_id == 0 && !string.IsNullOrEmpty(ti_designation))
                                {
                                    foreach (long tid in terminals2.Keys)
                                    {
                                        if (terminals2[tid].designation == ti_designation)
                                        {
                                            ti.terminal_id = tid;
                                            break;
                                        }
                                    }
                                }

                                // An ID not collected for this strip is relinked through its
                                // original-name reference to the first Terminal found. If that new
                                // ID is not collected either, the entry stays deleted.
                                if (ti.terminal_id != 0 && terminals2 != null && !terminals2.ContainsKey(ti.terminal_id))
                                {
                                    Dictionary<long, string> ht3 = references.GetValue(ti.designation + FTConst.ReferenceKey_OriginalName);
                                    if (ht3 != null && ht3.Count > 0)
                                    {
                                        foreach (long id2 in ht3.Keys)
                                        {
                                            if (object_table.ContainsKey(id2)
                                                && object_table[id2] is FTComponent
                                                && ((FTComponent)object_table[id2]).component_type == FTObject.ObjectType.Terminal)
                                            {
                                                ti.terminal_id = id2;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // A matched terminal is refreshed, removed from terminals2 so it
                                // is not added again, and the entry is undeleted.
                                if (ti.terminal_id != 0 && terminals2 != null && terminals2.ContainsKey(ti.terminal_id))
                                {
                                    FTComponent terminal = terminals2[ti.terminal_id];
                                    FTCircuit terminalcirc = (FTCircuit)object_table[-terminal.ID];
                                    ti.designation = GetRelativeDesignation(ref_circ, prj, terminal, terminalcirc, terminal.designation);
                                    ti.terminal_designation = terminal.Terminal.designation;
                                    terminals2.Remove(ti.terminal_id);
                                    ti.deleted = false;
                                }
                            }
                            catch { }
                        }
                        // Leftover terminals are sorted with RelatedTerminalComparer and written
                        // into the slot FindTerminalIndex returns. A terminal with no slot (index
                        // below zero) is skipped. Only this step sets comp.changed for the strip.
                        if (terminals2 != null && terminals2.Count > 0)
                        {
							List<FTComponent> new_terminal_components = new List<FTComponent>(terminals2.Count);
							new_terminal_components.AddRange(terminals2.Values);
							new_terminal_components.Sort(new RelatedTerminalComparer());
							foreach (FTComponent terminal_comp in new_terminal_components)
                            {
								int idx = comp.TerminalStrip.FindTerminalIndex(terminal_comp.Terminal);
                                if (idx >= 0)
                                {
                                    FTComponent.TerminalStripInfo.TerminalEntry ti
                                        = comp.TerminalStrip.terminals[idx];
									ti.terminal_id = terminal_comp.ID;
                                    FTCircuit terminalcirc = (FTCircuit)object_table[-terminal_comp.ID];
									ti.designation = GetRelativeDesignation(ref_circ, prj, terminal_comp, terminalcirc, terminal_comp.designation);
                                    ti.terminal_designation = terminal_comp.Terminal.designation;
									ti.deleted = false;
									comp.changed 
										= drg_param_wires_updated = changed = true;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
			
            ////////////////////////////////////////////
            // fill the potentials array and update components that use it
            ////////////////////////////////////////////
			UpdateTerminalPotentials(terminals.ToArray(), ref_circ, prj, bgw);
			
            SharedResources.DebugLog("potentials");
            // Project path: potential components from the whole tree; local path: every component
            // of ref_circ.
            FTComponent[] bieds = null;
			if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
            {
				bieds = prj.circuit_tree.GetPotentialComponents(bgw != null);
            }
			else
			{
				bieds = ref_circ.Components.ToArray();
			}
			if (bieds != null && bieds.Length > 0)
			{
				Dictionary<string, ComponentList<FTComponent>> components_bypotid = new Dictionary<string, ComponentList<FTComponent>>();
				// A component counts as having a potential once it has a potential designation
				// attribute with an object ID > 0. Components are then grouped by the link ID of
				// their potential attribute.
				foreach (FTComponent c in bieds)
				{
					if (!c.has_potential && c.GetAttributeObjectId(FTConst.PotentialDesignationKey) > 0)
					{
						c.has_potential = true;
					}
					if (c.has_potential)
					{
						string potid = c.GetAttributeLinkId(FTConst.PotentialKey);
						if (!string.IsNullOrEmpty(potid))
						{
							if (!components_bypotid.ContainsKey(potid))
							{
								components_bypotid.Add(potid, new ComponentList<FTComponent>(1, comps.comparer));
							}
							components_bypotid[potid].Add(c);
						}
					}
				}
				// A potential text becomes "" with no link or group, "<?>" for a group whose size
				// is not two, and the peer's formatted designation for a pair. E.g. group [A, B]
				// seen from B shows A's designation; a group holding only B shows "<?>".
				foreach (FTComponent comp in comps)
                {
					if (bgw != null && bgw.CancellationPending) return null;

					if (comp.has_potential)
					{
						comp.RefreshAttribute(FTConst.PotentialKey);
						string potid = comp.GetAttributeLinkId(FTConst.PotentialKey);
						string potential_designation = "";
						if (!string.IsNullOrEmpty(potid) && components_bypotid.ContainsKey(potid))
						{
							potential_designation = "<?>";
							if (components_bypotid[potid].Count == 2)
							{
								FTComponent peer_comp = components_bypotid[potid][0];
								if (peer_comp.ID == comp.ID) peer_comp = components_bypotid[potid][1];
								potential_designation = FormatDesignation(prj, ref_circ, peer_comp, true, component_circs);
							}
						}
						// The attribute is written, and the flags raised, only when the new text
						// differs from the stored value.
						if (comp.GetAttributeValue(FTConst.PotentialKey) != potential_designation)
						{
							props_updated = changed = true;
							comp.SetAttribute(FTConst.PotentialKey, potential_designation, potid);
						}
					}
				}
			}

			////////////////////////////////////////////
			// update cross references
			////////////////////////////////////////////
			SharedResources.DebugLog("ross references");
			// Project path uses the tree's cross-reference components, local path the circuit's
			// own; components are then grouped by cross_reference_uri.
			FTComponent[] cross_ref_comps = null;
			if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
			{
				cross_ref_comps = prj.circuit_tree.GetCrossReferenceComponents(bgw != null);
			}
			else
			{
				cross_ref_comps = ref_circ.GetCrossReferenceComponents();
			}
			if (cross_ref_comps != null && cross_ref_comps.Length > 0)
			{
				try
				{
					Dictionary<string, ComponentList<FTComponent>> components_byuri = new Dictionary<string, ComponentList<FTComponent>>();
					foreach (FTComponent c in cross_ref_comps)
					{
						if (!string.IsNullOrEmpty(c.cross_reference_uri))
						{
							if (!components_byuri.ContainsKey(c.cross_reference_uri))
							{
								components_byuri.Add(c.cross_reference_uri, new ComponentList<FTComponent>(1, comps.comparer));
							}
							components_byuri[c.cross_reference_uri].Add(c);
						}
					}
					foreach (FTComponent comp in comps)
					{
						if (bgw != null && bgw.CancellationPending) return null;

						if (comp.is_cross_reference_object)
						{
							// The text is cleared first. A reference text has its Target blanked
							// after the old value is saved; a plain text gets one empty line. So a
							// cross reference that is unlinked or has no partner ends up blank.
							FTComponent text_comp = comp.GetCrossReferenceTextComponent();
							string old_target = null;
							string[] old_contents = null;
							string new_contents_opposite_reference = null;
							if (text_comp != null)
							{
								old_contents = text_comp.GraphProps.text_box.contents;
								if (text_comp.GraphProps.text_box.is_reference)
								{
									old_target = text_comp.GetAttributeValue("Target");
									text_comp.SetAttribute("Target", "", "");
								}
								else
								{
									text_comp.GraphProps.text_box.contents = new string[] { "" };
									text_comp.GraphProps.text_box.display_contents = null;
								}
								// Only linked cross references with a non-empty URI that is in the
								// map look for a partner.
								if (!string.IsNullOrEmpty(comp.cross_reference_uri) && comp.cross_reference_linked && components_byuri.ContainsKey(comp.cross_reference_uri))
								{
									ComponentList<FTComponent> comps2 = components_byuri[comp.cross_reference_uri];
									// With no other component on the URI, a change is counted only
									// if the old first line was non-empty and the first label does
									// not end with the page reference key.
									if (comps2 == null || comps2.Count < 2)
									{
										if (old_contents != null && old_contents.Length > 0 && !string.IsNullOrEmpty(old_contents[0])
											&& (text_comp.GraphProps.text_box == null || text_comp.GraphProps.text_box.labels == null || text_comp.GraphProps.text_box.labels.Length < 1 
											|| !text_comp.GraphProps.text_box.labels[0].EndsWith(FTConst.PageReferenceKey)))
										{
											props_updated = changed = true;
										}
									}
									else
									{
										// The first other component that yields a text component
										// is used, and the break stops the search. A partner that
										// has a text box but no separate text component is its own
										// text.
										foreach (FTComponent comp2 in comps2)
										{
											if (comp2.ID != comp.ID)
											{
												FTComponent text_comp2 = comp2.GetTextComponent();
												if (text_comp2 == null && comp2.GraphProps.text_box != null)
												{
													text_comp2 = comp2;
												}
												if (text_comp2 != null)
												{
													// A reference text writes Target and counts a change
													// when the new target differs from the old one. A
													// plain text box replaces its contents and counts a
													// change when the first line differs from the old
													// contents.
													if (text_comp.GraphProps.text_box.is_reference)
													{
														// For a reference text the Target comes from, in
														// this order: the partner's formatted designation
														// when linking by designation; the partner's first
														// line when it is its own plain text and not a cross
														// reference; the partner's Reference attribute, or
														// Label when that is empty; otherwise the partner's
														// display line, else its first content line.
														if (comp.cross_reference_by_designation)
															text_comp.SetAttribute("Target"
																, new_contents_opposite_reference = FormatDesignation(prj, ref_circ, text_comp2, true, component_circs)
																, "");
														else if (text_comp2 == comp2 && !comp2.is_cross_reference_object)
															text_comp.SetAttribute("Target"
																, new_contents_opposite_reference = text_comp2.GraphProps.text_box.contents[0]
																, "");
														else if (text_comp2.GraphProps.text_box.is_reference)
														{
															text_comp.SetAttribute("Target"
																, new_contents_opposite_reference = text_comp2.GetAttributeValue("Reference")
																, "");
															if (string.IsNullOrEmpty(new_contents_opposite_reference))
																text_comp.SetAttribute("Target"
																	, new_contents_opposite_reference = text_comp2.GetAttributeValue("Label")
																	, "");
														}
														else
														{
															new_contents_opposite_reference = text_comp2.GraphProps.text_box.contents[0];
															if (text_comp2.GraphProps.text_box.display_contents != null)
																new_contents_opposite_reference = text_comp2.GraphProps.text_box.display_contents[0];
															text_comp.SetAttribute("Target", new_contents_opposite_reference, "");
														}
														if (new_contents_opposite_reference != old_target)
														{
															props_updated = changed = true;
														}
														break;
													}
													else
                                                    {
														// For a plain text the contents come from the
														// formatted designation when linking by designation,
														// else the partner's Reference attribute when it is
														// a reference text, else the partner's first content
														// line (display_contents is not used here).
														if (comp.cross_reference_by_designation)
                                                        {
															text_comp.GraphProps.text_box.contents = new string[] {
                                                                    FormatDesignation(prj, ref_circ, text_comp2, true, component_circs) };
															if (old_contents == null || old_contents.Length < 1 || old_contents[0] != text_comp.GraphProps.text_box.contents[0]) props_updated = changed = true;
															break;
														}

														if (text_comp2.GraphProps.text_box.is_reference)
                                                        {
															text_comp.GraphProps.text_box.contents = new string[] { text_comp2.GetAttributeValue("Reference") };
															if (old_contents == null || old_contents.Length < 1 || old_contents[0] != text_comp.GraphProps.text_box.contents[0]) props_updated = changed = true;
															break;
														}
														else
                                                        {
															text_comp.GraphProps.text_box.contents = new string[] { text_comp2.GraphProps.text_box.contents[0] };
															if (old_contents == null || old_contents.Length < 1 || old_contents[0] != text_comp.GraphProps.text_box.contents[0]) props_updated = changed = true;
															break;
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
				}
				catch { }
			}

			////////////////////////////////////////////
			// update connectors
			////////////////////////////////////////////
            SharedResources.DebugLog("connectors");
            // tempcons is a shared buffer passed to every GetConnectors call. Connectors are keyed
            // by ID, and Dictionary.Add throws on a repeated ID.
            List<FTConnector> tempcons = new List<FTConnector>();

			Dictionary<long, FTConnector> connectors = new Dictionary<long, FTConnector>();
			foreach (FTComponent comp in comps)
			{
				if (comp.component_type != FTObject.ObjectType.Text)
				{
					foreach (FTConnector c in comp.GetConnectors(tempcons))
					{
						connectors.Add(c.ID, c);
					}
				}
			}

			// Cancellation is checked once here, between collecting connectors and pairing them.
			if (bgw != null && bgw.CancellationPending) return null;

			try
            {
				foreach (FTConnector c in connectors.Values)
                {
					FTComponent comp = c.component;
                    // Each connector is put into the object table under its own ID, so
                    // connected-connector lookups below find it.
                    object_table[c.ID] = c;
                    if (c.connector_info != null)
                    {
                        // A connector with no valid partner is relinked through the original-name
                        // reference of designation2. Only the first referenced component whose
                        // first connector is different, belongs to another component and is not a
                        // remote connector is tried. If CanConnect refuses, the search stops with
                        // no link.
                        if (c.connector_info.connected_connector_id <= 0
                            || !object_table.ContainsKey(c.connector_info.connected_connector_id)
                            || !(object_table[c.connector_info.connected_connector_id] is FTConnector))
                        {
                            if (!string.IsNullOrEmpty(c.connector_info.designation2))
                            {
                                Dictionary<long, string> ht3 = references.GetValue(c.connector_info.designation2 + FTConst.ReferenceKey_OriginalName);
                                if (ht3 != null && ht3.Count > 0)
                                {
                                    foreach (long id2 in ht3.Keys)
                                    {
                                        if (object_table.ContainsKey(id2)
                                            && object_table[id2] is FTComponent)
                                        {
											FTComponent c2comp = (FTComponent)object_table[id2];
                                            FTConnector cfc2 = c2comp.GetFirstConnector();
                                            if (cfc2 != null && cfc2.ID != c.ID && c.component.ID != c2comp.ID
                                                && !c2comp.is_remote_connector)
                                            {
                                                if (cfc2 == null || 
													!CanConnect(cfc2, c))
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    c.component.last_change = SharedResources.ChangeCounter;
                                                    c.connector_info.connected_connector_id = cfc2.ID;
                                                    c.connector_info.connected_connector_component_id = c2comp.ID;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
						// Old values are kept to detect a change once the partner data is written.
						string designation_old = c.designation;
						string designation2_eg_old = c.designation2_effectiv;
						// designation2_effectiv is reset each time and is set again only when the
						// partner's label format applies.
						c.designation2_effectiv = null;
						if (object_table.ContainsKey(c.connector_info.connected_connector_id))
                        {
							if (object_table[c.connector_info.connected_connector_id] is FTConnector)
                            {
								FTConnector other = (FTConnector)object_table[c.connector_info.connected_connector_id];
                                try
                                {
                                    // Without project data the partner is taken to be in ref_circ.
                                    // The partner path is component plus connector, e.g. "-K1" and
                                    // "A1" give "-K1.A1", unless the partner's designation is
                                    // affected by its remote connected connector, in which case
                                    // only the component designation is used.
                                    FTCircuit ocirc = ref_circ;
                                    string de_pa = other.component.designation;
                                    if (other.connector_info == null || !other.connector_info.designation_affected_by_remote_connected_connector)
                                    {
                                        de_pa = other.component.designation + "." + other.designation;
                                    }
									// On the project path FindObject gives the partner's circuit,
									// which is used for the relative designation here and for the
									// page and reference prefixes below.
									if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
									{
										prj.FindObject(c.connector_info.connected_connector_id, out ocirc);
										c.connector_info.designation2 = GetRelativeDesignation(ref_circ, prj, other.component, 
											ocirc, de_pa);
									}
									else
                                        c.connector_info.designation2 = de_pa;
                                    // With a label-format partner the connector designation is the
                                    // partner's label. For through-pins or end-attached
                                    // connectors, designation2_effectiv is the end designation
                                    // when an end format exists, else the label built with
                                    // through_pins; otherwise it is the label itself.
                                    if (other.connector_info != null && other.connector_info.designation_affected_by_remote_connected_connector
                                        && other.component.TextBox != null
                                        && other.component.TextBox.is_label_format)
                                    {
                                        c.designation = other.component.GetLabelDesignation(false, ocirc, ref_circ, prj, out bool _);
                                        if (c.connector_info.through_pins || c.connector_info.attached_to_end)
                                        {
                                            if (other.component.TextBox.is_label_format
                                                && !string.IsNullOrEmpty(other.component.TextBox.end_label_format))
                                            {
                                                c.designation2_effectiv = other.component.GetEndDesignation(c.connector_info.attached_to_end, ocirc, ref_circ, prj, out bool _);
                                            }
                                            else
                                            {
                                                c.designation2_effectiv = other.component.GetLabelDesignation(c.connector_info.through_pins, ocirc, ref_circ, prj, out bool _);
                                            }
                                        }
                                        else
                                        {
                                            c.designation2_effectiv = c.designation;
                                        }
                                    }
                                    else
                                    {
                                        c.designation = other.designation;
                                    }
                                    // A remote connector mirrors its partner: it copies the
                                    // designation and a clone of the partner's text box, keeping
                                    // its own style name and simple_recursive. Inherited page
                                    // prefix, page suffix and reference prefix are replaced by the
                                    // partner circuit's values, with inheritance turned off.
                                    if (c.component.is_remote_connector)
                                    {
                                        c.component.designation = c.designation;
                                        bool t1 = c.component.TextBox.simple_recursive;
                                        string t2 = c.component.TextBox.style_name;
                                        c.component.TextBox = other.component.TextBox.Clone();
                                        c.component.TextBox.style_name = t2;
                                        if (c.component.TextBox.inherit_page_prefix)
                                        {
                                            c.component.TextBox.inherit_page_prefix = false;
                                            c.component.TextBox.page_prefix = ocirc.GetPagePrefix(prj);
                                        }
                                        if (c.component.TextBox.inherit_page_suffix)
                                        {
                                            c.component.TextBox.inherit_page_suffix = false;
                                            c.component.TextBox.page_suffix = ocirc.GetPageSuffix(prj);
                                        }
                                        if (c.component.TextBox.inherit_reference_prefix)
                                        {
                                            c.component.TextBox.inherit_reference_prefix = false;
                                            c.component.TextBox.reference_prefix = ocirc.GetReferencePrefix(prj);
                                        }
                                        c.component.TextBox.simple_recursive = t1;
                                    }
                                }
                                catch { }
                            }
                        }
						// A changed designation or effective designation stamps the component with
						// the current change counter.
						if (designation_old != c.designation
							|| designation2_eg_old != c.designation2_effectiv)
                        {
							changed = true;
							props_updated = true;
							comp.last_change = SharedResources.ChangeCounter;
						}
                    }
                }
            }
            catch { }

			// Every connector in the project that names a local connector as its remote gets that
			// local connector linked back to it, but only when the local one has no valid
			// connected ID. Info is created when missing, and a change counts only if the ID
			// moved.
			if (prj != null && prj.circuit_tree != null)
            {
				foreach (FTCircuit circ in prj.circuit_tree)
                {
					foreach (FTComponent comp in circ.Components)
					{
						if (comp.component_type != FTObject.ObjectType.Text)
						{
							if (bgw != null && bgw.CancellationPending) return null;

							foreach (FTConnector c in comp.GetConnectors(tempcons))
							{
								if (c.connector_info != null && c.connector_info.remote_connector_id > 0)
								{
									if (object_table.ContainsKey(c.connector_info.remote_connector_id) 
										&& object_table[c.connector_info.remote_connector_id] is FTConnector
										&& connectors.ContainsKey(c.connector_info.remote_connector_id))
									{
										FTConnector c2 = connectors[c.connector_info.remote_connector_id];
										if (c2.connector_info == null)
										{
											c2.connector_info = new FTConnector.ComponentConnectorInfo();
										}
										long oldid = c2.connector_info.connected_connector_id;
										if (c2.connector_info.connected_connector_id < 1 ||
											!object_table.ContainsKey(c2.connector_info.connected_connector_id))
                                        {
											c2.connector_info.connected_connector_id = c.ID;
											c2.connector_info.connected_connector_component_id = c.component.ID;
										}
										if (c2.connector_info.connected_connector_id != oldid)
										{
											changed = true;
											props_updated = true;
										}
									}
								}
							}
						}
					}
				}
            }

            ////////////////////////////////////////////
            // update parent object references
            ////////////////////////////////////////////
            SharedResources.DebugLog("parent object");
            // Parent object references are updated before general object references.
            UpdateParentObjectReferences(comps, ref_circ, prj, object_table, references, ref changed, bgw);
            ////////////////////////////////////////////
            // update references
            ////////////////////////////////////////////
			SharedResources.DebugLog("references");
			UpdateObjectReferences(comps, ref_circ, prj, object_table, references, ref changed, bgw);

			////////////////////////////////////////////
			// fill/update static tables
			////////////////////////////////////////////
			SharedResources.DebugLog("static tables");
			// tx_ctrls maps a table group ID to its static table's link info. Texts whose
			// GroupParent is such a group have their label renames recorded below.
			Dictionary<long, TableLinkInfo> tx_ctrls = new Dictionary<long, TableLinkInfo>();
			foreach (FTComponent comp in comps)
            {
                try
                {
                    if (comp.component_type == FTObject.ObjectType.Table
                        && comp.GraphProps.text_box != null
                        && comp.GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.StaticTable
                        && comp.GraphProps.text_box.table_link != null && comp.TableGroup != null)
                    {
                        tx_ctrls[comp.TableGroup.ID] = comp.GraphProps.text_box.table_link;
                    }
                }
                catch { }
            }


			// Renames are gathered per table link and applied together after the text loop.
			Dictionary<TableLinkInfo, UpdatedAttributeLinkInfoCollection> table_denames = new Dictionary<TableLinkInfo, UpdatedAttributeLinkInfoCollection>();

			char ref_file_sep = ref_circ.GetFileSeparator(prj);
			
			SharedResources.DebugLog("text references");
            foreach (FTComponent comp in comps)
            {
				char c_file_sep = ref_file_sep;
				// Cross-reference objects split labels with '\0' instead of the circuit's file
				// separator.
				if (comp.is_cross_reference_object) c_file_sep = '\0';
				
				try
                {
                    if (comp.GraphProps.text_box != null 
                        && comp.GraphProps.text_box.is_reference
                        && comp.GraphProps.text_box.labels != null)
                    {
						string[] p = null;

						if (bgw != null && bgw.CancellationPending) return null;

						// Texts that link to a dimension with a first label ending in
						// ".~DimensionValueString" skip label resolution and go straight to the
						// auto-size step.
						if (comp.linked_component?.component_type != FTObject.ObjectType.Dimension
							|| comp.GraphProps.text_box.labels.Length == 0 
							|| !comp.GraphProps.text_box.labels[0].EndsWith(".~DimensionValueString"))
						{
							bool toleranceFormat = false;
							// update reference id array size if necessary
							if (comp.linked_component != null
								&& (comp.GraphProps.text_box.ref_ids == null
								 || comp.GraphProps.text_box.ref_ids.Length != comp.GraphProps.text_box.labels.Length))
							{
								// When ref_ids was null, oldid is null here and only original name
								// labels receive an ID.
								long[] oldid = comp.GraphProps.text_box.ref_ids;
								// E.g. 3 labels with 2 old IDs, and label 0 ending in the
								// original-name key, give [linked ID, old[1], 0].
								comp.GraphProps.text_box.ref_ids = new long[comp.GraphProps.text_box.labels.Length];
								for (int i = 0; i < comp.GraphProps.text_box.ref_ids.Length; i++)
								{
									if (comp.GraphProps.text_box.labels[i].EndsWith(FTConst.ReferenceKey_OriginalName))
									{
										comp.GraphProps.text_box.ref_ids[i] = comp.linked_component.ID;
									}
									else if (oldid != null && i < oldid.Length)
									{
										comp.GraphProps.text_box.ref_ids[i] = oldid[i];
									}
								}
							}
							
							// p holds one resolved text per label; a slot stays null when nothing
							// resolved it, and FormatContents receives it that way.
							if (comp.GraphProps.text_box.ref_ids != null 
								&& comp.GraphProps.text_box.ref_ids.Length == comp.GraphProps.text_box.labels.Length)
							{
								p = new string[comp.GraphProps.text_box.ref_ids.Length];

								if (comp.GraphProps.text_box.ref_id_parts != null)
								{
									for (int i = 0; i < comp.GraphProps.text_box.ref_id_parts.Length; i++)
									{
										try
										{
											StringBuilder sb = new StringBuilder();
											int k = 0;
											string c = comp.GraphProps.text_box.labels[i];
											string cc = c;
											// Each part from SplitLabel is used as [0] text
											// before, [1] reference path, [2] text after. A label
											// is rebuilt only when its part count equals its
											// stored part ID count.
											string[][] t2 = FTComponent.ComponentGraphics.FTTextBox.SplitLabel(c, c_file_sep);
											if (comp.GraphProps.text_box.ref_id_parts[i] != null && t2.Length == comp.GraphProps.text_box.ref_id_parts[i].Length)
											{
												try
												{
													// A label with a single part keeps its part ID equal
													// to the label's ref_ids entry.
													if (comp.GraphProps.text_box.ref_id_parts[i].Length == 1) comp.GraphProps.text_box.ref_id_parts[i][0] = comp.GraphProps.text_box.ref_ids[i];
												}
												catch { }
												foreach (string[] ss in t2)
												{
													string rs2 = ss[1];
													sb.Append(ss[0]);
													// k walks the part IDs in step with the parts; each
													// ID is looked up in the object table, and a missing
													// object leaves the path as it is.
													long r2 = comp.GraphProps.text_box.ref_id_parts[i][k++];
													object r1 = object_table[r2];
													string rs22 = rs2;
													if (r1 != null)
													{
														// The last dot-separated piece is the attribute
														// name, e.g. "-K1.Type" gives "Type".
														string[] ss2 = rs2.Split(new char[]{'.'});
														int ss3 = ss2.Length;
														if (r1 is FTComponent)
														{
															// The negated ID gives the circuit that owns the
															// referenced component.
															FTCircuit r3 = (FTCircuit)object_table[-r2];
															FTComponent r4 = (FTComponent)r1;

															string r5 = ss2[ss3-1];
															string r6 = r4.designation + "." + r5;
															rs22 = GetRelativeDesignation(ref_circ, prj, r4, r3, r6);
                                                            // A PLC designation needs plc_address as exactly two
                                                            // tab-separated fields, station and controller;
                                                            // otherwise p[i] stays "". A component with a
                                                            // potential uses its potential designation and its
                                                            // own station and controller. When SetMultiContents
                                                            // returns true, this part is appended and the
                                                            // remaining parts are not.
                                                            if (r5 == FTConst.PLCDesignationKey)
                                                            {
                                                                //PLC designation
                                                                FTComponent comp2 = comp.GetTopParent();
																string pdi_station = null;
																string pdi_controller = null;
																p[i] = "";
																string[] sta = r4.plc_address != null ? r4.plc_address.Split("\t".ToCharArray()) : null;
																if (sta != null && sta.Length == 2
																	&& (comp.GroupParent == null
																	 || !comp2.is_cross_reference_object
																	 || comp2.cross_reference_linked))
																{
																	string de_pa = r4.designation;
																	if (r4.has_potential)
																	{
																		de_pa = r4.GetAttributeValue(FTConst.PotentialDesignationKey);
                                                                        r4.GetPLCStationAndController(out pdi_station, out pdi_controller);
                                                                    }
																	bool add_suffix = false;
																	if (r3 == ref_circ)
																	{
																		// The variant suffix is added only for components in
																		// the reference circuit, and only when the variant
																		// is marked modified.
																		if (set_variant_modified) add_suffix = set_variant_modified;
																	}																
																	p[i] = FormatDesignation(variant_suffix, add_suffix
																		, de_pa, r3.description
																		, r3.page, sta[0], sta[1]
																		,pdi_station, pdi_controller);
                                                                    if (SetMultiContents(comp, ref p, p[i]))
                                                                    {
																		sb.Append(rs22);
																		sb.Append(ss[2]);
																		break;
                                                                    }
																}
															}
															else if (r5 == FTConst.DimensionValueKey)
															{
																//Dimension Value string
																FTComponent comp2 = comp.GetTopParent();
																p[i] = "";
																// Dimension text is filled only when the dimension
																// has a description and the text is not inside an
																// unlinked cross reference.
																if (r4.DKI.description != null && (comp.GroupParent == null || !comp2.is_cross_reference_object || comp2.cross_reference_linked))
																{
																	p[i] = r4.DKI.FormatDescription(pdi);
																}
															}
															else if (r4.TextBox.is_label_format)
                                                            {
																// The last rule that applies wins: the text's own
																// simple_recursive value, then the target's when the
																// text is linked to it, false inside a static table,
																// and the target's again for references into a
																// component circuit.
																bool simple_recursive = comp.TextBox != null ? comp.TextBox.simple_recursive : false;
																//update nested label formats
																try
                                                                {
																	if (comp.linked_component != null && comp.linked_component.ID == r4.ID)
																	{
																		simple_recursive = r4.TextBox.simple_recursive;
																	}
																	if (comp.GroupParent != null
																		&& tx_ctrls.ContainsKey(comp.GroupParent.ID))
																	{
																		simple_recursive = false;
																	}
																	if (comp.is_reference && r3.is_component_circuit)
																	{
																		simple_recursive = r4.TextBox.simple_recursive;
																	}
                                                                }
                                                                catch { }
																p[i] = r4.GetLabelDesignation(simple_recursive, r3, ref_circ, prj, out toleranceFormat);
															}
															else
															{
																r3.GetDesignationFormat(prj);
																// A plain designation gets "-" and the number
																// parameter when the suffix flag is set, e.g. "-K1"
																// and "2" give "-K1-2".
																p[i] = r4.designation;
																if (r4.GraphProps.component_name_Suffix_without_component_style)
                                                                {
																	try
																	{
																		if (r4.TypeInfo != null && r4.TypeInfo.Parameter != null)
																		{
																			string n = r4.TypeInfo.GetParameter("number");
																			if (!string.IsNullOrEmpty(n))
																			{
																				p[i] = p[i] + "-" + n;
																			}
																		}
																	}
																	catch {}
																}
															}
														}
														else if (r1 is FTComponent.ComponentAttribute)
														{
															//parameter
															object r2a = object_table[-r2];
															FTComponent.ComponentAttribute sbe = (FTComponent.ComponentAttribute)r1;
															string r5 = sbe.id != null ? sbe.id : sbe.name;
															p[i] = sbe.value;
															// A potential attribute may fill several lines at
															// once; then the original path is kept and the other
															// parts are skipped.
															if (r5 == FTConst.PotentialKey)
															{
                                                                //potential
                                                                if (SetMultiContents(comp, ref p, sbe.value))
                                                                {
																	sb.Append(rs2);
																	sb.Append(ss[2]);
																	break;
                                                                }
															}
															if (r2a is FTComponent)
															{
																FTComponent r2b = (FTComponent)r2a;
																try
																{
																	// A path starting with "." that names an attribute
																	// of this text component itself, matched by id or by
																	// name, is moved to that attribute, and this
																	// component becomes the owner.
																	if (comp.ID != r2b.ID && rs2.StartsWith("."))
																	{
																		string rs3 = rs2.Substring(1);
																		foreach (FTComponent.ComponentAttribute r7 in comp.Attributes)
																		{
																			if (r7.id != null && r7.id == rs3 || r7.name == rs3)
																			{
																				if (comp.GraphProps.text_box.ref_ids == null
																					|| comp.GraphProps.text_box.ref_ids.Length < 1
																					|| comp.GraphProps.text_box.ref_ids[0] != r7.ID)
																				{
																					comp.GraphProps.text_box.ref_ids[i] = r7.ID;
																				}
																				r2b = comp;
																				break;
																			}
																		}
																	}
																}
																catch { }
																// Owners outside cross references get
																// "designation.attribute" relative to the reference
																// circuit. For cross-reference owners only names
																// ending in Reference or Target are cut down to the
																// bare name; other paths stay as they are.
																if (!r2b.is_cross_reference_object && !r2b.GetTopParent().is_cross_reference_object)
                                                                {
																	FTCircuit r3a = (FTCircuit)object_table[-r2b.ID];
																	string r4 = r2b.designation + "." + r5;
																	rs22 = GetRelativeDesignation(ref_circ, prj, r2b, r3a, r4);
																}
                                                                else
                                                                {
																	if (r5.EndsWith("Reference") || r5.EndsWith("Target"))
																	{
																		rs22 = r5;
																	}
																}
															}
															else if (r2a is FTLine)
															{
																FTLine sbf = (FTLine)r2a;
																// For an attribute on a line, the path is the line
																// designation plus the attribute, made relative
																// through the component of the line's connector.
																FTComponent component = sbf.connector.component;
																FTCircuit r3c = (FTCircuit)object_table[-component.ID];
																string r4 = sbf.designation + "." + r5;
																rs22 = GetRelativeDesignation(ref_circ, prj, component, r3c, r4);
															}
															else if (r2a is FTCircuit)
															{
																FTCircuit sbg = (FTCircuit)r2a;
																// Attributes of the reference circuit use the bare
																// name; other circuits get their designation prefix,
																// and the path is left as it is when that prefix is
																// empty.
																if (sbg == ref_circ)
																{
																	rs22 = r5;
																}
                                                                else
                                                                {
																	string r4 = prj.circuit_tree.GetDesignationPrefix(sbg);
																	if (!string.IsNullOrEmpty(r4))
																	{
																		rs22 = r4 + "." + r5;
																	}
																}
															}
															else if (r2a is FTTreeNode)
															{
																FTTreeNode r3d = (FTTreeNode)r2a;
																string r7 = prj.circuit_tree.GetDesignationPrefix(r3d);
																if (!string.IsNullOrEmpty(r7))
																{
																	rs22 = r7 + "." + r5;
																}
															}
														}
														else if (r1 is FTConnector)
														{
															FTCircuit r3 = (FTCircuit)object_table[-r2];
															FTConnector r4 = (FTConnector)r1;
															FTComponent r6 = r4.component;
															if (r6 != null)
															{
																string r5 = ss2[ss3-1];

																// The path is component, connector and attribute,
																// e.g. "-K1.A1.Name", made relative to the reference
																// circuit.
																string r8 = r6.designation + "." + r4.designation + "." + r5;
																rs22 = GetRelativeDesignation(ref_circ, prj, r6, r3, r8);

																bool recalc = false;
																try
																{
																	// The shown text is normally the
																	// designation2_effectiv from the connector stage.
																	// When the text has no linked component and the
																	// connected connector's label-format component
																	// drives its designation, the label is computed
																	// directly instead.
																	if (comp.linked_component == null
																		&& r4.connector_info != null
																		&& r4.connector_info.connected_connector_id > 0
																		&& object_table.ContainsKey(r4.connector_info.connected_connector_id))
																	{
																		FTObject def = (FTObject)object_table[r4.connector_info.connected_connector_id];
																		if (def is FTConnector)
                                                                        {
																			FTConnector def2 = (FTConnector)def;
																			if (def2.connector_info != null && def2.connector_info.designation_affected_by_remote_connected_connector)
                                                                            {
																				FTComponent def3 = def2.component;
																				FTCircuit def4 = (FTCircuit)object_table[-def2.ID];
																				if (def3.TextBox.is_label_format)
																				{
																					bool simple_recursive = comp.TextBox != null ? comp.TextBox.simple_recursive : false;
																					p[i] = def3.GetLabelDesignation(simple_recursive, def4, ref_circ, prj, out toleranceFormat);
																					recalc = true;
																				}
                                                                                else
                                                                                {
																					def4.GetDesignationFormat(prj);
																				}
                                                                            }
                                                                        }
																	}
																}
																catch
																{
																	// Any failure in the lookup falls back to
																	// designation2_effectiv.
																	recalc = false;
																}
																if (!recalc)
                                                                {
																	p[i] = r4.designation2_effectiv;
                                                                }
															}
														}
														else if (r1 is FTLine)
														{
															FTCircuit r3 = (FTCircuit)object_table[-r2];
															FTLine r4 = (FTLine)r1;
															FTConnector r6 = r4.connector;
															if (r6 != null)
															{
																FTComponent r7 = r6.component;
																if (r7 != null)
																{
																	// For a line, the path is line designation plus
																	// attribute, made relative through the connector's
																	// component.
																	string r5 = ss2[ss3-1];
																	string r8 = r4.designation + "." + r5;
																	rs22 = GetRelativeDesignation(ref_circ, prj, r7, r3, r8);
																}
															}
														}
														else if (r1 is FTCircuit)
														{
															FTCircuit r3 = (FTCircuit)r1;
															if (r3 == ref_circ)
															{
																// Right-to-left matching captures what follows the
																// last dot, so "P1.S2.Title" in the reference
																// circuit becomes "Title".
																rs22 = Regex.Replace(rs2, "^(.*?)\\.(?<a>.*?)$", "${a}", RegexOptions.RightToLeft);
															}
															else if (rs2.Contains("."))
															{
																// For another circuit the text after the last dot
																// keeps its name and gets that circuit's prefix,
																// e.g. prefix "P3" gives "P3.Title"; a path without
																// a dot is simply joined to the prefix.
																rs22 = Regex.Replace(rs2, "^(.*?)\\.(?<a>.*?)$", prj.circuit_tree.GetDesignationPrefix(r3) + ".${a}", RegexOptions.RightToLeft);
															}
															else
															{
																rs22 = prj.circuit_tree.GetDesignationPrefix(r3) + "." + rs2;
															}
														}
														else if (r1 is FTTreeNode)
														{
															FTTreeNode r3 = (FTTreeNode)r1;
															if (r3 != null)
															{
																// For a tree node everything before the last dot is
																// swapped for the node's prefix, keeping the dot; a
																// path without a dot does not match and stays as it
																// is.
																rs22 = Regex.Replace(rs2, "^(.*?)(?<a>\\..*?)$", prj.circuit_tree.GetDesignationPrefix(r3) + "${a}", RegexOptions.RightToLeft);
															}
														}
													}
													sb.Append(rs22);
													sb.Append(ss[2]);
													//need to add another file separator char to make this work
													if (k < t2.Length) sb.Append(c_file_sep);
													try
													{
														// Inside a static table group, a path that changed,
														// or any path when the link is marked changed, is
														// recorded as old path, new path and ID for the
														// table update at the end.
														if (comp.GroupParent != null
															&& tx_ctrls.ContainsKey(comp.GroupParent.ID)
															&& SharedResources.IsFeatureEnabled(SharedResources._f3363_.FluidDrawV6))
                                                        {
															if (rs2 != rs22 || tx_ctrls[comp.GroupParent.ID].links_changed)
                                                            {
																UpdatedAttributeLinkInfo d = new UpdatedAttributeLinkInfo(rs2, rs22, r2);

                                                                if (!table_denames.ContainsKey(tx_ctrls[comp.GroupParent.ID]))
                                                                {
																	table_denames[tx_ctrls[comp.GroupParent.ID]]
																		= new UpdatedAttributeLinkInfoCollection();
                                                                }
																table_denames[tx_ctrls[comp.GroupParent.ID]].Add(d);
															}
														}
													}
													catch { }
												}
												// cc stays equal to c when the part counts differ,
												// so such labels are left alone.
												cc = sb.ToString();
											}
											// A label is written back, and the flags raised, only
											// when its text changed.
											if (c != cc)
											{
												comp.GraphProps.text_box.labels[i] = cc;
												props_updated = changed = true;
											}
										}
										catch { }
									}
								}
							}
							// FormatContents may replace the ID arrays through its ref parameters,
							// so the results are stored back into the text box.
							long[] olda = 
								comp.GraphProps.text_box.ref_ids;
							long[][] oldb = 
								comp.GraphProps.text_box.ref_id_parts;
							string[] conts = FormatContents(prj_de_pa_suffix, prj_de_label_suffix, references, comp, comp.GraphProps.text_box.labels, p, 
								sde_variant, ref_prefix, pge_prefix, pge_suffix, ref_circ.page, prj, 
								ref_circ.ID, ref_circ, c_file_sep, ref olda, ref oldb);
							comp.GraphProps.text_box.ref_ids 
								= olda;
							comp.GraphProps.text_box.ref_id_parts
								= oldb;
							if (conts != null 
								&& conts.Length > 0)
                            {
								// A text box with its own controller info uses its own PLC table.
								// Original-name labels are not given PLC formatting, and nothing
								// is formatted when no table is found.
								SharedResources.LanguageTable pdi2 = pdi;
								if (comp.GraphProps.text_box.controller_info != null)
								{
									pdi2 = SharedResources.GetPLCDesignationInfo(comp, ref_circ, prj);
								}
								if (pdi2 != null)
								{
									try
                                    {
										for (int i = 0; i < conts.Length; i++)
                                        {
											if (comp.GraphProps.text_box.labels[i] != null && !comp.GraphProps.text_box.labels[i].EndsWith(FTConst.ReferenceKey_OriginalName))
											{
												conts[i] = ApplyPLCDesignation(pdi2, conts[i], c_file_sep);
											}
										}
									}
									catch {}
								}
							}
							if (conts != null)
							{
								// When the new contents are at least as long as the old ones, a
								// page-reference line whose new text still has a tab keeps its old
								// text and marks the component changed.
								if (comp.GraphProps.text_box.contents != null && conts.Length >= comp.GraphProps.text_box.contents.Length)
								{
									for (int i = 0; i < conts.Length; i++)
									{
										if (conts[i] != null)
										{
											conts[i] = RemoveSeparators(conts[i], c_file_sep);
											if (i < comp.GraphProps.text_box.contents.Length && conts[i].Contains("\t") && comp.GraphProps.text_box.contents[i] != null && comp.GraphProps.text_box.labels[i].Contains(FTConst.PageReferenceKey))
											{
												conts[i] = comp.GraphProps.text_box.contents[i];
												comp.changed = changed = true;
											}
										}
									}
								}
								else
								{
									for (int i = 0; i < conts.Length; i++)
									{
										if (conts[i] != null)
										{
											conts[i] = RemoveSeparators(conts[i], c_file_sep);
										}
									}
								}
								// This compare runs only while nothing in the whole call has set
								// changed yet. A length change also sets comp.changed; a differing
								// line sets only changed.
								if (!changed)
								{
									if (comp.GraphProps.text_box.contents == null 
										|| conts.Length != comp.GraphProps.text_box.contents.Length)
									{
										comp.changed = changed = true;
									}
									else
									{
										for (int i = 0; i < conts.Length; i++)
                                        {
											if (conts[i] != comp.GraphProps.text_box.contents[i])
                                            {
												changed = true;
												break;
                                            }
                                        }
									}
								}
								comp.GraphProps.text_box.contents = conts;
							}
							else if (comp.GraphProps.layer == 0)
							{
								comp.GraphProps.text_box.contents = null;
								comp.GraphProps.text_box.frame_style
									= FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
							}
							else
							{
								int n = comp.GraphProps.text_box.labels.Length;
								conts = new string[n];
								for (int i = 0; i < n; i++)

								{
									conts[i] = "<" + comp.GraphProps.text_box.labels[i] + ">";
								}
								comp.GraphProps.text_box.contents = conts;
									
								if (comp.is_cross_reference_object)
								{
									if (comp.GraphProps.text_box.labels[0].Contains(FTConst.PageReferenceKey))
									{
										comp.GraphProps.text_box.contents = new string[] {"/?.?"};
									}
									else
									{
										comp.GraphProps.text_box.contents = new string[] { "<?>" };
									}
								}
							}
						}
						// Auto-sized texts not inside a cross-reference group have their extent
						// recalculated when it no longer matches the text extent.
						if (comp.GroupParent == null || !comp.GroupParent.is_cross_reference_object)
						{
							if (comp.GraphProps.text_box.auto_size)
                            {
								ExtentD e1 = comp.GraphProps.extent;
								RectangleD e2 = comp.GraphProps.GetTextExtent();
								if (!Equals(e1, e2.Extent))
								{
									comp.RecalculateExtent();
								}
							}
						}
					}
				}
                catch { }
            }

			try
			{
				// Recorded renames are applied to each linked table once all texts are done, and
				// links_changed is then reset for every recorded link.
				if (SharedResources.IsFeatureEnabled(SharedResources._f3363_.FluidDrawV6))
				{
					foreach (TableLinkInfo c in table_denames.Keys)
					{
						if (c.table != null)
                        {
							c.table.UpdateAttributeLinks(table_denames[c], ref_file_sep);
                        }
						c.links_changed = false;
					}
						
				}
			}
			catch {}

			// Returns the same list that was passed in, now updated in place.
			return comps;
		}

	}
}
