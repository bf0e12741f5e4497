/*
 * Keeps the drawing frame's title block, a table plus the alignment that places it, and moves it
 * between XML forms. Save(fileName) writes only the table, under a root element with creator and
 * version attributes, to its own file. Save(XmlDocument) and Load exchange a "title-block" element
 * carrying both alignments. AppendToCircFile turns the table into circuit XML and merges it into
 * another circuit document. It copies in the symbol definitions under fresh idents, then copies in
 * the group that uses them. The group is moved to a given top-left point and its linked text boxes
 * are filled from that document's user attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using ValdeVan.Common;
using ValdeVan.Common.Extensions;

using ValdeVan.FluidTools.Table.Base;

using GalriVia;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    /// <summary>
    /// the title block data and methods related to the title block
    /// </summary>
    public class FTTitleBlock : NotifyPropertyChangedBase
    {
        #region Xml tags

        /// <summary>
        /// Element and attribute names shared by saving, loading and the circuit merge; CreatorID
        /// and CreatorVersion are attribute values, not names, and Root is also the first step of
        /// the XPaths into the exported table document.
        /// </summary>
        private static class XmlTags
        {
            internal static readonly string Root = "fluidtools";
            internal static readonly string creator = "creator";
            internal static readonly string version = "version";
            internal static readonly string CreatorID = "FluidTools Drawing Frame Editor";
            internal static readonly string CreatorVersion = "2.0";

            internal static readonly string TitleBlock = "title-block";
            internal static readonly string HorizontalAlignment = "horizontal-alignment";
            internal static readonly string VerticalAlignment = "vertical-alignment";

            internal static readonly string Section = "section";
            internal static readonly string Type = "type";
            internal static readonly string Symbols = "symbol-graphics";
            internal static readonly string Symbol = "symbol";
            internal static readonly string Ident = "ident";
            internal static readonly string Objects = "circuit-objects";
            internal static readonly string Group = "group";
            internal static readonly string MacroName = "macro";
            internal static readonly string SymbolIdent = "symbol-ref";
            internal static readonly string X1 = "x1";
            internal static readonly string Y1 = "y1";
            internal static readonly string TextBox = "text-box";
            internal static readonly string LinkEntry = "is-link";
            internal static readonly string UserData = "user-data";
            internal static readonly string Attribute = "attribute";
            internal static readonly string Name = "name";
            internal static readonly string Value = "value";
            internal static readonly string Text = "text";
        }

        #endregion Xml tags

        #region Data

        private HorizontalAlign m_HAlign = HorizontalAlign.Right;

        public HorizontalAlign HAlign
        {
            get { return m_HAlign; }
            set { SetField<HorizontalAlign>(ref m_HAlign, value, "HAlign"); }
        }

        private VerticalAlign m_VAlign = VerticalAlign.Bottom;

        public VerticalAlign VAlign
        {
            get { return m_VAlign; }
            set { SetField<VerticalAlign>(ref m_VAlign, value, "VAlign"); }
        }

        /// <summary>
        /// Replaced by a fresh table on each Clear; Load and IsEqualTo call into it, so code that
        /// sets it to null changes their results.
        /// </summary>
        public Table2D Table { get; set; }

        #endregion Data

        #region ctor

        public FTTitleBlock()
        {
            // Clear supplies the defaults: right/bottom alignment and a 5 x 5 table.
            Clear();
        }

        #endregion ctor

        /// <summary>
        /// Resets to defaults by writing the backing fields directly rather than through the
        /// HAlign/VAlign setters; every row gets height 20 and every column width 100.
        /// </summary>
        internal void Clear()
        {
            m_HAlign = HorizontalAlign.Right;
            m_VAlign = VerticalAlign.Bottom;

            Table = new Table2D(5, 5);
            foreach (IRowProperties row in Table.Rows)
                row.Height = 20.0;
            foreach (IColumnProperties column in Table.Columns)
                column.Width = 100.0;
        }

        #region Save & Load XML

        /// <summary>
        /// saves the title block to the specified external file in fluidtools XML format 'fluidtools.dwf.title'
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="overwrite">set to true if file should be overwritten</param>
        /// <returns>true if succesfull</returns>
        public bool Save(string fileName, bool overwrite)
        {
            // Any exception while building or writing the document is swallowed and reported as
            // false.
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(dec);

                // ROOT
                XmlElement root = Table.ToXmlElement(doc, XmlTags.Root);
                // Only the table and these two attributes are written here; HAlign and VAlign go
                // out only through Save(XmlDocument).
                root.AddAttribute(XmlTags.creator, XmlTags.CreatorID);
                root.AddAttribute(XmlTags.version, XmlTags.CreatorVersion);
                doc.AppendChild(root);

                // The overwrite flag is passed on to the Save extension, whose boolean result
                // becomes this method's result.
                return doc.Save(fileName, overwrite);
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// saves the title block to a xml document
        /// </summary>
        /// <param name="doc">the xml document</param>
        /// <returns>the xml element for the title</returns>
        public XmlElement Save(XmlDocument doc)
        {
            // Builds a "title-block" element from the table and adds both alignments to it;
            // nothing here appends it to doc, so the caller must place it. On an exception the
            // result is null.
            try
            {
                // ROOT
                XmlElement root = Table.ToXmlElement(doc, XmlTags.TitleBlock);
                if (root != null)
                {
                    root.AddAttribute(XmlTags.HorizontalAlignment, HAlign);
                    root.AddAttribute(XmlTags.VerticalAlignment, VAlign);
                }

                return root;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// loads the title block from the drawing frame data xml node
        /// </summary>
        /// <param name="drawingFrameDataNode">the xml node to load the title block from</param>
        /// <returns>success or not</returns>
        public bool Load(XmlNode drawingFrameDataNode)
        {
            try
            {
                // Looks only for a direct "title-block" child of the given node.
                XmlNode root = drawingFrameDataNode.SelectSingleNode(XmlTags.TitleBlock);
                if (root != null)
                {
                    // Missing alignment attributes fall back to Right and Bottom, the same
                    // defaults Clear uses; the fields are set without going through the setters.
                    m_HAlign = root.GetAttributeAsString(XmlTags.HorizontalAlignment, HorizontalAlign.Right);
                    m_VAlign = root.GetAttributeAsString(XmlTags.VerticalAlignment, VerticalAlign.Bottom);

                    if (Table != null)
                    {
                        // With a table present, the result is whatever the table's own Load
                        // reports.
                        return Table.Load(root);
                    }
                }

                // No title-block element, or a null table, counts as success and leaves the table
                // unchanged.
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        #endregion Save & Load XML

        /// <summary>
        /// Equal means same alignments and equal tables; a null argument gives false, and any
        /// exception, such as one from a null Table, also gives false.
        /// </summary>
        public bool IsEqualTo(FTTitleBlock other)
        {
            try
            {
                if (other == null)
                    return false;
                if (ReferenceEquals(other, this))
                    return true;

                // HAlign and VAlign are compared by value.
                if (this.HAlign != other.HAlign)
                    return false;
                if (this.VAlign != other.VAlign)
                    return false;

                if (!this.Table.IsEqualTo(other.Table))
                    return false;

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Exports the table as classic circuit XML, then merges it into circDoc in a fixed order.
        /// Symbols come first so that references can be remapped, and the link lookup can then find
        /// them in circDoc. Any exception stops the merge quietly, leaving whatever was already
        /// appended in place.
        /// </summary>
        internal void AppendToCircFile(XmlDocument circDoc, XmlElement sectionNode_SymbolDefs, XmlElement sectionNode_Graphics, GalriVia.PointD TopLeft)
        {
            try
            {
                XmlDocument TableDoc = new XmlDocument();
                ToCircExportParams extParams = new ToCircExportParams();
                TableExporter exporter = new TableExporter(Table);
                using (MemoryStream mstream = exporter.ExportAsClassicFTTableCirc(ref extParams, false, true, true))
                {
                    TableDoc.Load(mstream);
                }

                //failed to generate the title block
                if (TableDoc == null)
                    return;

                // Maps each symbol ident from the exported table to the new ident it receives in
                // circDoc.
                var symbolNumberMapping = new Dictionary<string, string>();

                //add the symbol definitions to the 
                //(because symbols might rely on the definition)
                {
                    // Starts 1000 above the highest "sym" number found in either document, and the
                    // counter is raised before each use. Example: a maximum of 42 gives sym1043,
                    // sym1044 and so on for the imported symbols.
                    int lastRelSymbolNumber = DetermineMaximumSymbolNumber(circDoc, TableDoc) + 1000;

                    //get the "symbol-graphix" part of the document
                    string xpath = String.Concat(XmlTags.Root, "/",
                                                 XmlTags.Section, "[@", XmlTags.Type, "='",
                                                 XmlTags.Symbols, "']/",
                                                 XmlTags.Symbol);
                    // Only symbols under the table document's own root symbol-graphics section are
                    // copied; each is deep-imported and renamed before being added.
                    foreach (XmlNode symbol in TableDoc.SelectNodes(xpath))
                    {
                        XmlNode newSymbol = circDoc.ImportNode(symbol, true);

                        lastRelSymbolNumber++;

                        string oldIdent = newSymbol.GetAttributeAsString(XmlTags.Ident, "");
                        string newIdent = "sym" + lastRelSymbolNumber.ToString();
                        // Dictionary.Add throws on a repeated old ident, and the outer catch then
                        // ends the whole merge.
                        symbolNumberMapping.Add(oldIdent, newIdent);

                        newSymbol.AddAttribute(XmlTags.Ident, newIdent);
                        sectionNode_SymbolDefs.AppendChild(newSymbol);
                    }

                    //the group containing the title macro
                    string groupXPath = String.Concat(XmlTags.Root, "/",
                                                      XmlTags.Section, "[@", XmlTags.Type, "='",
                                                      XmlTags.Objects, "']/",
                                                      XmlTags.Group);
                    // Only the first group in the circuit-objects section is taken.
                    XmlNode tableMacroNode = TableDoc.SelectSingleNode(groupXPath);
                    if (tableMacroNode != null)
                    {
                        XmlNode newTableMacroNode = circDoc.ImportNode(tableMacroNode, true);

                        // Offsets come first, then refs are remapped, and only then are links
                        // resolved. The link lookup searches circDoc by the new idents, which
                        // point at the symbols appended above.
                        UpdatePosition(newTableMacroNode, TopLeft.X, TopLeft.Y, true);
                        ReplaceSymbolNumbers(newTableMacroNode, symbolNumberMapping, true);
                        GetPrevievValueForLinkCells(newTableMacroNode, circDoc);

                        sectionNode_Graphics.AppendChild(newTableMacroNode);

                        // Each direct child of the copied group gets a user-data element holding
                        // the $DRAWINGFRAME_FIXED attribute set to true.
                        foreach (XmlNode macroEntryNode in newTableMacroNode.ChildNodes)
                        {
                            var userData = circDoc.CreateElement(XmlTags.UserData);
                            macroEntryNode.AppendChild(userData);

                            XmlNode userAttribute = circDoc.CreateElement(XmlTags.Attribute);
                            userData.AppendChild(userAttribute);
                            userAttribute.AddAttribute(XmlTags.Name, "$DRAWINGFRAME_FIXED");
                            userAttribute.AddAttribute(XmlTags.Value, true);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces the symbol-ref attribute of this node, and of all descendants when
        /// applytoChilds is set, with its mapped ident; refs not in the mapping stay as they are.
        /// </summary>
        private void ReplaceSymbolNumbers(XmlNode node, Dictionary<string, string> symbolNumberMapping, bool applytoChilds)
        {
            try
            {
                string ident = node.GetAttributeAsString(XmlTags.SymbolIdent, "");
                if (symbolNumberMapping.ContainsKey(ident))
                    node.AddAttribute(XmlTags.SymbolIdent, symbolNumberMapping[ident]);

                if (applytoChilds && node.HasChildNodes)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        ReplaceSymbolNumbers(childNode, symbolNumberMapping, applytoChilds);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Takes the first symbol-graphics section found anywhere in each document and returns the
        /// larger of the two maxima; any exception yields 0.
        /// </summary>
        private int DetermineMaximumSymbolNumber(XmlDocument circDoc, XmlDocument tableCircDoc)
        {
            try
            {
                string xpath = string.Concat("//",
                                             XmlTags.Section, "[@", XmlTags.Type, "='",
                                             XmlTags.Symbols, "']");

                //get the "symbol-graphix" part of both documents
                XmlNode circSection = circDoc.SelectSingleNode(xpath);
                int circMaxNumber = GetMaxSymbolNumber(circSection);

                XmlNode tableCircSection = tableCircDoc.SelectSingleNode(xpath);
                int tableMaxNumber = GetMaxSymbolNumber(tableCircSection);

                return Math.Max(circMaxNumber, tableMaxNumber);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads only the last child's ident, taking it as the highest. Example: "sym17" gives 17,
        /// while a missing section, an empty ident, or a suffix that is not an integer gives 0.
        /// </summary>
        private int GetMaxSymbolNumber(XmlNode node)
        {
            try
            {
                if (node != null && node.HasChildNodes)
                {
                    //expect the alst child to have the highest relative symbol index
                    string ident = node.LastChild.GetAttributeAsString(XmlTags.Ident, "");

                    int maxNumber;
                    if (!string.IsNullOrEmpty(ident) &&
                        ident.StartsWith("sym") &&
                        int.TryParse(ident.Substring(3), out maxNumber))
                    {
                        return maxNumber;
                    }
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Adds the offsets to x1 and y1 on this node and, when applytoChilds is set, on every
        /// descendant. Example: x1 = 10 with xOffset 200 becomes 210.
        /// </summary>
        private void UpdatePosition(XmlNode node, double xOffset, double yOffset, bool applytoChilds)
        {
            if (node == null)
                return;

            // NaN stands in for "no usable value", so nodes without x1 or y1 are left without
            // them.
            double x1 = node.GetAttributeAsDouble(XmlTags.X1, double.NaN);
            if (!double.IsNaN(x1))
            {
                double Xnew = x1 + xOffset;
                node.AddAttribute(XmlTags.X1, Xnew);
            }
            double y1 = node.GetAttributeAsDouble(XmlTags.Y1, double.NaN);
            if (!double.IsNaN(y1))
            {
                double Ynew = y1 + yOffset;
                node.AddAttribute(XmlTags.Y1, Ynew);
            }

            if (applytoChilds && node.HasChildNodes)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    UpdatePosition(childNode, xOffset, yOffset, applytoChilds);
                }
            }
        }

        /// <summary>
        /// Gives each linked text box of the group a preview value taken from circDoc's user
        /// attributes; a box with no match keeps its current value.
        /// </summary>
        private void GetPrevievValueForLinkCells(XmlNode tableMacroNode, XmlDocument circDoc)
        {
            try
            {
                // Selects direct text-box children of the group that carry an is-link attribute,
                // whatever its value.
                string xpath = String.Concat(XmlTags.TextBox, "[@", XmlTags.LinkEntry, "]");
                var linkedTextBoxes = tableMacroNode.SelectNodes(xpath);
                foreach (XmlNode textBox in linkedTextBoxes)
                {
                    string symbolRef = textBox.GetAttributeAsString(XmlTags.SymbolIdent, "");
                    // Finds the symbol with the box's already remapped ident and takes its first
                    // text descendant; the unescaped inner XML of that node is the entry name.
                    string symXpath = "//" + XmlTags.Symbol + "[@" + XmlTags.Ident + "='" + symbolRef + "']//" + XmlTags.Text;
                    var symServTextNode = circDoc.SelectSingleNode(symXpath);
	                if(symServTextNode != null && !string.IsNullOrEmpty(symServTextNode.InnerXml))
	                {
		                string macroEntryName = CommonHelper.UnescapeXML(symServTextNode.InnerXml);

                        // The entry name is inserted into the XPath in quotes, so it is
                        // compared as a string literal.
                        string attribXPath = string.Format("//{0}[@{1}='{2}']/{3}/{4}[@{5}='{6}' or @{7}='{6}']",
                                                        XmlTags.Section, XmlTags.Type, "properties",
		                                                XmlTags.UserData, XmlTags.Attribute, "user-ident", macroEntryName, XmlTags.Name);
		                // Matches a user-data attribute in the properties section whose user-ident
		                // or name equals the entry name; only the first match is used.
		                var attribNode = circDoc.SelectSingleNode(attribXPath);
		                if(attribNode != null)
		                {
							string linkedValue = attribNode.GetAttributeAsString(XmlTags.Value, "");
							textBox.AddAttribute(XmlTags.Value, linkedValue);
						}
	                }
				}
            }
            catch (Exception)
            {
            }
        }
    }
}
