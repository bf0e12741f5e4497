/*
 * Reads the parts of a component description from the XML reader in this.input: symbol graphics
 * and variants, terminal and cable references, state-diagram entries, measuring channels, wires,
 * text labels, connector fittings and settings, descriptive data, lamp requirements, event
 * handlers and script lines. Most reader methods start with the reader on a start element and read
 * its children with Read. They take values from the attributes of the children they recognise,
 * pass other children to SkipElement, and return at the first end tag at their level. Results go
 * into the object passed in, into a returned collection, or into instance lists and maps such as
 * attributeLabels, designationLabels and attrib_id_mapping.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace GalriVia
{
    public partial class XMLInOut
    {
        /// <summary>
        /// Reads one variant element into a SymbolVariant and then gathers its option children. The
        /// variant is added to variants only if at least one option had attributes, so a variant
        /// with no usable options is dropped. An empty variant element is not read at all. The
        /// result is true on every path.
        /// </summary>
        private bool ReadVariant(System.Collections.Generic.List<FTComponent.ComponentGraphics.SymbolVariant> variants)
        {
            // The guard is needed because an empty element has no end tag. Reading on from it
            // would consume the parent's following siblings and stop at the parent's end tag
            // instead.
            if (!this.input.IsEmptyElement)
            {
                FTComponent.ComponentGraphics.SymbolVariant variant = new FTComponent.ComponentGraphics.SymbolVariant();
                List<FTComponent.ComponentGraphics.SymbolVariant.VariantOption> options = new List<FTComponent.ComponentGraphics.SymbolVariant.VariantOption>();

                // The variant's id, description and value come from the ident, name and value
                // attributes, each falling back to an empty string.
                variant.id = this.ReadStringAttribute(TagIdent, "");
                variant.descr = this.ReadStringAttribute(TagName, "");
                variant.variant_value = this.ReadStringAttribute(TagValue, "");
                // Each Read moves to the next node. Text, whitespace and comment nodes match
                // neither branch and are passed over.
                while (this.input.Read())
                {
                    if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        // Only option children are collected. Every other child is handed whole to
                        // SkipElement in the else branch.
                        if (this.input.Name == "option")
                        {
                            // An option with no attributes is not recorded, though its content is
                            // still skipped below. Missing attributes fall back to empty strings,
                            // and hide-others falls back to false.
                            if (this.input.HasAttributes)
                            {
                                FTComponent.ComponentGraphics.SymbolVariant.VariantOption option = new FTComponent.ComponentGraphics.SymbolVariant.VariantOption();

                                option.id = this.ReadStringAttribute(TagIdent, "");
                                option.descr = this.ReadStringAttribute(TagName, "");
                                option.show_layers = this.ReadStringAttribute("show-layers", "");
                                option.hide_layers = this.ReadStringAttribute("hide-layers", "");
                                option.hide_others = this.ReadBoolAttribute("hide-others", false);

                                options.Add(option);
                            }
                            // Options with child content have that content passed to SkipElement. The
                            // EndElement check further down must only ever see the variant's own
                            // end tag.
                            if (!this.input.IsEmptyElement)
                            {
                                this.SkipElement();
                            }
                        }
                        else
                        {
                            // Every element other than option goes to SkipElement. The first
                            // EndElement met ends the loop, so nested content has to be consumed
                            // there.
                            this.SkipElement();
                        }
                    }
                    else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                    {
                        // Only the variant's own end tag gets here: option content and every other
                        // child element are consumed by SkipElement, and empty children produce no
                        // end tag.
                        break;
                    }
                }
                // options.Count counts only options that had attributes. For example, a variant
                // holding two bare option elements yields zero options and is not added.
                if (options.Count > 0)
                {
                    variant.options = options.ToArray();
                    variants.Add(variant);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a ComponentGraphics from an element that has attributes. Width and height come
        /// from its attributes. Each non-empty symbol layer goes to ReadLayer together with
        /// symbolLinks and the two mappings, and each non-empty variant goes to ReadVariant. The
        /// method returns null, having read nothing, when the element has no attributes. It also
        /// returns null when anything throws, and the partly read graphics are then discarded.
        /// </summary>
        private FTComponent.ComponentGraphics ReadComponentGraphics(System.Collections.Generic.List<XMLInOut.ConnectorTextDisplay> symbolLinks, System.Collections.Generic.Dictionary<string, string> idMapping, System.Collections.Generic.Dictionary<string, string> old_designation_mapping)
        {
            if (this.input.HasAttributes)
            {
                try
                {
                    // round_read_values is set before any attribute is read and cleared in the
                    // finally block. It therefore holds for every read made here and inside
                    // ReadLayer and ReadVariant, and it is reset both on the normal return and on
                    // the exception path.
                    this.round_read_values = true;
                    FTComponent.ComponentGraphics compg = new FTComponent.ComponentGraphics();
                    List<FTComponent.ComponentGraphics.SymbolVariant> variants = new List<FTComponent.ComponentGraphics.SymbolVariant>();

                    // A missing width or height gives 0.0.
                    compg.extent.Width = this.ReadDoubleAttribute(TagWidth, 0.0);
                    compg.extent.Height = this.ReadDoubleAttribute(TagHeight, 0.0);
                    while (this.input.Read())
                    {
                        if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            // Empty layer and variant elements are passed over without
                            // SkipElement. Because they have no end tag, the loop simply reads on
                            // to the next sibling.
                            if (this.input.Name == TagSymbolLayer)
                            {
                                if (!this.input.IsEmptyElement)
                                {
                                    this.ReadLayer(compg, symbolLinks, idMapping, old_designation_mapping);
                                }
                            }
                            else if (this.input.Name == "variant")
                            {
                                if (!this.input.IsEmptyElement)
                                {
                                    this.ReadVariant(variants);
                                }
                            }
                            else
                            {
                                this.SkipElement();
                            }
                        }
                        else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                        {
                            // Breaks at the first end tag seen at this level. ReadVariant consumes
                            // up to and including its own variant end tag, so that tag is never
                            // seen here.
                            break;
                        }
                    }

                    // elements is left unchanged when no variant survived, rather than being set to
                    // an empty array.
                    if (variants.Count > 0)
                    {
                        compg.elements = variants.ToArray();
                    }
                    // Returning inside the try still runs the finally below, so the flag is
                    // cleared before the caller receives compg.
                    return compg;
                }
                catch
                {
                }
                finally
                {
                    this.round_read_values = false;
                }
            }
            // Reached when the element has no attributes or when the try block threw. The catch
            // swallows every exception type.
            return null;
        }

        /// <summary>
        /// Collects one TerminalEntry for each terminal child: the name comes from the value
        /// attribute, the label from the description attribute and _fd4a_ from the term-ref
        /// attribute. Other children are skipped, and the reader is left on the parent's end tag.
        /// With no terminal children the result is an empty array, not null.
        /// </summary>
        private FTComponent.TerminalStripInfo.TerminalEntry[] ReadNetworkReferences()
        {
            List<FTComponent.TerminalStripInfo.TerminalEntry> netref_list = new List<FTComponent.TerminalStripInfo.TerminalEntry>();
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagTerminal)
                    {
                        string netref_url = this.ReadStringAttribute(TagValue, "");
                        string netref_id = this.ReadStringAttribute(TagTermRef, "");
                        string netref_string = this.ReadStringAttribute(TagDescription, "");
                        FTComponent.TerminalStripInfo.TerminalEntry netref = new FTComponent.TerminalStripInfo.TerminalEntry();
                        netref.Name = netref_url;
                        // The reference drops its first character and parses the rest as a 64-bit
                        // integer, so "X42" gives 42. An empty remainder, a non-numeric remainder
                        // or a number beyond the Int64 range throws, and the catch maps it to 0. A
                        // missing or empty attribute leaves _fd4a_ unassigned.
                        if (netref_id != null &&
                            netref_id.Length > 0)
                        {
                            try
                            {
                                netref._fd4a_ = (long)System.Int64.Parse(netref_id.Substring(1));
                            }
                            catch
                            {
                                netref._fd4a_ = 0;
                            }
                        }
                        netref.Label = netref_string;
                        // Entries keep document order, and entries whose reference failed to parse
                        // are included.
                        netref_list.Add(netref);
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
            return netref_list.ToArray();
        }
        /// <summary>
        /// Follows the same pattern as ReadNetworkReferences, but for cable children. The name
        /// comes from the value attribute, and _fd4a_ comes from cable-ref with the same
        /// drop-first-character parse and 0 on failure. The List itself is returned, not an array.
        /// </summary>
        private System.Collections.Generic.List<FTComponent.HarnessInfo.HarnessCable> XMLReadCables()
        {
            System.Collections.Generic.List<FTComponent.HarnessInfo.HarnessCable> netref_list = new System.Collections.Generic.List<FTComponent.HarnessInfo.HarnessCable>();
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagCable)
                    {
                        string cable_designtion = this.ReadStringAttribute(TagValue, "");
                        string cable_ref = this.ReadStringAttribute(TagCableRef, "");
                        FTComponent.HarnessInfo.HarnessCable cable = new FTComponent.HarnessInfo.HarnessCable();
                        cable.Name = cable_designtion;
                        // For example, "C7" gives 7. "C" gives 0, because parsing the empty
                        // remainder throws. "C99999999999999999999" gives 0 because of overflow.
                        if (cable_ref != null &&
                            cable_ref.Length > 0)
                        {
                            try
                            {
                                cable._fd4a_ = (long)System.Int64.Parse(cable_ref.Substring(1));
                            }
                            catch
                            {
                                cable._fd4a_ = 0;
                            }
                        }
                        netref_list.Add(cable);
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
            return netref_list;
        }
        /// <summary>
        /// Reads the parameter children of a diagram component into DiagramParameter records and
        /// replaces SC.entries with them. Parameter elements without attributes produce no record.
        /// The attribute defaults are black colour, visible, zero pen width, the standard line
        /// style, auto-range on, and a y range of -10 to 10.
        /// </summary>
        private void ReadLinePositions(FTCircuit.StateDiagramData.DiagramComponent SC)
        {
            System.Collections.Generic.List<FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter> SC_entry = new System.Collections.Generic.List<FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter>();
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagParameter)
                    {
                        if (this.input.HasAttributes)
                        {
                            string positionId = this.ReadStringAttribute(TagIdent, "");
                            FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter l_p = new FTCircuit.StateDiagramData.DiagramComponent.DiagramParameter();
                            SC_entry.Add(l_p);

                            l_p.key = positionId;
                            l_p.color = this.ReadColorAttribute(TagColor, System.Drawing.Color.Black);
                            l_p.active = this.ReadBoolAttribute(TagVisible, true);
                            l_p.thickness = this.ReadDoubleAttribute(TagPenWidth, 0.0);
                            l_p.style = this.ReadLineStyleAttribute(TagStyle, LineStyle.STY_STDLINE);
                            l_p.autoScale = this.ReadBoolAttribute(TagAutoRange, true);
                            l_p.minValue = this.ReadDoubleAttribute(TagYMin, -10.0);
                            l_p.maxValue = this.ReadDoubleAttribute(TagYMax, 10.0);
                        }
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
            // Assigned after the loop, so SC.entries holds exactly this element's parameters.
            // Earlier entries are discarded, and no parameters gives an empty array.
            SC.entries = SC_entry.ToArray();
        }
        /// <summary>
        /// Builds the component list of a state diagram. Each component child gives a
        /// DiagramComponent with _f106e_ from the value attribute and _f23d_ parsed from
        /// object-ref. If the child has content, its parameters are then read through
        /// ReadLinePositions. SD.components is replaced by the list itself, which is empty when
        /// there are no component children.
        /// </summary>
        private void ReadComponentEntries(FTCircuit.StateDiagramData SD)
        {
            System.Collections.Generic.List<FTCircuit.StateDiagramData.DiagramComponent> SD_entry = new System.Collections.Generic.List<FTCircuit.StateDiagramData.DiagramComponent>();
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagComponent)
                    {
                        string designation = this.ReadStringAttribute(TagValue, "");
                        string linkRef = this.ReadStringAttribute(TagObjectRef, "");
                        FTCircuit.StateDiagramData.DiagramComponent c_entry = new FTCircuit.StateDiagramData.DiagramComponent();
                        c_entry._f106e_ = designation;
                        // Uses the same drop-first-character parse: "R15" gives 15 and an
                        // unparsable remainder gives 0. An empty or missing reference leaves
                        // _f23d_ unassigned.
                        if (linkRef != null && linkRef.Length > 0)
                        {
                            try
                            {
                                c_entry._f23d_ = (long)System.Int64.Parse(linkRef.Substring(1));
                            }
                            catch
                            {
                                c_entry._f23d_ = 0;
                            }
                        }

                        // Child positions are read only when the element has content. For an empty
                        // element, ReadLinePositions would otherwise read on past this element's end.
                        if (!this.input.IsEmptyElement)
                        {
                            // ReadLinePositions stops at this component's end tag, so the loop
                            // here resumes with the next sibling.
                            this.ReadLinePositions(c_entry);
                        }
                        SD_entry.Add(c_entry);
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
            SD.components = SD_entry;

        }
        /// <summary>
        /// Resolves a dotted name such as "K1.A.2" to a connector. The part before the first dot is
        /// looked up through _f4a09_ in componentsByName. Everything after that dot is the
        /// connector ident, so this example looks for "A.2" on "K1". Names without a dot, empty
        /// names, unknown components and connectors that are not found all return null, and any
        /// exception also ends in null.
        /// </summary>
        private FTConnector FindConnectorByName(string con_name, System.Collections.Generic.Dictionary<string, FTComponent> componentsByName)
        {
            try
            {
                if (!string.IsNullOrEmpty(con_name))
                {
                    FTConnector connector = null;
                    if (con_name != null && con_name.Length > 0)
                    {
                        string[] nameParts = con_name.Split(new char[] { '.' });
                        // nameParts is used only for its count and its first part. Substring keeps
                        // any further dots in the connector name.
                        if (nameParts.Length > 1)
                        {
                            FTComponent component = this._f4a09_(componentsByName, nameParts[0]);
                            if (component != null)
                            {
                                string connectorName = con_name.Substring(con_name.IndexOf('.') + 1);
                                // For a component of class type _e164_, the name after the dot is
                                // ignored and the first connector of the first layer is returned.
                                // If that layer or its connector list is empty, the indexing
                                // throws and the catch turns it into null.
                                connector = component.ClassType == FTObject.ObjectType._e164_ ? component.GraphProps.Layers[0].LayerConnectors[0] : component.FindConnectorByIdent(connectorName);
                                if (connector != null)
                                {
                                    return connector;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            return null;
        }
        /// <summary>
        /// Fills a measuring channel from its child elements. The type child sets MeasuringKind and
        /// rebuilds vp.param's _f66e_ and mo_unit. The interval child sets Format and Resolution.
        /// The connector-reference child sets three connector names, and the VAR child sets the
        /// parameter's unit and value. These children are read only from their attributes, so they
        /// are expected to be self-closing, because the first end tag ends the loop.
        /// </summary>
        private void ReadMeasuringSettings(FTComponent.MeasuringChannelInfo vp, System.Collections.Generic.Dictionary<string, FTComponent> componentsByName)
        {
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagType)
                    {
                        string subtype = this.ReadStringAttribute(TagValue, "");
                        // An unknown subtype keeps the previous MeasuringKind. The parameter below is
                        // still rebuilt from that kept type.
                        if (FTComponent.MeasuringChannelInfo.MeasuringTypeMapping.ContainsKey(subtype))
                        {
                            vp.MeasuringKind = FTComponent.MeasuringChannelInfo.MeasuringTypeMapping[subtype];
                        }
                        vp.param._f66e_ = FTComponent.MeasuringChannelInfo._f3a26_(vp.MeasuringKind);
                        // mo_unit keeps its old value when the kind has no entry in
                        // MeasuringMoUnitMapping.
                        if (FTComponent.MeasuringChannelInfo.MeasuringMoUnitMapping.ContainsKey(vp.MeasuringKind))
                        {
                            vp.param.mo_unit = FTKB.KBClass.ParameterUnit.GetParameterUnit(FTComponent.MeasuringChannelInfo.MeasuringMoUnitMapping[vp.MeasuringKind]);
                        }
                    }
                    else if (this.input.Name == TagInterval)
                    {
                        // Format falls back to its current value, so a missing unit attribute
                        // keeps the earlier format. The helper unit is created as "s" and then
                        // switched to the unit text for Format.
                        vp.Format = this.ReadTimeUnitAttribute(TagUnit, vp.Format);
                        FTKB.KBClass.ParameterUnit.Quantity02Unit s = new FTKB.KBClass.ParameterUnit.Quantity02Unit("s");
                        s.SetUnit(FTConvert.GetUnitTimeStr(vp.Format));
                        // The value is read in the unit just set and converted to seconds. A
                        // missing value reuses the current Resolution, which is taken as being in the
                        // new unit before conversion.
                        vp.Resolution = s.GetUnitValue(this.ReadDoubleAttribute(TagValue, vp.Resolution), "s");
                    }
                    else if (this.input.Name == TagConRef)
                    {
                        string con1 = this.ReadStringAttribute("con1", "");
                        string con2 = this.ReadStringAttribute("con2", "");
                        // Missing con attributes become empty strings, so ConnectorNames always
                        // has exactly three entries. For example, it is {"P1", "", ""} when only
                        // con1 is present.
                        string con3 = this.ReadStringAttribute("con3", "");
                        //add connector designations
                        vp.ConnectorNames = new string[] { con1, con2, con3 };
                    }
                    else if (this.input.Name == "VAR")
                    {
                        // When the unit attribute is missing or empty, param.unit keeps its old
                        // value, but SetValue is still called with the empty unit. The value falls
                        // back to 0.0.
                        string unit = this.ReadStringAttribute(TagUnit, "");
                        if (!string.IsNullOrEmpty(unit))
                        {
                            vp.param.unit = FTKB.KBClass.ParameterUnit.GetParameterUnit(unit);
                        }
                        vp.param.SetValue(this.ReadDoubleAttribute(TagValue, 0.0), unit);
                        // The custom unit falls back to unit, so the second SetValue runs only
                        // when a custom unit attribute names a different unit. Its value comes
                        // from the custom value attribute, or 0.0 if that is absent, and it is
                        // applied after the first call.
                        string displayUnit = this.ReadStringAttribute(TagCustomUnit, unit);
                        if (displayUnit != unit)
                        {
                            vp.param.SetValue(this.ReadDoubleAttribute(TagCustomValue, 0.0), displayUnit);
                        }
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Reads a cable's children. Each wire child adds a CableWireEntry whose _f19be_ is parsed
        /// from wire-ref. A cable-bundle child sets DefaultText, or sets it to empty when the child
        /// has no value attribute; with several bundles, the last one wins. CD.wires is replaced by
        /// the new list, which is empty if there were no wires.
        /// </summary>
        private void ReadWires(FTComponent.CableInfo CD)
        {
            System.Collections.Generic.List<FTComponent.CableInfo.CableWireEntry> CD_entry = new System.Collections.Generic.List<FTComponent.CableInfo.CableWireEntry>();
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagWire)
                    {
                        string wireRef = this.ReadStringAttribute(TagWireRef, "");
                        FTComponent.CableInfo.CableWireEntry w_entry = new FTComponent.CableInfo.CableWireEntry();
                        // Uses the same drop-first-character parse as the other references here:
                        // "W3" gives 3, a failure gives 0, and an empty reference leaves _f19be_
                        // unassigned.
                        if (wireRef != null && wireRef.Length > 0)
                        {
                            try
                            {
                                w_entry._f19be_ = (long)System.Int64.Parse(wireRef.Substring(1));
                            }
                            catch
                            {
                                w_entry._f19be_ = 0;
                            }
                        }
                        CD_entry.Add(w_entry);
                    }
                    else if (this.input.Name == TagCableBundle)
                    {
                        CD.DefaultText = this.ReadStringAttribute(TagValue, "");
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
            CD.wires = CD_entry;
        }
        /// <summary>
        /// Turns text-view children into label records owned by obj and appends them to
        /// attributeLabels or designationLabels. The type attribute selects one of three kinds:
        /// text, actuating-label, or connection-designation, and the last applies only when obj is
        /// an FTComponent. default_obj_height is the fallback height for the first two kinds, and
        /// default_con_height is the fallback for the third. The loop runs only when _f437d_ is
        /// set; otherwise nothing is read.
        /// </summary>
        private void ReadTextViews(FTObject obj, double default_obj_height, double default_con_height)
        {
            if (this._f437d_)
            {
                while (this.input.Read())
                {
                    if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (this.input.Name == "text-view")
                        {
                            // Each text-view has its own try block, so an exception drops only
                            // that label and the loop carries on with the next child.
                            try
                            {
                                string category = this.ReadStringAttribute(TagType, "");
                                if (category == "text")
                                {
                                    string reference = this.ReadStringAttribute(TagAttribute, "");
                                    string direction = this.ReadStringAttribute(TagDirection, "");
                                    double offset = this.ReadDoubleAttribute("offset", 0.0);
                                    // frameStyle is None unless the frame attribute is true. Only
                                    // then is frame-type read, with Rect as its fallback.
                                    FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frameStyle = !this.ReadBoolAttribute(TagFrame, false) ? FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None : this.ReadTextFrameStyleAttribute("frame-type", FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect);
                                    double textbox_height = this.ReadDoubleAttribute(TagHeight, default_obj_height);
                                    FTComponent.ComponentGraphics.TextAlignHor anchor = this.ReadHAlignAttribute(TagHalign, FTComponent.ComponentGraphics.TextAlignHor.None);
                                    FTComponent.ComponentGraphics.TextAlignVer fontOption = this.ReadVAlignAttribute(TagValign, FTComponent.ComponentGraphics.TextAlignVer.None);
                                    // A text view without an attribute reference produces no
                                    // label, even though its other attributes were read.
                                    if (!string.IsNullOrEmpty(reference))
                                    {
                                        double offsetX = 0.0;
                                        double offsetY = 0.0;
                                        // An unknown direction leaves both offsets at 0. That puts
                                        // x and y at 0 in every branch below.
                                        if (this.direction_offset.ContainsKey(direction))
                                        {
                                            offsetX = this.direction_offset[direction][0];
                                            offsetY = this.direction_offset[direction][1];
                                        }
                                        // For E and W, x is a tenth of the table's X offset. y is
                                        // 0 when |offset| is below 1; otherwise the offset is
                                        // moved 0.1 further from zero and scaled by the table's Y
                                        // offset. With a table entry (X, Y), offset 0.5 gives y 0,
                                        // offset 2 gives y 2.1·Y, and offset -2 gives y -2.1·Y.
                                        if (direction == "E" || direction == "W")
                                        {
                                            if (Math.Abs(offset) < 1.0)
                                            {
                                                this.attributeLabels.Add(new XMLInOut.AttributeLabel(obj, reference, 0.1 * offsetX, 0.0, 0.0, anchor, fontOption, 0.0, 0.0, frameStyle, textbox_height));
                                            }
                                            else if (offset > 0.0)
                                            {
                                                this.attributeLabels.Add(new XMLInOut.AttributeLabel(obj, reference, 0.1 * offsetX, (offset + 0.1) * offsetY, 0.0, anchor, fontOption, 0.0, 0.0, frameStyle, textbox_height));
                                            }
                                            else
                                            {
                                                this.attributeLabels.Add(new XMLInOut.AttributeLabel(obj, reference, 0.1 * offsetX, (offset - 0.1) * offsetY, 0.0, anchor, fontOption, 0.0, 0.0, frameStyle, textbox_height));
                                            }
                                        }
                                        else
                                        {
                                            // Other directions always use (offset + 0.1)·Y for y,
                                            // so offset -2 gives -1.9·Y. They also pass the raw X
                                            // and Y offsets as the two later numeric arguments,
                                            // which the E and W branches leave at 0.
                                            this.attributeLabels.Add(new XMLInOut.AttributeLabel(obj, reference, 0.1 * offsetX, (offset + 0.1) * offsetY, 0.0, anchor, fontOption, offsetX, offsetY, frameStyle, textbox_height));
                                        }
                                    }
                                }
                                else if (category == "actuating-label")
                                {
                                    string reference = this.ReadStringAttribute(TagAttribute, "");
                                    // The direction attribute is read and its value discarded.
                                    this.ReadStringAttribute(TagDirection, "");
                                    double actuation = this.ReadDoubleAttribute("actuation", 0.0);
                                    int order = this.ReadIntAttribute("order", 0);
                                    FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frameStyle = !this.ReadBoolAttribute(TagFrame, false) ? FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None : this.ReadTextFrameStyleAttribute("frame-type", FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect);
                                    double textbox_height = this.ReadDoubleAttribute(TagHeight, default_obj_height);
                                    if (!string.IsNullOrEmpty(reference))
                                    {
                                        // The position depends on actuation and order: x = 5 +
                                        // actuation/10 + 15·order, and y is fixed at -15. For
                                        // actuation 20 and order 2, x = 5 + 2 + 30 = 37. The third
                                        // number is fixed at 90, and both alignments are None.
                                        this.attributeLabels.Add(new XMLInOut.AttributeLabel(obj,
                                            reference, 5.0 + actuation / 10.0 + order * 15, -15.0, 90.0, FTComponent.ComponentGraphics.TextAlignHor.None, FTComponent.ComponentGraphics.TextAlignVer.None, 0.0, 0.0, frameStyle, textbox_height));
                                    }
                                }
                                else if (category == "connection-designation" && obj is FTComponent)
                                {
                                    string connectorName = this.ReadStringAttribute(TagConRef, "");
                                    string reference = this.ReadStringAttribute(TagValue, "");
                                    double default_height = this.ReadDoubleAttribute(TagHeight, default_con_height);
                                    // The connector is looked up by ident on the owning component,
                                    // and an unknown ident produces no label. The height comes
                                    // from the view's own height attribute, falling back to
                                    // default_con_height.
                                    FTConnector connector = (obj as FTComponent).FindConnectorByIdent(connectorName);
                                    if (connector != null)
                                    {
                                        this.designationLabels.Add(new XMLInOut.DesignationLabel(connector, reference, default_height));
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            this.SkipElement();
                        }
                    }
                    else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// When _f437d_ is set, reads connector children and sets the fitting type _f3a9c_ on the
        /// named connector of component. Each category accepts two spellings, a spaced title form
        /// and a compact lowercase form, so "Silencer 2" and "silencer2" both give
        /// FittingType.Silencer. Unknown categories and unknown connector idents change nothing,
        /// and an exception within one connector child is swallowed.
        /// </summary>
        private void ReadConnectorCategories(FTComponent component, System.Collections.Generic.List<XMLInOut.ComponentTextDisplay> pendingReferences)
        {
            if (this._f437d_)
            {
                while (this.input.Read())
                {
                    if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (this.input.Name == "connector")
                        {
                            try
                            {
                                string connectorName = this.ReadStringAttribute(TagConRef, "");
                                FTConnector connector = component.FindConnectorByIdent(connectorName);
                                if (connector != null)
                                {
                                    string category = this.ReadStringAttribute(TagType, "");
                                    // These checks are separate ifs rather than an else chain. All
                                    // the spellings are distinct, so at most one assignment runs
                                    // for a given category.
                                    if (category == "Blind plug" || category == "blind-plug")
                                    {
                                        connector._f3a9c_ = FTConnector.FittingType.BlindPlug;
                                    }
                                    if (category == "Power Supply" || category == "power-supply")
                                    {
                                        connector._f3a9c_ = FTConnector.FittingType._f33ae_;
                                    }
                                    if (category == "Silencer 1" || category == "silencer1")
                                    {
                                        connector._f3a9c_ = FTConnector.FittingType._e1cf_;
                                    }
                                    if (category == "Silencer 2" || category == "silencer2")
                                    {
                                        connector._f3a9c_ = FTConnector.FittingType.Silencer;
                                    }
                                    if (category == "Silencer 3" || category == "silencer3")
                                    {
                                        connector._f3a9c_ = FTConnector.FittingType._e1d0_;
                                    }
                                    if (category == "Silencer 4" || category == "silencer4")
                                    {
                                        connector._f3a9c_ = FTConnector.FittingType._e1d1_;
                                    }
                                    if (category == "Exhaust 1" || category == "exhaust1")
                                    {
                                        connector._f3a9c_ = FTConnector.FittingType._e1d2_;
                                    }
                                    if (category == "Fitting" || category == "fitting")
                                    {
                                        connector._f3a9c_ = FTConnector.FittingType.Fitting;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            this.SkipElement();
                        }
                    }
                    else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads a component's descriptive children into component itself, its DKI, its _f34d7_
        /// block and, for class type _e165_, its _e165_ part. Designation and attribute children
        /// append ComponentTextDisplay entries to pendingReferences when they carry a display
        /// reference. Attribute children may also record entries in attrib_id_mapping. Recognised
        /// children are read only from their attributes; unrecognised ones go to SkipElement.
        /// </summary>
        private void _f4941_(FTComponent component, System.Collections.Generic.List<XMLInOut.ComponentTextDisplay> pendingReferences, System.Collections.Generic.Dictionary<string, string> old_designation_mapping)
        {
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagPartNumber)
                    {
                        component.DKI.part_nr = this.ReadStringAttribute(TagValue, "");
                    }
                    else if (this.input.Name == TagSymbolName)
                    {
                        component.DKI.sym_name = this.ReadStringAttribute(TagValue, "");
                    }
                    else if (this.input.Name == TagDomain)
                    {
                        component.DKI.domain = this.ReadStringAttribute(TagValue, "");
                    }
                    else if (this.input.Name == TagDesignation)
                    {
                        // The designation child sets the component designation and a group of
                        // _f34d7_ texts and flags from its attributes.
                        component.designation = this.ReadStringAttribute(TagValue, "");

                        // A non-empty display reference queues a ComponentTextDisplay for the
                        // component with a null attribute.
                        string linkUrl = this.ReadStringAttribute(TagDisplayRef, "");
                        if (linkUrl != null && linkUrl.Length > 0)
                        {
                            XMLInOut.ComponentTextDisplay reference = new XMLInOut.ComponentTextDisplay(component, null, linkUrl);
                            pendingReferences.Add(reference);
                        }

                        component._f34d7_._f39ce_ = this.ReadBoolAttribute(TagDetailedDesignation, false);
                        component._f34d7_._f3257_ = this.ReadBoolAttribute(TagSuppressInherited, true);
                        // Three of these attributes fall back to null, so a missing attribute can
                        // be told apart from an empty one: the flag is true only when the
                        // attribute is missing. For example, an installation id of "" sets _f39cb_
                        // to false and leaves _f1292_ unchanged, while "=A1" sets it to false and
                        // stores the text.
                        string heightText = this.ReadStringAttribute(TagInstallationId, null);
                        component._f34d7_._f39cb_ = heightText == null;
                        if (heightText != null &&
                            heightText.Length > 0)
                        {
                            component._f34d7_._f1292_ = heightText;
                        }
                        string extentText = this.ReadStringAttribute(TagCircuitId, null);
                        component._f34d7_._f39cd_ = extentText == null;
                        if (extentText != null &&
                            extentText.Length > 0)
                        {
                            component._f34d7_._f1294_ = extentText;
                        }
                        // The component id falls back to "", so it has no presence flag. An empty
                        // or missing value leaves _f39c9_ untouched.
                        string colorText = this.ReadStringAttribute(TagComponentId, "");
                        if (colorText != null &&
                            colorText.Length > 0)
                        {
                            component._f34d7_._f39c9_ = colorText;
                        }
                        // Prefix and postfix are assigned whenever the attribute is present, even
                        // when it is empty, so an explicit empty attribute clears the text. Only a
                        // missing attribute keeps the old text.
                        string shieldBegin = this.ReadStringAttribute(TagPrefix, null);
                        if (shieldBegin != null)
                        {
                            component._f34d7_.PrefixText = shieldBegin;
                        }
                        string shieldEnd = this.ReadStringAttribute(TagPostfix, null);
                        if (shieldEnd != null)
                        {
                            component._f34d7_._f39ca_ = shieldEnd;
                        }
                        string offsetText = this.ReadStringAttribute(TagLocationId, null);
                        component._f34d7_._f39cc_ = offsetText == null;
                        if (offsetText != null && offsetText.Length > 0)
                        {
                            component._f34d7_._f1293_ = offsetText;
                        }
                        // designating_system is always overwritten, and it becomes _e1a9_ when the
                        // attribute is missing.
                        FTComponent.DesignatingSystem designatingSystem = this.ReadDesignatingSystemAttribute(TagDesignatingSystem, FTComponent.DesignatingSystem._e1a9_);
                        component._f34d7_.designating_system = designatingSystem;
                        string fixSystemRef = this.ReadStringAttribute(TagParentObject, "");
                        if (!string.IsNullOrEmpty(fixSystemRef))
                        {
                            component._f34d7_._f1d2b_ = fixSystemRef;
                        }
                        // _f14d8_ is read only when _f4881_ or _f4882_ is set; otherwise it keeps
                        // its value.
                        if (this._f4881_ || this._f4882_)
                        {
                            component._f34d7_._f14d8_ = this.ReadLongAttribute(TagParentRef, 0L);
                        }
                    }
                    else if (this.input.Name == TagDescription)
                    {
                        // For class type _e165_ with a non-null _e165_, the description goes to
                        // _e165_.designation. In every other case, including type _e165_ with a
                        // null part, it goes to DKI.description.
                        if (component.ClassType == FTObject.ObjectType._e165_ &&
                            component._e165_ != null)
                        {
                            component._e165_.designation = this.ReadStringAttribute(TagValue, "");
                        }
                        else
                        {
                            component.DKI.description = this.ReadStringAttribute(TagValue, "");
                        }
                    }
                    else if (this.input.Name == TagDbSrc)
                    {
                        component.DKI._f1c96_ = this.ReadStringAttribute(TagValue, null);
                    }
                    else if (this.input.Name == TagTerminalStrip)
                    {
                        // This element and the next five apply only to class type _e165_ with a
                        // non-null _e165_. For other components they are neither read nor skipped,
                        // so the loop reads past them when they are self-closing.
                        if (component.ClassType == FTObject.ObjectType._e165_ &&
                            component._e165_ != null)
                        {
                            component._e165_._f1080_ = this.ReadStringAttribute(TagValue, "");
                        }
                    }
                    else if (this.input.Name == TagIntTarget)
                    {
                        if (component.ClassType == FTObject.ObjectType._e165_ &&
                            component._e165_ != null)
                        {
                            component._e165_._f34fe_._f34fa_ = this.ReadStringAttribute(TagConRef, "");
                        }
                    }
                    else if (this.input.Name == TagExtTarget)
                    {
                        if (component.ClassType == FTObject.ObjectType._e165_ &&
                            component._e165_ != null)
                        {
                            component._e165_._f34ff_._f34fa_ = this.ReadStringAttribute(TagConRef, "");
                        }
                    }
                    else if (this.input.Name == TagReverseOrientation)
                    {
                        if (component.ClassType == FTObject.ObjectType._e165_ &&
                            component._e165_ != null)
                        {
                            component._e165_._f28fd_ = this.ReadBoolAttribute(TagValue, false);
                        }
                    }
                    else if (this.input.Name == TagDisplayDirection)
                    {
                        if (component.ClassType == FTObject.ObjectType._e165_ &&
                            component._e165_ != null)
                        {
                            component._e165_._f1285_ = this.ReadBoolAttribute(TagValue, true);
                        }
                    }
                    else if (this.input.Name == TagDisplayLevel)
                    {
                        if (component.ClassType == FTObject.ObjectType._e165_ &&
                            component._e165_ != null)
                        {
                            component._e165_._f39ec_ = this.ReadBoolAttribute(TagValue, false);
                        }
                    }
                    else if (this.input.Name == TagLevel)
                    {
                        if (component.ClassType == FTObject.ObjectType._e165_ &&
                            component._e165_ != null)
                        {
                            // level falls back to 1 when the value attribute is missing.
                            component._e165_.level = this.ReadIntAttribute(TagValue, 1);
                        }
                    }
                    else if (this.input.Name == TagAttribute && this.input.HasAttributes)
                    {
                        // attrName comes from the ident attribute and attrId from the name
                        // attribute. The value and comment attributes supply the description and
                        // the type that are passed on.
                        string attrName = this.ReadStringAttribute(TagIdent, "");
                        string attrId = this.ReadStringAttribute(TagName, "");
                        string attrDescription = this.ReadStringAttribute(TagValue, "");
                        string attrType = this.ReadStringAttribute(TagComment, "");
                        FTComponent.ComponentAttribute attribute = null;
                        // Named attributes go into the DKI set. Unnamed ones become user
                        // attributes, unless their id equals RefLocation.
                        if (!string.IsNullOrEmpty(attrName))
                        {
                            attribute = component.DKI.SetAttribute(attrName, attrId, attrDescription, attrType);
                        }
                        else if (attrId != FTConst.RefLocation)
                        {
                            // UserAttributes is created on first use, so a component with no
                            // unnamed attributes keeps it null.
                            if (component.UserAttributes == null)
                            {
                                component.UserAttributes = new System.Collections.Generic.List<FTComponent.ComponentAttribute>();
                            }
                            string linkText = this.ReadStringAttribute(TagUserIdent, "");
                            // A user ident that starts with "~" replaces the id, so a user ident
                            // "~7" produces an attribute with id "~7". Other user idents are
                            // ignored.
                            if (linkText.StartsWith("~"))
                            {
                                attrId = linkText;
                            }
                            FTComponent.ComponentAttribute userAttribute = new FTComponent.ComponentAttribute(attrId, attrDescription, attrType);
                            userAttribute._f3971_ = this.ReadBoolAttribute(TagReadOnly, false);
                            component.UserAttributes.Add(userAttribute);
                            attribute = userAttribute;
                        }
                        // With _f4881_ set, the attribute's ID is taken from the internal-id
                        // attribute, keeping its current ID if that is absent. Otherwise, a
                        // positive internal id maps to the attribute in attrib_id_mapping. Zero,
                        // negative values and the -1 fallback are ignored, and a repeated id
                        // overwrites the earlier entry. If no attribute was made, nothing is
                        // stored on either path.
                        if (this._f4881_ && attribute != null)
                        {
                            attribute.ID = this.ReadLongAttribute(TagInternalID, attribute.ID);
                        }
                        else
                        {
                            long mappedId = this.ReadLongAttribute(TagInternalID, -1L);
                            if (mappedId > 0 && attribute != null)
                            {
                                this.attrib_id_mapping[mappedId] = attribute;
                            }
                        }
                        // As with the designation's reference, a non-empty display reference
                        // queues a ComponentTextDisplay, here carrying the attribute just read.
                        // Nothing is queued when no attribute was made.
                        string attrLinkUrl = this.ReadStringAttribute(TagDisplayRef, "");
                        if (attribute != null && attrLinkUrl != null && attrLinkUrl.Length > 0)
                        {
                            XMLInOut.ComponentTextDisplay attrReference = new XMLInOut.ComponentTextDisplay(component, attribute, attrLinkUrl);
                            pendingReferences.Add(attrReference);
                        }
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Returns one Requirement for each required-symbol child that has attributes, in document
        /// order; bare ones are ignored. Quantity falls back to 1, _f52a_ and _f3e41_ fall back to
        /// null, and symbol and connector fall back to empty strings. An element with no such
        /// children yields an empty list.
        /// </summary>
        private System.Collections.Generic.List<Requirement> ReadRequirements()
        {
            System.Collections.Generic.List<Requirement> lamps = new System.Collections.Generic.List<Requirement>();
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagRequiredSymbol)
                    {
                        if (this.input.HasAttributes)
                        {
                            Requirement lamp = new Requirement();
                            lamp._f52a_ = this.ReadStringAttribute(TagCompType, null);
                            lamp.symbol = this.ReadStringAttribute(TagName, "");
                            lamp.connector = this.ReadStringAttribute(TagConnector, "");
                            lamp.count = this.ReadIntAttribute(TagQuantity, 1);
                            lamp._f3e41_ = this.ReadStringAttribute(TagDialogColumn, null);
                            lamps.Add(lamp);
                        }
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
            return lamps;
        }
        /// <summary>
        /// Sets fields of component._f3a3c_ from its children, and each child is read only when it
        /// has attributes. The type child goes into _f52a_, and three boolean flags fall back to
        /// false. A non-empty requirements child replaces _f3968_ with the list from
        /// ReadRequirements, while an empty one leaves _f3968_ as it is.
        /// </summary>
        private void ReadLampSettings(FTComponent component)
        {
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagType)
                    {
                        if (this.input.HasAttributes)
                        {
                            component._f3a3c_._f52a_ = this.ReadStringAttribute(TagValue, "");
                        }
                    }
                    else if (this.input.Name == TagIsSecondaryElement)
                    {
                        if (this.input.HasAttributes)
                        {
                            component._f3a3c_._f3965_ = this.ReadBoolAttribute(TagValue, false);
                        }
                    }
                    else if (this.input.Name == TagIsContactActuator)
                    {
                        if (this.input.HasAttributes)
                        {
                            component._f3a3c_._f3963_ = this.ReadBoolAttribute(TagValue, false);
                        }
                    }
                    else if (this.input.Name == TagSkipForLineDesignation)
                    {
                        if (this.input.HasAttributes)
                        {
                            component._f3a3c_._f3964_ = this.ReadBoolAttribute(TagValue, false);
                        }
                    }
                    else if (this.input.Name == TagImxRequirements)
                    {
                        // ReadRequirements stops on the requirements element's end tag, so this
                        // loop continues with the next sibling. An empty requirements element has
                        // no end tag, which is why it is not passed on.
                        if (!this.input.IsEmptyElement)
                        {
                            component._f3a3c_._f3968_ = this.ReadRequirements();
                        }
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Applies a connector's child elements to con._f3a98_, and also to con.designation when
        /// the designation is inherited. Most children take effect only when they have attributes,
        /// but the target child is read regardless. Recognised children are read only from their
        /// attributes, so they are expected to be self-closing; anything else goes to SkipElement.
        /// </summary>
        private void ReadConnectorSettings(FTConnector con)
        {
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagType)
                    {
                        if (this.input.HasAttributes)
                        {
                            con._f3a98_._f13f0_ = this.ReadStringAttribute(TagValue, "");
                        }
                    }
                    else if (this.input.Name == TagPosition)
                    {
                        if (this.input.HasAttributes)
                        {
                            // The flag is false only when the value equals TagRight. A missing
                            // value uses TagLeft.
                            con._f3a98_._f3a7e_ = this.ReadStringAttribute(TagValue, TagLeft) != TagRight;
                        }
                    }
                    else if (this.input.Name == TagEditable)
                    {
                        if (this.input.HasAttributes)
                        {
                            con._f3a98_.editable = this.ReadBoolAttribute(TagValue, false);
                        }
                    }
                    else if (this.input.Name == TagSuppressInherited)
                    {
                        if (this.input.HasAttributes)
                        {
                            // suppress-inherited falls back to true, while the other flags in this
                            // method fall back to false.
                            con._f3a98_._f3257_ = this.ReadBoolAttribute(TagValue, true);
                        }
                    }
                    else if (this.input.Name == TagSuppressAllInherited)
                    {
                        if (this.input.HasAttributes)
                        {
                            con._f3a98_._f3a7a_ = this.ReadBoolAttribute(TagValue, false);
                        }
                    }
                    else if (this.input.Name == TagDescription)
                    {
                        if (this.input.HasAttributes)
                        {
                            con._f3a98_.description = this.ReadStringAttribute(TagValue, "");
                        }
                    }
                    else if (this.input.Name == TagInheritDesignation)
                    {
                        if (this.input.HasAttributes)
                        {
                            con._f3a98_._f3a79_ = this.ReadBoolAttribute(TagValue, false);
                            // When inheritance is on, the component's designation is copied at
                            // this moment. If con.component is null, the access throws, the
                            // exception is swallowed and con.designation stays as it was.
                            if (con._f3a98_._f3a79_)
                            {
                                try
                                {
                                    con.designation = con.component.designation;
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    else if (this.input.Name == TagTarget)
                    {
                        // _f34fa_ is set even when empty. _f110e_ comes from the int-target
                        // attribute only when _f4881_ or _f4882_ is set.
                        string reference = this.ReadStringAttribute(TagValue, "");
                        con._f3a98_._f34fa_ = reference;
                        if (this._f4881_ || this._f4882_)
                        {
                            con._f3a98_._f110e_ = this.ReadLongAttribute(TagIntTarget, 0L);
                        }
                        string linkUrl = this.ReadStringAttribute(TagCompRef, "");
                        // The component reference uses the same drop-first-character parse: "C12"
                        // gives 12, and an empty remainder or a non-number gives 0.
                        if (!string.IsNullOrEmpty(linkUrl))
                        {
                            try
                            {
                                con._f3a98_._f3a7c_ = (long)Int64.Parse(linkUrl.Substring(1));
                            }
                            catch
                            {
                                con._f3a98_._f3a7c_ = 0;
                            }
                        }
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Adds an EventHandlerItem to component.event_handlers for each event child that meets
        /// three conditions. Its type must match one of the known event tags, its action must match
        /// one of the known action tags, and it must name a handler through object-ref or, failing
        /// that, page-ref. event_handlers is created on first use, and new items are appended to
        /// any already there.
        /// </summary>
        private void ReadEventHandlers(FTComponent component)
        {
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (this.input.Name == TagEvent)
                    {
                        if (this.input.HasAttributes)
                        {
                            string eventName = this.ReadStringAttribute(TagType, null);
                            string modifier = this.ReadStringAttribute(TagAction, null);
                            string handler = this.ReadStringAttribute(TagObjectRef, null);
                            // The object reference wins when both references are present, and an
                            // empty object-ref still counts as present. page-ref is consulted only
                            // when object-ref is missing entirely.
                            if (handler == null)
                            {
                                handler = this.ReadStringAttribute(TagPageRef, null);
                            }
                            if (eventName != null && modifier != null && handler != null)
                            {
                                // Five event names and five actions are recognised. Anything else
                                // leaves the matching value at None, and the item is silently
                                // dropped at the check below. For instance, a right double click
                                // with an unknown action adds nothing.
                                FTComponent.EventHandlerItem._f3969_ eventType = FTComponent.EventHandlerItem._f3969_.None;
                                if (eventName == TagLeftMouseClick)
                                {
                                    eventType = FTComponent.EventHandlerItem._f3969_._e19f_;
                                }
                                else if (eventName == TagLeftMouseDblClick)
                                {
                                    eventType = FTComponent.EventHandlerItem._f3969_._e1a0_;
                                }
                                else if (eventName == TagRightMouseClick)
                                {
                                    eventType = FTComponent.EventHandlerItem._f3969_._e1a1_;
                                }
                                else if (eventName == TagRightMouseDblClick)
                                {
                                    eventType = FTComponent.EventHandlerItem._f3969_._e1a2_;
                                }
                                else if (eventName == TagMouseOver)
                                {
                                    eventType = FTComponent.EventHandlerItem._f3969_._e1a3_;
                                }
                                FTComponent.EventHandlerItem._f396a_ modifierType = FTComponent.EventHandlerItem._f396a_.None;
                                if (modifier == TagGotoObject)
                                {
                                    modifierType = FTComponent.EventHandlerItem._f396a_._e1a4_;
                                }
                                else if (modifier == TagGotoPage)
                                {
                                    modifierType = FTComponent.EventHandlerItem._f396a_._e1a5_;
                                }
                                else if (modifier == TagObjectProperties)
                                {
                                    modifierType = FTComponent.EventHandlerItem._f396a_._e1a6_;
                                }
                                else if (modifier == TagPageProperties)
                                {
                                    modifierType = FTComponent.EventHandlerItem._f396a_._e1a7_;
                                }
                                else if (modifier == TagDisplayToolTip)
                                {
                                    modifierType = FTComponent.EventHandlerItem._f396a_._e1a8_;
                                }
                                if (eventType != FTComponent.EventHandlerItem._f3969_.None &&
                                    modifierType != FTComponent.EventHandlerItem._f396a_.None &&
                                    handler != null)
                                {
                                    FTComponent.EventHandlerItem eventHandler = new FTComponent.EventHandlerItem(eventType, handler, modifierType);
                                    if (component.event_handlers == null)
                                    {
                                        component.event_handlers = new List<FTComponent.EventHandlerItem>();
                                    }
                                    component.event_handlers.Add(eventHandler);
                                }
                            }
                        }
                    }
                    else
                    {
                        this.SkipElement();
                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Stores the text of CDATA sections as a list of lines in component.GraphProps.tags. Other
        /// node kinds are passed over until the first end tag. When several CDATA sections occur,
        /// each replaces the list, so the last one wins.
        /// </summary>
        private void ReadScript(FTComponent component)
        {
            while (this.input.Read())
            {
                if (this.input.NodeType == System.Xml.XmlNodeType.CDATA)
                {
                    try
                    {
                        // Leading and trailing spaces, tabs and line breaks are trimmed first. The
                        // text is then split on '\n' and '\r' separately, so a "\r\n" line end
                        // leaves an empty entry: "a\r\nb" gives ["a", "", "b"]. Inner lines keep
                        // their own indentation, and any exception leaves tags unchanged.
                        List<string> instructions = new List<string>(this.input.Value.Trim("\n\r\t ".ToCharArray()).Split("\n\r".ToCharArray()));
                        component.GraphProps.tags = instructions;
                    }
                    catch
                    {

                    }
                }
                else if (this.input.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }
    }
}
