/*
 * Holds the four margins of a drawing in one length unit, with pixel values computed through
 * FTConvert.Value2PX on each read. ConvertDimensionToNewUnit rewrites all four numbers in another
 * unit. Save and Load move the margins to and from an XML element whose name the caller passes in,
 * and IsEqualTo compares two margins with a small tolerance. Because the element name is a
 * parameter, the same class can be stored under several names, and Load must be given the name
 * that Save used.
 */
using System;
using GalriVia;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    public class FTMargin : NotifyPropertyChangedBase
    {
        #region Member Usage
        private double m_Left;
        private double m_Right;
        private double m_Top;
        private double m_Bottom;
        private FTUnitLength m_Unit;
        #endregion

        #region Properties
        public double Left
        {
            get
            {
                return m_Left;
            }
            set
            {
                SetField(ref m_Left, value, "Left");
            }
        }

        /// <summary>
        /// Computed on each read from m_Left and m_Unit. RightPX, TopPX and BottomPX follow the
        /// same pattern for their sides.
        /// </summary>
        public double LeftPX
        {
            get { return FTConvert.Value2PX(m_Left, m_Unit); }
        }

        public double Right
        {
            get
            {
                return m_Right;
            }
            set
            {
                SetField(ref m_Right, value, "Right");
            }
        }

        public double RightPX
        {
            get { return FTConvert.Value2PX(m_Right, m_Unit); }
        }

        public double Top
        {
            get
            {
                return m_Top;
            }
            set
            {
                SetField(ref m_Top, value, "Top");
            }
        }

        public double TopPX
        {
            get { return FTConvert.Value2PX(m_Top, m_Unit); }
        }

        public double Bottom
        {
            get
            {
                return m_Bottom;
            }
            set
            {
                SetField(ref m_Bottom, value, "Bottom");
            }
        }

        public double BottomPX
        {
            get { return FTConvert.Value2PX(m_Bottom, m_Unit); }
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
        } //Unit
        #endregion //Properties

        #region Functions
        public void Clear()
        {
            // Resets to zero margins in millimetres by writing the fields directly.
            m_Left = m_Top = m_Bottom = m_Right = 0;
            m_Unit = FTUnitLength.Unit_mm;
        } //Clear()

        /// <summary>
        /// Accepts whole numbers only and writes the fields directly, without going through the
        /// property setters.
        /// </summary>
        internal void SetMargins(int left, int top, int right, int bottom, FTUnitLength unit)
        {
            m_Left = left;
            m_Top = top;
            m_Right = right;
            m_Bottom = bottom;
            m_Unit = unit;
        }

        public void ConvertDimensionToNewUnit(FTUnitLength newUnit, bool roundNewValues, int digits)
        {
            try
            {
                // When the unit does not change, there is no conversion and no rounding.
                if (Unit == newUnit) return;

                // All four values are converted from the old Unit before it is replaced and before
                // any field is written. A conversion that throws therefore leaves the margin as it
                // was.
                double newLeft = FTConvert.Value2Value(m_Left, Unit, newUnit);
                double newRight = FTConvert.Value2Value(m_Right, Unit, newUnit);
                double newTop = FTConvert.Value2Value(m_Top, Unit, newUnit);
                double newBottom = FTConvert.Value2Value(m_Bottom, Unit, newUnit);

                if (roundNewValues)
                {
                    // Example: with digits 1, a converted side of 7.87 becomes 7.9.
                    newLeft = Math.Round(newLeft, digits);
                    newRight = Math.Round(newRight, digits);
                    newTop = Math.Round(newTop, digits);
                    newBottom = Math.Round(newBottom, digits);
                }

                m_Left = newLeft;
                m_Right = newRight;
                m_Top = newTop;
                m_Bottom = newBottom;
                this.Unit = newUnit;
            }
            catch (Exception)
            {
            }
        } //ConvertToNewUnit()

        public XmlElement Save(XmlDocument doc, string elementName)
        {
            // The element is created outside the try, so it is returned even if an attribute write
            // fails.
            XmlElement element = doc.CreateElement(elementName);

            try
            {
                element.AddAttribute(XmlTags.Left, Left);
                element.AddAttribute(XmlTags.Right, Right);
                element.AddAttribute(XmlTags.Top, Top);
                element.AddAttribute(XmlTags.Bottom, Bottom);
                element.AddAttribute(XmlTags.Unit, FTConvert.GetUnitLengthStr(Unit));
            }
            catch (Exception)
            {
            }

            return element;
        }

        public bool Load(XmlNode drawingFrameDataNode, string elementName)
        {
            try
            {
                // Finds the child with the given name. When it is missing, the margins stay
                // unchanged and true is still returned; a null node ends in the catch and returns
                // false.
                XmlNode containerNode = drawingFrameDataNode.SelectSingleNode(elementName);

                if (containerNode != null)
                {
                    // A missing side attribute defaults to 0, and the values are written to the
                    // fields, not through the properties.
                    m_Left = containerNode.GetAttributeAsDouble(XmlTags.Left, 0);
                    m_Right = containerNode.GetAttributeAsDouble(XmlTags.Right, 0);
                    m_Top = containerNode.GetAttributeAsDouble(XmlTags.Top, 0);
                    m_Bottom = containerNode.GetAttributeAsDouble(XmlTags.Bottom, 0);
                    m_Unit = FTConvert.GetFTUnitLength(containerNode.GetAttributeAsString(XmlTags.Unit, ""));
                } 
               
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        } //Load()

        public bool IsEqualTo(FTMargin other)
        {
            try
            {
                if (other == null)
                    return false;

                if (other == this)
                    return true;

                // Each side may differ by up to 0.001 in its stored unit, so 10 and 10.0008 match.
                // The units must be equal, and no conversion is done between them.
                if (Math.Abs(Left - other.Left) > 0.001)
                    return false;
                if (Math.Abs(Right - other.Right) > 0.001)
                    return false;
                if (Math.Abs(Top - other.Top) > 0.001)
                    return false;
                if (Math.Abs(Bottom - other.Bottom) > 0.001)
                    return false;
                if (this.Unit != other.Unit)
                    return false;

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        } //IsEqualTo()

        #endregion //Functions

        #region static class XmlTags
        private static class XmlTags
        {
            public static string Left = "left";
            public static string Right = "right";
            public static string Top = "top";
            public static string Bottom = "bottom";
            public static string Unit = "unit";
        } //XmlTags
        #endregion //XmlTags
    } //class FTMargin
}
