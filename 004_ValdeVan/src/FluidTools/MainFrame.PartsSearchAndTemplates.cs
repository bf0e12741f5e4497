using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using ManageDataBase;
using RenlaRix;
using ValdeVan.FluidTools.Config.Base.Options;
using MessageOptionBox = FluidTools.MessageOptionBox;

namespace FluidTools
{
	public partial class MainFrame : System.Windows.Forms.Form
	{
		#region Methods
		#region OpcComp

		#region common/static methods

		//create a side element and connect it to an interface point
		private void CreateSideElement(ref double posY, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> all_inserted_comps_and_texts, ref GalriVia.FTComponent global_object, GalriVia.FTComponent id_text, string interfaceName, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comp_copy, ref double posX, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> interfaceComps)
		{
			try
			{
				string language = _f1aca_._fdac_._f2efc_(_f1456_(_f1aca_._fdac_));
				// Captured before anything else because global_object can be set to null further
				// down, and the loop at the end still needs this id to remap references.
				long? globalObjectId = global_object?.ID;
				List<FTComponent> namedComponents = new List<FTComponent>();
				foreach (FTComponent comp in comp_copy)
				{
					if (comp.ClassType == FTComponent.ObjectType.Component
						&& comp.attached_object == null
						&& !string.IsNullOrEmpty(comp.designation))
					{
						namedComponents.Add(comp);
					}
				}

				// Only acts when the copy has exactly one top-level named component and exactly
				// one interface component carrying a DKI with Attributes set. Anything else leaves
				// the copy untouched.
				if (namedComponents.Count == 1
					&& interfaceComps.Count == 1
					&& interfaceComps[0].DKI != null
					&& interfaceComps[0].DKI.Attributes != null)
				{
					if (interfaceComps[0]._f34ef_ != null || id_text != null)
					{
						namedComponents[0].DKI = interfaceComps[0].DKI.Clone(true);
						namedComponents[0]._f127b_ = interfaceComps[0]._f127b_;
						if (interfaceComps[0]._f34ef_ != null)
						{
							all_inserted_comps_and_texts.Remove(interfaceComps[0]._f34ef_);
						}
						if (id_text != null)
						{
							all_inserted_comps_and_texts.Remove(id_text);

							if (id_text.GroupParent != null)
							{
								id_text.GroupParent.group_members.Remove(id_text);
							}

							if (global_object != null)
							{
								// When an id text exists, the global object's DKI replaces the one
								// copied from the interface component just above.
								namedComponents[0].DKI = global_object.DKI.Clone(true);
							}
							// Cleared through the ref parameter, so the caller no longer sees a
							// global object after this merge.
							global_object = null;

							// prevent pre-linking
							namedComponents[0]._f34d7_._f14d8_ = 0;
							namedComponents[0]._f34d7_._f1d2b_ = null;
						}
						// The interface component is taken out of the list before InsertAllAutoAttributes runs, so
						// the interface point is built from the remaining entries only.
						interfaceComps.Remove(interfaceComps[0]);

						// create interface point
						InsertAllAutoAttributes(ref posX, ref posY, interfaceComps, namedComponents[0], _f1aca_._fdac_.DrawingLayers._f2e4b_ ? namedComponents[0].GraphProps.layer : _f1aca_._fdac_.DrawingLayers.currentLayer, interfaceName, language, null);

						// update references 
						foreach (FTComponent comp in all_inserted_comps_and_texts)
						{
							// Anything still pointing at the old global object id is redirected to
							// the named component that took over its DKI.
							if (comp._f34d7_._f14d8_ == globalObjectId)
							{
								comp._f34d7_._f14d8_ = namedComponents[0].ID;
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		//get the text link for a parts list entry based on the chosen display attribute
		private string[] GetPartsListTextLink(GalriVia.XMLInOut.DkiDbStruct dbs, GalriVia.FTComponent text_comp)
		{
			string value = null;
			string attribute = _f1aa9_._f2358_;
			// From here on, type holds ident1 when this flag is set. That includes the fallback
			// checks at the end of the method.
			if (SharedResources._f257b_ && !string.IsNullOrEmpty(dbs.ident1))
			{
				dbs.type = dbs.ident1;
			}

			if (attribute == FTConst.DKICustomPartNumber)
			{
				if (dbs._f1733_ != null
					&& dbs._f1733_.Count > 0
					&& !string.IsNullOrEmpty(dbs._f1733_[0]._f49a0_))
				{
					value = dbs._f1733_[0]._f49a0_;
				}
			}
			else if (attribute == FTConst.DKIPartNumber)
			{
				value = dbs.partno;
			}
			else if (attribute == FTConst.DKISymbolName)
			{
				value = dbs.sym;
			}
			else if (attribute == FTConst.DKIIdentCode1)
			{
				value = dbs.ident1;
			}
			else if (attribute == FTConst.DKIIdentCode2)
			{
				value = dbs.ident2;
			}
			else
			{
				// An unknown display attribute is treated as the type attribute.
				attribute = FTConst.DKIType;
				value = dbs.type;
			}

			string[] links = new string[1];
			links[0] = text_comp.designation + "." + attribute;
			// The fallbacks run only for an empty chosen value: it falls back to type, and a
			// missing type falls back to partno. For example, with ident2 chosen, ident2 empty,
			// type "X" and partno "P", the link ends in the type attribute. With type empty and
			// partno "P", it ends in the partno attribute.
			if (string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(dbs.type))
			{
				links[0] = text_comp.designation + "." + FTConst.DKIType;
			}
			if (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(dbs.type) && !string.IsNullOrEmpty(dbs.partno))
			{
				links[0] = text_comp.designation + "." + FTConst.DKIPartNumber;
			}
			return links;
		}

		//parts search data list of a language plus the additional data sources
		public List<GalriVia.XMLInOut.CatalogueFile> GetDKIDBLists(string lang)
		{
			// Returns null for a language that LoadDKIDBList rejects. Callers must handle null rather
			// than an empty list.
			if (!LoadDKIDBList(lang))
			{
				return null;
			}
			List<GalriVia.XMLInOut.DkiDbStruct> partsList = _f229d_[lang];
			// The capacity is one per extra source plus one. The first entry is always the
			// language list with a null source; each extra source follows with a null list.
			List<GalriVia.XMLInOut.CatalogueFile> lists = new List<GalriVia.XMLInOut.CatalogueFile>(_f1ab3_._f1aaf_.Count + 1);
			lists.Add(new GalriVia.XMLInOut.CatalogueFile(null, partsList));
			foreach (string source in _f1ab3_._f1aaf_)
			{
				lists.Add(new GalriVia.XMLInOut.CatalogueFile(source, null));
			}
			return lists;
		}

		//parts search data list of a language
		public List<GalriVia.XMLInOut.DkiDbStruct> GetDKIDBList(string lang)
		{
			if (!LoadDKIDBList(lang))
			{
				return null;
			}
			return _f229d_[lang];
		}

		//add the missing symbol name and empty standard attributes to the comps
		public void AddMissingStandardAttributes(GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comps, GalriVia.FTCircuit circ = null)
		{
			// Only empty or missing attributes are written, so existing values survive.
			void SetEmptyAttribute(FTComponent comp, string attributeName)
			{
				if (string.IsNullOrEmpty(comp.GetAttributeValue(attributeName)))
				{
					comp.SetAttribute(attributeName, "", "");
				}
			}
			try
			{
				string language = SharedResources._f3420_;
				if (circ != null)
				{
					language = circ._f2efc_(_f1456_(circ));
				}

				foreach (GalriVia.FTComponent comp in comps)
				{
					if (comp.attached_object == null && !comp.is_move_packed && !comp.is_named_root_obj)
					{
						// fill in missing symbol name
						if (comp.DKI != null 
							&& !string.IsNullOrEmpty(comp.DKI.sym_name)
							&& comp.DKI._f3a08_(FTConst.DKISymbolName) == null)
						{
							comp.DKI.SetAttribute(
								FTConst.DKISymbolName,
								SharedResources._f343d_(
									FTConst.DKISymbolName,
									SharedResources._f343d_(FTConst.DKISymbolName, language, false),
									false),
								comp.DKI.sym_name,
								null);
						}

						if (_f229d_ != null)
						{
							// if a language specific data id is already set - do nothing
							foreach (string lang in _f229d_.Keys)
							{
								if (!string.IsNullOrEmpty(comp.GetAttributeValue(SharedResources._f343d_(FTConst.DKISupplier, lang, false))))
								{
									// This return leaves the whole method, not just this
									// component. Components after the first one that has a
									// language-specific data id get no empty attributes.
									return;
								}
							}
						}

						SetEmptyAttribute(comp, FTConst.DKISupplier);
						SetEmptyAttribute(comp, FTConst.DKIDescription);
						SetEmptyAttribute(comp, FTConst.DKIPartNumber);
						SetEmptyAttribute(comp, FTConst.DKIType);
						SetEmptyAttribute(comp, FTConst._f3fd1_);
					}
				}
			}
			catch
			{
			}
		}

		//METHOD: search objects and place the result at the mouse position
		private void MenuItemDrawSymbol_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (_f1aca_ != null && libraryWindow != null && libraryWindow.StandardSymbolTree != null)
				{
					GalriVia.FTProject activeProject = _f1456_(_f1aca_._fdac_);

					//SEARCH THROUGH ALL OPEN PROJECTS: Get all top nodes of open projects as start points for search
					GalriVia.FTProject[] projects = libraryWindow._f1351_();
					// Returns without opening the search when no projects are returned.
					if (projects == null || projects.Length < 1)
					{
						return;
					}
					List<GalriVia.FTTreeNode> startNodes = new List<GalriVia.FTTreeNode>(projects.Length);
					foreach (GalriVia.FTProject project in projects)
					{
						if (project.circuit_tree != null && !project._f4375_)
						{
							startNodes.Add(project.circuit_tree);
						}
					}

					#region call report form for producing search results
					{
						string searchText = null;
						// A search text is passed in only when the event args are a StringEventArgs. Any
						// other caller opens an empty search.
						if (e is StringEventArgs)
						{
							searchText = e.ToString();
						}
						bool restrictSearch = false;
						ManageDataBase.SymbolSearchDialog searchDialog = new ManageDataBase.SymbolSearchDialog(startNodes, _f1aa9_._f147e_, _f1aa9_._f233b_, _f1aa9_._f233a_, _f1aa9_._f2338_, _f1aa9_._f2339_, null, null, searchText, SharedResources.GetTranslationTable(_f1aca_._fdac_, _f1456_(_f1aca_._fdac_)), restrictSearch);
						{
							if (searchDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK
								&& searchDialog.result != null)
							{
								// Place custom object
								GalriVia.FTCircuit foundCircuit = searchDialog.result;

								if (foundCircuit.Components.Count > 0)
								{
									_f1aca_._fdac_._f2fb2_();
									_f1aca_._ff61_();
									Point mousePosition = System.Windows.Forms.Cursor.Position;
									mousePosition = _f1aca_._fe0c_.PointToClient(mousePosition);
									// The client pixel position is divided by the view factor to
									// get drawing units. For example, pixel 200 with a factor of 2
									// gives 100.
									double mouseX = mousePosition.X / _f1aca_._fdb4_();
									double mouseY = mousePosition.Y / _f1aca_._fdb4_();
									double marginX = 10;
									double marginY = 10;
									// The search result is cloned, so placing and renumbering
									// never alter the found circuit.
									GalriVia.FTCircuit.ComponentList<FTComponent> comp_copy = foundCircuit.Clone(true, true, true);

									// Place the copy and adapt ID's, etc.
									GalriVia.FTCircuit.ChangeBasicUnit(comp_copy, _f1aca_._fdac_.basic_unit, false);

									// Place the circuit with its upper left edge at the position of the mouse pointer
									double minX = 0;
									double minY = 0;
									// The minimum is seeded from the first component, not from 0,
									// so a circuit lying entirely at positive coordinates is still
									// aligned by its real top-left corner.
									if (comp_copy != null && comp_copy.Count > 0)
									{
										minX = comp_copy[0].GraphProps.origin.X;
										minY = comp_copy[0].GraphProps.origin.Y;
									}
									foreach (GalriVia.FTComponent comp in comp_copy)
									{
										if (comp.GraphProps.origin.X < minX)
										{
											minX = comp.GraphProps.origin.X;
										}
										if (comp.GraphProps.origin.Y < minY)
										{
											minY = comp.GraphProps.origin.Y;
										}
									}
									foreach (GalriVia.FTComponent comp in comp_copy)
									{
										// This moves the top-left of the group to the mouse
										// position plus a 10-unit margin. With minX 50 and mouseX
										// 100, the offset is 60 and a component at 50 lands at
										// 110.
										comp.GraphProps.origin.Offset(marginX + mouseX - minX, marginY + mouseY - minY);
										comp.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;

										// When this layer flag is off, every inserted component is
										// forced onto the current drawing layer.
										if (!_f1aca_._fdac_.DrawingLayers._f2e4b_)
										{
											comp.GraphProps.layer = _f1aca_._fdac_.DrawingLayers.currentLayer;
										}
									}

									// Missing attributes are filled in before the components are
									// registered and added, so those later steps already see them.
									AddMissingStandardAttributes(comp_copy, _f1aca_._fdac_);

									_f1aca_._fdac_._f2fc1_(comp_copy, true, _f1aa9_._f10a7_, _f1aa9_._f22f8_, true, true, activeProject,
											true, false);

									_f1aca_._fdac_.Components.AddRange(comp_copy);

									if (activeProject != null)
									{
										activeProject.DeterminePositionNumbers(comp_copy, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(activeProject));
									}

									_f1aca_._fdac_._f2fd9_(comp_copy, activeProject, true, true, false, false, null, false);

									FTProject targetProject = null;
									// targetProject is set through ref. A non-null result means
									// required circuits were queued, so that project is refreshed
									// and marked as changed.
									_f1aca_._f1069_(comp_copy, ref targetProject);

									GalriVia.FTCircuit.UpdateTextLinks(_f1aca_._fdac_, activeProject, _f132f_);

									_f1aca_._fdac_._f3009_("~ActionInsertObjects", true, false, -1, false, false);

									if (targetProject != null)
									{
										if (targetProject != null)
										{
											_f1aca_._fdac_.AttachProjectToLastUndo(targetProject, true);
										}

										if (activeProject != null)
										{
											activeProject._f2f49_ = true;
											_f1d74_(activeProject);
										}
									}

									_f1aca_._fdac_.SetChangedFlag();
									_f1aca_.StartSelectionRectangle(mousePosition);

									InvalidateAllViews(_f1aca_._fdac_, false);
								}
							}
						}
					}
					#endregion
				}
			}
			catch
			{
			}
		}

		//METHOD: create the circuits required by the inserted comps as objects to be placed in the project
		private bool _f1069_(FTProject Project, GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> inserted_comps, List<long> insertedIds)
		{
			bool result = false;

			List<FTCircuit> newCircuits = new List<FTCircuit>();

			try
			{
				//SEARCH THROUGH INSERTED COMPONENTS: Get all components needed for interface points
				if (Project != null && Project.circuit_tree != null)
				{
					List<string> usedFileNames = new List<string>();

					//remember all circuits already looked up
					Dictionary<string, FTCircuit> foundCircuits = new Dictionary<string, FTCircuit>();

					foreach (FTComponent comp in inserted_comps)
					{
						if (comp.DKI != null
							&& !string.IsNullOrEmpty(comp.DKI.sym_name))
						{
							// Upper-cased for the FTSymbolSpecs key. requirement.symbol is used as
							// it stands.
							string symbolName = comp.DKI.sym_name.ToUpper();

							SymbolSpec symbolSpec = null;

							// side elements bring their own requirements
							if (comp._f3a3c_ != null
								&& comp._f3a3c_._f3968_ != null)
							{
								// Requirements carried by a side element take precedence over the
								// symbol spec table.
								symbolSpec = new SymbolSpec() { requirements = comp._f3a3c_._f3968_ };
							}
							else if (FTSymbolSpecs.ContainsKey(symbolName))
							{
								symbolSpec = FTSymbolSpecs[symbolName];
							}

							if (symbolSpec != null
								&& symbolSpec.requirements != null
								&& symbolSpec.requirements.Count > 0)
							{
								foreach (Requirement requirement in symbolSpec.requirements)
								{
									FTCircuit requiredCircuit = null;
									// Lookups are cached per symbol, including null results, so a
									// symbol that cannot be found is searched for only once per
									// call.
									if (foundCircuits.ContainsKey(requirement.symbol))
									{
										requiredCircuit = foundCircuits[requirement.symbol];
									}
									else
									{
										requiredCircuit = libraryWindow.GetSymbolBySymName(requirement.symbol);
										foundCircuits[requirement.symbol] = requiredCircuit;
									}

									if (requiredCircuit != null)
									{
										FTCircuit newCircuit = null;

										if (!string.IsNullOrEmpty(requirement.connector))
										{
											FTConnector connector = comp.FindConnectorByIdent(requirement.connector);
											// fall back to the compatibility mapping of older connector names
											if (connector == null
												&& SymbolSpec.CompatConnectionMapping.ContainsKey(comp.DKI.sym_name + "." + requirement.connector))
											{
												connector = comp.FindConnectorByIdent(SymbolSpec.CompatConnectionMapping[comp.DKI.sym_name + "." + requirement.connector]);
											}

											// A circuit is queued only when the connector or
											// component id is in insertedIds.
											if (connector != null
												&& insertedIds.Contains(connector.ID))
											{
												newCircuit = new FTCircuit(_f132f_, requiredCircuit.Clone(true, true, true));
												newCircuit.object_ref_id = connector.ID;
												newCircuit._f2dae_ = connector._f2e1f_;

												if (!string.IsNullOrEmpty(requirement._f52a_))
												{
													foreach (FTComponent sideComp in newCircuit.Components)
													{
														//SIDE ELEMENT: special handling for side elements
														if (sideComp.DKI != null
															&& sideComp.DKI.sym_name != null
															&& sideComp.DKI.sym_name == requirement.symbol)
														{
															FTConnector sourceConnector = sideComp.GetVirtualConnector();
															if (sourceConnector == null)
															{
																// use the input connector "E" or create one
																FTConnector electricConnector = null;
																// The existing "E" connector is reused only when the
																// target connector is an ElectricLabel with no
																// _f3a98_. Otherwise a hidden "E" connector is added
																// at the origin of the first layer.
																FTConnector existingConnector = sideComp.FindConnectorByIdent("E");
																if (existingConnector != null
																	&& connector.ConnectionType == FTComponent.SymbolType.ElectricLabel
																	&& connector._f3a98_ == null)
																{
																	electricConnector = existingConnector;
																}
																else
																{
																	electricConnector = new FTConnector(FTComponent.SymbolType.ElectricLabel);
																	electricConnector._f2e1f_ = "E";
																	electricConnector.GraphProps._f3a8a_ = new PointD(0, 0);
																	sideComp.AddConnector(sideComp.GraphProps.Layers[0], electricConnector);
																	electricConnector.GraphProps.visible = false;
																}
																electricConnector._f3a98_ = new FTConnector.ConnectorLabelInfo();
																electricConnector._f3a98_._f3a79_ = true;
																sideComp._f3a3c_._f52a_ = "universal-interface";
																electricConnector._f3a98_.description = "~ElectricContact";
																// GetVirtualConnector is queried again after marking the
																// connector, because it returned null before.
																sourceConnector = sideComp.GetVirtualConnector();
															}
															if (sourceConnector != null)
															{
																if (connector._f3a98_ == null)
																{
																	connector._f3a98_ = new FTConnector.ConnectorLabelInfo();
																}
																// The target side is marked so that it pairs with
																// the side element's "universal-interface" source.
																connector._f3a98_._f13f0_ = "universal-interface-target";
															}
														}
													}
												}
											}
										}
										else if (insertedIds.Contains(comp.ID))
										{
											newCircuit = new FTCircuit(_f132f_, requiredCircuit.Clone(true, true, true));
											newCircuit.object_ref_id = comp.ID;
										}

										if (newCircuit != null)
										{
											// usedFileNames keeps the generated names unique
											// within this batch. A null directory is passed when
											// _f1e63_ is set.
											newCircuit.file_name = GenerateFileName("unplaced", "circ", Project._f1e63_ ? null : System.IO.Path.GetDirectoryName(Project.file_name), true, usedFileNames);
											usedFileNames.Add(newCircuit.file_name);
											newCircuit.description = requiredCircuit.description;
											newCircuit._f2f49_ = true;
											newCircuits.Add(newCircuit);
										}
									}
								}
							}
						}
					}

					if (newCircuits.Count > 0)
					{
						// get or create "objects to be placed" node
						FTTreeNode unplacedNode = Project.circuit_tree._f436f_();
						if (unplacedNode == null)
						{
							unplacedNode = new FTTreeNode(Project.circuit_tree);
							if (unplacedNode != null)
							{
								unplacedNode.text = FTConst._ObjectsToBePlaced;
								if (Project.circuit_tree.TreeNodes == null)
								{
									Project.circuit_tree.TreeNodes = new List<FTTreeNode>();
								}
								Project.circuit_tree.TreeNodes.Add(unplacedNode);
							}
						}

						// Circuits are attached only for _f1a5f_. For any other project they are
						// dropped and the method returns false.
						if (unplacedNode != null && Project == _f1a5f_)
						{
							foreach (FTCircuit circuit in newCircuits)
							{
								circuit._f2daf_ = true;
							}

							FTProject activeProject = libraryWindow.GetSelectedLibrary();
							FTProject nodeProject = libraryWindow.FindLibraryByNode(unplacedNode);
							//only create a new project when not called from another thread
							if (nodeProject == null && Project._f1ecc_ && !(libraryWindow.InvokeRequired))
							{
								nodeProject = libraryWindow.AddLibraryTab(unplacedNode, Project.file_name, true, true);
							}

							if (nodeProject != null && nodeProject.circuit_tree != null)
							{
								libraryWindow.AddObjectListCircuits(newCircuits, nodeProject.circuit_tree);
							}
							else
							{
								if (unplacedNode.Circuits == null)
								{
									unplacedNode.Circuits = newCircuits;
								}
								else
								{
									unplacedNode.Circuits.AddRange(newCircuits);
								}
							}

							result = true;

							// The view is refreshed only when running on the UI thread.
							if (!(libraryWindow.InvokeRequired))
							{
								libraryWindow.SelectLibrary(activeProject);
							}
						}
					}
				}
			}
			catch
			{
			}
			// false is also the result when nothing was required or an exception was swallowed.
			return result;
		}
		//METHOD: create the required circuits and mark the project as changed
		private void _f1ecd_(FTProject Project, GalriVia.FTCircuit.ComponentList<FTComponent> comp_copy, List<long> insertedIds)
		{
			try
			{
				if (Project == null)
				{
					return;
				}

				// The project is marked as changed only when circuits were actually queued.
				if (_f1069_(Project, comp_copy, insertedIds))
				{
					if (Project != null)
					{
						Project._f2f49_ = true;
						_f1d74_(Project);
					}
				}
			}
			catch
			{
			}
		}

		#endregion
		#region insert tabular objects from ToolBox

		//METHOD: open the product catalog for all objects
		private void MenuItemFindProduct_Click(object sender, EventArgs e)
		{
			if (SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
			{
				_f1e9d_("*");
			}
		}

        //METHOD: open the product catalog
        private void MenuItemInsertFromCatalogue_Click(object sender, EventArgs e)
		{
			if (SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
			{
				_f1e9d_(null);
			}
		}
		#endregion


		#region Options
		//METHOD: show the options dialog and warn on legacy valve terminal symbols
		private void _f1ed2_(object sender, EventArgs e)
		{
			// Read before the dialog, so a change made inside it can be detected afterwards.
			bool insertLegacySymbols = GalriVia.Options.FTOptions.InsertLegacyValveTerminalSymbols.Value;
			_f1f0c_(this, ProgramOptionsDialog.OptionsTab._e5a_, null);
			if (insertLegacySymbols != GalriVia.Options.FTOptions.InsertLegacyValveTerminalSymbols.Value)
			{
				if (ShowLegacyValveTerminalWarning())
				{
					// When the user confirms the warning, the options dialog reopens focused on
					// that option.
					_f1f0c_(this, ProgramOptionsDialog.OptionsTab._e5a_, GalriVia.Options.FTOptions.InsertLegacyValveTerminalSymbols);
				}
			}
		}

		//METHOD: background worker: refresh a user template directory
		private void TemplateDirectoryWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// The argument layout is [worker, delegate], which matches the arrays built by the
				// three refresh methods.
				Object[] arguments = (Object[])e.Argument;
				BackgroundWorker theWorker = (BackgroundWorker)arguments[0];
				((RefreshUserTemplateDirectorDelegate)arguments[1]).Invoke(null, theWorker);
			}
			catch
			{
			}
		}

		//METHOD: update user drawing frame templates
		private void UpdateUserFrameTemplates()
		{
			try
			{
				if (_f1ed4_ == null)
				{
					_f1ed4_ = new System.ComponentModel.BackgroundWorker();
					_f1ed4_.DoWork += new DoWorkEventHandler(TemplateDirectoryWorker_DoWork);
				}
				// While a refresh is running, a new request is dropped, not queued.
				if (!(_f1ed4_.IsBusy))
				{
					_f1ed4_.RunWorkerAsync(
						new object[] {
							_f1ed4_,
							new RefreshUserTemplateDirectorDelegate(
								GalriVia.Options.SystemOptionsBase.DrawingFrames.Value.RefreshUserTemplateDirectory)
						});
				}
			}
			catch
			{
			}
		}

		//METHOD: update user list templates
		private void UpdateUserListTemplates()
		{
			try
			{
				if (_f1ed6_ == null)
				{
					_f1ed6_ = new System.ComponentModel.BackgroundWorker();
					_f1ed6_.DoWork += new DoWorkEventHandler(TemplateDirectoryWorker_DoWork);
				}
				if (!(_f1ed6_.IsBusy))
				{
					_f1ed6_.RunWorkerAsync(
						new object[] {
							_f1ed6_,
							new RefreshUserTemplateDirectorDelegate(GalriVia.Options.SystemOptionsBase.ListTemplates.Value
								.RefreshUserTemplateDirectory)
						});
				}
			}
			catch
			{
			}
		}

		//METHOD: update user project templates
		private void UpdateUserProjectTemplates()
		{
			try
			{
				if (_f1ed8_ == null)
				{
					_f1ed8_ = new System.ComponentModel.BackgroundWorker();
					_f1ed8_.DoWork += new DoWorkEventHandler(TemplateDirectoryWorker_DoWork);
				}
				if (!(_f1ed8_.IsBusy))
				{
					_f1ed8_.RunWorkerAsync(
						new object[] {
							_f1ed8_,
							new RefreshUserTemplateDirectorDelegate(
								GalriVia.Options.SystemOptionsBase.ProjectTemplates.Value.RefreshUserTemplateDirectory)
						});
				}
			}
			catch
			{
			}
		}

		private void _f1eda_(object sender, RunWorkerCompletedEventArgs e)
		{
		}

		private void _f1edf_(object sender, EventArgs e)
		{
		}
		#endregion

		#region User Management
		private void _f1eea_(object sender, EventArgs e)
		{
		}

		private void _f1eeb_(object sender, EventArgs e)
		{
		}

		private void _f1eec_(object sender, EventArgs e)
		{
		}

		private void _f1eee_(object sender, EventArgs e)
		{
		}

		private void _f1ef2_(object sender, EventArgs e)
		{
		}
		#endregion
		#region Read/Write customization data

		private bool _f1ef5_(string filename, bool ask_for_import)
		{
			return false;
		}

		public bool _f1ef9_()
		{
			return false;
		}

		public bool _f1efa_()
		{
			return false;
		}

		//open help for the customization form
		public void OpenCustomizationHelp(string helpId)
		{
			if (_f1efb_ != null)
			{
				SharedResources.OpenHelp(_f1efb_, helpId);
			}
		}

		/// <summary>
		/// FluidTools ribbon configuration dialog
		/// </summary>
		public bool EditRibbonConfiguration(Form ParentDlg, bool open_ribbon_config)
		{
			try
			{
				// read the installed ribbon and translations
				string installedConfig = ReadRibbonDefinition(false);

				if (installedConfig != null)
				{
					// first try to get the default ribbon config file edited with our editor
					string editedConfig = installedConfig;
					// If the edited file cannot be read, the installed configuration is used as
					// the edited one.
					try
					{
						editedConfig = ReadRibbonDefinition(true);
					}
					catch
					{
						// if it doesn't exist
						editedConfig = installedConfig;
					}

					//add the shortcuts
					Dictionary<string, string> translations = GetRibbonTranslations();
					foreach (string key in SharedResources.language_list[SharedResources.language_program].Keys)
					{
						// Dictionary.Add throws on a key already present in the ribbon
						// translations. The outer catch then returns false without showing the
						// dialog.
						translations.Add(key, SharedResources.language_list[SharedResources.language_program][key]);
					}

					// the customization dialog class
					RibbonAndStatusBarCustomizationForm customizationForm =
						new RibbonAndStatusBarCustomizationForm(
							installedConfig,
							editedConfig,
							System.IO.Path.Combine(
								System.Environment.GetFolderPath(Environment.SpecialFolder.Personal),
								_f1a2a_,
								_f1a2a_ + FileExtensionNames.DotRic),
							GalriVia.Options.FTOptions.CompressFiles.Value,
							GalriVia.Options.FTOptions.ShowImportExportButtons.Value,
							OpenCustomizationHelp,
							translations["~KeyShift"],
							translations["~KeyControl"],
							translations["~KeyAlt"])
							{
								DefaultFileExt = FileExtensionNames.DotRic,
								DefaultFileType = SharedResources.TransProg("~FileTypeRibbonMenuConfigurationFiles"),
								DefaultFileName = _f1a2a_
							};

					// Stored so that OpenCustomizationHelp can open help against the open form. The finally
					// block clears it on every exit.
					_f1efb_ = customizationForm;

					customizationForm.TranslateForm(translations);

                    // if we open the shortcuts page first
                    if (!open_ribbon_config)
					{
						if (customizationForm.ShowCustomizeShortcutDialog(null, ParentDlg, _f1a29_, LastShortcutConfigSize) == DialogResult.OK)
						{
							_f1a29_ = customizationForm.ShortcutDialogLocation;
							LastShortcutConfigSize = customizationForm.ShortCutDialogSize;

							if (!string.IsNullOrEmpty(customizationForm.RibbonConfig))
							{
								try
								{
									// write the changed default ribbon and...
									_f27e4_(customizationForm.RibbonConfig);
									// ... write the changed ribbon configuration
									LoadRibbonMenuMapping(customizationForm.RibbonConfig);
								}
								catch
								{
								}
							}
						}
					}
					// if we open the dialog to edit the ribbon directly
					else
					{
						// Remember the last position of the dialog
						if (_f1a28_.X < int.MaxValue && _f1a28_.Y < int.MaxValue)
						{
							customizationForm.Location = _f1a28_;
							customizationForm.Size = LastRibbonConfigSize;
							customizationForm.StartPosition = FormStartPosition.Manual;
						}
						else
						{
							customizationForm.StartPosition = FormStartPosition.CenterScreen;
						}

						if (customizationForm.ShowDialog(ParentDlg) == DialogResult.OK)
						{
							_f1a28_ = customizationForm.Location;
							LastRibbonConfigSize = customizationForm.Size;
							if (!string.IsNullOrEmpty(customizationForm.RibbonConfig))
							{
								ApplyRibbonConfiguration(customizationForm.RibbonConfig);
							}
						}
					}
				}
				return true;
			}
			catch
			{
			}
			finally
			{
				_f1efb_ = null;
			}
			return false;
		}

		// apply a changed ribbon configuration ...
		private void ApplyRibbonConfiguration(string ribbonConfig)
		{
			try
			{
				// write the changed default ribbon...
				_f27e4_(ribbonConfig);
				// ... write the changed ribbon configuration
				LoadRibbonMenuMapping(ribbonConfig);
				// totally rebuild the menu
				if (_f1a54_ != null)
				{
					// The handler is unsubscribed and the ribbon removed before disposing, so
					// SetupRibbon builds a fresh ribbon without duplicate handlers.
					_f1a54_.RibbonEvent -= new EventHandler<RibbonEventArgs>(RenlaRix_Clicked);
					this.Controls.Remove(_f1a54_.Ribbon);
					_f1a54_.Dispose();
					_f1a54_ = null;
				}
				SetupRibbon(); // plus set other values based on newly set ribbon, etc.
			}
			catch
			{
			}
		}
		#endregion
		#region MessageOptionBox Checks

		/// <summary>
		/// Show Warning for Legacy Valve Terminal Symbols
		/// </summary>
		public bool ShowLegacyValveTerminalWarning()
		{
			try
			{
				// The warning shows only when both options are on. Otherwise, the result is false.
				if (GalriVia.Options.FTOptions.LegacyValveTerminalSymbolsWarning.Value
					&& GalriVia.Options.FTOptions.InsertLegacyValveTerminalSymbols.Value)
				{
					MessageOptionBox messageBox = new MessageOptionBox(AppName,
						SharedResources.TransProg("~MessageWarningLegacyValveTerminalSymbols").Replace(@"|", System.Environment.NewLine).Replace("~InsertLegacyValveTerminalSymbols", SharedResources.TransProg("~InsertLegacyValveTerminalSymbols")),
						MessageBoxIcon.Warning);
					DialogResult result = messageBox.ShowDialog(this);
					// Set when the user chose not to see this warning again. That choice persists
					// even if the answer is No.
					if (messageBox.DoNotShowAgain)
					{
						GalriVia.Options.FTOptions.LegacyValveTerminalSymbolsWarning.Value = false;
					}

					if (result == System.Windows.Forms.DialogResult.Yes)
					{
						return true;
					}
				}
			}
			catch
			{
			}
			return false;
		}
		#endregion
		#region DDE Import

		public bool _f450_(Form form)
		{
			return _f1f0c_(form, ProgramOptionsDialog.OptionsTab._e7b_, GalriVia.Options.FTOptions.DDEServerName);
		}

		public bool _f1f01_(FTKB kb, string name)
		{
			return false;
		}

		public bool _f1f01_(FTKB kb, HashSet<string> add)
		{
			return false;
		}
		#endregion
		#region Settings popup dialog box
		//customize dialog (options)
		public bool _f1f02_(OptionsCollection options)
		{
			try
			{
				// A missing options stream returns false without showing the dialog.
				using (Stream stream = SharedResources.OpenInstallFile(Path.Combine(SharedResources.options_path,
						GlobalOptionsHandling.OptionsDialogResourceName)))
				{
					if (stream != null
						&& new FTCustomize.CustomizeDlg(stream, options).ShowDialog() == DialogResult.OK)
					{
						return true;
					}
				}
			}
			catch
			{
			}
			return false;
		}

		public void _f1f04_(OptionsCollection options)
		{
			_f1f02_(options);
		}
		#endregion
		#endregion
		#endregion
		private BackgroundWorker _f1ed4_;
		private BackgroundWorker _f1ed6_;
		private BackgroundWorker _f1ed8_;
		private RibbonAndStatusBarCustomizationForm _f1efb_;
	}
}
