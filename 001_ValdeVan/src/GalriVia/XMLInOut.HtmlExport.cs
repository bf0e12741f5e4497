using System;
using System.Collections.Generic;
using System.Xml;

namespace GalriVia
{
    // OutputXMLToHTML, moved unchanged out of XMLInOut.SettingsFiles.cs (the rest of that file is another
    // version's settings I/O that stays out of the build); PartsListCtrl calls it.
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
    }
}
