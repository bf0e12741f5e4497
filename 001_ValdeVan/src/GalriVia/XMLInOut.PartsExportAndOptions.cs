/*
 * Writes a parts list to a gzip-compressed XML catalog file and reads two kinds of saved settings
 * back from XML: a display options block and a symbol collection. Export builds the document
 * through an XmlWriter held in the shared output field. It compresses into memory and writes the
 * file only once the archive is complete. Both import methods read from the shared input field,
 * which must already sit on the element they parse; they take its attributes first, then walk its
 * children until a closing tag. The symbol reader can swap input for a reader over an embedded,
 * hex-encoded document and call itself on it, restoring the outer reader afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing.Printing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;

namespace GalriVia
{
    public partial class XMLInOut
    {
        /// <summary>
        /// Returns true once the file has been written. Returns false when filename is null or when
        /// any step throws, since the catch discards the exception. A null partsList still produces
        /// a file, holding only the top element with no attributes or parts.
        /// </summary>
        public bool exportParts(List<DkiDbStruct> partsList, string csvInfo, string filename)
        {
            // Selects the gzip path: the XML is built in memory first and the file is created only
            // at the end.
            bool compressor = true;

            XmlWriterSettings settings = new XmlWriterSettings();
            // Indentation only makes the decompressed XML easier to read; it does not change its
            // content.
            settings.Indent = true;

            try
            {
                MemoryStream memoryStream = null;
                GZipStream zip = null;

                if (filename != null)
                {
                    if (compressor)
                    {
                        memoryStream = new MemoryStream();
                        // The final true keeps memoryStream open when zip is closed, so its length
                        // and buffer can still be read afterwards to write the file.
                        zip = new GZipStream(memoryStream, CompressionMode.Compress, true);
                    }

                    if (compressor)
                        output = XmlWriter.Create(zip, settings);
                    else
                        output = XmlWriter.Create(filename, settings);


                    output.WriteStartDocument();

                    // The catalog attributes follow this start tag directly and come before
                    // exportXMLCatalogStatements and the part elements. An XmlWriter accepts
                    // attributes only until content is written after a start tag, so this order is
                    // needed.
                    StartElement(FTCATALOG_TOP_ELEMENT_NAME);

                    if (partsList != null)
                    {
                        if (applicationName != null) WriteAttrib(FTCATALOG_CREATED_BY, applicationName);

                        if (applicationVersion != null) WriteAttrib(FTCATALOG_VERSION, applicationVersion);

                        // A null csvInfo, or one shorter than four characters, leaves the
                        // attribute out; for example "1.2" is dropped while "1.20" is written.
                        if (csvInfo != null && csvInfo.Length >= 4) WriteAttrib(FTCATALOG_CSV_VERSION, csvInfo);

                        // Called with the target file name, after the top-level attributes and
                        // before the first part element.
                        exportXMLCatalogStatements(filename);

                        foreach (DkiDbStruct part in partsList)
                        {
                            // Writes one element per list entry in list order, so a part listed
                            // twice is written twice.
                            StartElement(FTCATALOG_TOP_PART_NUMBER);

                            // part_no
                            WriteAttrib(FTCATALOG_ATTRIB_VALUE, part.partno);

                            if (part.ansi_symbol != null && part.ansi_symbol.Length > 0)
                                WriteAttrib(FTCOMPONENT_DESIGNATION_ATTRIB_NAME, part.ansi_symbol);

                            if (part.iec_symbol != null && part.iec_symbol.Length > 0)
                                WriteAttrib(FTCATALOG_SYMBOL_EU_ATTRIB_NAME, part.iec_symbol);

                            // The unit attribute is left out only when the unit is exactly "STK".
                            // The comparison is case-sensitive, so "stk" is still written.
                            if (part.unit != "STK")
                                WriteAttrib(FTCATALOG_UNIT_ATTRIB_NAME, part.unit);

                            // Closes this part element; the WriteEndElement after the loop closes
                            // the top element.
                            output.WriteEndElement();
                        }
                    }

                    output.WriteEndElement();

                    output.WriteEndDocument();

                    // Flush and Close push the remaining XML into the gzip stream. Closing the
                    // writer leaves zip open because XmlWriterSettings.CloseOutput defaults to
                    // false.
                    output.Flush();
                    output.Close();

                    if (compressor)
                    {
                        // Closing zip writes the last compressed block and the gzip trailer into
                        // memoryStream. Reading memoryStream.Length before this would miss them.
                        zip.Close();

                        // File.Create overwrites any existing file. The buffer size is set to the
                        // compressed length, and WriteThrough asks the system to write straight
                        // through to disk.
                        FileStream fileStream = File.Create(filename, (int)(memoryStream.Length), FileOptions.WriteThrough);
                        // GetBuffer returns the stream's whole internal array, which can be larger
                        // than the data, so only the first Length bytes are written.
                        fileStream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                        fileStream.Flush();
                        fileStream.Close();
                    }

                    return true;
                }
            }
            catch
            {
            }
            // Reached when filename is null or after a swallowed exception; the caller learns
            // nothing beyond false.
            return false;
        }

        /// <summary>
        /// Builds an options struct from the element that input points at, starting from the
        /// struct's defaults and overwriting only what the XML provides. The element's own
        /// attributes are read before the first Read call, which moves the reader off it. Child
        /// elements are handled by name and unknown ones are skipped. The loop stops at the first
        /// closing tag it meets at this level.
        /// </summary>
        private FTCircuit.OptionsStruct importOptionsStruct()
        {
            // Results are gathered into local containers and copied into options after parsing, so
            // a missing section leaves the struct's own value in place.
            List<string> catalogs_order = new List<string>();
            List<long> catalogs_color = new List<long>();
            List<string> attribs_selected = new List<string>();
            Dictionary<string, int> parts_list_column_width = new Dictionary<string, int>();
            string[] all_designations = null;

            FTCircuit.OptionsStruct options = new FTCircuit.OptionsStruct();

            if (input.HasAttributes)
            {
                options._symbolStandard = GetBoolAttrib(FTCATALOG_SYMBOLS_US_EU_ATTRIB_NAME, options._symbolStandard);
                // True only when the attribute equals the YES constant. A missing attribute reads
                // as "" and gives false, unlike _symbolStandard, which keeps its default.
                options._symbolAlternate = GetStringAttrib(FTCATALOG_ALT_US_EU_SYM_ATTRIB_NAME, "") == FTCATALOG_ALT_US_EU_SYM_YES;

                // Keeps the struct's current value when the attribute is absent.
                options._symbolAlternate2 = GetStringAttrib(FTCATALOG_SYMBOLS_ALTERNATE_VENDOR_ATTRIB_NAME, options._symbolAlternate2);
                options._symbolAlternate3 = GetStringAttrib(FTCATALOG_SYMBOLS_ALTERNATE_THIRD_ATTRIB_NAME, "") == FTCATALOG_SYMBOLS_ALTERNATE_THIRD_YES;

                options.user_attribs_override_catalog_data = GetBoolAttrib(FTCATALOG_USE_UA_OVERWRITES_CAT_DATA, options.user_attribs_override_catalog_data);
                // The file stores whether the suffix is used, while the struct stores the
                // opposite. The default passed in is negated too, so a missing attribute leaves
                // hide_desig_suffix unchanged, and an attribute read as true gives
                // hide_desig_suffix false.
                options.hide_desig_suffix = !GetBoolAttrib(FTCATALOG_USE_DESIG_SUFFIX, !options.hide_desig_suffix);
            }

            if (!input.IsEmptyElement)
                while (input.Read())
                {
                    if (input.NodeType == XmlNodeType.Element)
                    {
                        if (input.Name == FTCATALOG_OPTIONS_CATALOGS)
                        {
                            // A sort value equal to the catalogs constant switches to Circuit
                            // mode; in that mode the catalog list below is not read.
                            if (input.HasAttributes && GetStringAttrib(FTCOMPONENT_SORT_ATTRIB_NAME, "") == FTCOMPONENT_SORT_CATALOGS)
                                options._catalogColorsMode = FTCircuit.OptionsStruct.CatalogColorsMode.Circuit;

                            if (!input.IsEmptyElement && options._catalogColorsMode != FTCircuit.OptionsStruct.CatalogColorsMode.Circuit)
                            {
                                // Otherwise, when the element has child content, the mode is reset
                                // to Default and importCatalogListInfo fills the order and color
                                // lists from the children.
                                options._catalogColorsMode = FTCircuit.OptionsStruct.CatalogColorsMode.Default;

                                importCatalogListInfo(catalogs_order, catalogs_color);
                            }
                        }
                        else if (input.Name == FTCATALOG_ATTRIBUTES_TOP_ELEMENT_NAME)
                        {
                            if (input.HasAttributes)
                            {
                                // Checked only when the element has attributes; with none,
                                // attribs_selected keeps its default.
                                if (GetStringAttrib(FTCOMPONENT_SORT_ATTRIB_NAME, "") == FTCOMPONENT_SORT_SELECTED)
                                    options.attribs_selected = FTCircuit.OptionsStruct.AttribsSelection.ListSelectedAttribs;
                                else
                                    options.attribs_selected = FTCircuit.OptionsStruct.AttribsSelection.ListAllAttribs;
                            }

                            if (!input.IsEmptyElement)
                                while (input.Read())
                                {
                                    if (input.NodeType == XmlNodeType.Element)
                                    {
                                        if (input.Name == FTCATALOG_ATTRIBUTE_TOP_ELEMENT_NAME)
                                        {
                                            if (input.HasAttributes)
                                            {
                                                // A missing width reads as 0 and a missing
                                                // visibility as true. A bare named entry therefore
                                                // counts as selected with no width.
                                                string name = GetStringAttrib(FTCOMPONENT_NAME_ATTRIB_NAME, null);
                                                int chars = GetIntAttrib(FTCATALOG_ATTRIB_CHARS, 0);
                                                bool selected = GetBoolAttrib(FTCATALOG_ATTRIB_VISIBLE, true);

                                                // Entries without a name are ignored entirely.
                                                if (name != null && name.Length > 0)
                                                {
                                                    if (selected)
                                                    {
                                                        attribs_selected.Add(name);
                                                    }

                                                    if (chars > 0)
                                                    {
                                                        // Dictionary.Add throws on a name already present,
                                                        // and nothing in this method catches it. A repeated
                                                        // name with a width therefore ends the import with
                                                        // an exception.
                                                        parts_list_column_width.Add(name, chars);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            skipUnknownStatement();
                                        }
                                    }
                                    else if (input.NodeType == XmlNodeType.EndElement)
                                    {
                                        // The attributes element's closing tag ends this inner
                                        // loop and hands control back to the outer one.
                                        break;
                                    }
                                }
                        }
                        else if (input.Name == FTCATALOG_ALL_DESIG_TOP_ELEMENT_NAME)
                        {
                            // Stays null if the element is absent, and then the struct's own list
                            // is kept below.
                            all_designations = ReadStrings(FTCOMPONENT_SYMBOLCOLORS_CHOOSE_TOP_NAME, null);
                        }
                        else if (input.Name == FTCATALOG_PROJECT_INFO_TOP_ELEMENT_NAME)
                        {
                            if (input.HasAttributes)
                            {
                                options.font_name = GetStringAttrib(FTCATALOG_FONT, options.font_name);
                                options.info_font_size = GetFloatAttrib(FTCATALOG_PROJECT_INFO_SIZE_ATTRIB_NAME, options.info_font_size);
                                options.info_font_style = GetFontStyleAttrib(FTCATALOG_PROJECT_INFO_STYLE_ATTRIB_NAME, options.info_font_style);

                                options.title_bg_color = GetColorAttrib(FTCATALOG_PROJECT_TITLE_BG_COLOR, options.title_bg_color);
                                options.title_text_color = GetColorAttrib(FTCATALOG_PROJECT_TITLE_COLOR, options.title_text_color);
                                options.header_bg_color = GetColorAttrib(FTCATALOG_PROJECT_HEADER_BG_COLOR, options.header_bg_color);

                                options.parts_list_font_size = GetFloatAttrib(FTCATALOG_PROJECT_PL_SIZE_ATTRIB_NAME, options.parts_list_font_size);
                                options.parts_list_font_size_header = GetFloatAttrib(FTCATALOG_PROJECT_PL_HEADER_SIZE_ATTRIB_NAME, options.parts_list_font_size_header);

                                options.bold_connector_wires = GetBoolAttrib(FTCATALOG_PROJECT_BOLD_LINES_ATTRIB_NAME, options.bold_connector_wires);
                                options.bold_wiring_path = GetBoolAttrib(FTCATALOG_PROJECT_BOLD_WIRING_ATTRIB_NAME, options.bold_wiring_path);

                                options.wire_no_padding = GetIntAttrib(FTCATALOG_WIRE_NO_PADDING, options.wire_no_padding);

                                // The cell style is one string that may hold several tokens. Each
                                // token is found by substring search, so both flags can be set
                                // from one value.
                                string list_style = GetStringAttrib(FTCATALOG_PARTS_LIST_CELL_STYLE, "");

                                if (list_style.Contains(FTCATALOG_PARTS_LIST_CELL_THIN_BORDERS))
                                    options.thin_borders = true;

                                // These flags are only ever set to true here and never cleared, so
                                // a missing token keeps whatever the struct held.
                                if (list_style.Contains(FTCATALOG_PARTS_LIST_CELL_LEADING_LINES))
                                    options.leading_lines = true;
                            }
                        }
                        else
                        {
                            skipUnknownStatement();
                        }
                    }
                    else if (input.NodeType == XmlNodeType.EndElement)
                    {
                        // The first closing tag at this level ends the options element.
                        break;
                    }
                }

            if (catalogs_order.Count > 0)
            {
                options.catalogs_order = catalogs_order;
            }

            // Colors are taken only when the color count equals the catalog count; three catalogs
            // with two colors keep the default colors. When both lists are empty the counts also
            // match, so an empty color list replaces the default.
            if (catalogs_color.Count == catalogs_order.Count)
            {
                options.catalogs_color = catalogs_color;
            }

            if (attribs_selected.Count > 0)
            {
                options.attribs_list = attribs_selected;
            }

            if (parts_list_column_width.Count > 0)
            {
                options.parts_list_column_width = parts_list_column_width;
            }

            if (all_designations != null)
            {
                options.all_designations = all_designations;
            }

            // applicationName and applicationVersion are fields set outside this method. When both
            // are known, two application name and exact version pairs force
            // user_attribs_override_catalog_data to false, whatever the attribute said.
            if (applicationName != null && applicationVersion != null)
            {
                // ToUpper makes the name match case-insensitive. The setting is changed only when
                // VersionCompare returns 0 for that one version string.
                if (applicationName.ToUpper().Contains("FLUIDDRAW") && FTCompare.VersionCompare(applicationVersion, "5.3.387.0") == 0)
                {
                    options.user_attribs_override_catalog_data = false;
                }

                if (applicationName.ToUpper().Contains("FLUIDSIM") && FTCompare.VersionCompare(applicationVersion, "5.2.1.10") == 0)
                {
                    options.user_attribs_override_catalog_data = false;
                }
            }

            return options;
        }

        /// <summary>
        /// Reads a symbol collection from the element that input points at: first its header
        /// attributes, then either an embedded hex-encoded document or set elements that become
        /// pages. Any exception is swallowed, and the collection is returned as filled up to that
        /// point.
        /// </summary>
        private SymbolEditor.SymbolCollectionStruct importGlobalSymbols()
        {
            SymbolEditor.SymbolCollectionStruct browse_info = new SymbolEditor.SymbolCollectionStruct();

            try
            {
                // Stays 0 when the attribute is missing, and then embedded text content is
                // ignored.
                int buffer_size = 0;

                if (input.HasAttributes)
                {
                    browse_info.Password = GetStringAttrib(FTCATALOG_SYMBOLS_PW_ATTRIB_NAME, null);
                    browse_info.ReadOnly = GetBoolAttrib(FTCATALOG_READ_ONLY_ATTRIB_NAME, browse_info.ReadOnly);
                    browse_info._visible = GetBoolAttrib(FTCATALOG_SYMBOLS_VISIBLE_INFO_ATTRIB_NAME, browse_info._visible);
                    browse_info._keywords = GetStringAttrib(FTCATALOG_SYMBOLS_KEYWORDS_ATTRIB_NAME, null);
                    buffer_size = GetIntAttrib(FTCATALOG_SYMBOLS_BUFF_SIZE_ATTRIB_NAME, 0);
                }

                if (!input.IsEmptyElement)
                    while (input.Read())
                    {
                        if (input.NodeType == XmlNodeType.Text)
                        {
                            if (buffer_size > 0)
                            {
                                Byte[] buffer = new Byte[buffer_size];
                                // Decodes the hex text into a buffer of exactly buffer_size bytes,
                                // which is then read as UTF-16 text holding a complete XML
                                // document.
                                input.ReadContentAsBinHex(buffer, 0, buffer.Length);
                                string xml = System.Text.Encoding.Unicode.GetString(buffer);
                                // Keeps the outer reader so it can be put back after the embedded
                                // document is parsed, because the recursive call below reads from
                                // input.
                                XmlReader inputXML = input;
                                try
                                {
                                    input = XmlReader.Create(new StringReader(xml));
                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element)
                                        {
                                            if (input.Name == FTCOMPONENT_SYMBOLS_TOP_ELEMENT_NAME && (GetStringAttrib(FTCOMPONENT_SYMBOLS_FORMAT_ATTRIB_NAME, "") == FTCOMPONENT_SORT_SYMBOLS_COLLECTION))
                                            {
                                                // The recursive call parses the embedded symbols
                                                // element from the swapped reader and replaces
                                                // browse_info entirely. The password and other
                                                // attributes already read from the outer element are
                                                // dropped.
                                                browse_info = importGlobalSymbols();
                                            }
                                            else
                                            {
                                                skipUnknownStatement();
                                            }
                                        }
                                        else if (input.NodeType == XmlNodeType.EndElement)
                                        {
                                            break;
                                        }
                                    }
                                    input.Close();
                                    // Leaves the outer loop once the embedded document is done, so
                                    // nothing after the text node in the outer element is read
                                    // here. The finally block then restores input.
                                    break;
                                }
                                finally
                                {
                                    input = inputXML;
                                }
                            }
                        }
                        else if (input.NodeType == XmlNodeType.Element)
                        {
                            if (input.Name == FTCATALOG_SYMBOLS_SET_TOP_ELEMENT_NAME)
                            {
                                // Each set element becomes one page. The page is added to the
                                // collection after its children are read, even when it holds no
                                // symbols.
                                SymbolEditor.SymbolCollectionStruct.SymbolPage page = new SymbolEditor.SymbolCollectionStruct.SymbolPage("");

                                if (input.HasAttributes)
                                {
                                    page.Title = GetStringAttrib(FTCATALOG_NAME_ATTRIB_NAME, "");
                                    page._symbolEU = GetStringAttrib(FTCATALOG_SYMBOL_EU_ATTRIB_NAME, "");
                                    page.Comment = GetStringAttrib(FTCATALOG_SYMBOLS_COMMENT_ATTRIB_NAME, "");
                                    page.Visible = GetBoolAttrib(FTCATALOG_ATTRIB_VISIBLE, true);
                                    page._runSpeed = GetBoolAttrib(FTCATALOG_SYMBOLS_RUN_SPEED_ATTRIB_NAME, true);
                                    page._backColor = GetColorAttrib(FTCATALOG_SYMBOLS_BACK_COLOR_ATTRIB_NAME, page._backColor);
                                    page._textColor = GetColorAttrib(FTCATALOG_SYMBOLS_TEXT_COLOR_ATTRIB_NAME, page._textColor);
                                    page._noLabels = GetDblAttrib(FTCATALOG_SYMBOLS_NO_LABELS_ATTRIB_NAME, page._noLabels);
                                    // Missing widths read as -1.
                                    page._avgLabelW = GetIntAttrib(FTCATALOG_SYMBOLS_AVG_LABEL_W_ATTRIB_NAME, -1);
                                    page._hinW = GetIntAttrib(FTCATALOG_SYMBOLS_HIN_W_ATTRIB_NAME, -1);
                                }

                                if (!input.IsEmptyElement)
                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element)
                                        {
                                            if (input.Name == FTCATALOG_PARTNO_TOP_ELEMENT_NAME)
                                            {
                                                SymbolEditor.SymbolCollectionStruct.SymbolPage.SymbolItem part_id = new SymbolEditor.SymbolCollectionStruct.SymbolPage.SymbolItem();

                                                if (input.HasAttributes)
                                                {
                                                    string valueStr = GetStringAttrib(FTCOMPONENT_SYMBOLCOLORS_GLOBALID_ATTRIB_NAME, "");

                                                    try
                                                    {
                                                        // The first character of the global id is dropped
                                                        // and the rest is parsed as a number, so "G42" gives
                                                        // 42. An empty value makes Substring throw and a
                                                        // non-numeric rest makes Parse throw; in both cases
                                                        // ID becomes 0.
                                                        part_id.ID = long.Parse(valueStr.Substring(1));
                                                    }
                                                    catch
                                                    {
                                                        part_id.ID = 0;
                                                    }

                                                    part_id._eqPin = GetIntAttrib(FTCATALOG_EQPIN_ATTRIB_NAME, part_id._eqPin);

                                                    // Items with an ID of 0 or less are not added to the
                                                    // page, though their column children are still read.
                                                    if (part_id.ID > 0)
                                                        page._symbols.Add(part_id);

                                                    if (!input.IsEmptyElement)
                                                    {
                                                        while (input.Read())
                                                        {
                                                            if (input.NodeType == XmlNodeType.Element)
                                                            {
                                                                if (input.Name == FTCATALOG_COLUMN_TOP_ELEMENT_NAME)
                                                                {
                                                                    string global_id = GetStringAttrib(FTCOMPONENT_SYMBOLCOLORS_GLOBALID_ATTRIB_NAME, "");
                                                                    string unit = GetStringAttrib(FTCATALOG_UNIT_ATTRIB_NAME, "");
                                                                    string catalog = GetStringAttrib(FTCATALOG_CATALOG_ATTRIB_NAME, "");

                                                                    // A label is kept only when all three attributes are
                                                                    // non-empty. The list is created on the first such
                                                                    // label, so an item with none keeps labels null.
                                                                    if (!string.IsNullOrEmpty(global_id) && !string.IsNullOrEmpty(unit) && !string.IsNullOrEmpty(catalog))
                                                                    {
                                                                        if (part_id.labels == null)
                                                                        {
                                                                            part_id.labels = new List<SymbolEditor.SymbolCollectionStruct.SymbolPage.SymbolItem.SymbolLabels>();
                                                                        }

                                                                        SymbolEditor.SymbolCollectionStruct.SymbolPage.SymbolItem.SymbolLabels label = new SymbolEditor.SymbolCollectionStruct.SymbolPage.SymbolItem.SymbolLabels(global_id, catalog, unit);

                                                                        part_id.labels.Add(label);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    skipUnknownStatement();
                                                                }
                                                            }
                                                            else if (input.NodeType == XmlNodeType.EndElement)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                skipUnknownStatement();
                                            }
                                        }
                                        else if (input.NodeType == XmlNodeType.EndElement)
                                        {
                                            break;
                                        }
                                    }

                                browse_info._pages.Add(page);
                            }
                            else
                            {
                                skipUnknownStatement();
                            }
                        }
                        else if (input.NodeType == XmlNodeType.EndElement)
                        {
                            break;
                        }
                    }
            }
            catch { }

            // The caller gets this struct both on success and after a swallowed exception, and
            // cannot tell the two apart.
            return browse_info;
        }
    }
}
