/*
 * Saves and loads three kinds of settings as XML files: lists of line attributes, lists of export
 * configurations, and a group of six key tables for toolstrip and menu items. Each writer builds
 * the same frame: a settings root holding sets elements, each with a type attribute that names its
 * kind. Each reader scans for that root and then for the sets element with the matching type. The
 * input and output fields are shared by every method here, so readers close input and set it to
 * null in finally, and writers assign output afresh on each call. Exceptions are swallowed:
 * readers return whatever they gathered before the error, and writers return false.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using System.Xml;
using TBND;

namespace GalriVia
{
    public partial class XMLInOut
    {
        /// <summary>
        /// Returns the line attributes stored in filename. The list is empty when the file is
        /// missing or holds no matching sets element. Each property is read with a ReadAttribute
        /// helper that takes only a name and a fallback, so the helpers work on whatever element
        /// the shared input field is positioned on.
        /// </summary>
        public List<FTGraph.LineAttribute> InputLineAttrListFromXMLFile(string filename)
        {
            // The list is created before the existence check, so every path returns a list and
            // never null.
            List<FTGraph.LineAttribute> line_attr_list = new List<FTGraph.LineAttribute>();

            // A missing file skips parsing entirely. File.Exists also returns false for a null or
            // empty filename, so those cases give an empty list without an exception.
            if (File.Exists(filename))
            {
                try
                {
                    // Kept in the field rather than a local because the ReadAttribute helpers take
                    // no reader argument and are called while this field sits on the current
                    // element.
                    input = XmlReader.Create(filename);

                    while (input.Read())
                    {
                        // Skips every node until the settings root element is reached.
                        if (input.NodeType == XmlNodeType.Element && input.Name == XML_FTD_SETTINGS_ELEMENT)
                        {
                            while (input.Read())
                            {
                                // The type attribute is checked on the sets element itself, so
                                // sets elements of other kinds in the same file are passed over.
                                if (input.NodeType == XmlNodeType.Element && input.Name == XML_FTD_SETS_ELEMENT && ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_LINE_ATTR_TYPE)
                                {
                                    // None of these nested loops stops at an end element. Once the
                                    // first matching sets element is found, this loop runs to the
                                    // end of the document and collects every line-attributes
                                    // element after it, including any under later sets elements.
                                    // The outer loops then see end of file and finish.
                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element && input.Name == XML_LINE_ATTRIBUTES_ELEMENT)
                                        {
                                            // An element with a missing or empty description is
                                            // skipped, because the description is what the
                                            // constructor needs.
                                            string description = ReadAttributeString(XML_DESCRIPTION_NAME, "");

                                            if (description.Length > 0)
                                            {
                                                FTGraph.LineAttribute line_attr = new FTGraph.LineAttribute(description);

                                                // Each fallback applies only when the attribute is
                                                // absent. The writer omits a style of STY_STDLINE,
                                                // caps of CAP_NONE, a black color and a transparent
                                                // end color, which are these same fallbacks, so
                                                // those values round-trip.
                                                line_attr.style = ReadAttributeLineStyle(XML_STYLE_NAME, LineStyle.STY_STDLINE);
                                                line_attr.thickness = ReadAttributeDouble(XML_THICKNESS_NAME, DEFAULT_THICKNESS);
                                                line_attr.cap_start = ReadAttributeLineEndCap(XML_CAP_START_NAME, LineEndCap.CAP_NONE);
                                                line_attr.cap_end = ReadAttributeLineEndCap(XML_CAP_END_NAME, LineEndCap.CAP_NONE);
                                                line_attr.color = ReadAttributeColor(XML_COLOR_NAME, Color.Black);
                                                line_attr.color_end = ReadAttributeColor(XML_COLOR_END_NAME, Color.Transparent);

                                                // Entries keep document order, and duplicate
                                                // descriptions are kept as separate entries.
                                                line_attr_list.Add(line_attr);
                                            }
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
                finally
                {
                    // Runs both on success and after a swallowed exception, so a malformed file
                    // yields the entries read before the error and leaves input null for the next
                    // reader. The null-conditional call tolerates input being null.
                    input?.Close();
                    input = null;
                }
            }

            return line_attr_list;
        }
        /// <summary>
        /// Writes _line_attr_list to filename as one settings root containing a single sets element
        /// typed for line attributes, with one child element per entry. Returns true only after the
        /// writer is closed. A null filename, a null list or any writer exception gives false.
        /// </summary>
        public bool OutputLineAttrListToXMLFile(string filename, List<FTGraph.LineAttribute> _line_attr_list)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            // Indentation only changes the layout. The readers act on Element nodes only, so the
            // whitespace nodes it adds are ignored.
            settings.Indent = true;

            try
            {
                if (filename != null)
                {
                    // XmlWriter.Create replaces any existing file at filename.
                    output = XmlWriter.Create(filename, settings);

                    output.WriteStartDocument();

                    // The root is opened first and the sets element inside it. The type attribute
                    // has to follow the sets start tag directly, before any child element, because
                    // attributes can only be written while a start tag is still open.
                    WriteStartElement(XML_FTD_SETTINGS_ELEMENT);
                    WriteStartElement(XML_FTD_SETS_ELEMENT);
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_LINE_ATTR_TYPE);

                    foreach (FTGraph.LineAttribute line_attr in _line_attr_list)
                    {
                        WriteStartElement(XML_LINE_ATTRIBUTES_ELEMENT);

                        // The description is written for every entry, because the reader drops
                        // entries that lack one.
                        WriteAttributeString(XML_DESCRIPTION_NAME, line_attr.description);
                        
                        // A style equal to STY_STDLINE is left out, and the reader falls back to
                        // that same value.
                        if (line_attr.style != LineStyle.STY_STDLINE)
                        {
                            WriteAttributeLineStyle(XML_STYLE_NAME, line_attr.style);
                        }
                        if (line_attr.thickness != 0)
                        {
                            WriteAttributeDouble(XML_THICKNESS_NAME, line_attr.thickness);
                        }
                        // Caps equal to CAP_NONE are left out and read back as CAP_NONE.
                        if (line_attr.cap_start != LineEndCap.CAP_NONE)
                        {
                            WriteAttributeLineEndCap(XML_CAP_START_NAME, line_attr.cap_start);
                        }
                        if (line_attr.cap_end != LineEndCap.CAP_NONE)
                        {
                            WriteAttributeLineEndCap(XML_CAP_END_NAME, line_attr.cap_end);
                        }
                        // Colors are compared by ARGB value and not with Color equality, which
                        // also compares names. So Color.FromArgb(255, 0, 0, 0) counts as black
                        // here, is left out, and comes back as Color.Black.
                        if (line_attr.color.ToArgb() != Color.Black.ToArgb())
                        {
                            WriteAttributeColor(XML_COLOR_NAME, line_attr.color);
                        }
                        // The same ARGB comparison applies to the end color. A fully transparent
                        // end color is omitted and restored as Color.Transparent by the reader.
                        if (line_attr.color_end.ToArgb() != Color.Transparent.ToArgb())
                        {
                            WriteAttributeColor(XML_COLOR_END_NAME, line_attr.color_end);
                        }

                        // Closes this entry's line-attributes element, so the next entry starts as
                        // a sibling.
                        output.WriteEndElement();
                    }

                    // Closes the sets element and then the settings root, in reverse order of
                    // opening.
                    output.WriteEndElement();
                    output.WriteEndElement();

                    output.WriteEndDocument();
                    // Flush and Close push the buffered output to the file before success is
                    // reported.
                    output.Flush();
                    output.Close();

                    return true;
                }
            }
            catch
            {
            }

            // Reached when filename is null or when an exception was swallowed.
            return false;
        }

        /// <summary>
        /// Reads export configurations with the same scan as the line-attribute reader, matching
        /// the export-config type and element name instead. Every missing attribute falls back to
        /// the value that the ExportConfiguration constructor already put in the field. The writer
        /// compares against those same constructor values, so fields it leaves out come back
        /// unchanged.
        /// </summary>
        public List<ExportConfiguration> InputExportConfigurationListFromXMLFile(string filename)
        {
            List<ExportConfiguration> export_conf_list = new List<ExportConfiguration>();

            if (File.Exists(filename))
            {
                try
                {
                    input = XmlReader.Create(filename);

                    while (input.Read())
                    {
                        if (input.NodeType == XmlNodeType.Element && input.Name == XML_FTD_SETTINGS_ELEMENT)
                        {
                            while (input.Read())
                            {
                                // Only a sets element typed for export configurations starts the
                                // collection, so other kinds in the same file are ignored up to
                                // that point.
                                if (input.NodeType == XmlNodeType.Element && input.Name == XML_FTD_SETS_ELEMENT && ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_EXPORT_CONFIG_TYPE)
                                {
                                    // This loop never stops at an end element either. It collects
                                    // every export-configuration element from here to the end of
                                    // the document.
                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element && input.Name == XML_EXPORT_CONFIGURATION_ELEMENT)
                                        {
                                            // Configurations with a missing or empty description
                                            // are skipped.
                                            string description = ReadAttributeString(XML_DESCRIPTION_NAME, "");

                                            if (description.Length > 0)
                                            {
                                                ExportConfiguration export_conf = new ExportConfiguration(description);

                                                // Each read passes the field's current constructor
                                                // value as the fallback. This restores an omitted
                                                // attribute only if the constructor's defaults do
                                                // not depend on the description, because the writer
                                                // compares against ExportConfiguration("").
                                                export_conf.aspect = ReadAttributeInt(XML_ASPECT_NAME, export_conf.aspect);
                                                export_conf._fileLineWidth = ReadAttributeInt(XML_FILE_LINE_WIDTH_NAME, export_conf._fileLineWidth);
                                                export_conf._fileWidth = ReadAttributeInt(XML_FILE_WIDTH_NAME, export_conf._fileWidth);
                                                export_conf._fileHeight = ReadAttributeInt(XML_FILE_HEIGHT_NAME, export_conf._fileHeight);
                                                export_conf._fileOffsetX = ReadAttributeInt(XML_FILE_OFFSET_X_NAME, export_conf._fileOffsetX);
                                                export_conf._fileOffsetY = ReadAttributeInt(XML_FILE_OFFSET_Y_NAME, export_conf._fileOffsetY);
                                                export_conf._drawInFrame = ReadAttributeInt(XML_FILE_DRAW_IN_FRAME_NAME, export_conf._drawInFrame);
                                                export_conf._includeFrame = ReadAttributeInt(XML_INCLUDE_FRAME_NAME, export_conf._includeFrame);
                                                export_conf._includeFrameText = ReadAttributeInt(XML_INCLUDE_FRAMETEXT_NAME, export_conf._includeFrameText);
                                                export_conf._extraOption1 = ReadAttributeInt(XML_EXTRA_OPTION_1_NAME, export_conf._extraOption1);
                                                export_conf._extraOption2 = ReadAttributeInt(XML_EXTRA_OPTION_2_NAME, export_conf._extraOption2);
                                                export_conf._extraOption3 = ReadAttributeInt(XML_EXTRA_OPTION_3_NAME, export_conf._extraOption3);
                                                export_conf.transparent = ReadAttributeInt(XML_TRANSPARENT_NAME, export_conf.transparent);
                                                export_conf._colorFactor = ReadAttributeDouble(XML_COLOR_FACTOR_NAME, export_conf._colorFactor);
                                                export_conf._antialias = ReadAttributeBool(XML_ANTIALIAS_NAME, export_conf._antialias);
                                                export_conf._toWhite = ReadAttributeBool(XML_TOWHITE_NAME, export_conf._toWhite);
                                                export_conf._alwaysShowInfos = ReadAttributeBool(XML_ALWAYS_SHOW_INFOS_NAME, export_conf._alwaysShowInfos);
                                                export_conf._decimalPointInternal = ReadAttributeBool(XML_SAVE_DECIMALPOINT_INTERNAL_NAME, export_conf._decimalPointInternal);
                                                export_conf._equalMarkups = ReadAttributeBool(XML_EQUAL_MARKUPS_NAME, export_conf._equalMarkups);
                                                export_conf.lineWidth = ReadAttributeBool(XML_LINEWIDTH_NAME, export_conf.lineWidth);
                                                export_conf._extraFlag = ReadAttributeBool(XML_EXTRA_FLAG_NAME, export_conf._extraFlag);
                                                export_conf.res = ReadAttributeBool(XML_EXPORTART_NAME, export_conf.res);
                                                export_conf._selOnly = ReadAttributeBool(XML_ONLY_SELECTION_NAME, export_conf._selOnly);
                                                // The color falls back to the constructor value,
                                                // matching the writer, which omits the color when
                                                // FTCompare.ColorEquals finds it equal to that
                                                // default.
                                                export_conf.color = ReadAttributeColor(XML_COLOR_NAME, export_conf.color);
                                                // The export_con fields use the same fallback
                                                // scheme. Each attribute name constant here must
                                                // match the one the writer uses for that field, for
                                                // example the MP name for export_con_pp.
                                                export_conf.export_con_d = ReadAttributeInt(XML_EXPORT_CON_D_NAME, export_conf.export_con_d);
                                                export_conf.export_con_e = ReadAttributeInt(XML_EXPORT_CON_E_NAME, export_conf.export_con_e);
                                                export_conf.export_con_esp = ReadAttributeInt(XML_EXPORT_CON_ESP_NAME, export_conf.export_con_esp);
                                                export_conf.export_con_p = ReadAttributeInt(XML_EXPORT_CON_P_NAME, export_conf.export_con_p);
                                                export_conf.export_con_h = ReadAttributeInt(XML_EXPORT_CON_H_NAME, export_conf.export_con_h);
                                                export_conf.export_con_m = ReadAttributeInt(XML_EXPORT_CON_M_NAME, export_conf.export_con_m);
                                                export_conf.export_con_el = ReadAttributeInt(XML_EXPORT_CON_EL_NAME, export_conf.export_con_el);
                                                export_conf.export_con_pp = ReadAttributeInt(XML_EXPORT_CON_MP_NAME, export_conf.export_con_pp);

                                                // A null fallback separates a missing font from any
                                                // stored name. Style and size are read only when the
                                                // font attribute exists, because the writer emits
                                                // all three together.
                                                string fontName = ReadAttributeString(XML_FONT_NAME, null);

                                                if (fontName != null)
                                                {
                                                    // Font style shares the style attribute name with
                                                    // line attributes. The two don't clash because they
                                                    // sit on different elements. A missing style gives
                                                    // Regular and a missing size gives 10.
                                                    FontStyle fontStyle = ReadAttributeFontStyle(XML_STYLE_NAME, FontStyle.Regular);
                                                    double fontSize = ReadAttributeDouble(XML_FONT_SIZE_NAME, 10);
                                                    // A stored size of 0 or less makes the Font
                                                    // constructor throw ArgumentException. The outer
                                                    // catch then ends the whole read, and only the
                                                    // configurations added earlier are returned.
                                                    Font f = new Font(fontName, (float)fontSize, fontStyle);

                                                    if (f != null)
                                                    {
                                                        export_conf.font = (Font)f.Clone();
                                                    }
                                                }

                                                // A missing format attribute gives a one-item list
                                                // holding "PNG". For example, "PNG;SVG" becomes two
                                                // formats. An empty attribute gives a list with one
                                                // empty string, because splitting "" yields one
                                                // element.
                                                string formats_string = ReadAttributeString(XML_FORMAT_NAME, "PNG");
                                                export_conf.formats = new List<string>(formats_string.Split(';'));

                                                // Added only after every field has been read, so an
                                                // exception partway through leaves this
                                                // configuration out.
                                                export_conf_list.Add(export_conf);
                                            }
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
                finally
                {
                    // Same cleanup as the line-attribute reader: it runs after success or a
                    // swallowed error and leaves input null.
                    input?.Close();
                    input = null;
                }
            }

            return export_conf_list;
        }
        /// <summary>
        /// Writes export_conf_list under one settings root and a sets element typed for export
        /// configurations. Each configuration's fields are compared against a freshly built
        /// default, and only those that differ are written. The description, the font (when set)
        /// and the formats are always included. Returns false for a null filename or on any
        /// exception.
        /// </summary>
        public bool OutputExportConfigurationListToXMLFile(string filename, List<ExportConfiguration> export_conf_list)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            try
            {
                if (filename != null)
                {
                    output = XmlWriter.Create(filename, settings);

                    output.WriteStartDocument();

                    WriteStartElement(XML_FTD_SETTINGS_ELEMENT);
                    WriteStartElement(XML_FTD_SETS_ELEMENT);
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_EXPORT_CONFIG_TYPE);

                    // Built once and reused as the reference for every entry. Its empty
                    // description doesn't matter, because descriptions are never compared.
                    ExportConfiguration default_export_conf = new ExportConfiguration("");

                    foreach (ExportConfiguration export_conf in export_conf_list)
                    {
                        WriteStartElement(XML_EXPORT_CONFIGURATION_ELEMENT);

                        // The description is written unconditionally, because the reader skips
                        // elements without one.
                        WriteAttributeString(XML_DESCRIPTION_NAME, export_conf.description);

                        // Example: an aspect equal to the default writes nothing and reads back as
                        // the default. Any other value is written and read back as stored. Every
                        // integer and bool field below follows this pattern.
                        if (export_conf.aspect != default_export_conf.aspect)
                        {
                            WriteAttributeInt(XML_ASPECT_NAME, export_conf.aspect);
                        }
                        if (export_conf._fileLineWidth != default_export_conf._fileLineWidth)
                        {
                            WriteAttributeInt(XML_FILE_LINE_WIDTH_NAME, export_conf._fileLineWidth);
                        }
                        if (export_conf._fileWidth != default_export_conf._fileWidth)
                        {
                            WriteAttributeInt(XML_FILE_WIDTH_NAME, export_conf._fileWidth);
                        }
                        if (export_conf._fileHeight != default_export_conf._fileHeight)
                        {
                            WriteAttributeInt(XML_FILE_HEIGHT_NAME, export_conf._fileHeight);
                        }
                        if (export_conf._fileOffsetX != default_export_conf._fileOffsetX)
                        {
                            WriteAttributeInt(XML_FILE_OFFSET_X_NAME, export_conf._fileOffsetX);
                        }
                        if (export_conf._fileOffsetY != default_export_conf._fileOffsetY)
                        {
                            WriteAttributeInt(XML_FILE_OFFSET_Y_NAME, export_conf._fileOffsetY);
                        }
                        if (export_conf._drawInFrame != default_export_conf._drawInFrame)
                        {
                            WriteAttributeInt(XML_FILE_DRAW_IN_FRAME_NAME, export_conf._drawInFrame);
                        }
                        if (export_conf._includeFrame != default_export_conf._includeFrame)
                        {
                            WriteAttributeInt(XML_INCLUDE_FRAME_NAME, export_conf._includeFrame);
                        }
                        if (export_conf._includeFrameText != default_export_conf._includeFrameText)
                        {
                            WriteAttributeInt(XML_INCLUDE_FRAMETEXT_NAME, export_conf._includeFrameText);
                        }
                        if (export_conf._extraOption1 != default_export_conf._extraOption1)
                        {
                            WriteAttributeInt(XML_EXTRA_OPTION_1_NAME, export_conf._extraOption1);
                        }
                        if (export_conf._extraOption2 != default_export_conf._extraOption2)
                        {
                            WriteAttributeInt(XML_EXTRA_OPTION_2_NAME, export_conf._extraOption2);
                        }
                        if (export_conf._extraOption3 != default_export_conf._extraOption3)
                        {
                            WriteAttributeInt(XML_EXTRA_OPTION_3_NAME, export_conf._extraOption3);
                        }
                        if (export_conf.transparent != default_export_conf.transparent)
                        {
                            WriteAttributeInt(XML_TRANSPARENT_NAME, export_conf.transparent);
                        }
                        // The color factor is compared with FTCompare.DoubleEquals rather than !=,
                        // so a value that helper considers equal to the default is left out and
                        // reads back as the exact default.
                        if (!FTCompare.DoubleEquals(export_conf._colorFactor, default_export_conf._colorFactor))
                        {
                            WriteAttributeDouble(XML_COLOR_FACTOR_NAME, export_conf._colorFactor);
                        }
                        // Bool fields are written only when they differ from the default, and the
                        // reader falls back to the default otherwise.
                        if (export_conf._antialias != default_export_conf._antialias)
                        {
                            WriteAttributeBool(XML_ANTIALIAS_NAME, export_conf._antialias);
                        }
                        if (export_conf._toWhite != default_export_conf._toWhite)
                        {
                            WriteAttributeBool(XML_TOWHITE_NAME, export_conf._toWhite);
                        }
                        if (export_conf._alwaysShowInfos != default_export_conf._alwaysShowInfos)
                        {
                            WriteAttributeBool(XML_ALWAYS_SHOW_INFOS_NAME, export_conf._alwaysShowInfos);
                        }
                        if (export_conf._decimalPointInternal != default_export_conf._decimalPointInternal)
                        {
                            WriteAttributeBool(XML_SAVE_DECIMALPOINT_INTERNAL_NAME, export_conf._decimalPointInternal);
                        }
                        if (export_conf._equalMarkups != default_export_conf._equalMarkups)
                        {
                            WriteAttributeBool(XML_EQUAL_MARKUPS_NAME, export_conf._equalMarkups);
                        }
                        if (export_conf.lineWidth != default_export_conf.lineWidth)
                        {
                            WriteAttributeBool(XML_LINEWIDTH_NAME, export_conf.lineWidth);
                        }
                        if (export_conf._extraFlag != default_export_conf._extraFlag)
                        {
                            WriteAttributeBool(XML_EXTRA_FLAG_NAME, export_conf._extraFlag);
                        }
                        if (export_conf.res != default_export_conf.res)
                        {
                            WriteAttributeBool(XML_EXPORTART_NAME, export_conf.res);
                        }
                        if (export_conf._selOnly != default_export_conf._selOnly)
                        {
                            WriteAttributeBool(XML_ONLY_SELECTION_NAME, export_conf._selOnly);
                        }
                        // The export_con integers follow the same rule. Their attribute names must
                        // stay in step with the reader's.
                        if (export_conf.export_con_d != default_export_conf.export_con_d)
                        {
                            WriteAttributeInt(XML_EXPORT_CON_D_NAME, export_conf.export_con_d);
                        }
                        if (export_conf.export_con_e != default_export_conf.export_con_e)
                        {
                            WriteAttributeInt(XML_EXPORT_CON_E_NAME, export_conf.export_con_e);
                        }
                        if (export_conf.export_con_esp != default_export_conf.export_con_esp)
                        {
                            WriteAttributeInt(XML_EXPORT_CON_ESP_NAME, export_conf.export_con_esp);
                        }
                        if (export_conf.export_con_p != default_export_conf.export_con_p)
                        {
                            WriteAttributeInt(XML_EXPORT_CON_P_NAME, export_conf.export_con_p);
                        }
                        if (export_conf.export_con_h != default_export_conf.export_con_h)
                        {
                            WriteAttributeInt(XML_EXPORT_CON_H_NAME, export_conf.export_con_h);
                        }
                        if (export_conf.export_con_m != default_export_conf.export_con_m)
                        {
                            WriteAttributeInt(XML_EXPORT_CON_M_NAME, export_conf.export_con_m);
                        }
                        if (export_conf.export_con_el != default_export_conf.export_con_el)
                        {
                            WriteAttributeInt(XML_EXPORT_CON_EL_NAME, export_conf.export_con_el);
                        }
                        if (export_conf.export_con_pp != default_export_conf.export_con_pp)
                        {
                            WriteAttributeInt(XML_EXPORT_CON_MP_NAME, export_conf.export_con_pp);
                        }
                        // Colors are compared with FTCompare.ColorEquals, the same helper the
                        // reader's fallback pairing relies on.
                        if (!FTCompare.ColorEquals(export_conf.color, default_export_conf.color))
                        {
                            WriteAttributeColor(XML_COLOR_NAME, export_conf.color);
                        }
                        // Name, style and size are written together because the reader keys on the
                        // name and only then looks for the other two. The float size is widened to
                        // double here, and the reader casts it back.
                        if (export_conf.font != null)
                        {
                            WriteAttributeString(XML_FONT_NAME, export_conf.font.Name);
                            WriteAttributeFontStyle(XML_STYLE_NAME, export_conf.font.Style);
                            WriteAttributeDouble(XML_FONT_SIZE_NAME, export_conf.font.Size);
                        }

                        // The formats are written for every configuration, joined with ';'. A
                        // format string that itself contains ';' would split into two formats on
                        // reading. A null formats list throws, and the method returns false.
                        WriteAttributeString(XML_FORMAT_NAME, string.Join(";", export_conf.formats.ToArray()));

                        // Closes this configuration's element before the next one starts.
                        output.WriteEndElement();
                    }

                    // Closes the sets element and then the settings root.
                    output.WriteEndElement();
                    output.WriteEndElement();

                    output.WriteEndDocument();
                    output.Flush();
                    output.Close();

                    return true;
                }
            }
            catch
            {
            }

            // Reached for a null filename or after a swallowed exception.
            return false;
        }

        /// <summary>
        /// Writes the six key tables as six sets elements under one settings root, in parameter
        /// order, each closed before the next opens. The toolstrip table keeps its values as child
        /// elements holding name and value. The other five store only their keys, as a string-array
        /// attribute on their sets element, and their values are dropped.
        /// </summary>
        public bool OutputSettingsToXMLFile(string filename, Hashtable keys_hidden_in_toolstrip, Hashtable keys_enabled_in_menu, Hashtable keys_disabled_in_menu, Hashtable keys_hidden_in_menu, Hashtable keys_checked_in_menu, Hashtable keys_hidden_in_menu_sb_en)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            try
            {
                if (filename != null)
                {
                    output = XmlWriter.Create(filename, settings);

                    output.WriteStartDocument();

                    WriteStartElement(XML_FTD_SETTINGS_ELEMENT);
                    WriteStartElement(XML_FTD_SETS_ELEMENT);
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_FTD_TOOLSTRIP_TYPE);

                    // Keys must be strings because of the foreach cast. Hashtable enumeration
                    // order is not defined, so element order can differ between runs.
                    foreach (string key in keys_hidden_in_toolstrip.Keys)
                    {
                        WriteStartElement(XML_HIDE_ELEMENT);
                        WriteAttributeString(XML_NAME_NAME, key);
                        // Values must be strings. Any other value type throws InvalidCastException
                        // here, and the method returns false.
                        WriteAttributeString(XML_VALUE_NAME, (string)keys_hidden_in_toolstrip[key]);
                        output.WriteEndElement();
                    }

                    // Closes the toolstrip sets element. With no entries it is written as an empty
                    // element, a case the reader checks for with IsEmptyElement.
                    output.WriteEndElement();
                    WriteStartElement(XML_FTD_SETS_ELEMENT);
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_FTD_MENU_ENABLE_TYPE);

                    {
                        // The keys are copied into an array sized to the table's count, then
                        // written as one attribute. The values are not written, and the reader
                        // maps every key to true.
                        string[] keys = new String[keys_enabled_in_menu.Keys.Count];
                        keys_enabled_in_menu.Keys.CopyTo(keys, 0);
                        WriteAttributeStringArray(XML_MENU_ENABLE_KEYS_NAME, keys);
                    }

                    output.WriteEndElement();
                    WriteStartElement(XML_FTD_SETS_ELEMENT);
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_FTD_MENU_DISABLE_TYPE);

                    {
                        string[] keys = new String[keys_disabled_in_menu.Keys.Count];
                        keys_disabled_in_menu.Keys.CopyTo(keys, 0);
                        WriteAttributeStringArray(XML_MENU_DISABLE_KEYS_NAME, keys);
                    }

                    output.WriteEndElement();
                    WriteStartElement(XML_FTD_SETS_ELEMENT);
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_FTD_MENU_HIDE_TYPE);

                    {
                        string[] keys = new String[keys_hidden_in_menu.Keys.Count];
                        keys_hidden_in_menu.Keys.CopyTo(keys, 0);
                        WriteAttributeStringArray(XML_MENU_HIDE_KEYS_NAME, keys);
                    }

                    output.WriteEndElement();
                    WriteStartElement(XML_FTD_SETS_ELEMENT);
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_FTD_MENU_CHECK_TYPE);

                    {
                        string[] keys = new String[keys_checked_in_menu.Keys.Count];
                        keys_checked_in_menu.Keys.CopyTo(keys, 0);
                        WriteAttributeStringArray(XML_MENU_CHECK_KEYS_NAME, keys);
                    }

                    output.WriteEndElement();
                    WriteStartElement(XML_FTD_SETS_ELEMENT);
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_FTD_MENU_HIDE_SB_EN_TYPE);

                    {
                        string[] keys = new String[keys_hidden_in_menu_sb_en.Keys.Count];
                        keys_hidden_in_menu_sb_en.Keys.CopyTo(keys, 0);
                        // This table's attribute is named by XML_EXPORT_CONFIG_TYPE, and the
                        // reader looks up the same constant for it, so the two sides must change
                        // together.
                        WriteAttributeStringArray(XML_EXPORT_CONFIG_TYPE, keys);
                    }

                    // Closes the last sets element and then the settings root.
                    output.WriteEndElement();
                    output.WriteEndElement();

                    output.WriteEndDocument();
                    output.Flush();
                    output.Close();

                    return true;
                }
            }
            catch
            {
            }

            // Reached for a null filename or after a swallowed exception, for example a non-string
            // toolstrip value.
            return false;
        }
        /// <summary>
        /// Reads the six key tables back. It returns them in the same order as the writer's
        /// parameters: toolstrip-hidden, menu-enabled, menu-disabled, menu-hidden, menu-checked and
        /// the sb_en hidden table. A table stays empty when its section is absent or the file is
        /// missing. The five menu tables map each stored key to true.
        /// </summary>
        public Hashtable[] InputSettingsFromXMLFile(string filename)
        {
            // All six tables are created up front, so the returned array always holds six non-null
            // tables.
            Hashtable keys_hidden_in_toolstrip = new Hashtable();
            Hashtable keys_enabled_in_menu = new Hashtable();
            Hashtable keys_disabled_in_menu = new Hashtable();
            Hashtable keys_hidden_in_menu = new Hashtable();
            Hashtable keys_checked_in_menu = new Hashtable();
            Hashtable keys_hidden_in_menu_sb_en = new Hashtable();

            if (File.Exists(filename))
            {
                try
                {
                    input = XmlReader.Create(filename);

                    while (input.Read())
                    {
                        if (input.NodeType == XmlNodeType.Element && input.Name == XML_FTD_SETTINGS_ELEMENT)
                        {
                            // Unlike the list readers, this loop stops at the first end element at
                            // its level, which is normally the settings root's end tag.
                            while (input.Read())
                            {
                                if (input.NodeType == XmlNodeType.Element)
                                {
                                    if (input.Name == XML_FTD_SETS_ELEMENT)
                                    {
                                        // The empty-element check matters because the writer emits
                                        // an empty sets element when the toolstrip table is empty.
                                        // Entering the loop then would scan through the following
                                        // sets elements up to the root's end tag, and every menu
                                        // table would come back empty.
                                        if (ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_FTD_TOOLSTRIP_TYPE && !input.IsEmptyElement)
                                        {
                                            while (input.Read())
                                            {
                                                if (input.NodeType == XmlNodeType.Element)
                                                {
                                                    if (input.Name == XML_HIDE_ELEMENT)
                                                    {
                                                        string name = ReadAttributeString(XML_NAME_NAME, "");

                                                        if (name.Length > 0)
                                                        {
                                                            string value = ReadAttributeString(XML_VALUE_NAME, "");

                                                            if (value.Length > 0)
                                                            {
                                                                // Hashtable.Add throws on a repeated name. The outer
                                                                // catch then ends the whole read, and any table
                                                                // filled after this point stays empty.
                                                                keys_hidden_in_toolstrip.Add(name, value);
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (input.NodeType == XmlNodeType.EndElement)
                                                {
                                                    // Stops at the toolstrip sets element's end tag. The
                                                    // hide elements are written empty, so they produce
                                                    // no end elements of their own.
                                                    break;
                                                }
                                            }
                                        }
                                        else if (ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_FTD_MENU_ENABLE_TYPE)
                                        {
                                            // Takes the key array of this sets element. The loop
                                            // always leaves after that single pass, whether or not
                                            // keys were found.
                                            while (true)
                                            {
                                                // A missing attribute yields null and leaves this
                                                // table empty.
                                                string[] key_names = ReadAttributeStringArray(XML_MENU_ENABLE_KEYS_NAME, null);

                                                if (key_names == null)
                                                {
                                                    break;
                                                }

                                                foreach (String key_name in key_names)
                                                {
                                                    // Each key maps to true. A key repeated in the array
                                                    // makes Add throw, which ends the whole read through
                                                    // the catch.
                                                    keys_enabled_in_menu.Add(key_name, true);
                                                }

                                                break;
                                            }
                                        }
                                        else if (ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_FTD_MENU_DISABLE_TYPE)
                                        {
                                            while (true)
                                            {
                                                // Same single-pass read for the disabled-keys
                                                // attribute. A missing attribute leaves the table
                                                // empty.
                                                string[] key_names = ReadAttributeStringArray(XML_MENU_DISABLE_KEYS_NAME, null);

                                                if (key_names == null)
                                                {
                                                    break;
                                                }

                                                foreach (String key_name in key_names)
                                                {
                                                    keys_disabled_in_menu.Add(key_name, true);
                                                }

                                                break;
                                            }
                                        }
                                        else if (ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_FTD_MENU_HIDE_TYPE)
                                        {
                                            while (true)
                                            {
                                                // Same single-pass read for the hidden-keys
                                                // attribute.
                                                string[] key_names = ReadAttributeStringArray(XML_MENU_HIDE_KEYS_NAME, null);

                                                if (key_names == null)
                                                {
                                                    break;
                                                }

                                                foreach (String key_name in key_names)
                                                {
                                                    keys_hidden_in_menu.Add(key_name, true);
                                                }

                                                break;
                                            }
                                        }
                                        else if (ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_FTD_MENU_CHECK_TYPE)
                                        {
                                            while (true)
                                            {
                                                // Same single-pass read for the checked-keys
                                                // attribute.
                                                string[] key_names = ReadAttributeStringArray(XML_MENU_CHECK_KEYS_NAME, null);

                                                if (key_names == null)
                                                {
                                                    break;
                                                }

                                                foreach (String key_name in key_names)
                                                {
                                                    keys_checked_in_menu.Add(key_name, true);
                                                }

                                                break;
                                            }
                                        }
                                        else if (ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_FTD_MENU_HIDE_SB_EN_TYPE)
                                        {
                                            while (true)
                                            {
                                                // Looks up the same constant the writer used as this
                                                // table's attribute name.
                                                string[] key_names = ReadAttributeStringArray(XML_EXPORT_CONFIG_TYPE, null);

                                                if (key_names == null)
                                                {
                                                    break;
                                                }

                                                foreach (String key_name in key_names)
                                                {
                                                    keys_hidden_in_menu_sb_en.Add(key_name, true);
                                                }

                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (input.NodeType == XmlNodeType.EndElement)
                                {
                                    // The settings root's end tag ends the scan. The outer loop
                                    // then reads to the end of the document without matching
                                    // anything.
                                    break;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    // Runs on success and after a swallowed exception, leaving input null for the
                    // next reader.
                    input?.Close();
                    input = null;
                }
            }

            // Each position matches a parameter of OutputSettingsToXMLFile, so a caller can pass
            // element i straight back as that parameter.
            return new Hashtable[] { keys_hidden_in_toolstrip, keys_enabled_in_menu, keys_disabled_in_menu, keys_hidden_in_menu, keys_checked_in_menu, keys_hidden_in_menu_sb_en };
        }
    }
}
