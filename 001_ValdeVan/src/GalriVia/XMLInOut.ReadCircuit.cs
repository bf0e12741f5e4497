/*
 * Reads a circuit document, either from an XML file or from an already positioned reader, and
 * turns it into an FTCircuit. ReadFromFile first walks the top-level sections in one pass. It
 * keeps settings in locals and collects symbols, binary resources, components, placeholder lines,
 * connections and docks in tables keyed by their XML ids. The Read*Attribute helpers take no
 * reader argument, so they read attributes of the current node of the shared input field. After
 * the reader is closed, a long series of passes resolves XML ids to runtime IDs, binds text
 * displays, groups and owners, removes hidden or empty components and applies per-kind fixups. The
 * settings are then copied onto the circuit; null comes back on cancellation, a missing or empty
 * source, a document with nothing usable, or one creator-version check.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using fdexport;

namespace GalriVia
{
	public partial class XMLInOut
	{
		/// <summary>
		/// Returns null without building a circuit when cancellation is requested, the worker
		/// cancels during the read, the source is missing or empty, nothing usable was found, or
		/// the creator-version check near the end fails. With a filename the method opens and
		/// closes the input reader itself; with a null filename it reads from the input field the
		/// caller prepared.
		/// </summary>
		public FTCircuit ReadFromFile(string filename, string tbn_folder_path, Dictionary<string, FTCircuit> sym_lib_graphics, bool sym_part_list_only, BackgroundWorker worker)
		{
			// A cancellation already requested on _f2b95_ ends the load before any file check or
			// read.
			if (_f2b95_.IsCancellationRequested)
				return null;

			// For file input the path must exist; for stream input the input reader must already
			// hold a non-empty current element.
			if (filename != null)
			{
				// A missing file fails here, before the password callback is asked for anything.
				if(!File.Exists(filename))
					return null;

				// The password callback only runs for files that IsEncryptedFile accepts, and its result
				// is kept on this instance for the rest of the load.
				if(_f488a_ != null && IsEncryptedFile(filename))
					this.password = _f488a_(this, filename);
			}
			else if(input == null || input.IsEmptyElement)
				return null;

			// Everything read from the document is gathered in these locals first. The FTCircuit
			// is only created after the reader is closed, so the later passes can map XML ids to
			// the runtime objects that ReadObject and Connect produced.
			List<FTComponent.ComponentGraphics> symbol_library = new List<FTComponent.ComponentGraphics>();
			FTCircuit.ComponentList<FTComponent> components = new FTCircuit.ComponentList<FTComponent>();
			List<FTCircuit.AutoAttributeDisplay> layers = new List<FTCircuit.AutoAttributeDisplay>();
			List<FTComponent.ComponentAttribute> custom_attributes = new List<FTComponent.ComponentAttribute>();
			List<FTCircuit.PageSetup> component_parameter_sets = new List<FTCircuit.PageSetup>();
			// Symbol graphics from the symbol-graphics section, keyed by ident, for ReadObject to
			// use; a repeated ident replaces the earlier entry here, while symbol_library keeps
			// both.
			Dictionary<string, FTComponent.ComponentGraphics> loaded_symbols = new Dictionary<string, FTComponent.ComponentGraphics>();
			// Raw outer XML of each list-definition element, keyed by ident and handed unparsed to
			// ReadObject.
			Dictionary<string, string> symbols = new Dictionary<string, string>();
			// Raw outer XML of each table-definition element, keyed by ident and also passed to
			// ReadObject.
			Dictionary<string, string> connector_sets = new Dictionary<string, string>();
			// Binary content and version attribute of each model element in the embedded section,
			// keyed by ident.
			Dictionary<string, FTComponent.ComponentModelInfo._c1ba_> picture_data = new Dictionary<string, FTComponent.ComponentModelInfo._c1ba_>();
			Dictionary<long, long> component_group_ids = new Dictionary<long, long>();
			// Maps a binary ident to the local file path holding its bytes. The binary-data
			// section fills it, ReadObject and ReadComponentGraphics receive it, and the
			// frame-data rewrite near the end uses it.
			Dictionary<string, string> file_resources = new Dictionary<string, string>();
			// ReadObject fills this with every component it reads, keyed by XML ident; the later
			// passes resolve file references through _f4a09_ on this table.
			Dictionary<string, FTComponent> components_by_xml_id = new Dictionary<string, FTComponent>();
			// Real FTLine objects returned by Connect, keyed by the line reference of their
			// connect element; the line text-display and failure-model passes look lines up here.
			Dictionary<string, FTLine> lines_by_xml_ids = new Dictionary<string, FTLine>();
			Dictionary<string, string> symbol_coll_xml = new Dictionary<string, string>();
			// Placeholder FTLine objects keyed by the line element's ident. They only carry the
			// data read from line children until a connect element with a matching line reference
			// copies it onto the line that Connect creates. This table differs from
			// lines_by_xml_ids above.
			Hashtable lines_by_xml_id = new Hashtable();
			List<ComponentTextDisplay> components_text_displays = new List<ComponentTextDisplay>();
			List<ComponentGroupEntry> components_groups = new List<ComponentGroupEntry>();
			List<LineTextDisplay> lines_text_displays = new List<LineTextDisplay>();
			List<ConnectorTextDisplay> cons_text_displays = new List<ConnectorTextDisplay>();
			FTCircuit.PartsListConfiguration parts_list_settings = null;
			FTCircuit.DefaultView display_filter = FTCircuit.DefaultView.Circuit;
			FTCircuit._f2db8_ element_visibility = FTCircuit._f2db8_.Individual;
			FTCircuit._f2dbb_ electric_label_visibility = FTCircuit._f2dbb_.Individual;
			bool grid_visible = false;
			bool border_visible = false;
			bool border_visibility_linked = true;
			GalriVia.PageSettings def_page_border = default(GalriVia.PageSettings);
			GalriVia.PageMargins min_area = default(GalriVia.PageMargins);
			DesignationFormat designation_format = new DesignationFormat();
			PageDivisionData page_division = new PageDivisionData();
			ProjectSettings.FailureModels fault_settings = new ProjectSettings.FailureModels();
			string evaluation_xml = null;
			// Stays at the current UTC time unless a file's root element carries a creation date;
			// the age check near the end relies on this value.
			DateTime creation_time = DateTime.UtcNow;
			// Filled only when _f437d_ is set: for each source connector, the sink connectors of
			// connect elements where either side already had a connection. ImportedCircuitLayout
			// receives it at the end.
			Dictionary<FTConnector, List<FTConnector>> connector_links = new Dictionary<FTConnector, List<FTConnector>>();
			// Dock elements resolved to connector pairs. The second component is only moved onto
			// the first after all other fixups, near the end.
			List<ComponentDock> docks = new List<ComponentDock>();

			string embedded_ref = null;
			string relative_ref = null;
			string absolute_ref = null;
			string ftsim_ip = null;
			bool cables_visible = true;
			bool symbol_voltages_visible = false;
			bool ftsim_compute = FTConst.PageDesignationFlag;
			// Ratio of the file's basic length to 1.5 mm; stays 1.0 when the file has no
			// basic-length element, and later becomes circuit1.basic_unit.
			double plot_scale_factor = 1.0;

			FTUnitLength plot_unit_length = FTUnitLength.Unit_mm;
			bool plot_visible = false;

			FTCircuit._f2ee5_ drawing_packages_visibility = FTCircuit._f2ee5_.None;
			bool terminals_visible = true;
			bool layers_visible = true;

			// The page border and margins are reset before reading because each Read*Attribute
			// call below passes the current value as its default, so attributes missing from the
			// file keep these defaults.
			def_page_border.SetDefaults();
			min_area.Reset();

			string plotter_driver = null;
			string printer_driver = null;
			string background_file = null;
			string comment = null;
			string description = "";
			string confidential = "";
			string document_nr = "";
			string revision_index = "";
			long document_id = 0;
			FTCircuit.DrawingLayerSet drawing_layers = new FTCircuit.DrawingLayerSet();
			bool project_found = false;

			// read the XML file

			FrameData background = new FrameData();
			// One list reused by the GetAllConnectors calls in the later passes.
			List<FTConnector> connector_buffer = new List<FTConnector>();
			// The outer catch also swallows failures from OpenInputFile's caller side and from
			// closing the reader; whatever was gathered before a failure still goes into the
			// circuit.
			try
			{
				// OpenInputFile prepares the reader for a file. If it fails, the load ends with null.
				if (filename != null && !OpenInputFile(filename))
					return null;

				// An exception anywhere while reading ends the loop quietly, but the reader is
				// still closed below and the partial data is kept.
				try
				{
					// Top-level loop. Each element branch consumes its whole subtree, through a
					// nested loop, ReadOuterXml, ReadInnerXml or SkipElement, and ends with
					// continue; the first end element reached at this level ends the read.
					while(input.Read())
					{
						// The worker is polled once per top-level node and again after each
						// symbol, model and object. The reader is closed only when this method
						// opened it, so a caller-supplied reader is left open.
						if (worker != null && worker.CancellationPending)
						{
							if (filename != null)
							{
								input.Close();
								input = null;
							}

							return null;
						}

						if (input.NodeType == XmlNodeType.Element)
						{
							// ReadOuterXml leaves the reader on the node after the section. When
							// that node is itself an element, it falls through to the checks below
							// in this same iteration instead of being lost to the next Read;
							// otherwise continue fetches the next node.
							if(input.Name == TagSection && ReadStringAttribute(TagType, "") == TagDrawingFrameData && !input.IsEmptyElement)
							{
								background.frame_data = input.ReadOuterXml();

								if (input.NodeType != XmlNodeType.Element)
									continue;
							}

							// A list-definition section is handled the same way and writes the
							// same background.frame_data, so when both kinds of section exist the
							// later one wins.
							if (input.Name == TagSection && ReadStringAttribute(TagType, "") == "list-definition" && !input.IsEmptyElement)
							{
								background.frame_data = input.ReadOuterXml();

								if (input.NodeType != XmlNodeType.Element)
									continue;
							}

							// Project properties. Finding this section is enough for the load to
							// produce a circuit even when no component or symbol follows.
							if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagProperties)
							{
								project_found = true;

								if (input.HasAttributes)
								{
									// Each attribute falls back to the value already held, so
									// missing attributes keep the defaults above. The attribute
									// names do not match the locals; for example the page-number
									// attribute feeds confidential. The document id is only taken
									// from the file when _f4881_ is set.
									description = ReadStringAttribute(TagName, description);
									comment = ReadStringAttribute(TagDescription, comment);
									confidential = ReadStringAttribute(TagPageNumber, confidential);
									document_nr = ReadStringAttribute(TagObjectRef, document_nr);
									revision_index = ReadStringAttribute(TagMoName, revision_index);
									if (_f4881_)
										document_id = ReadLongAttribute(TagConRef, document_id);
								}

								if (!input.IsEmptyElement)
								{
									// Project section. Each child is either handled or skipped
									// with SkipElement, and the loop stops at the project's end
									// element.
									while(input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											if (input.Name == TagDisplayOptions)
											{
												if (input.HasAttributes)
												{
													string s = ReadStringAttribute(TagDefaultView, null);

													// Only the parts-list value switches the view; any
													// other or missing value leaves it at Circuit.
													if (s != null && s == TagPartsList)
														display_filter = FTCircuit.DefaultView._ec8_;

													grid_visible = ReadBoolAttribute(TagDisplaySwitchingElements, grid_visible);
													border_visible = ReadBoolAttribute(TagDisplayCurrentPaths, border_visible);
													border_visibility_linked = ReadBoolAttribute(TagDisplayReferenceArrow, border_visibility_linked);
													element_visibility = ReadConnectorDescriptionDisplayAttribute(TagDisplayConnectorDescriptions, element_visibility);
													drawing_packages_visibility = ReadLineJumpStyleAttribute(TagLineJumpStyle, drawing_packages_visibility);
													terminals_visible = ReadBoolAttribute(TagInheritLineJumpStyle, terminals_visible);
												}
											}
											else if (input.Name == TagAutoAttribDisplay)
											{
												if (input.HasAttributes)
												{
													// The inherit attribute sets layers_visible, and a
													// non-empty element replaces the layer list with
													// what XMLReadAutoAttribDisplay reads.
													layers_visible = ReadBoolAttribute(TagInherit, layers_visible);
												}

												if (!input.IsEmptyElement)
													layers = XMLReadAutoAttribDisplay();
											}
											else if (input.Name == TagDrawingSize)
											{
												// The width and height attributes fill the page
												// border, and the auto-size attribute sets
												// foldingMarks.
												def_page_border._f1da9_ = ReadDoubleAttribute(TagWidth, def_page_border._f1da9_);
												def_page_border._f34b3_ = ReadDoubleAttribute(TagHeight, def_page_border._f34b3_);
												def_page_border.landscape = ReadBoolAttribute(TagLandscape, def_page_border.landscape);
												def_page_border.unit = ReadLengthUnitAttribute(TagUnit, def_page_border.unit);
												def_page_border.foldingMarks = ReadBoolAttribute(TagAutoSize, def_page_border.foldingMarks);
											}
											else if (input.Name == TagMargins)
											{
												min_area.left = ReadDoubleAttribute(TagLeft, min_area.left);
												min_area.top = ReadDoubleAttribute(TagTop, min_area.top);
												min_area.right = ReadDoubleAttribute(TagRight, min_area.right);
												min_area.bottom = ReadDoubleAttribute(TagBottom, min_area.bottom);
												min_area.unit = ReadLengthUnitAttribute(TagUnit, min_area.unit);
											}
											else if (input.Name == TagBasicLength)
											{
												// The basic length defaults to 1.5 mm, so the factor
												// is the file length in millimetres divided by 1.5.
												// For example m="3" with unit mm gives 3 / 1.5 =
												// 2.0, and a missing element leaves 1.0.
												double plot_scale = ReadDoubleAttribute(TagM, 1.5);
												plot_unit_length = ReadLengthUnitAttribute(TagUnit, FTUnitLength.Unit_mm);
												plot_scale_factor = FTConvert.UnitLengthToMM(plot_scale, plot_unit_length) / 1.5;
												plot_visible = ReadBoolAttribute(TagInherit, plot_visible);
											}
											else if (input.Name == TagLanguage)
											{
												plotter_driver = ReadStringAttribute(TagIdent, null);
											}
											else if (input.Name == TagCustomLanguage)
											{
												printer_driver = ReadStringAttribute(TagIdent, null);
											}
											else if (input.Name == TagTranslationTable)
											{
												// The source is first resolved against
												// tbn_folder_path. Only for file input is a missing
												// result retried against the document's own folder;
												// with stream input the first path is kept even if
												// it does not exist.
												background_file = GetAbsPath(ReadStringAttribute(TagSrc, ""), tbn_folder_path);

												if(!File.Exists(background_file) && filename != null)
												{
													background_file = GetAbsPath(ReadStringAttribute(TagSrc, ""), Path.GetDirectoryName(filename));
												}
											}
											else if (input.Name == TagUserData)
											{
												if (!input.IsEmptyElement)
													custom_attributes.AddRange((IEnumerable<FTComponent.ComponentAttribute>)_f4941_());
											}
											else if (input.Name == TagDrawingFrame)
											{
												// Resolved like the translation table. Exceptions
												// during the retry are swallowed, so a path that
												// cannot be handled keeps the first result.
												background.file_name = GetAbsPath(ReadStringAttribute(TagSrc, ""), tbn_folder_path);

												try
												{
													if (!File.Exists(background.file_name) && filename != null)
													{
														background.file_name = GetAbsPath(ReadStringAttribute(TagSrc, ""), Path.GetDirectoryName(filename));
													}
												}
												catch
												{
												}

												// The inherit flag defaults to false, and child
												// content of the frame element is read into the same
												// FrameData through this _f4941_ overload.
												background.inherit = ReadBoolAttribute(TagInherit, false);

												if (!input.IsEmptyElement)
													_f4941_(background);
											}
											else if (input.Name == TagDesignationFormatStrings)
											{
												designation_format = ReadDesignationFormat();
											}
											else if (input.Name == TagDetailedDesignation)
											{
												embedded_ref = ReadStringAttribute(TagInstallationId, null);
												relative_ref = ReadStringAttribute(TagCircuitId, null);
												absolute_ref = ReadStringAttribute(TagLocationId, null);
												cables_visible = ReadBoolAttribute(TagInheritVerboseVariable, cables_visible);
												symbol_voltages_visible = ReadBoolAttribute(TagVerboseVariable, symbol_voltages_visible);
											}
											else if (input.Name == TagCrossReference)
											{
												ftsim_ip = ReadStringAttribute(TagFormatString, null);
												ftsim_compute = ReadBoolAttribute(TagSuppressInherited, FTConst.PageDesignationFlag);
											}
											else if (input.Name == TagPageDivision)
											{
												page_division.vScale = ReadDoubleArrayAttribute(TagRowTabStops, page_division.vScale);
												page_division.hScale = ReadDoubleArrayAttribute(TagColTabStops, page_division.hScale);

												// The inherit flag takes precedence. The second mode
												// is only used when inherit is false, and when
												// neither is set divisionMode keeps its default.
												if (ReadBoolAttribute(TagInherit, false))
													page_division.divisionMode = PageDivisionData.DivisionMode._ecf_;
												else if (ReadBoolAttribute(string_inherit_from_current_paths, false))
													page_division.divisionMode = PageDivisionData.DivisionMode._ed0_;

												page_division._f2a37_ = ReadBoolAttribute(TagSkipIO, page_division._f2a37_);

												if (!input.IsEmptyElement)
												{
													// Only row and column description children are read;
													// anything else is skipped, and the end element of
													// the page division ends this loop.
													while(input.Read())
													{
														if (input.NodeType == XmlNodeType.Element)
														{
															if (input.Name == TagRowDescriptions)
																page_division.vDesc = ReadStringArrayAttribute(TagValue, page_division.vDesc);
															else if (input.Name == TagColDescriptions)
																page_division.hDesc = ReadStringArrayAttribute(TagValue, page_division.hDesc);
															else
																SkipElement();
														}
														else if (input.NodeType == XmlNodeType.EndElement)
															break;
													}
												}
											}
											else
												SkipElement();
										}
										else if (input.NodeType == XmlNodeType.EndElement)
											break;
									}
								}
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagPartsList)
							{
								parts_list_settings = ReadPartsListSettings();
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagFailureModels)
							{
								fault_settings = ReadFailureModels();
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagBinaryData)
							{
								// Each binary element with a non-empty ident and non-empty content
								// becomes a file path in file_resources. Bytes that
								// SharedResources.GetImageBuffer matches reuse that buffer's file,
								// and any others are written to a new temporary file. An exception
								// drops just that resource, so later lookups fall back to the raw
								// ident.
								if (!input.IsEmptyElement)
								{
									while (input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											if (input.Name == TagBinary)
											{
												if (input.HasAttributes)
												{
													string id = ReadStringAttribute(TagIdent, "");

													if (id.Length > 0)
													{
														byte[] b = ReadBinaryContent();

														if (b != null && b.Length != 0)
														{
															try
															{
																string p = null;
																SharedResources.ImageBuffer r = SharedResources.GetImageBuffer(b);

																if (r != null)
																{
																	p = r.file_name;
																}
																else
																{
																	p = SharedResources.GetTempFileName();

																	if (p != null && p.Length > 0)
																	{
																		File.WriteAllBytes(p, b);
																	}
																}

																if (p != null)
																{
																	// A repeated ident overwrites the earlier path.
																	file_resources[id] = p;
																}
															}
															catch
															{
															}
														}
													}
												}
											}
											else
											{
												SkipElement();
											}
										}
										else if (input.NodeType == XmlNodeType.EndElement)
											break;
									}
								}
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagSymbolGraphics)
							{
								if (!input.IsEmptyElement)
								{
									while (input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											if (input.Name == TagSymbol)
											{
												if (!input.IsEmptyElement)
												{
													string id = ReadStringAttribute(TagIdent, "");

													if (id != null && id.Length > 0)
													{
														// Receives the same cons_text_displays,
														// file_resources and symbol_coll_xml tables that
														// ReadObject gets; the connector text displays are
														// only bound after reading ends.
														FTComponent.ComponentGraphics component_graphics = ReadComponentGraphics(cons_text_displays, file_resources, symbol_coll_xml);

														if (worker != null && worker.CancellationPending)
														{
															if (filename != null)
															{
																input.Close();
																input = null;
															}

															return null;
														}

														loaded_symbols[id] = component_graphics;
														symbol_library.Add(component_graphics);
													}
												}
											}
											else
											{
												SkipElement();
											}
										}
										else if (input.NodeType == XmlNodeType.EndElement)
											break;
									}
								}
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagListDefinitions)
							{
								if (!input.IsEmptyElement)
								{
									while (input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											if (input.Name == TagListDefinition)
											{
												if (!input.IsEmptyElement)
												{
													string id = ReadStringAttribute(TagIdent, "");
													// The symbol XML is kept raw and parsed only when a
													// component references it, in ReadObject.
													symbols[id] = input.ReadOuterXml();
												}
											}
											else
											{
												SkipElement();
											}
										}
										else if (input.NodeType == XmlNodeType.EndElement)
											break;
									}
								}
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagStaticTableDefinitions)
							{
								if (!input.IsEmptyElement)
								{
									while (input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											if (input.Name == TagTableDefinition)
											{
												if (!input.IsEmptyElement)
												{
													string id = ReadStringAttribute(TagIdent, "");
													// A repeated ident keeps the last definition's XML.
													connector_sets[id] = input.ReadOuterXml();
												}
											}
											else
											{
												SkipElement();
											}
										}
										else if (input.NodeType == XmlNodeType.EndElement)
											break;
									}
								}
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagEmbedded)
							{
								if (!input.IsEmptyElement)
								{
									while (input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											if (input.Name == TagModel)
											{
												if (!input.IsEmptyElement)
												{
													string id = ReadStringAttribute(TagIdent, "");
													// The version attribute defaults to 0 and is stored
													// with the bytes in the _c1ba_ value.
													int picture_creation_version = ReadIntAttribute(TagVersion, 0);

													if (id != null && id.Length > 0)
													{
														byte[] binary = ReadBinaryContent();

														if (worker != null && worker.CancellationPending)
														{
															if (filename != null)
															{
																input.Close();
																input = null;
															}

															return null;
														}

														picture_data[id] = new FTComponent.ComponentModelInfo._c1ba_(binary, picture_creation_version);
													}
												}
											}
											else
											{
												SkipElement();
											}
										}
										else if (input.NodeType == XmlNodeType.EndElement)
											break;
									}
								}
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagLayerConfigurations)
							{
								if (!input.IsEmptyElement)
								{
									while (input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											// Each configuration with a non-empty ident becomes a
											// PageSetup. Missing attributes use these defaults:
											// portrait true, size 0 by 0, margins 0.5, 0.5, 3.0
											// and 0.25, header offset -2.0. Any exception while
											// reading it drops the whole configuration; this
											// includes a settings child without a name, because
											// ContainsKey rejects a null key.
											if (input.Name == TagConfiguration)
											{
												if (input.HasAttributes)
												{
													try
													{
														string id = ReadStringAttribute(TagIdent, null);

														if (id != null && id.Length > 0)
														{
															FTCircuit.PageSetup s = new FTCircuit.PageSetup(id);
															s.comment = ReadStringAttribute(TagComment, "");

															string symbol_name = ReadStringAttribute(TagExportConfiguration, null);

															if (symbol_name != null)
																s.paperName = symbol_name;

															s.portrait = ReadBoolAttribute(TagDefaultTextArrangement, true);
															s.width = ReadDoubleAttribute(TagDxfXOffset, 0.0);
															s.height = ReadDoubleAttribute(TagDxfYOffset, 0.0);
															s.marginLeft = ReadDoubleAttribute(TagFixedXOffset, 0.5);
															s.marginTop = ReadDoubleAttribute(TagAddXOffset, 0.5);
															s.marginRight = ReadDoubleAttribute(TagFixedYOffset, 3.0);
															s.marginBottom = ReadDoubleAttribute(TagRelYOffset, 0.25);
															s.headerOffset = ReadDoubleAttribute(TagCellCorrection, -2.0);

															List<FTCircuit.PageSetup.PageStamp> set_items = new List<FTCircuit.PageSetup.PageStamp>();
															// Tracks stamp names already added, so a repeated
															// name keeps the first stamp and drops later ones:
															// two settings named A keep only the first.
															Dictionary<string, bool> set_item_ids = new Dictionary<string, bool>();

															if (!input.IsEmptyElement)
															{
																while (input.Read())
																{
																	if (input.NodeType == XmlNodeType.Element)
																	{
																		if (input.Name == TagSettings)
																		{
																			if (input.HasAttributes)
																			{
																				FTCircuit.PageSetup.PageStamp item = new FTCircuit.PageSetup.PageStamp();
																				item._f2e46_ = ReadStringAttribute(TagName, null);
																				item._f247_ = ReadScaleAttribute(TagScaleX, 1.0);
																				item._f248_ = ReadScaleAttribute(TagScaleY, 1.0);
																				item.rotation = ReadDoubleAttribute(TagRotation, 0.0);
																				item._fde8_ = ReadDoubleAttribute(TagOffsetX, 0.0);
																				item._fde9_ = ReadDoubleAttribute(TagOffsetY, 0.0);

																				if (!input.IsEmptyElement)
																				{
																					while (input.Read())
																					{
																						if (input.NodeType == XmlNodeType.Element)
																						{
																							if (input.Name == TagTextMapping)
																							{
																								string name = ReadStringAttribute(TagSrc, "");

																								if (name.Length > 0)
																								{
																									string value = ReadStringAttribute(TagDest, "");

																									// Mappings are created on first use. A repeated
																									// source name replaces the earlier destination, so x
																									// mapped to 1 and then to 2 ends as x to 2. Mapping
																									// children with an empty source are ignored.
																									if (item._c1b0_ == null)
																										item._c1b0_ = new Dictionary<string, string>();
																									else if (item._c1b0_.ContainsKey(name))
																										item._c1b0_.Remove(name);

																									item._c1b0_.Add(name, value);
																								}
																							}
																						}
																						else if (input.NodeType == XmlNodeType.EndElement)
																							break;
																					}
																				}

																				if (!set_item_ids.ContainsKey(item._f2e46_))
																				{
																					set_item_ids.Add(item._f2e46_, true);
																					set_items.Add(item);
																				}
																			}
																		}
																		else
																		{
																			SkipElement();
																		}
																	}
																	else if (input.NodeType == XmlNodeType.EndElement)
																		break;
																}
															}

															// Stamps keep document order after duplicates are
															// dropped.
															s.stamps = set_items.ToArray();
															component_parameter_sets.Add(s);
														}
													}
													catch
													{
													}
												}
											}
											else
											{
												SkipElement();
											}
										}
										else if (input.NodeType == XmlNodeType.EndElement)
											break;
									}
								}
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagDrawingLayers)
							{
								drawing_layers = ReadDrawingLayers();
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagCircuitObjects)
							{
								if (!input.IsEmptyElement)
								{
									while (input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											// All of these element names are read as components by
											// ReadObject, which also records them in
											// components_by_xml_id.
											if (input.Name == TagComponent || input.Name == TagTextBox || input.Name == TagGroup || input.Name == TagMacro || input.Name == TagPartsList || input.Name == TagTable || input.Name == TagDimension || input.Name == TagFuncDiag || input.Name == TagTerminal || input.Name == TagTerminalStrip || input.Name == TagCable || input.Name == TagCableBundle || input.Name == TagStateDiag || input.Name == TagVirtualMeter)
											{
												if (input.HasAttributes)
												{
													string id = ReadStringAttribute(TagIdent, "");

													if (id != null && id.Length > 0)
													{
														// ReadObject receives every lookup table. Apart from
														// the symbol-only fallback below, it is the only
														// place that fills components and the text-display
														// and group lists, which the passes after reading
														// use.
														FTComponent c = ReadObject(loaded_symbols, symbols, connector_sets, picture_data, components_by_xml_id, components, components_text_displays, components_groups, component_group_ids, sym_lib_graphics, file_resources, symbol_coll_xml);

														if(worker != null && worker.CancellationPending)
														{
															if (filename != null)
															{
																input.Close();
																input = null;
															}

															return null;
														}

														if (_f4884_)
														{
															// The picture name is only taken when _f4884_ is
															// set, and only a non-empty value replaces
															// c._f358e_.
															string tbn_string = ReadStringAttribute(TagPicName, null);

															if (!string.IsNullOrEmpty(tbn_string))
															{
																c._f358e_ = tbn_string;
															}
														}
													}
												}
											}
											else if (input.Name == TagLine)
											{
												if (input.HasAttributes)
												{
													// line_kind comes from the object-ref attribute and
													// is only needed by GetOrCreateLine for parameter
													// and display-option children; the other children
													// create a bare FTLine when none exists yet.
													string line_id = ReadStringAttribute(TagIdent, "");
													string line_kind = ReadStringAttribute(TagObjectRef, "");

													if (!input.IsEmptyElement)
													{
														while (input.Read())
														{
															if (input.NodeType == XmlNodeType.Element)
															{
																if (input.Name == TagDkiData)
																{
																	if (!input.IsEmptyElement)
																	{
																		// The Hashtable indexer yields null for an unknown
																		// key, so the placeholder is created on first use
																		// and shared by every later child with the same line
																		// id.
																		FTLine line = (FTLine)lines_by_xml_id[line_id];

																		if (line == null)
																			lines_by_xml_id.Add(line_id, line = new FTLine(false, false));

																		_f4941_(line, line_id, lines_text_displays);
																	}
																}
																else if (input.Name == TagWireData)
																{
																	if (!input.IsEmptyElement)
																	{
																		FTLine line = (FTLine)lines_by_xml_id[line_id];

																		if (line == null)
																			lines_by_xml_id.Add(line_id, line = new FTLine(false, false));

																		_f4941_(line, line_id, lines_text_displays);
																	}
																}
																else if (input.Name == TagUserData)
																{
																	if (!input.IsEmptyElement)
																	{
																		FTLine line = (FTLine)lines_by_xml_id[line_id];

																		if (line == null)
																			lines_by_xml_id.Add(line_id, line = new FTLine(false, false));

																		_f4941_(line, line_id, lines_text_displays);
																	}
																}
																else if (input.Name == TagLink)
																{
																	FTLine line = (FTLine)lines_by_xml_id[line_id];

																	if (line == null)
																		lines_by_xml_id.Add(line_id, line = new FTLine(false, false));

																	// A value of TagCable in the type attribute forces
																	// level 0 and overrides the level attribute.
																	line._f353a_ = new FTLine.LineLevel();

																	if (input.HasAttributes)
																	{
																		line._f353a_.level = ReadIntAttribute(TagLevel, 1);

																		if (ReadStringAttribute(TagType, "") == TagCable)
																			line._f353a_.level = 0;
																	}
																}
																else if (input.Name == TagParameter || input.Name == TagConst || input.Name == TagState || input.Name == TagOutput)
																{
																	// Parameter values are only applied when the line
																	// has a kind, because GetOrCreateLine needs it to create the
																	// placeholder with the right parameter set.
																	if (!string.IsNullOrEmpty(line_kind))
																	{
																		FTLine line = GetOrCreateLine(lines_by_xml_id, line_id, line_kind);

																		string label_name = ReadStringAttribute(TagIdent, "");
																		// The parameter is looked up by the child's ident on
																		// the line's _f34d1_; an unknown ident makes the
																		// whole child be ignored.
																		FTKB.KBClass.FTParameter p = line._f34d1_._f1641_(label_name);

																		if(p != null)
																		{
																			string label_choice = ReadStringAttribute(TagLabel, null);

																			// Controller settings are only applied with a
																			// non-blank label. Missing limits become NaN, and
																			// the stepwise flag maps to index 1, otherwise 0.
																			if (!string.IsNullOrWhiteSpace(label_choice))
																			{
																				p.ControllerLabel = label_choice;
																				p.ControllerMin = ReadDoubleAttribute(TagControllerMin, double.NaN);
																				p.ControllerMax = ReadDoubleAttribute(TagControllerMax, double.NaN);
																				p.ControllerIndex = ReadBoolAttribute(TagStepwiseControl, false) ? 1 : 0;
																			}

																			string label_text = ReadStringAttribute(TagAlias, null);

																			if (!string.IsNullOrWhiteSpace(label_text))
																			{
																				p.display_name = label_text;
																			}

																			// A missing valid attribute counts as valid, so
																			// UseAlternateValue is false unless the file says
																			// valid="false".
																			p.UseAlternateValue = !ReadBoolAttribute(TagValid, true);

																			string unit = ReadStringAttribute(TagUnit, "");

																			// The value is parsed by the parameter's own type.
																			// Real values carry the unit attribute, and missing
																			// slider limits default to what _f5a1c_ and _f5a1d_
																			// return for that unit. Int values also take the
																			// unit; bool and string values do not.
																			if (p is FTKB.KBClass.FTParameterReal)
																			{
																				p.SetValue(ReadDoubleAttribute(TagValue, 0.0), unit);
																				p.SetSliderMinValue(ReadDoubleAttribute(TagSliderMin, p._f5a1c_(unit)), unit);
																				p.SetSliderMaxValue(ReadDoubleAttribute(TagSliderMax, p._f5a1d_(unit)), unit);
																			}

																			if (p is FTKB.KBClass.FTParameterInt)
																			{
																				p.SetValue(ReadIntAttribute(TagValue, 0), unit);
																			}

																			if (p is FTKB.KBClass.FTParameterBool)
																			{
																				p.SetValue(ReadBoolAttribute(TagValue, false));
																			}

																			if (p is FTKB.KBClass.FTParameterString)
																			{
																				p.SetValue(ReadStringAttribute(TagValue, ""));
																			}
																		}
																	}
																}
																else if(_f437d_ && input.Name == "text-display")
																{
																	// Only read when the root element set _f437d_;
																	// ReadTextViews fills the text views of the
																	// placeholder line.
																	if (!input.IsEmptyElement)
																	{
																		FTLine line = (FTLine)lines_by_xml_id[line_id];

																		if (line == null)
																			lines_by_xml_id.Add(line_id, line = new FTLine(false, false));

																		ReadTextViews(line, 8.0, 8.0);
																	}
																}
																else if (input.Name == TagDisplayOptions)
																{
																	if (input.HasAttributes)
																	{
																		// The three display flags default to false, true and
																		// true when their attributes are missing.
																		FTLine line = GetOrCreateLine(lines_by_xml_id, line_id, line_kind);

																		line._f34d1_._f15b6_ = ReadBoolAttribute(TagName, false);
																		line._f34d1_._f3931_ = ReadBoolAttribute(TagVariable, true);
																		line._f34d1_._f15b8_ = ReadBoolAttribute(TagUnit, true);
																	}
																}
																else
																{
																	SkipElement();
																}
															}
															else if (input.NodeType == XmlNodeType.EndElement)
																break;
														}
													}
												}
											}
											else if (input.Name == "dock")
											{
												// Both ends are written as a component ident, a dot,
												// then a connector ident. Only the text before the
												// first dot names the component and the rest names
												// the connector, so "A.p.2" means connector "p.2" of
												// component A. An end that cannot be resolved drops
												// the dock without notice.
												string source_id = ReadStringAttribute(TagCon1, "");
												string sink_id = ReadStringAttribute(TagCon2, "");

												FTConnector source_connector = null;
												FTConnector sink_connector = null;

												if (source_id != null && source_id.Length > 0 && sink_id != null && sink_id.Length > 0)
												{
													string[] source_id_tokens = source_id.Split(new char[] { '.' });
													string[] sink_id_tokens = sink_id.Split(new char[] { '.' });

													if (source_id_tokens.Length > 1 && sink_id_tokens.Length > 1)
													{
														FTComponent source_component = _f4a09_(components_by_xml_id, source_id_tokens[0]);
														FTComponent sink_component = _f4a09_(components_by_xml_id, sink_id_tokens[0]);

														if (source_component != null && sink_component != null)
														{
															string source_connector_name = source_id.Substring(source_id.IndexOf('.') + 1);
															string sink_connector_name = sink_id.Substring(sink_id.IndexOf('.') + 1);

															// For components of type _e164_, the name is ignored
															// and their single connector from GetFirstMarkedConnector is used.
															source_connector = source_component.ClassType == FTObject.ObjectType._e164_ ? source_component.GetFirstMarkedConnector() : source_component.FindConnectorByIdent(source_connector_name);
															sink_connector = sink_component.ClassType == FTObject.ObjectType._e164_ ? sink_component.GetFirstMarkedConnector() : sink_component.FindConnectorByIdent(sink_connector_name);

															if (source_connector != null && sink_connector != null)
															{
																docks.Add(new ComponentDock(source_component, sink_component, source_connector, sink_connector));
															}
														}
													}
												}
											}
											else if (input.Name == TagConnect)
											{
												// Connect elements resolve their ends like docks.
												// They then create the line through Connect, copy
												// placeholder data from a line element with the same
												// line reference, and apply the graphic attributes.
												// The transient attribute defaults to false.
												string source_id = ReadStringAttribute(TagCon1, "");
												string sink_id = ReadStringAttribute(TagCon2, "");
												string line_xml_id = ReadStringAttribute(TagLineRef, null);
												bool transient = ReadBoolAttribute("transient", false);
												FTConnector source_connector = null;
												FTConnector sink_connector = null;

												if (source_id != null && source_id.Length > 0 && sink_id != null && sink_id.Length > 0)
												{
													FTLine l = null;
													string[] source_id_tokens = source_id.Split(new char[] { '.' });
													string[] sink_id_tokens = sink_id.Split(new char[] { '.' });

													if (source_id_tokens.Length > 1 && sink_id_tokens.Length > 1)
													{
														FTComponent source_component = _f4a09_(components_by_xml_id, source_id_tokens[0]);
														FTComponent sink_component = _f4a09_(components_by_xml_id, sink_id_tokens[0]);

														if (source_component != null && sink_component != null)
														{
															string source_connector_name = source_id.Substring(source_id.IndexOf('.') + 1);
															string sink_connector_name = sink_id.Substring(sink_id.IndexOf('.') + 1);

															source_connector = source_component.ClassType == FTObject.ObjectType._e164_ ? source_component.GetFirstMarkedConnector() : source_component.FindConnectorByIdent(source_connector_name);
															sink_connector = sink_component.ClassType == FTObject.ObjectType._e164_ ? sink_component.GetFirstMarkedConnector() : sink_component.FindConnectorByIdent(sink_connector_name);

															if (source_connector != null && sink_connector != null)
															{
																if(_f437d_)
																{
																	try
																	{
																		if (source_connector.connection != null || sink_connector.connection != null)
																		{
																			if (connector_links.ContainsKey(source_connector))
																			{
																				connector_links[source_connector].Add(sink_connector);
																			}
																			else
																			{
																				connector_links.Add(source_connector, new List<FTConnector> { sink_connector });
																			}
																		}
																	}
																	catch
																	{
																	}
																}

																// Points are space-separated x,y pairs parsed with
																// _f138_. The default "0,0" is a single token, so
																// Connect gets null points; "0,0 10,0 10,5" gives
																// three points. A token without exactly two parts
																// leaves its array entry unset, and a parse failure
																// leaves l null, so no line attributes are applied.
																string line_points = ReadStringAttribute(TagPoints, "0,0");

																if (line_points.Length > 0)
																{
																	string[] point_tokens = line_points.Split(new char[] { ' ' });
																	int line_point_count = point_tokens.Length;

																	if (line_point_count > 1)
																	{
																		try
																		{
																			PointD[] p = new PointD[line_point_count];

																			for (int i = 0; i < line_point_count; i++)
																			{
																				string[] s_coordinates = point_tokens[i].Split(new char[] { ',' });

																				if (s_coordinates.Length == 2)
																				{
																					p[i].X = double.Parse(s_coordinates[0], _f138_);
																					p[i].Y = double.Parse(s_coordinates[1], _f138_);
																				}
																			}

																			l = source_connector.Connect(sink_connector, p, false, false);
																		}
																		catch
																		{
																		}
																	}
																	else
																	{
																		l = source_connector.Connect(sink_connector, null, false, false);
																	}

																	if (l != null)
																	{
																		// Data gathered on the placeholder is moved onto the
																		// created line. The designation is copied only when
																		// non-empty, _f34d1_ only when present, and _f34d7_
																		// only when SharedResources._f3369_ accepts the flag
																		// it checks. The created line is registered in
																		// lines_by_xml_ids under the same reference.
																		if (line_xml_id != null && lines_by_xml_id.ContainsKey(line_xml_id))
																		{
																			FTLine line = (FTLine)lines_by_xml_id[line_xml_id];

																			l._f2fcb_ = line._f2fcb_;
																			l.UserAttributes = line.UserAttributes;
																			l.DKI = line.DKI;

																			if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
																			{
																				l._f34d7_ = line._f34d7_;
																			}

																			l.Wire = line.Wire;
																			l._f353a_ = line._f353a_;
																			if (!string.IsNullOrEmpty(line.designation))
																				l.designation = line.designation;

																			lines_by_xml_ids.Add(line_xml_id, l);

																			if (line._f34d1_ != null)
																				l._f34d1_ = line._f34d1_;

																			if(_f437d_)
																			{
																				// replace existing but empty line wires ref due to package splitting
																				foreach(AttributeLabel w in attributeLabels)
																				{
																					if(w.line != null && w.line == line)
																					{
																						w.obj = l;
																						break;
																					}
																				}
																			}
																		}

																		// Without _f4881_ the line keeps the ID it received
																		// from Connect.
																		if (_f4881_)
																			l.ID = ReadLongAttribute(TagInternalID, l.ID);

																		l._f34d2_ = transient;

																		l._f127b_ = ReadBoolAttribute(TagPartsList, false);
																		// The tube-list flag defaults to the parts-list
																		// flag, so parts-list="true" alone sets both.
																		l.display_in_tube_or_wiring_lists = ReadBoolAttribute(TagTubeList, l._f127b_);
																		l.GraphProps.color = ReadColorAttribute(TagColor, System.Drawing.Color.Black);
																		l.GraphProps._f351f_ = ReadBoolAttribute(TagReverseOrientation, false);
																		l.GraphProps._f3525_ = ReadBoolAttribute(TagStraightLine, false);
																		// The flag read just above is cleared again when
																		// IsFluid does not hold for this line.
																		if (l.GraphProps._f351f_ && !l.IsFluid)
																			l.GraphProps._f351f_ = false;
																		l.GraphProps.thickness = ReadDoubleAttribute(TagWidth, default_line_width);
																		l.GraphProps.style = ReadLineStyleAttribute(TagStyle, LineStyle.STY_STDLINE);
																		l.GraphProps.layer = ReadIntAttribute(TagLayerRef, 1);
																		l.GraphProps._f3527_ = ReadLineEndCapAttribute(TagStartCap, LineEndCap.CAP_NONE);
																		l.GraphProps._f3528_ = ReadLineEndCapAttribute(TagEndCap, LineEndCap.CAP_NONE);

																		if (ReadBoolAttribute(TagSelected, false))
																		{
																			l.GraphProps.state = FTLine.LineGraphics.State.Selected;
																			// The selected segment index is only kept when it
																			// lies within the point list; -1 or an index past
																			// the end leaves _f19bf_ as it was.
																			int active_control_point = ReadIntAttribute(TagSelectedSegment, -1);

																			if (active_control_point >= 0 && active_control_point < l.GraphProps.point.Count)
																				l.GraphProps._f19bf_ = active_control_point;
																		}
																	}
																}
															}
															else if(_f437d_)
															{
																try
																{
																	// With _f437d_, connector names that could not be
																	// found are recorded in
																	// SharedResources.connectors_missing as symbol name,
																	// dot, connector name; an exception here is
																	// swallowed.
																	if(source_connector == null)
																		SharedResources.connectors_missing[source_component.DKI.sym_name + "." + source_connector_name] = true;

																	if(sink_connector == null)
																		SharedResources.connectors_missing[sink_component.DKI.sym_name + "." + sink_connector_name] = true;
																}
																catch
																{
																}
															}
														}
													}
												}

												// Children of a connect element are only read when
												// _f437d_ is set and both connectors were found;
												// otherwise the whole subtree is skipped.
												if (!input.IsEmptyElement)
												{
													if (_f437d_ && source_connector != null && sink_connector != null)
													{
														while (input.Read())
														{
															if (input.NodeType == XmlNodeType.Element)
															{
																if (input.Name == "con1-line")
																{
																	if (!input.IsEmptyElement)
																	{
																		_f4a0c_(source_connector, attributeLabels);
																	}
																}
																else if (input.Name == "con2-line")
																{
																	if (!input.IsEmptyElement)
																	{
																		_f4a0c_(sink_connector, attributeLabels);
																	}
																}
																else
																{
																	SkipElement();
																}
															}
															else if (input.NodeType == XmlNodeType.EndElement)
																break;
														}
													}
													else
													{
														SkipElement();
													}
												}
											}
											else
											{
												SkipElement();
											}
										}
										else if (input.NodeType == XmlNodeType.EndElement)
											break;
									}
								}
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == TagGlobalObjects)
							{
								// Global objects go through the same ReadObject tables, so their
								// components join components and components_by_xml_id like circuit
								// objects do.
								if (!input.IsEmptyElement)
								{
									while (input.Read())
									{
										if (input.NodeType == XmlNodeType.Element)
										{
											if (input.Name == TagComponent)
											{
												if (!input.HasAttributes)
													continue;

												string id = ReadStringAttribute(TagIdent, "");

												if (id == null || id.Length <= 0)
													continue;

												FTComponent c = ReadObject(loaded_symbols, symbols, connector_sets, picture_data, components_by_xml_id, components, components_text_displays, components_groups, component_group_ids, sym_lib_graphics, file_resources, symbol_coll_xml);

												if (c != null)
												{
													// Components in this section are marked with
													// Marked. Only TagComponent elements are taken, and a
													// missing id skips the element without reading its
													// subtree.
													c.Marked = true;
												}

												if(worker != null && worker.CancellationPending)
												{
													if (filename != null)
													{
														input.Close();
														input = null;
													}

													return null;
												}
											}
											else
											{
												SkipElement();
											}
										}
										else if (input.NodeType == XmlNodeType.EndElement)
											break;
									}
								}
							}
							else if (input.Name == TagSection && ReadStringAttribute(TagType, "") == "evaluation")
							{
								// The evaluation section is kept as raw inner XML and later
								// assigned to circuit1._f2dbe_ only when non-empty.
								evaluation_xml = input.ReadInnerXml();
							}
							else if (IsFluidToolsRootElement())
							{
								// Root attributes are only read for file input, so stream input
								// keeps the creator fields the instance already holds and uses the
								// current time as creation time.
								if (filename != null)
								{
									creator_app = ReadStringAttribute(TagCreator, "");
									creation_time = ReadDateTimeAttribute(TagCreationDate, DateTime.UtcNow);

									if (creator_app == "Symbol Editor")
									{
										// For this creator value the description becomes a tilde
										// plus the file name without extension; a properties
										// section read afterwards replaces it only when it has a
										// name attribute.
										description = "~" + Path.GetFileNameWithoutExtension(filename);
									}
									else if (_f488b_ != null && !creator_app.StartsWith("Fluid"))
									{
										// Only when the _f488b_ callback is set and the creator
										// string lacks the fixed prefix: the whole file is read
										// again from disk and validated against the schema. Any
										// messages are kept in sts_output_validation_mesgs and
										// reported through _f488b_, and exceptions are swallowed.
										try
										{
											FTValidate.SchemaValidator validate = new FTValidate.SchemaValidator(SharedResources.bin_path);
											byte[] b = File.ReadAllBytes(filename);

											using (MemoryStream m = new MemoryStream(b))
											{
												sts_output_validation_mesgs = validate.Validate(m);

												if (sts_output_validation_mesgs != null && sts_output_validation_mesgs.Length != 0)
													_f488b_(this, filename);
											}
										}
										catch
										{
										}
									}

									creator_version = ReadStringAttribute(TagVersion, "");

									if (sym_lib_graphics != null)
									{
										template_version = ReadStringAttribute(TagTemplateVersion, "");

										// With a symbol library supplied, a template version
										// parsed with _f138_ below 1.1 turns on _f437d_ for the
										// rest of the load. "1.0" sets it; "1.1" or an unparsable
										// value leaves it as it was. The root start tag comes
										// before its sections, so later branches that test _f437d_
										// see the result.
										if (double.TryParse(template_version, NumberStyles.Float, _f138_, out double d) && d < 1.1)
											_f437d_ = true;
									}
								}
							}
							else
								SkipElement();

							continue;
						}

						if (input.NodeType == XmlNodeType.EndElement)
							break;
					}
				}
				catch
				{
				}

				if (filename != null)
				{
					input.Close();
					input = null;
				}
			}
			catch
			{
			}

			// With no project section, no component and no symbol, the load fails; a project
			// section alone still yields an empty circuit.
			if (!project_found && components.Count < 1 && symbol_library.Count < 1)
				return null;

			FTCircuit circuit1 = new FTCircuit(_f132f_);
			circuit1.creator_version = creator_version;
			circuit1._f2ed6_ = creation_time;

			// A document with symbols but no components becomes one component that shows the first
			// symbol's graphics, and its connectors are pointed back at it.
			if (components.Count < 1 && symbol_library.Count > 0)
			{
				FTComponent c = new FTComponent(FTObject.ObjectType.Component);
				c.GraphProps = symbol_library[0];
				components.Add(c);
				foreach (FTConnector con in c.GetAllConnectors(connector_buffer))
					con.component = c;
			}

			circuit1.Components = components;
			FTCircuit.RepairGroupLinks(components);

			try
			{
				// This binds text displays to the component they belong to. The text shows either
				// "designation.attribute", where the attribute id is preferred over its name, or
				// the designation with the DotObjectID suffix.
				foreach(ComponentTextDisplay ctd in components_text_displays)
				{
					// _f4a09_ finds the text component by its XML ident; a text display whose
					// component was not read is skipped.
					FTComponent tdc = _f4a09_(components_by_xml_id, ctd.id);

					if(tdc != null)
					{
						// Binding through attached_object also keeps the text out of the
						// hidden-component removal further down, which only takes unattached
						// components.
						tdc.attached_object = ctd.comp;

						if (tdc.GraphProps.text_box == null)
							tdc.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();

						if (ctd.attrib != null)
						{
							ctd.attrib._f3970_ = tdc;

							try
							{
								// For designation K1 and an attribute with an empty id and the
								// name Voltage, the link name is K1.Voltage; a non-empty id takes
								// the name's place.
								tdc.GraphProps.text_box.LinkNames = new string[] { ctd.comp.designation + "." + (ctd.attrib.id != null && ctd.attrib.id.Length > 0 ? ctd.attrib.id : ctd.attrib.name) };
								tdc.GraphProps.text_box.LinkIds = new long[] { ctd.attrib.ID };
							}
							catch
							{
							}
						}
						else
						{
							ctd.comp._f34ef_ = tdc;

							try
							{
								tdc.GraphProps.text_box.LinkNames = new string[] { ctd.comp.designation + FTConst.DotObjectID };
								tdc.GraphProps.text_box.LinkIds = new long[] { ctd.comp.ID };
							}
							catch
							{
							}
						}
					}
				}
			}
			catch
			{
			}

			try
			{
				// Connector texts get the link name made of component designation, connector
				// designation and DotObjectID. No text box is created here, so for a text without
				// one, the inner catch leaves the binding without link names.
				foreach (ConnectorTextDisplay ctd in cons_text_displays)
				{
					FTComponent tdc = _f4a09_(components_by_xml_id, ctd.id);

					if (tdc != null)
					{
						tdc.attached_object = ctd.con;
						ctd.con._f3a9a_ = tdc;

						try
						{
							tdc.GraphProps.text_box.LinkNames = new string[] { ctd.con.component.designation + "." + ctd.con.designation + FTConst.DotObjectID };
							tdc.GraphProps.text_box.LinkIds = new long[] { ctd.con.ID };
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

			try
			{
				foreach (LineTextDisplay ltd in lines_text_displays)
				{
					// Only lines created by a connect element can be bound, because the lookup
					// uses lines_by_xml_ids with the display's value reference.
					FTComponent tdc = _f4a09_(components_by_xml_id, ltd.id);

					if (tdc != null && lines_by_xml_ids.ContainsKey(ltd.value_ref))
					{
						FTLine line = lines_by_xml_ids[ltd.value_ref];

						tdc.attached_object = line;

						if (ltd.attrib != null)
						{
							ltd.attrib._f3970_ = tdc;

							try
							{
								tdc.GraphProps.text_box.LinkNames = new string[] { line.designation + "." + (ltd.attrib.id != null && ltd.attrib.id.Length > 0 ? ltd.attrib.id : ltd.attrib.name) };
								tdc.GraphProps.text_box.LinkIds = new long[] { ltd.attrib.ID };
							}
							catch
							{
							}
						}
						else
						{
							line._f34ef_ = tdc;

							try
							{
								// This reads the line resolved just above.
								tdc.GraphProps.text_box.LinkNames = new string[] { line.designation + FTConst.DotObjectID };
								tdc.GraphProps.text_box.LinkIds = new long[] { line.ID };
							}
							catch
							{
							}
						}
					}
				}
			}
			catch
			{
			}

			// Each group entry binds the member to its group through attached_object and appends
			// it to the group's _f3a4a_ list, created on first use; unknown member ids are
			// skipped.
			foreach (ComponentGroupEntry cgrp in components_groups)
			{
				try
				{
					FTComponent member_comp = _f4a09_(components_by_xml_id, cgrp.id);

					if (member_comp != null)
					{
						member_comp.attached_object = cgrp.comp;

						if (cgrp.comp._f3a4a_ == null)
							cgrp.comp._f3a4a_ = new List<FTComponent>();

						cgrp.comp._f3a4a_.Add(member_comp);
					}
				}
				catch
				{
				}
			}

			// With _f4882_ set, text link ids, _f34d7_._f14d8_ and _f9de_ are looked up as file
			// ids and replaced by the runtime ID of the matching component; values without a match
			// stay as read.
			if (_f4882_)
			{
				foreach (FTComponent c in components)
				{
					try
					{
						if (c.GraphProps.text_box != null && c.GraphProps.text_box.LinkIds != null)
						{
							for(int i = 0; i < c.GraphProps.text_box.LinkIds.Length; i++)
							{
								long id = c.GraphProps.text_box.LinkIds[i];
								FTComponent c2 = _f4a09_(components_by_xml_id, id);

								if (c2 != null)
								{
									c.GraphProps.text_box.LinkIds[i] = c2.ID;
								}
							}
						}
					}
					catch
					{
					}

					try
					{
						if (c._f34d7_._f14d8_ > 0)
						{
							long id = c._f34d7_._f14d8_;
							FTComponent c3 = _f4a09_(components_by_xml_id, id);

							if (c3 != null)
							{
								c._f34d7_._f14d8_ = c3.ID;
							}
						}
					}
					catch
					{
					}

					try
					{
						if (c._f9de_ > 0)
						{
							long id = c._f9de_;
							FTComponent c3 = _f4a09_(components_by_xml_id, id);

							if (c3 != null)
							{
								c._f9de_ = c3.ID;
							}
						}
					}
					catch
					{
					}
				}
			}

			foreach (FTComponent c in components)
			{
				// component_size holds the component's rotation and is tested with _f4083_ below.
				double component_size = c.GraphProps.rotation;

				foreach (FTConnector con in c.GetAllConnectors(connector_buffer))
				{
					try
					{
						// _f3a98_._f3a7c_ holds a component id from the file. When it names
						// another component without _f3965_, the first visible reference connector
						// with the same non-empty designation supplies the component ID and
						// connector ID; if none matches, the values stay. When the target is
						// missing, is the connector's own component, or has _f3965_, both ids
						// become 0 unless _f4881_ or _f4882_ is set.
						if (con._f3a98_ != null && con._f3a98_._f3a7c_ > 0)
						{
							FTComponent com = _f4a09_(components_by_xml_id, con._f3a98_._f3a7c_);

							if (com != null && con.component.ID != com.ID && !com._f3965_)
							{
								foreach (FTConnector c2 in com.GetVisibleReferenceConnectors())
								{
									if (!string.IsNullOrEmpty(con.designation) && !string.IsNullOrEmpty(c2.designation) && con.designation == c2.designation)
									{
										con._f3a98_._f3a7c_ = com.ID;
										con._f3a98_._f110e_ = c2.ID;
										break;
									}
								}
							}
							else if (!_f4881_ && !_f4882_)
							{
								con._f3a98_._f3a7c_ = con._f3a98_._f110e_ = 0;
							}
						}

						try
						{
							// When both the component rotation and the connector's _f3a8c_ pass
							// FTCompare._f4083_, a connector text of class Text gives the
							// connector its rotation.
							if (FTCompare._f4083_(component_size) && FTCompare._f4083_(con.GraphProps._f3a8c_) && con._f3a9a_ != null && con._f3a9a_ != null)
							{
								FTComponent txt = con._f3a9a_;

								if (txt.ClassType == FTObject.ObjectType.Text)
								{
									con.GraphProps._f3a8c_ = txt.GraphProps.rotation;
								}
							}
						}
						catch
						{
						}
					}
					catch
					{
					}
				}
			}

			foreach (FTComponent c in components)
			{
				// Start and end references of _e165_ components, written as component ident, dot,
				// connector ident, are resolved to connector IDs in _f110e_. A reference that
				// cannot be resolved leaves the stored ID unchanged, and a missing TerminalInfo is
				// created first.
				if (c.ClassType == FTObject.ObjectType._e165_)
				{
					if(c._e165_ == null)
						c._e165_ = new FTComponent.TerminalInfo();

					string start_ref = c._e165_._f34fe_._f34fa_;

					if(!string.IsNullOrEmpty(start_ref))
					{
						string[] start_tokens = start_ref.Split(new char[] { '.' });

						if (start_tokens.Length > 1)
						{
							FTComponent c2 = _f4a09_(components_by_xml_id, start_tokens[0]);

							if (c2 != null)
							{
								string start_connector_name = start_ref.Substring(start_ref.IndexOf('.') + 1);
								FTConnector c3 = c2.FindConnectorByIdent(start_connector_name);

								if(c3 != null)
									c._e165_._f34fe_._f110e_ = c3.ID;
							}
						}
					}

					string end_ref = c._e165_._f34ff_._f34fa_;

					if (!string.IsNullOrEmpty(end_ref))
					{
						string[] end_tokens = end_ref.Split(new char[] { '.' });

						if (end_tokens.Length > 1)
						{
							FTComponent c2 = _f4a09_(components_by_xml_id, end_tokens[0]);

							if (c2 != null)
							{
								string end_connector_name = end_ref.Substring(end_ref.IndexOf('.') + 1);
								FTConnector c3 = c2.FindConnectorByIdent(end_connector_name);

								if (c3 != null)
									c._e165_._f34ff_._f110e_ = c3.ID;
							}
						}
					}
				}
			}

			foreach (FTComponent c in components)
			{
				// Terminal entries on terminal strips: a matching file id becomes the runtime ID,
				// and one without a match is negated unless _f4881_ or _f4882_ is set, so 17
				// becomes -17.
				if (c.ClassType == FTObject.ObjectType.TerminalStrip && c.TerminalStrip != null && c.TerminalStrip.terminals != null)
				{
					foreach (FTComponent.TerminalStripInfo.TerminalEntry terminal in c.TerminalStrip.terminals)
					{
						FTComponent c2 = _f4a09_(components_by_xml_id, terminal._fd4a_);

						if (c2 != null)
						{
							terminal._fd4a_ = c2.ID;
						}
						else if (!_f4881_ && !_f4882_)
						{
							terminal._fd4a_ = -terminal._fd4a_;
						}
					}
				}
			}

			foreach (FTComponent c in components)
			{
				if (c.ClassType == FTObject.ObjectType._e16e_ && c.GraphProps._e16e_ != null && c.GraphProps._e16e_.components != null)
				{
					foreach (FTCircuit.StateDiagramData.DiagramComponent entry in c.GraphProps._e16e_.components)
					{
						// State-diagram entries store the number of an XML ident written as O plus
						// that number, so 5 is looked up as O5. An entry that is not positive or
						// not found is reset to 0 unless _f4881_ or _f4882_ is set.
						if (entry._f23d_ > 0 && components_by_xml_id.ContainsKey("O" + entry._f23d_.ToString()))
						{
							FTComponent c2 = _f4a09_(components_by_xml_id, "O" + entry._f23d_.ToString());

							if (c2 != null)
							{
								entry._f23d_ = c2.ID;
							}
						}
						else if (!_f4881_ && !_f4882_)
						{
							entry._f23d_ = 0;
						}
					}
				}
			}

			foreach (FTComponent cc in components)
			{
				// component_group_ids maps a component's ID to its group's XML id. The link is
				// only made when the group has is_logo_box or is_grafcet_plc set.
				if (component_group_ids.ContainsKey(cc.ID))
				{
					long l = component_group_ids[cc.ID];
					FTComponent c = _f4a09_(components_by_xml_id, l);

					if (c != null)
					{
						if (c.is_logo_box || c.is_grafcet_plc)
						{
							cc._f397e_ = c;

							if (c._f397b_ == null)
								c._f397b_ = new List<FTComponent>();

							c._f397b_.Add(cc);
						}
					}
				}
			}

			foreach (FTComponent c in components)
			{
				try
				{
					if (c._f3a3c_ != null && !string.IsNullOrEmpty(c._f3a3c_._f52a_))
					{
						string kind = c._f3a3c_._f52a_;

						// For symbol kinds with one of these suffixes, hidden electric-label
						// connectors are scanned in order. When an earlier hidden label has no
						// _f3a98_ and a later one has, the earlier label is removed. At most one
						// is removed per component, and the break ends the enumeration right after
						// RemoveConnector changes the connectors.
						if (kind.EndsWith("-contact") || kind.EndsWith("solenoid-coil") || kind.EndsWith("2d-socket") || kind.EndsWith("solenoid-valve-coil"))
						{
							FTConnector previous_label = null;

							foreach (FTConnector con in c.GetAllConnectors(connector_buffer))
							{
								if (con.ConnectionType == FTObject.SymbolType.ElectricLabel && !con.GraphProps.visible)
								{
									if (previous_label != null && previous_label._f3a98_ == null && con._f3a98_ != null)
									{
										c.RemoveConnector(previous_label);
										break;
									}

									previous_label = con;
								}
							}
						}
					}
				}
				catch
				{
				}
			}

			foreach (FTComponent c in components)
			{
				try
				{
					// Layer-0 linked texts with a single link name that contains .%Page drop
					// everything up to that dot, so K1.%Page becomes %Page.
					if (c.GraphProps.layer == 0 && c.ClassType == FTObject.ObjectType.Text && c.GraphProps.text_box != null && c.GraphProps.text_box.IsLinkedText
						&& c.GraphProps.text_box.LinkNames != null && c.GraphProps.text_box.LinkNames.Length == 1
						&& !string.IsNullOrEmpty(c.GraphProps.text_box.LinkNames[0]) && c.GraphProps.text_box.LinkNames[0].Contains(".%Page"))
					{
						string reference = c.GraphProps.text_box.LinkNames[0];
						c.GraphProps.text_box.LinkNames[0] = reference.Substring(reference.IndexOf(".%Page") + 1);
					}
				}
				catch
				{
				}
			}

			foreach (FTComponent c in components)
			{
				try
				{
					// A positive _f397a_ is an owner id from the file. A found owner takes the
					// component through _f35ae_; otherwise the id is cleared to 0, so the removal
					// steps below do not search for that owner.
					if (c._f397a_ > 0)
					{
						FTComponent owner = _f4a09_(components_by_xml_id, c._f397a_);

						if (owner != null)
							owner._f35ae_(c);
						else
							c._f397a_ = 0;
					}
				}
				catch
				{
				}
			}

			foreach (FTComponent c in components)
			{
				try
				{
					// Measuring channels resolve their three connector names through
					// FindConnectorByName into IDs, with 0 for a name not found. Fewer than three
					// names throw and leave ConnectorIDs as it was.
					if (c.ClassType == FTObject.ObjectType._e16f_)
					{
						FTComponent.MeasuringChannelInfo refs = c._e16f_;

						if (refs != null)
						{
							FTConnector con1 = FindConnectorByName(refs.ConnectorNames[0], components_by_xml_id);
							FTConnector con2 = FindConnectorByName(refs.ConnectorNames[1], components_by_xml_id);
							FTConnector con3 = FindConnectorByName(refs.ConnectorNames[2], components_by_xml_id);

							refs.ConnectorIDs = new long[] { con1 != null ? con1.ID : 0, con2 != null ? con2.ID : 0, con3 != null ? con3.ID : 0 };
						}
					}
				}
				catch
				{
				}
			}

			// Failure models apply only when standards were read. The info is copied, and a
			// read-only model sets _f14_, the same flag the age check near the end can set.
			if (fault_settings != null && fault_settings.Standards != null)
			{
				circuit1._f2da8_ = fault_settings.Info;

				if (fault_settings.ReadOnly)
					circuit1._f14_ = true;

				foreach (ProjectSettings.FailureModels.FailureStandard fault_group in fault_settings.Standards)
				{
					foreach (ProjectSettings.FailureModels.FailureStandard.FailureModel entry in fault_group.Components)
					{
						// Each entry id is tried first as a component XML id, then through _f4a0a_
						// as a line reference in lines_by_xml_ids. The entry then holds that
						// runtime ID, or 0, and is skipped when neither matches.
						FTComponent entry_component = _f4a09_(components_by_xml_id, entry.ID);
						FTLine entry_line = null;

						if (entry_component != null)
						{
							entry.ID = entry_component.ID;
						}
						else
						{
							entry_line = _f4a0a_(lines_by_xml_ids, entry.ID);
							entry.ID = entry_line != null ? entry_line.ID : 0;
						}

						if (entry_component == null && entry_line == null)
							continue;

						try
						{
							if (entry_component != null && entry_component._f34d1_ != null && entry_component._f34d1_.Parameter != null)
							{
								foreach (FTKB.KBClass.FTParameter component_parameter in entry_component._f34d1_.Parameter.Values)
								{
									// Each parameter whose name contains _err is cloned into the
									// entry. A name already in KnowledgeBaseEntries makes Add
									// throw, which ends this copy step for the entry at the catch.
									if (component_parameter.name.Contains("_err"))
									{
										if (entry.KnowledgeBaseEntries == null)
											entry.KnowledgeBaseEntries = new Dictionary<string, FTKB.KBClass.FTParameter>();

										entry.KnowledgeBaseEntries.Add(component_parameter.name, component_parameter.Clone());
									}
								}
							}

							if (entry_line != null && entry_line._f34d1_ != null && entry_line._f34d1_.Parameter != null)
							{
								foreach (FTKB.KBClass.FTParameter line_parameter in entry_line._f34d1_.Parameter.Values)
								{
									if (line_parameter.name.Contains("_err"))
									{
										if (entry.KnowledgeBaseEntries == null)
											entry.KnowledgeBaseEntries = new Dictionary<string, FTKB.KBClass.FTParameter>();

										entry.KnowledgeBaseEntries.Add(line_parameter.name, line_parameter.Clone());
									}
								}
							}
						}
						catch
						{
						}

						// Stored property values then override those copies. Each value is parsed
						// into a clone of the parameter with the same ident, by its type, with
						// reals using _f138_ and the property's unit, and stored by name; 0.5 on a
						// real parameter gives 0.5 in that unit. A value that fails to parse, or
						// an unknown ident, skips only that property.
						if (entry.Properties != null && entry.Properties.Count > 0)
						{
							foreach (ProjectSettings.FailureModels.FailureStandard.FailureModel.FailureValue fault_value in entry.Properties)
							{
								try
								{
									FTKB.KBClass.FTParameter template = entry_component != null ? entry_component._f34d1_._f1641_(fault_value.ident) : entry_line._f34d1_._f1641_(fault_value.ident);

									if (template != null)
									{
										FTKB.KBClass.FTParameter fault_parameter = template.Clone();

										if (fault_parameter is FTKB.KBClass.FTParameterReal)
											fault_parameter.SetValue(double.Parse(fault_value.value, _f138_), fault_value.unit);

										if (fault_parameter is FTKB.KBClass.FTParameterInt)
											fault_parameter.SetValue(int.Parse(fault_value.value), fault_value.unit);

										if (fault_parameter is FTKB.KBClass.FTParameterBool)
											fault_parameter.SetValue(bool.Parse(fault_value.value));

										if (fault_parameter is FTKB.KBClass.FTParameterString)
											fault_parameter.SetValue(fault_value.value);

										if (entry.KnowledgeBaseEntries == null)
											entry.KnowledgeBaseEntries = new Dictionary<string, FTKB.KBClass.FTParameter>();

										entry.KnowledgeBaseEntries[fault_parameter.name] = fault_parameter;
									}
								}
								catch
								{
								}
							}
						}
					}
				}
			}

			if (!string.IsNullOrEmpty(background.frame_data))
			{
				// Background-image values inside text tags of the frame XML that name a binary
				// resource are replaced by its file path, and unknown values are written back
				// unchanged. Without RegexOptions.Singleline, the text tag and the attribute must
				// be on one line to match.
				background.frame_data = Regex.Replace(background.frame_data, "(?<pre>\\<text.*?background-image=\")(?<bin>.*?)\"", (Match match) =>
				{
					string resource_id = match.Groups["bin"].Value;
					string resource_path = file_resources.ContainsKey(resource_id) ? file_resources[resource_id] : resource_id;

					return match.Groups["pre"].Value + resource_path + "\"";
				});
			}

			// For an indicator layer holding one primitive of kind _e19c_: when the base layer has
			// exactly two primitives and one of them is an _e19c_ whose colour ColorIsBlack accepts,
			// that primitive is dropped from the base layer and the indicator's primitive is set
			// to black. Returns true only when this split was done.
			bool SplitIndicatorLayer(FTComponent indicator_component, string not_broken_layer, string indicator_layer)
			{
				try
				{
					FTComponent.ComponentGraphics.LayerInfo not_broken = indicator_component.GraphProps.GetLayer(not_broken_layer);

					if (not_broken != null)
					{
						FTComponent.ComponentGraphics.LayerInfo indicator = indicator_component.GraphProps.GetLayer(indicator_layer);

						if (indicator != null)
						{
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] indicator_prims = indicator._f37e1_;

							if (indicator_prims.Length == 1 && indicator_prims[0]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_)
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] not_broken_prims = not_broken._f37e1_;

								if (not_broken_prims.Length == 2)
								{
									// Base primitives [A, B] with A of kind _e19c_ and black: A is
									// dropped, the base keeps B at index 1 - k, and the
									// indicator's primitive becomes black.
									for (int k = 0; k < 2; k++)
									{
										if (not_broken_prims[k]._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ && FTCompare.ColorIsBlack(not_broken_prims[k]._f2e82_))
										{
											not_broken._f37e4_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { not_broken_prims[1 - k] });
											indicator_prims[0]._f2e82_ = Color.Black;
											indicator._f37e4_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { indicator_prims[0] });
											return true;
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

				return false;
			}

			foreach (FTComponent c in components)
			{
				if (c.ClassType == FTObject.ObjectType._e16b_ && c._e16b_ != null && c._e16b_.cables != null)
				{
					// The wire-count attribute is set from _e16b_.Count. Each cable's component id
					// is then mapped like terminal entries: found ids become runtime IDs, and the
					// others are negated unless _f4881_ or _f4882_ is set.
					c.SetAttribute(FTConst.LabelNumberOfWires, c._e16b_.Count.ToString(), c._f3519_(FTConst.LabelNumberOfWires));

					foreach (FTComponent.HarnessInfo.HarnessCable cable in c._e16b_.cables)
					{
						FTComponent c2 = _f4a09_(components_by_xml_id, cable._fd4a_);

						if (c2 != null)
						{
							cable._fd4a_ = c2.ID;
						}
						else if (!_f4881_ && !_f4882_)
						{
							cable._fd4a_ = -cable._fd4a_;
						}
					}
				}
			}

			foreach (FTComponent c in components)
			{
				// Wire data is reached through each connector's line, so a line seen from both
				// ends is resolved twice with the same result. A reference whose component is
				// missing becomes 0 unless _f4881_ or _f4882_ is set; a found component without
				// that connector leaves the stored ID.
				foreach (FTConnector con in c.GetAllConnectors(connector_buffer))
				{
					if (con.line != null && con.line.Wire != null)
					{
						FTLine wire_line = con.line;
						string start_ref = wire_line.Wire._f34fe_._f34fa_;

						if (!string.IsNullOrEmpty(start_ref))
						{
							string[] start_tokens = start_ref.Split(new char[] { '.' });

							if (start_tokens.Length > 1)
							{
								FTComponent start_component = _f4a09_(components_by_xml_id, start_tokens[0]);

								if (start_component != null)
								{
									FTConnector start_connector = start_component.FindConnectorByIdent(start_ref.Substring(start_ref.IndexOf('.') + 1));

									if (start_connector != null)
										wire_line.Wire._f34fe_._f110e_ = start_connector.ID;
								}
								else if (!_f4881_ && !_f4882_)
								{
									wire_line.Wire._f34fe_._f110e_ = 0;
								}
							}
						}

						string end_ref = wire_line.Wire._f34ff_._f34fa_;

						if (!string.IsNullOrEmpty(end_ref))
						{
							string[] end_tokens = end_ref.Split(new char[] { '.' });

							if (end_tokens.Length > 1)
							{
								FTComponent end_component = _f4a09_(components_by_xml_id, end_tokens[0]);

								if (end_component != null)
								{
									FTConnector end_connector = end_component.FindConnectorByIdent(end_ref.Substring(end_ref.IndexOf('.') + 1));

									if (end_connector != null)
										wire_line.Wire._f34ff_._f110e_ = end_connector.ID;
								}
								else if (!_f4881_ && !_f4882_)
								{
									wire_line.Wire._f34ff_._f110e_ = 0;
								}
							}
						}
					}
				}
			}

			// Hidden components that are not bound to an owner and are neither terminal strips nor
			// _e16b_ are removed. They are collected first because components cannot change while
			// it is enumerated; each is also taken out of its group parent and its owner's _f3979_
			// list.
			FTCircuit.ComponentList<FTComponent> hidden_components = new FTCircuit.ComponentList<FTComponent>();

			foreach (FTComponent c in components)
			{
				if (!c.GraphProps.visible && c.attached_object == null && c.ClassType != FTObject.ObjectType.TerminalStrip && c.ClassType != FTObject.ObjectType._e16b_)
					hidden_components.Add(c);
			}

			foreach (FTComponent c in hidden_components)
			{
				if (c.GroupParent != null && c.GroupParent.group_members != null)
					c.GroupParent.group_members.Remove(c);

				if (c._f397a_ > 0)
				{
					FTComponent owner = circuit1.FindComponent(c._f397a_);

					if (owner != null && owner._f3979_ != null)
						owner._f3979_.Remove(c);
				}

				components.Remove(c);
			}

			// _f2f49_ records that DetachEmptyOperandTexts reported a change.
			if (FTCircuit.DetachEmptyOperandTexts(components))
				circuit1._f2f49_ = true;

			foreach (FTComponent c in components)
			{
				// _e164_ components whose _f351b_ result for PotentialDesignation is positive get
				// _f35c2_ set.
				if (c.ClassType == FTObject.ObjectType._e164_ && c._f351b_(FTConst.PotentialDesignation) > 0)
					c._f35c2_ = true;
			}

			foreach (FTComponent c in components)
			{
				try
				{
					// For components with this fixed symbol name and _f3a50_ equal to 1, each
					// connector with exactly one linked connector of a different connection type
					// takes over that type.
					if (c.DKI != null && c.DKI.sym_name == "900002" && c._f3a50_ == 1)
					{
						foreach (FTConnector con in c.GetAllConnectors())
						{
							List<FTConnector> linked = con._f3aab_(components);

							if (linked != null && linked.Count == 1 && linked[0].ConnectionType != con.ConnectionType)
								con.ConnectionType = linked[0].ConnectionType;
						}
					}
				}
				catch
				{
				}
			}

			foreach (FTComponent c in components)
			{
				if (c._f34d1_ != null && c._f34d1_.MoName != null)
				{
					// Directional valves, recognised by a model-name prefix, get a fixed symbol
					// name and kind. Each connector gets AssignFunction, and end caps CAP_ARROW2
					// on line and _e19c_ primitives become CAP_ARROW1. The layer pass sits inside
					// the connector loop, so it repeats per connector but changes nothing after
					// the first run, and a valve without connectors keeps its caps.
					if (c._f34d1_.MoName.StartsWith("Pneu.DirectionalValve.") || c._f34d1_.MoName.StartsWith("Hyd.DirectionalValve."))
					{
						c.DKI.sym_name = "CONFDV";

						if (c._f3a3c_ == null)
							c._f3a3c_ = new FTComponent.SymbolData();

						c._f3a3c_._f52a_ = "directional-valve";

						foreach (FTConnector con in c.GetAllConnectors(connector_buffer))
						{
							con.AssignFunction();

							foreach (FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] prims = layer._f37e1_;

								if (prims != null && prims.Length != 0)
								{
									// Updated primitives are collected into a new array that
									// replaces the layer's primitives through _f37e4_ only when a
									// cap changed.
									FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] new_prims = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[prims.Length];
									bool modified = false;

									for (int i = 0; i < prims.Length; i++)
									{
										FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim = prims[i];

										if (prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line || prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_)
										{
											if (prim._f3527_ == LineEndCap.CAP_ARROW2)
											{
												prim._f3527_ = LineEndCap.CAP_ARROW1;
												modified = true;
											}

											if (prim._f3528_ == LineEndCap.CAP_ARROW2)
											{
												prim._f3528_ = LineEndCap.CAP_ARROW1;
												modified = true;
											}
										}

										new_prims[i] = prim;
									}

									if (modified)
										layer._f37e4_(new_prims);
								}
							}
						}
					}
				}
			}

			foreach (FTComponent c in components)
			{
				if (c.is_pneumatic_cylinder || c.is_hydraulic_cylinder)
				{
					// Cylinders keep an existing symbol name and get the cylinder kind.
					if (string.IsNullOrEmpty(c.DKI.sym_name))
						c.DKI.sym_name = "CONFCYL";

					if (c._f3a3c_ == null)
						c._f3a3c_ = new FTComponent.SymbolData();

					c._f3a3c_._f52a_ = "cylinder";

					try
					{
						double piston_diameter;
						double rod_diameter;

						// When both diameters can be read, the areas are derived: d_piston 0.02
						// and d_rod 0.01 give A_piston = 0.02 x 0.02 / 4 x pi ≈ 3.14e-4 and A_ring
						// = 3.14e-4 - 7.85e-5 ≈ 2.36e-4, in the square of the diameters' unit.
						if (c._f34d1_._f395e_("d_piston", out piston_diameter) && c._f34d1_._f395e_("d_rod", out rod_diameter))
						{
							double piston_area = piston_diameter * piston_diameter / 4.0 * Math.PI;
							double rod_area = rod_diameter * rod_diameter / 4.0 * Math.PI;

							c._f34d1_.SetParameterValue("A_piston", piston_area);
							c._f34d1_.SetParameterValue("A_ring", piston_area - rod_area);
						}
					}
					catch
					{
					}
				}
			}

			// For one fixed creator value, each connector's _f2e1f_ is set from its name.
			if (creator_app == "SwitchConfigurator")
			{
				foreach (FTComponent c in components)
				{
					foreach (FTConnector con in c.GetAllConnectors())
						con._f2e1f_ = con.name;
				}
			}

			try
			{
				// Each dock moves the second component by the difference of the two connector
				// centres so con2 lands on con1: centres (10,5) and (7,5) move comp2 by (3,0), and
				// equal centres move nothing.
				foreach (ComponentDock dock in docks)
				{
					PointD center1 = dock.con1.Center;
					PointD center2 = dock.con2.Center;

					if (center1.X != center2.X || center1.Y != center2.Y)
						dock.comp2.UpdatePosition(center1.X - center2.X, center1.Y - center2.Y);
				}
			}
			catch
			{
			}

			circuit1.file_name = filename;

			// The file's last write time is kept as a UTC file time; stream input leaves it unset.
			if (filename != null && File.Exists(filename))
				circuit1._f1e62_ = File.GetLastWriteTimeUtc(filename).ToFileTime();

			// The settings collected while reading are copied onto the circuit in one block.
			circuit1.basic_unit = plot_scale_factor;
			circuit1._f2eea_ = plot_unit_length;
			circuit1._f2eeb_ = plot_visible;
			circuit1._f2ee6_ = drawing_packages_visibility;
			circuit1._f2ee7_ = terminals_visible;
			circuit1._f2dda_ = layers_visible;
			circuit1._f2dd9_ = layers;
			circuit1._f22fb_ = plotter_driver;
			circuit1._f22fc_ = printer_driver;
			circuit1._f22fd_ = background_file;
			circuit1._f2ed9_ = display_filter;
			circuit1._f2db2_ = grid_visible;
			circuit1._f2db5_ = border_visible;
			circuit1._f2db7_ = border_visibility_linked;
			circuit1._f2db9_ = element_visibility;
			circuit1._f2dbc_ = electric_label_visibility;
			circuit1._f26b1_ = def_page_border;
			circuit1._f2dbd_ = min_area;
			circuit1.drawing_frame = background;
			circuit1.designation_format = designation_format;
			circuit1._f1292_ = embedded_ref;
			circuit1._f1294_ = relative_ref;
			circuit1._f1293_ = absolute_ref;
			circuit1._f2dd0_ = cables_visible;
			circuit1._f2dd1_ = symbol_voltages_visible;
			circuit1._f22f9_ = ftsim_ip;
			circuit1._f2585_ = ftsim_compute;
			circuit1._f2edb_ = page_division;

			// When the page division read equals a fresh PageDivisionData, its scales are
			// recomputed from the page border's pixel size and orientation.
			if (FTCompare.SymbolPageFramesEqual(page_division, new PageDivisionData()))
				circuit1._f2edb_.ResetScaleValues(def_page_border.WidthPx, def_page_border.HeightPx, def_page_border.landscape);

			if (!string.IsNullOrEmpty(evaluation_xml))
				circuit1._f2dbe_ = evaluation_xml;

			if (custom_attributes.Count > 0)
				circuit1.UserAttributes = custom_attributes;

			// Description and confidential text are assigned even when empty, as their defaults
			// are; comment, document number and revision only replace the circuit values when
			// non-empty.
			if (description != null)
				circuit1.description = description;

			if (!string.IsNullOrEmpty(comment))
				circuit1._f2ed5_ = comment;

			if (confidential != null)
				circuit1._f2e30_ = confidential;

			if (!string.IsNullOrEmpty(document_nr))
				circuit1.object_ref_name = document_nr;

			if (!string.IsNullOrEmpty(revision_index))
				circuit1._f2dae_ = revision_index;

			circuit1.object_ref_id = document_id;
			circuit1.DrawingLayers = drawing_layers;

			if (component_parameter_sets.Count > 0)
				circuit1._f2e48_ = component_parameter_sets;

			if (parts_list_settings != null)
				circuit1.PartsListSettings = parts_list_settings;

			// Two list passes with the worker follow; the second is skipped for one creator value,
			// and _f3261_ runs on the result in both cases.
			circuit1.Components = FTCircuit._f32c3_(circuit1.Components, worker);

			if (creator_app != "Symbol Editor")
				circuit1.Components = FTCircuit._f32be_(circuit1.Components, worker);

			FTCircuit._f3261_(circuit1.Components, null);

			FTCircuit.ComponentList<FTComponent> empty_groups = new FTCircuit.ComponentList<FTComponent>();

			foreach (FTComponent c in circuit1.Components)
			{
				// A group of type _e166_ whose extent passes _f4083_ counts as empty when no
				// member has a layer with a primitive; the group and all its members are then
				// removed. The inner break only leaves the layer loop, but is_empty stays false
				// once cleared.
				if (c.ClassType == FTObject.ObjectType._e166_ && FTCompare._f4083_(c.GraphProps.extent))
				{
					bool is_empty = true;

					foreach (FTComponent child in c._f39a1_)
					{
						if (child.GraphProps.Layers != null && child.GraphProps.Layers.Length != 0)
						{
							foreach (FTComponent.ComponentGraphics.LayerInfo layer in child.GraphProps.Layers)
							{
								if (layer.get_prim_count > 0)
								{
									is_empty = false;
									break;
								}
							}
						}
					}

					if (is_empty)
					{
						empty_groups.Add(c);
						empty_groups.AddRange(c._f39a1_);
					}
				}
			}

			foreach (FTComponent c in empty_groups)
			{
				if (c.GroupParent != null && c.GroupParent.group_members != null)
					c.GroupParent.group_members.Remove(c);

				if (c._f397a_ > 0)
				{
					FTComponent owner = circuit1.FindComponent(c._f397a_);

					if (owner != null && owner._f3979_ != null)
						owner._f3979_.Remove(c);
				}

				circuit1.Components.Remove(c);
			}

			try
			{
				// Only for stream input whose description starts with one of three prefixes. When
				// exactly one top-level, unattached Component or _e16a_ exists and it has no
				// symbol name, it gets the description minus its first character and becomes a
				// Component, so ~EN_X gives EN_X. A second candidate clears single_symbol and
				// nothing changes.
				if (filename == null && circuit1.description != null)
				{
					if (circuit1.description.StartsWith("~0099") || circuit1.description.StartsWith("~EN_") || circuit1.description.StartsWith("~2"))
					{
						FTComponent single_symbol = null;

						foreach (FTComponent c in circuit1.Components)
						{
							if (c.GroupParent == null && (c.ClassType == FTObject.ObjectType.Component || c.ClassType == FTObject.ObjectType._e16a_) && c.attached_object == null)
							{
								if (single_symbol != null)
								{
									single_symbol = null;
									break;
								}

								single_symbol = c;
							}
						}

						if (single_symbol != null && string.IsNullOrEmpty(single_symbol.DKI.sym_name))
						{
							single_symbol.DKI.sym_name = circuit1.description.Substring(1);
							single_symbol.ClassType = FTObject.ObjectType.Component;
						}
					}
				}
			}
			catch
			{
			}

			try
			{
				foreach (FTComponent c in circuit1.Components)
				{
					// Plain texts with _f3677_ set have _f3641_ applied, unless the first text
					// line contains a fixed phrase, which only clears _f3677_.
					if (c.GraphProps.text_box != null && c.GraphProps.text_box.text_type == 0 && !c._f399d_().is_cross_reference_object && c.GraphProps.text_box._f3677_)
					{
						try
						{
							if (c.GraphProps.text_box.TextLines != null && c.GraphProps.text_box.TextLines.Length != 0 && c.GraphProps.text_box.TextLines[0].Contains("Northwind Foundation"))
								c.GraphProps.text_box._f3677_ = false;
							else
								c.GraphProps._f3641_();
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

			try
			{
				foreach (FTComponent c in circuit1.Components)
				{
					// Line ends take the _f397e_ of the first connected component that has one.
					if (c.ClassType == FTObject.ObjectType.LineEnd)
					{
						try
						{
							foreach (FTConnector con in c.GetAllConnectors())
							{
								if (con.connection != null && con.connection.component != null && con.connection.component._f397e_ != null)
								{
									c._f397e_ = con.connection.component._f397e_;
									break;
								}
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

			try
			{
				foreach (FTComponent csg in circuit1.Components)
				{
					// The plain indicator pair is tried first. The green pair is only tried when
					// the plain pair was not split and the red pair was; a split of the plain pair
					// skips both colour pairs.
					if (csg._f34d1_ != null && csg._f34d1_.MoName != null && csg._f34d1_.MoName.ToUpper().Contains("LED")
						&& !SplitIndicatorLayer(csg, "NotBroken", "Indicator") && SplitIndicatorLayer(csg, "NotBrokenRed", "IndicatorRed"))
					{
						SplitIndicatorLayer(csg, "NotBrokenGreen", "IndicatorGreen");
					}
				}
			}
			catch
			{
			}

			FTCircuit._f2db8_ connector_text_visibility = circuit1._f2db9_;

			foreach (FTComponent c in circuit1.Components)
			{
				if(c.attached_object != null && c.attached_object is FTConnector)
				{
					c.GraphProps.flag1 = c.GraphProps.visible;
					// The original visibility of connector texts is kept in flag1. The element
					// visibility setting then decides: All shows every text, Individual keeps each
					// text's own visibility, and any other value hides them.
					c.GraphProps.visible = connector_text_visibility == FTCircuit._f2db8_.All || (connector_text_visibility == FTCircuit._f2db8_.Individual && c.GraphProps.flag1);
				}
			}

			if (_f488d_)
			{
				// With _f488d_ set, RemapLinkedIds runs once the component set is final.
				RemapLinkedIds(circuit1);
			}

			foreach (FTComponent c in circuit1.Components)
			{
				// Components with _f3993_ and an owner in _f397e_ lose _f3993_ and their user and
				// DKI attributes when a child has one of two fixed model names.
				if (c._f3993_ == true && c._f397e_ != null)
				{
					try
					{
						foreach (FTComponent child in c._f39a1_)
						{
							if (child._f34d1_ != null)
							{
								if (child._f34d1_.MoName == "Digital.Logo.Switch" || child._f34d1_.MoName == "Digital.Logo.OutputQ")
								{
									c._f3993_ = false;
									c.UserAttributes = null;
									c.DKI.Attributes = null;
									break;
								}
							}
						}
					}
					catch
					{
					}
				}
			}

			foreach (FTComponent c in circuit1.Components)
			{
				// Text bindings to components that have is_named_root_obj set are removed in both
				// directions.
				if (c.IsLinkedText && c.attached_object != null && c.attached_object is FTComponent && ((FTComponent)c.attached_object).is_named_root_obj)
				{
					try
					{
						((FTComponent)c.attached_object)._f34ef_ = null;
						c.GraphProps.text_box.IsLinkedText = false;
						c.GraphProps.text_box.LinkNames = null;
						c.attached_object = null;
					}
					catch
					{
					}
				}
			}

			foreach (FTComponent circuit_component in circuit1.Components)
			{
				// A non-empty DKI part number and description are mirrored into attributes through
				// SetAttribute.
				if (!string.IsNullOrEmpty(circuit_component.DKI.part_nr))
					circuit_component.SetAttribute(FTConst.DKIPartNumber, circuit_component.DKI.part_nr, circuit_component._f3519_(FTConst.DKIPartNumber));

				if (!string.IsNullOrEmpty(circuit_component.DKI.description))
					circuit_component.SetAttribute(FTConst.DKIDescription, circuit_component.DKI.description, circuit_component._f3519_(FTConst.DKIDescription));
			}

			bool components_changed = false;

			// _f3216_ runs unless _f4886_ is set; SetChangedFlag follows in both cases.
			if (!_f4886_)
				FTCircuit._f3216_(circuit1.Components, circuit1, ref components_changed, null);

			circuit1.SetChangedFlag();

			if (SharedResources._f2daa_)
			{
				// With SharedResources._f2daa_, a circuit created more than 120 days ago gets
				// _f14_: a creation date 200 days back sets it, while a file without a creation
				// date counts as created now.
				if (DateTime.Now.Subtract(circuit1._f2ed6_).TotalDays > 120.0)
					circuit1._f14_ = true;
			}

			// The password from the callback at the start is only kept for file input.
			if (password != null && filename != null)
				circuit1.password = password;

			if(_f437d_)
			{
				// Only with _f437d_: ImportedCircuitLayout gets the component list, the collected
				// connector links and the instance's attributeLabels and designationLabels.
				ImportedCircuitLayout extension = new ImportedCircuitLayout();
				extension.LayOutImportedCircuit(components, connector_links, circuit1, attributeLabels, designationLabels, _f132f_);
			}

			// For one creator below a fixed version, layer reference points are multiplied by
			// basic_unit, so 10 with basic_unit 2.0 becomes 20.
			if (creator_app == "Symbol Editor" && FTCompare.CompareVersionString(creator_version, "1.6.21.0") < 0)
			{
				foreach (FTComponent c in circuit1.Components)
				{
					foreach (FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers)
					{
						layer.reference_x *= circuit1.basic_unit;
						layer.reference_y *= circuit1.basic_unit;
					}
				}
			}

			try
			{
				// One creator below a fixed version whose circuit needs a knowledge-base version
				// above 6 is rejected with null after all the work above; an exception in this
				// check lets the load continue.
				if (creator_app == "FluidSIM" && FTCompare.CompareVersionString(creator_version, "5.1.0.3") < 0 && circuit1.GetRequiredKBVersion(_f132f_) > 6)
					return null;
			}
			catch
			{
			}

			foreach (FTComponent c in components)
			{
				try
				{
					foreach (FTConnector con in c.GetAllConnectors(connector_buffer))
					{
						// Connectors flagged _f3a9d_ get a flow marker scaled by basic_unit and
						// lose the flag, so the marker is added once.
						if (con._f3a9d_)
						{
							con._f3a9d_ = false;
							con.AddFlowMarker(circuit1.basic_unit, false);
						}
					}
				}
				catch
				{
				}
			}

			foreach (FTComponent c in components)
			{
				try
				{
					// For groups with _f3993_, members and a marker scale of 1 by 1, a common
					// scale is derived from non-text members. scale_x starts at 0; while it passes
					// _f4083_ the member's _f247_ is taken, and after that a member failing
					// _f3bf1_ against it sets both scales to 1 and stops. scale_y works the same
					// way with _f248_.
					if (c._f3993_ && c.GraphProps.marker_scale_width == 1 && c.GraphProps.marker_scale_height == 1 && c.group_members != null)
					{
						double scale_x = 0;
						double scale_y = 0;

						foreach (FTComponent ch in c._f39a1_)
						{
							if (ch.ClassType != FTObject.ObjectType.Text)
							{
								if (FTCompare._f4083_(scale_x))
								{
									scale_x = ch.GraphProps._f247_;
								}
								else if (!FTCompare._f3bf1_(scale_x, ch.GraphProps._f247_))
								{
									scale_x = scale_y = 1;
									break;
								}

								if (FTCompare._f4083_(scale_y))
								{
									scale_y = ch.GraphProps._f248_;
								}
								else if (!FTCompare._f3bf1_(scale_y, ch.GraphProps._f248_))
								{
									scale_x = scale_y = 1;
									break;
								}
							}
						}

						c.GraphProps.marker_scale_width = scale_x;
						c.GraphProps.marker_scale_height = scale_y;
					}
				}
				catch
				{
				}
			}

			// _f2dc7_ is set to the inverse of _f2f3d_ as it stands at return.
			circuit1._f2dc7_ = !circuit1._f2f3d_;
			return circuit1;
		}
	}
}
