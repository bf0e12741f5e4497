/*
 * Describes the paper size of a drawing: width, height, the length unit they are stored in, and
 * orientation. Pixel values are derived on each read through FTConvert.Value2PX. A static table of
 * folding-mark line segments for four landscape sizes is built by the first constructor and shared
 * by every instance. GetFoldingMarks and FoldingMarksAvailable both pick the table entry through
 * DetermineFoldingFormat, which needs an exact pixel match. ConvertDimensionToNewUnit rewrites the
 * numbers in another unit, Save and Load move the size to and from a "drawing-size" XML element,
 * and IsEqualTo compares two sizes with a small tolerance.
 */
using GalriVia;
using System;
using System.Collections.Generic;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    public partial class FTDrawingSize : NotifyPropertyChangedBase
    {
        /// <summary>
        /// This struct defines a 'folding mark' that is drawn into the vector drawing on
        /// standard DINA format sizes, in order to make printing and manual folding easier.
        /// </summary>
        public struct FoldingMark
        {
            public int X1;
            public int Y1;
            public int X2;
            public int Y2;

            public FoldingMark(int x1, int y1, int x2, int y2)
            {
                X1 = x1;
                Y1 = y1;
                X2 = x2;
                Y2 = y2;
            }

            /// <summary>
            /// Prints both end points; for example, new FoldingMark(80, -594, 80, -574) gives
            /// "(80/-594) - (80/-574)".
            /// </summary>
            public override string ToString()
            {
                return string.Format("({0}/{1}) - ({2}/{3})", X1, Y1, X2, Y2);
            }
        } //struct FoldingMark

        private double m_Width;
        private double m_Height;
        /// <summary>
        /// Unit in which m_Width and m_Height are stored. WidthPX and HeightPX read both the number
        /// and this unit, so changing only the unit changes the pixel values while the stored
        /// numbers stay the same.
        /// </summary>
        private FTUnitLength m_Unit;
        private bool m_Landscape;

        /// <summary>
        /// The standard DINA formats for which folding marks are available.
        /// </summary>
        private enum FoldingFormatType
        {
            /// <summary>
            /// NotSupported is 0, the enum default. It is the result for every size that matches
            /// none of the four landscape entries.
            /// </summary>
            NotSupported = 0,
            DINA3_Landscape,
            DINA2_Landscape,
            DINA1_Landscape,
            DINA0_Landscape
        }
        /// <summary>
        /// Static and filled once: SetupFoldingMarks returns early when this is not null, so all
        /// instances see the same lists.
        /// </summary>
        private static Dictionary<FoldingFormatType, List<FoldingMark>> m_FoldingMarks;

        #region Properties

        public double Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                SetField(ref m_Width, value, "Width");
            }
        }

        /// <summary>
        /// Recomputed on every read from the stored width and unit. Nothing is cached, so it
        /// follows changes to Width and Unit at once.
        /// </summary>
        public double WidthPX
        {
            get { return FTConvert.Value2PX(m_Width, m_Unit); }
        }

        public double Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                SetField(ref m_Height, value, "Height");
            }
        }

        public double HeightPX
        {
            get { return FTConvert.Value2PX(m_Height, m_Unit); }
        }


        public FTUnitLength Unit
        {
            get
            {
                return m_Unit;
            }
            set
            {
                SetField(ref m_Unit, value, "Unit");
            }
        }

        public bool IsLandscape
        {
            get
            {
                return m_Landscape;
            }
            set
            {
                SetField(ref m_Landscape, value, "IsLandscape");
            }
        }

        /// <summary>
        /// Evaluated on every read from the current pixel size and orientation, so it can change
        /// whenever Width, Height, Unit or IsLandscape change.
        /// </summary>
        public bool FoldingMarksAvailable
        {
            get { return (DetermineFoldingFormat() != FoldingFormatType.NotSupported); }
        }
        #endregion //Properties

        /// <summary>
        /// Clear sets the fields directly before any listener can attach. SetupFoldingMarks runs on
        /// every construction but builds the table only the first time.
        /// </summary>
        public FTDrawingSize()
            : base()
        {
            Clear();
            SetupFoldingMarks();
        } //ctor

        private void SetupFoldingMarks()
        {
            try
            {
                if (m_FoldingMarks != null)
                    return;

                m_FoldingMarks = new Dictionary<FoldingFormatType, List<FoldingMark>>();

                #region DINA3, Landscape

                // Each entry is a short segment from (X1,Y1) to (X2,Y2). The lists are stored as
                // built here and handed out unchanged by GetFoldingMarks.
                List<FoldingMark> marks = new List<FoldingMark>();
                marks.Add(new FoldingMark(-340, -594, -340, -574));    // Upper H Bottom 1
                marks.Add(new FoldingMark(80, -594, 80, -574));            // Upper H Bottom 2
                marks.Add(new FoldingMark(80, 574, 80, 594));            // Upper H Top 1
                marks.Add(new FoldingMark(-340, 574, -340, 594));        // Upper H Top 2

                m_FoldingMarks.Add(FoldingFormatType.DINA3_Landscape, marks);
                #endregion


                #region DINA2, Landscape

                marks = new List<FoldingMark>();
                marks.Add(new FoldingMark(-728, -840, -748, -820));    // Upper H Bottom 1
                marks.Add(new FoldingMark(-348, -840, -348, -820));        // Upper H Bottom 2
                marks.Add(new FoldingMark(420, -840, 420, -820));        // Upper H Bottom 3
                marks.Add(new FoldingMark(1168, -348, 1188, -348));    // Upper H Right H  1

                marks.Add(new FoldingMark(420, 820, 420, 840));        // Upper H Top 3
                marks.Add(new FoldingMark(-348, 820, -348, 840));        // Upper H Top 2
                marks.Add(new FoldingMark(-1188, -348, -1168, -348));    // Lower H Left H 1
                marks.Add(new FoldingMark(-1188, -348, -1168, -368));    // Lower H Left H 2

                m_FoldingMarks.Add(FoldingFormatType.DINA2_Landscape, marks);
                #endregion

                #region DINA1, Landscape

                marks = new List<FoldingMark>();
                marks.Add(new FoldingMark(-1222, -1188, -1229, -1168));    // Upper H Bottom 1
                marks.Add(new FoldingMark(-842, -1188, -842, -1168));        // Upper H Bottom 2
                marks.Add(new FoldingMark(-82, -1188, -82, -1168));        // Upper H Bottom 3
                marks.Add(new FoldingMark(922, -1188, 922, -1168));        // Upper H Bottom 4

                marks.Add(new FoldingMark(1662, 0, 1682, 0));            // Center H Right 1
                marks.Add(new FoldingMark(922, 1168, 922, 1188));            // Upper H Top 4
                marks.Add(new FoldingMark(-82, 1168, -82, 1188));            // Upper H Top 3
                marks.Add(new FoldingMark(-842, 1168, -842, 1188));            // Upper H Top 2

                marks.Add(new FoldingMark(-1682, 0, -1662, 0));            // Center H Left 1
                marks.Add(new FoldingMark(-1682, 0, -1662, -55));        // Center H Left 1
                m_FoldingMarks.Add(FoldingFormatType.DINA1_Landscape, marks);
                #endregion

                #region DINA0, Landscape

                marks = new List<FoldingMark>();
                marks.Add(new FoldingMark(-1958, -1682, -1962, -1662));    // Upper-Center-H Bottom 1
                marks.Add(new FoldingMark(-1538, -1682, -1538, -1662));        // Upper-Center-H Bottom 2
                marks.Add(new FoldingMark(-778, -1682, -778, -1662));        // Upper-Center-H Bottom 3
                marks.Add(new FoldingMark(-18, -1682, -18, -1662));        // Upper-Center-H Bottom 4
                marks.Add(new FoldingMark(1618, -1682, 1618, -1662));        // Upper-Center-H Bottom 5

                marks.Add(new FoldingMark(2358, -334, 2378, -334));            // Center-Center H Right 1
                marks.Add(new FoldingMark(2358, 494, 2378, 494));            // Center-Center H Right 2
                marks.Add(new FoldingMark(1618, 1662, 1618, 1682));            // Lower-Center H Top 5
                marks.Add(new FoldingMark(-18, 1662, -18, 1682));            // Lower-Center H Top 4
                marks.Add(new FoldingMark(-778, 1662, -778, 1682));            // Lower-Center H Top 3
                marks.Add(new FoldingMark(-1538, 1662, -1538, 1682));        // Lower-Center H Top 2

                marks.Add(new FoldingMark(-2378, 494, -2358, 494));            // Center-Center H Left 1
                marks.Add(new FoldingMark(-2378, -334, -2358, -334));        // Center-Center H Left 2
                marks.Add(new FoldingMark(-2378, 494, -2358, 391));            // Center-Center H Left 3
                m_FoldingMarks.Add(FoldingFormatType.DINA0_Landscape, marks);
                #endregion
            }
            catch (Exception)
            {
            }
        } //SetupFoldingMarks()

        /// <summary>
        /// Resets the drawing size to a default setting : 297 mm x 420 mm, unit mm, landscape layout
        /// </summary>
        public void Clear()
        {
            m_Width = 297;
            m_Height = 420;
            m_Unit = FTUnitLength.Unit_mm;
            m_Landscape = true;
        }

        /// <summary>
        /// Writes the three fields directly, bypassing the property setters, and then calls
        /// OnPropertyChanged only with "Unit". IsLandscape is left as it was.
        /// </summary>
        public void SetSize(double width, double height, FTUnitLength unit)
        {
            m_Width = width;
            m_Height = height;
            m_Unit = unit;

            OnPropertyChanged("Unit");
        }

        public void ConvertDimensionToNewUnit(FTUnitLength newUnit, bool roundNewValues, int digits)
        {
            try
            {
                // When the unit is unchanged the method returns at once, so no rounding is applied
                // even if roundNewValues is true.
                if (Unit == newUnit) return;

                // Both values are converted from the current Unit before it is replaced. Setting
                // Unit first would make these calls convert from the new unit to itself.
                double newWidth = FTConvert.Value2Value(m_Width, Unit, newUnit);
                double newHeight = FTConvert.Value2Value(m_Height, Unit, newUnit);

                if (roundNewValues)
                {
                    // Example: with digits 2, a converted value of 11.6929 becomes 11.69.
                    newWidth = Math.Round(newWidth, digits);
                    newHeight = Math.Round(newHeight, digits);
                }

                // The width and height go straight to the fields, and the unit goes through its
                // property setter. If a conversion above throws, the catch leaves the old width,
                // height and unit in place, since nothing has been written yet.
                m_Width = newWidth;
                m_Height = newHeight;
                this.Unit = newUnit;
            }
            catch (Exception)
            {
            }
        } //ConvertToNewUnit()

        public IList<FoldingMark> GetFoldingMarks()
        {
            try
            {
                FoldingFormatType format = DetermineFoldingFormat();

                if ((format != FoldingFormatType.NotSupported) && (m_FoldingMarks != null) && m_FoldingMarks.ContainsKey(format))
                {
                    // Returns the shared static list itself, so changes made through the returned
                    // IList reach every FTDrawingSize. Null is returned when no format matches.
                    return m_FoldingMarks[format];
                }
            }
            catch (Exception)
            {
            }

            return null;
        } //GetFoldingMarks()

        private FoldingFormatType DetermineFoldingFormat()
        {
            try
            {
                // Uses exact == on the pixel values, so a size whose converted pixels differ by
                // any fraction gets NotSupported. Example: WidthPX 1188, HeightPX 1680 and
                // IsLandscape true give DINA3_Landscape; the same size with IsLandscape false
                // gives NotSupported.
                if ((WidthPX == 1188) && (HeightPX == 1680) && IsLandscape)
                    return FoldingFormatType.DINA3_Landscape;
                else if ((WidthPX == 1680) && (HeightPX == 2376) && IsLandscape)
                    return FoldingFormatType.DINA2_Landscape;
                else if ((WidthPX == 2376) && (HeightPX == 3364) && IsLandscape)
                    return FoldingFormatType.DINA1_Landscape;
                else if ((WidthPX == 3364) && (HeightPX == 4756) && IsLandscape)
                    return FoldingFormatType.DINA0_Landscape;
            }
            catch (Exception)
            {
            }

            return FoldingFormatType.NotSupported;
        } //DetermineFoldingFormat()


        public XmlElement Save(XmlDocument doc)
        {
            // The element is created outside the try, so it is returned even if adding an
            // attribute fails. A null doc throws to the caller.
            XmlElement element = doc.CreateElement(XmlTags.DrawingSize);

            try
            {
                element.AddAttribute(XmlTags.Width, Width);
                element.AddAttribute(XmlTags.Height, Height);
                // The unit is stored as the string from GetUnitLengthStr; Load converts it back
                // with GetFTUnitLength.
                element.AddAttribute(XmlTags.Unit, FTConvert.GetUnitLengthStr(Unit));
                element.AddAttribute(XmlTags.Landscape, IsLandscape);
            }
            catch (Exception)
            {
            }

            return element;
        } //Save()

        public bool Load(XmlNode drawingFrameDataNode)
        {
            try
            {
                // Looks for a "drawing-size" child under the given node. If that child is absent,
                // the size keeps its current values and Load still returns true. False comes only
                // from an exception, for example when the node is null.
                XmlNode containerNode = drawingFrameDataNode.SelectSingleNode(XmlTags.DrawingSize);

                if (containerNode != null)
                {
                    // Missing attributes fall back to 297, 420 and landscape. The fields are set
                    // directly, not through the properties.
                    m_Width = containerNode.GetAttributeAsDouble(XmlTags.Width, 297);
                    m_Height = containerNode.GetAttributeAsDouble(XmlTags.Height, 420);
                    m_Unit = FTConvert.GetFTUnitLength(containerNode.GetAttributeAsString(XmlTags.Unit, ""));
                    m_Landscape = containerNode.GetAttributeAsBool(XmlTags.Landscape, true);
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        } //Load()

        public bool IsEqualTo(FTDrawingSize other)
        {
            try
            {
                if (other == null)
                    return false;

                if (other == this)
                    return true;

                // Width and height count as equal within 0.001 in their stored unit: 297 and
                // 297.0005 match, while 297 and 297.002 do not. No unit conversion is done, so
                // sizes stored in different units never match, even when they describe the same
                // length.
                if (Math.Abs(Width - other.Width) > 0.001)
                    return false;
                if (Math.Abs(Height - other.Height) > 0.001)
                    return false;
                if (this.Unit != other.Unit)
                    return false;

                if (this.IsLandscape != other.IsLandscape)
                    return false;

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        } //IsEqualTo()

        #region static class XmlTags
        private static class XmlTags
        {
            /// <summary>
            /// Element and attribute names shared by Save and Load.
            /// </summary>
            public static string DrawingSize = "drawing-size";
            public static string Width = "width";
            public static string Height = "height";
            public static string Unit = "unit";
            public static string Landscape = "landscape";
        } //XmlTags
        #endregion //XmlTags
    }
}
