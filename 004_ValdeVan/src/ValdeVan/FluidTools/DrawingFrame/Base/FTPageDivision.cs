/*
 * Holds the settings of a page division: spacing dimension and unit, an optional fixed count of
 * parts, the numbering scheme and first label, label order, computed tab-stop positions, and the
 * label font. Property setters raise change notifications through SetField, while Clear, Set, Load
 * and ConvertDimensionToNewUnit write fields directly and raise at most one notification each. Tab
 * stops are derived lazily: changing Dimension or FixedNumber discards them, and the next
 * UpdateTabStops either recalculates them for a start and end position or rescales the existing
 * ones to fit. Save and Load carry the settings as attributes of one XML element, and changing
 * NumberingScheme rewrites FirstItem into the new scheme.
 */
using ValdeVan.Common.Extensions;
using GalriVia;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    public partial class FTPageDivision : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Created with the Clear defaults; Load reads its property values as fallbacks for
        /// attributes missing from the XML.
        /// </summary>
        public static readonly FTPageDivision Default = new FTPageDivision();

        /// <summary>
        /// Attribute names used by Save and Load; the last three are the values written for the
        /// numbering-scheme attribute, not attribute names.
        /// </summary>
        private static class XmlTags
        {
            public const string Dimension            = "dimension";
            public const string Unit                 = "unit";
            public const string FixedNumber          = "fixed-number";
            public const string NumberingScheme      = "numbering-scheme";
            public const string FirstItem            = "first-item";
            public const string IsDescendingOrder    = "descending-order";
            public const string TabStops             = "tab-stops";
            public const string FontFamily           = "font";
            public const string FontHeight           = "height";

            public const string UpperLetters = "capital-letters";
            public const string LowerLetters = "lower-letters";
            public const string Numbers = "numbers";
        }

        #region Attributes
        
        /// <summary>
        /// Spacing between tab stops in m_Unit; in this class it sets the tab-stop step when
        /// m_FixedNumber is 0.
        /// </summary>
        private double m_Dimension;
        private FTUnitLength m_Unit;
        private int m_FixedNumber;
        private PageDivisionData.DividerCountMode m_NumberingScheme;
        /// <summary>
        /// Starting label in the form of m_NumberingScheme, such as "1", "a" or "A";
        /// AdjustFirstItem keeps it in step when the scheme changes.
        /// </summary>
        private string m_FirstItem;
        private bool m_IsDescendingOrder;
        /// <summary>
        /// Positions running from the range start to its end as produced by CalculateTabStops or
        /// UpdateTabStops; null makes the next UpdateTabStops build them afresh.
        /// </summary>
        private double[] m_TabStops;
        private string m_FontFamily;
        private string m_FontHeight;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// Clearing the tab-stop field forces the next UpdateTabStops to recalculate with the new
        /// spacing; this happens even when the value is unchanged and raises no TabStops
        /// notification.
        /// </summary>
        public double Dimension { get { return m_Dimension; } set { m_TabStops = null; SetField(ref m_Dimension, value); } }
        /// <summary>
        /// Spacing converted to pixels from the current unit; CalculateTabStops uses it as the step
        /// between stops.
        /// </summary>
        public double DimensionInPX { get { return FTConvert.Value2PX(m_Dimension, m_Unit); } }
        public FTUnitLength Unit { get { return m_Unit; } set { SetField(ref m_Unit, value); } }

        public int FixedNumber { get { return m_FixedNumber; } set { m_TabStops = null; SetField(ref m_FixedNumber, value); } }

        /// <summary>
        /// AdjustFirstItem must run before SetField: it compares against the old scheme still in
        /// the field and would return early if the new value were already stored. FirstItem is
        /// rewritten through its field, so only NumberingScheme is notified.
        /// </summary>
        public PageDivisionData.DividerCountMode NumberingScheme { get { return m_NumberingScheme; } set { AdjustFirstItem(value); SetField(ref m_NumberingScheme, value); } }

        public string FirstItem { get { return m_FirstItem; } set { SetField(ref m_FirstItem, value); } }

        public bool IsDescendingOrder { get { return m_IsDescendingOrder; } set { SetField(ref m_IsDescendingOrder, value); } }

        public double[] TabStops { get { return m_TabStops; } set { SetField(ref m_TabStops, value); } }

        public string FontFamily { get { return m_FontFamily; } set { SetField(ref m_FontFamily, value); } }
        public string FontHeight { get { return m_FontHeight; } set { SetField(ref m_FontHeight, value); } }

        #endregion Properties

        public FTPageDivision()
        {
            Clear();
        }

        /// <summary>
        /// Resets every field through the fields themselves, so no notifications fire: 50 mm
        /// spacing, no fixed count, numbers starting at "1" in ascending order, no tab stops, Arial
        /// at 55%.
        /// </summary>
        public void Clear()
        {
            m_Dimension = 50;
            m_Unit = FTUnitLength.Unit_mm;

            m_FixedNumber = 0;

            m_NumberingScheme = PageDivisionData.DividerCountMode.Number;

            m_FirstItem = "1";
            m_IsDescendingOrder = false;
            m_TabStops = null;

            m_FontFamily = "Arial";
            m_FontHeight = "55%";
        }

        /// <summary>
        /// Writes all settings through the fields, skipping the tab-stop reset of Dimension and
        /// FixedNumber and the FirstItem conversion of NumberingScheme; only IsDescendingOrder goes
        /// through its property and can raise a notification.
        /// </summary>
        internal void Set(double dimension, FTUnitLength unit, int fixedNumber, PageDivisionData.DividerCountMode numberingScheme, string firstItem, bool isDescendingOrder, double[] tabStops, string fontFamily, string fontHeight)
        {
            m_Dimension = dimension;
            m_Unit = unit;
            m_FixedNumber = fixedNumber;
            m_NumberingScheme = numberingScheme;
            m_FirstItem = firstItem;
            IsDescendingOrder = isDescendingOrder;
            m_TabStops = tabStops;
            m_FontFamily = fontFamily;
            m_FontHeight = fontHeight;
        }

        /// <summary>
        /// Turns m_FontHeight into points. A trailing "%" scales the container height; a bare or
        /// "pt" value is taken as points and capped at the container height; either result is
        /// raised to minHeight. With container 20 and minimum 6, "55%" gives 11 and "30pt" gives
        /// 20. Empty, unparsable or otherwise suffixed text returns 10.
        /// </summary>
        public double GetFontHeightInPoint(double parentContainerHeightInPt, double minHeight)
        {
            try
            {
                if (!string.IsNullOrEmpty(m_FontHeight))
                {
                    string parseString = m_FontHeight;
                    // Stays true for absolute values and is cleared only for a percentage, so the
                    // true branch below handles points.
                    bool isPercentageHeightSpecified = true;
                    if (m_FontHeight.EndsWith("%"))
                    {
                        parseString = m_FontHeight.Substring(0, m_FontHeight.Length - 1);
                        isPercentageHeightSpecified = false;
                    }
                    else if (m_FontHeight.EndsWith("pt", StringComparison.OrdinalIgnoreCase))
                    {
                        parseString = m_FontHeight.Substring(0, m_FontHeight.Length - 2);
                        // Not doing anything for PT, just ignore
                    }

                    // Now try to parse the parseString
                    if (double.TryParse(parseString, NumberStyles.Number, CultureInfo.InvariantCulture, out double parsedHeight))
                    {
                        if (isPercentageHeightSpecified)
                        {
                            return Math.Max(Math.Min(parsedHeight, parentContainerHeightInPt), minHeight);
                        }
                        else
                        {
                            return Math.Max((parsedHeight / 100d) * parentContainerHeightInPt, minHeight);
                        }
                    }
                }
            }
            catch (Exception) { }

            return 10;     // default Div font height, if there is an error
        }

        /// <summary>
        /// Re-expresses Dimension in newUnit via FTConvert.Value2Value, optionally rounded to
        /// decimalsToKeep places; nothing happens when the unit is already newUnit or the
        /// conversion throws.
        /// </summary>
        public void ConvertDimensionToNewUnit(FTUnitLength newUnit, bool roundNewValues, int decimalsToKeep)
        {
            try
            {
                if (this.Unit == newUnit)
                {
                    return;
                }

                double newValue = FTConvert.Value2Value(this.Dimension, this.Unit, newUnit);
                
                if (roundNewValues)
                {
                    newValue = Math.Round(newValue, decimalsToKeep);
                }

                // Written to the field so existing tab stops are kept and no Dimension
                // notification fires; Unit is set only after the value was read in the old unit,
                // and its setter does notify.
                this.m_Dimension = newValue;
                this.Unit = newUnit;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Fits the tab stops to start..end. Without stops, or with FixedNumber 0, they are
        /// recalculated from scratch; otherwise the existing stops keep their relative positions
        /// and are stretched and shifted so the first lands on start.
        /// </summary>
        public void UpdateTabStops(double start, double end)
        {
            try
            {
                if (this.m_TabStops == null || this.FixedNumber == 0)
                {
                    this.m_TabStops = CalculateTabStops(start, end);
                }
                else
                {
                    // Rescaling needs a first and a last stop; a single stop is left as it is.
                    if (this.m_TabStops.Length < 2)
                    {
                        return;
                    }
                    double originalSpan = this.m_TabStops[this.m_TabStops.Length - 1] - this.m_TabStops[0];
                    double newSpan = end - start;
                    // Zero spans are replaced by 0.1 so the division below is never by zero.
                    if (originalSpan == 0)
                        originalSpan = 0.1;
                    if (newSpan == 0)
                        newSpan = 0.1;

                    double scalingFactor = 1;
                    bool allThreeSame = false;
                    // Spans within 0.01 of each other count as equal, in which case the stops are
                    // only shifted, keeping their exact gaps.
                    if (Math.Abs(originalSpan - newSpan) > 0.01)
                    {
                        scalingFactor = newSpan / originalSpan;
                    }
                    else
                    {
                        allThreeSame = true;
                    }

                    // True when start is within 0.01 of the old first stop; together with an equal
                    // span the stops already fit and are left alone.
                    bool startValueChanged = Math.Abs(start - this.m_TabStops[0]) < 0.01;
                    if (allThreeSame && startValueChanged)
                    {
                        return;
                    }

                    double[] newTabStops = new double[this.m_TabStops.Length];
                    newTabStops[0] = start;
                    for (int i = 1; i < this.m_TabStops.Length; i++)
                    {
                        if (allThreeSame)
                        {
                            newTabStops[i] = this.m_TabStops[i] - this.m_TabStops[0] + newTabStops[0];
                        }
                        else
                        {
                            // Example: stops [0, 50, 100] fitted to 10..210 give factor 2 and [10,
                            // 110, 210]; fitted to 20..120 the spans match and they shift to [20,
                            // 70, 120].
                            newTabStops[i] = (this.m_TabStops[i] - this.m_TabStops[0]) * scalingFactor + newTabStops[0];
                        }                        
                    }                    
                    this.m_TabStops = newTabStops;
                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Adds offset to a copy of each stop, leaving m_TabStops unchanged, and joins them with
        /// single spaces in invariant culture, so [0, 12.5] with offset 3 gives "3 15.5". Null tab
        /// stops or an error give an empty string.
        /// </summary>
        public string GetTabStopsInSpaceDelimitedString(double offset)
        {
            try
            {
                if (this.TabStops != null)
                {
                    double[] offsetTabStops = new double[m_TabStops.Length];
                    m_TabStops.CopyTo(offsetTabStops, 0);
                    for (int i = 0; i < offsetTabStops.Length; i++)
                    {
                        offsetTabStops[i] += offset;
                    }
                    return string.Join(" ", Array.ConvertAll(offsetTabStops, x => x.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                }
            }
            catch (Exception) {}
            return "";            
        }

        /// <summary>
        /// Builds an element named tagName carrying the settings as attributes and returns it
        /// without attaching it to doc. Tab stops are written with offset 0 and left out when null,
        /// and empty font values are left out. An exception stops writing, but the partly filled
        /// element is still returned.
        /// </summary>
        public System.Xml.XmlElement Save(System.Xml.XmlDocument doc, string tagName)
        {
            System.Xml.XmlElement dividerNode = doc.CreateElement(tagName);
            try
            {
                dividerNode.AddAttribute(XmlTags.Dimension, m_Dimension);
                dividerNode.AddAttribute(XmlTags.Unit, FTConvert.GetUnitLengthStr(m_Unit));

                dividerNode.AddAttribute(XmlTags.FixedNumber, m_FixedNumber);
                dividerNode.AddAttribute(XmlTags.NumberingScheme, ConvertNumberingSchemeToStr(m_NumberingScheme));

                dividerNode.AddAttribute(XmlTags.FirstItem, m_FirstItem);
                dividerNode.AddAttribute(XmlTags.IsDescendingOrder, m_IsDescendingOrder);

                if (m_TabStops != null)
                {
                    dividerNode.AddAttribute(XmlTags.TabStops, GetTabStopsInSpaceDelimitedString(0));
                }

                if (!string.IsNullOrEmpty(m_FontFamily)) dividerNode.AddAttribute(XmlTags.FontFamily, m_FontFamily);
                if (!string.IsNullOrEmpty(m_FontHeight)) dividerNode.AddAttribute(XmlTags.FontHeight, m_FontHeight);
            }
            catch (Exception) 
            {
            }

            return dividerNode;
        }

        /// <summary>
        /// Reads the child selected by tagName under drawingFrameDataNode and returns true; when no
        /// such child exists, false is returned and nothing changes. Fields are written directly,
        /// so no notifications fire and FirstItem is not converted. If an exception is thrown part
        /// way, the fields read so far keep their new values and false is returned.
        /// </summary>
        public bool Load(System.Xml.XmlNode drawingFrameDataNode, string tagName)
        {
            try
            {
                System.Xml.XmlNode dividerNode = drawingFrameDataNode.SelectSingleNode(tagName);
                if (dividerNode != null)
                {
                    m_Dimension = dividerNode.GetAttributeAsDouble(XmlTags.Dimension, (double)Default.Dimension);
                    m_Unit = FTConvert.GetFTUnitLength(dividerNode.GetAttributeAsString(XmlTags.Unit, ""));

                    m_FixedNumber = dividerNode.GetAttributeAsInt(XmlTags.FixedNumber, Default.FixedNumber);
                    m_NumberingScheme = ConvertStrToNumberingScheme(dividerNode.GetAttributeAsString(XmlTags.NumberingScheme, ""));

                    m_FirstItem = dividerNode.GetAttributeAsString(XmlTags.FirstItem, Default.FirstItem);
                    m_IsDescendingOrder = dividerNode.GetAttributeAsBool(XmlTags.IsDescendingOrder, Default.IsDescendingOrder);

                    string tabStopsInSpaceDelimitedString = dividerNode.GetAttributeAsString(XmlTags.TabStops, null);
                    // Missing or empty tab stops become null so the next UpdateTabStops
                    // recalculates them.
                    if (string.IsNullOrEmpty(tabStopsInSpaceDelimitedString))
                    {
                        m_TabStops = null;
                    }
                    else
                    {
                        m_TabStops = ExtractTabStops(tabStopsInSpaceDelimitedString.Trim());
                    }

                    string fontFamily = dividerNode.GetAttributeAsString(XmlTags.FontFamily, Default.FontFamily);
                    // An empty font value leaves the current font setting in place instead of
                    // clearing it.
                    if (!string.IsNullOrEmpty(fontFamily)) m_FontFamily = fontFamily;

                    string fontHeight = dividerNode.GetAttributeAsString(XmlTags.FontHeight, Default.FontHeight);
                    if (!string.IsNullOrEmpty(fontHeight)) m_FontHeight = fontHeight;

                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Any value other than the two letter schemes is saved as numbers, through the shared
        /// default label.
        /// </summary>
        private string ConvertNumberingSchemeToStr(PageDivisionData.DividerCountMode numberingScheme)
        {
            switch (numberingScheme)
            {
                default:
                case PageDivisionData.DividerCountMode.Number:
                    return XmlTags.Numbers;
                case PageDivisionData.DividerCountMode.LetterLower:
                    return XmlTags.LowerLetters;
                case PageDivisionData.DividerCountMode.LetterUpper:
                    return XmlTags.UpperLetters;
            }
        }

        /// <summary>
        /// Matches the three scheme strings ignoring case; null, empty or unknown text gives
        /// Number, so each of the three schemes round-trips through Save and Load.
        /// </summary>
        private PageDivisionData.DividerCountMode ConvertStrToNumberingScheme(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return PageDivisionData.DividerCountMode.Number;
            }
            else
            {
                if (value.Equals(XmlTags.UpperLetters, StringComparison.OrdinalIgnoreCase))
                {
                    return PageDivisionData.DividerCountMode.LetterUpper;
                }
                else if (value.Equals(XmlTags.LowerLetters, StringComparison.OrdinalIgnoreCase))
                {
                    return PageDivisionData.DividerCountMode.LetterLower;
                }
                else if (value.Equals(XmlTags.Numbers, StringComparison.OrdinalIgnoreCase))
                {
                    return PageDivisionData.DividerCountMode.Number;
                }
                return PageDivisionData.DividerCountMode.Number;
            }
        }

        /// <summary>
        /// Compares field by field: Dimension and each tab stop within 0.001, FirstItem ignoring
        /// case, font strings exactly, the rest by value. Tab stops match only when both are null
        /// or both have the same length. A null FirstItem on this instance throws inside the try
        /// and yields false.
        /// </summary>
        public bool IsEqualTo(FTPageDivision other)
        {
            try
            {
                if (other == null)
                {
                    return false;
                }
                if (ReferenceEquals(other, this))
                {
                    return true;
                }

                if (Math.Abs(this.Dimension - other.Dimension) > 0.001) return false;
                if (this.Unit != other.Unit) return false;

                if (this.FixedNumber != other.FixedNumber) return false;
                if (this.NumberingScheme != other.NumberingScheme) return false;

                if (!this.FirstItem.Equals(other.FirstItem, StringComparison.InvariantCultureIgnoreCase)) return false;
                if (this.IsDescendingOrder != other.IsDescendingOrder) return false;

                if ((this.TabStops != null && other.TabStops == null) || (this.TabStops == null && other.TabStops != null)) return false;
                if (this.TabStops != null)
                {
                    if (this.TabStops.Length != other.TabStops.Length) return false;
                    for (int i = 0; i < this.TabStops.Length; i++)
                    {
                        if (Math.Abs(this.TabStops[i] - other.TabStops[i]) > 0.001) return false;
                    }
                }
                if (!string.Equals(this.FontFamily, other.FontFamily, StringComparison.Ordinal)) return false;
                if (!string.Equals(this.FontHeight, other.FontHeight, StringComparison.Ordinal)) return false;

                return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Splits on single spaces and parses each token in invariant culture; a token that fails
        /// to parse leaves 0 at its position, so "10  x 20" becomes [10, 0, 0, 20], with the empty
        /// token between the two spaces counted too.
        /// </summary>
        private double[] ExtractTabStops(string tabStopsInSpaceDelimitedString)
        {
            try
            {
                if (string.IsNullOrEmpty(tabStopsInSpaceDelimitedString))
                {
                    return null;
                }

                string[] tabStopsAsStringArray = tabStopsInSpaceDelimitedString.Split(' ');
                double[] tabStopsAsDoubleArray = new double[tabStopsAsStringArray.Length];

                for (int i = 0; i < tabStopsAsStringArray.Length; i++)
                {
                    if (double.TryParse(tabStopsAsStringArray[i], NumberStyles.Number, CultureInfo.InvariantCulture, out double parsedDouble))
                    {
                        tabStopsAsDoubleArray[i] = parsedDouble;
                    }
                }

                return tabStopsAsDoubleArray;
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Builds the stops from start to end inclusive. With FixedNumber N the range is cut into N
        /// equal parts; otherwise stops are placed every DimensionInPX outward from the centre, and
        /// the centre itself is added only when the spacing is at most half the range.
        /// </summary>
        private double[] CalculateTabStops(double start, double end)
        {
            try
            {
                List<double> tabStopList = new List<double>();
                tabStopList.Add(start);

                if (this.m_FixedNumber > 0)
                {
                    double initialDividerSpan = (end - start) / this.m_FixedNumber;

                    // Stopping half a step before end keeps rounding error from adding a stop
                    // right next to end. Example: 0..100 with N 4 gives step 25 and stops 25, 50,
                    // 75, then end; N 1 adds none.
                    for (double currentValue = start + initialDividerSpan; currentValue < (end - initialDividerSpan / 2); currentValue += initialDividerSpan)
                    {
                        tabStopList.Add(currentValue);
                    }
                }
                else
                {
                    double bigSpan = this.DimensionInPX;
                    double centerPosition = start + (end - start) / 2.0;
                    if (bigSpan <= (end - start) / 2.0) tabStopList.Add(centerPosition);
                    double currentValue = centerPosition - bigSpan;
                    // The bigSpan > 0 test keeps a zero or negative spacing from looping forever.
                    // Example: 0..100 with spacing 30 adds 50, then 20 below and 80 above, giving
                    // [0, 20, 50, 80, 100]; spacing 60 gives only [0, 100].
                    while (bigSpan > 0 && currentValue > start)
                    {
                        tabStopList.Add(currentValue);
                        currentValue -= bigSpan;
                    }
                    currentValue = centerPosition + bigSpan;
                    while (bigSpan > 0 && currentValue < end)
                    {
                        tabStopList.Add(currentValue);
                        currentValue += bigSpan;
                    }
                    tabStopList.Sort();
                }
                tabStopList.Add(end);

                return tabStopList.ToArray();
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Rewrites m_FirstItem from the current scheme into newNumberingScheme; the
        /// NumberingScheme setter calls it before the field changes. Nothing happens when the
        /// scheme is unchanged or the label is empty, and exceptions are swallowed.
        /// </summary>
        private void AdjustFirstItem(PageDivisionData.DividerCountMode newNumberingScheme)
        {
            try
            {
                if (m_NumberingScheme == newNumberingScheme)
                {
                    // nothing to do
                    return;
                }

                if (string.IsNullOrEmpty(m_FirstItem))
                {
                    return;
                }

                switch (m_NumberingScheme)
                {
                    case PageDivisionData.DividerCountMode.LetterLower:
                            {
                                // old was small character, new is either large character or number
                                if (newNumberingScheme == PageDivisionData.DividerCountMode.LetterUpper)
                                {
                                    // just convert the existing letter to upper case
                                    m_FirstItem = m_FirstItem.ToUpper();
                                }
                                else
                                {
                                    // trying to convert small case letter to number
                                    if (m_FirstItem.Length == 1)
                                    {
                                        // A single letter in either case maps to its alphabet
                                        // position, a to z and A to Z giving 1 to 26, so "c"
                                        // becomes "3"; any other character, or a label longer than
                                        // one character, resets to "1".
                                        int asciiVal = System.Convert.ToInt32(m_FirstItem[0]);
                                        if (asciiVal > 96 && asciiVal < 123)
                                        {
                                            // small letters
                                            m_FirstItem = (asciiVal - 96).ToString();
                                        }
                                        else if (asciiVal > 64 && asciiVal < 91)
                                        {
                                            // capital letters
                                            m_FirstItem = (asciiVal - 64).ToString();
                                        }
                                        else
                                        {
                                            // first item will have to be reset to "1"
                                            m_FirstItem = "1";
                                        }
                                    }
                                    else
                                    {
                                        // first item will have to be reset to "1"
                                        m_FirstItem = "1";
                                    }
                                }
                            }
                            break;

                    case PageDivisionData.DividerCountMode.LetterUpper:
                            {
                                // old was capital character, new is either small character or number
                                if (newNumberingScheme == PageDivisionData.DividerCountMode.LetterLower)
                                {
                                    // just convert the existing letter to lower case
                                    m_FirstItem = m_FirstItem.ToLower();
                                }
                                else
                                {
                                    // trying to convert captial case letter to number
                                    if (m_FirstItem.Length == 1)
                                    {
                                        int asciiVal = System.Convert.ToInt32(m_FirstItem[0]);
                                        if (asciiVal > 96 && asciiVal < 123)
                                        {
                                            // small letters
                                            m_FirstItem = (asciiVal - 96).ToString();
                                        }
                                        else if (asciiVal > 64 && asciiVal < 91)
                                        {
                                            // Capital letters
                                            m_FirstItem = (asciiVal - 64).ToString();
                                        }
                                        else
                                        {
                                            // first item will have to be reset to "1"
                                            m_FirstItem = "1";
                                        }
                                    }
                                    else
                                    {
                                        // first item will have to be reset to "1"
                                        m_FirstItem = "1";
                                    }
                                }
                            }
                            break;
                    case PageDivisionData.DividerCountMode.Number:
                            {
                                // old was a number, new is either small or large character
                                if (int.TryParse(m_FirstItem, out int itemNumber) && (itemNumber > 0 && itemNumber <= 26))
                                {
                                    // Adding 96 to 1 through 26 gives the character codes of a to
                                    // z, so "3" becomes "c", or "C" for LetterUpper; numbers
                                    // outside that range or non-numeric text start at "a".
                                    m_FirstItem = System.Convert.ToChar(itemNumber + 96).ToString();
                                }
                                else
                                {
                                    m_FirstItem = "a";
                                }
                                if (newNumberingScheme == PageDivisionData.DividerCountMode.LetterUpper)
                                {
                                    m_FirstItem = m_FirstItem.ToUpper();
                                }
                            }
                            break;
                }

            }
            catch (Exception)
            {
            }
        }
    }
}
