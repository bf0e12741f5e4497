/*
 * A table cell whose content is text, optionally with object IDs attached to it. The IDs live at
 * two levels: a flat array with one ID per content line, and a jagged array with one ID per token
 * of each line. The setters grow these arrays on demand for indices 0 to 100, and the getters
 * return -1 for anything not stored. DetermineEffectiveCellContent splits the text on
 * Environment.NewLine so that line i lines up with slot i of both arrays, then resolves and
 * translates each line. The XML save and load pair writes the text with its styles and, for link
 * cells, the flat IDs as a space-separated attribute, then reads them back. Most methods catch
 * every exception and return a default instead.
 */
using ValdeVan;
using ValdeVan.Common;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Table.Base
{
    public class TextCell : CellBase
    {
        /// <summary>
        /// Names of the XML element and attributes that AppendContent, AddInternalLinkReferences
        /// and LoadContent write and read.
        /// </summary>
        protected static class XmlTags
        {
            public static string text = "text";
            public static string isLink = "is-link";
            public static string linkReferences = "link-refs";
        }

        // ---

        private long[] m_LinkReferences;
        /// <summary>
        /// Indexed as [attributeIndex][tokenIndex]. Rows that were skipped when the outer array
        /// grew stay null, and token slots that were never set hold 0.
        /// </summary>
        private long[][] m_SubLinkReferences;

        // ---

        public bool ContainsValueReferences
        {
            get
            {
                // Only a strictly positive flat ID counts. A 0 left in a gap by Array.Resize does
                // not count, and neither does a negative value. The per-token IDs are not checked
                // at all.
                if (m_LinkReferences == null)
                {
                    return false;
                }

                for (int i = 0; i < m_LinkReferences.Length; i++)
                {
                    if (m_LinkReferences[i] > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // ---

        public TextCell()
            : base()
        {
        }

        /// <summary>
        /// Both arrays are deep-copied, so later SetLinkReference calls on either cell do not
        /// affect the other. Null rows of the jagged array stay null in the copy.
        /// </summary>
        protected TextCell(TextCell copy) : base(copy)
        {
            if (copy.m_LinkReferences != null)
            {
                int size = copy.m_LinkReferences.Length;
                this.m_LinkReferences = new long[size];
                Array.Copy(copy.m_LinkReferences, this.m_LinkReferences, size);
            }

            if (copy.m_SubLinkReferences != null)
            {
                int size = copy.m_SubLinkReferences.Length;
                this.m_SubLinkReferences = new long[size][];

                for (int i = 0; i < size; i++)
                {
                    if (copy.m_SubLinkReferences[i] != null)
                    {
                        int size2 = copy.m_SubLinkReferences[i].Length;
                        this.m_SubLinkReferences[i] = new long[size2];
                        Array.Copy(copy.m_SubLinkReferences[i], this.m_SubLinkReferences[i], size2);
                    }
                }
            }
        }

        // ---

        public override CellBase CreateCopy()
        {
            return new TextCell(this);
        }

        public override object CopyContent()
        {
            // The cast returns the same string reference. Strings are immutable, so no separate
            // copy is needed. Null content gives null.
            return (string)this.Content;
        }

        // ---

        public void SetLinkReference(int index, long ObjectID)
        {
            try
            {
                // An index outside 0..100 is ignored without any signal to the caller.
                if (index < 0 || index > 100)
                {
                    return;
                }

                if ((this.m_LinkReferences == null) || (this.m_LinkReferences.Length < index + 1))
                {
                    // Array.Resize on a null array allocates a new one, and on an existing one it
                    // keeps the old values. Example: on an empty cell, SetLinkReference(3, 42)
                    // gives length 4 with slots 0..2 equal to 0 and slot 3 equal to 42.
                    Array.Resize(ref this.m_LinkReferences, index + 1);
                }

                this.m_LinkReferences[index] = ObjectID;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same bounds as the flat setter (0..100) applied to both indices; out-of-range calls are
        /// silently dropped.
        /// </summary>
        public void SetLinkReference(int attributeIndex, int tokenIndex, long ObjectID)
        {
            try
            {
                if (attributeIndex < 0 || attributeIndex > 100)
                {
                    return;
                }

                if (tokenIndex < 0 || tokenIndex > 100)
                {
                    return;
                }

                if ((this.m_SubLinkReferences == null) ||
                    (this.m_SubLinkReferences.Length < attributeIndex + 1))
                {
                    // Growing the outer array copies the row references only, not their contents,
                    // and pre-sizes just the target row. Example: starting empty, (2, 1) gives an
                    // outer length of 3, rows 0 and 1 null, and row 2 of length 2.
                    long[][] tmp = new long[attributeIndex + 1][];

                    if (this.m_SubLinkReferences != null)
                    {
                        for (int i = 0; i < this.m_SubLinkReferences.Length; i++)
                        {
                            tmp[i] = this.m_SubLinkReferences[i];
                        }
                    }

                    tmp[attributeIndex] = new long[tokenIndex + 1];
                    this.m_SubLinkReferences = tmp;
                }

                // The row can still be null here if an earlier growth skipped it, or too short.
                // Array.Resize through the element reference handles both cases.
                if ((this.m_SubLinkReferences[attributeIndex] == null) ||
                    (this.m_SubLinkReferences[attributeIndex].Length < tokenIndex + 1))
                {
                    Array.Resize(ref this.m_SubLinkReferences[attributeIndex], tokenIndex + 1);
                }

                this.m_SubLinkReferences[attributeIndex][tokenIndex] = ObjectID;
            }
            catch (Exception)
            {
            }
        }


        // ---

        public void ClearLinkReferences()
        {
            // Only the flat per-line IDs are dropped; the per-token IDs in m_SubLinkReferences are
            // kept.
            this.m_LinkReferences = null;
        }

        // ---

        public long GetLinkReference(int index)
        {
            try
            {
                // An index past the end, a negative index or a null array gives -1. A slot inside
                // the array that was never set gives 0.
                if ((index >= 0) &&
                    (this.m_LinkReferences != null) &&
                    (index < this.m_LinkReferences.Length))
                {

                    return this.m_LinkReferences[index];
                }
            }
            catch (Exception)
            {
            }

            return -1;
        }

        /// <summary>
        /// Returns -1 when either index is negative, when the row is missing or null, or when the
        /// token index is past the row's end.
        /// </summary>
        public long GetLinkReference(int attributeIndex, int tokenIndex)
        {
            try
            {
                if ((attributeIndex < 0) || (tokenIndex < 0))
                {
                    return -1;
                }

                if (m_SubLinkReferences == null)
                {
                    return -1;
                }

                if ((attributeIndex < m_SubLinkReferences.Length) &&
                    (m_SubLinkReferences[attributeIndex] != null) &&
                    (tokenIndex < m_SubLinkReferences[attributeIndex].Length))
                {

                    return m_SubLinkReferences[attributeIndex][tokenIndex];
                }
            }
            catch (Exception)
            {
            }

            return -1;
        }


        // ---

        public long[] GetOptionalLinkReferences()
        {
            // Returns the internal array itself, which may be null, so writes by the caller change
            // this cell.
            return this.m_LinkReferences;
        }

        /// <summary>
        /// An empty array comes back for no data, a negative index or an index past the end. A row
        /// that exists but was skipped during growth comes back as null, which
        /// DetermineEffectiveCellContent checks for.
        /// </summary>
        public long[] GetOptionalLinkReferences(int attributeIndex)
        {
            if (this.m_SubLinkReferences == null)
            {
                return new long[0];
            }

            if (attributeIndex < 0)
            {
                return new long[0];
            }


            if (attributeIndex < this.m_SubLinkReferences.Length)
            {
                return this.m_SubLinkReferences[attributeIndex];
            }

            return new long[0];
        }

        public string GetLinkReferencesAsString()
        {
            try
            {
                if (this.m_LinkReferences == null)
                {
                    return null;
                }

                // Uses the invariant culture and single spaces, the format that
                // LoadInternalLinkReferences parses back. Example: [5, 0, 12] becomes "5 0 12".
                return string.Join(" ", Array.ConvertAll(this.m_LinkReferences,
                               x => x.ToString(CultureInfo.InvariantCulture)));
            }
            catch (Exception)
            {
            }

            return null;
        }

        // ---

        public override bool IsEqualTo(CellBase other, bool checkPosition = true)
        {
            try
            {
                // A null array and an empty array count as different. Both ID levels must match
                // element by element before the base comparison of the remaining cell state runs.
                // Any exception gives false.
                TextCell otherTC = other as TextCell;

                if (otherTC == null)
                {
                    return false;
                }

                if (otherTC == this)
                {
                    return true;
                }

                if ((this.m_LinkReferences == null) && (otherTC.m_LinkReferences != null))
                {
                    return false;
                }

                if ((this.m_LinkReferences != null) && (otherTC.m_LinkReferences == null))
                {
                    return false;
                }

                if (this.m_LinkReferences != null)
                {
                    if (this.m_LinkReferences.Length != otherTC.m_LinkReferences.Length)
                    {
                        return false;
                    }

                    for (int i = 0; i < this.m_LinkReferences.Length; i++)
                    {
                        if (this.m_LinkReferences[i] != otherTC.m_LinkReferences[i])
                        {
                            return false;
                        }
                    }
                }

                if ((this.m_SubLinkReferences == null) && (otherTC.m_SubLinkReferences != null))
                {
                    return false;
                }

                if ((this.m_SubLinkReferences != null) && (otherTC.m_SubLinkReferences == null))
                {
                    return false;
                }

                if (this.m_SubLinkReferences != null)
                {
                    if (this.m_SubLinkReferences.Length != otherTC.m_SubLinkReferences.Length)
                    {
                        return false;
                    }

                    for (int i1 = 0; i1 < this.m_SubLinkReferences.Length; i1++)
                    {
                        if ((this.m_SubLinkReferences[i1] == null) &&
                            (otherTC.m_SubLinkReferences[i1] != null))
                        {

                            return false;
                        }

                        if ((this.m_SubLinkReferences[i1] != null) &&
                            (otherTC.m_SubLinkReferences[i1] == null))
                        {

                            return false;
                        }

                        if (this.m_SubLinkReferences[i1] != null)
                        {
                            if (this.m_SubLinkReferences[i1].Length != otherTC.m_SubLinkReferences[i1].Length)
                            {
                                return false;
                            }

                            for (int i2 = 0; i2 < this.m_SubLinkReferences[i1].Length; i2++)
                            {
                                if (this.m_SubLinkReferences[i1][i2] != otherTC.m_SubLinkReferences[i1][i2])
                                {
                                    return false;
                                }
                            }

                        }
                    }
                }

                return base.IsEqualTo(otherTC, checkPosition);
            }
            catch (Exception)
            {
            }

            return false;
        }

        public string[] DetermineEffectiveCellContent(IReferencesResolver referencesResolver, IContentTranslator translator,
            bool keepUnresolvedLinkRefs)
        {
            // Non-string content gives an empty array. Empty text gives a single empty line, so
            // callers still see one row.
            string cellText = this.Content as string;

            if (cellText == null)
            {
                return new string[0];
            }

            if (string.IsNullOrEmpty(cellText))
            {
                return new string[] { "" };
            }

            try
            {
                // StringSplitOptions.None keeps empty lines, so each line's index stays aligned
                // with its reference slot. Empty lines pass through unchanged.
                string[] tmp = cellText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                for (int i = 0; i < tmp.Length; i++)
                {
                    if (!string.IsNullOrEmpty(tmp[i]))
                    {
                        if (this.IsLink)
                        {
                            if (referencesResolver != null)
                            {
                                // The line's per-token IDs are preferred. Otherwise the line's
                                // single flat ID is wrapped in a one-element array, and that ID is
                                // -1 when none is stored.
                                long[] objectIDs = this.GetOptionalLinkReferences(i);

                                if ((objectIDs == null) || (objectIDs.Length == 0))
                                {
                                    objectIDs = new long[1] { this.GetLinkReference(i) };
                                }

                                bool resolved;
                                string resolvedValue = referencesResolver.ResolveAttributeLink(tmp[i],
                                                   objectIDs, out resolved);

                                // The non-short-circuit & gives the same result as && here. An
                                // unresolved link, when kept, is shown as "<text>" and is not
                                // translated. In every other case the resolver's value is
                                // translated and used, even when unresolved.
                                if (!resolved & keepUnresolvedLinkRefs)
                                {
                                    tmp[i] = "<" + tmp[i] + ">";
                                }
                                else
                                {
                                    if (translator != null)
                                    {
                                        resolvedValue = translator.Translate(resolvedValue);
                                    }

                                    tmp[i] = resolvedValue;
                                }
                            }
                            else
                            {
                                // With no resolver, a line wrapped in double quotes is a literal
                                // and loses its quotes ("\"abc\"" becomes abc). Any other link
                                // line is shown as <text>.
                                if (tmp[i].StartsWith("\"") && tmp[i].EndsWith("\""))
                                {
                                    tmp[i] = tmp[i].Substring(1, tmp[i].Length - 2);
                                }
                                else
                                {
                                    tmp[i] = "<" + tmp[i] + ">";
                                }
                            }
                        }
                        else if (translator != null)
                        {
                            // Non-link lines only go through the translator, when one is given.
                            tmp[i] = translator.Translate(tmp[i]);
                        }
                    }
                }

                return tmp;
            }
            catch (Exception)
            {
            }

            // Any exception during the loop gives an empty array, not the lines processed so far.
            return new string[0];
        }

        /// <summary>
        /// Returns 1 for blank content, no effective style, a single line without word wrap, or any
        /// exception. Otherwise it returns the number of rendered rows times the tallest measured
        /// line height.
        /// </summary>
        public int EstimateHeightOfContents()
        {
            try
            {
                string cellText = this.Content as string;

                if (string.IsNullOrWhiteSpace(cellText))
                {
                    return 1;
                }

                CellStyle style = this.GetEffectiveCellStyle();

                if (style == null)
                {
                    return 1;
                }

                string[] lines = cellText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                if ((lines != null) && (lines.Length == 1) && !style.IsWordwrapping)
                {
                    return 1;
                }

                // Usable width is the cell width less 1, less the left and right padding. Example:
                // width 100 with padding 4 and 4 gives 91. Comparisons use its absolute value.
                double availableWidth = this.Width - 1 -
                     (this.Padding != null ? this.Padding.Left + this.Padding.Right : 0);

                // The 1x1 bitmap exists only to supply a Graphics object with a DPI for
                // MeasureString.
                using (Bitmap bitmap = new Bitmap(1, 1))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                        // The style size is scaled by 100 divided by the vertical DPI, or by the
                        // horizontal DPI when the vertical one is not positive. Example: size 12
                        // at 96 DPI gives 12.5.
                        double fontSize = graphics == null ? style.FontSize : style.FontSize * 100 /
                                         (graphics.DpiY > 0 ? graphics.DpiY : graphics.DpiX);

                        using (System.Drawing.Font font = new System.Drawing.Font(style.FontFamily,
                               (float)fontSize, style.FontStyle))
                        {
                            int totalNoOfLines = 0;
                            int lineHeight = 0;

                            foreach (string line in lines)
                            {
                                SizeF textSize = graphics.MeasureString(line, font);

                                // A single height, the tallest line seen, is applied to every row
                                // in the final product.
                                lineHeight = Math.Max(lineHeight, (int)Math.Ceiling(textSize.Height));

                                if (style.IsWordwrapping)
                                {
                                    // A line narrower than the available width takes exactly one
                                    // row.
                                    if (textSize.Width < Math.Abs(availableWidth))
                                    {
                                        totalNoOfLines++;
                                    }
                                    else
                                    {
                                        // Greedy wrap: each row starts with one character and
                                        // grows one character at a time until it reaches the width
                                        // or the text runs out. If a space sits past the row's
                                        // first character and text remains, the part after that
                                        // space goes back to the pending text and the space itself
                                        // is dropped. Example: "aa bb" overflowing at "aa b"
                                        // yields the row "aa" and leaves "bb" pending. Each row
                                        // consumes at least one character, so the loop ends.
                                        string toDo = line;

                                        while (toDo.Length > 0)
                                        {
                                            string newLine = toDo.Substring(0, 1);
                                            toDo = toDo.Substring(1);

                                            int lastSpace = -1;
                                            int testIndex = 0;

                                            while (true)
                                            {
                                                SizeF testTextSize = graphics.MeasureString(newLine, font);

                                                if ((testTextSize.Width >= Math.Abs(availableWidth)) ||
                                                    (toDo.Length < 1))
                                                {
                                                    if ((lastSpace > 0) && (toDo.Length > 0))
                                                    {
                                                        toDo = newLine.Substring(lastSpace + 1) + toDo;
                                                        newLine = newLine.Substring(0, lastSpace);
                                                        lastSpace = -1;
                                                    }

                                                    totalNoOfLines++;
                                                    break;
                                                }

                                                string chToAdd = toDo.Substring(0, 1);
                                                newLine += chToAdd;
                                                toDo = toDo.Substring(1);
                                                testIndex++;

                                                if (chToAdd == " ")
                                                {
                                                    // testIndex equals the position of the newly added
                                                    // character in newLine, because newLine began with
                                                    // one character at position 0.
                                                    lastSpace = testIndex;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    totalNoOfLines++;
                                }
                            }

                            // Example: 3 rows with a tallest line of 15 gives 45.
                            return totalNoOfLines * lineHeight;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return 1;
        }

        // ---

        protected override bool AppendContent(XmlNode collectionNode, bool exportInternalLinkReferences)
        {
            try
            {
                if ((collectionNode != null) && (collectionNode.OwnerDocument != null))
                {
                    // AddStyles runs before the content is attached. The is-link check below and
                    // AddInternalLinkReferences both read the attributes it leaves on the element.
                    XmlElement xmlTextNode = collectionNode.OwnerDocument.CreateElement(Base.TextCell.XmlTags.text);
                    AddStyles(xmlTextNode);
                    collectionNode.AppendChild(xmlTextNode);

                    string textToStore = (this.Content as string) ?? "";

                    // When a background image is set, no text node is written at all.
                    if (BackgroundImage == null)
                    {
                        if (textToStore != null)
                        {
                            XmlText textCDataSection = collectionNode.OwnerDocument.CreateTextNode(textToStore);
                            xmlTextNode.AppendChild(textCDataSection);

                            // An empty link cell has the is-link attribute removed, if present. As
                            // a result, AddInternalLinkReferences writes no IDs for it.
                            if (String.IsNullOrEmpty(textToStore) && this.IsLink)
                            {
                                xmlTextNode.Attributes.RemoveNamedItem(Base.TextCell.XmlTags.isLink);
                            }
                        }
                    }

                    // This runs after the removal above, because it writes only when is-link is
                    // still on the element.
                    if (exportInternalLinkReferences)
                    {
                        this.AddInternalLinkReferences(xmlTextNode);
                    }

                    return true;
                }
            }
            catch (Exception)
            {
            }

            // Gives false when the node or its owner document is null, or when anything throws.
            return false;
        }

        private void AddInternalLinkReferences(XmlNode node)
        {
            if (node == null)
            {
                return;
            }

            // Only the flat IDs are written; per-token IDs are never stored in XML.
            if (node.Attributes.GetNamedItem(Base.TextCell.XmlTags.isLink) == null)
            {
                return;
            }

            if (this.m_LinkReferences == null)
            {
                return;
            }

            node.AddAttribute(Base.TextCell.XmlTags.linkReferences, this.GetLinkReferencesAsString());
        }

        protected override void LoadContent(XmlNode collectionNode)
        {
            try
            {
                XmlNode subNode = collectionNode.SelectSingleNode(Base.TextCell.XmlTags.text);

                if (subNode == null)
                {
                    return;
                }

                // Whitespace-only text leaves Content as it was. Otherwise the untrimmed inner
                // text is stored.
                if (!string.IsNullOrEmpty(subNode.InnerText.Trim()))
                {
                    Content = subNode.InnerText;
                }

                LoadStyles(subNode);
                // Link IDs are read last and only taken when IsLink is true at that point.
                this.LoadInternalLinkReferences(subNode);
            }
            catch (Exception)
            {
            }
        }

        private void LoadInternalLinkReferences(XmlNode node)
        {
            if (!this.IsLink)
            {
                return;
            }

            string references = node.GetAttributeAsString(Base.TextCell.XmlTags.linkReferences, "");

            if (string.IsNullOrEmpty(references))
            {
                return;
            }

            // Splits on single spaces and replaces the whole flat array. A token that fails to
            // parse, including an empty one from a double space, stays 0. Example: "5 x 12" gives
            // [5, 0, 12].
            string[] tokens = references.Split(new char[] { ' ' });
            m_LinkReferences = new long[tokens.Length];

            for (int i = 0; i < tokens.Length; i++)
            {
                long objectID;

                if (Int64.TryParse(tokens[i], NumberStyles.Number,
                                CultureInfo.InvariantCulture, out objectID))
                {
                    m_LinkReferences[i] = objectID;
                }
            }
        }

        /// <summary>
        /// Walks the string by code point, stepping two chars over a surrogate pair. A lone
        /// surrogate makes char.ConvertToUtf32 throw, and the result is then false.
        /// </summary>
        private bool IsAnyCharacterRightToLeft(string s)
        {
            if (string.IsNullOrEmpty(s))
                return false;

            try
            {
                int i = 0;

                while (i < s.Length)
                {
                    int codePoint = char.ConvertToUtf32(s, i);

                    if (IsCharacterRightToLeft(codePoint))
                        return true;

                    i += char.IsSurrogatePair(s, i) ? 2 : 1;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        private bool IsCharacterRightToLeft(int codePoint)
        {
            bool rc = false;

            // Code points outside the outer bounds return false at once. Inside them, the check
            // splits into two branches and returns true only for the listed values and ranges.
            if ((1470 <= codePoint) && (codePoint <= 68479))
            {
                if (codePoint <= 2142)
                {
                    if (codePoint == 1470) { rc = true; }
                    else if (codePoint == 1472) { rc = true; }
                    else if (codePoint == 1475) { rc = true; }
                    else if (codePoint == 1478) { rc = true; }
                    else if ((1488 <= codePoint) && (codePoint <= 1514)) { rc = true; }  // Alphabet Letters
                    else if ((1520 <= codePoint) && (codePoint <= 1524)) { rc = true; }  // Ligatures
                    else if (codePoint == 1544) { rc = true; }
                    else if (codePoint == 1547) { rc = true; }
                    else if (codePoint == 1549) { rc = true; }
                    else if (codePoint == 1563) { rc = true; } //  ARABIC SEMICOLON             
                    else if ((1566 <= codePoint) && (codePoint <= 1610)) { rc = true; }  // Alphabet Letters
                    else if ((1645 <= codePoint) && (codePoint <= 1647)) { rc = true; }
                    else if ((1649 <= codePoint) && (codePoint <= 1749)) { rc = true; }  // Alphabet Letters
                    else if ((1765 <= codePoint) && (codePoint <= 1766)) { rc = true; }
                    else if ((1774 <= codePoint) && (codePoint <= 1775)) { rc = true; }
                    else if ((1786 <= codePoint) && (codePoint <= 1805)) { rc = true; }
                    else if (codePoint == 1808) { rc = true; }
                    else if ((1810 <= codePoint) && (codePoint <= 1839)) { rc = true; }  // Syriac Characters
                    else if ((1869 <= codePoint) && (codePoint <= 1957)) { rc = true; }
                    else if (codePoint == 1969) { rc = true; }
                    else if ((1984 <= codePoint) && (codePoint <= 2026)) { rc = true; }  // N'Ko Characters
                    else if ((2036 <= codePoint) && (codePoint <= 2037)) { rc = true; }  // Modifiers
                    else if (codePoint == 2042) { rc = true; } //  NKO LAJANYALAN               
                    else if ((2048 <= codePoint) && (codePoint <= 2069)) { rc = true; }  // Samaritan Characters
                    else if (codePoint == 2074) { rc = true; }
                    else if (codePoint == 2084) { rc = true; }
                    else if (codePoint == 2088) { rc = true; }
                    else if ((2096 <= codePoint) && (codePoint <= 2110)) { rc = true; }  // Samaritan Characters
                    else if ((2112 <= codePoint) && (codePoint <= 2136)) { rc = true; }  // Mandaic Characters
                    else if (codePoint == 2142) { rc = true; }
                }
                else
                {
                    if (codePoint == 8207) { rc = true; } //  Right-To-Left Mark
                    else if (64285 <= codePoint)
                    {
                        if (codePoint == 64285) { rc = true; } //  HEBREW LETTER YOD WITH HIRIQ
                        else if ((64287 <= codePoint) && (codePoint <= 64296)) { rc = true; }  // Ligatures
                        else if ((64298 <= codePoint) && (codePoint <= 64310)) { rc = true; }  // Ligatures
                        else if ((64312 <= codePoint) && (codePoint <= 64316)) { rc = true; }  // Ligatures
                        else if (codePoint == 64318) { rc = true; }
                        else if ((64320 <= codePoint) && (codePoint <= 64321)) { rc = true; }  // Ligatures
                        else if ((64323 <= codePoint) && (codePoint <= 64324)) { rc = true; }  // Ligatures
                        else if ((64326 <= codePoint) && (codePoint <= 64449)) { rc = true; }  // Ligatures
                        else if ((64467 <= codePoint) && (codePoint <= 64829)) { rc = true; }  // Ligatures
                        else if ((64848 <= codePoint) && (codePoint <= 64911)) { rc = true; }  // Ligatures
                        else if ((64914 <= codePoint) && (codePoint <= 64967)) { rc = true; }  // Ligatures
                        else if ((65008 <= codePoint) && (codePoint <= 65020)) { rc = true; }  // Ligatures
                        else if ((65136 <= codePoint) && (codePoint <= 65140)) { rc = true; }  // Ligatures
                        else if ((65142 <= codePoint) && (codePoint <= 65276)) { rc = true; }  // Ligatures
                        else if ((67584 <= codePoint) && (codePoint <= 67589)) { rc = true; }
                        else if (codePoint == 67592) { rc = true; }
                        else if ((67594 <= codePoint) && (codePoint <= 67637)) { rc = true; }
                        else if ((67639 <= codePoint) && (codePoint <= 67640)) { rc = true; }
                        else if (codePoint == 67644) { rc = true; }
                        else if ((67647 <= codePoint) && (codePoint <= 67669)) { rc = true; }
                        else if ((67671 <= codePoint) && (codePoint <= 67679)) { rc = true; }
                        else if ((67840 <= codePoint) && (codePoint <= 67867)) { rc = true; }
                        else if ((67872 <= codePoint) && (codePoint <= 67897)) { rc = true; }
                        else if (codePoint == 67903) { rc = true; }
                        else if (codePoint == 68096) { rc = true; } //  KHAROSHTHI LETTER A      
                        else if ((68112 <= codePoint) && (codePoint <= 68115)) { rc = true; }  // Kharoshthi Characters
                        else if ((68117 <= codePoint) && (codePoint <= 68119)) { rc = true; }  // Kharoshthi Characters
                        else if ((68121 <= codePoint) && (codePoint <= 68147)) { rc = true; }  // Kharoshthi Characters
                        else if ((68160 <= codePoint) && (codePoint <= 68167)) { rc = true; }
                        else if ((68176 <= codePoint) && (codePoint <= 68184)) { rc = true; }  // Kharoshthi Characters
                        else if ((68192 <= codePoint) && (codePoint <= 68223)) { rc = true; }  // Old South Arabian Characters
                        else if ((68352 <= codePoint) && (codePoint <= 68405)) { rc = true; }
                        else if ((68416 <= codePoint) && (codePoint <= 68437)) { rc = true; }
                        else if ((68440 <= codePoint) && (codePoint <= 68466)) { rc = true; }
                        else if ((68472 <= codePoint) && (codePoint <= 68479)) { rc = true; }
                    }
                }
            }

            return rc;
        }

        // ---

        public override void Accept(ITableVisitor visitor)
        {
            // Calls the visitor with this typed as TextCell, so the Visit overload for text cells
            // is picked at compile time.
            visitor.Visit(this);
        }
    }
}
