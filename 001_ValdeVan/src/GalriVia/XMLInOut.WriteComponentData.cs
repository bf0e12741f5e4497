/*
 * Writes parts of the project's data into XML through the shared writer this.output: component
 * parameters, event handlers, component attributes, failure models, designations and the settings
 * of the parts list and other report lists. Each method appends at the writer's current position,
 * and on a normal return it has closed every element it opened. Most attributes are written only
 * when their value differs from a default. That default is either a literal in the code or the
 * value on a newly constructed settings object, so a default value is left out of the file.
 * WriteFailureModels sends its knowledge-base entries through WriteParameter. The cable-list,
 * connection-list and flex-list writers all use WriteDisplayFileList to write the file references
 * of their scope.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GalriVia {
    public partial class XMLInOut {
        /// <summary>
        /// Writes one element per parameter, using the tag from GetKindTag and the parameter's name
        /// as its identifier. A Static parameter writes nothing. An Output parameter writes nothing
        /// unless it has an OPC binding, a controller label, a unit or a display name. Output
        /// parameters never get value attributes. The label, alias, controller range, OPC, validity
        /// and slider attributes are handled the same way for every kind that gets past these
        /// checks.
        /// </summary>
        private void WriteParameter(FTKB.KBClass.FTParameter param)
        {
            if (param._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind.Static)
            {
                if (param._f3da1_ == FTKB.KBClass.FTParameter.ParameterKind.Output)
                {
                    // An Output parameter with no OPC binding, an empty controller label, an empty
                    // unit string and no display name is dropped here. The return comes before
                    // WriteStartElement, so the writer is left unchanged and no element needs to
                    // be closed.
                    if (param.opc == null && string.IsNullOrEmpty(param.ControllerLabel) && string.IsNullOrEmpty(param.unit.GetUnitString()) && string.IsNullOrEmpty(param.display_name))
                    {
                        return;
                    }
                }

                // From here an element is open, and the WriteEndElement at the end of this block
                // closes it. Every attribute below must be written before that close.
                this.output.WriteStartElement(param.GetKindTag());
                this.output.WriteAttributeString(XMLInOut.TagIdent, param.name);
                // text holds the unit that ends up in the unit attribute. For the five unit
                // strings tested below it is replaced by a target unit. Any other unit, including
                // an empty one, stays as it was read.
                string text = param.unit.GetUnitString();
                // For cfm or scfm, the original value and unit are kept under TagCustomValue and
                // TagCustomUnit, and the parameter is then switched to the flow unit
                // FTUnitFlow._ee7_ before its value is written. Example: a parameter in "cfm" gets
                // its original number as the custom value and "cfm" as the custom unit, and later
                // gets the converted number and target unit as TagValue and TagUnit.
                if (text == "cfm" || text == "scfm")
                {
                    // ChangeUnit below is called on the object that Clone returns. The local param
                    // now refers to that object, so every later read in this method uses it,
                    // including the value and slider strings.
                    param = param.Clone();
                    if (param._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind.Output)
                    {
                        // The custom value is read before ChangeUnit, so it is the number in the
                        // original unit. Output parameters get no custom value, just as they get
                        // no main value further down.
                        this.output.WriteAttributeString(XMLInOut.TagCustomValue, param._f3e15_(-1));
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        this.output.WriteAttributeString(XMLInOut.TagCustomUnit, text);
                    }
                    // text is overwritten with the target unit string, and the same string is
                    // passed to ChangeUnit, so the written unit matches the converted value.
                    text = FTConvert.GetUnitFlowStr(FTUnitFlow._ee7_);
                    param.ChangeUnit(text);
                }
                else if (text == "in3" || text == "ft3")
                {
                    param = param.Clone();
                    if (param._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind.Output)
                    {
                        this.output.WriteAttributeString(XMLInOut.TagCustomValue, param._f3e15_(-1));
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        this.output.WriteAttributeString(XMLInOut.TagCustomUnit, text);
                    }
                    // Volumes in in3 or ft3 are moved to FTUnitVolume._ef8_ in the same order as
                    // the flow branch: custom value, custom unit, then ChangeUnit.
                    text = FTConvert.GetUnitVolumeStr(FTUnitVolume._ef8_);
                    param.ChangeUnit(text);
                }
                else if (text == "mmHg")
                {
                    param = param.Clone();
                    if (param._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind.Output)
                    {
                        this.output.WriteAttributeString(XMLInOut.TagCustomValue, param._f3e15_(-1));
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        this.output.WriteAttributeString(XMLInOut.TagCustomUnit, text);
                    }
                    // mmHg and inHg have different pressure targets, FTUnitPress._ee2_ and
                    // FTUnitPress._ee3_, which is why they are separate branches.
                    text = FTConvert.GetUnitPressStr(FTUnitPress._ee2_);
                    param.ChangeUnit(text);
                }
                else if (text == "inHg")
                {
                    param = param.Clone();
                    if (param._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind.Output)
                    {
                        this.output.WriteAttributeString(XMLInOut.TagCustomValue, param._f3e15_(-1));
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        this.output.WriteAttributeString(XMLInOut.TagCustomUnit, text);
                    }
                    text = FTConvert.GetUnitPressStr(FTUnitPress._ee3_);
                    param.ChangeUnit(text);
                }
                else if (text == "rpm")
                {
                    param = param.Clone();
                    if (param._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind.Output)
                    {
                        this.output.WriteAttributeString(XMLInOut.TagCustomValue, param._f3e15_(-1));
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        this.output.WriteAttributeString(XMLInOut.TagCustomUnit, text);
                    }
                    // rpm is converted to FTUnitRotSpeed._efc_ in the same way. Unit strings are
                    // compared exactly, so a string in different case, such as "RPM", takes no
                    // branch and is written unchanged.
                    text = FTConvert.GetUnitRotSpeedStr(FTUnitRotSpeed._efc_);
                    param.ChangeUnit(text);
                }

                // Value attributes are written for every kind except Output. Static parameters
                // have already been excluded by the outer test.
                if (param._f3da1_ != FTKB.KBClass.FTParameter.ParameterKind.Output)
                {
                    // Only a State parameter that is an FTParameterReal, with a non-null name and
                    // a non-null _f66e_, may be written as a boolean. All other parameters take
                    // the else branch and get the formatted value.
                    if (param._f3da1_ == FTKB.KBClass.FTParameter.ParameterKind.State && param.name != null && param._f66e_ != null && param is FTKB.KBClass.FTParameterReal)
                    {
                        // The two prefixes must pair: a name starting with "out" with an _f66e_
                        // starting with "Q", or a name starting with "in" with an _f66e_ starting
                        // with "I". Example: name "out2", _f66e_ "Q0.1" and value 0.0 give
                        // "False", and any other value, such as 0.5 or -1, gives "True". Name
                        // "out2" with _f66e_ "I0.1" does not pair, so it falls back to the
                        // formatted value.
                        if ((param.name.StartsWith("out") && param._f66e_.StartsWith("Q")) || (param.name.StartsWith("in") && param._f66e_.StartsWith("I")))
                        {
                            this.output.WriteAttributeString(XMLInOut.TagValue, param.GetMoUnitValue() == 0.0 ? "False" : "True");
                        }
                        else
                        {
                            this.output.WriteAttributeString(XMLInOut.TagValue, param._f3e15_(-1));
                        }
                    }
                    else
                    {
                        // Every value string in this method comes from _f3e15_ called with -1,
                        // both for the main value and for the custom value.
                        this.output.WriteAttributeString(XMLInOut.TagValue, param._f3e15_(-1));
                    }
                }

                // After a conversion this is the target unit, not the original one. The original
                // unit was already stored under TagCustomUnit.
                if (!string.IsNullOrEmpty(text))
                {
                    this.output.WriteAttributeString(XMLInOut.TagUnit, text);
                }
                // The label and alias are skipped only when null or empty. The OPC strings below
                // are also skipped when they contain only whitespace.
                if (!string.IsNullOrEmpty(param.ControllerLabel))
                {
                    this.output.WriteAttributeString(XMLInOut.TagLabel, param.ControllerLabel);
                }
                if (!string.IsNullOrEmpty(param.display_name))
                {
                    this.output.WriteAttributeString(XMLInOut.TagAlias, param.display_name);
                }
                // NaN marks an unset controller bound. Each bound is tested on its own, so a
                // parameter that has only a minimum gets only TagControllerMin.
                if (!double.IsNaN(param.ControllerMin))
                {
                    this.WriteDoubleAttribute(XMLInOut.TagControllerMin, param.ControllerMin);
                }
                if (!double.IsNaN(param.ControllerMax))
                {
                    this.WriteDoubleAttribute(XMLInOut.TagControllerMax, param.ControllerMax);
                }
                // Only a positive ControllerIndex is recorded, as the boolean true. Zero and negative
                // values write nothing.
                if (param.ControllerIndex > 0)
                {
                    this.WriteBoolAttribute(XMLInOut.TagStepwiseControl, true);
                }
                // OPC settings are written only where they differ from neutral values: blank
                // strings, factor 1.0, offset 0.0 and active true are all left out. Example:
                // factor 2.5 with offset 0 and active true writes only opc-factor.
                if (param.opc != null)
                {
                    if (!string.IsNullOrWhiteSpace(param.opc.server_name))
                    {
                        this.output.WriteAttributeString("opc-server-name", param.opc.server_name);
                    }
                    if (!string.IsNullOrWhiteSpace(param.opc.server_url))
                    {
                        this.output.WriteAttributeString("opc-server-url", param.opc.server_url);
                    }
                    if (!string.IsNullOrWhiteSpace(param.opc.variable))
                    {
                        this.output.WriteAttributeString("opc-var", param.opc.variable);
                    }
                    if (param.opc.factor != 1.0)
                    {
                        this.WriteDoubleAttribute("opc-factor", param.opc.factor);
                    }
                    if (param.opc.offset != 0.0)
                    {
                        this.WriteDoubleAttribute("opc-offset", param.opc.offset);
                    }
                    if (!param.opc.active)
                    {
                        this.WriteBoolAttribute("opc-active", false);
                    }
                }
                // This branch runs only when UseAlternateValue is true, so the boolean written is always
                // false.
                if (param.UseAlternateValue)
                {
                    this.WriteBoolAttribute(XMLInOut.TagValid, !param.UseAlternateValue);
                    // The recommended value is written only for an FTParameterReal, using its
                    // _f3e14_ formatter with -1. Other parameter types get only the validity flag.
                    if (param is FTKB.KBClass.FTParameterReal)
                    {
                        this.output.WriteAttributeString("recommended", ((FTKB.KBClass.FTParameterReal)param)._f3e14_(-1));
                    }
                }
                // Slider limits are written only when the slider range is not empty. Each limit is
                // then written only where it differs from the parameter's own limit. Example: a
                // slider from 0 to 100 on a parameter whose range is 0 to 200 writes only
                // TagSliderMax. A slider whose minimum and maximum are equal writes neither. Both
                // strings are formatted with text, so they follow any unit conversion above.
                if (param.GetSliderMoUnitMinValue() != param.GetSliderMoUnitMaxValue())
                {
                    if (param.GetSliderMoUnitMinValue() != param.GetMoUnitMinValue())
                    {
                        this.output.WriteAttributeString(XMLInOut.TagSliderMin, param.GetSliderMinString(text, -1));
                    }
                    if (param.GetSliderMoUnitMaxValue() != param.GetMoUnitMaxValue())
                    {
                        this.output.WriteAttributeString(XMLInOut.TagSliderMax, param.GetSliderMaxString(text, -1));
                    }
                }
                // Closes the element opened with GetKindTag. The early-return path never reaches
                // this line because it opened nothing.
                this.output.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one event element. The type attribute comes from the trigger value _f396b_ and
        /// the action attribute from _f520_. A value that is not one of the listed cases adds no
        /// attribute, but the element is still opened and closed, so the output can hold an event
        /// with no type or no action.
        /// </summary>
        private void WriteEvent(FTComponent.EventHandlerItem ev)
        {
            this.output.WriteStartElement(XMLInOut.TagEvent);
            switch (ev._f396b_)
            {
                case FTComponent.EventHandlerItem._f3969_._e19f_:
                    this.output.WriteAttributeString(XMLInOut.TagType, XMLInOut.TagLeftMouseClick);
                    break;
                case FTComponent.EventHandlerItem._f3969_._e1a0_:
                    this.output.WriteAttributeString(XMLInOut.TagType, XMLInOut.TagLeftMouseDblClick);
                    break;
                case FTComponent.EventHandlerItem._f3969_._e1a1_:
                    this.output.WriteAttributeString(XMLInOut.TagType, XMLInOut.TagRightMouseClick);
                    break;
                case FTComponent.EventHandlerItem._f3969_._e1a2_:
                    this.output.WriteAttributeString(XMLInOut.TagType, XMLInOut.TagRightMouseDblClick);
                    break;
                case FTComponent.EventHandlerItem._f3969_._e1a3_:
                    this.output.WriteAttributeString(XMLInOut.TagType, XMLInOut.TagMouseOver);
                    break;
            }
            // ev.obj is written as a page reference or an object reference, depending on the
            // action. The goto-page and page-properties actions use TagPageRef, and the other
            // three use TagObjectRef. The string is written as given; nothing here checks that it
            // names an existing target.
            switch (ev._f520_)
            {
                case FTComponent.EventHandlerItem._f396a_._e1a4_:
                    this.output.WriteAttributeString(XMLInOut.TagAction, XMLInOut.TagGotoObject);
                    this.output.WriteAttributeString(XMLInOut.TagObjectRef, ev.obj);
                    break;
                case FTComponent.EventHandlerItem._f396a_._e1a5_:
                    this.output.WriteAttributeString(XMLInOut.TagAction, XMLInOut.TagGotoPage);
                    this.output.WriteAttributeString(XMLInOut.TagPageRef, ev.obj);
                    break;
                case FTComponent.EventHandlerItem._f396a_._e1a6_:
                    this.output.WriteAttributeString(XMLInOut.TagAction, XMLInOut.TagObjectProperties);
                    this.output.WriteAttributeString(XMLInOut.TagObjectRef, ev.obj);
                    break;
                case FTComponent.EventHandlerItem._f396a_._e1a7_:
                    this.output.WriteAttributeString(XMLInOut.TagAction, XMLInOut.TagPageProperties);
                    this.output.WriteAttributeString(XMLInOut.TagPageRef, ev.obj);
                    break;
                case FTComponent.EventHandlerItem._f396a_._e1a8_:
                    this.output.WriteAttributeString(XMLInOut.TagAction, XMLInOut.TagDisplayToolTip);
                    this.output.WriteAttributeString(XMLInOut.TagObjectRef, ev.obj);
                    break;
            }
            this.output.WriteEndElement();
        }

        /// <summary>
        /// Writes one attribute element, or nothing when both id and name are null or empty.
        /// </summary>
        private void WriteComponentAttribute(FTComponent.ComponentAttribute attrib, bool save_selection_flag)
        {
            bool flag = !string.IsNullOrEmpty(attrib.id);
            bool flag2 = !string.IsNullOrEmpty(attrib.name);
            // flag3 also needs a name, so _f396d_ is never written unless a name is present as
            // well.
            bool flag3 = flag2 && !string.IsNullOrEmpty(attrib._f396d_);
            if (flag || flag2)
            {
                this.output.WriteStartElement(XMLInOut.TagAttribute);
                if (flag)
                {
                    this.output.WriteAttributeString(XMLInOut.TagIdent, attrib.id);
                }
                if (flag2)
                {
                    // When both name and _f396d_ are present, name moves to TagUserIdent and
                    // _f396d_ takes TagName. Example: name "Voltage" with _f396d_ "U" gives
                    // TagUserIdent "Voltage" and TagName "U". With _f396d_ empty, the result is
                    // just TagName "Voltage".
                    if (flag3)
                    {
                        this.output.WriteAttributeString(XMLInOut.TagUserIdent, attrib.name);
                        this.output.WriteAttributeString(XMLInOut.TagName, attrib._f396d_);
                    }
                    else
                    {
                        this.output.WriteAttributeString(XMLInOut.TagName, attrib.name);
                    }
                }
                if (!string.IsNullOrEmpty(attrib.value))
                {
                    this.output.WriteAttributeString(XMLInOut.TagValue, attrib.value);
                }
                // The read-only and inherit flags default to false and are written only when true,
                // so the value passed in these two calls is always true.
                if (attrib._f3971_)
                {
                    this.WriteBoolAttribute(XMLInOut.TagReadOnly, attrib._f3971_);
                }
                if (attrib.inherited)
                {
                    this.WriteBoolAttribute(XMLInOut.TagInherit, attrib.inherited);
                }
                if (!string.IsNullOrEmpty(attrib.comment))
                {
                    this.output.WriteAttributeString(XMLInOut.TagComment, attrib.comment);
                }
                if (attrib._f3970_ != null)
                {
                    // The display reference is the referenced object's ID prefixed with "O"; for
                    // example, ID 17 becomes "O17". WriteFailureModels writes component
                    // identifiers in the same form.
                    this.output.WriteAttributeString(XMLInOut.TagDisplayRef, "O" + attrib._f3970_.ID.ToString());
                }
                // The internal ID is written on every element this method emits, unlike the
                // optional attributes above it.
                this.WriteLongAttribute(XMLInOut.TagInternalID, attrib.ID);
                this.output.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes a parts-list section only when FTCompare._f4089_ returns false for a newly
        /// constructed PartsListConfiguration and parts_list_data. When it returns true, nothing is
        /// written, not even the Section element, so a reader must treat a missing section as all
        /// defaults. The new object obj also supplies the baseline for MaxLines. The other
        /// properties are compared with literal defaults.
        /// </summary>
        private void WritePartsListSettings(FTCircuit.PartsListConfiguration parts_list_data, string type_name)
        {
            FTCircuit.PartsListConfiguration obj = new FTCircuit.PartsListConfiguration();
            if (!FTCompare._f4089_(obj, parts_list_data))
            {
                this.OpenElement(XMLInOut.TagSection);
                this.WriteStringAttribute(XMLInOut.TagType, type_name);
                // Flags are written only in their non-default direction: group_components and
                // _f2eab_ when true, user_attribs_override_catalog_data and _f263c_ when false.
                if (parts_list_data.group_components)
                {
                    this.WriteBoolAttribute(XMLInOut.TagAccumulatedList, parts_list_data.group_components);
                }
                if (parts_list_data.natural_sort)
                {
                    // Natural sorting is stored as a sort-mode string set to TagNumber, not as a
                    // boolean.
                    this.WriteStringAttribute(XMLInOut.TagSortMode, XMLInOut.TagNumber);
                }
                if (parts_list_data.sort_column != null)
                {
                    this.WriteStringAttribute(XMLInOut.TagSortedColumn, parts_list_data.sort_column);
                    // The flag under sort_column is written only when sort_column itself is present. It is
                    // ignored when sort_column is null.
                    if (parts_list_data.descending)
                    {
                        this.WriteStringAttribute(XMLInOut.TagSortOrder, XMLInOut.TagDescending);
                    }
                }
                if (!parts_list_data.user_attribs_override_catalog_data)
                {
                    this.WriteBoolAttribute(XMLInOut.TagUserAttribsOverrideCatalogData, parts_list_data.user_attribs_override_catalog_data);
                }
                // The stored value is the negation, so this writes true when visible is false.
                if (!parts_list_data.visible)
                {
                    this.WriteBoolAttribute(XMLInOut.TagExcludeGlobalObjects, !parts_list_data.visible);
                }
                // Scope _ec2_ writes no circuits element, and _ec3_ writes one element with mode
                // list-all. Any other scope writes one file reference per name in _f2e6e_, but
                // only when _f2e70_() is positive and _f2e6e_ is not null. Otherwise nothing is
                // written.
                if (parts_list_data._f2e6c_ != FTCircuit.PartsListConfiguration._f2e6b_._ec2_)
                {
                    if (parts_list_data._f2e6c_ == FTCircuit.PartsListConfiguration._f2e6b_._ec3_)
                    {
                        this.OpenElement(XMLInOut.TagCircuits);
                        this.WriteStringAttribute(XMLInOut.TagMode, XMLInOut.TagListAll);
                        this.output.WriteEndElement();
                    }
                    else if (parts_list_data._f2e70_() > 0 && parts_list_data._f2e6e_ != null)
                    {
                        this.OpenElement(XMLInOut.TagCircuits);
                        int num = 0;
                        List<long> list = parts_list_data._f2e6d_;
                        // File IDs are written only when _f2e6d_ has exactly one entry per file
                        // name, and they are matched by position. Example: names [a, b, c] with
                        // IDs [4, 7, 9] give a 4, b 7 and c 9. With IDs [4, 7] the counts differ,
                        // and no file reference gets an ID.
                        bool flag = list != null && list.Count == parts_list_data._f2e6e_.Count;
                        foreach (string text in parts_list_data._f2e6e_)
                        {
                            this.OpenElement(XMLInOut.TagFileRef);
                            this.WriteStringAttribute(XMLInOut.TagSrc, text);
                            if (flag)
                            {
                                this.WriteLongAttribute(XMLInOut.TagFileId, list[num++]);
                            }
                            this.output.WriteEndElement();
                        }
                        this.output.WriteEndElement();
                    }
                }
                this.OpenElement(XMLInOut.TagProperties);
                // These properties are compared with literal defaults: font TagArial, height 10
                // through FTCompare._f3bf1_, regular style, black text and grid, and a light-gray
                // header. The Properties element is written even when every value matches, so it
                // can end up with no attributes.
                if (parts_list_data.font_name != XMLInOut.TagArial)
                {
                    this.WriteStringAttribute(XMLInOut.TagFont, parts_list_data.font_name);
                }
                if (!FTCompare._f3bf1_(parts_list_data._f241_, 10f))
                {
                    this.WriteDoubleAttribute(XMLInOut.TagHeight, parts_list_data._f241_);
                }
                if (parts_list_data._f242_ != FontStyle.Regular)
                {
                    this.WriteFontStyleAttribute(XMLInOut.TagStyle, parts_list_data._f242_);
                }
                if (!FTCompare.AreColorsSame(parts_list_data._f243_, global::System.Drawing.Color.Black))
                {
                    this.WriteColorAttribute(XMLInOut.TagColor, parts_list_data._f243_);
                }
                // _f2638_ and _f2639_ are checked with the one-argument FTCompare._f4083_ and are
                // written only when it returns false.
                if (!FTCompare._f4083_(parts_list_data._f2638_))
                {
                    this.WriteDoubleAttribute(XMLInOut.TagLineSpace, parts_list_data._f2638_);
                }
                if (!FTCompare._f4083_(parts_list_data._f2639_))
                {
                    this.WriteDoubleAttribute(XMLInOut.TagCellSpace, parts_list_data._f2639_);
                }
                if (!FTCompare.AreColorsSame(parts_list_data._f263a_, global::System.Drawing.Color.Black))
                {
                    this.WriteColorAttribute(XMLInOut.TagGridColor, parts_list_data._f263a_);
                }
                if (!FTCompare.AreColorsSame(parts_list_data.header_bg_color, global::System.Drawing.Color.LightGray))
                {
                    this.WriteColorAttribute(XMLInOut.TagHeaderFillColor, parts_list_data.header_bg_color);
                }
                if (!parts_list_data._f263c_)
                {
                    this.WriteBoolAttribute(XMLInOut.TagRepeatHeader, parts_list_data._f263c_);
                }
                if (parts_list_data._f2eab_)
                {
                    this.WriteBoolAttribute(XMLInOut.TagFixedWidth, parts_list_data._f2eab_);
                }
                // MaxLines is the only property in this block compared with the default object obj
                // instead of a literal.
                if (parts_list_data._f1227_ != obj._f1227_)
                {
                    this.WriteIntAttribute(XMLInOut.TagMaxLines, parts_list_data._f1227_);
                }
                // The two anchor flags become one attribute. Both set gives TagRight and TagBottom
                // joined by ", ". One set gives that tag alone. Neither set writes no attribute.
                if (parts_list_data._f245_ && parts_list_data._f246_)
                {
                    this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight + ", " + XMLInOut.TagBottom);
                }
                else if (parts_list_data._f245_)
                {
                    this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight);
                }
                else if (parts_list_data._f246_)
                {
                    this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagBottom);
                }
                this.output.WriteEndElement();
                // The Attributes element appears when connected_drawings is not None or the
                // attribute list is not empty. None maps to list-all, ListSelectedAttribs maps to
                // list-selected, and any other value maps to list-designation.
                if (parts_list_data.connected_drawings != FTCircuit.PartsListConfiguration._f2ea5_.None || parts_list_data.AttribCount() > 0)
                {
                    this.OpenElement(XMLInOut.TagAttributes);
                    if (parts_list_data.connected_drawings == FTCircuit.PartsListConfiguration._f2ea5_.None)
                    {
                        this.WriteStringAttribute(XMLInOut.TagMode, XMLInOut.TagListAll);
                    }
                    else if (parts_list_data.connected_drawings == FTCircuit.PartsListConfiguration._f2ea5_.ListSelectedAttribs)
                    {
                        this.WriteStringAttribute(XMLInOut.TagMode, XMLInOut.TagListSelected);
                    }
                    else
                    {
                        this.WriteStringAttribute(XMLInOut.TagMode, XMLInOut.TagListDesignation);
                    }
                    // This takes two passes. First it writes every name in attrib_list, adding a
                    // width when the width map has a positive entry for it. Then it writes the
                    // widths of names not in attrib_list and marks them not visible, so the width
                    // of an unlisted column is still stored. Example: attrib_list [A, B] with
                    // widths {A: 50, C: 30, D: 0} writes A with width 50, B with no width, C with
                    // width 30 and visible false, and skips D.
                    if (parts_list_data.AttribCount() > 0 || parts_list_data.ColumnWidthCount() > 0)
                    {
                        if (parts_list_data.AttribCount() > 0)
                        {
                            foreach (string text2 in parts_list_data.attrib_list)
                            {
                                this.OpenElement(XMLInOut.TagAttribute);
                                this.WriteStringAttribute(XMLInOut.TagName, text2);
                                if (parts_list_data.parts_list_column_width != null && parts_list_data.parts_list_column_width.ContainsKey(text2))
                                {
                                    int num2 = parts_list_data.parts_list_column_width[text2];
                                    if (num2 > 0)
                                    {
                                        this.WriteIntAttribute(XMLInOut.TagWidth, num2);
                                    }
                                }
                                this.output.WriteEndElement();
                            }
                        }
                        if (parts_list_data.ColumnWidthCount() > 0)
                        {
                            foreach (string text3 in parts_list_data.parts_list_column_width.Keys)
                            {
                                if (parts_list_data.attrib_list == null || !parts_list_data.attrib_list.Contains(text3))
                                {
                                    int num3 = parts_list_data.parts_list_column_width[text3];
                                    if (num3 > 0)
                                    {
                                        this.OpenElement(XMLInOut.TagAttribute);
                                        this.WriteStringAttribute(XMLInOut.TagName, text3);
                                        this.WriteIntAttribute(XMLInOut.TagWidth, num3);
                                        this.WriteBoolAttribute(XMLInOut.TagVisible, false);
                                        this.output.WriteEndElement();
                                    }
                                }
                            }
                        }
                    }
                    this.output.WriteEndElement();
                }
                // The page header is written as a child element holding the lines of _f263d_,
                // through WriteLinesContent.
                if (parts_list_data._f263d_ != null)
                {
                    this.OpenElement(XMLInOut.TagPageHeader);
                    this.WriteLinesContent(XMLInOut.TagText, parts_list_data._f263d_);
                    this.output.WriteEndElement();
                }
                // Closes the Section element opened at the start of the method.
                this.output.WriteEndElement();
            }
        }

        /// <summary>
        /// Always writes a failure-models section, even when Standards is empty. Inside it there is
        /// one configuration element per standard, and inside each of those one component element
        /// per failure model.
        /// </summary>
        private void WriteFailureModels(ProjectSettings.FailureModels fm)
        {
            this.OpenElement(XMLInOut.TagSection);
            this.WriteStringAttribute(XMLInOut.TagType, XMLInOut.TagFailureModels);
            if (fm.ReadOnly)
            {
                this.WriteBoolAttribute(XMLInOut.TagReadOnly, fm.ReadOnly);
            }
            // Enabled defaults to true, so only a false value is stored under
            // TagAllowIntactSimulation. ReadOnly is stored only when true.
            if (!fm.Enabled)
            {
                this.WriteBoolAttribute(XMLInOut.TagAllowIntactSimulation, fm.Enabled);
            }
            if (!string.IsNullOrEmpty(fm.Password))
            {
                this.WriteStringAttribute(XMLInOut.TagPassword, fm.Password);
            }
            // The selected entry is written only when the lookup FindStandard still finds it. This
            // keeps a stale reference out of the file.
            if (!string.IsNullOrEmpty(fm.Info) && fm.FindStandard(fm.Info) != null)
            {
                this.WriteStringAttribute(XMLInOut.TagDefault, fm.Info);
            }
            foreach (ProjectSettings.FailureModels.FailureStandard fillins in fm.Standards)
            {
                this.OpenElement(XMLInOut.TagFailureConfiguration);
                // Title, the two colors and the repair mode are written for every standard. The
                // description, comment, visibility and delay attributes are optional.
                this.WriteStringAttribute(XMLInOut.TagTitle, fillins.Title);
                if (!string.IsNullOrEmpty(fillins.Abbreviation))
                {
                    this.WriteStringAttribute(XMLInOut.TagDescription, fillins.Abbreviation);
                }
                if (!string.IsNullOrEmpty(fillins.Comment))
                {
                    this.WriteStringAttribute(XMLInOut.TagComment, fillins.Comment);
                }
                if (!fillins.Visible)
                {
                    this.WriteBoolAttribute(XMLInOut.TagVisible, fillins.Visible);
                }
                // Visible and Active default to true, so only false is written.
                if (!fillins.Active)
                {
                    this.WriteBoolAttribute(XMLInOut.TagSuppressLineAnimation, fillins.Active);
                }
                this.WriteColorAttribute(XMLInOut.TagIntactCol, fillins.RepairedColor);
                this.WriteColorAttribute(XMLInOut.TagDefectCol, fillins.PendingColor);
                this.WriteRepairModeAttribute(XMLInOut.TagRepairMode, fillins.Mode);
                // A negative delay is treated as unset and left out, while zero counts as a real
                // value and is written. Example: FirstDelaySeconds -1 writes nothing, and 0 writes
                // 0.
                if (fillins.FirstDelaySeconds >= 0)
                {
                    this.WriteIntAttribute(XMLInOut.TagDisplayRepairedDuration, fillins.FirstDelaySeconds);
                }
                if (fillins.SecondDelaySeconds >= 0)
                {
                    this.WriteIntAttribute(XMLInOut.TagDisplayFalseDiagDuration, fillins.SecondDelaySeconds);
                }
                foreach (ProjectSettings.FailureModels.FailureStandard.FailureModel documents in fillins.Components)
                {
                    this.OpenElement(XMLInOut.TagComponentFailure);
                    // The component identifier is "O" plus the ID, so ID 5 gives "O5". Quantity is
                    // stored under TagFailureCase.
                    this.WriteStringAttribute(XMLInOut.TagIdent, "O" + documents.ID.ToString());
                    this.WriteIntAttribute(XMLInOut.TagFailureCase, documents.Quantity);
                    if (documents.KnowledgeBaseEntries != null && documents.KnowledgeBaseEntries.Count > 0)
                    {
                        // Each knowledge-base entry goes through WriteParameter. A Static entry
                        // therefore writes nothing, and an Output entry writes nothing unless it
                        // has OPC, label, unit or display-name data. Entries appear in the order
                        // in which the Values collection yields them.
                        foreach (FTKB.KBClass.FTParameter doc_param in documents.KnowledgeBaseEntries.Values)
                        {
                            this.WriteParameter(doc_param);
                        }
                    }
                    this.output.WriteEndElement();
                }
                this.output.WriteEndElement();
            }
            this.output.WriteEndElement();
        }

        /// <summary>
        /// Writes designation entries directly at the writer's current position, with no element
        /// around them. A null or empty list writes nothing.
        /// </summary>
        private void WriteDesignations(List<FTCircuit.AutoAttributeDisplay> designations)
        {
            if (designations != null)
            {
                if (designations.Count > 0)
                {
                    // Any exception is passed on to the caller.
                    try
                    {
                        foreach (FTCircuit.AutoAttributeDisplay designation in designations)
                        {
                            // An entry is written when it is shown, or when IsDefault is false. A
                            // hidden entry with IsDefault set is left out.
                            if (designation.show || !designation.IsDefault)
                            {
                                this.OpenElement(XMLInOut.TagAttribute);
                                // IsUserAttribute decides whether the text is stored as a name or as an
                                // id.
                                if (designation.IsUserAttribute)
                                {
                                    this.WriteStringAttribute(XMLInOut.TagName, designation._f2e_);
                                }
                                else
                                {
                                    this.WriteStringAttribute(XMLInOut.TagIdent, designation._f2e_);
                                }
                                // show is written only when true. A hidden entry that passed the
                                // filter above because IsDefault is false gets no show attribute.
                                if (designation.show)
                                {
                                    this.WriteBoolAttribute(XMLInOut.TagShow, designation.show);
                                }
                                // The frame style from _f2dd3_ is written for every emitted entry,
                                // inside the attribute element that is still open.
                                this.WriteFrameStyle(designation._f2dd3_);
                                // Position S is the value left out of the file; any other position
                                // is written.
                                if (designation.pos != DesignationPos.S)
                                {
                                    this.WritePosAttribute(XMLInOut.TagDesignationPos, designation.pos);
                                }
                                this.output.WriteEndElement();
                            }
                        }
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Always writes a terminal-assignment section, even when every setting is at its default.
        /// Unlike the parts-list writer, most property defaults come from a newly constructed
        /// TerminalDiagramSettings, so changing that type's defaults changes which values are left
        /// out here.
        /// </summary>
        private void WriteTerminalAssignment(FTCircuit.TerminalDiagramSettings term_assign_data, string type_name)
        {
            FTCircuit.TerminalDiagramSettings obj = new FTCircuit.TerminalDiagramSettings();
            this.OpenElement(XMLInOut.TagSection);
            this.WriteStringAttribute(XMLInOut.TagType, type_name);
            if (!string.IsNullOrEmpty(term_assign_data.text))
            {
                this.OpenElement(XMLInOut.TagTerminalStrip);
                this.WriteStringAttribute(XMLInOut.TagValue, term_assign_data.text);
                // componentID is written whenever the strip text is present, including zero or
                // negative IDs. The cable-map writer writes only a positive ID.
                this.WriteLongAttribute(XMLInOut.TagLinkRefs, term_assign_data.componentID);
                this.output.WriteEndElement();
            }
            if (!string.IsNullOrEmpty(term_assign_data.template))
            {
                this.OpenElement(XMLInOut.TagTemplate);
                this.WriteStringAttribute(XMLInOut.TagFile, term_assign_data.template);
                this.output.WriteEndElement();
            }
            this.OpenElement(XMLInOut.TagProperties);
            if (term_assign_data.font_name != obj.font_name)
            {
                this.WriteStringAttribute(XMLInOut.TagFont, term_assign_data.font_name);
            }
            if (!FTCompare._f3bf1_(term_assign_data._f241_, obj._f241_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagHeight, term_assign_data._f241_);
            }
            if (term_assign_data._f242_ != obj._f242_)
            {
                this.WriteFontStyleAttribute(XMLInOut.TagStyle, term_assign_data._f242_);
            }
            if (!FTCompare.AreColorsSame(term_assign_data._f243_, obj._f243_))
            {
                this.WriteColorAttribute(XMLInOut.TagColor, term_assign_data._f243_);
            }
            // The spacing values use the one-argument FTCompare._f4083_ check, not the values from
            // obj.
            if (!FTCompare._f4083_(term_assign_data._f2638_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagLineSpace, term_assign_data._f2638_);
            }
            if (!FTCompare._f4083_(term_assign_data._f2639_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagCellSpace, term_assign_data._f2639_);
            }
            if (!FTCompare.AreColorsSame(term_assign_data._f263a_, obj._f263a_))
            {
                this.WriteColorAttribute(XMLInOut.TagGridColor, term_assign_data._f263a_);
            }
            if (!FTCompare.AreColorsSame(term_assign_data.header_bg_color, obj.header_bg_color))
            {
                this.WriteColorAttribute(XMLInOut.TagHeaderFillColor, term_assign_data.header_bg_color);
            }
            if (!term_assign_data._f263c_)
            {
                this.WriteBoolAttribute(XMLInOut.TagRepeatHeader, term_assign_data._f263c_);
            }
            if (term_assign_data._f1227_ != obj._f1227_)
            {
                this.WriteIntAttribute(XMLInOut.TagMaxLines, term_assign_data._f1227_);
            }
            if (term_assign_data._f245_ && term_assign_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight + ", " + XMLInOut.TagBottom);
            }
            else if (term_assign_data._f245_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight);
            }
            else if (term_assign_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagBottom);
            }
            this.output.WriteEndElement();
            this.output.WriteEndElement();
        }

        /// <summary>
        /// Writes a cable-map section: an optional cable element, then a Properties element
        /// compared with a new CableMapSettings in the same way as the terminal-assignment writer.
        /// </summary>
        private void WriteCableMap(FTCircuit.CableMapSettings cable_map_data, string type_name)
        {
            FTCircuit.CableMapSettings obj = new FTCircuit.CableMapSettings();
            this.OpenElement(XMLInOut.TagSection);
            this.WriteStringAttribute(XMLInOut.TagType, type_name);
            if (!string.IsNullOrEmpty(cable_map_data.text))
            {
                this.OpenElement(XMLInOut.TagCable);
                this.WriteStringAttribute(XMLInOut.TagValue, cable_map_data.text);
                // componentID is left out unless it is above zero, so an ID of 0 writes only the
                // value.
                if (cable_map_data.componentID > 0L)
                {
                    this.WriteLongAttribute(XMLInOut.TagLinkRefs, cable_map_data.componentID);
                }
                this.output.WriteEndElement();
            }
            this.OpenElement(XMLInOut.TagProperties);
            if (cable_map_data.font_name != obj.font_name)
            {
                this.WriteStringAttribute(XMLInOut.TagFont, cable_map_data.font_name);
            }
            if (!FTCompare._f3bf1_(cable_map_data._f241_, obj._f241_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagHeight, cable_map_data._f241_);
            }
            if (cable_map_data._f242_ != obj._f242_)
            {
                this.WriteFontStyleAttribute(XMLInOut.TagStyle, cable_map_data._f242_);
            }
            if (!FTCompare.AreColorsSame(cable_map_data._f243_, obj._f243_))
            {
                this.WriteColorAttribute(XMLInOut.TagColor, cable_map_data._f243_);
            }
            if (!FTCompare._f4083_(cable_map_data._f2638_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagLineSpace, cable_map_data._f2638_);
            }
            if (!FTCompare._f4083_(cable_map_data._f2639_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagCellSpace, cable_map_data._f2639_);
            }
            if (!FTCompare.AreColorsSame(cable_map_data._f263a_, obj._f263a_))
            {
                this.WriteColorAttribute(XMLInOut.TagGridColor, cable_map_data._f263a_);
            }
            if (!FTCompare.AreColorsSame(cable_map_data.header_bg_color, obj.header_bg_color))
            {
                this.WriteColorAttribute(XMLInOut.TagHeaderFillColor, cable_map_data.header_bg_color);
            }
            if (!cable_map_data._f263c_)
            {
                this.WriteBoolAttribute(XMLInOut.TagRepeatHeader, cable_map_data._f263c_);
            }
            if (cable_map_data._f1227_ != obj._f1227_)
            {
                this.WriteIntAttribute(XMLInOut.TagMaxLines, cable_map_data._f1227_);
            }
            if (cable_map_data._f245_ && cable_map_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight + ", " + XMLInOut.TagBottom);
            }
            else if (cable_map_data._f245_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight);
            }
            else if (cable_map_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagBottom);
            }
            this.output.WriteEndElement();
            this.output.WriteEndElement();
        }

        /// <summary>
        /// Writes a cable-list section with an optional circuits element taken from scope, followed
        /// by a Properties element compared with a new CableListSettings.
        /// </summary>
        private void WriteCableList(FTCircuit.CableListSettings cable_list_data, string type_name)
        {
            FTCircuit.CableListSettings obj = new FTCircuit.CableListSettings();
            this.OpenElement(XMLInOut.TagSection);
            this.WriteStringAttribute(XMLInOut.TagType, type_name);
            // Scope _ec2_ writes nothing, and _ec3_ writes list-all. Any other scope is handed to
            // WriteDisplayFileList, which itself writes nothing when _f2e70_() is not positive.
            if (cable_list_data.scope._f2e6c_ != FTCircuit.ListScope._f2e6b_._ec2_)
            {
                if (cable_list_data.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec3_)
                {
                    this.OpenElement(XMLInOut.TagCircuits);
                    this.WriteStringAttribute(XMLInOut.TagMode, XMLInOut.TagListAll);
                    this.output.WriteEndElement();
                }
                else
                {
                    this.WriteDisplayFileList(cable_list_data.scope);
                }
            }
            this.OpenElement(XMLInOut.TagProperties);
            if (cable_list_data.font_name != obj.font_name)
            {
                this.WriteStringAttribute(XMLInOut.TagFont, cable_list_data.font_name);
            }
            if (!FTCompare._f3bf1_(cable_list_data._f241_, obj._f241_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagHeight, cable_list_data._f241_);
            }
            if (cable_list_data._f242_ != obj._f242_)
            {
                this.WriteFontStyleAttribute(XMLInOut.TagStyle, cable_list_data._f242_);
            }
            if (!FTCompare.AreColorsSame(cable_list_data._f243_, obj._f243_))
            {
                this.WriteColorAttribute(XMLInOut.TagColor, cable_list_data._f243_);
            }
            if (!FTCompare._f4083_(cable_list_data._f2638_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagLineSpace, cable_list_data._f2638_);
            }
            if (!FTCompare._f4083_(cable_list_data._f2639_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagCellSpace, cable_list_data._f2639_);
            }
            if (!FTCompare.AreColorsSame(cable_list_data._f263a_, obj._f263a_))
            {
                this.WriteColorAttribute(XMLInOut.TagGridColor, cable_list_data._f263a_);
            }
            if (!FTCompare.AreColorsSame(cable_list_data.header_bg_color, obj.header_bg_color))
            {
                this.WriteColorAttribute(XMLInOut.TagHeaderFillColor, cable_list_data.header_bg_color);
            }
            if (!cable_list_data._f263c_)
            {
                this.WriteBoolAttribute(XMLInOut.TagRepeatHeader, cable_list_data._f263c_);
            }
            if (cable_list_data._f1227_ != obj._f1227_)
            {
                this.WriteIntAttribute(XMLInOut.TagMaxLines, cable_list_data._f1227_);
            }
            if (cable_list_data._f245_ && cable_list_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight + ", " + XMLInOut.TagBottom);
            }
            else if (cable_list_data._f245_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight);
            }
            else if (cable_list_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagBottom);
            }
            this.output.WriteEndElement();
            this.output.WriteEndElement();
        }

        /// <summary>
        /// Writes the circuits element with one file reference per name in _f2e6e_, and writes
        /// nothing when _f2e70_() is zero or negative. IDs from _f2e6d_ are attached by position
        /// only when both lists have the same count, as in the parts-list writer.
        /// </summary>
        private void WriteDisplayFileList(FTCircuit.ListScope display_file_list)
        {
            if (display_file_list._f2e70_() > 0)
            {
                this.OpenElement(XMLInOut.TagCircuits);
                // Any exception while writing entries is passed on to the caller.
                try
                {
                    int num = 0;
                    List<long> list = display_file_list._f2e6d_;
                    bool flag = list != null && list.Count == display_file_list._f2e6e_.Count;
                    foreach (string text in display_file_list._f2e6e_)
                    {
                        this.OpenElement(XMLInOut.TagFileRef);
                        this.WriteStringAttribute(XMLInOut.TagSrc, text);
                        if (flag)
                        {
                            this.WriteLongAttribute(XMLInOut.TagFileId, list[num++]);
                        }
                        this.output.WriteEndElement();
                    }
                }
                catch
                {
                    throw;
                }
                this.output.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes a connection-list section. The children come in a fixed order: the optional
        /// template, then the optional circuits scope, then Properties compared with a new
        /// ConnectionListSettings.
        /// </summary>
        private void WriteConnectionList(FTCircuit.ConnectionListSettings connection_list_data, string type_name)
        {
            FTCircuit.ConnectionListSettings obj = new FTCircuit.ConnectionListSettings();
            this.OpenElement(XMLInOut.TagSection);
            this.WriteStringAttribute(XMLInOut.TagType, type_name);
            if (!string.IsNullOrEmpty(connection_list_data.template))
            {
                this.OpenElement(XMLInOut.TagTemplate);
                this.WriteStringAttribute(XMLInOut.TagFile, connection_list_data.template);
                this.output.WriteEndElement();
            }
            if (connection_list_data.scope._f2e6c_ != FTCircuit.ListScope._f2e6b_._ec2_)
            {
                if (connection_list_data.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec3_)
                {
                    this.OpenElement(XMLInOut.TagCircuits);
                    this.WriteStringAttribute(XMLInOut.TagMode, XMLInOut.TagListAll);
                    this.output.WriteEndElement();
                }
                else
                {
                    this.WriteDisplayFileList(connection_list_data.scope);
                }
            }
            this.OpenElement(XMLInOut.TagProperties);
            if (connection_list_data.font_name != obj.font_name)
            {
                this.WriteStringAttribute(XMLInOut.TagFont, connection_list_data.font_name);
            }
            if (!FTCompare._f3bf1_(connection_list_data._f241_, obj._f241_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagHeight, connection_list_data._f241_);
            }
            if (connection_list_data._f242_ != obj._f242_)
            {
                this.WriteFontStyleAttribute(XMLInOut.TagStyle, connection_list_data._f242_);
            }
            if (!FTCompare.AreColorsSame(connection_list_data._f243_, obj._f243_))
            {
                this.WriteColorAttribute(XMLInOut.TagColor, connection_list_data._f243_);
            }
            if (!FTCompare._f4083_(connection_list_data._f2638_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagLineSpace, connection_list_data._f2638_);
            }
            if (!FTCompare._f4083_(connection_list_data._f2639_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagCellSpace, connection_list_data._f2639_);
            }
            if (!FTCompare.AreColorsSame(connection_list_data._f263a_, obj._f263a_))
            {
                this.WriteColorAttribute(XMLInOut.TagGridColor, connection_list_data._f263a_);
            }
            if (!FTCompare.AreColorsSame(connection_list_data.header_bg_color, obj.header_bg_color))
            {
                this.WriteColorAttribute(XMLInOut.TagHeaderFillColor, connection_list_data.header_bg_color);
            }
            if (!connection_list_data._f263c_)
            {
                this.WriteBoolAttribute(XMLInOut.TagRepeatHeader, connection_list_data._f263c_);
            }
            if (connection_list_data._f1227_ != obj._f1227_)
            {
                this.WriteIntAttribute(XMLInOut.TagMaxLines, connection_list_data._f1227_);
            }
            if (connection_list_data._f245_ && connection_list_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight + ", " + XMLInOut.TagBottom);
            }
            else if (connection_list_data._f245_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight);
            }
            else if (connection_list_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagBottom);
            }
            this.output.WriteEndElement();
            this.output.WriteEndElement();
        }

        /// <summary>
        /// Writes a switching-table section that holds only a Properties element, with no scope,
        /// spacing, header, repeat or line-limit attributes. The grid color _f244_ is compared with
        /// a literal black, not with obj.
        /// </summary>
        private void WriteSwitchingTable(FTCircuit.SwitchingTableSettings switching_table_data, string type_name)
        {
            FTCircuit.SwitchingTableSettings obj = new FTCircuit.SwitchingTableSettings();
            this.OpenElement(XMLInOut.TagSection);
            this.WriteStringAttribute(XMLInOut.TagType, type_name);
            this.OpenElement(XMLInOut.TagProperties);
            if (switching_table_data.font_name != obj.font_name)
            {
                this.WriteStringAttribute(XMLInOut.TagFont, switching_table_data.font_name);
            }
            if (!FTCompare._f3bf1_(switching_table_data._f241_, obj._f241_))
            {
                this.WriteDoubleAttribute(XMLInOut.TagHeight, switching_table_data._f241_);
            }
            if (switching_table_data._f242_ != obj._f242_)
            {
                this.WriteFontStyleAttribute(XMLInOut.TagStyle, switching_table_data._f242_);
            }
            if (!FTCompare.AreColorsSame(switching_table_data._f243_, obj._f243_))
            {
                this.WriteColorAttribute(XMLInOut.TagColor, switching_table_data._f243_);
            }
            if (!FTCompare.AreColorsSame(switching_table_data._f244_, global::System.Drawing.Color.Black))
            {
                this.WriteColorAttribute(XMLInOut.TagGridColor, switching_table_data._f244_);
            }
            if (switching_table_data._f245_ && switching_table_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight + ", " + XMLInOut.TagBottom);
            }
            else if (switching_table_data._f245_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagRight);
            }
            else if (switching_table_data._f246_)
            {
                this.WriteStringAttribute(XMLInOut.TagAnchor, XMLInOut.TagBottom);
            }
            this.output.WriteEndElement();
            this.output.WriteEndElement();
        }

        /// <summary>
        /// Writes a flex-list section that carries the type, the list_name reference and the scope.
        /// No Properties element is written for flex lists.
        /// </summary>
        private void WriteFlexList(FTCircuit.FlexListSettings flex_list_data, string list_name, string type_name)
        {
            FTCircuit.FlexListSettings obj = new FTCircuit.FlexListSettings();
            this.OpenElement(XMLInOut.TagSection);
            this.WriteStringAttribute(XMLInOut.TagType, type_name);
            this.WriteStringAttribute(XMLInOut.TagListRef, list_name);
            if (flex_list_data.scope._f2e6c_ != FTCircuit.ListScope._f2e6b_._ec2_)
            {
                if (flex_list_data.scope._f2e6c_ == FTCircuit.ListScope._f2e6b_._ec3_)
                {
                    this.OpenElement(XMLInOut.TagCircuits);
                    this.WriteStringAttribute(XMLInOut.TagMode, XMLInOut.TagListAll);
                    this.output.WriteEndElement();
                }
                else
                {
                    this.WriteDisplayFileList(flex_list_data.scope);
                }
            }
            this.output.WriteEndElement();
        }
    }
}
