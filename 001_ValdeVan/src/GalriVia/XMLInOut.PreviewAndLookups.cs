/*
 * Reads pieces of the XML circuit format through the shared XmlReader field input: label settings
 * for several kinds of circuit tables and lists, parameter references, connector data, embedded
 * preview bitmaps, the format version and a header date. Every label reader starts on the reader's
 * current element, builds a new settings object and walks that element's children until the first
 * EndElement, handing unknown children to SkipElement. The list-style labels gather parameter keys
 * and ids through ReadParameters into two local lists and attach them to the scope only after the
 * loop ends. ReadEmbeddedPreview and ReadFormatVersion close input and set it to null when they
 * finish, and XMLReadCircuitAsync puts a reader over an in-memory fragment into input before
 * calling ReadCircuitFile.
 */
using GalriVia;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace GalriVia
    {
    public partial class XMLInOut
        {
        #region reading

        /// <summary>
        /// Builds a TerminalDiagramSettings from the element the reader is on. It fills text and,
        /// when read_ids is true, componentID from a TagTerminalStrip child, the template from a
        /// TagTemplate child, and font, colour, spacing and anchor values from a TagProperties
        /// child. Any missing child leaves the constructor's values in place.
        /// </summary>
        FTCircuit.TerminalDiagramSettings ReadComponentLabel(bool read_ids)
            {
            FTCircuit.TerminalDiagramSettings r = new FTCircuit.TerminalDiagramSettings();

            // An empty element has no children and produces no EndElement node, so reading on
            // would walk into the parent's following siblings. An empty element returns the new
            // object unchanged.
            if (input.IsEmptyElement == false)
                {
                // The loop ends at the first EndElement node it reaches, normally the end of the
                // label element, which leaves the reader on that end tag for the caller.
                while (input.Read())
                    {
                    if (input.NodeType == XmlNodeType.Element)
                        {
                        if (input.Name == TagTerminalStrip)
                            {
                            if (input.HasAttributes)
                                {
                                // The second argument of each attribute read is the field's
                                // current value, which acts as the fallback, so an absent
                                // attribute keeps what the new object already held.
                                r.text = ReadStringAttribute(TagValue, r.text);
                                if (read_ids)
                                    {
                                    // The component link is only taken when the caller asks for
                                    // ids. Otherwise componentID keeps the constructor's value,
                                    // even if the attribute is present.
                                    r.componentID = ReadLongAttribute(TagLinkRefs, r.componentID);
                                    }
                                }
                            }
                        else if (input.Name == TagTemplate)
                            {
                            // Here null is passed as the second argument, not the current template
                            // value, so the template value comes only from this element.
                            r.template = ReadStringAttribute(TagFile, null);
                            }
                        else if (input.Name == TagProperties)
                            {
                            if (input.HasAttributes)
                                {
                                r.font_name = ReadStringAttribute(TagFont, r.font_name);
                                r._f241_ = ReadDoubleAttribute(TagHeight, r._f241_);
                                r._f242_ = ReadFontStyleAttribute(TagStyle, r._f242_);
                                r._f243_ = ReadColorAttribute(TagColor, r._f243_);
                                r._f263a_ = ReadColorAttribute(TagGridColor, r._f263a_);
                                r.header_bg_color = ReadColorAttribute(TagHeaderFillColor, r.header_bg_color);
                                r._f2638_ = ReadDoubleAttribute(TagLineSpace, r._f2638_);
                                r._f2639_ = ReadDoubleAttribute(TagCellSpace, r._f2639_);
                                r._f263c_ = ReadBoolAttribute(TagRepeatHeader, r._f263c_);
                                r._f1227_ = ReadIntAttribute(TagMaxLines, r._f1227_);
                                // An empty string is the fallback so that the Contains tests below
                                // have a string to search when no anchor attribute exists.
                                string dummy = ReadStringAttribute(TagAnchor, "");
                                // The two tests are independent and each only sets its flag to
                                // true. An anchor holding both markers sets _f245_ and _f246_, and
                                // a missing anchor leaves both as constructed.
                                if (dummy.Contains(TagRight))
                                    {
                                    r._f245_ = true;
                                    }
                                if (dummy.Contains(TagBottom))
                                    {
                                    r._f246_ = true;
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
            return r;
            }

        /// <summary>
        /// Builds a CableMapSettings the same way as ReadComponentLabel, but the text and component
        /// link come from a TagCable child and no template element is read, so a TagTemplate child
        /// goes to SkipElement.
        /// </summary>
        FTCircuit.CableMapSettings ReadNamedLabel(bool read_ids)
            {
            FTCircuit.CableMapSettings r = new FTCircuit.CableMapSettings();

            if (input.IsEmptyElement == false)
                {
                while (input.Read())
                    {
                    if (input.NodeType == XmlNodeType.Element)
                        {
                        if (input.Name == TagCable)
                            {
                            if (input.HasAttributes)
                                {
                                r.text = ReadStringAttribute(TagValue, r.text);
                                if (read_ids)
                                    {
                                    r.componentID = ReadLongAttribute(TagLinkRefs, r.componentID);
                                    }
                                }
                            }
                        else if (input.Name == TagProperties)
                            {
                            if (input.HasAttributes)
                                {
                                r.font_name = ReadStringAttribute(TagFont, r.font_name);
                                r._f241_ = ReadDoubleAttribute(TagHeight, r._f241_);
                                r._f242_ = ReadFontStyleAttribute(TagStyle, r._f242_);
                                r._f243_ = ReadColorAttribute(TagColor, r._f243_);
                                r._f263a_ = ReadColorAttribute(TagGridColor, r._f263a_);
                                r.header_bg_color = ReadColorAttribute(TagHeaderFillColor, r.header_bg_color);
                                r._f2638_ = ReadDoubleAttribute(TagLineSpace, r._f2638_);
                                r._f2639_ = ReadDoubleAttribute(TagCellSpace, r._f2639_);
                                r._f263c_ = ReadBoolAttribute(TagRepeatHeader, r._f263c_);
                                r._f1227_ = ReadIntAttribute(TagMaxLines, r._f1227_);
                                string dummy = ReadStringAttribute(TagAnchor, "");
                                if (dummy.Contains(TagRight))
                                    {
                                    r._f245_ = true;
                                    }
                                if (dummy.Contains(TagBottom))
                                    {
                                    r._f246_ = true;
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
            return r;
            }

        /// <summary>
        /// Builds a CableListSettings from TagCircuits and TagProperties children. The scope mode
        /// and the parameter key and id lists are set from the TagCircuits child. The lists are
        /// attached only after the whole label has been read.
        /// </summary>
        FTCircuit.CableListSettings ReadParameterLabel(bool read_ids)
            {
            FTCircuit.CableListSettings r = new FTCircuit.CableListSettings();
            // These two lists fill separately in ReadParameters, so they can end up with different
            // lengths.
            List<string> keys = new List<string>();
            List<long> vals = new List<long>();

            if (input.IsEmptyElement == false)
                {
                while (input.Read())
                    {
                    if (input.NodeType == XmlNodeType.Element)
                        {
                        if (input.Name == TagCircuits)
                            {
                            // A parameter block carrying the TagListAll marker fixes the mode to
                            // _ec3_. Its children are then never read, even if it has some.
                            if (input.HasAttributes && ReadStringAttribute(TagMode, "") == TagListAll)
                                {
                                r.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec3_;
                                }
                            // A TagCircuits element that is empty and has no marker changes
                            // nothing, so the mode stays at whatever the constructor set. A
                            // non-empty one without the marker switches to _ec4_ and reads its
                            // children.
                            if (input.IsEmptyElement == false && r.scope._f2e6c_ != FTCircuit.ListScope._f2e6b_._ec3_)
                                {
                                r.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec4_;
                                ReadParameters(keys, vals);
                                }
                            }
                        else if (input.Name == TagProperties)
                            {
                            if (input.HasAttributes)
                                {
                                r.font_name = ReadStringAttribute(TagFont, r.font_name);
                                r._f241_ = ReadDoubleAttribute(TagHeight, r._f241_);
                                r._f242_ = ReadFontStyleAttribute(TagStyle, r._f242_);
                                r._f243_ = ReadColorAttribute(TagColor, r._f243_);
                                r._f263a_ = ReadColorAttribute(TagGridColor, r._f263a_);
                                r.header_bg_color = ReadColorAttribute(TagHeaderFillColor, r.header_bg_color);
                                r._f2638_ = ReadDoubleAttribute(TagLineSpace, r._f2638_);
                                r._f2639_ = ReadDoubleAttribute(TagCellSpace, r._f2639_);
                                r._f263c_ = ReadBoolAttribute(TagRepeatHeader, r._f263c_);
                                r._f1227_ = ReadIntAttribute(TagMaxLines, r._f1227_);
                                string dummy = ReadStringAttribute(TagAnchor, "");
                                if (dummy.Contains(TagRight))
                                    {
                                    r._f245_ = true;
                                    }
                                if (dummy.Contains(TagBottom))
                                    {
                                    r._f246_ = true;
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
            // Keys are attached only when at least one was read, so an absent or empty parameter
            // list leaves the scope's own key collection untouched.
            if (keys.Count > 0)
                {
                r.scope._f2e6e_ = keys;
                }
            // Ids are attached only when there are as many as keys. Two file refs where one has an
            // id of 0 give keys 2 and vals 1, so keys are set but ids are not. With none of
            // either, 0 equals 0 and an empty id list is assigned.
            if (vals.Count == keys.Count)
                {
                r.scope._f2e6d_ = vals;
                }
            return r;
            }

        /// <summary>
        /// Builds a FlexListSettings whose definition is loaded from XML text that flex_list_map
        /// holds under the id named by the TagListRef attribute. Scope parameters are read like in
        /// ReadParameterLabel. Every child other than TagCircuits, including TagProperties, is
        /// skipped.
        /// </summary>
        FTCircuit.FlexListSettings ReadFlexListLabel(Dictionary<string, string> flex_list_map, bool read_ids)
            {
            FTCircuit.FlexListSettings r = new FTCircuit.FlexListSettings();

            // The attribute is read before the reader moves, while it still sits on the label
            // element itself.
            string id = ReadStringAttribute(TagListRef, "");
            if (id != null && id.Length > 0 && flex_list_map.ContainsKey(id) == true)
                {
                string flex_list = flex_list_map[id];
                r.definition = new ValdeVan.FluidTools.FlexList.Base.FlexListDefinition();
                // The stored definition text is turned into UTF-8 bytes and given to Load as a
                // stream. An id that is missing, empty or not in the map leaves definition as the
                // constructor made it.
                using (MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(flex_list)))
                    {
                    r.definition.Load(m);
                    }
                }
            List<string> keys = new List<string>();
            List<long> vals = new List<long>();

            if (input.IsEmptyElement == false)
                {
                while (input.Read())
                    {
                    if (input.NodeType == XmlNodeType.Element)
                        {
                        if (input.Name == TagCircuits)
                            {
                            // Same mode rules as the parameter label: the TagListAll marker stops the
                            // parameters from being read.
                            if (input.HasAttributes && ReadStringAttribute(TagMode, "") == TagListAll)
                                {
                                r.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec3_;
                                }
                            if (input.IsEmptyElement == false && r.scope._f2e6c_ != FTCircuit.ListScope._f2e6b_._ec3_)
                                {
                                r.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec4_;
                                ReadParameters(keys, vals);
                                }
                            }
                        else
                            SkipElement();
                        }
                    else if (input.NodeType == XmlNodeType.EndElement)
                        break;
                    }
                }
            // Same attach rules as ReadParameterLabel: keys only if any exist, ids only when their
            // count matches the keys.
            if (keys.Count > 0)
                {
                r.scope._f2e6e_ = keys;
                }
            if (vals.Count == keys.Count)
                {
                r.scope._f2e6d_ = vals;
                }
            return r;
            }

        /// <summary>
        /// Builds a TableLinkInfo whose table is loaded from the XML text that static_table_map
        /// holds under the TagListRef id. From the children it reads only the TagProperties
        /// element.
        /// </summary>
        FTCircuit.TableLinkInfo ReadStaticTableLabel(Dictionary<string, string> static_table_map, bool read_ids)
            {
            FTCircuit.TableLinkInfo r = new FTCircuit.TableLinkInfo();

            string id = ReadStringAttribute(TagListRef, "");
            if (id != null && id.Length > 0 && static_table_map.ContainsKey(id) == true)
                {
                string table = static_table_map[id];
                r.table = new ValdeVan.FluidTools.Table.Base.Table2D();
                using (MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(table)))
                    {
                    r.table.Load(m);
                    }
                }
            if (input.IsEmptyElement == false)
                {
                while (input.Read())
                    {
                    if (input.NodeType == XmlNodeType.Element)
                        {
                        if (input.Name == TagProperties)
                            {
                            if (input.HasAttributes)
                                {
                                // A static table takes no font or colour settings here, only the
                                // maximum line count and the anchor flags.
                                r._f1227_ = ReadIntAttribute(TagMaxLines, r._f1227_);
                                string dummy = ReadStringAttribute(TagAnchor, "");
                                if (dummy.Contains(TagRight))
                                    {
                                    r._f245_ = true;
                                    }
                                if (dummy.Contains(TagBottom))
                                    {
                                    r._f246_ = true;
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
            return r;
            }

        /// <summary>
        /// Builds a ConnectionListSettings by combining the scope handling of ReadParameterLabel
        /// with the template read of ReadComponentLabel and the same full set of property
        /// attributes.
        /// </summary>
        FTCircuit.ConnectionListSettings ReadTemplateParameterLabel(bool read_ids)
            {
            FTCircuit.ConnectionListSettings r = new FTCircuit.ConnectionListSettings();
            List<string> keys = new List<string>();
            List<long> vals = new List<long>();

            if (input.IsEmptyElement == false)
                {
                while (input.Read())
                    {
                    if (input.NodeType == XmlNodeType.Element)
                        {
                        if (input.Name == TagCircuits)
                            {
                            if (input.HasAttributes && ReadStringAttribute(TagMode, "") == TagListAll)
                                {
                                r.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec3_;
                                }
                            if (input.IsEmptyElement == false && r.scope._f2e6c_ != FTCircuit.ListScope._f2e6b_._ec3_)
                                {
                                r.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec4_;
                                ReadParameters(keys, vals);
                                }
                            }
                        else if (input.Name == TagTemplate)
                            {
                            r.template = ReadStringAttribute(TagFile, null);
                            }
                        else if (input.Name == TagProperties)
                            {
                            if (input.HasAttributes)
                                {
                                r.font_name = ReadStringAttribute(TagFont, r.font_name);
                                r._f241_ = ReadDoubleAttribute(TagHeight, r._f241_);
                                r._f242_ = ReadFontStyleAttribute(TagStyle, r._f242_);
                                r._f243_ = ReadColorAttribute(TagColor, r._f243_);
                                r._f263a_ = ReadColorAttribute(TagGridColor, r._f263a_);
                                r.header_bg_color = ReadColorAttribute(TagHeaderFillColor, r.header_bg_color);
                                r._f2638_ = ReadDoubleAttribute(TagLineSpace, r._f2638_);
                                r._f2639_ = ReadDoubleAttribute(TagCellSpace, r._f2639_);
                                r._f263c_ = ReadBoolAttribute(TagRepeatHeader, r._f263c_);
                                r._f1227_ = ReadIntAttribute(TagMaxLines, r._f1227_);
                                string dummy = ReadStringAttribute(TagAnchor, "");
                                if (dummy.Contains(TagRight))
                                    {
                                    r._f245_ = true;
                                    }
                                if (dummy.Contains(TagBottom))
                                    {
                                    r._f246_ = true;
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
            if (keys.Count > 0)
                {
                r.scope._f2e6e_ = keys;
                }
            if (vals.Count == keys.Count)
                {
                r.scope._f2e6d_ = vals;
                }
            return r;
            }

        /// <summary>
        /// Collects parameter references from the TagFileRef children of the current TagCircuits
        /// element into the caller's lists. It reads until the first EndElement, the end of that
        /// element. Other children are skipped.
        /// </summary>
        void ReadParameters(List<string> keys, List<long> vals)
            {
            while (input.Read())
                {
                if (input.NodeType == XmlNodeType.Element)
                    {
                    if (input.Name == TagFileRef)
                        {
                        if (input.HasAttributes)
                            {
                            string key = ReadStringAttribute(TagSrc, null);
                            // A key is kept only when the TagSrc attribute is present and
                            // non-empty.
                            if (key != null && key.Length > 0)
                                {
                                keys.Add(key);
                                }
                            long val = ReadLongAttribute(TagFileId, 0L);
                            // An id is kept only when it is above zero, separately from the key
                            // test. A file ref with a key but id 0 adds to keys alone, which is
                            // why callers compare the two counts.
                            if (val > 0L)
                                {
                                vals.Add(val);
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

        /// <summary>
        /// Builds a SwitchingTableSettings holding only font name, height, style, colour, one grid
        /// colour and the anchor flags, all from the TagProperties child.
        /// </summary>
        FTCircuit.SwitchingTableSettings ReadFontLabel(bool read_ids)
            {
            FTCircuit.SwitchingTableSettings r = new FTCircuit.SwitchingTableSettings();

            if (input.IsEmptyElement == false)
                {
                while (input.Read())
                    {
                    if (input.NodeType == XmlNodeType.Element)
                        {
                        // This element is recognised but nothing is read from it. It is not passed
                        // to SkipElement.
                        if (input.Name == TagTerminalStrip)
                            {
                            }
                        else if (input.Name == TagProperties)
                            {
                            if (input.HasAttributes)
                                {
                                r.font_name = ReadStringAttribute(TagFont, r.font_name);
                                r._f241_ = ReadDoubleAttribute(TagHeight, r._f241_);
                                r._f242_ = ReadFontStyleAttribute(TagStyle, r._f242_);
                                r._f243_ = ReadColorAttribute(TagColor, r._f243_);
                                // In this label the grid colour attribute goes into _f244_, not
                                // into _f263a_ as it does in the other label readers.
                                r._f244_ = ReadColorAttribute(TagGridColor, r._f244_);
                                string dummy = ReadStringAttribute(TagAnchor, "");
                                if (dummy.Contains(TagRight))
                                    {
                                    r._f245_ = true;
                                    }
                                if (dummy.Contains(TagBottom))
                                    {
                                    r._f246_ = true;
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
            return r;
            }

        /// <summary>
        /// Returns the first usable preview bitmap stored in a TagPreviewImages section, reading
        /// either from the already open input or from filename. It returns null when nothing is
        /// found or anything fails.
        /// </summary>
        public Bitmap ReadEmbeddedPreview(string filename)
            {
            // With no open reader, a file name of an existing file is required. With a reader
            // already open, filename may be null, and the encrypted-file check below is then
            // skipped.
            if (input == null)
                {
                if (filename == null || System.IO.File.Exists(filename) == false)
                    return null;
                }

            // If the file passes the IsEncryptedFile check and neither CheckPassword check, a fixed lock bitmap
            // from the assembly resources is returned instead of the preview. If that resource
            // fails to load, the result is null.
            if (filename != null && IsEncryptedFile(filename) == true && CheckPassword(filename, SharedResources._f33c0_) == false && CheckPassword(filename, SharedResources._f33c1_) == false)
                {
                try
                    {
                    return new Bitmap(GetType(), "passwordlock.bmp");
                    }
                catch
                    {

                    }
                return null;
                }

            // When no reader is open, OpenInputFile must open the file. A false result ends the call
            // with null.
            if (input == null && OpenInputFile(filename) == false)
                {
                return null;
                }
            // Any exception while scanning is swallowed, and the call falls through to close the
            // reader and return null.
            try
                {
                while (input.Read())
                    {
                    // Elements other than TagSection are skipped unless IsFluidToolsRootElement
                    // accepts them, so the scan steps into the root element and finds the sections
                    // among its children.
                    if (input.NodeType == XmlNodeType.Element)
                        {
                        if (input.Name == TagSection)
                            {
                            // The first TagSection element decides: if its TagType attribute is not
                            // TagPreviewImages, the search stops and returns null.
                            if (ReadStringAttribute(TagType, "") != TagPreviewImages)
                                {
                                break;
                                }
                            if (input.IsEmptyElement == false)
                                {
                                while (input.Read())
                                    {
                                    if (input.NodeType == XmlNodeType.Element)
                                        {
                                        // A binary entry is passed over when it has no attributes,
                                        // a width or height of zero or less, or no content, and
                                        // the search moves on to the next child.
                                        if (input.Name == TagBinary)
                                            {
                                            if (input.HasAttributes == false)
                                                continue;
                                            int width = ReadIntAttribute(TagWidth, 0);
                                            int height = ReadIntAttribute(TagHeight, 0);
                                            // The colour depth defaults to 16 bits when absent,
                                            // and BitsToPixelFormat turns it into the pixel format
                                            // used to build the bitmap from the raw bytes.
                                            int pixelformat = ReadIntAttribute(TagColorDepth, 16);
                                            if (width <= 0 || height <= 0)
                                                continue;
                                            byte[] bytes = ReadBinaryContent();
                                            if (bytes == null || bytes.Length == 0)
                                                continue;
                                            Bitmap bitmap = ImageUtils.GetBitmap(bytes, width, height, SharedResources.BitsToPixelFormat(pixelformat));
                                            // The reader is closed and cleared before the bitmap
                                            // is returned, so the input is used up even when the
                                            // caller opened it.
                                            input.Close();
                                            input = null;
                                            return bitmap;
                                            }
                                        else
                                            SkipElement();
                                        }
                                    else if (input.NodeType == XmlNodeType.EndElement)
                                        break;
                                    }
                                }
                            }
                        else
                            if (IsFluidToolsRootElement() == false)
                            SkipElement();
                        }
                    else if (input.NodeType == XmlNodeType.EndElement)
                        break;
                    }
                }
            catch
                {

                }

            // Reached when no section or image matched, or after an exception, and the reader is
            // closed and cleared in these cases too.
            input.Close();
            input = null;
            return null;
            }

        /// <summary>
        /// Returns the format version taken from the first element whose name starts with TagFluidtools.
        /// It returns -1 for a null or empty name, an unopenable file, an unparsable suffix or any
        /// read error.
        /// </summary>
        public static int ReadFormatVersion(string filename)
            {
            // The instance is made with a null argument because only its reader and OpenInputFile
            // are used.
            XMLInOut xmlinout = new XMLInOut(null);
            if (string.IsNullOrEmpty(filename))
                {
                return -1;
                }
            int version = -1;
            if (xmlinout.OpenInputFile(filename))
                {
                try
                    {
                    // Elements are read in document order, so the first element whose name starts
                    // with TagFluidtools decides the result, and later ones are never looked at.
                    while (xmlinout.input.Read())
                        {
                        if (xmlinout.input.NodeType == XmlNodeType.Element && xmlinout.input.Name.StartsWith(TagFluidtools))
                            {
                            // The bare name means version 1. Otherwise the rest of the name after
                            // the prefix must parse as an int: a name of TagFluidtools followed by
                            // 3 gives 3. A suffix that does not parse sets -1, since TryParse
                            // leaves 0 in version.
                            if (xmlinout.input.Name == TagFluidtools)
                                {
                                version = 1;
                                break;
                                }
                            else if (Int32.TryParse(xmlinout.input.Name.Substring(TagFluidtools.Length), out version))
                                {
                                break;
                                }
                            else
                                {
                                version = -1;
                                break;
                                }
                            }
                        }
                    }
                catch
                    {
                    version = -1;
                    }
                // The reader is closed only when OpenInputFile opened it.
                xmlinout.input.Close();
                xmlinout.input = null;
                }
            return version;
            }

        /// <summary>
        /// Returns the header date attribute from a gzip-compressed file, or null. A file that
        /// fails the IsGZipStream check returns null before any decompression.
        /// </summary>
        public static string XMLGetHeaderDate(string filename)
            {
            // The outer catch turns any failure outside the XML reading, such as opening the file,
            // into a null result.
            try
                {
                if (filename != null)
                    {
                    if (System.IO.File.Exists(filename))
                        {
                        System.IO.Compression.GZipStream gzip = null;
                        using (System.IO.FileStream inputFile = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
                            {
                            if (IsGZipStream(inputFile) == false)
                                return null;

                            using (gzip = new System.IO.Compression.GZipStream(inputFile, System.IO.Compression.CompressionMode.Decompress))
                                {
                                XmlReaderSettings xmlss = new XmlReaderSettings();
                                // With CloseInput set, disposing the XmlReader also closes the
                                // gzip stream it reads from.
                                xmlss.CloseInput = true;
                                using (XmlReader r = XmlReader.Create(gzip, xmlss))
                                    {
                                    try
                                        {
                                        // The scan is limited to the start of the document. count
                                        // is tested before it is incremented, so the 102nd node
                                        // read returns null and at most 101 nodes are checked for
                                        // the attribute.
                                        int count = 0;
                                        while (r.Read())
                                            {
                                            if (count++ > 100)
                                                {
                                                return null;
                                                }
                                            // The attribute is looked for on every node read, not
                                            // on a named element, and the first node that has it
                                            // gives the result.
                                            if (r.GetAttribute(FTConst.UpdateDateKey) != null)
                                                {
                                                return r.GetAttribute(FTConst.UpdateDateKey);
                                                }
                                            }
                                        }
                                    catch
                                        {
                                        // A malformed stream yields a fixed fallback date string,
                                        // not null, unlike a missing file or a stream that fails
                                        // the gzip check.
                                        return "2000-01-01";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            catch { }
            return null;
            }

        /// <summary>
        /// Returns the component stored under key, or null when it is absent. A null dictionary or
        /// null key makes ContainsKey throw, and the catch turns that into null as well.
        /// </summary>
        static FTComponent FindComponent(Dictionary<string, FTComponent> components, string key)
            {
            try
                {
                if (components.ContainsKey(key))
                    {
                    return components[key];
                    }
                }
            catch { }
            return null;
            }

        /// <summary>
        /// Ids below 1 return null without a lookup. A valid id is turned into a key by putting O
        /// before its decimal digits, so id 42 looks up "O42".
        /// </summary>
        static FTComponent FindComponent(Dictionary<string, FTComponent> components, long key)
            {
            if (key < 1L)
                {
                return null;
                }
            return FindComponent(components, "O" + key.ToString());
            }

        /// <summary>
        /// Same lookup as FindComponent, for lines, with null for a missing key or any exception.
        /// </summary>
        static FTLine FindLine(Dictionary<string, FTLine> line_numbers, string key)
            {
            try
                {
                if (line_numbers.ContainsKey(key))
                    {
                    return line_numbers[key];
                    }
                }
            catch { }
            return null;
            }

        /// <summary>
        /// Same id rule as the component lookup: below 1 gives null, and 7 looks up "O7".
        /// </summary>
        static FTLine FindLine(Dictionary<string, FTLine> line_numbers, long key)
            {
            if (key < 1L)
                {
                return null;
                }
            return FindLine(line_numbers, "O" + key.ToString());
            }

        /// <summary>
        /// Reads the children of the current element up to its EndElement, passing each
        /// TagAttribute child to _f4941_ and skipping the rest. The value _f4941_ returns is not
        /// stored here.
        /// </summary>
        void ReadConnectorRotation(FTConnector con)
            {
            while (input.Read())
                {
                if (input.NodeType == XmlNodeType.Element)
                    {
                    if (input.Name == TagAttribute)
                        {
                        _f4941_();
                        }
                    else
                        SkipElement();
                    }
                else if (input.NodeType == XmlNodeType.EndElement)
                    break;
                }
            }

        /// <summary>
        /// Reads the children of a connector element: user data goes into con.UserAttributes and a
        /// text-display child is passed to ReadTextViews. Other children are skipped and the loop
        /// ends at the first EndElement.
        /// </summary>
        void ReadConnectorAttributes(FTConnector con, List<XMLInOut.AttributeLabel> displays)
            {
            while (input.Read())
                {
                if (input.NodeType == XmlNodeType.Element)
                    {
                    if (input.Name == TagUserData)
                        {
                        // Only a non-empty user data element is read, so an empty one leaves the
                        // connector's existing UserAttributes in place.
                        if (input.IsEmptyElement == false)
                            con.UserAttributes = _f4941_();
                        }
                    else if (input.Name == "text-display")
                        {
                        if (input.IsEmptyElement == false)
                            {
                            ReadTextViews(con, 8, 8);
                            }
                        }
                    else
                        SkipElement();
                    }
                else if (input.NodeType == XmlNodeType.EndElement)
                    break;
                }
            }

        /// <summary>
        /// Parses a circuit from an XML fragment held in a string by wrapping it into a full
        /// document and running the normal file reader over it. The method contains no await, so it
        /// runs to completion before the returned task is handed back.
        /// </summary>
        public static async System.Threading.Tasks.Task<FTCircuit> XMLReadCircuitAsync(FTKB kb, string base_path, FTCircuit tmp_circ, string fltext)
            {
            // The fragment gets an XML declaration and a fluidtools2 root element with a creator
            // attribute, so ReadCircuitFile sees a complete document.
            fltext = @"<?xml version=""1.0"" encoding=""utf-8""?>" + "\n<fluidtools2 creator=\"FluidDraw\">" + fltext + "</fluidtools2>\n";
            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(fltext));
            XMLInOut xmlinout = new XMLInOut(kb);
            xmlinout.input = XmlReader.Create(ms);
            // A null file name makes ReadCircuitFile use the reader already placed in input. The
            // remaining arguments are the same defaults the short overloads below pass.
            FTCircuit r = xmlinout.ReadCircuitFile(null, base_path, null, false, null);
            // File name, template, the invalid value and ID are carried over from tmp_circ,
            // because the fragment does not hold them.
            r.file_name = tmp_circ.file_name;
            r.template = tmp_circ.template;
            r.page_view.invalid = tmp_circ.page_view.invalid;
            r.ID = tmp_circ.ID;
            // The temporary circuit's Components reference is cleared after its other values have
            // been copied over.
            tmp_circ.Components = null;
            xmlinout.input.Close();
            return r;
            }

        /// <summary>
        /// Reads a circuit file with the last two parameters of the full overload fixed to false
        /// and null.
        /// </summary>
        public FTCircuit ReadCircuitFile(string filename, string base_path, Dictionary<string, FTCircuit> sym_lib_graphics)
            {
            return ReadCircuitFile(filename, base_path, sym_lib_graphics, false, null);
            }

        /// <summary>
        /// Same as the overload above with no symbol library graphics, passing null for them too.
        /// </summary>
        public FTCircuit ReadCircuitFile(string filename, string base_path)
            {
            return ReadCircuitFile(filename, base_path, null, false, null);
            }

        #endregion
        }
    }
