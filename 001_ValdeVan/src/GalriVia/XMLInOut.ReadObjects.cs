using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace GalriVia
{
    // The readers of a drawing's objects: one placed object with everything the writer
    // WriteComponent (XMLInOut_Export.cs) puts into its element, the parts-list settings (writer WritePartsListSettings)
    // and the fault settings (writer WriteFailureModels). Each reads back what its writer writes, under the
    // same names and with the same defaults; what the writer leaves out keeps the value of a new
    // object.
    public partial class XMLInOut
    {
        /// <summary>
        /// Reads the object element the reader stands on (component, text-box, group, macro,
        /// table, parts-list, terminal, terminal-strip, cable, cable-bundle, dimension, func-diag,
        /// state-diag or virtual-meter) with its children, and returns the new object; child
        /// objects nested in it are read the same way and become its group members. Every object
        /// read is added to components and registered in components_by_xml_id under its ident
        /// ("O" and the id it was saved with). References to other objects are only recorded here
        /// (components_text_displays, components_groups, component_group_ids and the ids kept in the
        /// object) and resolved by the caller once all objects are read. The reader ends on the
        /// element's end tag (or stays on it when it is empty). Returns null when the element has no
        /// attributes.
        /// </summary>
        private FTComponent ReadObject(Dictionary<string, FTComponent.ComponentGraphics> loaded_symbols,
            Dictionary<string, string> symbols,
            Dictionary<string, string> connector_sets,
            Dictionary<string, FTComponent.ComponentModelInfo._c1ba_> picture_data,
            Dictionary<string, FTComponent> components_by_xml_id,
            FTCircuit.ComponentList<FTComponent> components,
            List<ComponentTextDisplay> components_text_displays,
            List<ComponentGroupEntry> components_groups,
            Dictionary<long, long> component_group_ids,
            Dictionary<string, FTCircuit> sym_lib_graphics,
            Dictionary<string, string> file_resources,
            Dictionary<string, string> symbol_coll_xml)
        {
            if (input == null || !input.HasAttributes)
                return null;

            string element = input.Name;
            bool empty = input.IsEmptyElement;

            // The object type follows from the element name, as the writer chose it.
            FTObject.ObjectType type = FTObject.ObjectType.Component;
            if (element == TagPartsList) type = FTObject.ObjectType._ec8_;
            else if (element == TagTable) type = FTObject.ObjectType.Table;
            else if (element == TagTerminal) type = FTObject.ObjectType._e165_;
            else if (element == TagTerminalStrip) type = FTObject.ObjectType.TerminalStrip;
            else if (element == TagCableBundle) type = FTObject.ObjectType._e16b_;
            else if (element == TagCable) type = FTObject.ObjectType.Cable;
            else if (element == TagTextBox) type = FTObject.ObjectType.Text;
            else if (element == TagGroup || element == TagMacro) type = FTObject.ObjectType._e166_;
            else if (element == TagDimension) type = FTObject.ObjectType._e16c_;
            else if (element == TagFuncDiag) type = FTObject.ObjectType._e16d_;
            else if (element == TagStateDiag) type = FTObject.ObjectType._e16e_;
            else if (element == TagVirtualMeter) type = FTObject.ObjectType._e16f_;

            string mo_name = ReadStringAttribute(TagObjectRef, null);
            string switch_path = ReadStringAttribute(TagStyle, null);
            if (element == TagComponent)
            {
                // Multi-pin objects are told by their model name; a component element with a
                // switch-path style is a tri-connector (the writer writes the style only for those).
                if (!string.IsNullOrEmpty(mo_name))
                    type = FTObject.GetStructTypeUsingEplanMultiPinName(mo_name);
                if (!string.IsNullOrEmpty(switch_path))
                    type = FTObject.ObjectType._e164_;
            }

            FTComponent comp = new FTComponent(type);
            FTComponent.ComponentGraphics symbol_graphics = null;

            try
            {
                string xml_id = ReadStringAttribute(TagIdent, "");
                long file_id = 0;
                if (xml_id.Length > 1 && xml_id[0] == 'O')
                    long.TryParse(xml_id.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out file_id);
                if (_f4881_ && file_id > 0)
                    comp.ID = file_id;

                if (element == TagMacro)
                    comp._f3993_ = true;
                if (type == FTObject.ObjectType._e166_)
                    comp._f3997_ = ReadBoolAttribute(TagIsTable, false);

                // The symbol the object shows; a copy per object, with its connectors tied to it.
                string symbol_ref = ReadStringAttribute(TagSymbolRef, null);
                if (!string.IsNullOrEmpty(symbol_ref) && loaded_symbols != null && loaded_symbols.TryGetValue(symbol_ref, out symbol_graphics) && symbol_graphics != null)
                    CopySymbolGraphics(comp, symbol_graphics);

                comp.GraphProps.origin.X = ReadDoubleAttribute(TagX1, comp.GraphProps.origin.X);
                comp.GraphProps.origin.Y = ReadDoubleAttribute(TagY1, comp.GraphProps.origin.Y);
                comp.GraphProps.extent.Width = ReadDoubleAttribute(TagWidth, comp.GraphProps.extent.Width);
                comp.GraphProps.extent.Height = ReadDoubleAttribute(TagHeight, comp.GraphProps.extent.Height);
                // Texts of connectors keep their own visibility; the caller moves it there once
                // the owner is known.
                comp.GraphProps.visible = ReadBoolAttribute(TagVisible, true);
                comp.GraphProps._f403_ = ReadBoolAttribute(TagShowContactNumber, false);
                if (ReadBoolAttribute(TagSelected, false))
                    comp.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
                comp.GraphProps.zLocation = ReadZLocationAttribute(TagZLocation, FTComponent.ComponentGraphics.ZLocation.Symbols);
                comp.GraphProps.styleFlags = (FTComponent.ComponentGraphics.StyleFlags)ReadIntAttribute(TagLayoutFlags, (int)comp.GraphProps.styleFlags);

                comp._f9de_ = ReadLongAttribute(TagPrimaryRef, comp._f9de_);
                comp._f1d2c_ = ReadStringAttribute(TagPrimaryObject, comp._f1d2c_);

                // Group members are named by the ids they were saved with; the caller links them.
                long[] member_ids = ReadLongArrayAttribute(TagRefLinks, null);
                if (member_ids != null && components_groups != null)
                {
                    foreach (long member_id in member_ids)
                        components_groups.Add(new ComponentGroupEntry(comp, member_id));
                }

                // A cross reference always carries its label attribute, possibly empty.
                string reference_label = ReadStringAttribute(TagReferenceLabel, null);
                if (reference_label != null)
                {
                    comp.is_cross_reference_object = true;
                    if (reference_label.Length > 0)
                        comp._f35c0_ = reference_label;
                    comp._f35c1_ = ReadBoolAttribute(TagDisplayBackRef, false);
                    comp._f3996_ = ReadBoolAttribute(TagDisplayRefLocation, false);
                }

                string fs4_name = ReadStringAttribute("fs4-name", null);
                if (!string.IsNullOrEmpty(fs4_name))
                    comp._f358e_ = fs4_name;
                if (_f4884_)
                {
                    string pic_name = ReadStringAttribute(TagPicName, null);
                    if (!string.IsNullOrEmpty(pic_name))
                        comp._f358e_ = pic_name;
                }

                // The model: its class in the knowledge base gives the parameters, which the
                // parameter elements below then set.
                if (!string.IsNullOrEmpty(mo_name))
                {
                    comp._f34d1_.MoName = mo_name;
                    FTKB.KBClass mo = _f132f_ != null ? _f132f_._f3e2e_(mo_name) : null;
                    if (mo != null)
                        comp._f34d1_.Parameter = mo.CopyParamList();
                }
                string model_ref = ReadStringAttribute(TagModelRef, null);
                if (!string.IsNullOrEmpty(model_ref) && picture_data != null && picture_data.ContainsKey(model_ref))
                    comp._f34d1_._f3936_ = picture_data[model_ref];

                comp.GraphProps._f247_ = ReadDoubleAttribute(TagScaleX, 1.0);
                comp.GraphProps._f248_ = ReadDoubleAttribute(TagScaleY, 1.0);
                comp.GraphProps.rotation = ReadDoubleAttribute(TagRotation, 0.0);
                if (comp._f3993_)
                {
                    comp.GraphProps.marker_scale_width = ReadDoubleAttribute(TagMacroScaleX, 1.0);
                    comp.GraphProps.marker_scale_height = ReadDoubleAttribute(TagMacroScaleY, 1.0);
                }

                long logo_box_id = ReadLongAttribute(TagLogoBoxRef, 0L);
                if (logo_box_id > 0 && component_group_ids != null)
                    component_group_ids[comp.ID] = logo_box_id;

                comp.GraphProps.color = ReadColorAttribute(TagColor, System.Drawing.Color.Transparent);

                // Objects with a text box: text-box, table and parts-list. The text itself is the
                // text of the symbol the writer made for it.
                if (type == FTObject.ObjectType.Text || type == FTObject.ObjectType.Table || type == FTObject.ObjectType._ec8_)
                {
                    FTComponent.ComponentGraphics.FTTextBox text_box = CreateObjectTextBox(symbol_graphics, type);
                    comp.GraphProps.text_box = text_box;

                    text_box.IsLinkedText = ReadBoolAttribute(TagIsLink, false);
                    if (text_box.IsLinkedText)
                    {
                        // A linked text: the symbol holds the link texts, the value attribute the
                        // resolved text. The ids are the saved ones; a project read maps them.
                        text_box.LinkNames = text_box.TextLines;
                        text_box.LinkIds = ReadLongArrayAttribute(TagLinkRefs, null);
                        string value = ReadStringAttribute(TagValue, null);
                        text_box.TextLines = value != null ? value.Split('\n') : null;
                        text_box.LinkIdLists = ReadLongArraysAttribute(TagMultiLinkRefs, null);
                        if (text_box.LinkIds != null)
                            link_mapping[comp] = (long[])text_box.LinkIds.Clone();
                    }
                    text_box._f2dd3_ = !ReadBoolAttribute(TagFrame, false) ? FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None : ReadTextFrameStyleAttribute("frame-type", FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect);
                    text_box._f3677_ = ReadBoolAttribute(TagAutoSize, true);
                    text_box.autoWrap = ReadBoolAttribute(TagAutoWrap, false);
                    comp._f397a_ = ReadLongAttribute(TagAnchorRef, 0L);
                }

                comp.GraphProps.layer = ReadIntAttribute(TagLayerRef, comp.GraphProps.layer);
                comp._f127b_ = ReadBoolAttribute(TagPartsList, true);
                if (type == FTObject.ObjectType._e164_ && switch_path != null)
                    comp.GraphProps._f22f3_ = ReadTriConStyleAttribute(TagStyle, comp.GraphProps._f22f3_);

                if (file_id > 0)
                    comp_id_mapping[file_id] = comp;
                if (xml_id.Length > 0 && components_by_xml_id != null)
                    components_by_xml_id[xml_id] = comp;
                if (components != null)
                    components.Add(comp);

                if (!empty)
                {
                    while (input.Read())
                    {
                        if (input.NodeType == XmlNodeType.Element)
                        {
                            string name = input.Name;
                            if (name == TagSection)
                            {
                                ReadSettingsSection(comp, ReadStringAttribute(TagType, ""), symbols, connector_sets);
                            }
                            else if (name == TagDisplayOptions)
                            {
                                if (input.HasAttributes)
                                {
                                    comp._f34d1_._f15b6_ = ReadBoolAttribute(TagName, false);
                                    comp._f34d1_._f3931_ = ReadBoolAttribute(TagVariable, true);
                                    comp._f34d1_._f15b8_ = ReadBoolAttribute(TagUnit, true);
                                }
                                SkipElement();
                            }
                            else if (name == TagParameter || name == TagConst || name == TagState || name == TagOutput || name == "static" || name == "VAR")
                            {
                                ReadParameter(comp._f34d1_);
                                SkipElement();
                            }
                            else if (name == TagTextId)
                            {
                                if (comp.GraphProps.text_box != null)
                                    comp.GraphProps.text_box._f367e_ = ReadStringArrayAttribute(TagText, null);
                                SkipElement();
                            }
                            else if (name == TagCustomLanguage)
                            {
                                if (comp.GraphProps.text_box != null)
                                    comp.GraphProps.text_box._f22fc_ = ReadStringAttribute(TagIdent, null);
                                SkipElement();
                            }
                            else if (name == TagDkiData || name == TagUserData || name == TagTerminalData)
                            {
                                // Key data, user data and the terminal block share one reader.
                                if (name == TagTerminalData && comp._e165_ == null)
                                    comp._e165_ = new FTComponent.TerminalInfo();
                                if (!input.IsEmptyElement)
                                    _f4941_(comp, components_text_displays, symbol_coll_xml);
                            }
                            else if (name == TagClassificationData)
                            {
                                comp._f3a3c_ = new FTComponent.SymbolData();
                                if (!input.IsEmptyElement)
                                    ReadLampSettings(comp);
                            }
                            else if (name == TagVirtualMeterData)
                            {
                                FTComponent.MeasuringChannelInfo meter = new FTComponent.MeasuringChannelInfo(null, FTObject.SymbolType.NA);
                                meter.ShowValue = ReadBoolAttribute(TagDisplayDescr, meter.ShowValue);
                                meter.ShowUnit = ReadBoolAttribute(TagDisplayUnit, meter.ShowUnit);
                                meter._f3a33_ = ReadBoolAttribute(TagDisplayVar, meter._f3a33_);
                                meter.AutoScale = ReadBoolAttribute(TagAutoFlowDirection, true);
                                meter.Selected = meter.AutoScale ? false : ReadBoolAttribute(TagReverseFlowDirection, false);
                                comp._e16f_ = meter;
                                if (!input.IsEmptyElement)
                                    ReadMeasuringSettings(meter, components_by_xml_id);
                            }
                            else if (name == TagTerminalStripData)
                            {
                                if (comp.TerminalStrip == null)
                                    comp.TerminalStrip = new FTComponent.TerminalStripInfo();
                                comp.TerminalStrip.terminals = input.IsEmptyElement ? new FTComponent.TerminalStripInfo.TerminalEntry[0] : ReadNetworkReferences();
                            }
                            else if (name == TagCableBundleData)
                            {
                                if (comp._e16b_ == null)
                                    comp._e16b_ = new FTComponent.HarnessInfo();
                                comp._e16b_.Count = ReadIntAttribute(TagWires, 1);
                                comp._e16b_.cables = input.IsEmptyElement ? new List<FTComponent.HarnessInfo.HarnessCable>() : XMLReadCables();
                            }
                            else if (name == TagCableData)
                            {
                                if (comp.Cable == null)
                                    comp.Cable = new FTComponent.CableInfo();
                                comp.Cable.Visible = ReadBoolAttribute(TagIsWiring, true);
                                if (!input.IsEmptyElement)
                                    ReadWires(comp.Cable);
                            }
                            else if (name == TagStateDiagData)
                            {
                                comp.GraphProps._e16e_ = ReadStateDiagram();
                            }
                            else if (name == TagEventHandlers)
                            {
                                if (!input.IsEmptyElement)
                                    ReadEventHandlers(comp);
                            }
                            else if (name == TagDiagramData)
                            {
                                if (!input.IsEmptyElement)
                                    ReadScript(comp);
                            }
                            else if (name == TagConnector)
                            {
                                ReadObjectConnector(comp);
                            }
                            else if (_f437d_ && name == "text-display")
                            {
                                if (!input.IsEmptyElement)
                                    ReadTextViews(comp, 8.0, 8.0);
                            }
                            else if (_f437d_ && name == "connectors")
                            {
                                if (!input.IsEmptyElement)
                                    ReadConnectorCategories(comp, components_text_displays);
                            }
                            else if (IsObjectElement(name))
                            {
                                // A group member, written inside its group.
                                FTComponent child = ReadObject(loaded_symbols, symbols, connector_sets, picture_data, components_by_xml_id, components, components_text_displays, components_groups, component_group_ids, sym_lib_graphics, file_resources, symbol_coll_xml);
                                if (child != null)
                                {
                                    child.GroupParent = comp;
                                    if (comp.group_members == null)
                                        comp.group_members = new FTCircuit.ComponentList<FTComponent>();
                                    comp.group_members.Add(child);
                                }
                                else
                                {
                                    SkipElement();
                                }
                            }
                            else
                            {
                                SkipElement();
                            }
                        }
                        else if (input.NodeType == XmlNodeType.EndElement)
                        {
                            break;
                        }
                    }
                }

                // An object whose symbol is not in the drawing takes it from the symbol library,
                // found by the symbol name of its key data.
                if (symbol_graphics == null && comp.GraphProps.text_box == null && sym_lib_graphics != null
                    && !string.IsNullOrEmpty(comp.DKI.sym_name) && sym_lib_graphics.TryGetValue(comp.DKI.sym_name, out FTCircuit lib)
                    && lib != null && lib.Components != null && lib.Components.Count > 0)
                {
                    FTComponent.ComponentGraphics placed = comp.GraphProps;
                    CopySymbolGraphics(comp, lib.Components[0].GraphProps);
                    comp.GraphProps.origin = placed.origin;
                    comp.GraphProps.extent = placed.extent;
                    comp.GraphProps.visible = placed.visible;
                    comp.GraphProps.state = placed.state;
                    comp.GraphProps.zLocation = placed.zLocation;
                    comp.GraphProps.styleFlags = placed.styleFlags;
                    comp.GraphProps._f247_ = placed._f247_;
                    comp.GraphProps._f248_ = placed._f248_;
                    comp.GraphProps.rotation = placed.rotation;
                    comp.GraphProps.color = placed.color;
                    comp.GraphProps.layer = placed.layer;
                }
            }
            catch
            {
                // A broken object keeps what was read; the rest of its element is skipped so the
                // caller goes on with the next one.
            }

            return comp;
        }

        /// <summary>
        /// Gives the object its own copy of the symbol graphics, with the connectors tied to it.
        /// </summary>
        private void CopySymbolGraphics(FTComponent comp, FTComponent.ComponentGraphics symbol_graphics)
        {
            comp.GraphProps = symbol_graphics.Clone(true, true);
            foreach (FTConnector con in comp.GetAllConnectors())
                con.component = comp;
        }

        /// <summary>
        /// The text box of a text-box, table or parts-list object, made from the text of the
        /// symbol the writer wrote for it (font, size, style, alignment, colours and lines); with
        /// no such text a new box with the default text font.
        /// </summary>
        private FTComponent.ComponentGraphics.FTTextBox CreateObjectTextBox(FTComponent.ComponentGraphics symbol_graphics, FTObject.ObjectType type)
        {
            FTComponent.ComponentGraphics.FTTextBox.TextType text_type = FTComponent.ComponentGraphics.FTTextBox.TextType.Normal;
            if (type == FTObject.ObjectType._ec8_)
                text_type = FTComponent.ComponentGraphics.FTTextBox.TextType._ec8_;

            if (symbol_graphics != null && symbol_graphics.Layers != null)
            {
                foreach (FTComponent.ComponentGraphics.LayerInfo layer in symbol_graphics.Layers)
                {
                    if (layer == null || layer._f37e1_ == null)
                        continue;
                    foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in layer._f37e1_)
                    {
                        if (prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text)
                        {
                            FTComponent.ComponentGraphics.FTTextBox box = new FTComponent.ComponentGraphics.FTTextBox(prim.TextLines, prim.font_name, prim.text_height, prim._f242_, 0.0, prim._f334b_, prim._f2ff8_, prim._f2ff7_, text_type);
                            box._f2e82_ = prim._f2e82_;
                            return box;
                        }
                    }
                }
            }

            FTComponent.ComponentGraphics.FTTextBox empty = new FTComponent.ComponentGraphics.FTTextBox();
            empty.text_type = text_type;
            if (text_type == FTComponent.ComponentGraphics.FTTextBox.TextType._ec8_)
                empty.PartsListSettings = new FTCircuit.PartsListConfiguration();
            return empty;
        }

        /// <summary>
        /// A settings section inside an object: the parts-list settings of a parts-list object
        /// ("settings") and the settings of the other tables, each read by its table reader.
        /// </summary>
        private void ReadSettingsSection(FTComponent comp, string section_type, Dictionary<string, string> flex_lists, Dictionary<string, string> static_tables)
        {
            FTComponent.ComponentGraphics.FTTextBox box = comp.GraphProps.text_box;
            if (box == null)
            {
                SkipElement();
                return;
            }

            bool read_ids = _f4881_ || _f4882_;
            if (section_type == TagSettings)
            {
                box.PartsListSettings = ReadPartsListSettings();
            }
            else if (section_type == TagTerminalAssignmentDiagram)
            {
                box.text_type = FTComponent.ComponentGraphics.FTTextBox.TextType.TerminalAssignmentDiagram;
                box.TerminalAssignmentDiagram = ReadComponentLabel(read_ids);
            }
            else if (section_type == TagCableMap)
            {
                box.text_type = FTComponent.ComponentGraphics.FTTextBox.TextType.CableMap;
                box.CableMap = ReadNamedLabel(read_ids);
            }
            else if (section_type == TagCableList)
            {
                box.text_type = FTComponent.ComponentGraphics.FTTextBox.TextType.CableList;
                box.CableList = ReadParameterLabel(read_ids);
            }
            else if (section_type == TagTubeList || section_type == TagWiringList)
            {
                box.text_type = section_type == TagTubeList ? FTComponent.ComponentGraphics.FTTextBox.TextType.HouseConnectionList : FTComponent.ComponentGraphics.FTTextBox.TextType.ConnectionList;
                box.ConnectionList = ReadTemplateParameterLabel(read_ids);
            }
            else if (section_type == TagSwitchingElementsTable)
            {
                box.text_type = FTComponent.ComponentGraphics.FTTextBox.TextType.SwitchingElementsTable;
                box.SwitchingElementsTable = ReadFontLabel(read_ids);
            }
            else if (section_type == TagFlexList)
            {
                box.IsFlexList = true;
                box.FlexList = ReadFlexListLabel(flex_lists, read_ids);
            }
            else if (section_type == TagStaticTable)
            {
                box._f3692_ = true;
                box.TableLink = ReadStaticTableLabel(static_tables, read_ids);
            }
            else
            {
                SkipElement();
            }
        }

        /// <summary>
        /// One parameter element (named by the parameter's kind) of an object: sets the value,
        /// unit, controller and OPC settings, validity and slider range of the model's parameter
        /// of that ident, as the parameter writer WriteParameter wrote them. An ident the model does not
        /// have is ignored. The reader stays on the element.
        /// </summary>
        private void ReadParameter(FTComponent.ComponentModelInfo model)
        {
            if (model == null || !input.HasAttributes)
                return;

            FTKB.KBClass.FTParameter p = model._f1641_(ReadStringAttribute(TagIdent, ""));
            if (p == null)
                return;

            string label_choice = ReadStringAttribute(TagLabel, null);
            if (!string.IsNullOrWhiteSpace(label_choice))
            {
                p.ControllerLabel = label_choice;
                p.ControllerMin = ReadDoubleAttribute(TagControllerMin, double.NaN);
                p.ControllerMax = ReadDoubleAttribute(TagControllerMax, double.NaN);
                p.ControllerIndex = ReadBoolAttribute(TagStepwiseControl, false) ? 1 : 0;
            }

            string label_text = ReadStringAttribute(TagAlias, null);
            if (!string.IsNullOrWhiteSpace(label_text))
                p.display_name = label_text;

            string server_name = ReadStringAttribute("opc-server-name", null);
            string server_url = ReadStringAttribute("opc-server-url", null);
            string server_var = ReadStringAttribute("opc-var", null);
            if (server_name != null || server_url != null || server_var != null)
            {
                p.opc = new FTKB.KBClass.FTParameter.OpcBinding(server_name, server_url, server_var,
                    ReadDoubleAttribute("opc-factor", 1.0), ReadDoubleAttribute("opc-offset", 0.0), ReadBoolAttribute("opc-active", true));
            }

            p.UseAlternateValue = !ReadBoolAttribute(TagValid, true);

            string unit = ReadStringAttribute(TagUnit, "");
            string value = ReadStringAttribute(TagValue, null);
            if (p is FTKB.KBClass.FTParameterReal)
            {
                // Boolean states are stored as True/False (the writer's rule for in/out states).
                if (value == "True" || value == "False")
                    p.SetValue(value == "True" ? 1.0 : 0.0);
                else if (value != null)
                    p.SetValue(ReadDoubleAttribute(TagValue, 0.0), unit);
                p.SetSliderMinValue(ReadDoubleAttribute(TagSliderMin, p._f5a1c_(unit)), unit);
                p.SetSliderMaxValue(ReadDoubleAttribute(TagSliderMax, p._f5a1d_(unit)), unit);
                string recommended = ReadStringAttribute("recommended", null);
                double alternate;
                if (recommended != null && double.TryParse(recommended, NumberStyles.Float, CultureInfo.InvariantCulture, out alternate))
                    ((FTKB.KBClass.FTParameterReal)p).SetAlternateValue(alternate, unit);
            }
            else if (value != null)
            {
                if (p is FTKB.KBClass.FTParameterInt)
                    p.SetValue(ReadIntAttribute(TagValue, 0), unit);
                else if (p is FTKB.KBClass.FTParameterBool)
                    p.SetValue(ReadBoolAttribute(TagValue, false));
                else if (p is FTKB.KBClass.FTParameterString)
                    p.SetValue(value);
            }
        }

        /// <summary>
        /// The state-diagram block (state-diag-data): colours, range, step and display switches,
        /// and its component entries.
        /// </summary>
        private FTCircuit.StateDiagramData ReadStateDiagram()
        {
            FTCircuit.StateDiagramData diagram = new FTCircuit.StateDiagramData();
            diagram.color = ReadColorAttribute(TagColor, diagram.color);
            diagram._f2e82_ = ReadColorAttribute(TagFillColor, diagram._f2e82_);
            diagram.start = ReadDoubleAttribute(TagStart, diagram.start);
            diagram.end = ReadDoubleAttribute(TagEnd, diagram.end);
            diagram._f2e83_ = ReadDoubleAttribute(TagRange, diagram._f2e83_);
            diagram.step = ReadDoubleAttribute(TagStep, diagram.step);
            diagram._f2e8a_ = ReadBoolAttribute(TagRegionalDecimalSeparator, false);
            diagram._f2e85_ = ReadBoolAttribute(TagAutoScroll, false);
            diagram._f161_ = ReadBoolAttribute(TagSkip, false);
            diagram._f2e8b_ = ReadBoolAttribute(TagDisplayDescr, false);
            diagram._f1414_ = ReadBoolAttribute(TagDisplayId, true);
            diagram._f2e8c_ = ReadBoolAttribute(TagDisplayQv, true);
            diagram.simInfo = ReadStringAttribute(TagFile, diagram.simInfo);
            if (!input.IsEmptyElement)
                ReadComponentEntries(diagram);
            return diagram;
        }

        /// <summary>
        /// A connector element of an object: finds the object's connector by its place in the
        /// symbol ("layer.number", counted from 1 in the layer), gives it the ident the writer made
        /// unique, the p/q display flags and its link properties.
        /// </summary>
        private void ReadObjectConnector(FTComponent comp)
        {
            FTConnector con = null;
            string place = ReadStringAttribute(TagConRef, null);
            if (!string.IsNullOrEmpty(place) && comp.GraphProps != null && comp.GraphProps.Layers != null)
            {
                int dot = place.LastIndexOf('.');
                int number;
                if (dot > 0 && int.TryParse(place.Substring(dot + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    string layer_name = place.Substring(0, dot);
                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in comp.GraphProps.Layers)
                    {
                        if (layer != null && layer.name == layer_name && layer.LayerConnectors != null && number >= 1 && number <= layer.LayerConnectors.Length)
                        {
                            con = layer.LayerConnectors[number - 1];
                            break;
                        }
                    }
                }
            }

            if (con == null)
            {
                SkipElement();
                return;
            }

            string ident = ReadStringAttribute(TagIdent, null);
            if (!string.IsNullOrEmpty(ident))
                con._f2e1f_ = ident;
            int p_q = ReadIntAttribute(TagDisplayValues, 0);
            con.show_p = (p_q & 1) != 0;
            con.show_q = (p_q & 2) != 0;

            if (input.IsEmptyElement)
                return;
            while (input.Read())
            {
                if (input.NodeType == XmlNodeType.Element)
                {
                    if (input.Name == TagLinkProps)
                    {
                        if (con._f3a98_ == null)
                            con._f3a98_ = new FTConnector.ConnectorLabelInfo();
                        // The writer leaves the position element out for the default (true).
                        con._f3a98_._f3a7e_ = true;
                        if (!input.IsEmptyElement)
                            ReadConnectorSettings(con);
                    }
                    else
                    {
                        SkipElement();
                    }
                }
                else if (input.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }

        /// <summary>Whether an element name is one the object reader ReadObject reads.</summary>
        private bool IsObjectElement(string name)
        {
            return name == TagComponent || name == TagTextBox || name == TagGroup || name == TagMacro || name == TagPartsList || name == TagTable
                || name == TagDimension || name == TagFuncDiag || name == TagTerminal || name == TagTerminalStrip || name == TagCable || name == TagCableBundle
                || name == TagStateDiag || name == TagVirtualMeter;
        }

        /// <summary>
        /// The parts-list settings (section of type parts-list or settings), as the writer WritePartsListSettings
        /// writes them: list and sort switches, the drawings listed, the table properties, the
        /// attribute columns with their widths and the page header. What is not written keeps the
        /// value of new settings. The reader ends on the section's end tag.
        /// </summary>
        private FTCircuit.PartsListConfiguration ReadPartsListSettings()
        {
            FTCircuit.PartsListConfiguration plist = new FTCircuit.PartsListConfiguration();

            plist.group_components = ReadBoolAttribute(TagAccumulatedList, plist.group_components);
            plist.natural_sort = ReadStringAttribute(TagSortMode, null) == TagNumber;
            plist.sort_column = ReadStringAttribute(TagSortedColumn, null);
            if (plist.sort_column != null)
                plist.descending = ReadStringAttribute(TagSortOrder, null) == TagDescending;
            plist.user_attribs_override_catalog_data = ReadBoolAttribute(TagUserAttribsOverrideCatalogData, true);
            // The file stores whether global objects are left out, the inverse of the list flag.
            plist.visible = !ReadBoolAttribute(TagExcludeGlobalObjects, false);

            if (input.IsEmptyElement)
                return plist;

            while (input.Read())
            {
                if (input.NodeType == XmlNodeType.Element)
                {
                    if (input.Name == TagCircuits)
                    {
                        // The drawings listed: all of them, or the file references (as the other
                        // lists read them).
                        if (input.HasAttributes && ReadStringAttribute(TagMode, "") == TagListAll)
                            plist._f2e6c_ = FTCircuit.PartsListConfiguration._f2e6b_._ec3_;
                        if (!input.IsEmptyElement && plist._f2e6c_ != FTCircuit.PartsListConfiguration._f2e6b_._ec3_)
                        {
                            List<string> keys = new List<string>();
                            List<long> vals = new List<long>();
                            plist._f2e6c_ = FTCircuit.PartsListConfiguration._f2e6b_._ec4_;
                            ReadParameters(keys, vals);
                            if (keys.Count > 0)
                                plist._f2e6e_ = keys;
                            if (vals.Count == keys.Count)
                                plist._f2e6d_ = vals;
                        }
                    }
                    else if (input.Name == TagProperties)
                    {
                        plist.font_name = ReadStringAttribute(TagFont, TagArial);
                        plist._f241_ = ReadDoubleAttribute(TagHeight, 10.0);
                        plist._f242_ = ReadFontStyleAttribute(TagStyle, System.Drawing.FontStyle.Regular);
                        plist._f243_ = ReadColorAttribute(TagColor, System.Drawing.Color.Black);
                        plist._f2638_ = ReadDoubleAttribute(TagLineSpace, 0.0);
                        plist._f2639_ = ReadDoubleAttribute(TagCellSpace, 0.0);
                        plist._f263a_ = ReadColorAttribute(TagGridColor, System.Drawing.Color.Black);
                        plist.header_bg_color = ReadColorAttribute(TagHeaderFillColor, System.Drawing.Color.LightGray);
                        plist._f263c_ = ReadBoolAttribute(TagRepeatHeader, true);
                        plist._f2eab_ = ReadBoolAttribute(TagFixedWidth, false);
                        plist._f1227_ = ReadIntAttribute(TagMaxLines, plist._f1227_);
                        string anchor = ReadStringAttribute(TagAnchor, "");
                        plist._f245_ = anchor.Contains(TagRight);
                        plist._f246_ = anchor.Contains(TagBottom);
                        SkipElement();
                    }
                    else if (input.Name == TagAttributes)
                    {
                        string mode = ReadStringAttribute(TagMode, null);
                        plist.connected_drawings = mode == TagListSelected ? FTCircuit.PartsListConfiguration._f2ea5_.ListSelectedAttribs : FTCircuit.PartsListConfiguration._f2ea5_.None;
                        if (!input.IsEmptyElement)
                        {
                            while (input.Read())
                            {
                                if (input.NodeType == XmlNodeType.Element)
                                {
                                    if (input.Name == TagAttribute)
                                    {
                                        string column = ReadStringAttribute(TagName, null);
                                        if (!string.IsNullOrEmpty(column))
                                        {
                                            // Hidden entries only keep the width of a column that is
                                            // not shown.
                                            if (ReadBoolAttribute(TagVisible, true))
                                            {
                                                if (plist.attrib_list == null)
                                                    plist.attrib_list = new List<string>();
                                                plist.attrib_list.Add(column);
                                            }
                                            int width = ReadIntAttribute(TagWidth, 0);
                                            if (width > 0)
                                            {
                                                if (plist.parts_list_column_width == null)
                                                    plist.parts_list_column_width = new Dictionary<string, int>();
                                                plist.parts_list_column_width[column] = width;
                                            }
                                        }
                                    }
                                    SkipElement();
                                }
                                else if (input.NodeType == XmlNodeType.EndElement)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else if (input.Name == TagPageHeader)
                    {
                        plist.title_lines = ReadStringArrayAttribute(TagText, plist.title_lines);
                        SkipElement();
                    }
                    else
                    {
                        SkipElement();
                    }
                }
                else if (input.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }
            return plist;
        }

        /// <summary>
        /// The fault settings (section of type failure-models), as the writer WriteFailureModels writes them:
        /// read-only, intact simulation, password and the selected configuration, then each
        /// failure configuration with its colours, repair mode and durations and the objects it
        /// fails (by saved id, with their fault values). The caller binds the ids to the objects.
        /// The reader ends on the section's end tag.
        /// </summary>
        private ProjectSettings.FailureModels ReadFailureModels()
        {
            ProjectSettings.FailureModels fm = new ProjectSettings.FailureModels();
            fm.ReadOnly = ReadBoolAttribute(TagReadOnly, false);
            fm.Enabled = ReadBoolAttribute(TagAllowIntactSimulation, true);
            fm.Password = ReadStringAttribute(TagPassword, null);
            fm.Info = ReadStringAttribute(TagDefault, fm.Info);

            if (input.IsEmptyElement)
                return fm;

            while (input.Read())
            {
                if (input.NodeType == XmlNodeType.Element)
                {
                    if (input.Name == TagFailureConfiguration)
                    {
                        ProjectSettings.FailureModels.FailureStandard fillins = new ProjectSettings.FailureModels.FailureStandard(ReadStringAttribute(TagTitle, ""));
                        fillins.Abbreviation = ReadStringAttribute(TagDescription, fillins.Abbreviation);
                        fillins.Comment = ReadStringAttribute(TagComment, fillins.Comment);
                        fillins.Visible = ReadBoolAttribute(TagVisible, true);
                        fillins.Active = ReadBoolAttribute(TagSuppressLineAnimation, true);
                        fillins.RepairedColor = ReadColorAttribute(TagIntactCol, fillins.RepairedColor);
                        fillins.PendingColor = ReadColorAttribute(TagDefectCol, fillins.PendingColor);
                        fillins.Mode = ReadRepairModeAttribute(TagRepairMode, fillins.Mode);
                        fillins.FirstDelaySeconds = ReadIntAttribute(TagDisplayRepairedDuration, -1);
                        fillins.SecondDelaySeconds = ReadIntAttribute(TagDisplayFalseDiagDuration, -1);
                        fm.Standards.Add(fillins);

                        if (!input.IsEmptyElement)
                        {
                            while (input.Read())
                            {
                                if (input.NodeType == XmlNodeType.Element)
                                {
                                    if (input.Name == TagComponentFailure)
                                    {
                                        ProjectSettings.FailureModels.FailureStandard.FailureModel document = new ProjectSettings.FailureModels.FailureStandard.FailureModel();
                                        string ident = ReadStringAttribute(TagIdent, "");
                                        long id;
                                        if (ident.StartsWith("O") && long.TryParse(ident.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                                            document.ID = id;
                                        document.Quantity = ReadIntAttribute(TagFailureCase, document.Quantity);
                                        fillins.Components.Add(document);

                                        // The fault values: one parameter element each; the caller
                                        // turns them into parameters of the failed object.
                                        if (!input.IsEmptyElement)
                                        {
                                            while (input.Read())
                                            {
                                                if (input.NodeType == XmlNodeType.Element)
                                                {
                                                    if (input.HasAttributes)
                                                    {
                                                        string param_ident = ReadStringAttribute(TagIdent, null);
                                                        string value = ReadStringAttribute(TagValue, null);
                                                        if (param_ident != null && value != null)
                                                        {
                                                            if (document.Properties == null)
                                                                document.Properties = new List<ProjectSettings.FailureModels.FailureStandard.FailureModel.FailureValue>();
                                                            document.Properties.Add(new ProjectSettings.FailureModels.FailureStandard.FailureModel.FailureValue(param_ident, value, ReadStringAttribute(TagUnit, "")));
                                                        }
                                                    }
                                                    SkipElement();
                                                }
                                                else if (input.NodeType == XmlNodeType.EndElement)
                                                {
                                                    break;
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
                                {
                                    break;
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
                {
                    break;
                }
            }
            return fm;
        }
    }
}
