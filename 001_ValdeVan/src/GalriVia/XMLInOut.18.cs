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
        /// Writes the product list as an HTML page whose form posts the rows to the online shop
        /// basket. The first entry of lines is the header row and every later entry is one product.
        /// The column arguments are zero-based indexes into each row, and a negative value means
        /// the column is absent. Returns true only when the whole page was written and closed. Any
        /// exception, or a null filename, makes it return false.
        /// </summary>
        public bool OutputXMLToHTML(string filename, List<string[]> lines, int productDescriptionColumn, int identCode1Column, int identCode2Column, int productQuantityColumn)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            try
            {
                if (filename != null)
                {
                    output = XmlWriter.Create(filename, settings);

                    output.WriteStartDocument();

                    output.WriteRaw("\n<!DOCTYPE html>\n");
                    WriteStartElement("html");
                    WriteAttributeString("lang", (SharedResources.language_program == "DE" ? "de" : "en"));
                    WriteStartElement("head");

                    output.WriteRaw("<meta charset=\"utf-8\"/>\r\n<meta name=\"viewport\" content=\"width=device-width,initial-scale=1\"/>\n");

                    WriteStartElement("title");
                    output.WriteRaw(FTConst.Zallevia);
                    output.WriteEndElement();

                    WriteStartElement("style");

                    output.WriteRaw(@"body {margin-top: 0px; font: 1.2em/1.25 ""Trebuchet MS"";background-color: rgb(243, 244, 246);min-width: 640px;}
h2 {font-size: 24px;line-height: 20px;font-weight: normal;}
table {min-width: 460px;font-size: 14px;border-collapse: collapse;border-spacing: 0;max-width: 1440px;background-color: white;}
tr {height: 32px;color: #333333;border-top: 2px solid #F2F3F5;border-bottom: 1px solid rgba(0, 0, 0, 0.12);}
tr:first-child {font-weight: bold;}
td {height: 32px; font-size: 14px; padding: 8px 6px; white-space: nowrap; max-width: 200px; overflow: hidden; text-overflow: ellipsis;}
td:first-child {padding-left: 25px;}
button {font: 1.2em/1.25 ""Trebuchet MS"";position: relative;min-width: 64px;min-height: 32px;height: 48px;padding: 4px 16px;border: none;border-radius: 4px;background-color: #0091DC;font-size: 16px;line-height: 24px;color: #FFFFFF;cursor: pointer;}
button:hover {background-color: #0587CB;color: #EAEAEA; fill:#EAEAEA;}
button:active {background-color: #0A7EBA;color: #D6D6D6; fill:#D6D6D6;}
button:disabled {background-color: #F3F5F6;color: #B9BABB; fill:#B9BABB;cursor: unset;}
button.typo-icon {padding-left:20px;color:#FFFFFF; fill:#FFFFFF}
button > img {position: absolute;left: 24px;top: 12px;height: 24px;width: 24px;}
button.tertiary {color: #333333;border: 1px solid #E5E8EB;background-color: #FFFFFF;outline: none;}
button.tertiary:hover {color: #0091DC;background-color: #FFFFFF;outline: none;}
button.tertiary:active {color: #0091DC;background-color: #FFFFFF;outline: none;}
button.tertiary:disabled {color: #B9BABB;}
img.header-image {height: 20px;}

.st0{clip-path:url(#SVGID_2_);fill:#0091dc;}
");

                    output.WriteRaw(".center {margin-left: auto; margin-right: auto;}\n");

                    output.WriteEndElement();

                    output.WriteEndElement();
                    WriteStartElement("body");

                    output.WriteRaw(@"<div style=""background: white; width: 100%; height: 60px; position: absolute; top: 0; left: 0"">");
                    output.WriteRaw("<div class=\"zallevia-logo\" style=\"display: flex; justify-content: flex-end; max-width: 1440px; margin-bottom: 52px; margin-top: 20px; margin-left: auto; margin-right: auto; padding: 0px 16px\"> <a href=\"https://www.vendor.example/\" style=\"z-index: 1\"> <svg version=\"1.1\" id=\"Ebene_1\" xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" x=\"0px\" y=\"0px\" viewBox=\"0 0 795.2 142.4\" style=\"enable-background:new 0 0 795 142;height: 20px;\" xml:space=\"preserve\"> <g> <defs> <rect id=\"SVGID_1_\" width=\"795\" height=\"142\"/> </defs> <clipPath id=\"SVGID_2_\"> \t<use xlink:href=\"#SVGID_1_\" style=\"overflow:visible;\"/> </clipPath><path class=\"st0\" d=\"M143.7,23.8v-19c0-2.6-2.1-4.8-4.8-4.8H4.8C2.2,0,0,2.1,0,4.8v132.8c0,2.6,2.2,4.8,4.8,4.8h28.7 c2.7,0,4.8-2.1,4.8-4.8V90.2c0-2.6,2.2-4.8,4.8-4.8h86.2c2.6,0,4.8-2.1,4.8-4.7l0-19c0-2.6-2.2-4.7-4.8-4.7H43.1 c-2.6,0-4.8-2.1-4.8-4.7v-19c0-2.6,2.2-4.7,4.8-4.7h95.8C141.6,28.5,143.7,26.4,143.7,23.8 M306.6,137.6v-19c0-2.6-2.2-4.7-4.8-4.7 H196.4c-2.7,0-4.8-2.1-4.8-4.8v-19c0-2.6,2.1-4.8,4.8-4.8h95.8c2.6,0,4.8-2.1,4.8-4.7v-19c0-2.6-2.2-4.7-4.8-4.7h-95.8 c-2.7,0-4.8-2.1-4.8-4.7v-19c0-2.6,2.1-4.7,4.8-4.7h105.4c2.6,0,4.8-2.1,4.8-4.7v-19c0-2.6-2.2-4.8-4.8-4.8H158.1 c-2.7,0-4.8,2.1-4.8,4.8v132.8c0,2.6,2.1,4.8,4.8,4.8h143.7C304.5,142.4,306.6,140.2,306.6,137.6 M469.5,113.9V85.4 c0-15.7-12.9-28.4-28.7-28.4h-76.7c-5.3,0-9.6-4.2-9.6-9.5V38c0-5.3,4.3-9.5,9.6-9.5h62.3c2.7,0,4.8,2.1,4.8,4.7 c0,2.6,2.1,4.7,4.8,4.7h28.8c2.6,0,4.8-2.1,4.8-4.7v-4.7c0-15.7-12.9-28.5-28.7-28.5h-95.8c-15.9,0-28.7,12.8-28.7,28.5V57 c0,15.7,12.8,28.4,28.7,28.4h76.7c5.3,0,9.6,4.3,9.6,9.5v9.5c0,5.3-4.3,9.5-9.6,9.5h-62.3c-2.6,0-4.8-2.1-4.8-4.8 c0-2.6-2.1-4.7-4.8-4.7H321c-2.6,0-4.8,2.1-4.8,4.7v4.8c0,15.7,12.8,28.5,28.7,28.5h95.8C456.6,142.4,469.5,129.6,469.5,113.9 M632.4,23.8v-19c0-2.6-2.1-4.8-4.8-4.8H483.9c-2.7,0-4.8,2.1-4.8,4.8v19c0,2.6,2.1,4.7,4.8,4.7h47.9c2.6,0,4.8,2.1,4.8,4.7v104.4 c0,2.6,2.1,4.8,4.8,4.8h28.7c2.7,0,4.8-2.1,4.8-4.8V33.2c0-2.6,2.1-4.7,4.8-4.7h47.9C630.2,28.5,632.4,26.4,632.4,23.8 M756.9,104.4c0,5.3-4.3,9.5-9.6,9.5h-57.5c-5.3,0-9.6-4.2-9.6-9.5V38c0-5.3,4.3-9.5,9.6-9.5h57.5c5.3,0,9.6,4.2,9.6,9.5V104.4z M795.2,113.9V28.5c0-15.7-12.8-28.5-28.7-28.5h-95.8C654.9,0,642,12.8,642,28.5v85.4c0,15.7,12.9,28.5,28.7,28.5h95.8 C782.4,142.4,795.2,129.6,795.2,113.9\"/> </g> </svg> </a> </div>");

                    WriteStartElement("form");
                    WriteAttributeString("name", "Export");
                    WriteAttributeString("method", "post");
                    WriteAttributeString("action", "https://www.vendor.example/ols/addtobasket/wrap");
                    // The heading counts only the product rows, so the header row is subtracted.
                    // For example, 5 entries in lines give "4" products selected.
                    output.WriteRaw("<div style=\"display: flex; max-width: 1440px; margin: 0 auto; padding: 0px 16px\"><h2 style=\"width: 100%; margin-top:0px\">" + (lines.Count - 1) + " " + SharedResources.TransProg("~LabelProductsSelected") + "</h2>");
                    output.WriteRaw(@"<div style=""display: flex; flex-direction:row; justify-content: flex-end; margin-bottom: 32px; width: 100%""><button id=""addToBasket"" type=""submit"" class=""typo-icon"">
<svg viewBox=""0 0 24 24"" width=""24px"" height=""20px"">
<path fill=""none"" d=""M0 0h24v24H0z""/>
<g>
<circle cx=""9"" cy=""20"" r=""2""/>
<circle cx=""19"" cy=""20"" r=""2""/>
<path d=""M24 6h-2V4h-1v2h-2v1h2v2h1V7h2V6zM20.694 10.919A4.48 4.48 0 0 1 17.05 7H6L5 4H0v2h3.704l3.703 11H20v-2H8.8l-.45-2H20Z""/>
</g>
</svg>
<span>" + SharedResources.TransProg("~LabelAddToOnlineShoppingBasket") + "</span>" +
"\n</button></div></div>\n");
                    output.WriteRaw("<div>\n");

                    WriteStartElement("table");
                    WriteAttributeString("border", "0");
                    WriteAttributeString("class", "center");

                    // counter and counter2 both rise once per row, and the header row is 0. The
                    // first product row therefore gets field names such as ic1_1 and m_1, which
                    // pair the inputs of one row for the basket.
                    int counter = 0;
                    int counter2 = 0;
                    // Stays -1 until the header row names a column containing "x-" or "X-". While
                    // it is -1 no cell matches it, so no xm_ field is written.
                    int x_count_index = -1;

                    foreach (string[] row in lines)
                    {
                        int counter3 = 0;
                        WriteStartElement("tr");

                        // Only the header row gets the table-header class. The CSS above styles
                        // the first row as bold through tr:first-child.
                        if (counter2 == 0)
                        {
                            WriteAttributeString("class", "table-header");
                        }

                        foreach (string col in row)
                        {
                            string colString = col == null || col.Length < 1 ? "" : col;

                            WriteStartElement("td");

                            // The x-column is looked up only in the header row, so it must be
                            // found there before any product row is written.
                            if (counter2 == 0)
                            {
                                if (col.Contains("x-") || col.Contains("X-"))
                                {
                                    x_count_index = counter3;
                                }
                            }

                            // The branches are tested in this order, so if two column indexes are
                            // equal, only the first matching branch produces an input. In every
                            // branch, a cell starting with "&" is not turned into a field and
                            // falls through to the plain output below.
                            if (counter2 > 0 && counter3 == identCode1Column && !colString.StartsWith("&"))
                            {
                                // basket data is available
                                WriteStartElement("input");
                                WriteAttributeString("type", "text");
                                WriteAttributeString("size", "16");
                                WriteAttributeString("name", "ic1_" + counter.ToString());
                                WriteAttributeString("value", colString);
                                output.WriteEndElement();
                            }
                            else if (counter2 > 0 && counter3 == identCode2Column && !colString.StartsWith("&"))
                            {
                                // basket data is available
                                WriteStartElement("input");
                                WriteAttributeString("type", "text");
                                WriteAttributeString("size", "16");
                                WriteAttributeString("name", "ic2_" + counter.ToString());
                                WriteAttributeString("value", colString);
                                output.WriteEndElement();
                            }
                            else if (counter2 > 0 && counter3 == x_count_index && !colString.StartsWith("&"))
                            {
                                WriteStartElement("input");
                                WriteAttributeString("type", "text");
                                WriteAttributeString("name", "xm_" + counter.ToString());
                                WriteAttributeString("value", colString);
                                output.WriteEndElement();
                            }
                            else if (counter2 > 0 && counter3 == productDescriptionColumn && !colString.StartsWith("&"))
                            {
                                WriteStartElement("input");
                                WriteAttributeString("type", "text");
                                WriteAttributeString("size", "8");
                                WriteAttributeString("name", "m_" + counter.ToString());
                                WriteAttributeString("value", colString);
                                output.WriteEndElement();

                                // When there is no quantity column, each product still needs a q_
                                // field for the basket. A hidden quantity of 1 is sent alongside
                                // the product field.
                                if (productQuantityColumn < 0)
                                {
                                    WriteStartElement("input");
                                    WriteAttributeString("type", "hidden");
                                    WriteAttributeString("name", "q_" + counter.ToString());
                                    WriteAttributeString("value", "1");
                                    output.WriteEndElement();
                                }
                            }
                            else if (counter2 > 0 && counter3 == productQuantityColumn && !colString.StartsWith("&"))
                            {
                                WriteStartElement("input");
                                WriteAttributeString("type", "text");
                                WriteAttributeString("size", "5");
                                WriteAttributeString("name", "q_" + counter.ToString());
                                WriteAttributeString("value", colString);
                                output.WriteEndElement();
                            }
                            else
                            {
                                // The cell text is written as markup without escaping. Text such
                                // as an entity starting with "&" therefore reaches the page as it
                                // is, and null or empty cells become empty cells.
                                output.WriteRaw(colString);
                            }

                            output.WriteEndElement();
                            counter3++;
                        }

                        output.WriteEndElement();
                        counter2
                            ++;
                        counter++;
                    }

                    output.WriteEndElement();
                    output.WriteRaw("</div>\n");

                    // The callerid field is posted once with the whole form and is not tied to any
                    // single row.
                    WriteStartElement("input");
                    WriteAttributeString("type", "hidden");
                    WriteAttributeString("name", "callerid");
                    WriteAttributeString("value", "fluiddraw");
                    output.WriteEndElement();

                    // These closes must mirror the opens above: the form, then the raw wrapper
                    // div, then body and html. Changing the nesting above means changing this
                    // sequence too.
                    output.WriteEndElement();
                    output.WriteRaw("</div>");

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

            return false;
        }

        /// <summary>
        /// Loads line styles from a settings file. It only uses sets elements whose type attribute
        /// marks line attributes. A missing file gives an empty list. A read error keeps the
        /// entries parsed so far and ends loading quietly.
        /// </summary>
        public List<FTGraph.LineAttribute> InputLineAttrListFromXMLFile(string filename)
        {
            List<FTGraph.LineAttribute> line_attr_list = new List<FTGraph.LineAttribute>();

            if (File.Exists(filename))
            {
                try
                {
                    input = XmlReader.Create(filename);

                    // The nested loops never break, so after the first matching sets element is
                    // found, reading continues to the end of the file. Entries from later matching
                    // elements are added as well.
                    while (input.Read())
                    {
                        if (input.NodeType == XmlNodeType.Element && input.Name == XML_FTD_SETTINGS_ELEMENT)
                        {
                            while (input.Read())
                            {
                                if (input.NodeType == XmlNodeType.Element && input.Name == XML_FTD_SETS_ELEMENT && ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_LINE_ATTR_TYPE)
                                {
                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element && input.Name == XML_LINE_ATTRIBUTES_ELEMENT)
                                        {
                                            string description = ReadAttributeString(XML_DESCRIPTION_NAME, "");

                                            // An entry without a description is skipped, because
                                            // the description is the entry's name.
                                            if (description.Length > 0)
                                            {
                                                FTGraph.LineAttribute line_attr = new FTGraph.LineAttribute(description);

                                                // A missing attribute falls back to the same value
                                                // that the writer leaves out, so omitted attributes
                                                // read back unchanged.
                                                line_attr.style = ReadAttributeLineStyle(XML_STYLE_NAME, LineStyle.STY_STDLINE);
                                                line_attr.thickness = ReadAttributeDouble(XML_THICKNESS_NAME, DEFAULT_THICKNESS);
                                                line_attr.cap_start = ReadAttributeLineEndCap(XML_CAP_START_NAME, LineEndCap.CAP_NONE);
                                                line_attr.cap_end = ReadAttributeLineEndCap(XML_CAP_END_NAME, LineEndCap.CAP_NONE);
                                                line_attr.color = ReadAttributeColor(XML_COLOR_NAME, Color.Black);
                                                line_attr.color_end = ReadAttributeColor(XML_COLOR_END_NAME, Color.Transparent);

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
                    // Runs on success and on failure, so the shared reader field is closed and
                    // cleared either way.
                    input?.Close();
                    input = null;
                }
            }

            return line_attr_list;
        }
        /// <summary>
        /// Writes the line styles as one sets element of line-attribute type. Returns false when
        /// filename is null or writing throws.
        /// </summary>
        public bool OutputLineAttrListToXMLFile(string filename, List<FTGraph.LineAttribute> _line_attr_list)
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
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_LINE_ATTR_TYPE);

                    foreach (FTGraph.LineAttribute line_attr in _line_attr_list)
                    {
                        WriteStartElement(XML_LINE_ATTRIBUTES_ELEMENT);

                        WriteAttributeString(XML_DESCRIPTION_NAME, line_attr.description);
                        
                        // Attributes equal to the reader's fallback values are left out to keep
                        // the file short. Loading supplies those values again.
                        if (line_attr.style != LineStyle.STY_STDLINE)
                        {
                            WriteAttributeLineStyle(XML_STYLE_NAME, line_attr.style);
                        }
                        if (line_attr.thickness != 0)
                        {
                            WriteAttributeDouble(XML_THICKNESS_NAME, line_attr.thickness);
                        }
                        if (line_attr.cap_start != LineEndCap.CAP_NONE)
                        {
                            WriteAttributeLineEndCap(XML_CAP_START_NAME, line_attr.cap_start);
                        }
                        if (line_attr.cap_end != LineEndCap.CAP_NONE)
                        {
                            WriteAttributeLineEndCap(XML_CAP_END_NAME, line_attr.cap_end);
                        }
                        // The colors are compared by ARGB value, so a named color and an equal
                        // unnamed color count as the same.
                        if (line_attr.color.ToArgb() != Color.Black.ToArgb())
                        {
                            WriteAttributeColor(XML_COLOR_NAME, line_attr.color);
                        }
                        if (line_attr.color_end.ToArgb() != Color.Transparent.ToArgb())
                        {
                            WriteAttributeColor(XML_COLOR_END_NAME, line_attr.color_end);
                        }

                        output.WriteEndElement();
                    }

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

            return false;
        }

        /// <summary>
        /// Loads image-export settings. Each entry starts from a new ExportConfiguration, so every
        /// missing attribute keeps that object's default. A missing file or a parse error behaves
        /// as in the line-style loader: an empty list or a partial list.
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
                                if (input.NodeType == XmlNodeType.Element && input.Name == XML_FTD_SETS_ELEMENT && ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_EXPORT_CONFIG_TYPE)
                                {
                                    while (input.Read())
                                    {
                                        if (input.NodeType == XmlNodeType.Element && input.Name == XML_EXPORT_CONFIGURATION_ELEMENT)
                                        {
                                            string description = ReadAttributeString(XML_DESCRIPTION_NAME, "");

                                            if (description.Length > 0)
                                            {
                                                ExportConfiguration export_conf = new ExportConfiguration(description);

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
                                                export_conf.color = ReadAttributeColor(XML_COLOR_NAME, export_conf.color);
                                                export_conf.export_con_d = ReadAttributeInt(XML_EXPORT_CON_D_NAME, export_conf.export_con_d);
                                                export_conf.export_con_e = ReadAttributeInt(XML_EXPORT_CON_E_NAME, export_conf.export_con_e);
                                                export_conf.export_con_esp = ReadAttributeInt(XML_EXPORT_CON_ESP_NAME, export_conf.export_con_esp);
                                                export_conf.export_con_p = ReadAttributeInt(XML_EXPORT_CON_P_NAME, export_conf.export_con_p);
                                                export_conf.export_con_h = ReadAttributeInt(XML_EXPORT_CON_H_NAME, export_conf.export_con_h);
                                                export_conf.export_con_m = ReadAttributeInt(XML_EXPORT_CON_M_NAME, export_conf.export_con_m);
                                                export_conf.export_con_el = ReadAttributeInt(XML_EXPORT_CON_EL_NAME, export_conf.export_con_el);
                                                export_conf.export_con_pp = ReadAttributeInt(XML_EXPORT_CON_MP_NAME, export_conf.export_con_pp);

                                                // The font is built only when a font name is stored.
                                                // The style defaults to Regular and the size to 10.
                                                // The font stays unchanged when no name is present.
                                                string fontName = ReadAttributeString(XML_FONT_NAME, null);

                                                if (fontName != null)
                                                {
                                                    FontStyle fontStyle = ReadAttributeFontStyle(XML_STYLE_NAME, FontStyle.Regular);
                                                    double fontSize = ReadAttributeDouble(XML_FONT_SIZE_NAME, 10);
                                                    Font f = new Font(fontName, (float)fontSize, fontStyle);

                                                    if (f != null)
                                                    {
                                                        export_conf.font = (Font)f.Clone();
                                                    }
                                                }

                                                // Formats are stored as one semicolon-separated
                                                // string. For example, "PNG;SVG" gives two entries,
                                                // and a missing attribute gives a single "PNG".
                                                string formats_string = ReadAttributeString(XML_FORMAT_NAME, "PNG");
                                                export_conf.formats = new List<string>(formats_string.Split(';'));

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
                    input?.Close();
                    input = null;
                }
            }

            return export_conf_list;
        }
        /// <summary>
        /// Writes the export settings as one sets element of export-config type.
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

                    // A fresh configuration provides the default values. A field is written only
                    // when it differs from this default, which matches the defaults the loader
                    // starts from.
                    ExportConfiguration default_export_conf = new ExportConfiguration("");

                    foreach (ExportConfiguration export_conf in export_conf_list)
                    {
                        WriteStartElement(XML_EXPORT_CONFIGURATION_ELEMENT);

                        WriteAttributeString(XML_DESCRIPTION_NAME, export_conf.description);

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
                        // The double and color fields are compared through FTCompare rather than
                        // with the == operator.
                        if (!FTCompare.DoubleEquals(export_conf._colorFactor, default_export_conf._colorFactor))
                        {
                            WriteAttributeDouble(XML_COLOR_FACTOR_NAME, export_conf._colorFactor);
                        }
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
                        if (!FTCompare.ColorEquals(export_conf.color, default_export_conf.color))
                        {
                            WriteAttributeColor(XML_COLOR_NAME, export_conf.color);
                        }
                        // Name, style and size are written together, so the loader can rebuild the
                        // font from the name alone.
                        if (export_conf.font != null)
                        {
                            WriteAttributeString(XML_FONT_NAME, export_conf.font.Name);
                            WriteAttributeFontStyle(XML_STYLE_NAME, export_conf.font.Style);
                            WriteAttributeDouble(XML_FONT_SIZE_NAME, export_conf.font.Size);
                        }

                        // Formats are always written, even when they match the default.
                        WriteAttributeString(XML_FORMAT_NAME, string.Join(";", export_conf.formats.ToArray()));

                        output.WriteEndElement();
                    }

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

            return false;
        }

        /// <summary>
        /// Saves toolbar and menu visibility as one sets element per table. The toolbar table
        /// stores name and value pairs as child elements. The menu tables store only their keys, as
        /// one string-array attribute. Returns false when filename is null or writing throws.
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

                    // The values of the toolbar table are cast to string, so that table must hold
                    // only string values.
                    foreach (string key in keys_hidden_in_toolstrip.Keys)
                    {
                        WriteStartElement(XML_HIDE_ELEMENT);
                        WriteAttributeString(XML_NAME_NAME, key);
                        WriteAttributeString(XML_VALUE_NAME, (string)keys_hidden_in_toolstrip[key]);
                        output.WriteEndElement();
                    }

                    output.WriteEndElement();
                    WriteStartElement(XML_FTD_SETS_ELEMENT);
                    WriteAttributeString(XML_FTD_TYPE_ATTRIBUTE, XML_FTD_MENU_ENABLE_TYPE);

                    {
                        // Only the keys are kept. The loader stores true as the value for every
                        // menu key.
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
                        WriteAttributeStringArray(XML_EXPORT_CONFIG_TYPE, keys);
                    }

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

            return false;
        }
        /// <summary>
        /// Returns six tables in the same order as the parameters of OutputSettingsToXMLFile:
        /// toolbar hidden, menu enabled, disabled, hidden, checked, and the last menu-hidden table.
        /// A missing file gives six empty tables.
        /// </summary>
        public Hashtable[] InputSettingsFromXMLFile(string filename)
        {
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
                            while (input.Read())
                            {
                                if (input.NodeType == XmlNodeType.Element)
                                {
                                    if (input.Name == XML_FTD_SETS_ELEMENT)
                                    {
                                        if (ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_FTD_TOOLSTRIP_TYPE)
                                        {
                                            // Reads hide children until the first end element,
                                            // which closes this sets element.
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

                                                            // An entry with an empty name or an empty value is
                                                            // skipped.
                                                            if (value.Length > 0)
                                                            {
                                                                // Hashtable.Add throws on a duplicate key. The catch
                                                                // then ends loading, and the tables filled so far
                                                                // are returned.
                                                                keys_hidden_in_toolstrip.Add(name, value);
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (input.NodeType == XmlNodeType.EndElement)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        else if (ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_FTD_MENU_ENABLE_TYPE)
                                        {
                                            // Reads one node and takes its key array. The loop
                                            // always leaves after that single pass, whether or not
                                            // keys were found.
                                            while (input.Read())
                                            {
                                                string[] key_names = ReadAttributeStringArray(XML_MENU_ENABLE_KEYS_NAME, null);

                                                if (key_names == null)
                                                {
                                                    break;
                                                }

                                                foreach (String key_name in key_names)
                                                {
                                                    // A duplicate key throws here as well, and loading
                                                    // ends at that point.
                                                    keys_enabled_in_menu.Add(key_name, true);
                                                }

                                                break;
                                            }
                                        }
                                        else if (ReadAttributeString(XML_FTD_TYPE_ATTRIBUTE, "") == XML_FTD_MENU_DISABLE_TYPE)
                                        {
                                            while (input.Read())
                                            {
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
                                            while (input.Read())
                                            {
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
                                            while (input.Read())
                                            {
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
                                            while (input.Read())
                                            {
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
                    // The reader is closed and cleared on every path, so the shared field does not
                    // keep the file open.
                    input?.Close();
                    input = null;
                }
            }

            return new Hashtable[] { keys_hidden_in_toolstrip, keys_enabled_in_menu, keys_disabled_in_menu, keys_hidden_in_menu, keys_checked_in_menu, keys_hidden_in_menu_sb_en };
        }
    }
}
