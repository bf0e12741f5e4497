/*
 * Serialises a circuit's component tree to XML as part of the XMLInOut class. WriteComponent picks
 * an element tag from the component's object type and writes its geometry and display attributes.
 * Unless _f4884_ is set, it then adds nested elements for tables, display options, parameters, key
 * data, classification and type-specific data, user data, events and diagram tags. After those
 * come the component's connectors, written through _f4a55_, and its group members, written by
 * calling WriteComponent again. Table components with a static table link are written through
 * WriteStaticTable, and TextFrameStyleToString maps a frame style to its tag string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System;
using static GalriVia.FTKB;

namespace GalriVia
{
    public partial class XMLInOut
    {
        /// <summary>
        /// Writes a TableLink as a section element with element_name as its type and table_id as
        /// its list reference, plus a nested properties element. The max-lines value is written
        /// only when it differs from the value in a freshly built TableLinkInfo. The two anchor
        /// flags are merged into a single anchor attribute.
        /// </summary>
        private void WriteStaticTable(FTCircuit.TableLinkInfo atatic_table_data, string table_id, string element_name)
        {
            // This new instance is used only as the source of default values to compare against;
            // nothing from it is written.
            FTCircuit.TableLinkInfo defaults = new FTCircuit.TableLinkInfo();
            OpenElement(TagSection);
            WriteStringAttribute(TagType, element_name);
            WriteStringAttribute(TagListRef, table_id);

            OpenElement(TagProperties);

            if (atatic_table_data._f1227_ != defaults._f1227_)
            {
                WriteIntAttribute(TagMaxLines, atatic_table_data._f1227_);
            }

            // Both flags set give one combined value, the right and bottom tags joined by a comma
            // and a space. Only _f245_ gives the right tag, and only _f246_ gives the bottom tag.
            // With neither flag set, no anchor attribute is written at all.
            if (atatic_table_data._f245_ && atatic_table_data._f246_)
            {
                WriteStringAttribute(TagAnchor, TagRight + ", " + TagBottom);
            }
            else if (atatic_table_data._f245_)
            {
                WriteStringAttribute(TagAnchor, TagRight);
            }
            else if (atatic_table_data._f246_)
            {
                WriteStringAttribute(TagAnchor, TagBottom);
            }

            // This call closes the properties element, and the next call closes the section. Both
            // must stay in this order to match the two OpenElement calls above.
            output.WriteEndElement();
            output.WriteEndElement();
        }

        /// <summary>
        /// Writes one component as an XML element: its type-specific tag, its graphic attributes,
        /// and then, outside _f4884_ mode, its tables, key data, attributes, connectors and child
        /// components recursively. Most values are written only when they differ from their
        /// defaults. The maps supply text, table ids and connector indexes gathered by the caller.
        /// They may be null only where the code checks for null, so flext_list_map and
        /// static_table_map must be present for table objects. Without connector_index_map no
        /// connectors are written.
        /// </summary>
        private void WriteComponent(FTComponent component,
        Dictionary<FTComponent, string> text_map,
        Dictionary<FTComponent, string> mod_map,
        Dictionary<FTComponent, string> flext_list_map,
        Dictionary<FTComponent, string> static_table_map,
        Dictionary<long, int> connector_index_map,
        bool save_selection_flag)
        {


            // The branches are tested in order and the first match wins. The text-box test sits
            // after the cable case and before the _e166_ case. So a component of type _e166_,
            // _e16c_, _e16d_, _e16e_, _e16f_ or any unlisted type that has a text box is written
            // as a text box element instead. The earlier types keep their own tag even when they
            // have a text box.
            if (component.ClassType == FTObject.ObjectType._ec8_)
            {
                OpenElement(TagPartsList);
            }
            else if (component.ClassType == FTObject.ObjectType.Table)
            {
                OpenElement(TagTable);
            }
            else if (component.ClassType == FTObject.ObjectType._e165_)
            {
                OpenElement(TagTerminal);
            }
            else if (component.ClassType == FTObject.ObjectType.TerminalStrip)
            {
                OpenElement(TagTerminalStrip);
            }
            else if (component.ClassType == FTObject.ObjectType._e16b_)
            {
                OpenElement(TagCableBundle);
            }
            else if (component.ClassType == FTObject.ObjectType.Cable)
            {
                OpenElement(TagCable);
            }
            else if (component.GraphProps != null && component.GraphProps.text_box != null)
            {
                OpenElement(TagTextBox);
            }
            else if (component.ClassType == FTObject.ObjectType._e166_)
            {
                // _f3993_ chooses a macro element over a group element. The same flag later
                // enables the macro scale attributes and, for _e166_ components, the symbol, model
                // and text-box attributes.
                if (component._f3993_)
                {
                    OpenElement(TagMacro);
                }
                else
                {
                    OpenElement(TagGroup);
                }

                // The is-table flag is written only when _f3997_ is true; false leaves no
                // attribute.
                if (component._f3997_)
                {
                    WriteBoolAttribute(TagIsTable, true);
                }
            }
            else if (component.ClassType == FTObject.ObjectType._e16c_)
            {
                OpenElement(TagDimension);
            }
            else if (component.ClassType == FTObject.ObjectType._e16d_)
            {
                OpenElement(TagFuncDiag);
            }
            else if (component.ClassType == FTObject.ObjectType._e16e_)
            {
                OpenElement(TagStateDiag);
            }
            else if (component.ClassType == FTObject.ObjectType._e16f_)
            {
                OpenElement(TagVirtualMeter);
            }
            else
            {
                OpenElement(TagComponent);
            }
            try
            {
                // The identifier is the component ID with an "O" prefix, so ID 42 gives "O42". The
                // same prefix is used for the other object references written below: the display
                // reference, the state-diagram object reference, and the terminal, cable and wire
                // references.
                WriteStringAttribute(TagIdent, "O" + component.ID.ToString());

                // Position and size are always written. GraphProps is dereferenced here without a
                // check, so a component with null GraphProps throws, and the error passes to the
                // caller.
                WriteDoubleAttribute(TagX1, component.GraphProps.origin.X);
                WriteDoubleAttribute(TagY1, component.GraphProps.origin.Y);

                WriteDoubleAttribute(TagWidth, component.GraphProps.extent.Width);
                WriteDoubleAttribute(TagHeight, component.GraphProps.extent.Height);
                // When the parent is a connector, visibility comes from flag1 instead of the
                // general visible flag. Visible is the default, so an attribute appears only when
                // the element is hidden.
                if (component.attached_object != null && component.attached_object is FTConnector)
                {
                    if (!component.GraphProps.flag1)
                    {
                        WriteBoolAttribute(TagVisible, false);
                    }
                }
                else if (!component.GraphProps.visible)
                {
                    WriteBoolAttribute(TagVisible, false);
                }

                // The show-contact-number flag is written only when _f403_ is set.
                if (component.GraphProps._f403_)
                {
                    WriteBoolAttribute(TagShowContactNumber, true);
                }

                // Selection is recorded only when the caller asks for it, and then only for
                // components drawn in the Selected state. The same flag is passed on to
                // attributes, connectors and child components.
                if (save_selection_flag)
                {
                    if (component.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    {
                        WriteBoolAttribute(TagSelected, true);
                    }
                }

                // Symbols is the z location that is left out; any other location is written.
                if (component.GraphProps.zLocation != FTComponent.ComponentGraphics.ZLocation.Symbols)
                {
                    WriteZLocationAttribute(TagZLocation, component.GraphProps.zLocation);
                }

                // The style flags are written as the integer value of the enum, so a combination
                // of flags keeps all its bits in one number. None is left out.
                if (component.GraphProps.styleFlags != FTComponent.ComponentGraphics.StyleFlags.None)
                {
                    WriteIntAttribute(TagLayoutFlags, (int)component.GraphProps.styleFlags);
                }

                // A zero or negative reference counts as no reference and writes nothing.
                if (component._f9de_ > 0)
                {
                    WriteLongAttribute(TagPrimaryRef, component._f9de_);
                }

                if (component._f1d2c_ != null && component._f1d2c_.Length > 0)
                {
                    WriteStringAttribute(TagPrimaryObject, component._f1d2c_);
                }

                // Each linked object contributes its ID, in list order. An empty but non-null list
                // still reaches WriteLongArrayAttribute, with an empty array.
                if (component._f3a4a_ != null)
                {
                    long[] ids = new long[component._f3a4a_.Count];
                    for (int i = 0; i < ids.Length; i++)
                    {
                        ids[i] = component._f3a4a_[i].ID;
                    }
                    WriteLongArrayAttribute(TagRefLinks, ids);
                }


                // For a cross-reference object the reference label is always written, using an
                // empty string when _f35c0_ is null or empty, so every such object carries the
                // attribute. The back-reference and location display flags appear only when they
                // are true.
                if (component.is_cross_reference_object)
                {
                    if (!string.IsNullOrEmpty(component._f35c0_))
                    {
                        WriteStringAttribute(TagReferenceLabel, component._f35c0_);
                    }
                    else
                    {
                        WriteStringAttribute(TagReferenceLabel, "");
                    }

                    if (component._f35c1_)
                    {
                        WriteBoolAttribute(TagDisplayBackRef, component._f35c1_);
                    }
                    if (component._f3996_)
                    {
                        WriteBoolAttribute(TagDisplayRefLocation, component._f3996_);
                    }
                }

                // The attribute name "fs4-name" is a literal string, not a Tag constant. In
                // _f4884_ mode the same _f358e_ value is written a second time, as the picture
                // name, further down.
                if (!string.IsNullOrEmpty(component._f358e_))
                {
                    WriteStringAttribute("fs4-name", component._f358e_);
                }

                // The object reference is left out when MoName is null or empty.
                if (component._f34d1_.MoName != null && component._f34d1_.MoName.Length > 0)
                {
                    WriteStringAttribute(TagObjectRef, component._f34d1_.MoName);
                }

                // Each scale has 1 as the value that is left out, and rotation has 0. A value is
                // written only when FTCompare._f3bf1_ reports that it does not match that value.
                if (!FTCompare._f3bf1_(component.GraphProps._f247_, 1f))
                {
                    WriteDoubleAttribute(TagScaleX, component.GraphProps._f247_);
                }

                if (!FTCompare._f3bf1_(component.GraphProps._f248_, 1f))
                {
                    WriteDoubleAttribute(TagScaleY, component.GraphProps._f248_);
                }

                if (!FTCompare._f3bf1_(component.GraphProps.rotation, 0f))
                {
                    WriteDoubleAttribute(TagRotation, component.GraphProps.rotation);
                }

                // The macro scale factors are written only for components with _f3993_ set. For
                // every other component they are ignored whatever their value.
                if (component._f3993_)
                {
                    if (!FTCompare._f3bf1_(component.GraphProps.marker_scale_width, 1f))
                    {
                        WriteDoubleAttribute(TagMacroScaleX, component.GraphProps.marker_scale_width);
                    }

                    if (!FTCompare._f3bf1_(component.GraphProps.marker_scale_height, 1f))
                    {
                        WriteDoubleAttribute(TagMacroScaleY, component.GraphProps.marker_scale_height);
                    }
                }

                // The logo box is referenced by the ID of the linked object, written as a plain
                // number without the "O" prefix.
                if (component._f397e_ != null)
                {
                    WriteLongAttribute(TagLogoBoxRef, component._f397e_.ID);
                }

                // Transparent is the color that is left out. Any other color, as judged by
                // FTCompare.AreColorsSame, is written.
                if (!FTCompare.AreColorsSame(component.GraphProps.color, Color.Transparent))
                {
                    WriteColorAttribute(TagColor, component.GraphProps.color);
                }

                // Plain groups, meaning _e166_ without _f3993_, skip the symbol, model, text-box
                // and picture attributes in this block. All other components, macros included, get
                // them.
                if (component.ClassType != FTObject.ObjectType._e166_ || component._f3993_)
                {
                    // The maps are keyed by component. A component that is missing from a map, or
                    // that maps to an empty string, gets no reference attribute from it.
                    if (text_map != null && text_map.ContainsKey(component))
                    {
                        string text = text_map[component];
                        if (!string.IsNullOrEmpty(text))
                        {
                            WriteStringAttribute(TagSymbolRef, text);
                        }
                    }


                    if (mod_map != null && mod_map.ContainsKey(component))
                    {
                        string text = mod_map[component];
                        if (!string.IsNullOrEmpty(text))
                        {
                            WriteStringAttribute(TagModelRef, text);
                        }
                    }

                    if (component.GraphProps.text_box != null)
                    {
                        // Link attributes are written only for linked text. After the link flag
                        // come the link ids and then the text lines joined with "\n", so the lines
                        // "A" and "B" give "A\nB". Last come the multiple link id lists. An empty
                        // array counts the same as null and is left out.
                        if (component.GraphProps.text_box.IsLinkedText)
                        {
                            WriteBoolAttribute(TagIsLink, component.GraphProps.text_box.IsLinkedText);
                            if (component.GraphProps.text_box.LinkIds != null && component.GraphProps.text_box.LinkIds.Length != 0)
                            {
                                WriteLongArrayAttribute(TagLinkRefs, component.GraphProps.text_box.LinkIds);
                            }

                            if (component.GraphProps.text_box.TextLines != null && component.GraphProps.text_box.TextLines.Length != 0)
                            {
                                WriteStringAttribute(TagValue, string.Join("\n", component.GraphProps.text_box.TextLines));
                            }

                            if (component.GraphProps.text_box.LinkIdLists != null && component.GraphProps.text_box.LinkIdLists.Length != 0)
                            {
                                WriteLongArraysAttribute(TagMultiLinkRefs, component.GraphProps.text_box.LinkIdLists);
                            }
                        }

                        // The frame style is written for every text box. Auto size is written only
                        // when it is off, and auto wrap only when it is on.
                        WriteFrameStyle(component.GraphProps.text_box._f2dd3_);
                        if (!component.GraphProps.text_box._f3677_)
                        {
                            WriteBoolAttribute(TagAutoSize, component.GraphProps.text_box._f3677_);
                        }
                        if (component.GraphProps.text_box.autoWrap)
                        {
                            WriteBoolAttribute(TagAutoWrap, component.GraphProps.text_box.autoWrap);
                        }

                        // The anchor reference is written only for components that have a text box
                        // and a positive _f397a_.
                        if (component._f397a_ > 0)
                        {
                            WriteLongAttribute(TagAnchorRef, component._f397a_);
                        }
                    }

                    // The picture name is written only in _f4884_ mode, and only when _f358e_ is
                    // non-empty.
                    if (_f4884_ && component._f358e_ != null && component._f358e_.Length > 0)
                    {
                        WriteStringAttribute(TagPicName, component._f358e_);
                    }
                }

                // The layer is written for every component, whatever its value.
                WriteIntAttribute(TagLayerRef, component.GraphProps.layer);

                // In _f4884_ mode nothing after the layer is written. Connectors and group members
                // are also written inside this block, so in that mode the element holds only its
                // attributes and has no children.
                if (!_f4884_)
                {
                    // _f127b_ is written under the parts-list tag, and only when it is false. The
                    // same tag name is also used as the element name for _ec8_ components.
                    if (!component._f127b_)
                    {
                        WriteBoolAttribute(TagPartsList, component._f127b_);
                    }

                    // A style is written only for _e164_ components, and only when it is not
                    // Undefined.
                    if (component.ClassType == FTObject.ObjectType._e164_ && component.GraphProps._f22f3_ != FTComponent.ComponentGraphics.TriConStyle.Undefined)
                    {
                        WriteTriConStyleAttribute(TagStyle, component.GraphProps._f22f3_);
                    }

                    if (component.ClassType == FTObject.ObjectType._ec8_ && component.GraphProps.text_box != null && component.GraphProps.text_box.PartsListSettings != null)
                    {
                        WritePartsListSettings(component.GraphProps.text_box.PartsListSettings, TagSettings);
                    }

                    // The text_type checks pick at most one of the typed payloads. The flex list
                    // and static table depend on their own flags instead, so either can be written
                    // next to a typed payload. HouseConnectionList and ConnectionList both read
                    // the ConnectionList data but write it under different element names.
                    if (component.ClassType == FTObject.ObjectType.Table)
                    {
                        if (component.GraphProps.text_box != null && component.GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.TerminalAssignmentDiagram && component.GraphProps.text_box.TerminalAssignmentDiagram != null)
                        {
                            WriteTerminalAssignment(component.GraphProps.text_box.TerminalAssignmentDiagram, TagTerminalAssignmentDiagram);
                        }

                        if (component.GraphProps.text_box != null && component.GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.CableMap && component.GraphProps.text_box.CableMap != null)
                        {
                            WriteCableMap(component.GraphProps.text_box.CableMap, TagCableMap);
                        }

                        if (component.GraphProps.text_box != null && component.GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.CableList && component.GraphProps.text_box.CableList != null)
                        {
                            WriteCableList(component.GraphProps.text_box.CableList, TagCableList);
                        }

                        if (component.GraphProps.text_box != null && component.GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.HouseConnectionList && component.GraphProps.text_box.ConnectionList != null)
                        {
                            WriteConnectionList(component.GraphProps.text_box.ConnectionList, TagTubeList);
                        }

                        if (component.GraphProps.text_box != null && component.GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.ConnectionList && component.GraphProps.text_box.ConnectionList != null)
                        {
                            WriteConnectionList(component.GraphProps.text_box.ConnectionList, TagWiringList);
                        }

                        if (component.GraphProps.text_box != null && component.GraphProps.text_box.text_type == FTComponent.ComponentGraphics.FTTextBox.TextType.SwitchingElementsTable && component.GraphProps.text_box.SwitchingElementsTable != null)
                        {
                            WriteSwitchingTable(component.GraphProps.text_box.SwitchingElementsTable, TagSwitchingElementsTable);
                        }

                        // The id passed to WriteFlexList comes from flext_list_map. A flex list
                        // whose component is not a key in the map writes nothing.
                        if (component.GraphProps.text_box != null && component.GraphProps.text_box.IsFlexList && component.GraphProps.text_box.FlexList != null && flext_list_map.ContainsKey(component))
                        {
                            WriteFlexList(component.GraphProps.text_box.FlexList, flext_list_map[component], TagFlexList);
                        }

                        // A static table needs both _f3692_ and a TableLink. Its id comes from
                        // static_table_map, and a component missing from that map writes no static
                        // table.
                        if (component.GraphProps.text_box != null && component.GraphProps.text_box._f3692_ && component.GraphProps.text_box.TableLink != null && static_table_map.ContainsKey(component))
                        {
                            WriteStaticTable(component.GraphProps.text_box.TableLink, static_table_map[component], TagStaticTable);
                        }
                    }

                    // The display options element opens only when at least one of its flags is in
                    // the state that gets written: _f15b6_ true, _f3931_ false or _f15b8_ false.
                    // Inside the element, each flag appears only in that state.
                    if (component._f34d1_ != null)
                    {
                        if (component._f34d1_._f15b6_ || !component._f34d1_._f3931_ || !component._f34d1_._f15b8_)
                        {
                            OpenElement(TagDisplayOptions);
                            if (component._f34d1_._f15b6_)
                            {
                                WriteBoolAttribute(TagName, component._f34d1_._f15b6_);
                            }
                            if (!component._f34d1_._f3931_)
                            {
                                WriteBoolAttribute(TagVariable, component._f34d1_._f3931_);
                            }
                            if (!component._f34d1_._f15b8_)
                            {
                                WriteBoolAttribute(TagUnit, component._f34d1_._f15b8_);
                            }
                            output.WriteEndElement();
                        }
                    }

                    // This dereferences _f34d1_ outside the null check above. A null value throws
                    // here and the error passes to the caller.
                    if (component._f34d1_.Parameter != null)
                    {
                        // Parameters are written in the order that Parameter.Values enumerates
                        // them.
                        foreach (FTKB.KBClass.FTParameter parameter in component._f34d1_.Parameter.Values)
                        {
                            WriteParameter(parameter);
                        }
                    }

                    // The second text list is written only when it differs from TextLines. A copy
                    // identical to the main text is left out to keep the file small.
                    if (component.GraphProps.text_box != null && component.GraphProps.text_box._f367e_ != null && !FTCompare.StringArrayEqual(component.GraphProps.text_box.TextLines, component.GraphProps.text_box._f367e_))
                    {
                        OpenElement(TagTextId);
                        WriteLinesContent(TagText, component.GraphProps.text_box._f367e_);
                        output.WriteEndElement();
                    }

                    // _f22fc_ is written as the ident of a custom-language element when it is
                    // non-null.
                    if (component.GraphProps.text_box != null && component.GraphProps.text_box._f22fc_ != null)
                    {
                        OpenElement(TagCustomLanguage);
                        WriteStringAttribute(TagIdent, component.GraphProps.text_box._f22fc_);
                        output.WriteEndElement();
                    }

                    // The key data element is written when any of its text values is set or
                    // _f3a02_ is positive. It is always written for _e16c_, _e165_, TerminalStrip,
                    // Cable and _e16b_ components, even when none of those values is set.
                    if (component.designation != null || component.DKI.sym_name != null || component.DKI.domain != null ||
                            component.DKI.part_nr != null || component.DKI.description != null ||
                            component.DKI._f3a02_ > 0 ||
                            component.ClassType == FTObject.ObjectType._e16c_ || component.ClassType == FTObject.ObjectType._e165_ || component.ClassType == FTObject.ObjectType.TerminalStrip ||
                            component.ClassType == FTObject.ObjectType.Cable || component.ClassType == FTObject.ObjectType._e16b_)
                    {
                        OpenElement(TagDkiData);
                        // The symbol name, domain and part number each become a child element,
                        // with the text in a value attribute, and each is skipped when null or
                        // empty. The db source below is written whenever it is non-null, even when
                        // it is empty.
                        if (component.DKI.sym_name != null && component.DKI.sym_name.Length > 0)
                        {
                            output.WriteStartElement(TagSymbolName);
                            output.WriteAttributeString(TagValue, component.DKI.sym_name);
                            output.WriteEndElement();
                        }

                        if (!string.IsNullOrEmpty(component.DKI.domain))
                        {
                            output.WriteStartElement(TagDomain);
                            output.WriteAttributeString(TagValue, component.DKI.domain);
                            output.WriteEndElement();
                        }

                        if (!string.IsNullOrEmpty(component.DKI.part_nr))
                        {
                            output.WriteStartElement(TagPartNumber);
                            output.WriteAttributeString(TagValue, component.DKI.part_nr);
                            output.WriteEndElement();
                        }

                        if (component.DKI._f1c96_ != null)
                        {
                            output.WriteStartElement(TagDbSrc);
                            output.WriteAttributeString(TagValue, component.DKI._f1c96_);
                            output.WriteEndElement();
                        }

                        // The designation element holds the designation text and, when _f34ef_ is
                        // set, a display reference to that object as "O" plus its ID. The
                        // designation parts that follow are written only when _f39c9_ is non-null.
                        if (component.designation != null)
                        {
                            output.WriteStartElement(TagDesignation);
                            output.WriteAttributeString(TagValue, component.designation);
                            if (component._f34ef_ != null)
                            {
                                output.WriteAttributeString(TagDisplayRef, "O" + component._f34ef_.ID.ToString());
                            }

                            if (component._f34d7_._f39c9_ != null)
                            {
                                if (component._f34d7_._f39ce_)
                                {
                                    // This flag is written only when _f39ce_ is true, and the
                                    // suppress flag below only when _f3257_ is false.
                                    WriteBoolAttribute(TagDetailedDesignation, component._f34d7_._f39ce_);
                                }

                                if (!component._f34d7_._f3257_)
                                {
                                    WriteBoolAttribute(TagSuppressInherited, component._f34d7_._f3257_);
                                }

                                // The installation, circuit and location ids are each written when
                                // _f39cb_, _f39cd_ or _f39cc_ respectively is false. An empty
                                // string stands in for a null or empty id, so whether the
                                // attribute appears depends on the flag, not on the value.
                                if (!component._f34d7_._f39cb_)
                                {
                                    if (!string.IsNullOrEmpty(component._f34d7_._f1292_))
                                    {
                                        output.WriteAttributeString(TagInstallationId, component._f34d7_._f1292_);
                                    }
                                    else
                                    {
                                        output.WriteAttributeString(TagInstallationId, "");
                                    }
                                }

                                if (!component._f34d7_._f39cd_)
                                {
                                    if (!string.IsNullOrEmpty(component._f34d7_._f1294_))
                                    {
                                        output.WriteAttributeString(TagCircuitId, component._f34d7_._f1294_);
                                    }
                                    else
                                    {
                                        output.WriteAttributeString(TagCircuitId, "");
                                    }
                                }

                                // This check always passes here, because the enclosing block
                                // already requires _f39c9_ to be non-null.
                                if (component._f34d7_._f39c9_ != null)
                                {
                                    output.WriteAttributeString(TagComponentId, component._f34d7_._f39c9_);
                                }

                                // Only a string equal to "\0" is left out. Any other prefix or
                                // postfix is written as it stands, including an empty string.
                                if (component._f34d7_.PrefixText != "\0")
                                {
                                    output.WriteAttributeString(TagPrefix, component._f34d7_.PrefixText);
                                }

                                if (component._f34d7_._f39ca_ != "\0")
                                {
                                    output.WriteAttributeString(TagPostfix, component._f34d7_._f39ca_);
                                }

                                if (!component._f34d7_._f39cc_)
                                {
                                    if (!string.IsNullOrEmpty(component._f34d7_._f1293_))
                                    {
                                        output.WriteAttributeString(TagLocationId, component._f34d7_._f1293_);
                                    }
                                    else
                                    {
                                        output.WriteAttributeString(TagLocationId, "");
                                    }
                                }

                                // _e1a9_ is the designating system that is left out; any other
                                // system is written through WriteDesignatingSystemAttribute.
                                if (component._f34d7_.designating_system != FTComponent.DesignatingSystem._e1a9_)
                                {
                                    WriteDesignatingSystemAttribute(TagDesignatingSystem, component._f34d7_.designating_system);
                                }

                                // The parent reference is written only when it is positive, and
                                // the parent object name only when it is non-empty.
                                if (component._f34d7_._f14d8_ > 0)
                                {
                                    WriteLongAttribute(TagParentRef, component._f34d7_._f14d8_);
                                }

                                if (!string.IsNullOrEmpty(component._f34d7_._f1d2b_))
                                {
                                    WriteStringAttribute(TagParentObject, component._f34d7_._f1d2b_);
                                }
                            }

                            output.WriteEndElement();
                        }

                        // When SharedResources._f3355_ is set, the description stored in the
                        // component is overwritten with the result of FindTranslationKey for the
                        // program language before it is written. This export therefore also
                        // changes the component in memory.
                        if (component.DKI.description != null && component.DKI.description.Length > 0)
                        {
                            if (SharedResources._f3355_)
                            {
                                component.DKI.description = SharedResources.FindTranslationKey(component.DKI.description, SharedResources.language_program);
                            }

                            output.WriteStartElement(TagDescription);
                            output.WriteAttributeString(TagValue, component.DKI.description);
                            output.WriteEndElement();
                        }

                        // DKI is enumerated as a collection of component attributes. They are
                        // written inside the key data element, after the fixed entries above.
                        foreach (FTComponent.ComponentAttribute attribute in component.DKI)
                        {
                            WriteComponentAttribute(attribute, save_selection_flag);
                        }
                        output.WriteEndElement();
                    }

                    // In the classification data, the type is written when it is non-null and each
                    // boolean only when it is true. The compatibility list goes through
                    // exportSymbolCompatibilities only when it has entries.
                    if (component._f3a3c_ != null)
                    {
                        OpenElement(TagClassificationData);
                        if (component._f3a3c_._f52a_ != null)
                        {
                            output.WriteStartElement(TagType);
                            WriteStringAttribute(TagValue, component._f3a3c_._f52a_);
                            output.WriteEndElement();
                        }
                        if (component._f3a3c_._f3965_)
                        {
                            output.WriteStartElement(TagIsSecondaryElement);
                            WriteBoolAttribute(TagValue, component._f3a3c_._f3965_);
                            output.WriteEndElement();
                        }
                        if (component._f3a3c_._f3963_)
                        {
                            output.WriteStartElement(TagIsContactActuator);
                            WriteBoolAttribute(TagValue, component._f3a3c_._f3963_);
                            output.WriteEndElement();
                        }
                        if (component._f3a3c_._f3964_)
                        {
                            output.WriteStartElement(TagSkipForLineDesignation);
                            WriteBoolAttribute(TagValue, component._f3a3c_._f3964_);
                            output.WriteEndElement();
                        }
                        if (component._f3a3c_._f3968_ != null && component._f3a3c_._f3968_.Count > 0)
                        {
                            output.WriteStartElement(TagImxRequirements);
                            exportSymbolCompatibilities(component._f3a3c_._f3968_);
                            output.WriteEndElement();
                        }
                        output.WriteEndElement();
                    }

                    // The virtual meter element is written only when the component has meter data
                    // with a parameter, and its measuring kind is a key in MeasuringStringMapping.
                    // The mapped string becomes the type value, so an unmapped kind leaves out the
                    // whole element.
                    if (component._e16f_ != null && component._e16f_.param != null && FTComponent.MeasuringChannelInfo.MeasuringStringMapping.ContainsKey(component._e16f_.MeasuringKind))
                    {
                        OpenElement(TagVirtualMeterData);
                        // The three display flags are always written. Auto scaling is recorded
                        // only when it is off, and the reverse flag only in that case and only
                        // when Selected is set.
                        WriteBoolAttribute(TagDisplayDescr, component._e16f_.ShowValue);
                        WriteBoolAttribute(TagDisplayUnit, component._e16f_.ShowUnit);
                        WriteBoolAttribute(TagDisplayVar, component._e16f_._f3a33_);
                        if (!component._e16f_.AutoScale)
                        {
                            WriteBoolAttribute(TagAutoFlowDirection, component._e16f_.AutoScale);
                            if (component._e16f_.Selected)
                            {
                                WriteBoolAttribute(TagReverseFlowDirection, component._e16f_.Selected);
                            }
                        }
                        output.WriteStartElement(TagType);
                        WriteStringAttribute(TagValue, FTComponent.MeasuringChannelInfo.MeasuringStringMapping[component._e16f_.MeasuringKind]);
                        output.WriteEndElement();
                        output.WriteStartElement(TagInterval);
                        // The interval value comes from a Quantity02Unit built for "s".
                        // GetUnitValue receives the resolution and the time unit string derived
                        // from Format, and the unit attribute written beside it is derived from
                        // Format too.
                        FTKB.KBClass.ParameterUnit.Quantity02Unit unitConverter = new FTKB.KBClass.ParameterUnit.Quantity02Unit("s");
                        WriteDoubleAttribute(TagValue, unitConverter.GetUnitValue(component._e16f_.Resolution, FTConvert.GetUnitTimeStr(component._e16f_.Format)));
                        WriteTimeUnitAttribute(TagUnit, component._e16f_.Format);
                        output.WriteEndElement();
                        // ConnectedCount only decides whether the element is opened. The loop then
                        // walks every entry in ConnectorIDs and skips ids that are zero or
                        // negative.
                        if (component._e16f_.ConnectedCount > 0)
                        {
                            output.WriteStartElement(TagConRef);
                            // Any exception during the search, such as one from a null
                            // connector_index_map or text_map, is caught and discarded. The
                            // element below is then still closed, keeping whatever con attributes
                            // were written before the error.
                            try
                            {
                                // Attribute names follow the array position, not the count of
                                // attributes written. Slot 0 gives "con1" and slot 2 gives "con3",
                                // even when slot 1 was skipped.
                                for (int j = 0; j < component._e16f_.ConnectorIDs.Length; j++)
                                {
                                    long connectorId = component._e16f_.ConnectorIDs[j];
                                    if (connectorId <= 0)
                                    {
                                        continue;
                                    }
                                    // An id is written only if it is a key of connector_index_map.
                                    // The connector is then looked up among the connectors of
                                    // every component in text_map's keys, and the first match
                                    // wins. The value is "O", then the ID of the connector's
                                    // component, then ".", then _f2e1f_. For a component with ID 7
                                    // this begins "O7.".
                                    foreach (long key in connector_index_map.Keys)
                                    {
                                        if (connectorId == key)
                                        {
                                            FTConnector connector = null;
                                            foreach (FTComponent owner in text_map.Keys)
                                            {
                                                foreach (FTConnector candidate in owner.GetAllConnectors())
                                                {
                                                    if (candidate.ID == connectorId)
                                                    {
                                                        connector = candidate;
                                                        break;
                                                    }
                                                }

                                                if (connector != null)
                                                {
                                                    break;
                                                }
                                            }

                                            if (connector != null)
                                            {
                                                WriteStringAttribute("con" + (j + 1), "O" + connector.component.ID + "." + connector._f2e1f_);
                                            }

                                            break;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }

                            output.WriteEndElement();
                        }
                        // The meter's parameter is written last inside the meter data element,
                        // after the type, interval and connector references.
                        WriteParameter(component._e16f_.param);
                        output.WriteEndElement();
                    }

                    // Terminal data writes _f28fd_ and _f39ec_ only when true and _f1285_ only
                    // when false. A level of 1 is omitted, so a level of 2 writes a level element
                    // with the value 2.
                    if (component.ClassType == FTObject.ObjectType._e165_ && component._e165_ != null)
                    {
                        OpenElement(TagTerminalData);
                        if (component._e165_._f28fd_)
                        {
                            output.WriteStartElement(TagReverseOrientation);
                            WriteBoolAttribute(TagValue, component._e165_._f28fd_);
                            output.WriteEndElement();
                        }

                        if (!component._e165_._f1285_)
                        {
                            output.WriteStartElement(TagDisplayDirection);
                            WriteBoolAttribute(TagValue, component._e165_._f1285_);
                            output.WriteEndElement();
                        }

                        if (component._e165_._f39ec_)
                        {
                            output.WriteStartElement(TagDisplayLevel);
                            WriteBoolAttribute(TagValue, component._e165_._f39ec_);
                            output.WriteEndElement();
                        }

                        if (!string.IsNullOrEmpty(component._e165_.designation))
                        {
                            output.WriteStartElement(TagDescription);
                            output.WriteAttributeString(TagValue, component._e165_.designation);
                            output.WriteEndElement();
                        }

                        // The internal and external targets are each written when their _f110e_ is
                        // positive, with _f34fa_ as the connector reference.
                        if (component._e165_._f34fe_._f110e_ > 0)
                        {
                            output.WriteStartElement(TagIntTarget);
                            output.WriteAttributeString(TagConRef, component._e165_._f34fe_._f34fa_);
                            output.WriteEndElement();
                        }

                        if (component._e165_._f34ff_._f110e_ > 0)
                        {
                            output.WriteStartElement(TagExtTarget);
                            output.WriteAttributeString(TagConRef, component._e165_._f34ff_._f34fa_);
                            output.WriteEndElement();
                        }

                        if (!string.IsNullOrEmpty(component._e165_._f1080_))
                        {
                            output.WriteStartElement(TagTerminalStrip);
                            output.WriteAttributeString(TagValue, component._e165_._f1080_);
                            output.WriteEndElement();
                        }

                        if (component._e165_.level != 1)
                        {
                            output.WriteStartElement(TagLevel);
                            WriteIntAttribute(TagValue, component._e165_.level);
                            output.WriteEndElement();
                        }

                        output.WriteEndElement();
                    }

                    if (component.ClassType == FTObject.ObjectType.TerminalStrip && component.TerminalStrip != null)
                    {
                        // Every terminal entry gets an element, even one with no name, reference
                        // or label. Its reference is "O" plus _fd4a_, and only when _fd4a_ is
                        // positive.
                        OpenElement(TagTerminalStripData);
                        if (component.TerminalStrip.terminals != null)
                        {
                            foreach (FTComponent.TerminalStripInfo.TerminalEntry terminal in component.TerminalStrip.terminals)
                            {
                                output.WriteStartElement(TagTerminal);
                                if (!string.IsNullOrEmpty(terminal.Name))
                                {
                                    WriteStringAttribute(TagValue, terminal.Name);
                                }

                                if (terminal._fd4a_ > 0)
                                {
                                    WriteStringAttribute(TagTermRef, "O" + terminal._fd4a_);
                                }

                                if (!string.IsNullOrEmpty(terminal.Label))
                                {
                                    WriteStringAttribute(TagDescription, terminal.Label);
                                }

                                output.WriteEndElement();
                            }
                        }
                        output.WriteEndElement();
                    }

                    if (component.ClassType == FTObject.ObjectType._e16b_ && component._e16b_ != null)
                    {
                        // The wire count is written only when it is above 1. Cables with a
                        // non-positive _fd4a_ are skipped entirely and get no element.
                        OpenElement(TagCableBundleData);
                        if (component._e16b_.Count > 1)
                        {
                            WriteIntAttribute(TagWires, component._e16b_.Count);
                        }

                        if (component._e16b_.cables != null)
                        {
                            foreach (FTComponent.HarnessInfo.HarnessCable cable in component._e16b_.cables)
                            {
                                if (cable._fd4a_ > 0)
                                {
                                    output.WriteStartElement(TagCable);
                                    if (!string.IsNullOrEmpty(cable.Name))
                                    {
                                        WriteStringAttribute(TagValue, cable.Name);
                                    }

                                    if (cable._fd4a_ > 0)
                                    {
                                        WriteStringAttribute(TagCableRef, "O" + cable._fd4a_);
                                    }

                                    output.WriteEndElement();
                                }
                            }
                        }

                        output.WriteEndElement();
                    }

                    if (component.ClassType == FTObject.ObjectType.Cable && component.Cable != null)
                    {
                        // A false Visible is written under the is-wiring tag. DefaultText becomes
                        // a cable-bundle child element. Each wire gets an element, whose reference
                        // appears only when _f19be_ is positive.
                        OpenElement(TagCableData);
                        if (!component.Cable.Visible)
                        {
                            WriteBoolAttribute(TagIsWiring, component.Cable.Visible);
                        }

                        if (!string.IsNullOrEmpty(component.Cable.DefaultText))
                        {
                            output.WriteStartElement(TagCableBundle);
                            output.WriteAttributeString(TagValue, component.Cable.DefaultText);
                            output.WriteEndElement();
                        }

                        if (component.Cable.wires != null)
                        {
                            foreach (FTComponent.CableInfo.CableWireEntry wire in component.Cable.wires)
                            {
                                output.WriteStartElement(TagWire);
                                if (wire._f19be_ > 0)
                                {
                                    WriteStringAttribute(TagWireRef, "O" + wire._f19be_);
                                }

                                output.WriteEndElement();
                            }
                        }

                        output.WriteEndElement();
                    }

                    if (component.ClassType == FTObject.ObjectType._e16e_ && component.GraphProps._e16e_ != null)
                    {
                        // The color, start, end, range and step are always written. The fill color
                        // is written only when it is not transparent, and each remaining flag only
                        // in its non-default state.
                        OpenElement(TagStateDiagData);
                        WriteColorAttribute(TagColor, component.GraphProps._e16e_.color);
                        if (!FTCompare.ColorIsTransparent(component.GraphProps._e16e_._f2e82_))
                        {
                            WriteColorAttribute(TagFillColor, component.GraphProps._e16e_._f2e82_);
                        }

                        WriteDoubleAttribute(TagStart, component.GraphProps._e16e_.start);
                        WriteDoubleAttribute(TagEnd, component.GraphProps._e16e_.end);
                        WriteDoubleAttribute(TagRange, component.GraphProps._e16e_._f2e83_);
                        WriteDoubleAttribute(TagStep, component.GraphProps._e16e_.step);
                        if (component.GraphProps._e16e_._f2e8a_)
                        {
                            WriteBoolAttribute(TagRegionalDecimalSeparator, component.GraphProps._e16e_._f2e8a_);
                        }

                        if (component.GraphProps._e16e_._f2e85_)
                        {
                            WriteBoolAttribute(TagAutoScroll, component.GraphProps._e16e_._f2e85_);
                        }

                        if (component.GraphProps._e16e_._f161_)
                        {
                            WriteBoolAttribute(TagSkip, component.GraphProps._e16e_._f161_);
                        }

                        if (component.GraphProps._e16e_._f2e8b_)
                        {
                            WriteBoolAttribute(TagDisplayDescr, component.GraphProps._e16e_._f2e8b_);
                        }

                        if (!component.GraphProps._e16e_._f1414_)
                        {
                            WriteBoolAttribute(TagDisplayId, component.GraphProps._e16e_._f1414_);
                        }

                        if (!component.GraphProps._e16e_._f2e8c_)
                        {
                            WriteBoolAttribute(TagDisplayQv, component.GraphProps._e16e_._f2e8c_);
                        }

                        if (!string.IsNullOrEmpty(component.GraphProps._e16e_.simInfo))
                        {
                            WriteStringAttribute(TagFile, component.GraphProps._e16e_.simInfo);
                        }

                        if (component.GraphProps._e16e_.components != null && component.GraphProps._e16e_.components.Count > 0)
                        {
                            // Each legend component records _f106e_ and an "O" reference to
                            // _f23d_. Entries that are null or have an empty key are skipped.
                            foreach (FTCircuit.StateDiagramData.DiagramComponent legendComponent in component.GraphProps._e16e_.components)
                            {
                                OpenElement(TagComponent);
                                WriteStringAttribute(TagValue, legendComponent._f106e_);
                                WriteStringAttribute(TagObjectRef, "O" + legendComponent._f23d_);
                                if (legendComponent.entries != null)
                                {
                                    foreach (FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter entry in legendComponent.entries)
                                    {
                                        if (entry != null && !string.IsNullOrEmpty(entry.key))
                                        {
                                            OpenElement(TagParameter);
                                            WriteStringAttribute(TagIdent, entry.key);
                                            // Left out are a black color, an active entry, a
                                            // thickness that _f4083_ accepts, the standard line
                                            // style and auto scaling on. The y range is always
                                            // written for each entry.
                                            if (!FTCompare.AreColorsSame(entry.color, Color.Black))
                                            {
                                                WriteColorAttribute(TagColor, entry.color);
                                            }

                                            if (!entry.active)
                                            {
                                                WriteBoolAttribute(TagVisible, entry.active);
                                            }

                                            if (!FTCompare._f4083_(entry.thickness))
                                            {
                                                WriteDoubleAttribute(TagPenWidth, entry.thickness);
                                            }

                                            if (entry.style != LineStyle.STY_STDLINE)
                                            {
                                                WriteLineStyleAttribute(TagStyle, entry.style);
                                            }

                                            if (!entry.autoScale)
                                            {
                                                WriteBoolAttribute(TagAutoRange, entry.autoScale);
                                            }

                                            WriteDoubleAttribute(TagYMin, entry.minValue);
                                            WriteDoubleAttribute(TagYMax, entry.maxValue);
                                            output.WriteEndElement();
                                        }
                                    }
                                }
                                output.WriteEndElement();
                            }
                        }
                        output.WriteEndElement();
                    }

                    // A user attribute collection that is non-null but empty still produces an
                    // empty user data element. Event handlers and tags, by contrast, need at least
                    // one entry.
                    if (component.UserAttributes != null)
                    {
                        OpenElement(TagUserData);
                        foreach (FTComponent.ComponentAttribute userAttribute in component.UserAttributes)
                        {
                            WriteComponentAttribute(userAttribute, save_selection_flag);
                        }
                        output.WriteEndElement();
                    }

                    if (component.event_handlers != null && component.event_handlers.Count > 0)
                    {
                        OpenElement(TagEventHandlers);
                        foreach (FTComponent.EventHandlerItem handler in component.event_handlers)
                        {
                            WriteEvent(handler);
                        }
                        output.WriteEndElement();
                    }

                    if (component.GraphProps.tags != null && component.GraphProps.tags.Count > 0)
                    {
                        OpenElement(TagDiagramData);
                        // Each tag line is added with AppendLine, so every line, the last
                        // included, ends with the environment's newline. The whole text is written
                        // as one CDATA section.
                        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                        foreach (string line in component.GraphProps.tags)
                        {
                            stringBuilder.AppendLine(line);
                        }
                        output.WriteCData(stringBuilder.ToString());
                        output.WriteEndElement();
                    }

                    {
                        // A copy of _f3a50_ is passed to _f4a55_ for every connector written, so
                        // any changes to that dictionary stay out of _f3a50_. A connector whose ID
                        // is not in connector_index_map is skipped, and all connectors are skipped
                        // when the map is null.
                        Dictionary<string, FTConnector> connectorMap = new Dictionary<string, FTConnector>(component._f3a50_);
                        foreach (FTConnector connector in component.GetAllConnectors())
                        {
                            if (connector_index_map != null && connector_index_map.Keys.Contains(connector.ID))
                            {
                                _f4a55_(connector, connector_index_map[connector.ID], connectorMap, save_selection_flag);
                            }
                        }

                        // Group members are written by recursion with the same maps and selection
                        // flag. This happens after the connectors and before this element is
                        // closed, so the XML nesting mirrors group membership.
                        if (component.group_members != null && component.group_members.Count > 0)
                        {
                            foreach (FTComponent child in component.group_members)
                            {
                                WriteComponent(child, text_map, mod_map, flext_list_map, static_table_map, connector_index_map, save_selection_flag);
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }

            // The element opened by the type dispatch above is closed here once the body has
            // completed. An error in the body passes to the caller instead, so no element is
            // closed out of order.
            output.WriteEndElement();
        }

        /// <summary>
        /// Maps a frame style to its tag name. Rect, Ellipse, _e195_, StadiumShape and Default each
        /// return their own tag, and any other value returns TagNone. The method is static, so it
        /// works without an XMLInOut instance.
        /// </summary>
        public static string TextFrameStyleToString(FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frame_style)
        {
            if (frame_style == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect)
            {
                return TagRect;
            }

            if (frame_style == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse)
            {
                return TagEllipse;
            }

            if (frame_style == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle._e195_)
            {
                return TagRoundedRect;
            }

            if (frame_style == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape)
            {
                return TagStadium;
            }

            if(frame_style == FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Default)
            {
                return TagDefault;
            }

            return TagNone;
        }
    }
}
