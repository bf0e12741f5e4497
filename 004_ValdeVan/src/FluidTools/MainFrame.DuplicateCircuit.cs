using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Collections.Generic;
using System.Security.Cryptography;
using GalriVia;

namespace FluidTools
{
	public partial class MainFrame : System.Windows.Forms.Form
	{
#if OTHER_VERSION // left out: the object synchronisation of another model (FTComponent.parent_object/global_ref_id/InterfaceOnTerminal, FTCircuit.isRealCircuit, FTProject.Circuits/CreateNewCircuitForSynchronization ...: Core001 found no twin, re-check asked); _f20c9_ in MainFrame.R7.cs
        /// <summary>
		/// Synchronizes circuits between different projects.
		/// </summary>
		/// <param name="objects_to_be_moved">Objects that shall be inserted into another project.</param>
		/// <param name="virtual_circ">Resulting circuit after the operation</param>
		public bool SynchronizeObjectsBetweenCircs(GalriVia.FTProject Project, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> objects_to_be_moved, System.Collections.Generic.Dictionary<string, GalriVia.FTComponent> copied_global_objects, System.Collections.Generic.Dictionary<string, GalriVia.FTComponent> replaced_global_objects, ref GalriVia.FTCircuit virtual_circ, bool make_new_global_obj_all = false)
		{
			// A null project or object list is treated as nothing to do and reports success; only
			// a user Cancel makes this method return false.
			if (Project == null || objects_to_be_moved == null)
				return true;

			try
			{
				///list of parent object IDs whose components shall be checked because of changes in global objects
				var sync_list = new HashSet<long>();
				{
					var virtual_parent_obj_id_mapping = new Dictionary<long, long>();

					// True when both IDs are the same or when id1 is a source parent ID that was
					// mapped to target ID id2 in the first pass. Moved objects may still carry the
					// source project's parent ID, so plain equality alone would miss them.
					Func<long, long, bool> replace_equal = delegate (long id1, long id2)
						{
							if (id1 == id2 || (virtual_parent_obj_id_mapping.ContainsKey(id1) && virtual_parent_obj_id_mapping[id1] == id2))
								return true;
							else
								return false;
						};

					foreach (GalriVia.FTComponent moved_obj in objects_to_be_moved)
					{
						if (moved_obj.IsSymbol)
						{
							FTCircuit other_circ;
							FTComponent parent_obj = Project.FindComponent(moved_obj.parent_object.object_id, out other_circ);
							// Falls back to the old designation when the parent's ID is not found
							// in the target project, e.g. because IDs differ between projects.
							if (parent_obj == null && moved_obj.parent_object.old_designation != null)
								parent_obj = Project.FindComponent(moved_obj.parent_object.old_designation, out other_circ);

							if (parent_obj != null && other_circ != null && other_circ.isRealCircuit)
							{
								// Remembers which target parent the moved symbol's source parent
								// ID corresponds to, for replace_equal later.
								virtual_parent_obj_id_mapping[moved_obj.parent_object.object_id] = parent_obj.ID;
								bool add_to_sync_list = false;
								FTComponent[] target_project_children = Project.Circuits.GetChildren(parent_obj.ID);
								if (target_project_children != null)
								{
									foreach (FTComponent child in target_project_children)
									{
										// Children that are themselves being moved are ignored;
										// only an existing child with the same designation forces
										// a copy of the parent.
										if (!objects_to_be_moved.Contains(child) && moved_obj.designation == child.designation)
										{ //same parent symbol and same symbol name -> we have to copy the parent object because designations have to be unique
											add_to_sync_list = true;
											break;
										}
									}
								}
								if (add_to_sync_list)
									sync_list.Add(parent_obj.ID);
							}
						}
						else if (moved_obj.IsGlobal)
						{
							FTCircuit other_circ;
							FTComponent global_obj = Project.FindComponent(moved_obj.global_ref_id, out other_circ);

							if (global_obj != null && other_circ != null && other_circ.isRealCircuit)
							{
								bool add_to_sync_list = false;
								FTComponent[] target_project_children = Project.Circuits.GetGlobalChildren(global_obj.ID);
								if (target_project_children != null)
								{
									foreach (FTComponent child in target_project_children)
									{
										// For global references any existing child outside the
										// moved set is enough; designations are not compared here.
										if (!objects_to_be_moved.Contains(child))
										{
											add_to_sync_list = true;
											break;
										}
									}
								}
								if (add_to_sync_list)
									sync_list.Add(moved_obj.global_ref_id);


							}
						}
						else if (moved_obj.type == FTObject.ObjectType.Cable)
						{
							if (moved_obj.Cable != null)
							{
								FTCircuit other_circ;
								FTComponent parent_obj = Project.FindCableBundle(moved_obj.Cable.FullDesignation, out other_circ);

								if (parent_obj != null && other_circ != null && other_circ.isRealCircuit)
								{
									bool add_to_sync_list = false;
									FTComponent[] target_project_children = Project.Circuits.GetChildrenFromCableBundleDesignation(parent_obj.designation, true);
									if (target_project_children != null)
									{
										foreach (FTComponent child in target_project_children)
										{
											if (!objects_to_be_moved.Contains(child) && moved_obj.designation == child.designation)
											{ //same cable bundle and same cable name -> that would generate the same cable name when copied to another fluiddraw project
												add_to_sync_list = true;
												break;
											}
										}
									}
									if (add_to_sync_list)
										sync_list.Add(parent_obj.ID);
								}
							}
						}
						else if (moved_obj.type == FTObject.ObjectType.IecInterface && moved_obj.InterfaceOnTerminal != null)
						{
							FTCircuit other_circ;
							FTComponent parent_obj = Project.FindGlobalComponent(moved_obj.InterfaceOnTerminal.parent_terminal_strip, out other_circ);

							if (parent_obj != null && other_circ != null && other_circ.isRealCircuit)
							{
								bool add_to_sync_list = false;
								FTComponent[] target_project_children = Project.Circuits.GetChildrenFromTerminalStripDesignation(parent_obj.designation, true);
								if (target_project_children != null)
								{
									foreach (FTComponent child in target_project_children)
									{
										if (!objects_to_be_moved.Contains(child) && moved_obj.designation == child.designation)
										{ //same terminal strip and same terminal name -> that would generate the same terminal name when copied to another fluiddraw project
											add_to_sync_list = true;
											break;
										}
									}
								}
								if (add_to_sync_list)
									sync_list.Add(parent_obj.ID);
							}
						}
					}

					if (sync_list.Count > 0)
					{ //compare and synchronize the different global objects
						bool virtual_circ_initialized = false;

						var sync_list_msg_result = new Dictionary<string, DialogResult>();

						foreach (long parent_obj_id in sync_list)
						{
							FTCircuit other_circ;
							FTComponent parent_global_obj = Project.FindComponent(parent_obj_id, out other_circ);
							// other_circ is used without a null check here, unlike the first pass.
							if (parent_global_obj != null && other_circ.isRealCircuit)
							{
								if (!sync_list_msg_result.ContainsKey(parent_global_obj.designation))
								{
									// The answer is cached per parent designation, so the user is
									// asked at most once per designation even when several parent
									// IDs share it. With make_new_global_obj_all set, every parent
									// is duplicated without asking.
									sync_list_msg_result[parent_global_obj.designation] = (make_new_global_obj_all ? DialogResult.Yes : FluidDrawMessageBox(SharedResources.TransProg("~QuestionCopyParentObject").Replace("#ID#", parent_global_obj.designation).Replace("|", System.Environment.NewLine), MainFrame.AppName, MessageBoxButtons.YesNoCancel));

									// Cancel leaves the method early; if a synchronization circuit
									// was already started it is told its supporting components are
									// complete before returning false.
									if (sync_list_msg_result[parent_global_obj.designation] == DialogResult.Cancel)
									{
										if (virtual_circ_initialized)
											virtual_circ.NotifySupportingComponentsAreComplete();
										return false;
									}

									if (sync_list_msg_result[parent_global_obj.designation] == DialogResult.No)
									{ //preferred arrangement of elements
										try
										{
											foreach (GalriVia.FTComponent move_obj in objects_to_be_moved)
											{
												// Only interfaces on the terminal strip currently
												// being handled are touched.
												if (move_obj.type == FTObject.ObjectType.IecInterface && move_obj.InterfaceOnTerminal != null && move_obj.InterfaceOnTerminal.parent_terminal_strip == parent_global_obj.designation)
												{ //adjust all global terminals with the same designation
													FTCircuit global_terminal_other_circ;
													FTComponent terminal_strip = Project.FindGlobalComponent(move_obj.InterfaceOnTerminal.parent_terminal_strip, out global_terminal_other_circ);

													if (terminal_strip != null && terminal_strip.TerminalStrip != null && global_terminal_other_circ.isRealCircuit)
													{
														int idx = terminal_strip.TerminalStrip.Find(move_obj.InterfaceOnTerminal);

														if (idx >= 0)
														{
															GalriVia.FTComponent.TerminalStripInfo.TerminalDescr ts_term = terminal_strip.TerminalStrip.terminals[idx];

															ts_term.connected_object_id = move_obj.ID;
															move_obj.InterfaceOnTerminal.designation = ts_term.terminal_designation;
															// Terminal positions are 1-based: the terminal found
															// at index 0 gets position 1.
															move_obj.InterfaceOnTerminal.position = idx + 1;
															move_obj.SetAttribute(FTConst.attrib_tbnr_full_designation, move_obj.InterfaceOnTerminal.full_designation, "");
															ts_term.free = false;
														}
													}
												}
											}
											// "No" keeps the existing parent in the target
											// project: matching terminals are bound to the
											// existing strip and the merge block below is skipped
											// for this parent.
											continue; //for-loop
										}
										catch
										{
											continue;
										}
									}
									else if (sync_list_msg_result[parent_global_obj.designation] == DialogResult.Yes && !virtual_circ_initialized)
									{
										// The synchronization circuit is created only once, on the
										// first "Yes", and then reused for all later parents. The
										// merge block below uses virtual_circ, so a parent that
										// reaches it without this having run depends on the
										// caller's virtual_circ.
										virtual_circ = Project.CreateNewCircuitForSynchronization(true); //have to be called at least one time
										virtual_circ.StartSynchronization();
										virtual_circ_initialized = true;
									}
								}


								//***code block for adding the global parent object to the virtual circuit ("merging" global parent objects)
								{
									FTComponent copied_global_obj = null;
									if (copied_global_objects != null && copied_global_objects.ContainsKey(parent_global_obj.designation))
									{
										// A parent already copied earlier in the operation is
										// cloned from that copy, and replaced_global_objects
										// records the new clone under the same designation so the
										// caller can see which object replaced it.
										copied_global_obj = copied_global_objects[parent_global_obj.designation].Clone(true, true, true);
										if (replaced_global_objects != null)
											replaced_global_objects[parent_global_obj.designation] = copied_global_obj;
									}
									if (copied_global_obj == null)
										copied_global_obj = parent_global_obj.Clone(true, true, true);

									// The clone starts without cables or terminal bindings; only
									// moved objects are attached again below, so the copy does not
									// point at objects left in the other project.
									if (copied_global_obj.type == FTObject.ObjectType.CableBundle)
									{
										if (copied_global_obj.CableBundle != null)
											copied_global_obj.CableBundle.cables.Clear();
									}
									else if (copied_global_obj.type == FTObject.ObjectType.TerminalStrip && copied_global_obj.TerminalStrip != null)
									{
										foreach (GalriVia.FTComponent.TerminalStripInfo.TerminalDescr ts_term in copied_global_obj.TerminalStrip.terminals)
										{
											ts_term.connected_object_id = -1;
											ts_term.connected_object = null;
											ts_term.free = true;
										}
									}


									try
									{ //re-assign parent objects to the selected objects ("objects_to_be_moved") with the same designation
										// If several moved objects share a designation, the last
										// one wins in this map.
										var designation_to_object_map = new Dictionary<string, FTComponent>();
										foreach (FTComponent obj in objects_to_be_moved)
											designation_to_object_map[obj.designation] = obj;

										foreach (FTComponent obj in objects_to_be_moved)
										{
											FTComponent replaced_obj;
											// Objects whose parent designation is fixed are
											// re-pointed to the moved object carrying that
											// designation, so parent and child stay together after
											// the move.
											if (obj.parent_object.is_not_modifiable && !string.IsNullOrEmpty(obj.parent_object.designation) 
												&& designation_to_object_map.TryGetValue(obj.parent_object.designation, out replaced_obj))
											{
												obj.parent_object.object_id = replaced_obj.ID;
											}
										}
									}
									catch
									{
									}

									// The clone is registered with the graphics list before being
									// added to the component list.
									virtual_circ.SyncGraphicsObjectsAndCircuitToGraphicsList(new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>() { copied_global_obj }, false, _f1aa9_.kb, _f1aa9_.settings, true, true, Project, false, false);
									virtual_circ.Components.Add(copied_global_obj);

									foreach (GalriVia.FTComponent obj in objects_to_be_moved)
									{
										if (obj.IsSymbol)
										{ //correct parent object if necessary...
											if (replace_equal(obj.parent_object.object_id, parent_global_obj.ID))
												obj.parent_object.object_id = copied_global_obj.ID;
										}
										else if (obj.IsGlobal)
										{ //correct global reference if necessary...
											if (replace_equal(obj.global_ref_id, parent_global_obj.ID))
												obj.global_ref_id = copied_global_obj.ID;
										}
										else if (obj.type == FTObject.ObjectType.Cable && obj.Cable != null)
										{ //only correct old designation...
											// The cable is matched by its bundle's full
											// designation, then its entry is moved from the old
											// bundle to the copy so each cable stays listed in
											// exactly one bundle.
											if (obj.Cable.FullDesignation== parent_global_obj.designation)
											{
												obj.Cable.FullDesignation= copied_global_obj.designation;
												foreach (var c in parent_global_obj.CableBundle.cables)
												{
													if (replace_equal(c.connected_object_id, obj.ID))
													{ //re-assign cable to new parent cable bundle object in case the designation changed
														copied_global_obj.CableBundle.cables.Add(c);
														parent_global_obj.CableBundle.cables.Remove(c);
														// Leaves the loop right after removing the entry;
														// continuing to enumerate a modified list would
														// throw.
														break;
													}
												}
											}
										}
										else if (obj.type == FTObject.ObjectType.IecInterface && obj.InterfaceOnTerminal != null)
										{ //only correct old designation...
											try
											{
												if (obj.InterfaceOnTerminal.parent_terminal_strip == parent_global_obj.designation)
												{
													//global terminal - adjust designations and terminal positions if needed
													obj.InterfaceOnTerminal.parent_terminal_strip = copied_global_obj.designation;
													// If the terminal is not on the copied strip, the
													// designation is still changed but position and
													// binding are left as they were.
													int idx = copied_global_obj.TerminalStrip.Find(obj.InterfaceOnTerminal);

													if (idx >= 0)
													{
														obj.InterfaceOnTerminal.position = idx + 1;
														copied_global_obj.TerminalStrip.terminals[idx].free = false;
														copied_global_obj.TerminalStrip.terminals[idx].connected_object_id = obj.ID;
														obj.SetAttribute(FTConst.attrib_tbnr_full_designation, obj.InterfaceOnTerminal.full_designation, "");
													}
												}
											}
											catch
											{
											}
										}

										// Text links point either at the parent itself or at one
										// of its attributes; both are redirected to the copy. Only
										// the first reference is handled.
										if (obj.is_graph_obj && obj.GraphProps.text_box.refs_to_component != null && obj.GraphProps.text_box.refs_to_component.Length > 0)
										{
											FTComponent obj_tmp = parent_global_obj;
											if (replace_equal(obj.GraphProps.text_box.refs_to_component[0], obj_tmp.ID))
												obj.GraphProps.text_box.refs_to_component[0] = copied_global_obj.ID;
											// Attributes are searched on the earlier copy when one
											// exists, since the text may already point at that
											// copy's attribute IDs.
											if (copied_global_objects != null)
											{
												FTComponent copied_obj_tmp;
												if (copied_global_objects.TryGetValue(parent_global_obj.designation, out copied_obj_tmp))
													obj_tmp = copied_obj_tmp;
											}
											foreach (GalriVia.FTComponent.ComponentAttribute attr in obj_tmp.my_attributes)
											{
												if (replace_equal(obj.GraphProps.text_box.refs_to_component[0], attr.ID))
												{
													// The new attribute is located by its id, or by its
													// name when the id is empty.
													obj.GraphProps.text_box.refs_to_component[0] = !string.IsNullOrEmpty(attr.id) ? copied_global_obj.GetAttributeID(attr.id) : copied_global_obj.GetAttributeID(attr.name);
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
			catch
			{
			}
			// Exceptions are swallowed and still report success; partial changes made before the
			// failure are kept.
			return true;
		}
#endif

		/// <summary>
		/// Copies a complete circuit from the source project to the destination project
		/// </summary>
		public GalriVia.FTCircuit DuplicateCircuit(GalriVia.FTCircuit circ, GalriVia.FTProject src_prj, GalriVia.FTProject dest_prj, bool duplicate_global_objects)
		{
			try
			{
				var circs = DuplicateCircuit(circ, src_prj, dest_prj, 1, new CancellationToken(), duplicate_global_objects);
				if (circs != null && circs.Length > 0)
					return circs[0];
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Copies a complete circuit from the source project to the destination project
		/// </summary>
		public GalriVia.FTCircuit DuplicateCircuit(GalriVia.FTCircuit circ, GalriVia.FTProject src_prj, GalriVia.FTProject dest_prj, bool duplicate_global_objects, Dictionary<string, long> global_refs = null, Dictionary<long, long> new_glob_syms_or_attribs = null, HashSet<FTComponent> glob_comps = null, Dictionary<string, string> guid_mapping = null)
		{
			try
			{
				var circs = DuplicateCircuit(circ, src_prj, dest_prj, 1, new CancellationToken(), duplicate_global_objects, global_refs, new_glob_syms_or_attribs, glob_comps, guid_mapping);
				if (circs != null && circs.Length > 0)
					return circs[0];
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Copies $count circuits from the source project to the destination project 
		/// </summary>
		public GalriVia.FTCircuit[] DuplicateCircuit(GalriVia.FTCircuit circ, GalriVia.FTProject src_prj, GalriVia.FTProject dest_prj, int count, CancellationToken token, bool duplicate_global_objects = false, Dictionary<string, long> global_refs = null, Dictionary<long, long> new_glob_syms_or_attribs = null, HashSet<FTComponent> glob_comps = null, Dictionary<string, string> guid_mapping = null, GalriVia.ProgressForm.SetProgressBarValueDelegate set_progress_val = null)
		{
			var filename_tmp = "";
			try
			{
				// Both projects' open circuits are closed first; if either refuses, nothing is
				// copied and null is returned.
				if (!IsEditAllowed(src_prj, circ, true))
					return null;

				if (!IsEditAllowed(dest_prj, null, true))
					return null;
 
				// Maps designation to the clone made for this call, so restored terminals and
				// cables bind to the new global objects instead of the ones in the destination
				// project.
				var duplicated_global_objects = new Dictionary<string, FTComponent>(); //reuse objects which had already been copied...
				if (duplicate_global_objects)
				{ //copy global objects as well, but global objects should only be in the new circuit when the destination is empty
					try
					{
						// The caller may pass these collections to share them across several
						// calls; an object ID already in new_glob_syms_or_attribs is not copied a
						// second time.
						if (global_refs == null)
							global_refs = new Dictionary<string, long>();
						if (new_glob_syms_or_attribs == null)
							new_glob_syms_or_attribs = new Dictionary<long, long>();
						if (glob_comps == null)
							glob_comps = new HashSet<FTComponent>();

#if OTHER_VERSION // left out: global objects, symbols' parent objects and IEC interfaces shared between pages (IsGlobal/global_ref_id, parent_object, InterfaceOnTerminal, FTProject.CreateNewCircuitForSynchronization/AddGlobalComponents ...): Core001 found no twin
						foreach (FTComponent o in circ.Components)
						{
							if (o.IsGlobal)
							{
								FTCircuit other_circ;
								FTComponent global_obj = src_prj.FindComponent(o.global_ref_id, out other_circ);
								if (global_obj != null && other_circ != null && other_circ.isRealCircuit && !string.IsNullOrEmpty(o.global_ref_designation))
								{
									global_refs[o.global_ref_designation] = global_obj.ID;
									glob_comps.Add(global_obj);
								}
							}
							if (o.IsSymbol)
							{
								FTCircuit other_circ;
								FTComponent global_obj = src_prj.FindComponent(o.parent_object.object_id, out other_circ);
								if (global_obj != null && other_circ != null && other_circ.isRealCircuit && !string.IsNullOrEmpty(o.parent_object.designation))
								{
									global_refs[o.parent_object.designation] = global_obj.ID;
									glob_comps.Add(global_obj);
								}
							}
							if (o.type == FTObject.ObjectType.Cable && o.Cable != null && !string.IsNullOrEmpty(o.Cable.FullDesignation))
							{
								FTCircuit other_circ;
								FTComponent global_obj = src_prj.FindCableBundle(o.Cable.FullDesignation, out other_circ);
								if (global_obj != null && other_circ != null && other_circ.isRealCircuit)
								{
									global_refs[o.Cable.FullDesignation] = global_obj.ID;
									glob_comps.Add(global_obj);
								}
							}
							if (o.type == FTObject.ObjectType.IecInterface && o.InterfaceOnTerminal != null && !string.IsNullOrEmpty(o.InterfaceOnTerminal.parent_terminal_strip))
							{ //global terminal
								FTCircuit other_circ;
								FTComponent global_obj = src_prj.FindGlobalComponent(o.InterfaceOnTerminal.parent_terminal_strip, out other_circ);
								if (global_obj != null && other_circ != null && other_circ.isRealCircuit)
								{
									global_refs[o.InterfaceOnTerminal.parent_terminal_strip] = global_obj.ID;
									glob_comps.Add(global_obj);
								}
							}
							if (o.is_graph_obj && o.GraphProps.text_box.refs_to_component != null && o.GraphProps.text_box.refs_to_component.Length > 0)
							{ //detect dependencies to external parameters (parameters in global objects) in texts
								FTCircuit other_circ;
								FTComponent global_obj = src_prj.FindComponent(o.GraphProps.text_box.refs_to_component[0], out other_circ);

								// A text link resolves either to a component or, failing that, to
								// a component attribute; in the second case the attribute ID is
								// recorded, not the owner's.
								if (global_obj != null && other_circ != null && other_circ.isRealCircuit && !string.IsNullOrEmpty(o.GraphProps.text_box.text_ref_infos[0]))
								{
									global_refs[o.GraphProps.text_box.text_ref_infos[0]] = global_obj.ID;
									glob_comps.Add(global_obj);
								}
								else
								{ //our text link is not a simple reference to an object (circuit or symbol)...
									FTObject search_obj;
									FTComponent.ComponentAttribute matching_ca = src_prj.FindComponentAttribute(o.GraphProps.text_box.refs_to_component[0], out search_obj, out other_circ);
									if (matching_ca != null && (search_obj is FTComponent) && other_circ != null && other_circ.isRealCircuit)
									{
										glob_comps.Add((FTComponent)search_obj);
										global_refs[o.GraphProps.text_box.text_ref_infos[0]] = matching_ca.ID;
									}
								}
							}
						}

						if (glob_comps.Count > 0)
						{
							FTCircuit target_circ = dest_prj.CreateNewCircuitForSynchronization(true);
							var target_glob_comps = new Dictionary<string, GalriVia.FTComponent>();
							foreach (FTComponent o in target_circ.Components)
								target_glob_comps[o.designation] = o;

							var copied_global_objects = new FTCircuit.ComponentList<FTComponent>();
							foreach (FTComponent o in glob_comps)
							{
								if (!new_glob_syms_or_attribs.ContainsKey(o.ID))
								{
									FTComponent o_tmp = null;
									bool copy_glob_obj = true;
									// A designation that already exists in the destination asks
									// the user: Yes copies it, No merges with the existing object,
									// Cancel aborts the whole duplication.
									if (target_glob_comps.ContainsKey(o.designation))
									{
										var res = FluidDrawMessageBox(SharedResources.TransProg("~QuestionCopyParentObject").Replace("#ID#", o.designation).Replace("|", System.Environment.NewLine), MainFrame.AppName, MessageBoxButtons.YesNoCancel);
										if (res == DialogResult.Cancel)
										{
											return null;
										}
										else if (res == DialogResult.No)
										{ //merge with existing global object
											copy_glob_obj = false;
											o_tmp = target_glob_comps[o.designation];
										}
									}

									if (copy_glob_obj)
									{
										o_tmp = o.Clone(true, true, true);
										duplicated_global_objects[o.designation] = o_tmp; //reuse objects
										copied_global_objects.Add(o_tmp); //copy new local objects...
										if (o_tmp.TerminalStrip != null)
										{
											foreach (GalriVia.FTComponent.TerminalStripInfo.TerminalDescr ts_term in o_tmp.TerminalStrip.terminals)
											{
												ts_term.connected_object_id = -1;
												ts_term.connected_object = null;
												ts_term.free = true;
											}
										}
										if (o_tmp.CableBundle != null)
											o_tmp.CableBundle.cables.Clear();
									}

									// Maps each source global object ID to its clone or to the
									// existing object used for merging.
									new_glob_syms_or_attribs[o.ID] = o_tmp.ID;
									foreach (GalriVia.FTComponent.ComponentAttribute attr in o.my_attributes)
									{
										// Attributes map to orig_attrib's ID when set, otherwise
										// to their own ID.
										new_glob_syms_or_attribs[attr.ID] = attr.orig_attrib != null ? attr.orig_attrib.ID : attr.ID; //newly generated IDs of attributes
									}
								}
							}

							if (copied_global_objects.Count > 0)
							{
								target_circ.SyncGraphicsObjectsAndCircuitToGraphicsList(copied_global_objects, false, _f1aa9_.kb, _f1aa9_.settings, false, true, dest_prj, false, false);
								target_circ.Components.AddRange(copied_global_objects);
								dest_prj.AddGlobalComponents(copied_global_objects, new ValdeVan.FluidTools.FlexList.Adapter.DefaultFlexListElementFactory().CreateFromFTProject(dest_prj));
							}
						}
#endif
					}
					catch { }
				}
 
				if (guid_mapping == null)
					guid_mapping = new Dictionary<string, string>();

				var io_handler = new XMLInOut(_f132f_);
				// Saving may change the circuit's file name, IDs and description, so they are
				// captured here and restored right after the save.
				var file_name_tmp = circ.file_name;
#if OTHER_VERSION // left out: the page's project/circuit ids of another model (no twin: FTCircuit holds no such ids)
				var pid_tmp = circ.project_id;
				var cid_tmp = circ.circuit_id;
#endif
				var circ_desc_tmp = circ.description;

				filename_tmp = SharedResources.GetTempFileName();
				var unique_desc = circ.description;

				if (dest_prj != null)
				{ //unique circuit names...
					try
					{
						// Appends "_1", "_2", ... until no destination circuit has the same
						// description; e.g. "Main" becomes "Main_2" when "Main" and "Main_1"
						// exist. The flag is named the opposite of its meaning: true means the
						// name is free.
						int last_count = 1;
						while (true)
						{
							bool duplicated = true;
							foreach (FTCircuit check_circ in dest_prj.circuit_tree)
							{
								if (check_circ.description == unique_desc)
								{
									duplicated = false;
									break;
								}
							}

							if (duplicated)
							{
								circ.description = unique_desc;
								break;
							}
							else
							{
								unique_desc = circ.description + "_" + last_count.ToString();
								last_count++;
							}
						}
					}
					catch
					{
					}
				}

				bool tmp1 = circ.has_been_modified;
				io_handler.SaveCircuitAs(filename_tmp, circ, src_prj == null ? null : src_prj.file_name, false, false); //quicker using a temporary file...
				// The temporary save must not mark the source circuit as modified.
				circ.has_been_modified = tmp1;
				circ.file_name = file_name_tmp;
#if OTHER_VERSION
				circ.project_id = pid_tmp;
				circ.circuit_id = cid_tmp;
#endif
				circ.description = circ_desc_tmp;

				Dictionary<string, bool> target_designations = null;
				Dictionary<string, bool> target_cable_designations = null;
				if (dest_prj != null)
				{
					target_designations = dest_prj.GetTerminalStripDesignations();
					target_cable_designations = dest_prj.GetCableBundleDesignations();
				}
				var circs = new FTCircuit[count];
				for (int i = 0; i < circs.Length; i++)
				{
					try
					{
						// Progress runs from 0 up to below 100; with count 4 it reports 0, 25, 50,
						// 75. Failures in the callback are ignored.
						set_progress_val?.Invoke((i * 100) / count);
					}
					catch
					{
					}

					// Cancellation throws, ends in the outer catch without a message, and null is
					// returned.
					token.ThrowIfCancellationRequested();
					SharedResources.DebugOutput("Duplicate circuit: " + filename_tmp, false);

					// Each copy is loaded fresh from the same temporary file, so the copies never
					// share object instances.
					FTCircuit new_circ = io_handler.LoadCircuit(filename_tmp, dest_prj == null ? null : dest_prj.file_name); //1ms
					circs[i] = new_circ;

					new_circ.has_been_modified = true;
					FTCircuit.UpdateTextLinks(new_circ, null, _f132f_);


					//Normalize the designation of the original objects
					foreach (GalriVia.FTComponent obj in new_circ.Components)
					{
#if OTHER_VERSION // left out: designations reset for another model's objects (FTComponent.NeedsUniqueDesignation/parent_object, IEC components' attrib_tbnr_type_f: no twin)
						if (obj.type != FTObject.ObjectType.Component && obj.NeedsUniqueDesignation)
						{ //normalize designation -> use ID (ID is unique)
							// Designations that must be unique are reset to "?" plus the ID, e.g.
							// ID 42 gives "?42", so copies cannot clash with the source.
							obj.designation = "?" + obj.ID.ToString();
							if (obj.parent_object.is_not_modifiable)
								obj.parent_object.fixed_designation = "?" + obj.ID.ToString();
						}
						if (obj.type == FTObject.ObjectType.IecComponent && obj.IsAllowedToReplaceCable)
						{
							var val = obj.GetAttribute(FTConst.attrib_tbnr_type_f);
							if (!string.IsNullOrEmpty(val))
							{
								// The same source value maps to the same new GUID across all
								// copies and across calls that share guid_mapping.
								if (!guid_mapping.ContainsKey(val))
									guid_mapping[val] = System.Guid.NewGuid().ToString();
								obj.SetAttribute(FTConst.attrib_tbnr_type_f, "<?>", guid_mapping[val]);
							}
						}
#endif
						if (target_designations != null)
						{ //check for conflicts in destination project...
							if (obj.type == FTObject.ObjectType.TerminalStrip)
							{
#if OTHER_VERSION // fixed designations of parent objects: no twin (FTComponent.parent_object)
								if (obj.parent_object.is_not_modifiable)
								{
									var name = obj.parent_object.fixed_designation;
									int idx_count = 1;
									// Suffixes "_1", "_2", ... are tried on the base name until it
									// is free in the destination; the chosen name is not added to
									// the set, so two strips in one copy can end up with the same
									// name.
									while (target_designations.ContainsKey(name))
									{
										name = obj.parent_object.fixed_designation + "_" + idx_count.ToString();
										idx_count++;
									}
									obj.parent_object.fixed_designation = name;
								}
								else
#endif
								{
									var name = obj.designation;
									int idx_count = 1;
									while (target_designations.ContainsKey(name))
									{
										name = obj.designation + "_" + idx_count.ToString();
										idx_count++;
									}
									obj.designation = name;
								}
							}
						}
						if (target_cable_designations != null)
						{ //check for conflicts in destination project...
							if (obj.type == FTObject.ObjectType.CableBundle)
							{
#if OTHER_VERSION // fixed designations of parent objects: no twin (FTComponent.parent_object)
								if (obj.parent_object.is_not_modifiable)
								{
									var name = obj.parent_object.fixed_designation;
									int idx_count = 1;
									while (target_cable_designations.ContainsKey(name))
									{
										name = obj.parent_object.fixed_designation + "_" + idx_count.ToString();
										idx_count++;
									}
									obj.parent_object.fixed_designation = name;
								}
								else
#endif
								{
									var name = obj.designation;
									int idx_count = 1;
									while (target_cable_designations.ContainsKey(name))
									{
										name = obj.designation + "_" + idx_count.ToString();
										idx_count++;
									}
									obj.designation = name;
								}
							}
						}
					}


					//replace selected or all global objects by new "ones"
#if OTHER_VERSION // left out: re-pointing the copies at the copied global objects (parent_object, global_ref_id, InterfaceOnTerminal, Cable.FullDesignation, CableInfo: no twin)
					if (duplicate_global_objects && global_refs.Count > 0)
					{
						// References are rebuilt inside BeginUpdate/EndUpdate because loading from
						// file restored and reordered the objects, leaving the old global IDs
						// behind.
						new_circ.BeginUpdate(false);
						foreach (FTComponent o in new_circ.Components)
						{ //align global objects with dupplicated global objects in main circuit
							try
							{
								if (!string.IsNullOrEmpty(o.parent_object.designation) && global_refs.ContainsKey(o.parent_object.designation))
									o.parent_object.object_id = new_glob_syms_or_attribs[global_refs[o.parent_object.designation]]; //restore object reference after restoring and sorting the graphics objects list

								long tmp_id;
								if (!string.IsNullOrEmpty(o.global_ref_designation) && global_refs.TryGetValue(o.global_ref_designation, out tmp_id) && new_glob_syms_or_attribs.ContainsKey(tmp_id))
									o.global_ref_id = new_glob_syms_or_attribs[tmp_id]; //restore object reference after restoring and sorting the graphics objects list

								if (o.InterfaceOnTerminal != null)
								{ //restore object reference after restoring and sorting the graphics objects list
									FTCircuit other_circ;
									var parent_glob_comp = dest_prj.FindGlobalComponent(o.InterfaceOnTerminal.parent_terminal_strip, out other_circ);
									if (parent_glob_comp != null && other_circ.isRealCircuit)
									{
										if (duplicated_global_objects.ContainsKey(parent_glob_comp.designation))
											parent_glob_comp = duplicated_global_objects[parent_glob_comp.designation]; //use dupplicated object...
										int idx = parent_glob_comp.TerminalStrip.Find(o.InterfaceOnTerminal);
										if (idx >= 0)
										{
											FTComponent.TerminalStripInfo.TerminalDescr ts_term = parent_glob_comp.TerminalStrip.terminals[idx];
											ts_term.connected_object_id = o.ID;
											o.InterfaceOnTerminal.designation = ts_term.terminal_designation;
											o.InterfaceOnTerminal.position = idx + 1;
											o.SetAttribute(FTConst.attrib_tbnr_full_designation, o.InterfaceOnTerminal.full_designation, "");
											ts_term.free = false;
										}
									}
								}
								if (o.Cable != null)
								{
									FTCircuit other_circ;
									var parent_glob_comp  = dest_prj.FindCableBundle(o.Cable.FullDesignation, out other_circ);
									if (parent_glob_comp != null && other_circ.isRealCircuit)
									{
										var found_bundle = parent_glob_comp;
										if (duplicated_global_objects.ContainsKey(parent_glob_comp.designation))
											parent_glob_comp = duplicated_global_objects[parent_glob_comp.designation]; //use dupplicated object...
										o.Cable.FullDesignation= parent_glob_comp.designation; //restore object reference after restoring and sorting the graphics objects list

										foreach (FTComponent.CableInfo.CableConnectedData item in found_bundle.CableBundle.cables)
										{ //restore object reference after restoring and sorting the graphics objects list
											// The matching entry is appended to the duplicated bundle
											// when it differs from the one it was found in.
											if (item.connected_object_id == o.ID)
											{
												if (found_bundle != parent_glob_comp)
													parent_glob_comp.CableBundle.cables.Add(item);
												break;
											}
										}
									}
								}

								if (o.is_graph_obj && o.GraphProps.text_box.text_ref_infos != null && o.GraphProps.text_box.text_ref_infos.Length > 0)
								{ //update global references in texts, we need to replace old global ids because of the dupplication of global objects (only used when dupplicating global objects)
									var ref_field = o.GraphProps.text_box.text_ref_infos[0];
									if (global_refs.ContainsKey(ref_field) && new_glob_syms_or_attribs.ContainsKey(global_refs[ref_field]))
									{ //update text references
										o.GraphProps.text_box.refs_to_component = new long[] { new_glob_syms_or_attribs[global_refs[ref_field]] };
									}
								}
							}
							catch
							{
							}
						}
						new_circ.EndUpdate();
					}
#endif

					
					// Text links are refreshed again after the references were rewritten.
					FTCircuit.UpdateTextLinks(new_circ, null, _f132f_);
				}

				return circs;
			}
			catch
			{
				// A message is shown only for failures that are not cancellations.
				if (!token.IsCancellationRequested)
					FluidDrawMessageBox(filename_tmp + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				try
				{
					// The temporary file is always removed, even when copying failed.
					System.IO.File.Delete(filename_tmp);
				}
				catch
				{
				}
			}

			return null;
		}
	}
}
