using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Text;
using ValdeVan.Common;
using System.Globalization;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Represents a main cell which only holds text (no picture on the background)
    /// </summary>
    public class TextCell : CellBase
    {
        #region Private Members

        /// <summary>
        /// Holds the references that point to any attribute-, or child- object that we may have
        /// </summary>
        private long[] m_ContentReferences;

        /// <summary>
        /// Holds the upper reference descriptors for multiple lines (used when cell content is a "range")
        /// </summary>
        private long[][] m_SubContentReferences;

        /// <summary>
        /// Holds the xml tags for this module
        /// </summary>
        protected static class XmlTags
        {
            public static string text = "text";
            public static string isLink = "is-link";
            public static string linkRefs = "link-refs";
        }

        #endregion Private Members

        /// <summary>
        /// Informs about whether at least one non-zero link reference is set for this cell or not
        /// </summary>
        public bool hasNonNullLinkReference
        {
            get
            {
                // if array not created
                if (m_ContentReferences == null)
                {
                    return false;
                }

                // try to find valid link reference
                for (int iIndex = 0; iIndex < m_ContentReferences.Length; iIndex++)
                {
                    // Only strictly positive values count as links; 0 and negative entries are
                    // treated as empty slots.
                    if (m_ContentReferences[iIndex] > 0)
                    {
                        return true;
                    }
                }

                // no non-null link reference found
                return false;
            }
        }

        #region Construction

        /// <summary> Constructor for a new text cell </summary>
        public TextCell()
        {
        }
        /// <summary> Copy constructor for the current instance </summary>
        protected TextCell(TextCell copy) :
            base((CellBase)copy)
        {
            // copy content references
            if (copy.m_ContentReferences != null)
            {
                // create a new array for the item
                int iLength = copy.m_ContentReferences.Length;
                m_ContentReferences = new long[iLength];

                // copy the content of the array
                Array.Copy(copy.m_ContentReferences, m_ContentReferences, iLength);
            }

            // copy the sub content references
            if (copy.m_SubContentReferences != null)
            {
                int iIndex;

                // create a new array for the reference entries
                int iCount = copy.m_SubContentReferences.Length;
                m_SubContentReferences = new long[iCount][];

                // copy the sub arrays with its content
                for (iIndex = 0; iIndex < iCount; iIndex++)
                {
                    // copy the sub array
                    if (copy.m_SubContentReferences[iIndex] != null)
                    {
                        // create a new sub array for the item
                        int iLength = copy.m_SubContentReferences[iIndex].Length;
                        m_SubContentReferences[iIndex] = new long[iLength];

                        // copy the content of the sub array
                        Array.Copy(copy.m_SubContentReferences[iIndex], m_SubContentReferences[iIndex], iLength);
                    }
                }
            }
        }

        #endregion Construction

        #region Public Methods

        /// <returns> create a copy of this instance </returns>
        public override CellBase CreateCopy()
        {
            return new TextCell(this);
        }

        /// <returns> return a copy of the the cell's content </returns>
        public override object CopyContent()
        {
            return (string)Content;
        }

        /// <summary> Set a reference to the specified index </summary>
        public void SetLinkReference(int index, long linkReference)
        {
            // Indices above 100 are dropped without notice, so a cell never holds more than 101
            // references per row; any exception is swallowed and the reference is lost.
            try
            {
                // not too large indices to save memory
                if (index < 0 || index > 100)
                {
                    return;
                }

                // add more space if needed
                if (m_ContentReferences == null || m_ContentReferences.Length < (index + 1))
                {
                    Array.Resize(ref m_ContentReferences, index + 1);
                }

                // set the specified reference at the specified index
                m_ContentReferences[index] = linkReference;
            }
            catch (Exception)
            {
            }
        }

        /// <summary> Set a reference to the specified index </summary>
        public void SetLinkReference(int lineIndex, int tokenIndex, long linkReference)
        {
            // Both indices are capped at 100, so a cell keeps at most 101 lines of 101 tokens
            // each.
            try
            {
                // not too large indices to save memory
                if (lineIndex < 0 || lineIndex > 100)
                {
                    return;
                }
                if (tokenIndex < 0 || tokenIndex > 100)
                {
                    return;
                }

                // check array ranges
                if (m_SubContentReferences == null || m_SubContentReferences.Length < (lineIndex + 1))
                {
                    // Growing the outer array copies the old row references across rather than
                    // their contents, so existing rows keep their identity.
                    long[][] newReferenceLines = new long[lineIndex + 1][];
                    if (m_SubContentReferences != null)
                    {
                        for (int iIndex = 0; iIndex < m_SubContentReferences.Length; iIndex++)
                        {
                            newReferenceLines[iIndex] = m_SubContentReferences[iIndex];
                        }
                    }
                    newReferenceLines[lineIndex] = new long[tokenIndex + 1];
                    // The new outer array is sized lineIndex + 1, so any line rows past the old
                    // length stay null until a reference is set on them.
                    m_SubContentReferences = newReferenceLines;
                }
                if (m_SubContentReferences[lineIndex] == null || m_SubContentReferences[lineIndex].Length < (tokenIndex + 1))
                {
                    // Array.Resize on a null element creates a fresh array, so a line row left
                    // null by an earlier growth is filled here too.
                    Array.Resize(ref m_SubContentReferences[lineIndex], tokenIndex + 1);
                }

                // set the specified reference at the specified index
                m_SubContentReferences[lineIndex][tokenIndex] = linkReference;
            }
            catch (Exception)
            {
            }
        }

        /// <summary> Resets all references in this cell </summary>
        public void ResetLinkReferences()
        {
            // Only the flat references are cleared; per-line references in m_SubContentReferences
            // survive a reset.
            m_ContentReferences = null;
        }

        /// <summary> get a reference at the specified index </summary>
        public long GetLinkReference(int index)
        {
            try
            {
                // return the entry
                if (index >= 0 && m_ContentReferences != null && index < m_ContentReferences.Length)
                {
                    return m_ContentReferences[index];
                }
            }
            catch (Exception)
            {
            }

            // unresolved result
            return -1;
        }

        /// <summary> get a reference at the specified index </summary>
        public long GetLinkReference(int lineIndex, int tokenIndex)
        {
            try
            {
                // check indexes
                if (lineIndex < 0 || tokenIndex < 0)
                {
                    return -1;
                }

                // no entries at all?
                if (m_SubContentReferences == null)
                {
                    return -1;
                }

                // return the entry
                if (lineIndex < m_SubContentReferences.Length &&
                     m_SubContentReferences[lineIndex] != null &&
                     tokenIndex < m_SubContentReferences[lineIndex].Length)
                {
                    return m_SubContentReferences[lineIndex][tokenIndex];
                }
            }
            catch (Exception)
            {
            }

            // unresolved result
            return -1;
        }

        /// <summary> Return all references </summary>
        public long[] GetAllLinkReferences()
        {
            // Returns the live array and not a copy, so a caller that writes into it changes this
            // cell; it is null when no reference was ever set.
            return m_ContentReferences;
        }

        /// <summary> Return all references for a specified line of cell content</summary>
        public long[] GetAllLinkReferences(int lineIndex)
        {
            if (m_SubContentReferences == null)
            {
                return new long[0];
            }
            if (lineIndex < 0)
            {
                return new long[0];
            }
            if (lineIndex >= m_SubContentReferences.Length)
            {
                return new long[0];
            }
            // A line inside the range may still hold a null row, so callers must check for null as
            // well as for an empty array.
            return m_SubContentReferences[lineIndex];
        }

        /// <summary> Return a string representation of all references or null if there was an unexpected exception</summary>
        public string GetLinkReferencesAsString()
        {
            try
            {
                if (m_ContentReferences == null)
                {
                    return null;
                }

                // Invariant culture keeps the digits free of locale group separators, so
                // LoadLinkReferences can parse the text back, for example {12, 0, 7} gives "12 0
                // 7".
                return String.Join(" ", Array.ConvertAll(
                    m_ContentReferences,
                        (x) => { return x.ToString(CultureInfo.InvariantCulture); }));
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary> Return true if the content of this node is equal </summary>
        public override bool IsEqualTo(CellBase other, bool checkPosition = true)
        {
            try
            {
                // try a type-based comparison
                TextCell otherTextCell = other as TextCell;
                if (otherTextCell == null)
                {
                    return false;
                }

                // the same instance always returns true
                if (otherTextCell == this)
                {
                    return true;
                }

                // check contents references
                if (m_ContentReferences == null && otherTextCell.m_ContentReferences != null)
                {
                    return false;
                }
                if (m_ContentReferences != null && otherTextCell.m_ContentReferences == null)
                {
                    return false;
                }
                // Both arrays are known to be non-null here because the two checks above return
                // when only one side is null.
                if (m_ContentReferences != null)
                {
                    if (m_ContentReferences.Length != otherTextCell.m_ContentReferences.Length)
                    {
                        return false;
                    }
                    for (int iIndex = 0; iIndex < m_ContentReferences.Length; iIndex++)
                    {
                        if (m_ContentReferences[iIndex] != otherTextCell.m_ContentReferences[iIndex])
                        {
                            return false;
                        }
                    }
                }

                // check sub references

                if (m_SubContentReferences == null && otherTextCell.m_SubContentReferences != null)
                {
                    return false;
                }
                if (m_SubContentReferences != null && otherTextCell.m_SubContentReferences == null)
                {
                    return false;
                }
                if (m_SubContentReferences != null)
                {
                    if (m_SubContentReferences.Length != otherTextCell.m_SubContentReferences.Length)
                    {
                        return false;
                    }
                    for (int iIndex = 0; iIndex < m_SubContentReferences.Length; iIndex++)
                    {
                        // major ones
                        if (m_SubContentReferences[iIndex] == null && otherTextCell.m_SubContentReferences[iIndex] != null)
                        {
                            return false;
                        }
                        if (m_SubContentReferences[iIndex] != null && otherTextCell.m_SubContentReferences[iIndex] == null)
                        {
                            return false;
                        }

                        // content
                        if (m_SubContentReferences[iIndex] != null)
                        {
                            if (m_SubContentReferences[iIndex].Length != otherTextCell.m_SubContentReferences[iIndex].Length)
                            {
                                return false;
                            }
                            for (int jIndex = 0; jIndex < m_SubContentReferences[iIndex].Length; jIndex++)
                            {
                                if (m_SubContentReferences[iIndex][jIndex] != otherTextCell.m_SubContentReferences[iIndex][jIndex])
                                {
                                    return false;
                                }
                            }
                        }

                    }
                }

                // return whether the parent class instance thinks them as being equal or not
                return base.IsEqualTo(otherTextCell, checkPosition);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary> Determine the effective cell content </summary>
        public string[] DetermineEffectiveCellContent(ValdeVan.Common.ExportLinkReferencesResolver referencesResolver, IContentTranslator translator, bool keepUnresolvedLinkRefs)
        {
            // not applicable if no string content
            string inputString = Content as string;
            if (inputString == null)
            {
                return new string[0];
            }

            // empty string
            if (string.IsNullOrEmpty(inputString))
            {
                return new string[] { "" };
            }

            try
            {
                // split incoming string by newlines
                string[] result = inputString.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                // go through all tokens of the incoming string
                for (int iIndex = 0; iIndex < result.Length; iIndex++)
                {
                    // continue if empty
                    if (string.IsNullOrEmpty(result[iIndex]))
                    {
                        // Empty lines keep their slot, so line indices still line up with
                        // m_SubContentReferences.
                        continue;
                    }

                    // link case
                    if (IsLink)
                    {
                        // try to resolve links for resolver case
                        if (referencesResolver != null)
                        {
                            // try to determine line-specific or cell link references
                            long[] lRefs = GetAllLinkReferences(iIndex);
                            // The per-line references take priority; the flat reference at the
                            // same index is the fallback, and it yields -1 when nothing is stored.
                            if (lRefs == null || lRefs.Length == 0)
                            {
                                lRefs = new long[] { GetLinkReference(iIndex) };
                            }

                            // determine the resolved link reference
                            bool resolved;
                            var newString = referencesResolver.ResolveAttributeLink(result[iIndex], lRefs, out resolved);

                            // resolved string versus direct link
                            if (!resolved && keepUnresolvedLinkRefs)
                            {
                                result[iIndex] = "<" + result[iIndex] + ">";
                            }
                            else
                            {
                                // translate the resolved object
                                if (translator != null)
                                {
                                    newString = translator.Translate(newString);
                                }
                                result[iIndex] = newString;
                            }
                        }
                        else
                        {
                            // surpress the link-part entirely
                            if (result[iIndex].StartsWith("\"") && result[iIndex].EndsWith("\""))
                            {
                                result[iIndex] = result[iIndex].Substring(1, result[iIndex].Length - 2);
                            }
                            else
                            {
                                result[iIndex] = "<" + result[iIndex] + ">";
                            }
                        }
                    }
                    // no link case
                    else
                    {
                        // still translate text
                        if (translator != null)
                        {
                            result[iIndex] = translator.Translate(result[iIndex]);
                        }
                    }
                }
                // return resulting effective content
                return result;
            }
            catch (Exception)
            {
            }
            // Any failure during resolution gives an empty array, not the partially processed
            // lines.
            return new string[0];
        }

        /// <summary> Estimate the height of the contents these cell will draw in the future, i.e. the area the will bee needed if we draw it from top to bottom</summary>
        public int EstimateHeightOfContents()
        {
            try
            {
                // no content
                string stringContent = Content as string;
                if (string.IsNullOrWhiteSpace(stringContent))
                {
                    // A height of 1 stands for "no measurable content", not a pixel count.
                    return 1;
                }

                // ensure there is a effective style
                CellStyle effectiveCellStyle = GetEffectiveCellStyle();
                if (effectiveCellStyle == null)
                {
                    return 1;
                }

                // split content into lines
                string[] splittedContentLines = stringContent.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                // only one line and no wrapMode
                if (splittedContentLines != null && splittedContentLines.Length == 1 && !effectiveCellStyle.TextWrapMode)
                {
                    return 1;
                }

                // estimated usable cell width
                double estimatedCellWidth = Width - 1d - (Padding != null ? Padding.Left + Padding.Right : 0d);

                // create a dummy bitmap
                using (Bitmap dummyBitmap = new Bitmap(1, 1))
                {
                    // calc number of expected lines
                    using (Graphics dummyGraphics = Graphics.FromImage(dummyBitmap))
                    {
                        // create a high-quality graphics context
                        dummyGraphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

                        // determine the font
                        double fontSize = dummyGraphics != null ? (effectiveCellStyle.FontSize * 100 / (dummyGraphics.DpiY > 0 ? dummyGraphics.DpiY : dummyGraphics.DpiX)) : effectiveCellStyle.FontSize;
                        using (Font font = new Font(effectiveCellStyle.FontFamily, (float)(fontSize), effectiveCellStyle.FontStyle))
                        {
                            // init
                            int numLines = 0;
                            int approxMaxLineHeight = 0;
                            foreach (var contentLine in splittedContentLines)
                            {
                                //measure current line
                                var size = dummyGraphics.MeasureString(contentLine, font);
                                // Every line is counted at the tallest line height seen, so the
                                // result is the line count times the largest height.
                                approxMaxLineHeight = Math.Max(approxMaxLineHeight, (int)Math.Ceiling(size.Height));

                                // can handle
                                if (effectiveCellStyle.TextWrapMode)
                                {
                                    // line-text
                                    if (size.Width < Math.Abs(estimatedCellWidth))
                                    {
                                        numLines++;
                                        continue;
                                    }

                                    // split-text
                                    String strTemp = contentLine;
                                    while (strTemp.Length > 0)
                                    {
                                        // The wrap works one character at a time: it moves
                                        // characters from strTemp into strLine until the width
                                        // reaches the limit or the text runs out.
                                        String strLine = strTemp.Substring(0, 1);
                                        strTemp = strTemp.Substring(1);
                                        int posOfLastBlank = -1;
                                        int iCntTestedBlanks = 0;
                                        while (true)
                                        {
                                            string strToMeasure = strLine;

                                            // Measure string.
                                            size = dummyGraphics.MeasureString(strToMeasure, font);

                                            // Check size.
                                            if ((size.Width >= Math.Abs(estimatedCellWidth)) || strTemp.Length < 1)
                                            {
                                                // On overflow it breaks at the last blank and pushes
                                                // the rest back into strTemp. posOfLastBlank counts
                                                // only the characters added after the first one, so
                                                // strLine.Substring(0, posOfLastBlank) also cuts off
                                                // the blank itself.
                                                if (posOfLastBlank > 0 && strTemp.Length > 0)
                                                {
                                                    strTemp = strLine.Substring(posOfLastBlank + 1) + strTemp;
                                                    strLine = strLine.Substring(0, posOfLastBlank);
                                                    posOfLastBlank = -1;
                                                }

                                                // Add line to line out collection
                                                numLines++;
                                                break;
                                            }
                                            else
                                            {
                                                String addLetter = strTemp.Substring(0, 1);
                                                strLine = strLine + addLetter;
                                                strTemp = strTemp.Substring(1);
                                                iCntTestedBlanks++;
                                                if (addLetter == " ")
                                                {
                                                    posOfLastBlank = iCntTestedBlanks;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    numLines++;
                                }
                            }

                            // result
                            return numLines * approxMaxLineHeight;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // default behavior
            return 1;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary> Appends the content to the specified node </summary> 
        protected override bool AppendContent(XmlNode node, bool exportInternalLinkReferences)
        {
            try
            {
                if (node != null && node.OwnerDocument != null)
                {
                    // Append text as own element because we can use it
                    // for special char support as well
                    // See: http://www.w3.org/TR/xml/#sec-entexpand
                    XmlElement xmlText = node.OwnerDocument.CreateElement(XmlTags.text);
                    AddStyles(xmlText);
                    node.AppendChild(xmlText);

                    // fill contents
                    string contents = Content as string ?? "";
                    {
                        // Text is written only when the cell has no background image; the text
                        // element itself is always added.
                        if (this.BackgroundImage == null && contents != null)
                        {
                            XmlText textnode = node.OwnerDocument.CreateTextNode(contents);
                            xmlText.AppendChild(textnode);

                            // remove isLink flag if content is empty
                            if (string.IsNullOrEmpty(contents) && IsLink)
                            {
                                xmlText.Attributes.RemoveNamedItem(XmlTags.isLink);
                            }
                        }
                    }

                    // add link refs if wanted and it makes sense to do so
                    if (exportInternalLinkReferences)
                    {
                        AppendLinkReferences(xmlText);
                    }

                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary> Appends link references to the content </summary> 
        private void AppendLinkReferences(XmlNode node)
        {
            // do not continue in some cases
            if (node == null)
            {
                return;
            }
            
            // by policy, the link flag is handled in this place
            if (node.Attributes.GetNamedItem(XmlTags.isLink) == null)
            {
                return;
            }

            // check if link refs not yet created
            if (m_ContentReferences == null)
            {
                return;
            }

            // set the new content
            node.AddAttribute(XmlTags.linkRefs, GetLinkReferencesAsString());
        }
        /// <summary> Loads the content from the specified node </summary>
        protected override void LoadContent(XmlNode node)
        {
            try
            {
                XmlNode xmlText = node.SelectSingleNode(XmlTags.text);
                if (xmlText == null)
                {
                    return;
                }

                // text
                if (!string.IsNullOrEmpty(xmlText.InnerText.Trim()))
                {
                    // set the content
                    Content = xmlText.InnerText;
                }

                // styles
                LoadStyles(xmlText);

                // load link references
                LoadLinkReferences(xmlText);
            }
            catch (Exception)
            {
            }
        }

        /// <summary> Load link references from the node </summary>
        private void LoadLinkReferences(XmlNode node)
        {
            // do not continue in some cases
            if (!IsLink)
            {
                return;
            }

            // read node content
            var newValue = node.GetAttributeAsString(XmlTags.linkRefs, "");
            if (string.IsNullOrEmpty(newValue))
            {
                return;
            }

            // split received string
            var splitted = newValue.Split(' ');

            // initialize internal link  references array
            m_ContentReferences = new long[splitted.Length];

            // transform all references from string to long
            for (int iIndex = 0; iIndex < splitted.Length; iIndex++)
            {
                long value;
                // A token that does not parse leaves 0 in its slot, so the array length still
                // matches the token count.
                if (long.TryParse(splitted[iIndex], System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                {
                    m_ContentReferences[iIndex] = value;
                }
            }
        }
        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Yield true if string contents at least one character that is read from right to left
        /// </summary>
        private bool IsAnyCharacterRightToLeft(string s)
        {
            // empty string
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }

            // evaluate code points
            try
            {
                int i = 0;
                while (i < s.Length)
                {
                    // ConvertToUtf32 throws on a lone surrogate; the catch then reports false for
                    // the whole string.
                    int codePoint = Char.ConvertToUtf32(s, i);
                    if (IsCodePointRightToLeft(codePoint))
                    {
                        return true;
                    }

                    // Skip the other half of a surrogate pair if it was one
                    i += Char.IsSurrogatePair(s, i) ? 2 : 1;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Yield true if the specified Unicode character is read right-to-left. 
        /// Source: https://stackoverflow.com/questions/21400262/is-there-a-library-method-to-determine-if-a-unicode-character-is-left-to-right-o
        /// </summary>
        private bool IsCodePointRightToLeft(int codepoint)
        {
            bool result = false;

            // This outer range check skips the long test for most characters.
            if (codepoint >= 1470 && codepoint <= 68479)
            {
                if
                (
                codepoint == 1470 || codepoint == 1472 || codepoint == 1475
                || codepoint == 1478
                || codepoint >= 1488 && codepoint <= 1514
                || codepoint >= 1520 && codepoint <= 1524
                || codepoint == 1544
                || codepoint == 1547 || codepoint == 1549
                || codepoint == 1563
                || codepoint >= 1566 && codepoint <= 1610
                || codepoint >= 1645 && codepoint <= 1647
                || codepoint >= 1649 && codepoint <= 1749
                || codepoint >= 1765 && codepoint <= 1766
                || codepoint >= 1774 && codepoint <= 1775
                || codepoint >= 1786 && codepoint <= 1805
                || codepoint == 1808
                || codepoint >= 1810 && codepoint <= 1839
                || codepoint >= 1869 && codepoint <= 1957
                || codepoint == 1969
                || codepoint >= 1984 && codepoint <= 2026
                || codepoint >= 2036 && codepoint <= 2037
                || codepoint == 2042
                || codepoint >= 2048 && codepoint <= 2069
                || codepoint == 2074
                || codepoint == 2084
                || codepoint == 2088
                || codepoint >= 2096 && codepoint <= 2110
                || codepoint >= 2112 && codepoint <= 2136
                || codepoint == 2142
                || codepoint == 8207
                || codepoint == 64285
                || codepoint >= 64287 && codepoint <= 64296
                || codepoint >= 64298 && codepoint <= 64310
                || codepoint >= 64312 && codepoint <= 64316
                || codepoint == 64318
                || codepoint >= 64320 && codepoint <= 64321
                || codepoint >= 64323 && codepoint <= 64324
                || codepoint >= 64326 && codepoint <= 64449
                || codepoint >= 64467 && codepoint <= 64829
                || codepoint >= 64848 && codepoint <= 64911
                || codepoint >= 64914 && codepoint <= 64967
                || codepoint >= 65008 && codepoint <= 65020
                || codepoint >= 65136 && codepoint <= 65140
                || codepoint >= 65142 && codepoint <= 65276
                || codepoint >= 67584 && codepoint <= 67589
                || codepoint == 67592
                || codepoint >= 67594 && codepoint <= 67637
                || codepoint >= 67639 && codepoint <= 67640
                || codepoint == 67644
                || codepoint >= 67647 && codepoint <= 67669
                || codepoint >= 67671 && codepoint <= 67679
                || codepoint >= 67840 && codepoint <= 67867
                || codepoint >= 67872 && codepoint <= 67897
                || codepoint == 67903
                || codepoint == 68096
                || codepoint >= 68112 && codepoint <= 68115
                || codepoint >= 68117 && codepoint <= 68119
                || codepoint >= 68121 && codepoint <= 68147
                || codepoint >= 68160 && codepoint <= 68167
                || codepoint >= 68176 && codepoint <= 68184
                || codepoint >= 68192 && codepoint <= 68223
                || codepoint >= 68352 && codepoint <= 68405
                || codepoint >= 68416 && codepoint <= 68437
                || codepoint >= 68440 && codepoint <= 68466
                || codepoint >= 68472 && codepoint <= 68479
                )
                    result = true;
            }
            return result;
        }

        #endregion Private Methods

        #region Double Dispatch

        // no special handling for double dispatch implemented
        public override void Accept(BaseVisitor visitor)
        {
            // This calls the visitor overload for TextCell.
            visitor.Visit(this);
        }

        #endregion Double Dispatch
    }
}
