/*
 * Loads and saves two kinds of option, the drawing-layer table and the automatic attribute display
 * list, as XML through visitor callbacks. The reader subclass fills an option from the element
 * FindValueNode locates, and the writer subclass appends a comment and an option element under the
 * output root. Both reader methods call Reset on the option before applying XML values, so entries
 * absent from the file keep whatever Reset put there. The writer emits per-item attributes under
 * the same tag constants the reader looks up, and the layer index and the Ident/Name split carry
 * the keys the reader rebuilds its lookups from. Each Visit catches every exception it raises and
 * returns, so a failure part way leaves the option as far as it got.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Xml.Serialization;
using static GalriVia.FTCircuit;
using GalriVia.Properties;
using TBN48;

namespace GalriVia.Options
{
    /// <summary>
    /// Reads options from the input document held by the base reader; each Visit returns without
    /// change when there is no document or no element for the option.
    /// </summary>
    internal class FTXmlSettingsReader : ValdeVan.FluidTools.Config.Base.IO.XmlSettingsReader, IDrawingLayersOptionVisitor, IAutoAttribDisplayOptionVisitor
    {
        protected internal FTXmlSettingsReader(string fileName, System.IO.Stream stream) : base(fileName, stream)
        {
        }

        /// <summary>
        /// Rebuilds the layer array: the element's Visible attribute, default true, sets option
        /// visibility, then each child element yields a layer placed at the index given by its
        /// Layer attribute.
        /// </summary>
        public void Visit(DrawingLayersOption option)
        {
            try
            {
                if (m_InputDocument == null) return;
                System.Xml.XmlNode optionNode = FindValueNode(option);
                if (optionNode == null) return;

                bool visible = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsBool(optionNode, XmlTags.Visible, true);
                option.Visible = visible;
                
                option.Reset();
                // Keyed by layer index; Add throws on a repeated index, which the catch below
                // turns into an early exit after Reset, so no layer from this element is applied.
                var list = new System.Collections.Generic.Dictionary<int, DrawingLayer>();
                foreach (System.Xml.XmlNode node in optionNode.ChildNodes)
                {
                    // A missing attribute leaves the field at the value a new DrawingLayer starts
                    // with, since each getter receives that field as its default.
                    var layer = new DrawingLayer();

                    int pos = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsInt(node, FTSettingsReaderWriterConsts.XmlTags.Layer, -1);
                    layer.description = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsString(node, FTSettingsReaderWriterConsts.XmlTags.Description, layer.description);
                    layer._f986_ = LegacyCircuitReader.StringToLineStyle(ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsString(node, FTSettingsReaderWriterConsts.XmlTags.LineStyle, ""), layer._f986_);
                    layer.lineWidth = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsDouble(node, FTSettingsReaderWriterConsts.XmlTags.PenWidth, layer.lineWidth);
                    layer.color = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsColor(node, FTSettingsReaderWriterConsts.XmlTags.Color, layer.color);
                    layer.visible = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsBool(node, FTSettingsReaderWriterConsts.XmlTags.Visible, layer.visible);
                    layer.editable = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsBool(node, FTSettingsReaderWriterConsts.XmlTags.Editable, layer.editable);

                    // Children without a Layer attribute read as -1 and are dropped, as is any
                    // other negative index.
                    if (pos > -1)
                    {
                        list.Add(pos, layer);
                    }
                }

                // Starting at 255 makes the array at least 256 long when it is shorter. Example:
                // indexes 3 and 300 with a 256-entry array give maxPos 300 and a new 301-entry
                // array holding the first 256 old entries, then slots 3 and 300 are overwritten.
                int maxPos = 255;
                foreach (var item in list)
                {
                    if (item.Key > maxPos)
                        maxPos = item.Key;
                }

                // When the array has to grow, the values Reset put there are copied into the
                // new array.
                if (maxPos >= option.Value.Length)
                {
                    var grown = new DrawingLayer[maxPos + 1];
                    Array.Copy(option.Value, grown, option.Value.Length);
                    option.Value = grown;
                }

                foreach (var item in list)
                {
                    option.Value[item.Key] = item.Value;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Merges the XML entries into the list Reset leaves: items are keyed by _f2e_ joined with
        /// IsUserAttribute as text, so the same _f2e_ can appear once as a user attribute and once
        /// not.
        /// </summary>
        public void Visit(AutoAttribDisplayOption option)
        {
            try
            {
                if (m_InputDocument == null) return;
                System.Xml.XmlNode optionNode = FindValueNode(option);
                if (optionNode == null) return;

                bool visible = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsBool(optionNode, XmlTags.Visible, true);
                option.Visible = visible;

                option.Reset();
                // Seeded with the reset entries so those not named in the file stay; null entries
                // are left out.
                var list = new System.Collections.Generic.Dictionary<string, AutoAttributeDisplay>(option.Value.Length);
                foreach (var item in option.Value)
                {
                    if (item != null)
                        list[item._f2e_ + item.IsUserAttribute.ToString()] = item;
                }

                foreach (System.Xml.XmlNode node in optionNode.ChildNodes)
                {
                    var item = new AutoAttributeDisplay();
                    // An Ident attribute marks a non-user entry and leaves IsUserAttribute at the
                    // new item's value; the Name fallback below reads what the writer emits for
                    // user attributes.
                    item._f2e_ = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttribute(node, FTSettingsReaderWriterConsts.XmlTags.Ident, item._f2e_);
                    if (string.IsNullOrEmpty(item._f2e_))
                    {
                        // Falls Ident nicht vorhanden ist, wird möglicherweise Version 5.0 eingelesen
                        item._f2e_ = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttribute(node, FTSettingsReaderWriterConsts.XmlTags.Name, item._f2e_);
                        item.IsUserAttribute = true;
                    }
                    item._f2dd3_ = XMLInOut.StringToTextFrameStyle(ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttribute(node, FTSettingsReaderWriterConsts.XmlTags.FrameType, ""), item._f2dd3_);
                    item.pos = XMLInOut.StringToPos(ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttribute(node, FTSettingsReaderWriterConsts.XmlTags.DesignationPos, ""), item.pos);
                    item.show = ValdeVan.Common.Extensions.XmlNodeExtensions.GetAttributeAsBool(node, FTSettingsReaderWriterConsts.XmlTags.Show, item.show);
                    // Indexer assignment, not Add, so a file entry replaces a reset entry with the
                    // same key and a later child replaces an earlier one; for example Name Foo
                    // gives the key FooTrue.
                    list[item._f2e_ + item.IsUserAttribute.ToString()] = item;
                }

                // The array is rebuilt with one entry per distinct key, so its length can differ
                // from the one Reset produced.
                option.Value = new AutoAttributeDisplay[list.Count];
                int counter = 0;
                foreach (var item in list.Values)
                {
                    option.Value[counter++] = item;
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Writes options as XML under the output root held by the base writer; nothing is written when
    /// that root or its owner document is missing.
    /// </summary>
    internal class FTXmlSettingsWriter : ValdeVan.FluidTools.Config.Base.IO.XmlSettingsWriter, IDrawingLayersOptionVisitor, IAutoAttribDisplayOptionVisitor
    {
        protected internal FTXmlSettingsWriter(string fileName, System.IO.Stream stream, System.Xml.XmlWriter xmlWriter, System.Xml.XmlWriterSettings xmlWriterSettings, bool _f1ef4_) : base(fileName, stream, xmlWriter, xmlWriterSettings, _f1ef4_)
        {
        }

        /// <summary>
        /// Writes an identifying comment and an option element carrying visibility, then one Item
        /// child per layer that differs from a new DrawingLayer according to
        /// FTCompare.SymbolLayerEqual; null and default layers are skipped, so on reading they keep
        /// their Reset values.
        /// </summary>
        public void Visit(DrawingLayersOption option)
        {
            if (m_OutputRootNode == null || m_OutputRootNode.OwnerDocument == null) return;
            try
            {
                var infoString = CreateOptionIdentAndTypeInfo(option);
                m_OutputRootNode.AppendChild(m_OutputRootNode.OwnerDocument.CreateComment(infoString));

                var optionNode = AppendOption(m_OutputRootNode, option.Ident, null, option.Visible);

                // With no array the option element is still written, just without children.
                if (option.Value == null) return;
                var defLayer = new DrawingLayer();

                for (int a = 0; a < option.Value.Length; a++)
                {
                    var layer = option.Value[a];
                    if (layer != null && !FTCompare.SymbolLayerEqual(layer, defLayer))
                    {
                        var child = m_OutputRootNode.OwnerDocument.CreateElement(XmlTags.Item);
                        // The array index is written for every emitted layer because the reader
                        // places layers by it and drops children without it.
                        ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.Layer, a);
                        // When SaveOnlyOptionsWithoutDefaultValue is false every attribute is
                        // written; when true, only those differing from the new layer, and the
                        // description only when non-empty.
                        if (!SaveOnlyOptionsWithoutDefaultValue || !string.IsNullOrEmpty(layer.description))
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.Description, layer.description);
                        // Comparing ToArgb compares the colour's channel values only.
                        if (!SaveOnlyOptionsWithoutDefaultValue || layer.color.ToArgb() != defLayer.color.ToArgb())
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.Color, layer.color);
                        if (!SaveOnlyOptionsWithoutDefaultValue || layer._f986_ != defLayer._f986_)
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.LineStyle, LegacyCircuitReader.LineStyleToString(layer._f986_));
                        if (!SaveOnlyOptionsWithoutDefaultValue || layer.lineWidth != defLayer.lineWidth)
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.PenWidth, layer.lineWidth);
                        if (!SaveOnlyOptionsWithoutDefaultValue || layer.visible != defLayer.visible)
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.Visible, layer.visible);
                        if (!SaveOnlyOptionsWithoutDefaultValue || layer.editable != defLayer.editable)
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.Editable, layer.editable);
                        optionNode.AppendChild(child);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes an entry for each item with a non-empty _f2e_ that is not IsDefault; the
        /// remaining attributes follow the same SaveOnlyOptionsWithoutDefaultValue rule as the
        /// layer writer.
        /// </summary>
        public void Visit(AutoAttribDisplayOption option)
        {
            if (m_OutputRootNode == null || m_OutputRootNode.OwnerDocument == null) return;
            try
            {
                var infoString = CreateOptionIdentAndTypeInfo(option);
                m_OutputRootNode.AppendChild(m_OutputRootNode.OwnerDocument.CreateComment(infoString));

                var optionNode = AppendOption(m_OutputRootNode, option.Ident, null, option.Visible);

                if (option.Value == null) return;
                var defItem = new AutoAttributeDisplay();

                for (int a = 0; a < option.Value.Length; a++)
                {
                    var item = option.Value[a];
                    if (item != null && !string.IsNullOrEmpty(item._f2e_) && !item.IsDefault)
                    {
                        var child = m_OutputRootNode.OwnerDocument.CreateElement(XmlTags.Item);
                        
                        if (!SaveOnlyOptionsWithoutDefaultValue || item._f2dd3_ != defItem._f2dd3_)
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.FrameType, XMLInOut.TextFrameStyleToString(item._f2dd3_));
                        // User attributes go under Name and others under Ident, which is the split
                        // the reader uses to restore IsUserAttribute.
                        if (item.IsUserAttribute)
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.Name, item._f2e_);
                        else
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.Ident, item._f2e_);
                        if (!SaveOnlyOptionsWithoutDefaultValue || item.pos != defItem.pos)
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.DesignationPos, XMLInOut.PosToString(item.pos));
                        if (!SaveOnlyOptionsWithoutDefaultValue || item.show != defItem.show)
                            ValdeVan.Common.Extensions.XmlNodeExtensions.AddAttribute(child, FTSettingsReaderWriterConsts.XmlTags.Show, item.show);
                        optionNode.AppendChild(child);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
