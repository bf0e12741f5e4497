/*
 * Builds one FTComponent from the XML element that the shared reader `input` is positioned on, and
 * returns null when that element has no attributes. The element name picks the object kind. The
 * element's attributes then fill in identity, link targets, library-symbol data, placement and
 * graphics. Child elements are read in one forward pass: connectors, list settings, parameter
 * values, layouts, and nested component elements, which go through a recursive call with the same
 * maps. List settings gathered from children are held in locals and attached only after that pass,
 * when text, parts-list and table elements are turned into a text box and their first layer is
 * dropped. Components with a ref GUID are entered into the caller's maps and list, so those
 * collections accumulate across calls.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace GalriVia
{
	public partial class XMLInOut
	{
   

		/// <summary>
		/// Reads attributes first and child elements second. The caller's components list,
		/// _comp_map, links and logo_box_refs are added to in place. The instance fields
		/// link_mapping and comp_id_mapping, and the version flags, are shared with the other
		/// readers of this class.
		/// </summary>
		private FTComponent ReadXmlComponent(Dictionary<string, FTComponent.ComponentGraphics> prototype_graphs, Dictionary<string, string> flex_list_map, Dictionary<string, string> static_table_map, Dictionary<string, FTComponent.ComponentExtensions.ModuleDef> mod_map, Dictionary<string, FTComponent> _comp_map, FTCircuit.ComponentList<FTComponent> components, List<FTulcComponent> _ulc, List<XmlLink> links, Dictionary<long, long> logo_box_refs, Dictionary<string, FTCircuit> sym_lib_graphics, Dictionary<string, string> ULC_map, Dictionary<string,string> old_designation_mapping)
		{
			// An element without attributes yields null and is not read any further here.
			if (input.HasAttributes)
			{
				// The object starts as a plain Component. The name checks below may change its
				// kind, and later a library symbol lookup or a module type name can replace the
				// object or its kind again.
				FTComponent comp = new FTComponent(FTObject.ObjectType.Component);
				// These settings objects are filled only from LIST_SETTINGS child elements. They
				// are applied after the child loop, when a table or parts-list element gets its
				// text box.
				FTCircuit.FTCircuitPartsListSettings partsListSettings = null;
				FTCircuit.FTCircuitCableMapSettings cableMapSettings = null;
				FTCircuit.FTCircuitCableAssignmentSettings cableAssignmentSettings = null;
				FTCircuit.FTCircuitCableListSettings cableListSettings = null;
				FTCircuit.FTCircuitConnectionListSettings connectionListSettings = null;
				FTCircuit.FTCircuitConnectionListSettings pneumaticConnectionListSettings = null;
				FTCircuit.FTCircuitSwitchingElementsTableSettings switchingElementsTable = null;
				FTCircuit.FTCircuitFlexListSettings flexListSettings = null;
				FTCircuit.FTCircuitStatusListSettings statusListSettings = null;
				// pkb is the component's parameter list. It is read once the attributes are done
				// and is used for connector texts. layout and refID come from FORMAT and
				// PARTS_MODULE_INFO children and end up on a text element's text box.
				FTKB.KBClass pkb = null;
				string[] layout = null;
				string refID = null;
				// is_legacy_intf is true only for COMP_VER1 elements. While it is set, the
				// module-info, layout, oscillograph and note child branches below do not apply.
				bool is_legacy_intf = false;

				// refGUID has several uses: it is the key in _comp_map, its numeric part after the
				// first character feeds comp_id_mapping, it becomes the designation of symbol
				// sources, and it is matched against link targets.
				string refGUID = attribute_get(REF_GUID_ATTR, "");

				// Element names outside this chain keep the Component kind set above.
				if (input.Name == COMP_VER1)
				{
					comp.ObjectKind = FTObject.ObjectType._COMP_V1;
					is_legacy_intf = true;
				}
				else if (input.Name == COMP_VER2)
				{
					// COMP_VER1 and COMP_VER2 share the _COMP_V1 kind. Only COMP_VER2 is marked as
					// an interface symbol and reads INTF_INPLANT_ELEM.
					comp.ObjectKind = FTObject.ObjectType._COMP_V1;
					comp.MarkAsInterfaceSymbol = true;
					comp.is_fs4_intf = bool_get(INTF_INPLANT_ELEM, false);
				}
				else if (input.Name == T_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType.Text;
				}
				else if (input.Name == CONS_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType._COMPONENT_CONS;
				}
				else if (input.Name == TABLE_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType.Table;
				}
				else if (input.Name == VC_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType._FT_VC_COMPONENT;
				}
				else if (input.Name == TERMINAL_STRIP_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType.TerminalStrip;
				}
				else if (input.Name == TERMINAL_BLOCK_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType._FT_TERMINAL_COMPONENT;
				}
				else if (input.Name == CABLE_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType.Cable;
				}
				else if (input.Name == SUBSYSTEM_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType.Subsystem;
				}
				else if (input.Name == CONNECTOR_BUBBLE_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType._FT_CONNECTOR_BUBBLE;
				}
				else if (input.Name == RUNG_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType.Rung;
				}
				else if (input.Name == DOCKSHAPE_NODE_NAME)
				{
					comp.ObjectKind = FTObject.ObjectType._FT_DockRectShape;
				}

				// The placeholder "<...>" is replaced by VALUE_ATTR only when PNUM_TO_DESI_ATTR is
				// true. The result becomes the visible text of parts-list and table elements, and
				// of text elements when the flag is set.
				bool pnum_to_desi = bool_get(PNUM_TO_DESI_ATTR, false);
				string pnum_to_desi_txt = "<...>";
				if (pnum_to_desi)
				{
					pnum_to_desi_txt = attribute_get(VALUE_ATTR, pnum_to_desi_txt);
				}

				// "frame-type" is read only when OUTLINE_ATTR is true. Otherwise the frame is
				// NoFrame whatever that attribute says.
				FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle outlineStyle = bool_get(OUTLINE_ATTR, false)
																				? (FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle)enum_attribute_get("frame-type", FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect)
																				: FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.NoFrame;

				// These three values take effect only if the element becomes a text box in the
				// text branch after the child loop.
				bool showNumberingOnText = bool_get(SHOW_NUMBERING_ON_TEXT_ATTR, true);
				bool showPageOnText = bool_get(SHOW_PAGE_ON_TEXT_ATTR, false);
				// A non-empty bg-image turns a text element into a Bitmap at the end instead of a
				// text box.
				string bg_image = attribute_get("bg-image", null);

				long[] link_targets = null;
				long[][] multi_link_targets = null;
				// In either direct-link mode, the targets go onto a text element's text box at the
				// end and into link_mapping only for v2.14 files. Outside those modes, any
				// LINK_TARGET_ATTR list goes straight into link_mapping.
				if (v5_write_direct_conductor_links || v6_write_direct_conductor_links)
				{
					link_targets = long_array_get(LINK_TARGET_ATTR, null);
					multi_link_targets = multi_link_target_long_array_get(MULTI_LINK_TARGET_ATTR, null);
					// An empty multi-target array is treated the same as an absent one.
					if (multi_link_targets != null && multi_link_targets.Length < 1)
					{
						multi_link_targets = null;
					}

					// This runs only in v6 mode without v5. A target equal to this element's ref
					// GUID minus its first character is replaced by comp.ID. For example, ref GUID
					// "N42" with targets {7, 42} gives {7, comp.ID}. The ID is still the
					// constructed one, because the v5 ID parse below does not run in this mode.
					if (!v5_write_direct_conductor_links && link_targets != null && refGUID != null && refGUID.Length > 1)
					{
						for (int l = 0; l < link_targets.Length; l++)
						{
							if (link_targets[l].ToString() == refGUID.Substring(1))
							{
								link_targets[l] = comp.ID;
							}
						}
					}
					if (is_v2_14_xml && (link_targets != null))
					{
						link_mapping[comp] = link_targets;
					}
				}
				else
				{
					link_targets = long_array_get(LINK_TARGET_ATTR, null);
					if (link_targets != null)
					{
						link_mapping[comp] = link_targets;
					}
				}
				// At this point only the element-name kinds are known, so this connector count is
				// taken only for text elements.
				if (comp.ObjectKind == FTObject.ObjectType.Text)
				{
					comp.connections = long_get(CONNECTORS_ATTR, 0L);
				}
				// The designator is used only when c_desi_settings is on. An "fs4-name" attribute
				// read further down still overrides it.
				if (c_desi_settings == true)
				{
					string designator = attribute_get(DESIGNATION_ATTR, null);
					if (!string.IsNullOrEmpty(designator))
					{
						comp.Name = designator;
					}
				}
				// An empty or unknown graphic id leaves the component's default graphics in place.
				string graphicID = attribute_get(GRAPHIC_ID_ATTR, "");
				if (graphicID != null && graphicID.Length > 0 && prototype_graphs.ContainsKey(graphicID))
				{
					FTComponent.ComponentGraphics graphic = prototype_graphs[graphicID];
					comp.GraphProps = graphic;

					// The connectors of the assigned graphics are pointed back at this component
					// unless DEBUG_show_connectors is set.
					if (!DEBUG_show_connectors)
					{
						foreach (FTConnector con in comp.GetAllConnectors())
						{
							con.component = comp;
						}
					}
				}

				// A module definition whose version is below 1 is dropped, so _moduleDef ends up
				// null for it.
				string modId = attribute_get(MODULE_ID_ATTR, "");
				if (modId != null && modId.Length > 0 && mod_map.ContainsKey(modId))
				{
					comp._compExtProps._moduleDef = mod_map[modId];
					if (comp._compExtProps._moduleDef.version < 1)
					{
						comp._compExtProps._moduleDef = null;
					}
				}

				// For reference-symbol sources, the element names a library symbol whose shapes
				// are cloned into the drawing. The whole block is wrapped in a catch-all, so an
				// exception skips the remaining reads in it without failing the component.
				if (is_ref_symbol_source)
				{
					try
					{
						string symbolShapeId = attribute_get("symbol-lib-ref", "");

						if (sym_lib_graphics != null && symbolShapeId.Length > 0)
						{
							// The id is lower-cased before the lookup, so "Valve3" finds the entry
							// stored under "valve3"; library keys are expected in lower case.
							if (sym_lib_graphics.ContainsKey(symbolShapeId.ToLower()))
							{
								// Every clone is added to components. The one chosen below is
								// taken out again and is added back at most once, by the
								// registration at the end.
								FTCircuit.ComponentList<FTComponent> l = sym_lib_graphics[symbolShapeId.ToLower()].Clone(true, true, true);
								components.AddRange(l);
								FTComponent symbolShape = null;

								foreach (FTComponent compSub in l)
								{
									// Only clones that already have a user-attribute list get an
									// empty one; null lists stay null.
									if (compSub.UserAttributes != null)
									{
										compSub.UserAttributes = new List<FTComponent.ComponentAttribute>();            // to avoid taking over the attributes of the symbol shape
									}

									// A candidate is an unparked Component or an interface symbol
									// that is a group member and whose sym_name is empty, equals
									// the requested id, or has no group parent. The largest
									// candidate by Size(Pneumatic) wins. On equal sizes the first
									// one seen stays, because only a strictly larger size replaces
									// it.
									if ((compSub.ObjectKind == FTObject.ObjectType.Component && !compSub.IsParked) || compSub.MarkAsInterfaceSymbol)
									{
										if (compSub.IsGroupMember)
										{
											if (string.IsNullOrEmpty(compSub.DKI.sym_name) || compSub.DKI.sym_name == symbolShapeId || compSub.GroupParent == null)
											{
												if (symbolShape == null || compSub.Size(FTObject.Technology.Pneumatic) > symbolShape.Size(FTObject.Technology.Pneumatic))
												{
													symbolShape = compSub;
												}
											}
										}
									}
								}
								if (symbolShape != null)
								{
									// The chosen clone replaces the object built so far. The kind,
									// name, graphics and module definition set above on the old
									// object do not carry over, and all later reads apply to the
									// clone. The clone is shifted horizontally by -100000 minus
									// its current X origin.
									comp = symbolShape;
									comp.PrimaryOrParallelItem().MoveBy(-100000.0 - comp.PrimaryOrParallelItem().GraphProps.origin.X, 0.0);
									comp.DKI.sym_name = symbolShapeId;
									components.Remove(symbolShape);
								}
							}
							else
							{
								// A symbol not found in the library gets kind NA and its id is
								// recorded in symbols_missing. An NA component is still returned,
								// but the end of this method does not register it or add it to
								// components.
								comp.ObjectKind = FTObject.ObjectType.NA;
								SharedResources.symbols_missing[symbolShapeId] = true;
							}
						}

						try
						{
							comp.Designation = refGUID;       // designation found as ID

							// Both sub-of and secondary-of set sub_of. secondary-of also sets
							// dev_of and clears is_alt_symbol, but is_alt_symbol is assigned again
							// further down.
							string substructureOf = attribute_get("sub-of", "");
							if (!string.IsNullOrEmpty(substructureOf))
							{
								comp.SubsystemInfo.sub_of = true;
								comp.SubsystemInfo.sub_of_ref = substructureOf;
							}

							string isSecondaryOf = attribute_get("secondary-of", "");
							if (!string.IsNullOrEmpty(isSecondaryOf))
							{
								comp.SubsystemInfo.sub_of = true;
								comp.dev_of = isSecondaryOf;
								comp.is_alt_symbol = false;
							}
						}
						catch
						{
						}

						double y_axis_pos_attr = double_get("vertical-position", 0.0);

						if (y_axis_pos_attr != 0)
						{
							// The integer and fractional parts of the grid position are scaled
							// separately and the sum is negated. For 2.5 this gives -(2*600*2 +
							// 0.5*1500*2) = -(2400 + 1500) = -3900. The item is then moved so that
							// its Y origin reaches that value.
							double yGridPosToYAxisPos = -(((int)y_axis_pos_attr * 600 * 2) + ((y_axis_pos_attr - (int)y_axis_pos_attr) * 1500.0 * 2.0));
							comp.PrimaryOrParallelItem().MoveBy(0.0, yGridPosToYAxisPos - comp.GraphProps.origin.Y);
						}

						if (bool_get("page-break", false))
						{
							comp.GraphProps.DisableDragAndDockLink = true;
						}

						// Each margin defaults to 0 when its attribute is absent.
						comp.GraphProps.left_raster = double_get("margin-left", 0.0);
						comp.GraphProps.right_raster = double_get("margin-right", 0.0);
						comp.GraphProps.top_raster = double_get("margin-top", 0.0);
						comp.GraphProps.bottom_raster = double_get("margin-bottom", 0.0);

						// Only "left", "right" and "smart-left" are recognised, compared
						// case-sensitively. Any other value leaves dock unchanged.
						string dock = attribute_get("dock", "");
						if (!string.IsNullOrEmpty(dock))
						{
							if (dock == "left")
							{
								comp.GraphProps.dock = ADJUSTMENTTYPE.ADJ_LEFT;
							}
							if (dock == "right")
							{
								comp.GraphProps.dock = ADJUSTMENTTYPE.ADJ_RIGHT;
							}
							if (dock == "smart-left")
							{
								comp.GraphProps.dock = ADJUSTMENTTYPE.ADJ_SMART_LEFT;
							}
						}
						string description = attribute_get(COMPONENT_DESCRIPTION_ATTR, "");
						if (!string.IsNullOrEmpty(description))
						{
							comp.DKI.description = description;
						}
					}
					catch
					{
					}
				}

				// In v5 mode the ID is the ref GUID after its first character, so "N42" gives ID
				// 42. A value that does not parse leaves the existing ID untouched.
				if (v5_write_direct_conductor_links)
				{
					string idString = attribute_get(REF_GUID_ATTR, "");
					if (idString.Length > 0)
					{
						try
						{
							comp.ID = long.Parse(idString.Substring(1));
						}
						catch 
						{ }
					}
				}

				// VC components are never alternate symbols. The other kinds take the attribute
				// named CONS_NODE_NAME, which defaults to true when absent.
				if (comp.ObjectKind == FTObject.ObjectType._FT_VC_COMPONENT)
				{
					comp.is_alt_symbol = false;
				}
				else if (comp.is_subsys_level_written && !comp.is_alt_symbol)
				{
					comp.is_alt_symbol = false;
				}
				else
				{
					comp.is_alt_symbol = bool_get(CONS_NODE_NAME, true);
				}

				// A symbol source is moved as a whole item so that its origin reaches X_POS/Y_POS.
				// A missing attribute gives an offset of 0. Other components have their origin set
				// directly.
				if (is_ref_symbol_source)
				{
					comp.PrimaryOrParallelItem().MoveBy(double_get(X_POS_ATTR, comp.GraphProps.origin.X) - comp.GraphProps.origin.X,
													  double_get(Y_POS_ATTR, comp.GraphProps.origin.Y) - comp.GraphProps.origin.Y);
				}
				else
				{
					comp.GraphProps.origin.X = double_get(X_POS_ATTR, comp.GraphProps.origin.X);
					comp.GraphProps.origin.Y = double_get(Y_POS_ATTR, comp.GraphProps.origin.Y);
				}

				comp.GraphProps.extent.Width = double_get(EXTENT_WIDTH_ATTR, comp.GraphProps.extent.Width);
				comp.GraphProps.extent.Height = double_get(EXTENT_HEIGHT_ATTR, comp.GraphProps.extent.Height);
				// Scales default to 1.0 through the optional reader.
				comp.GraphProps.scale_x = double_get_opt(SCALE_X_ATTR, 1.0);
				comp.GraphProps.scale_y = double_get_opt(SCALE_Y_ATTR, 1.0);
				if (comp.MarkAsInterfaceSymbol)
				{
					// Parallel spacing is read only for interface symbols; it defaults to 1.0.
					comp.GraphProps.ParallelSpacingX = double_get_opt(PARALLEL_SPACING_X_ATTR, 1.0);
					comp.GraphProps.ParallelSpacingY = double_get_opt(PARALLEL_SPACING_Y_ATTR, 1.0);
				}
				comp.GraphProps.rotation = double_get(DEGREES_ATTR, 0.0);
				comp.GraphProps.layer = int_get(LAYER_ATTR, 1);
				comp.GraphProps.visible = bool_get(VISIBLE_ATTR, true);
				comp.GraphProps.move_down = bool_get(USE_GRID_ATTR, false);
				comp.GraphProps.snap_left = int_get(SNAP_LEFT_ATTR, comp.GraphProps.snap_left);
				comp.GraphProps.snap_top = int_get(SNAP_TOP_ATTR, comp.GraphProps.snap_top);
				comp.GraphProps.snap_right = int_get(SNAP_RIGHT_ATTR, comp.GraphProps.snap_right);
				comp.GraphProps.snap_bottom = int_get(SNAP_BOTTOM_ATTR, comp.GraphProps.snap_bottom);

				// Terminal strips and terminal blocks are always hidden, whatever VISIBLE_ATTR
				// said.
				if (comp.ObjectKind == FTObject.ObjectType.TerminalStrip || comp.ObjectKind == FTObject.ObjectType._FT_TERMINAL_COMPONENT)
				{
					comp.GraphProps.visible = false;
				}

				if (bool_get(SELECTED_ATTR, false))
				{
					comp.GraphProps.state = FTComponent.ComponentGraphics.UIState.Selected;
				}
				// When the attributes are absent, the defaults are transparent colour, Symbols
				// z-order and alternate state 0.
				comp.GraphProps.color = color_get(COLOR_ATTR, Color.Transparent);
				comp.GraphProps.ZOrder = (FTComponent.ComponentGraphics.ZLocation)enum_get(ZLOCATION_ATTR, FTComponent.ComponentGraphics.ZLocation.Symbols);
				comp.GraphProps.ACState = (FTComponent.ComponentGraphics.ACVision)int_get(ALTERNATE_ATTR, 0);

				// Only positive logo box ids are recorded. The key is the component's current ID,
				// so it is the parsed one in v5 mode. Dictionary.Add throws if that ID is already
				// a key.
				long logo_box_id = long_get(LOGO_BOX_ID_ATTR, 0L);
				if (logo_box_id > 0)
				{
					logo_box_refs.Add(comp.ID, logo_box_id);
				}

				string symNum = attribute_get(SYMBOL_DESIGNATION_ATTR, "");

				if (!string.IsNullOrEmpty(symNum))
				{
					// A symbol designation makes the component a device of that symbol and lowers
					// module_seq_num by one.
					comp.dev_of = symNum;
					comp.module_seq_num--;
				}

				if (v5_write_direct_conductor_links || v6_write_direct_conductor_links)
				{
					// The source document reference is read only in the direct-link modes.
					comp.source_doc_seq_num = long_get(SOURCE_DOC_REF_ID_ATTR, 0L);
				}
				comp.partID = attribute_get(PART_ID_ATTR, null);
				// Any PART_ID_ATTR, even an empty one, marks the component as a cross-reference
				// object and reads its two part flags.
				if (comp.partID != null)
				{
					comp.is_cross_reference_object = true;
					comp.partOnlyNumbersEnabled = bool_get(PART_ONLY_NUMBERS_ENABLED, false);
					comp.use_subsymbol = bool_get(USE_SUBSYMBOLS_ATTR, false);
				}

				// A name given in "fs4-name" overrides any designator-based name set earlier.
				comp.Name = attribute_get("fs4-name", comp.Name);

				// The parameter list is read here once. If this returns null, it is read again
				// after MoName is set from a module type name.
				pkb = FTParameterListIO.ParameterListReadIfXML(comp);

				string moduleTypeName = attribute_get(MODULE_TYPE_NAME, "");
				try
				{
					// With no module type name, a 12 by 12 component with four connectors counts
					// as a multi-pin interface. This holds only if all four connectors in the
					// first layer are ElectricSinglePole and have default node sites. Any
					// exception while checking leaves moduleTypeName empty.
					if (string.IsNullOrEmpty(moduleTypeName) && comp.GraphProps.extent.Width == 12.0 && comp.GraphProps.extent.Height == 12.0 && comp.GraphProps != null && comp.ConnectorCount == 4)
					{
						bool allPinsAtOrigin = true;
						for (int pin = 0; pin < 4; pin++)
						{
							if (comp.GraphProps.Layers[0].connectors[pin].technology != FTObject.Technology.ElectricSinglePole)
							{
								allPinsAtOrigin = false;
								break;
							}
							if (comp.GraphProps.Layers[0].connectors[pin].GraphProps.nodeSites != default(PointD))
							{
								allPinsAtOrigin = false;
								break;
							}
						}
						if (allPinsAtOrigin)
						{
							moduleTypeName = "ET.Interface.MultiPin";
						}
					}
				}
				catch
				{
				}

				// A module type name sets MoName and makes sure a parameter list exists. It then
				// overrides ObjectKind from that name, replacing the element-name kind and any NA
				// set for a missing library symbol.
				if (moduleTypeName != null && moduleTypeName.Length > 0)
				{
					comp._compExtProps.MoName = moduleTypeName;
					if (pkb == null)
					{
						pkb = FTParameterListIO.ParameterListReadIfXML(comp);
					}

					ParameterListEnsureAvailability(comp);

					comp.ObjectKind = FTObject.GetObjectTypeFromString(moduleTypeName);

					// Parallel sections also read their connection style, with Normal as the
					// default.
					if (comp.ObjectKind == FTObject.ObjectType._FT_PARALLEL_SEC)
					{
						comp.GraphProps.ParallelConStyle = enum_parse_get(PARALLEL_CON_STYLE_ATTR, FTComponent.ComponentGraphics.TriConStyle.Normal);
					}
				}


				long[] ConID = null;
				// One XmlLink per listed master connector id is queued in links, paired with this
				// component.
				ConID = long_array_get(MASTER_CON_IDS_ATTR, null);
				if (ConID != null)
				{
					foreach (long ConnID in ConID)
					{
						links.Add(new XmlLink(comp, ConnID));
					}
				}


				// Child elements are read until the first EndElement at this level. Every branch
				// that handles a non-empty child therefore has to leave the reader past that
				// child's content. Children that are not recognised go to ReadCurrentBlock.
				if (!input.IsEmptyElement)
				{
					// The counter and name table belong to this component only. They keep
					// connector names unique within it, and fallback names run tmp1, tmp2 and so
					// on.
					int generic_connector_id = 1;
					Dictionary<string, FTConnector> conn_names = new Dictionary<string, FTConnector>(10);

					while (input.Read())
					{
						if (input.NodeType == XmlNodeType.Element)
						{
							if (input.Name == CONNECTOR_NODE_NAME)
							{
								FTConnector con = null;
								if (input.HasAttributes)
								{
									string connRefID = attribute_get(REF_CON_GUID_ATTR, "");
									string newName = attribute_get(REF_GUID_ATTR, "");

									try
									{
										// Renaming applies only when the connector's ref and name
										// are the same "CON.x" text with exactly one dot and the
										// component has a module type name. For "CON.3" on a
										// DirectionalValve, the new name is "C3" and a node site
										// at Y -18 or 18 moves to -24 or 24. On an Actuator,
										// "CON.1" becomes "A" and "CON.2" becomes "B", and only Y
										// 18 moves to 24.
										if (connRefID == newName && comp._compExtProps != null && comp._compExtProps.MoName != null && connRefID.StartsWith("CON"))
										{
											string[] ConSplit = connRefID.Split('.');
											if (ConSplit.Length == 2)
											{
												con = comp.find_connector_by_their_GUID(connRefID);
												if (con != null)
												{
													// The old site is kept so that the change can be
													// undone below.
													PointD oldSite = con.GraphProps.nodeSites;
													if (comp._compExtProps.MoName.Contains("DirectionalValve"))
													{
														newName = "C" + ConSplit[1];
														if (FTCompare.Equal(con.GraphProps.nodeSites.Y, -18f))
														{
															con.GraphProps.nodeSites.Y = -24.0;
															if (con.TinySimpleRotateBy(1.0, true)) con.render_rotate_shape = true;
														}
														else if (FTCompare.Equal(con.GraphProps.nodeSites.Y, 18f))
														{
															con.GraphProps.nodeSites.Y = 24.0;
															if (con.TinySimpleRotateBy(1.0, true)) con.render_rotate_shape = true;
														}
													}
													else if (comp._compExtProps.MoName.Contains("Actuator"))
													{
														if (ConSplit[1] == "1")
														{
															newName = "A";
															if (FTCompare.Equal(con.GraphProps.nodeSites.Y, 18f))
															{
																con.GraphProps.nodeSites.Y = 24.0;
																if (con.TinySimpleRotateBy(1.0, true)) con.render_rotate_shape = true;
															}
														}
														else if (ConSplit[1] == "2")
														{
															newName = "B";
															if (FTCompare.Equal(con.GraphProps.nodeSites.Y, 18f))
															{
																con.GraphProps.nodeSites.Y = 24.0;
																if (con.TinySimpleRotateBy(1.0, true)) con.render_rotate_shape = true;
															}

														}
													}
													// If the tiny rotation did not set
													// render_rotate_shape, both the name and the node
													// site revert to their original values.
													if (!con.render_rotate_shape)
													{
														newName = connRefID;
														con.GraphProps.nodeSites = oldSite;
													}
												}
											}
										}
									}
									catch
									{
									}

									// extraflags bit 1 shows p and bit 2 shows q, so a value of 3
									// sets both.
									int extraflags = int_get(EXTRA_FLAGS_ATTR, 0);
									// An empty or already used name is replaced by the next free
									// tmp name. If two connectors are both named "C3", the second
									// becomes "tmp1", or a higher number if tmp1 is taken.
									while (newName.Length < 1 || conn_names.ContainsKey(newName))
									{
										newName = "tmp" + generic_connector_id.ToString();
										generic_connector_id++;
									}

									if (connRefID != null && connRefID.Length > 0 && newName != null && newName.Length > 0)
									{
										// The connector is looked up again by its ref GUID, so a
										// connector missing from the component is skipped and gets
										// neither a name nor flags.
										con = comp.find_connector_by_their_GUID(connRefID);
										if (con != null)
										{
											con.guid2 = newName;
											if (!conn_names.ContainsKey(newName)) conn_names.Add(newName, con);
											if ((extraflags & 1) == 1)
											{
												con.show_p = true;
											}

											if ((extraflags & 2) == 2)
											{
												con.show_q = true;
											}
										}
									}


								}

								// A connector with content is read up to its own EndElement, which
								// also stops this inner loop.
								if (!input.IsEmptyElement)
								{
									while (input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											if (input.Name == MERKMALLEISTE_NODE_NAME)
											{
												if (con != null)
												{
													// The connector's growTo1000 block is created on
													// first use with hatching off. The contact message
													// container is then read into the connector, and the
													// info text is built from the parameter list.
													if (con.growTo1000 == null)
													{
														con.growTo1000 = new FTConnector.ComponentGraphics();
														con.growTo1000.render_HatchP = false;
													}

													ContactMessageContainerRead(con);

													con.growTo1000.cons_total_info = con.GetInfoTextsForContactsMessage(pkb);
												}
												else
												{
													// Without a matched connector, the contact block is
													// skipped unread.
													ReadCurrentBlock();
												}
											}
											else
											{
												ReadCurrentBlock();
											}
										}
										else if (input.NodeType == XmlNodeType.EndElement)
										{
											break;
										}
									}
								}
								// sum of other cons
								else if (pkb != null && con != null)
								{
									// A self-closing connector takes its texts from the parameter
									// list instead. Each of three keyed lists is scanned by index
									// until GetString returns null. An entry has the form
									// "name:value", and its first match for this connector is
									// used. An entry with more than one colon, such as "K1:a:b",
									// splits into three parts and is ignored.
									int j = 0;
									string txt;
									while ((txt = pkb.GetString(V3_MERKMAL_CON, j++)) != null)
									{
										string[] s = txt.Split(':');
										if (s.Length == 2 && comp.find_connector_by_name(s[0]) == con)
										{
											if (con.growTo1000 == null)
											{
												con.growTo1000 = new FTConnector.ComponentGraphics();
											}
											con.growTo1000.contact_text = s[1];
											break;
										}
									}

									j = 0;
									while ((txt = pkb.GetString(V3_TYPICAL_CON, j++)) != null)
									{
										string[] s = txt.Split(':');
										if (s.Length == 2 && comp.find_connector_by_name(s[0]) == con)
										{
											if (con.growTo1000 == null)
											{
												con.growTo1000 = new FTConnector.ComponentGraphics();
											}
											con.growTo1000.description = s[1];
											break;
										}
									}

									j = 0;
									while ((txt = pkb.GetString("warning-open-connector", j++)) != null)
									{
										string[] s = txt.Split(':');
										if (s.Length == 2 && comp.find_connector_by_name(s[0]) == con)
										{
											if (con.growTo1000 == null)
											{
												con.growTo1000 = new FTConnector.ComponentGraphics();
											}
											// bool.Parse accepts only true or false, in any letter
											// case. Any other text throws, and nothing in this
											// method catches it.
											con.growTo1000.is_opened = bool.Parse(s[1]);
											break;
										}
									}
								}

							}
							else if (input.Name == LIST_SETTINGS_NODE_NAME
									 && attribute_get(LIST_TYPE_ATTR, "") == PARTSLIST_NODE_NAME)
							{
								// The kind tests in these list branches use the kind as it stands
								// now, after any module-type override. A parts list is kept only
								// for _COMPONENT_CONS, and the other lists only for tables.
								if (!input.IsEmptyElement && comp.ObjectKind == FTObject.ObjectType._COMPONENT_CONS)
								{
									partsListSettings = ReadCirBottomLabelUpperList();
								}
							}
							else if (input.Name == LIST_SETTINGS_NODE_NAME
									 && attribute_get(LIST_TYPE_ATTR, "") == CABLE_LIST_CABLE_MAP)
							{
								if (!input.IsEmptyElement && comp.ObjectKind == FTObject.ObjectType.Table)
								{
									cableMapSettings = ReadCableMapOrCableListTable(v5_write_direct_conductor_links || v6_write_direct_conductor_links);
								}
							}
							else if (input.Name == LIST_SETTINGS_NODE_NAME
									 && attribute_get(LIST_TYPE_ATTR, "") == SWITCHINGELEMENTS_TABLE)
							{
								if (!input.IsEmptyElement && comp.ObjectKind == FTObject.ObjectType.Table)
								{
									switchingElementsTable = ReadSwitchingElementsTable(v5_write_direct_conductor_links || v6_write_direct_conductor_links);
								}
							}
							else if (input.Name == LIST_SETTINGS_NODE_NAME
									 && attribute_get(LIST_TYPE_ATTR, "") == CABLE_MAP_PIN_ASSIGNMENT)
							{
								if (!input.IsEmptyElement && comp.ObjectKind == FTObject.ObjectType.Table)
								{
									cableAssignmentSettings = ReadCableMapPinAssignmentSettings(v5_write_direct_conductor_links || v6_write_direct_conductor_links);
								}
							}
							else if (input.Name == LIST_SETTINGS_NODE_NAME
									 && attribute_get(LIST_TYPE_ATTR, "") == CABLE_LIST)
							{
								if (!input.IsEmptyElement && comp.ObjectKind == FTObject.ObjectType.Table)
								{
									cableListSettings = ReadCableListSettings(v5_write_direct_conductor_links || v6_write_direct_conductor_links);
								}
							}
							else if (input.Name == LIST_SETTINGS_NODE_NAME
									 && attribute_get(LIST_TYPE_ATTR, "") == ELECTRICAL_CONNECTION_LIST)
							{
								if (!input.IsEmptyElement && comp.ObjectKind == FTObject.ObjectType.Table)
								{
									connectionListSettings = ReadConnectionListSettings(v5_write_direct_conductor_links || v6_write_direct_conductor_links);
								}
							}
							else if (input.Name == LIST_SETTINGS_NODE_NAME
									 && attribute_get(LIST_TYPE_ATTR, "") == PNEUMATIC_CONNECTION_LIST)
							{
								if (!input.IsEmptyElement && comp.ObjectKind == FTObject.ObjectType.Table)
								{
									pneumaticConnectionListSettings = ReadConnectionListSettings(v5_write_direct_conductor_links || v6_write_direct_conductor_links);
								}
							}
							else if (input.Name == LIST_SETTINGS_NODE_NAME
										&& attribute_get(LIST_TYPE_ATTR, "") == FLEX_LIST)
							{
								// Unlike the other lists, the flex list is read even from an empty
								// element.
								if (comp.ObjectKind == FTObject.ObjectType.Table)
								{
									flexListSettings = ReadFlexListSettings(flex_list_map, v5_write_direct_conductor_links || v6_write_direct_conductor_links);
								}
							}
							else if (SharedResources.version_write10_write9_compat_write8(SharedResources.XmlVersion.FluidDrawV6) &&
									 input.Name == LIST_SETTINGS_NODE_NAME
										&& attribute_get(LIST_TYPE_ATTR, "") == STATUS_LIST)
							{
								// The status list is read only when the version compatibility
								// check for FluidDraw V6 passes.
								if (!input.IsEmptyElement && comp.ObjectKind == FTObject.ObjectType.Table)
								{
									statusListSettings = ReadStatusListSettings(static_table_map, v5_write_direct_conductor_links || v6_write_direct_conductor_links);
								}
							}
							else if (input.Name == COMP_GROUND)
							{
								if (input.HasAttributes)
								{
									// Ground settings are read only from attributes. Highlight
									// defaults to false, and the pointer and lightning flags
									// default to true.
									comp._compExtProps.GroundHighlighted = bool_get(GROUND_HIGHLIGHT_ATTR, false);
									comp._compExtProps.is_pointer = bool_get(GROUND_POINTER_ATTR, true);
									comp._compExtProps.lightningVisible = bool_get(REPORTING_UOM_ATTR, true);
								}
							}
							else if (input.Name == VALUE_NODE_NAME ||
									 input.Name == BOOL_VALUE_NODE_NAME ||
									 input.Name == INTEGER_VALUE_NODE_NAME ||
									 input.Name == STRING_VALUE_NODE_NAME)
							{
								// A parameter list is ensured first so that the lookup by
								// REF_GUID_ATTR can succeed. If no item has that tag, the value
								// element's attributes are ignored.
								ParameterListEnsureAvailability(comp);

								string opctag = attribute_get(REF_GUID_ATTR, "");
								FTKB.KBClass.ParameterItem parameterItem = comp._compExtProps.GetParameterItem(opctag);

								if (parameterItem != null)
								{
									string opcServerName = attribute_get("opc-server-name", null);
									string opcServerItem = attribute_get("opc-server-url", null);

									// OPC data is attached only if a server name or URL is
									// non-blank. It defaults to factor 1, offset 0 and active
									// true.
									if (!string.IsNullOrWhiteSpace(opcServerName) || !string.IsNullOrWhiteSpace(opcServerItem))
									{
										FTKB.KBClass.ParameterItem.FTParameterOPCData OPC = new FTKB.KBClass.ParameterItem.FTParameterOPCData();
										OPC.opcServerName = opcServerName;
										OPC.opcServerItem = opcServerItem;
										OPC.opc_variable_name = attribute_get("opc-var", null);
										OPC.factor = double_get("opc-factor", 1.0);
										OPC.offset = double_get("opc-offset", 0.0);
										OPC.active = bool_get("opc-active", true);

										parameterItem.opcData = OPC;
									}

									string item_type = attribute_get(ITEM_TYPE_ATTR, null);

									// Tolerances are read only together with an item type, and
									// each defaults to NaN.
									if (!string.IsNullOrWhiteSpace(item_type))
									{
										parameterItem.itemType = item_type;
										parameterItem.tolerancePositive = double_get(TOL_POS_ATTR, double.NaN);
										parameterItem.toleranceNegative = double_get(TOL_NEG_ATTR, double.NaN);
										parameterItem.toleranceInPercent = bool_get(TOL_IN_PERCENT, false) ? 1 : 0;
									}

									string unit = attribute_get(UNIT_ATTR, null);
									if (!string.IsNullOrWhiteSpace(unit))
									{
										parameterItem.unit = unit;
									}

									// The item is excluded from evaluation only when EVALUATE_ATTR
									// is false.
									parameterItem.excludeFromEvaluation = !bool_get(EVALUATE_ATTR, true);

									string reporting_unit = attribute_get(REPORTING_UOM_ATTR, "");
									// The value, slider limits and recommended value are all read
									// in the reporting unit. The slider limits default to the
									// item's own limits in that unit.
									if (parameterItem is FTKB.KBClass.FTParameterReal)
									{
										parameterItem.SetValue(double_get(VALUE_ATTR, 0), reporting_unit);
										parameterItem.SetSliderMinValue(double_get(SLIDER_MIN_ATTR, parameterItem.DefaultMin(reporting_unit)), reporting_unit);
										parameterItem.SetSliderMaxValue(double_get(SLIDER_MAX_ATTR, parameterItem.DefaultMax(reporting_unit)), reporting_unit);
										((FTKB.KBClass.FTParameterReal)parameterItem).SetRecommendValue(double_get("recommended", 0), reporting_unit);

										string reporting_unit2 = attribute_get(REPORTING_UOM_ATTR_2, reporting_unit);

										// A second value is applied only when a second reporting
										// unit is given and it differs from the first.
										if (reporting_unit2 != reporting_unit)
										{
											parameterItem.SetValue(double_get(VALUE_ATTR_2, 0), reporting_unit2);
										}
									}

									// The type checks are separate, so an item could receive more
									// than one of these values if it matched several types.
									if (parameterItem is FTKB.KBClass.FTParameterInt)
									{
										parameterItem.SetValue(int_get(VALUE_ATTR, 0), reporting_unit);
									}

									if (parameterItem is FTKB.KBClass.FTParameterBool)
									{
										parameterItem.SetValue(bool_get(VALUE_ATTR, false));
									}

									if (parameterItem is FTKB.KBClass.FTParameterString)
									{
										string val = attribute_get(VALUE_ATTR, "");
										parameterItem.SetValue(val);
									}
								}
							}
							else if (input.Name == EXT_NODE_NAME)
							{
								// ExtensionData is created even for an empty extension element;
								// its content is read only when present.
								if (comp.ExtensionData == null)
								{
									comp.ExtensionData = new FTComponent.ComponentExtensionData();
								}
								if (!input.IsEmptyElement)
								{
									ComponentExtensionsRead(comp);
								}
							}
							else if (input.Name == MODULE_INFO_NODE_NAME
										&& !is_legacy_intf)
							{
								// This and the V4 module-info element both go through
								// comp_geom_layout.
								if (!input.IsEmptyElement)
								{
									comp_geom_layout(comp, _ulc, old_designation_mapping);
								}
							}
							else if (input.Name == FORMAT_NODE_NAME)
							{
								if (!input.IsEmptyElement)
								{
									// layout is applied only if the element later becomes a text
									// box in the text branch.
									layout = string_array_get(FORMAT_ATTR, null);
								}
							}
							else if (input.Name == PARTS_MODULE_INFO_NODE_NAME)
							{
								// refID is kept for a text element's text box.
								refID = attribute_get(REF_GUID_ATTR, null);
							}
							else if (input.Name == MODULE_INFO_NODE_NAME_V4
										&& !is_legacy_intf)
							{
								if (!input.IsEmptyElement)
								{
									comp_geom_layout(comp, _ulc, old_designation_mapping);
								}
							}
							else if (is_ref_symbol_source && input.Name == "text-display"
										&& !is_legacy_intf)
							{
								if (!input.IsEmptyElement)
								{
									_tilteneditor_read_text_items(comp, 10.0, 8.0);
								}
							}
							else if (is_ref_symbol_source && input.Name == "terminators"
										&& !is_legacy_intf)
							{
								if (!input.IsEmptyElement)
								{
									_tilteneditor_readterminator(comp, _ulc);
								}
							}
							else if (input.Name == LEGACY_MODULE_INTF_NODE_NAME
										&& !is_legacy_intf)
							{
								// The layout data object is created even when the element is
								// empty.
								comp.intf_data = new FTComponent.ComponentLayoutData();

								if (!input.IsEmptyElement)
								{
									comp_geom_layout(comp, _ulc, old_designation_mapping);
								}
							}
							else if (input.Name == STANDARD2_MODULE_INTF_NODE_NAME
										&& !is_legacy_intf)
							{
								comp.TerminalStrip = new FTComponent.FTterminalStripGeomLayout();

								if (!input.IsEmptyElement)
								{
									comp.TerminalStrip.terminals = ParseTerminalStripLayout();
								}
							}
							else if (input.Name == TRACK_LAYOUT_MODULE_NODE_NAME
										&& !is_legacy_intf)
							{
								comp.trackLayout = new FTComponent.FTTrackLayout();
								// The extra track width defaults to 1 when the element has
								// attributes. Cables are read only from a non-empty element.
								if (input.HasAttributes || !input.IsEmptyElement)
								{
									if (input.HasAttributes)
									{
										comp.trackLayout.extentWidth = int_get(EXTRA_WIDTH_TRACKS_ATTR, 1);
									}
									if (!input.IsEmptyElement)
									{
										comp.trackLayout.cables = XMLReadCables();
									}
								}

							}
							else if (input.Name == CABLE_LAYOUT_MODULE_NODE_NAME
										&& !is_legacy_intf)
							{
								comp.Cable = new FTComponent.FTCableLayout();
								// The cable appearance flag defaults to true.
								comp.Cable.read_cable_appearance_from_ins = bool_get(READ_CABLE_APPEARANCE_ATTR, true);
								if (!input.IsEmptyElement)
								{
									Parse_CBL_Layout_v1(comp.Cable);
								}
							}
							else if (input.Name == MODULE_OSCILLOGRAPH_NODE_NAME
										&& !is_legacy_intf)
							{
								comp.GraphProps.Oscillograph = new FTCircuit.OscillographSettings();
								if (input.HasAttributes)
								{
									// The oscillograph defaults are used only when attributes
									// exist: blue colour, transparent clearing colour, a range of
									// 0 to 100, raster 10, time step 0.01, border and grid shown,
									// and scale, legend and no-ruler off.
									comp.GraphProps.Oscillograph.color = color_get(COLOR_ATTR, Color.Blue);
									comp.GraphProps.Oscillograph.clearingcolor = color_get(CLEARING_COLOR_ATTR, Color.Transparent);
									comp.GraphProps.Oscillograph.start = double_get(OSCI_START_ATTR, 0.0);
									comp.GraphProps.Oscillograph.end = double_get(OSCI_END_ATTR, 100.0);
									comp.GraphProps.Oscillograph.rasterValue = double_get(OSCI_DELTA_ATTR, 10.0);
									comp.GraphProps.Oscillograph.timeStep = double_get(OSCI_TIMESTEP_ATTR, 0.01);
									comp.GraphProps.Oscillograph.scaleVisible = bool_get(OSCI_SCALE_VISIBLE_ATTR, false);
									comp.GraphProps.Oscillograph.legendVisible = bool_get(OSCI_LEGEND_VISIBLE_ATTR, false);
									comp.GraphProps.Oscillograph.showNoRuler = bool_get(OSCI_NORULER_ATTR, false);
									comp.GraphProps.Oscillograph.scaleRight = bool_get(SHOW_SIGNALGROUP_ATTR, false);
									comp.GraphProps.Oscillograph.borderVisible = bool_get(OSCI_BORDER_VISIBLE_ATTR, true);
									comp.GraphProps.Oscillograph.gridVisible = bool_get(OSCI_GRID_VISIBLE_ATTR, true);
									comp.GraphProps.Oscillograph.xAxis = attribute_get(X_AXIS_ATTR, null);
								}
								if (!input.IsEmptyElement)
								{
									Parse_OSCI_Layout_v2(comp.GraphProps.Oscillograph);
								}
							}
							else if (input.Name == CONSTRUCTION_NOTE_NODE_NAME
										&& !is_legacy_intf)
							{
								// The flags start from a fresh note's values and attributes
								// override them. They are written back after Parse_FTC_Layout_v1,
								// so the attribute values take precedence over anything that parse
								// sets.
								if (!input.IsEmptyElement)
								{
									comp.constructionNote = new FTComponent.FTConstructionNote(null, FTObject.Technology.NA);
									bool showSignalGroupNumber = comp.constructionNote.isConnectionMessage;
									bool showSignalDescNumber = comp.constructionNote.ShowUnit;
									bool showFuncsNumber = comp.constructionNote._isFunction;
									bool showContactsNumber = comp.constructionNote.ShowContacts;
									bool showAllContactsNumber = comp.constructionNote.ShowAllContacts;
									if (input.HasAttributes)
									{
										showSignalGroupNumber = bool_get(SHOW_SIGNALGROUP_ATTR, showSignalGroupNumber);
										showSignalDescNumber = bool_get(SHOW_UNIT_ATTR, showSignalDescNumber);
										showFuncsNumber = bool_get(SHOW_FUNCTORS_ATTR, showFuncsNumber);
										showContactsNumber = bool_get(SHOW_CONTACTS_ATTR, showContactsNumber);
										showAllContactsNumber = bool_get(SHOW_ALL_CONTACTS, showAllContactsNumber);
									}
									Parse_FTC_Layout_v1(comp.constructionNote, _comp_map);
									comp.constructionNote.isConnectionMessage = showSignalGroupNumber;
									comp.constructionNote.ShowUnit = showSignalDescNumber;
									comp.constructionNote._isFunction = showFuncsNumber;
									comp.constructionNote.ShowContacts = showContactsNumber;
									comp.constructionNote.ShowAllContacts = showAllContactsNumber;
								}
							}
							else if (input.Name == COMPONENT_BUNDLES_NODE_NAME)
							{
								if (!input.IsEmptyElement)
								{
									ComponentBundlesRead(comp);
								}
							}
							else if (input.Name == USER_ATTRIBUTES_NODE_NAME)
							{
								if (!input.IsEmptyElement)
								{
									UserAttributesRead(comp);
								}
							}
							else if (input.Name == COMPONENT_NODE_NAME
										|| input.Name == T_NODE_NAME
										|| input.Name == COMP_VER1
										|| input.Name == COMP_VER2
										|| input.Name == CONS_NODE_NAME
										|| input.Name == TABLE_NODE_NAME
										|| input.Name == SUBSYSTEM_NODE_NAME
										|| input.Name == CONNECTOR_BUBBLE_NODE_NAME
										|| input.Name == VC_NODE_NAME
										|| input.Name == TERMINAL_STRIP_NODE_NAME
										|| input.Name == CABLE_NODE_NAME
										|| input.Name == TERMINAL_BLOCK_NODE_NAME)
							{
								// A nested component element is read recursively with the same
								// maps. The recursive call registers it on its own, and it is also
								// kept in this component's _embCircuits. Elements without a ref
								// GUID are not read here.
								if (input.HasAttributes)
								{
									string idString = attribute_get(REF_GUID_ATTR, "");
									if (idString != null && idString.Length > 0)
									{
										FTComponent temp = ReadXmlComponent(prototype_graphs, flex_list_map, static_table_map, mod_map, _comp_map, components, _ulc, links, logo_box_refs, sym_lib_graphics, ULC_map, old_designation_mapping);
										if (comp._embCircuits == null)
										{
											comp._embCircuits = new FTCircuit.ComponentList<FTComponent>();
										}
										comp._embCircuits.Add(temp);
									}

								}
							}
							else
							{
								ReadCurrentBlock();
							}
						}

						else if (input.NodeType == XmlNodeType.EndElement)
						{
							// This EndElement closes the component element, which ends the child
							// pass.
							break;
						}
					}
				}
				// Missing parameter items are added for every component, whether or not it had
				// children.
				ParameterListAddMissingItems(comp);

				// After the child pass, input.Name still names this element: the reader sits on
				// its end tag, or on the element itself if it was empty. That name decides which
				// conversion applies. Only the first group of the first layer is examined, and
				// nothing changes unless its primitive is Text.
				if (comp.GraphProps.Layers != null && comp.GraphProps.Layers.Length > 0)
				{
					if (input.Name == T_NODE_NAME)
					{
						FTComponent.ComponentGraphics.Layer layer = comp.GraphProps.Layers[0];
						FTComponent.ComponentGraphics.Layer.FTComponentGraphicsGroup[] group = layer._groups;

						if (group != null)
						{
							if (group[0].Primitive == FTComponent.ComponentGraphics.Layer.FTComponentGraphicsGroup._FTComponentGraphicsPrimitive.Text)
							{
								FTComponent.ComponentGraphics.Layer.FTComponentGraphicsGroup g = group[0];

								if (!string.IsNullOrEmpty(bg_image))
								{
									comp.ObjectKind = FTObject.ObjectType.Bitmap;

									double width = comp.GraphProps.extent.Width;
									double height = comp.GraphProps.extent.Height;

									string res_img_name = bg_image;
									string tmpstr = res_img_name;
									bool lnk = true;

									// An image name found in ULC_map is replaced by its mapped
									// value and stored as an embedded image, with lnk false.
									// Otherwise the name is kept as a link.
									if (ULC_map != null && tmpstr.Length > 0 && ULC_map.ContainsKey(tmpstr))
									{
										res_img_name = ULC_map[tmpstr];
										lnk = false;
									}
									if (res_img_name.Length > 0)
									{
										// The image is centred on the origin and spans the extent.
										// A 40 by 20 extent gives corners (-20, -10) and (20, 10).
										group[0].AddImageLink(res_img_name, new PointD(-width / 2.0, -height / 2.0), new PointD(width / 2.0, height / 2.0), lnk, null);
									}
								}
								else
								{
									// The text box takes font and alignment from the group. Its
									// type is FindUnknownNumbering only when PNUM_TO_DESI_ATTR was
									// set.
									comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(g._txts
															, g.font_name
															, g._size
															, g._bold
															, g._underline
															, g._align
															, g._halign
															, g._valign
															, pnum_to_desi ? FTComponent.ComponentGraphics.FTTextBox.TextType.FindUnknownNumbering : FTComponent.ComponentGraphics.FTTextBox.TextType.Normal
															);
									comp.GraphProps.text_box._color = g._color;
									comp.GraphProps.text_box.frame_style = outlineStyle;
									comp.GraphProps.text_box.showNumberingOnText = showNumberingOnText;
									comp.GraphProps.text_box.showPageOnText = showPageOnText;

									try
									{
										// The replacement text is split into lines on '\n' only if
										// the group had text. If anything throws, the whole text
										// becomes a single line.
										if (pnum_to_desi && g._txts != null && g._txts.Length > 0)
										{
											comp.GraphProps.text_box.Text = pnum_to_desi_txt.Split('\n');
										}
									}
									catch
									{
										comp.GraphProps.text_box.Text = new string[] { pnum_to_desi_txt };
									}

									comp.GraphProps.text_box.PartUuids = link_targets;
									comp.GraphProps.text_box.MultiPartUuids = multi_link_targets;

									if (layout != null)
									{
										comp.GraphProps.text_box.format = layout;
									}

									if (refID != null)
									{
										comp.GraphProps.text_box.RefID = refID;
									}

									// The layer is read into points and attributes and then
									// dropped, so afterwards the text box alone carries the
									// graphics.
									layer.read_from_points_and_attribute_list();
									comp.GraphProps.Layers = new FTComponent.ComponentGraphics.Layer[0];
								}
							}
						}
					}
					else if (input.Name == CONS_NODE_NAME)
					{
						FTComponent.ComponentGraphics.Layer layer = comp.GraphProps.Layers[0];
						FTComponent.ComponentGraphics.Layer.FTComponentGraphicsGroup[] group = layer._groups;

						if (group != null)
						{
							if (group[0].Primitive == FTComponent.ComponentGraphics.Layer.FTComponentGraphicsGroup._FTComponentGraphicsPrimitive.Text)
							{
								FTComponent.ComponentGraphics.Layer.FTComponentGraphicsGroup g = group[0];
								comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(g._txts
														, g.font_name
														, g._size
														, g._bold
														, g._underline
														, g._align
														, g._halign
														, g._valign
														, FTComponent.ComponentGraphics.FTTextBox.TextType.PartsList);
								// A parts list always shows the placeholder or VALUE_ATTR text as
								// a single line.
								if (g._txts != null && g._txts.Length > 0)
								{
									comp.GraphProps.text_box.Text = new string[] { pnum_to_desi_txt };
								}

								if (partsListSettings != null)
								{
									comp.GraphProps.text_box.PartsListSettings = partsListSettings;
								}

								layer.read_from_points_and_attribute_list();
								comp.GraphProps.Layers = new FTComponent.ComponentGraphics.Layer[0];
							}
						}
					}
					else if (input.Name == TABLE_NODE_NAME)
					{
						FTComponent.ComponentGraphics.Layer layer = comp.GraphProps.Layers[0];
						FTComponent.ComponentGraphics.Layer.FTComponentGraphicsGroup[] group = layer._groups;

						if (group != null)
						{
							// The text box type follows the first non-null settings in a fixed
							// order. The same order is used when the settings are attached, so
							// exactly one settings object is attached even if several lists were
							// read.
							FTComponent.ComponentGraphics.FTTextBox.TextType graphiceditor_list_type = FTComponent.ComponentGraphics.FTTextBox.TextType.Normal;

							if (group[0].Primitive == FTComponent.ComponentGraphics.Layer.FTComponentGraphicsGroup._FTComponentGraphicsPrimitive.Text)
							{
								if (cableMapSettings != null)
								{
									graphiceditor_list_type = FTComponent.ComponentGraphics.FTTextBox.TextType.TerminalAssignmentDiagram;
								}
								else if (switchingElementsTable != null)
								{
									graphiceditor_list_type = FTComponent.ComponentGraphics.FTTextBox.TextType.SwitchingElementsTable;
								}
								else if (cableAssignmentSettings != null)
								{
									graphiceditor_list_type = FTComponent.ComponentGraphics.FTTextBox.TextType.CableMap;
								}
								else if (cableListSettings != null)
								{
									graphiceditor_list_type = FTComponent.ComponentGraphics.FTTextBox.TextType.CableList;
								}
								else if (connectionListSettings != null)
								{
									graphiceditor_list_type = FTComponent.ComponentGraphics.FTTextBox.TextType.ConnectionList;
								}
								else if (pneumaticConnectionListSettings != null)
								{
									graphiceditor_list_type = FTComponent.ComponentGraphics.FTTextBox.TextType.PneumaticConnectionList;
								}
								else if (flexListSettings != null)
								{
									graphiceditor_list_type = FTComponent.ComponentGraphics.FTTextBox.TextType.FlexList;
								}
								else if (statusListSettings != null)
								{
									graphiceditor_list_type = FTComponent.ComponentGraphics.FTTextBox.TextType.StatusList;
								}

								FTComponent.ComponentGraphics.Layer.FTComponentGraphicsGroup g = group[0];
								comp.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(g._txts
														, g.font_name
														, g._size
														, g._bold
														, g._underline
														, g._align
														, g._halign
														, g._valign
														, graphiceditor_list_type);

								try
								{
									if (g._txts != null && g._txts.Length > 0)
									{
										comp.GraphProps.text_box.Text = pnum_to_desi_txt.Split('\n');
									}

								}
								catch
								{
									comp.GraphProps.text_box.Text = new string[] { pnum_to_desi_txt };
								}

								if (cableMapSettings != null)
								{
									comp.GraphProps.text_box.TerminalAssignmentDiagram = cableMapSettings;
								}
								else if (switchingElementsTable != null)
								{
									comp.GraphProps.text_box.SwitchingElementsTable = switchingElementsTable;
								}
								else if (cableAssignmentSettings != null)
								{
									comp.GraphProps.text_box.CableMap = cableAssignmentSettings;
								}
								else if (cableListSettings != null)
								{
									comp.GraphProps.text_box.CableList = cableListSettings;
								}
								else if (connectionListSettings != null)
								{
									comp.GraphProps.text_box.ConnectionList = connectionListSettings;
								}
								else if (pneumaticConnectionListSettings != null)
								{
									// The pneumatic list uses the same ConnectionList slot; only
									// the text box type sets it apart.
									comp.GraphProps.text_box.ConnectionList = pneumaticConnectionListSettings;
								}
								else if (flexListSettings != null)
								{
									comp.GraphProps.text_box.flexListSettings = flexListSettings;
								}
								else if (statusListSettings != null)
								{
									comp.GraphProps.text_box.statusListSettings = statusListSettings;
								}

								layer.read_from_points_and_attribute_list();
								comp.GraphProps.Layers = new FTComponent.ComponentGraphics.Layer[0];

							}
						}
					}
				}

				// Only components that have a ref GUID and are not NA are registered. A later
				// component with the same GUID overwrites the earlier map entry but is still added
				// to components.
				if (comp.ObjectKind != FTObject.ObjectType.NA && !string.IsNullOrEmpty(refGUID))
				{
					_comp_map[refGUID] = comp;
					try
					{
						int i;
						// comp_id_mapping uses the GUID after its first character when that part
						// is an int, so "N17" maps 17. Non-numeric GUIDs are skipped.
						if (refGUID.Length > 1 && int.TryParse(refGUID.Substring(1), out i))
						{
							comp_id_mapping[i] = comp;
						}
					}
					catch
					{
					}
					components.Add(comp);
				}

				try
				{
					// DirectionalValve connectors still without a name get "C" plus their
					// one-based position in their layer's connection array. For example, the third
					// entry becomes "C3". Names already set, for instance by the CON.x renaming,
					// are kept.
					if (comp._compExtProps != null && comp._compExtProps.MoName != null && comp._compExtProps.MoName.Contains("DirectionalValve"))
					{
						foreach (FTConnector c in comp.GetAllConnectors())
						{
							if (string.IsNullOrEmpty(c.guid2) && c.layer != null && c.layer.connections != null)
							{
								for (int j = 0; j < c.layer.connections.Length; j++)
								{
									if (c.layer.connections[j] == c)
									{
										c.guid2 = "C" + (j + 1).ToString();
										break;
									}
								}
							}
						}
					}
				}
				catch
				{
				}

				// The component is returned even when it is NA and not registered.
				return comp;

			}

			// Reached only for an element without attributes.
			return null;

		}
	}
}
