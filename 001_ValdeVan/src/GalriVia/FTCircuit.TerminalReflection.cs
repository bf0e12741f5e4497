/*
 * Keeps cross-reference text in a circuit's component list in step with the components it points
 * at. The objectIds table maps a positive object id to its object and the negated id to the
 * FTCircuit page that holds it. _f30de_ and _f30df_ use that table to reformat a referenced
 * designation through _f3260_, or to relink a stale id by looking its text up in references.
 * _f30e4_ and _f3206_ collect terminal strips or _e16b_ components, clear duplicate links, then
 * copy their designations into linked terminals, cables and table text boxes, and
 * MirrorCableAttributes copies attributes onto cables. ResolveConnectionLineEnds names each line's
 * ends, following potential jumps through FollowPotentialTarget; every method reports edits
 * through ref changed, checks worker cancellation and swallows exceptions, keeping edits made
 * before a failure.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography.X509Certificates;

namespace GalriVia
{
	public partial class FTCircuit
	{
		/// <summary>
		/// Only components whose _f34d7_._f39ce_ is set take part. If _f34d7_._f14d8_ is a positive
		/// id found in objectIds as an FTComponent, that source's designation is formatted by
		/// _f3260_ against the source's page and written to _f34d7_._f1d2b_. Otherwise a non-empty
		/// _f1d2b_ is used as a key into references to recover an id. An exception ends the loop,
		/// but components already updated keep their new text, and the same list is returned.
		/// </summary>
		public static ComponentList<FTComponent> _f30de_(ComponentList<FTComponent> comps, FTCircuit ref_circ,
			FTProject prj, Hashtable objectIds, FTObject.ReferenceDictionary references,
			ref bool changed, System.ComponentModel.BackgroundWorker worker)
		{
			try
			{
				foreach (FTComponent cmpnnt in comps)
				{
					if (cmpnnt._f34d7_._f39ce_)
					{
						// Cancelling returns at once; updates made to earlier components stay, and
						// changed may already be true.
						if (worker != null && worker.CancellationPending)
							return comps;
						long objectId = cmpnnt._f34d7_._f14d8_;
						if (objectId > 0 && objectIds.ContainsKey(objectId))
						{
							object obj = objectIds[objectId];
							if (obj is FTComponent)
							{
								FTComponent source_cmp = (FTComponent)obj;
								// The page is stored under the negated id, and a Hashtable returns
								// null for a missing key, so a component without a recorded page
								// is skipped rather than failing.
								FTCircuit ref_page = (FTCircuit)objectIds[-objectId];
								if (ref_page != null)
								{
									string designation = source_cmp.designation;
									string formatted_designation = _f3260_(ref_circ, prj, source_cmp, ref_page, designation);
									// The text is written only when it differs, so a second run
									// over current data leaves changed and cmpnnt.changed
									// untouched.
									if (formatted_designation != cmpnnt._f34d7_._f1d2b_)
									{
										cmpnnt._f34d7_._f1d2b_ = formatted_designation;
										cmpnnt.changed = changed = true;
									}
								}
							}
						}
						else if (!string.IsNullOrEmpty(cmpnnt._f34d7_._f1d2b_))
						{
							// ako je zadana referenca i object id nije valjan, nadi ga u references po designaciji
							Dictionary<long, string> refs = references.GetValue(cmpnnt._f34d7_._f1d2b_ + FTConst.DotObjectID);
							if (refs != null && refs.Count > 0)
							{
								FTComponent source_cmp = null;
								// The first candidate whose _f35fc_ is false wins; if every
								// candidate has it set, the last FTComponent seen is kept.
								// Example: refs with keys 5 and 8, where 5 has _f35fc_ set and 8
								// is not in objectIds, gives component 5.
								foreach (long ref_id in refs.Keys)
								{
									if (objectIds.ContainsKey(ref_id) && objectIds[ref_id] is FTComponent)
									{
										source_cmp = (FTComponent)objectIds[ref_id];
										if (!source_cmp._f35fc_)
											break;
									}
								}
								// Only the id is written here; changed and cmpnnt.changed are not
								// set, and the text is not reformatted in this pass.
								if (source_cmp != null)
									cmpnnt._f34d7_._f14d8_ = source_cmp.ID;
							}
						}
					}
				}
			}
			catch { }
			return comps;
		}

		/// <summary>
		/// Same two-branch scheme as _f30de_, but it works on the component's own _f9de_ id and
		/// _f1d2c_ text, and it runs only while SharedResources._f3369_ reports
		/// DetailedDesignation. When that check is false, the list comes back untouched.
		/// </summary>
		public static ComponentList<FTComponent> _f30df_(ComponentList<FTComponent> comps, FTCircuit ref_circ,
			FTProject prj, Hashtable objectIds, FTObject.ReferenceDictionary references,
			ref bool changed, System.ComponentModel.BackgroundWorker worker)
		{
			try
			{
				if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
				{
					foreach (FTComponent cmpt in comps)
					{
						if (worker != null && worker.CancellationPending)
							return comps;
						long objectId = cmpt._f9de_;
						if (objectId > 0 && objectIds.ContainsKey(objectId))
						{
							object obj = objectIds[objectId];
							if (obj is FTComponent)
							{
								FTComponent source_cmp = (FTComponent)obj;
								FTCircuit ref_page = (FTCircuit)objectIds[-objectId];
								if (ref_page != null)
								{
									string designation = source_cmp.designation;
									string formatted_designation = _f3260_(ref_circ, prj, source_cmp, ref_page, designation);
									if (formatted_designation != cmpt._f1d2c_)
									{
										cmpt._f1d2c_ = formatted_designation;
										cmpt.changed = changed = true;
									}
								}
							}
						}
						else if (!string.IsNullOrEmpty(cmpt._f1d2c_))
						{
							// ako je zadana referenca i object id nije valjan, nadi ga u references po designaciji
							Dictionary<long, string> refs = references.GetValue(cmpt._f1d2c_ + FTConst.DotObjectID);
							if (refs != null && refs.Count > 0)
							{
								foreach (long ref_id in refs.Keys)
								{
									if (objectIds.ContainsKey(ref_id) && objectIds[ref_id] is FTComponent)
									{
										FTComponent source_cmp = (FTComponent)objectIds[ref_id];
										// A candidate qualifies only when its own _f1d2c_ is null
										// and _f3965_ is false; if no candidate qualifies, _f9de_
										// is left as it was, unlike _f30de_, which falls back to
										// the last candidate seen.
										if (source_cmp._f1d2c_ == null && !source_cmp._f3965_)
										{
											cmpt._f9de_ = source_cmp.ID;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			catch { }
			return comps;
		}

		/// <summary>
		/// Popunjava sve redne stezaljke s nabrojanim svim stezaljkama koje se reflektiraju na gornje klemne stezaljke...
		/// No, ako postoje stezaljke koje se nalaze s obje strane spojne linije (BACK - FRONT), onda se njihova veza u fb polju postavlja na 0
		/// </summary>
		public static ComponentList<FTComponent> _f30e4_(ComponentList<FTComponent> comps, FTCircuit ref_circ, bool option,
			FTProject prj, Hashtable objectIds, ref bool changed, SharedResources.LanguageTable translations,
			System.ComponentModel.BackgroundWorker worker)
		{
		    // The outer try covers every pass; an exception in any pass skips all later passes,
		    // and the list is returned with whatever was changed so far.
		    try
		    {
			// Without a supplied table, ids are collected from the whole project tree when one
			// exists, otherwise from ref_circ alone.
			if (objectIds == null)
			{
				if (prj != null && prj.circuit_tree != null)
					objectIds = prj.CollectObjectIDs(ref_circ);
				else
					objectIds = ref_circ.CollectObjectIDs();
			}
			// The reference page's format and its three context strings are computed once; they
			// serve as default strip context and as the target context when strip designations are
			// formatted.
			DesignationFormat ref_circuit_format = ref_circ.GetDesignationFormat(prj);
			string ref_circuit_alternative_project = ref_circ._f2eff_(prj);
			string ref_circuit_function_group = ref_circ._f2f00_(prj);
			string ref_circuit_location = ref_circ._f2f01_(prj);
			// Maps each terminal strip to an object array of its page's format, alternative
			// project, function group and location; the later pass reads them back by index 0 to
			// 3, so the order must stay the same.
			Hashtable stripInfo = new Hashtable();
			// With a project tree and _f2e71_ true for ref_circ, strips come from every page of
			// the tree except those with _f2daf_; otherwise only strips in comps are used, all
			// tagged with the reference page's context.
			if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
			{

				foreach (FTCircuit circ in prj.circuit_tree)
				{
					if (circ._f2daf_)
						continue;

					if (worker != null && worker.CancellationPending)
						return comps;

					if (circ.Components == null)
						continue;

					object[] pageInfo = null;
					foreach (FTComponent cmpnnt in circ.Components)
					{
						if (cmpnnt.ClassType != FTObject.ObjectType.TerminalStrip)
							continue;

						// The page context is built lazily, once per page, and shared by all of
						// that page's strips, so pages without strips never compute a format.
						if (pageInfo == null)
						{
							DesignationFormat pageFormat = circ.GetDesignationFormat(prj);
							string pageAlternativeProject = circ._f2eff_(prj);
							string pageFunctionGroup = circ._f2f00_(prj);
							string pageLocation = circ._f2f01_(prj);

							pageInfo = new object[] { pageFormat, pageAlternativeProject, pageFunctionGroup, pageLocation };
						}
						// Hashtable.Add throws on a key already present; the outer catch then ends
						// the whole method.
						stripInfo.Add(cmpnnt, pageInfo);
					}
				}
			}
			else
			{
				object[] defaultInfo = new object[] {ref_circuit_format, ref_circuit_alternative_project,
						ref_circuit_function_group, ref_circuit_location };
				foreach (FTComponent cmpnnt in comps)
				{
					if (cmpnnt.ClassType != FTObject.ObjectType.TerminalStrip)
						continue;
					stripInfo.Add(cmpnnt, defaultInfo);
				}
			}

			// The first strip enumerated that links a terminal id keeps it, and each later strip
			// linking the same id records it under its own ID. Example: strip A with 10 and 11,
			// then B with 11 and 12, gives used ids 10, 11, 12 and bad_comps {B: {11}}. Hashtable
			// enumeration order decides which strip counts as first.
			HashSet<long> used_line_ids = new HashSet<long>();
			Dictionary<long, HashSet<long>> bad_comps = new Dictionary<long, HashSet<long>>();
			foreach (FTComponent item in stripInfo.Keys)
			{
				if (item.TerminalStrip == null || item.TerminalStrip.terminals == null)
					continue;

				foreach (FTComponent.TerminalStripInfo.TerminalEntry terminal in item.TerminalStrip.terminals)
				{
					// Ids of zero or less mean an unlinked entry and are never counted as
					// duplicates.
					if (terminal._fd4a_ <= 0)
						continue;

					// da li se isti id pojavljuje više puta
					if (used_line_ids.Contains(terminal._fd4a_))
					{
						if (!bad_comps.ContainsKey(item.ID))
							bad_comps.Add(item.ID, new HashSet<long>());
						HashSet<long> duplicates = bad_comps[item.ID];
						if (!duplicates.Contains(terminal._fd4a_))
							duplicates.Add(terminal._fd4a_);
					}
					else
					{
						used_line_ids.Add(terminal._fd4a_);
					}
				}
			}
			// Only strips that are in comps are cleaned here; strips from other pages that were
			// recorded in bad_comps keep their links.
			Dictionary<long, FTComponent> bad_comps_parents = new Dictionary<long, FTComponent>();
			foreach (FTComponent cmpnnt in comps)
			{
				if (cmpnnt.ClassType != FTObject.ObjectType.TerminalStrip)
					continue;
				if (cmpnnt.TerminalStrip == null || cmpnnt.TerminalStrip.terminals == null)
					continue;
				if (!bad_comps.ContainsKey(cmpnnt.ID))
					continue;

				HashSet<long> duplicates = bad_comps[cmpnnt.ID];
				// The counter is 1-based and counts every entry, so a cleared entry in the third
				// slot gets Label "3".
				int index = 0;
				foreach (FTComponent.TerminalStripInfo.TerminalEntry terminal in cmpnnt.TerminalStrip.terminals)
				{
					// postojanje stezaljke sa ID - jem koji se nalazi u listi duplikata, onda je pobriši ta stezaljka je dvostruk slučaj
					index++;
					if (duplicates.Contains(terminal._fd4a_))
					{
						// Zeroing the id stops the next pass from matching any terminal to this
						// entry, so the terminal takes its data from the strip that kept the id.
						terminal._fd4a_ = 0;
						terminal.IsFree = true; // u formatu više nije definirano treba li se nalaziti u fb polju
						terminal.Name = null;
						terminal.Label = index.ToString();
						cmpnnt.changed = changed = true;
						bad_comps_parents[cmpnnt.ID] = cmpnnt;
					}
				}
			}

			// For each _e165_ component, every strip is searched for an entry whose _fd4a_ equals
			// the component's ID. The break below leaves only the entry loop, so if several strips
			// still link the same id, the strip enumerated last supplies the final values.
			foreach (FTComponent cmpnnt in comps)
			{
				if (cmpnnt.ClassType != FTObject.ObjectType._e165_)
					continue;
				foreach (FTComponent parentComp in stripInfo.Keys)
				{
					//final terms of the parent component
					FTComponent final_parent_comp = parentComp;
					if (bad_comps_parents.ContainsKey(final_parent_comp.ID))
						final_parent_comp = bad_comps_parents[final_parent_comp.ID];

					if (final_parent_comp.TerminalStrip == null || final_parent_comp.TerminalStrip.terminals == null)
						continue;
					foreach (FTComponent.TerminalStripInfo.TerminalEntry terminal in final_parent_comp.TerminalStrip.terminals)
					{
						if (terminal._fd4a_ != cmpnnt.ID)
							continue;
						if (cmpnnt._e165_ == null)
							cmpnnt._e165_ = new FTComponent.TerminalInfo();
						cmpnnt._e165_._f1080_ = final_parent_comp.designation;
						// When the strip's _f34d7_._f39ce_ is set, the text is formatted by
						// _f34e5_ using the strip page's context from stripInfo and the reference
						// page's context; otherwise the plain designation is used.
						if (final_parent_comp._f34d7_._f39ce_)
						{
							object[] info = (object[])stripInfo[parentComp];
							DesignationFormat parent_ref_circuit_format = (DesignationFormat)info[0];
							string parent_ref_circuit_alternative_project = (string)info[1];
							string parent_ref_circuit_function_group = (string)info[2];
							string parent_ref_circuit_location = (string)info[3];

							cmpnnt._e165_._f39ea_ = final_parent_comp._f34e5_(parent_ref_circuit_format, final_parent_comp._f34d7_._f3257_,
								parent_ref_circuit_alternative_project, parent_ref_circuit_function_group, parent_ref_circuit_location,
								ref_circuit_alternative_project, ref_circuit_function_group, ref_circuit_location, ref_circ._f2e30_);
						}
						else
							cmpnnt._e165_._f39ea_ = final_parent_comp.designation;
						cmpnnt._e165_._f39eb_ = final_parent_comp.DKI.GetDescription(translations);

						// postavi atribut tb
						string atr_val = cmpnnt.GetAttributeValue(FTConst.TerminalStripDesignation);
						// The TerminalStripDesignation attribute is rewritten only when it differs
						// from the computed text, so unchanged data leaves changed false.
						if (atr_val == null || atr_val != cmpnnt._e165_._f39ea_)
						{
							cmpnnt.SetAttribute(FTConst.TerminalStripDesignation, cmpnnt._e165_._f39ea_, "");
							cmpnnt.changed = changed = true;
						}
						break;
					}
				}
			}

			// table text box
			foreach (FTComponent cmpnnt in comps)
			{
				// trazi u redu po ID-ju pa po designaciji
				try
				{
					// For a table with a terminal assignment diagram, a positive id found in
					// objectIds refreshes the text from that component's designation. Otherwise
					// non-empty text relinks the id to the first strip with an equal designation.
					// The per-table try keeps one failing table from stopping the rest.
					if (cmpnnt.ClassType == FTObject.ObjectType.Table && cmpnnt.GraphProps.text_box != null)
					{
						if (cmpnnt.GraphProps.text_box.TerminalAssignmentDiagram != null)
						{
							TerminalDiagramSettings diagram = cmpnnt.GraphProps.text_box.TerminalAssignmentDiagram;
							if (diagram.componentID > 0 && objectIds.ContainsKey(diagram.componentID))
							{
								// An id that maps to something other than an FTComponent changes
								// nothing, and no lookup by text is made in that case.
								if (objectIds[diagram.componentID] is FTComponent)
									diagram.text = ((FTComponent)objectIds[diagram.componentID]).designation;
							}
							else if (!string.IsNullOrEmpty(diagram.text))
							{
								foreach (FTComponent item in stripInfo.Keys)
								{
									if (item.designation == diagram.text)
									{
										diagram.componentID = item.ID;
										break;
									}
								}
							}
						}
					}
				}
				catch { }
			}
		    }
		    catch { }

			return comps;
		}

		/// <summary>
		/// Works like _f30e4_, but for _e16b_ components holding cable lists, and it fills Cable
		/// components and cable-map tables instead of terminals. stripInfo is a typed Dictionary
		/// here, whose Add also throws on a duplicate key, which the outer catch turns into an
		/// early return.
		/// </summary>
		public static ComponentList<FTComponent> _f3206_(ComponentList<FTComponent> comps, FTCircuit ref_circ, bool option,
			FTProject prj, Hashtable objectIds, ref bool changed, SharedResources.LanguageTable translations,
			System.ComponentModel.BackgroundWorker worker)
		{
		    try
		    {
			if (objectIds == null)
			{
				if (prj != null && prj.circuit_tree != null)
					objectIds = prj.CollectObjectIDs(ref_circ);
				else
					objectIds = ref_circ.CollectObjectIDs();
			}
			DesignationFormat ref_circuit_format = ref_circ.GetDesignationFormat(prj);
			string ref_circuit_alternative_project = ref_circ._f2eff_(prj);
			string ref_circuit_function_group = ref_circ._f2f00_(prj);
			string ref_circuit_location = ref_circ._f2f01_(prj);
			Dictionary<FTComponent, object[]> stripInfo = new Dictionary<FTComponent, object[]>();
			if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
			{

				foreach (FTCircuit circ in prj.circuit_tree)
				{
					if (circ._f2daf_)
						continue;

					if (worker != null && worker.CancellationPending)
						return comps;

					if (circ.Components == null)
						continue;

					object[] pageInfo = null;
					foreach (FTComponent cmpnnt in circ.Components)
					{
						if (cmpnnt.ClassType != FTObject.ObjectType._e16b_)
							continue;

						if (pageInfo == null)
						{
							DesignationFormat pageFormat = circ.GetDesignationFormat(prj);
							string pageAlternativeProject = circ._f2eff_(prj);
							string pageFunctionGroup = circ._f2f00_(prj);
							string pageLocation = circ._f2f01_(prj);

							pageInfo = new object[] { pageFormat, pageAlternativeProject, pageFunctionGroup, pageLocation };
						}
						stripInfo.Add(cmpnnt, pageInfo);
					}
				}
			}
			else
			{
				object[] defaultInfo = new object[] {ref_circuit_format, ref_circuit_alternative_project,
						ref_circuit_function_group, ref_circuit_location };
				foreach (FTComponent cmpnnt in comps)
				{
					if (cmpnnt.ClassType != FTObject.ObjectType._e16b_)
						continue;
					stripInfo.Add(cmpnnt, defaultInfo);
				}
			}

			// Two kinds of duplicates are handled. Entries with a positive id are tracked across
			// all items, with later holders recorded in bad_comps. Entries without one are matched
			// by Name across all items, and repeats are queued for removal.
			HashSet<long> used_line_ids = new HashSet<long>();
			HashSet<string> used_lines = new HashSet<string>();
			List<FTComponent.HarnessInfo.HarnessCable> invalid_cables = new List<FTComponent.HarnessInfo.HarnessCable>();
			Dictionary<long, HashSet<long>> bad_comps = new Dictionary<long, HashSet<long>>();

			foreach (FTComponent item in stripInfo.Keys)
			{
				if (item._e16b_ == null || item._e16b_.cables == null)
					continue;

				foreach (FTComponent.HarnessInfo.HarnessCable cableEntry in item._e16b_.cables)
				{
					if (cableEntry._fd4a_ > 0)
					{
						// da li se isti id pojavljuje više puta
						if (used_line_ids.Contains(cableEntry._fd4a_))
						{
							if (!bad_comps.ContainsKey(item.ID))
								bad_comps.Add(item.ID, new HashSet<long>());
							HashSet<long> duplicates = bad_comps[item.ID];
							if (!duplicates.Contains(cableEntry._fd4a_))
								duplicates.Add(cableEntry._fd4a_);
						}
						else
						{
							used_line_ids.Add(cableEntry._fd4a_);
						}
					}
					else
					{
						// auto-jednoznačni vodovi: ako čitava referenca (cable DOT line) postoji dvaput znači da su dva potpuno identična voda - pobriši.
						if (!string.IsNullOrEmpty(cableEntry.Name) && used_lines.Contains(cableEntry.Name))
						{
							invalid_cables.Add(cableEntry);
						}
						// Empty names are stored but never flagged, because the check above skips
						// null or empty names.
						used_lines.Add(cableEntry.Name);
					}
				}

				// pobrisi nevaljane veze
				try
				{
					// Removal waits until the loop over cables is done, because the cables list is
					// being enumerated above. Example: unlinked entries named W1, W2, W1 end with
					// a single W1. The queue is not cleared between items, so entries from earlier
					// items are also passed to Remove here.
					foreach (FTComponent.HarnessInfo.HarnessCable invalid_cable in invalid_cables)
						item._e16b_.cables.Remove(invalid_cable);
				}
				catch { }
			}

			Dictionary<long, FTComponent> bad_comps_parents = new Dictionary<long, FTComponent>();
			foreach (FTComponent cmpnnt in comps)
			{
				if (cmpnnt.ClassType != FTObject.ObjectType._e16b_)
					continue;
				if (cmpnnt._e16b_ == null || cmpnnt._e16b_.cables == null)
					continue;
				if (!bad_comps.ContainsKey(cmpnnt.ID))
					continue;
				HashSet<long> duplicates = bad_comps[cmpnnt.ID];
				foreach (FTComponent.HarnessInfo.HarnessCable cableEntry in cmpnnt._e16b_.cables)
				{
					// postojanje zavodnja sa ID - jem koji se nalazi u listi duplikata, onda je pobriši ta stezaljka je dvostruk slučaj
					if (duplicates.Contains(cableEntry._fd4a_))
					{
						// Unlike terminal entries, cable entries get no Label or IsFree reset;
						// only the id and Name are cleared.
						cableEntry._fd4a_ = 0;
						cableEntry.Name = null;
						cmpnnt.changed = changed = true;
						bad_comps_parents[cmpnnt.ID] = cmpnnt;
					}
				}
			}

			foreach (FTComponent cmprnt in comps)
			{
				// cable
				if (cmprnt.ClassType == FTObject.ObjectType.Cable)
				{
					// Cables with Visible set are skipped entirely, with no attribute sync.
					if (cmprnt.Cable != null && !cmprnt.Cable.Visible)
					{
						// temeljem ovoga izracunati cable text
						bool source_comp_found = false;
						// On a match, the cable gets DefaultText from the designation and Text
						// from either the formatted or the plain designation, and its
						// CableBundleDesignation attribute is synced. The break leaves only the
						// cable loop, so a later strip linking the same cable overwrites these
						// values.
						foreach (FTComponent source_comp in stripInfo.Keys)
						{
							//final terms of the parent component
							FTComponent final_parent_comp = source_comp;
							if (bad_comps_parents.ContainsKey(final_parent_comp.ID))
								final_parent_comp = bad_comps_parents[final_parent_comp.ID];

							if (final_parent_comp._e16b_ == null || final_parent_comp._e16b_.cables == null)
								continue;
							foreach (FTComponent.HarnessInfo.HarnessCable cable in final_parent_comp._e16b_.cables)
							{
								if (cable._fd4a_ != cmprnt.ID)
									continue;
								source_comp_found = true;
								if (cmprnt.Cable == null)
									cmprnt.Cable = new FTComponent.CableInfo();
								cmprnt.Cable.DefaultText = final_parent_comp.designation;
								if (final_parent_comp._f34d7_._f39ce_)
								{
									object[] info = (object[])stripInfo[source_comp];
									DesignationFormat parent_ref_circuit_format = (DesignationFormat)info[0];
									string parent_ref_circuit_alternative_project = (string)info[1];
									string parent_ref_circuit_function_group = (string)info[2];
									string parent_ref_circuit_location = (string)info[3];

									cmprnt.Cable.Text = final_parent_comp._f34e5_(parent_ref_circuit_format, final_parent_comp._f34d7_._f3257_,
										parent_ref_circuit_alternative_project, parent_ref_circuit_function_group, parent_ref_circuit_location,
										ref_circuit_alternative_project, ref_circuit_function_group, ref_circuit_location,
										ref_circ._f2e30_);
								}
								else
									cmprnt.Cable.Text = final_parent_comp.designation;

								// postavi atribut tb
								string atr_val = cmprnt.GetAttributeValue(FTConst.CableBundleDesignation);
								if (atr_val == null || atr_val != cmprnt.Cable.Text)
								{
									cmprnt.SetAttribute(FTConst.CableBundleDesignation, cmprnt.Cable.Text, "");
									cmprnt.changed = changed = true;
								}

								// Mirroring runs after the bundle attribute is written;
								// MirrorCableAttributes keeps CableBundleDesignation when it
								// removes unused attributes, so the value just set survives.
								if (MirrorCableAttributes(cmprnt, final_parent_comp))
									cmprnt.changed = changed = true;

								break;
							}
						}

						// A cable that no strip references still has its description cleared by
						// MirrorCableAttributes. Its attributes are kept, because removal runs only when a
						// source is given.
						if (!source_comp_found)
						{
							if (MirrorCableAttributes(cmprnt, null))
								cmprnt.changed = changed = true;
						}
					}
				}
			}

			// cable text box
			foreach (FTComponent cmpnnt in comps)
			{
				// trazi u redu po ID-ju pa po designaciji
				try
				{
					// Same lookup as the terminal diagram pass, but the fallback by text runs even
					// when the text is empty, so a null text matches the first strip whose
					// designation is also null.
					if (cmpnnt.ClassType == FTObject.ObjectType.Table && cmpnnt.GraphProps.text_box != null)
					{
						if (cmpnnt.GraphProps.text_box.CableMap != null)
						{
							CableMapSettings cableMap = cmpnnt.GraphProps.text_box.CableMap;
							if (cableMap.componentID > 0 && objectIds.ContainsKey(cableMap.componentID))
							{
								if (objectIds[cableMap.componentID] is FTComponent)
									cableMap.text = ((FTComponent)objectIds[cableMap.componentID]).designation;
							}
							else
							{
								foreach (FTComponent item in stripInfo.Keys)
								{
									if (item.designation == cableMap.text)
									{
										cableMap.componentID = item.ID;
										break;
									}
								}
							}
						}
					}
				}
				catch { }
			}
		    }
		    catch { }

			return comps;
		}

		/// <summary>
		/// Makes a cable's attributes follow sourceComp by name. A missing attribute is added as a
		/// clone after cable.DKI.ClearAttributes(). One with a different id is replaced by a clone,
		/// and one with a different value is updated through SetAttribute. Then DKI.description is
		/// cleared. With a source, user attributes whose names are neither among the source's nor
		/// CableBundleDesignation are removed, each linked _f3970_ being hidden first. Example:
		/// source A and B, cable A (same id and value) and C, with _f34ec_ finding A: B is added, C
		/// removed, and the result is true.
		/// </summary>
		public static bool MirrorCableAttributes(FTComponent cable, FTComponent sourceComp)
		{
			bool changed = false;
			// Names that must be kept; it is seeded with CableBundleDesignation so the attribute
			// the caller writes is never removed.
			Dictionary<string, bool> used_attributes = new Dictionary<string, bool>();
			used_attributes.Add(FTConst.CableBundleDesignation, true);
			if (sourceComp != null)
			{
				foreach (FTComponent.ComponentAttribute attr in sourceComp.AllAttributes)
				{
					FTComponent.ComponentAttribute existing = cable._f34ec_(attr.name);
					if (existing == null)
					{
						// set value
						cable.DKI.ClearAttributes();
						cable.changed = changed = true;
						cable.UserAttributes.Add(attr.Clone(true));
					}
					else if (existing.id != attr.id)
					{
						// create new
						cable.changed = changed = true;
						cable.UserAttributes.Remove(existing);
						cable.UserAttributes.Add(attr.Clone(true));
					}
					else if (existing.value != attr.value)
					{
						// set value
						cable.changed = changed = true;
						cable.SetAttribute(attr.name, attr.value, attr.comment, attr._f396d_);
					}
					if (!used_attributes.ContainsKey(attr.name))
						used_attributes.Add(attr.name, true);
				}
			}

			// Removals are collected first and applied after the loop that enumerates
			// UserAttributes.
			List<FTComponent.ComponentAttribute> to_be_removed = new List<FTComponent.ComponentAttribute>();
			// remove description from all attributes and mark it as changed
			if (!string.IsNullOrEmpty(cable.DKI.description))
			{
				cable.DKI.description = null;
				cable.changed = changed = true;
			}

			if (sourceComp != null)
			{
				// traverse all cable attibutes and if those attributes are not in used_attributes list, delete them
				foreach (FTComponent.ComponentAttribute attr in cable.UserAttributes)
					if (!used_attributes.ContainsKey(attr.name))
						to_be_removed.Add(attr);

				// remove not-used attributes
				if (to_be_removed.Count > 0)
				{
					cable.changed = changed = true;
					foreach (FTComponent.ComponentAttribute attr in to_be_removed)
					{
						if (attr._f3970_ != null)
							attr._f3970_.GraphProps.visible = false;
						cable.UserAttributes.Remove(attr);
					}
				}
			}
			return changed;
		}

		/// <summary>
		/// For each connector of each component in comps that has a line (components with _f3997_
		/// are skipped), both line ends are resolved through _f3325_ and, when a potential map
		/// exists, followed through FollowPotentialTarget. The ends are then stored on the line.
		/// Lines with _f2fcb_ also take their designation from GetEndsText. Cancelling returns
		/// null; an exception returns the list.
		/// </summary>
		public static ComponentList<FTComponent> ResolveConnectionLineEnds(ComponentList<FTComponent> comps, FTCircuit ref_circ,
			FTProject prj, ref bool changed, System.ComponentModel.BackgroundWorker worker)
		{
			try
			{
				// init
				Dictionary<string, List<FTComponent>> potentialComps = null;
				// Potential components come from the whole tree under the same condition that
				// selects project-wide strips above; otherwise they come from ref_circ alone.
				if (prj != null && prj.circuit_tree != null && prj._f2e71_(ref_circ))
					potentialComps = prj.circuit_tree.GetPotentialComps();
				else
					potentialComps = ref_circ.GetPotentialComps();
				Dictionary<long, bool> self_loop = new Dictionary<long, bool>();
				List<FTConnector> all_connectors = new List<FTConnector>();

				foreach (FTComponent comp in comps)
				{
					if (worker != null && worker.CancellationPending)
						return null;

					if (comp._f3997_)
						continue;

					foreach (FTConnector con in comp.GetAllConnectors(all_connectors))
					{
						FTLine line = con.line;
						if (line == null)
							continue;

						// posebna komponenta - skroz iznad
						FTConnector line_src_target_con = null;
						FTConnector line_dest_target_con = null;
						// If resolving throws, the ends keep whatever was set before the throw,
						// null at first, and StoreEndNames still runs with those values.
						try
						{

							line_src_target_con = _f3325_(comps, line.connector, potentialComps, prj, null);
							line_dest_target_con = _f3325_(comps, line.connector.connection, potentialComps, prj, null);

							if (potentialComps != null)
							{
								// src
								line_src_target_con = FollowPotentialTarget(comps, potentialComps, line_src_target_con, prj);
								self_loop.Clear();

								// dest
								if (line_dest_target_con != null)
								{
									// dest
									line_dest_target_con = FollowPotentialTarget(comps, potentialComps, line_dest_target_con, prj);
								}
							}
						}
						catch { }
						con.line.StoreEndNames(
							_f3325_(comps, line_src_target_con, potentialComps, prj, null),
							_f3325_(comps, line_dest_target_con, potentialComps, prj, null),

							ref_circ, prj, ref changed);
						// The new text is assigned only when it differs, and the owning component,
						// not the line, is marked changed.
						if (con.line._f2fcb_)
						{
							string new_designation = con.line.GetEndsText();
							if (new_designation != con.line.designation)
							{
								con.line.designation = new_designation;
								comp.changed = changed = true;
							}

						}
					}
				}
			}
			catch { }
			return comps;
		}

		/// <summary>
		/// While the current connector's component has _f35c2_, its FTConst.PotentialTarget name is
		/// read, and the first other component registered under that name is taken. If that
		/// component has connected connectors, the search jumps to _f3325_ of the first one's
		/// connection. The loop stops at a component without _f35c2_ or at a connector ID already
		/// visited. A junction with no usable name stops on the second round, because its connector
		/// ID repeats. An exception returns the connector reached so far.
		/// </summary>
		private static FTConnector FollowPotentialTarget(ComponentList<FTComponent> comps, Dictionary<string,
			List<FTComponent>> pot_comps, FTConnector line_src_target_con, FTProject prj)
		{
		    try
		    {
			// The capacity is only an initial size; the dictionary records visited connector IDs,
			// so a chain of jumps that loops back ends instead of running forever.
			Dictionary<long, bool> self_loop = new Dictionary<long, bool>(pot_comps.Count);
			while (line_src_target_con.component._f35c2_)
			{

				FTComponent junction = line_src_target_con.component;
				string potentialName = junction._f3519_(FTConst.PotentialTarget);
				if (!string.IsNullOrEmpty(potentialName))
				{
					if (pot_comps.ContainsKey(potentialName))
					{
						foreach (FTComponent pot_comp in pot_comps[potentialName])
						{
							if (pot_comp.ID == junction.ID)
								continue;
							List<FTConnector> rml = pot_comp.GetConnectedConnectors();
							// The first other component with no GetConnectedConnectors connectors ends the search
							// for this round, and later components with the same name are not
							// tried.
							if (rml == null || rml.Count <= 0)
								break;
							line_src_target_con = _f3325_(comps, rml[0].connection, pot_comps, prj, null);
							break;
						}
					}
				}
				// izbjegavanje petlji 
				if (self_loop.ContainsKey(line_src_target_con.ID))
					break;
				self_loop.Add(line_src_target_con.ID, true);
			}
		    }
		    catch { }
			return line_src_target_con;
		}
	}
}
