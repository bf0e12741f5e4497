using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using TelriBex;
using GalriVia;

namespace FluidTools
{
	public partial class DrawingView : Form
	{
		/// <summary>
		/// Walks the user through renumbering the components, then the lines, of the current
		/// circuit one element at a time. PDlg and next_counter are passed by ref so the settings
		/// dialog and the per-kind counters carry over between calls. Returns true only when the
		/// run was applied and every element was visited.
		/// </summary>
		public bool RenumberDesignations(ref RenumberDesignationsForm PDlg,
					ref Dictionary<string, Int32> next_counter,
					FTProject prj,
					bool renumber_single_page)
		{
			Boolean Result = false;

			try
			{
				Boolean hasMultiplePages = false;

				// The project counts as multi-page as soon as one circuit's GetDesignationFormat(prj).IsUniform
				// is false; this decides whether the page range fields of the dialog are honoured.
				if (prj != null)
					foreach (FTCircuit Circuit in prj.GetAllCircuits())
						if (!Circuit.GetDesignationFormat(prj).IsUniform) { hasMultiplePages = true; break; }

				if (_fdac_ != null && _fdac_.Components.Count > 0)
				{
					if (PDlg == null)
					{
						// The settings dialog is built only on the first call; later calls reuse
						// the instance handed back through PDlg, keeping the user's last choices.
						PDlg = new RenumberDesignationsForm(OnlyUndesignated, OnlyInPartsLists, FirstPrimary, filter, FreeInput, IncludeFluidics, IncludeElectric, IncludeUserDefined, RenumberComponents, RenumberLines, RenumberDesignationsForm.SortDirection.LeftRightTopBottom, hasMultiplePages);

						// Closing the settings dialog with anything but OK ends the call before
						// the form is frozen, so nothing has to be discarded.
						if (PDlg.ShowDialog() != DialogResult.OK)
							return (false);
						try
						{
							if (prj != null && PDlg.RenumberComponents)
								if (_fdac_ != null)
								{
                                    FTCircuit Owner2 = prj._f43b6_(false);
									if (Owner2 != null && Owner2.Components.Count > 0)
										if (new ManageTerminalStrips(null, prj, ParentWnd, FTObject.ObjectType.Component) { 
                                            HideApply = true }.ShowDialog() == DialogResult.OK)
											if (Owner2.Changed)									
												ParentWnd.UpdateAutomaticData(prj, (GalriVia.ProgressForm.SetProgressBarValueDelegate)null);
								}
						}
						catch { }
					}

					string LocationPrefix = _fdac_._f2eff_(prj);
					string LocationSuffix = _fdac_._f2f00_(prj);
					string LocationSeparator = _fdac_._f2f01_(prj);
					bool bPositiveNumberingIncrement = _fdac_._f2fd5_(prj);

					PDlg.StartPosition = FormStartPosition.Manual;

					// Freeze and highlight changes must be undone by _f2f46_ and RestoreZoomState further
					// down; every exit after this point either reaches those calls or discards the
					// changes.
					_fdac_._f2f44_(true);   // freeze form			
					_fdac_._f2fb2_(false);  // hide highlights
					SaveZoomState();
					FitToWindow(1);

					// Each pass rebuilds all lists from the dialog values; a pass starts again
					// through continue when the user steps back past the first element and
					// confirms the settings dialog.
					while (true)
					{
						FreeInput = PDlg.FreeInput;
						IncludeFluidics = PDlg.IncludeFluidics;
						// With a single page, the page range collapses to the one value IncludeFluidics
						// for both ends.
						IncludeElectric = hasMultiplePages ? PDlg.IncludeElectric : IncludeFluidics;
						IncludeUserDefined = hasMultiplePages ? PDlg.IncludeUserDefined : IncludeFluidics;
						OnlyUndesignated = PDlg.OnlyUndesignated;
						RenumberComponents = PDlg.RenumberComponents;
						RenumberLines = PDlg.RenumberLines;
						OnlyInPartsLists = PDlg.OnlyInPartsLists;
						FirstPrimary = PDlg.FirstPrimary;
						filter = PDlg.filter;

						var components = new FTCircuit.ComponentList<FTComponent>(_fdac_.Components.Count, _fdac_.basic_unit);
						var drive_components = new List<RenumberItem>();
						var drive_component_dictionary = new Dictionary<long, FTComponent>(_fdac_.Components.Count);
						var lines = new List<FTLine>(_fdac_.Components.Count * 3);
						var line_components = new List<RenumberItem>();
						var line_dictionary = new Dictionary<long, FTLine>(_fdac_.Components.Count * 3);
						_f118a_(FreeInput, IncludeElectric, IncludeUserDefined, IncludeFluidics, OnlyUndesignated, OnlyInPartsLists, filter,
							components, drive_components, drive_component_dictionary, lines, line_components, line_dictionary);

						try /*SELECT*/
						{
							FTComponent comp = null;
							FTLine line = null;
							RenumberStepDialog cwc = new RenumberStepDialog(this.Text);
							Boolean apply = true;

							cwc.StartPosition = FormStartPosition.Manual;
							cwc.Location = PDlg.Location;

							FTComponent[] stored_components = new FTComponent[drive_components.Count];
							FTLine[] stored_lines = new FTLine[line_components.Count];

							try /*SORTING*/
							{
								switch (PDlg.Direction)
								{
									case RenumberDesignationsForm.SortDirection.BottomTopLeftRight:
										drive_components = new List<RenumberItem>(RenumberItem.SortItems(drive_components.ToArray(), RenumberItem.RenumberDirection._e57_));
										line_components = new List<RenumberItem>(RenumberItem.SortItems(line_components.ToArray(), RenumberItem.RenumberDirection._e57_));
										break;
									case RenumberDesignationsForm.SortDirection.BottomTopRightLeft:
										drive_components = new List<RenumberItem>(RenumberItem.SortItems(drive_components.ToArray(), RenumberItem.RenumberDirection._e58_));
										line_components = new List<RenumberItem>(RenumberItem.SortItems(line_components.ToArray(), RenumberItem.RenumberDirection._e58_));
										break;
									case RenumberDesignationsForm.SortDirection.LeftRightBottomTop:
										drive_components = new List<RenumberItem>(RenumberItem.SortItems(drive_components.ToArray(), RenumberItem.RenumberDirection._e52_));
										line_components = new List<RenumberItem>(RenumberItem.SortItems(line_components.ToArray(), RenumberItem.RenumberDirection._e52_));
										break;
									case RenumberDesignationsForm.SortDirection.LeftRightTopBottom:
										drive_components = new List<RenumberItem>(RenumberItem.SortItems(drive_components.ToArray(), RenumberItem.RenumberDirection._e51_));
										line_components = new List<RenumberItem>(RenumberItem.SortItems(line_components.ToArray(), RenumberItem.RenumberDirection._e51_));
										break;
									case RenumberDesignationsForm.SortDirection.RightLeftBottomTop:
										drive_components = new List<RenumberItem>(RenumberItem.SortItems(drive_components.ToArray(), RenumberItem.RenumberDirection._e54_));
										line_components = new List<RenumberItem>(RenumberItem.SortItems(line_components.ToArray(), RenumberItem.RenumberDirection._e54_));
										break;
									case RenumberDesignationsForm.SortDirection.RightLeftTopBottom:
										drive_components = new List<RenumberItem>(RenumberItem.SortItems(drive_components.ToArray(), RenumberItem.RenumberDirection._e53_));
										line_components = new List<RenumberItem>(RenumberItem.SortItems(line_components.ToArray(), RenumberItem.RenumberDirection._e53_));
										break;
									case RenumberDesignationsForm.SortDirection.TopBottomLeftRight:
										drive_components = new List<RenumberItem>(RenumberItem.SortItems(drive_components.ToArray(), RenumberItem.RenumberDirection._e55_));
										line_components = new List<RenumberItem>(RenumberItem.SortItems(line_components.ToArray(), RenumberItem.RenumberDirection._e55_));
										break;
									case RenumberDesignationsForm.SortDirection.TopBottomRightLeft:
										drive_components = new List<RenumberItem>(RenumberItem.SortItems(drive_components.ToArray(), RenumberItem.RenumberDirection._e56_));
										line_components = new List<RenumberItem>(RenumberItem.SortItems(line_components.ToArray(), RenumberItem.RenumberDirection._e56_));
										break;
								}

								// stored_components is filled only when sorting kept the element
								// count; otherwise it stays as allocated.
								if (drive_components.Count == stored_components.Length)
								{
									// With FirstPrimary set, components that are not _f3965_ and either
									// lack _f39ce_ or have _f14d8_ below 1 keep their sorted order
									// at the front; all others follow after them, also in sorted
									// order.
									if (FirstPrimary)
									{
										int i = 0;
										var storedComps = new FTCircuit.ComponentList<FTComponent>(drive_components.Count, _fdac_.basic_unit);

										foreach (RenumberItem IDRel in drive_components)
										{
											FTComponent Comp = drive_component_dictionary[IDRel.ID];

											if (!Comp._f3965_)
												if (!Comp._f34d7_._f39ce_ || Comp._f34d7_._f14d8_ < 1)
												{
													stored_components[i++] = Comp;
													continue;
												}

											storedComps.Add(Comp);
										}

										foreach (FTComponent Comp in storedComps)
											stored_components[i++] = Comp;
									}
									else
									{
										int i = 0;
										foreach (RenumberItem IDRel in drive_components)
											stored_components[i++] = drive_component_dictionary[IDRel.ID];
									}
								}

								// Lines take part only when this shared resource check passes; the
								// same check guards every line step below.
								if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
								{
									int i = 0;
									foreach (RenumberItem IDRel in line_components)
										stored_lines[i++] = line_dictionary[IDRel.ID];
								}
							}
							catch { }

							/*SELECTION VIS LOOP*/
							{
								var component_designations = new Dictionary<long, String>(); // 1, 1A, 3B, 1A6, ...
								// Maps each kind string to the set of instance numbers already
								// taken, so new numbers skip them.
								var existing_designations = new Dictionary<String, Dictionary<Int32, Boolean>>(); // '==' -> 3: true; 5: true

								// 1. Search for Directly Existing
								try
								{
									foreach (FTComponent Comp in components)
										if (!Comp._f35fc_ || !drive_component_dictionary.ContainsKey(Comp._f9de_))
										{
											Int32 InstanceNumber;
											String KindString = _f115f_(LocationPrefix, LocationSuffix, LocationSeparator, Comp._f34d7_, Comp.designation, bPositiveNumberingIncrement, out InstanceNumber);

											if (!String.IsNullOrEmpty(KindString) && InstanceNumber >= 0)
											{
												if (!existing_designations.ContainsKey(KindString))
													existing_designations[KindString] = new Dictionary<Int32, Boolean>();

												if (!existing_designations[KindString].ContainsKey(InstanceNumber))
													existing_designations[KindString].Add(InstanceNumber, true);
											}
										}
								}
								catch { }
								try
								{
									if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
									{
										foreach (FTLine Line in lines)
										{
											Int32 InstanceNumber;
											String KindString = _f115f_(LocationPrefix, LocationSuffix, LocationSeparator, Line._f34d7_, Line.designation, bPositiveNumberingIncrement, out InstanceNumber);

											if (!String.IsNullOrEmpty(KindString) && InstanceNumber >= 0)
											{
												if (!existing_designations.ContainsKey(KindString))
													existing_designations[KindString] = new Dictionary<Int32, Boolean>();

												if (!existing_designations[KindString].ContainsKey(InstanceNumber))
													existing_designations[KindString].Add(InstanceNumber, true);
											}
										}
									}
								}
								catch { }
								try
								{
									if (prj != null)
									{
										Boolean currentComponentSameInMultiply = false;
										// Order matters: once the current circuit has been seen
										// and the run covers several pages, every later circuit is
										// filtered the same way as the current one, while earlier
										// circuits contribute all of their components and lines.
										foreach (FTCircuit Circuit in prj.circuit_tree)
										{
											if (Circuit == _fdac_)
											{
												// Set when the current circuit is reached, so it
												// affects only the circuits after it.
												currentComponentSameInMultiply = !renumber_single_page;
												continue;
											}

											String Prefix = Circuit._f2eff_(prj);
											String Suffix = Circuit._f2f00_(prj);
											String Separator = Circuit._f2f01_(prj);
											var comps = new FTCircuit.ComponentList<FTComponent>(Circuit.Components.Count, Circuit.basic_unit);
											var cur_lines = new List<FTLine>(Circuit.Components.Count * 3);

											if (currentComponentSameInMultiply)
											{
												List<RenumberItem> drive_comps = new List<RenumberItem>();
												var drive_comp_dictionary = new Dictionary<long, FTComponent>(Circuit.Components.Count);
												List<RenumberItem> line_comps = new List<RenumberItem>();
												var line_dict = new Dictionary<long, FTLine>(Circuit.Components.Count * 3);

												_f118a_(FreeInput, IncludeElectric, IncludeUserDefined, IncludeFluidics, OnlyUndesignated, OnlyInPartsLists, filter,
													comps, drive_comps, drive_comp_dictionary, cur_lines, line_comps, line_dict);
											}
											else
											{
												comps.AddRange(Circuit.Components);

												if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
													foreach (FTComponent Comp in comps)
														foreach (FTConnector Conn in Comp.GetAllConnectors())
															if (Conn.line != null)
																cur_lines.Add(Conn.line);
											}

											try
											{
												foreach (FTComponent Comp in comps)
													if (!Comp._f35fc_ || !drive_component_dictionary.ContainsKey(Comp._f9de_))
													{
														Int32 InstanceNumber;
														String KindString = _f115f_(Prefix, Suffix, Separator, Comp._f34d7_, Comp.designation, bPositiveNumberingIncrement, out InstanceNumber);

														if (!String.IsNullOrEmpty(KindString) && InstanceNumber >= 0)
														{
															if (!existing_designations.ContainsKey(KindString))
																existing_designations[KindString] = new Dictionary<Int32, Boolean>();

															if (!existing_designations[KindString].ContainsKey(InstanceNumber))
																existing_designations[KindString].Add(InstanceNumber, true);
														}
													}
											}
											catch { }
											try
											{
												if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
													foreach (FTLine Line in cur_lines)
													{
														Int32 InstanceNumber;
														String KindString = _f115f_(Prefix, Suffix, Separator, Line._f34d7_, Line.designation, bPositiveNumberingIncrement, out InstanceNumber);

														if (!String.IsNullOrEmpty(KindString) && InstanceNumber >= 0)
														{
															if (!existing_designations.ContainsKey(KindString))
																existing_designations[KindString] = new Dictionary<Int32, Boolean>();

															if (!existing_designations[KindString].ContainsKey(InstanceNumber))
																existing_designations[KindString].Add(InstanceNumber, true);
														}
													}
											}
											catch { }
										}
									}
								}
								catch { }

								// 2. Rename
								{
									int index_stored_components = 0, index_stored_lines = 0;
									bool restart_selection = false;
									// The counters outlive this call through the ref parameter, so
									// a later run continues where this one stopped.
									if (next_counter == null)
										next_counter = new Dictionary<string, int>(); // '!=' -> 3, 5, ...

									if (index_stored_components < stored_components.Length)
									{
										do
										{
											if (comp != null)
											{
												// The element is looked up again by ID before its
												// highlight is removed.
												comp = _fdac_.FindComponent(comp.ID);
												comp.GraphProps._f3532_();
											}
											comp = null;
											FTComponent actComp = _fdac_.FindComponent(stored_components[index_stored_components].ID);
											comp = actComp;
											actComp.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);

											string old_designation = actComp.designation;
											if (!component_designations.ContainsKey(actComp.ID))
												component_designations.Add(actComp.ID, old_designation);

											// The circuit's own component list is swapped for the
											// working list while the new name is derived and put
											// back afterwards; the swap and restore must stay
											// paired around the naming code.
											FTCircuit.ComponentList<FTComponent> restored_components = _fdac_.Components;

											// Only components that are not _f3965_ and were not
											// already in the working list get a proposed name; the
											// others keep theirs.
											bool restore_comp = !actComp._f3965_;
											if (components.Contains(actComp))
											{
												// Removing the element and adding it back at the end
												// keeps the working list in visiting order.
												components.Remove(actComp); // sorting
												restore_comp = false;
											}

											_fdac_.Components = components;

											FTComponent.DetailedDesignation comp_designation = actComp._f34d7_.Clone();
											string display_comp_designation = actComp.designation;

											if (restore_comp)
											{
												// Strips leading digits and trailing digits or
												// underscores and keeps the middle, e.g. "3B" gives
												// "B" and "1A6" gives "A".
												string search_designation_prefix = Regex.Replace(actComp._f34d7_._f39ce_ ? actComp._f34d7_._f39c9_ : actComp.designation, "^[\\d]*(?<pre>.*?)[\\d_]*$", "${pre}", RegexOptions.RightToLeft);
												// An empty result or a bare "?" falls back to the
												// component's default prefix from _f34d8_.
												if (string.IsNullOrEmpty(search_designation_prefix) || search_designation_prefix == "?")
													search_designation_prefix = actComp._f34d8_();
												if (search_designation_prefix != null)
												{
													search_designation_prefix = search_designation_prefix.TrimStart(new char[] { '?' });
													if (search_designation_prefix.Length > 0)
													{
														String kindString = _f1161_(LocationPrefix, LocationSuffix, LocationSeparator, actComp._f34d7_, search_designation_prefix);

														if (!existing_designations.ContainsKey(kindString))
															existing_designations.Add(kindString, new Dictionary<Int32, Boolean>());
														if (!next_counter.ContainsKey(kindString))
															next_counter.Add(kindString, 1);

														Int32 next_number = next_counter[kindString];
														if (_fdac_ != null)
															for (; existing_designations[kindString].ContainsKey(next_number); next_number++) { };

														string newDesignation;
														if (actComp._f34d7_._f39ce_)
														{
															string oldMainDesignation = _fdac_.GetDesignationFormatString(prj, actComp._f34d7_.designating_system);
															string predefined_designation;
															// A positive increment puts the number in front of
															// the prefix ("3B"); otherwise it goes after it
															// ("B3").
															if (bPositiveNumberingIncrement)
															{
																predefined_designation = next_number.ToString() + search_designation_prefix;
																actComp._f34d7_._f39c9_ = predefined_designation;
																newDesignation = FTComponent.DetailedDesignation.FillDesignationFormat(oldMainDesignation, actComp._f34d7_._f1292_, actComp._f34d7_._f1294_, actComp._f34d7_._f9f9_, actComp._f34d7_._f39c6_, actComp._f34d7_.PrefixText, predefined_designation, actComp._f34d7_._f39ca_, actComp._f34d7_._f1293_ /* separator */, null, _fdac_._f2e30_, actComp._f2f1_);
															}
															else
															{
																predefined_designation = search_designation_prefix + next_number.ToString();
																actComp._f34d7_._f39c9_ = predefined_designation;
																newDesignation = FTComponent.DetailedDesignation.FillDesignationFormat(oldMainDesignation, actComp._f34d7_._f1292_, actComp._f34d7_._f1294_, actComp._f34d7_._f9f9_, actComp._f34d7_._f39c6_, actComp._f34d7_.PrefixText, predefined_designation, actComp._f34d7_._f39ca_, actComp._f34d7_._f1293_ /* separator */, null, _fdac_._f2e30_, actComp._f2f1_);
															}
														}
														else
														{
															if (bPositiveNumberingIncrement)
																newDesignation = next_number.ToString() + search_designation_prefix;
															else
																newDesignation = search_designation_prefix + next_number.ToString();
														}
														actComp.designation = newDesignation;
													}
												}
											}

											components.Add(actComp);
											_fdac_.Components = restored_components;

											cwc.Setup(component_designations[actComp.ID], actComp, _fdac_, prj, ParentWnd._f401_, ParentWnd._f1aa9_._f404_, ParentWnd._f1aa9_._f405_);
											DialogResult pcwrslt;
											// Cancel restores this element and ends the whole run
											// without applying; Ignore restores only this element
											// and moves on; Abort ends the loop but keeps the
											// changes made so far.
											if ((pcwrslt = cwc.ShowDialog()) == DialogResult.Cancel)
											{
												actComp._f34d7_ = comp_designation;
												actComp.designation = display_comp_designation;
												apply = false;
												break; // abort
											}
											else if (pcwrslt == DialogResult.Ignore)
											{
												actComp._f34d7_ = comp_designation;
												actComp.designation = display_comp_designation;
											}

											// Connectors flagged by _f3a98_._f3a79_ mirror the
											// component's designation, so they are updated
											// together with the text links whenever the name
											// changed.
											if (old_designation != actComp.designation || actComp._f34d7_._f3257_ != comp_designation._f39cb_)
											{
												foreach (FTConnector Conn in actComp.GetAllConnectors())
													if ((Conn._f3a98_ != null) && Conn._f3a98_._f3a79_)
														Conn.designation = actComp.designation;

												// Update all weblinks.															
												FTCircuit.UpdateTextLinks(_fdac_, prj, ParentWnd._f132f_);
											}

											if (pcwrslt == DialogResult.Abort)
												break; // apply
											
											try { 
												int existingInstanceNumber;
												string existingComponentKindString = _f115f_(LocationPrefix, LocationSuffix, LocationSeparator, actComp._f34d7_, actComp.designation, bPositiveNumberingIncrement, out existingInstanceNumber);
												if (!String.IsNullOrEmpty(existingComponentKindString))
												{
													// goBack means the user stepped back: the number is
													// not marked as used and the counter is set one
													// below it, so the same number is proposed again.
													if (cwc.goBack)
														existingInstanceNumber--;

													if (!cwc.goBack && existingInstanceNumber >= 0)
													{
														if (!existing_designations.ContainsKey(existingComponentKindString))
															existing_designations[existingComponentKindString] = new Dictionary<Int32, Boolean>();

														existing_designations[existingComponentKindString][existingInstanceNumber] = true;
													}

													// On a normal step the counter is left at the
													// accepted number; since that number is now marked
													// as used, the next proposal skips past it.
													next_counter[existingComponentKindString] = existingInstanceNumber;
												}
											}
											catch { }

											if (cwc.goBack)
											{
												index_stored_components--;
												components.Remove(actComp);
											}
											else
												index_stored_components++;

											// Stepping back before the first element reopens the
											// settings dialog; OK restarts the whole selection
											// with the new settings, anything else ends the run
											// without applying.
											if (index_stored_components < 0) // backward step over the make of the first component
											{
												if (comp != null)
												{
													comp.GraphProps._f3532_();
												}
												ParentWnd.InvalidateAllViews(_fdac_, true);
												PDlg.Location = cwc.Location;
												if (PDlg.ShowDialog() != DialogResult.OK)
												{
													apply = false;
													break;
												}
												else
													cwc.goBack = false;

												restart_selection = true;
												break; // start again
											}
										}
										while (index_stored_components < stored_components.Length);

										// Jumps back to the top of the while loop, which rebuilds
										// all lists from the dialog.
										if (restart_selection)
											continue;
									}

									if (comp != null)
									{
										comp.GraphProps._f3532_();
									}

									if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
									{
										if (apply && index_stored_components >= stored_components.Length && index_stored_lines < stored_lines.Length)
										{
											do
											{
												if (line != null)
												{
                                                    line = _fdac_._ff5a_(line.ID);
													line.GraphProps._f3532_();
                                                }
												line = null;
												FTLine actLine = _fdac_._ff5a_(stored_lines[index_stored_lines].ID);
												// Lines may have no detailed designation yet; one is
												// created so the fields below can be set.
												if (actLine._f34d7_ == null)
													actLine._f34d7_ = new FTComponent.DetailedDesignation();
												line = actLine;
												actLine.GraphProps._f352f_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);

												string old_designation = actLine.designation;
												if (!component_designations.ContainsKey(actLine.ID))
													component_designations.Add(actLine.ID, old_designation);

												FTCircuit.ComponentList<FTComponent> restored_lines = _fdac_.Components;
												bool restore_line = true;
												if (lines.Contains(actLine))
												{
													lines.Remove(actLine); // sorting
													restore_line = false;
												}
												_fdac_.Components = components;

												FTComponent.DetailedDesignation comp_designation = actLine._f34d7_ != null ? actLine._f34d7_.Clone() : null;
												string display_comp_designation = actLine.designation;

												if (restore_line)
												{
													string search_designation_prefix = null;
													if (string.IsNullOrEmpty(search_designation_prefix))
														search_designation_prefix = actLine._f34d8_();

													if (search_designation_prefix != null)
													{
														search_designation_prefix = search_designation_prefix.TrimStart(new char[] { '?' });
														if (search_designation_prefix.Length > 0)
														{
															actLine._f34d7_._f39ce_ = GalriVia.Options.FTOptions.AutoDesignationEnumLinesV7.Value;
															string oldMainDesignation = _fdac_.GetDesignationFormatString(prj, actLine._f34d7_.designating_system);
															string existingComponentKindString = _f1161_(LocationPrefix, LocationSuffix, LocationSeparator, actLine._f34d7_, search_designation_prefix);

															string predefined_designation;
															if (actLine._f34d7_._f39ce_)
															{
																// A placeholder number "1" is used only to compose a
																// full designation from which the kind string of the
																// line is read back.
																predefined_designation = bPositiveNumberingIncrement ? "1" + search_designation_prefix : search_designation_prefix + "1";
																actLine._f34d7_._f39c9_ = predefined_designation;
																string suffix = FTComponent.DetailedDesignation.FillDesignationFormat(oldMainDesignation, actLine._f34d7_._f1292_, actLine._f34d7_._f1294_, actLine._f34d7_._f9f9_, actLine._f34d7_._f39c6_, actLine._f34d7_.PrefixText, predefined_designation, actLine._f34d7_._f39ca_, actLine._f34d7_._f1293_ /* separator */, null, _fdac_._f2e30_, null);
																existingComponentKindString = _f115f_(LocationPrefix, LocationSuffix, LocationSeparator, actLine._f34d7_, suffix, bPositiveNumberingIncrement, out _);
															}

															if (!existing_designations.ContainsKey(existingComponentKindString))
																existing_designations.Add(existingComponentKindString, new Dictionary<Int32, Boolean>());
															if (!next_counter.ContainsKey(existingComponentKindString))
																next_counter.Add(existingComponentKindString, 1);

															Int32 next_number = next_counter[existingComponentKindString];
															if (_fdac_ != null)
																for (; existing_designations[existingComponentKindString].ContainsKey(next_number); next_number++) { };

															string newDesignation;
															if (actLine._f34d7_._f39ce_)
															{
																if (bPositiveNumberingIncrement)
																{
																	predefined_designation = next_number.ToString() + search_designation_prefix;
																	actLine._f34d7_._f39c9_ = predefined_designation;
																	newDesignation = FTComponent.DetailedDesignation.FillDesignationFormat(oldMainDesignation, actLine._f34d7_._f1292_, actLine._f34d7_._f1294_, actLine._f34d7_._f9f9_, actLine._f34d7_._f39c6_, actLine._f34d7_.PrefixText, predefined_designation, actLine._f34d7_._f39ca_, actLine._f34d7_._f1293_ /* separator */, null, _fdac_._f2e30_, null);
																}
																else
																{
																	predefined_designation = search_designation_prefix + next_number.ToString();
																	actLine._f34d7_._f39c9_ = predefined_designation;
																	newDesignation = FTComponent.DetailedDesignation.FillDesignationFormat(oldMainDesignation, actLine._f34d7_._f1292_, actLine._f34d7_._f1294_, actLine._f34d7_._f9f9_, actLine._f34d7_._f39c6_, actLine._f34d7_.PrefixText, predefined_designation, actLine._f34d7_._f39ca_, actLine._f34d7_._f1293_ /* separator */, null, _fdac_._f2e30_, null);
																}
																// The composed name is parsed again so that _f39c9_
																// holds the part as the parser sees it.
																FTComponent.DetailedDesignation parsed_designation = FTComponent.DetailedDesignation._f39db_(newDesignation, prj, _fdac_, actLine._f34d7_, false);
																if (parsed_designation != null)
																	actLine._f34d7_._f39c9_ = parsed_designation._f39c9_;
															}
															else
															{
																if (bPositiveNumberingIncrement)
																	newDesignation = next_number.ToString() + search_designation_prefix;
																else
																	newDesignation = search_designation_prefix + next_number.ToString();
															}
															// When lines take their names from connected
															// components, GetEndsText supplies the name and the
															// proposed number is not used.
															actLine._f2fcb_ = GalriVia.Options.FTOptions.AutoDesignationEnumLinesConnectedComponentsV7.Value;
															if (actLine._f2fcb_)
																actLine.designation = actLine.GetEndsText();
															else
															{
																// The designating system follows the kind of line,
																// with UserDefined as the fallback.
																if (actLine.IsFluid)
																	actLine._f34d7_.designating_system = FTComponent.DesignatingSystem._e1a9_;
																else if (actLine.IsElectric)
																	actLine._f34d7_.designating_system = FTComponent.DesignatingSystem.Electric;
																else
																	actLine._f34d7_.designating_system = FTComponent.DesignatingSystem.UserDefined;
																if (actLine._f34d7_._f39ce_)
																	actLine.designation = actLine._f34d7_._f39c9_;
																else
																	actLine.designation = newDesignation;
															}
														}
													}
												}

												lines.Add(actLine);
												_fdac_.Components = restored_lines;

												cwc.Setup(component_designations[actLine.ID], actLine, _fdac_, prj, ParentWnd._f401_, ParentWnd._f1aa9_._f404_, ParentWnd._f1aa9_._f405_);
												DialogResult pcwrslt;
												if ((pcwrslt = cwc.ShowDialog()) == DialogResult.Cancel)
												{
													actLine._f34d7_ = comp_designation;
													actLine.designation = display_comp_designation;
													apply = false;
													break; // abort
												}
												else if (pcwrslt == DialogResult.Ignore)
												{
													actLine._f34d7_ = comp_designation;
													actLine.designation = display_comp_designation;
												}

												// A missing detailed designation before or after the
												// dialog also counts as a change, so the links are
												// refreshed.
												if (old_designation != actLine.designation || actLine._f34d7_ == null || comp_designation == null || actLine._f34d7_._f3257_ != comp_designation._f39cb_)
													// Update all weblinks.
													FTCircuit.UpdateTextLinks(_fdac_, prj, ParentWnd._f132f_);

												if (pcwrslt == DialogResult.Abort)
													break; // apply

												try
												{
													int existingInstanceNumber;
													string existingComponentKindString = _f115f_(LocationPrefix, LocationSuffix, LocationSeparator, actLine._f34d7_, actLine.designation, bPositiveNumberingIncrement, out existingInstanceNumber);
													if (!String.IsNullOrEmpty(existingComponentKindString))
													{
														if (cwc.goBack)
															existingInstanceNumber--;

														if (!cwc.goBack && existingInstanceNumber >= 0)
														{
															if (!existing_designations.ContainsKey(existingComponentKindString))
																existing_designations[existingComponentKindString] = new Dictionary<Int32, Boolean>();

															existing_designations[existingComponentKindString][existingInstanceNumber] = true;
														}

														next_counter[existingComponentKindString] = existingInstanceNumber;
													}
												}
												catch { }

												if (cwc.goBack)
												{
													index_stored_lines--;
													lines.Remove(actLine);
												}
												else
													index_stored_lines++;

												if (index_stored_lines < 0) // backward step over the make of the first component
												{
													if (line != null)
													{
														line.GraphProps._f3532_();
													}
													ParentWnd.InvalidateAllViews(_fdac_, true);
													PDlg.Location = cwc.Location;
													if (PDlg.ShowDialog() != DialogResult.OK)
													{
														apply = false;
														break;
													}
													else
														cwc.goBack = false;

													restart_selection = true;
													break; // start again
												}
											}
											while (index_stored_lines < stored_lines.Length);

											if (restart_selection)
												continue;
										}

										if (line != null)
										{
											line.GraphProps._f3532_();
										}
									}

									if (apply)
									{
										// A run that was not cancelled becomes one undo step; a
										// cancelled run drops all of its changes.
										_fdac_._f3009_("~UndoActionRenumberDesignations", true, false, -1L, false, false);
									}
									else
									{
										_fdac_._f3012_(); // discard
									}

									_fdac_._f2f46_(); // release form
									RestoreZoomState();

									if (prj != null)
									{
										FTCircuit.UpdateTextLinks(_fdac_, prj, ParentWnd._f132f_);
										prj.SetChangedFlag(_fdac_);
									}

									_fdac_.SetChangedFlag();

									// Stopping early through Abort still applies the changes but
									// returns false because not all elements were visited.
									return (apply && index_stored_components >= stored_components.Length && index_stored_lines >= stored_lines.Length);
								}
							} /* selection vis */
						}
						catch
						{
							// Any failure inside a pass drops all changes made so far and leaves
							// the loop; the method then returns false.
							_fdac_._f3012_(); // discard
							break; // end the while loop
						}
					} // End While
				}
			}
			catch
			{
				Result = false;
			}

			return (Result);
		}
	}
}
