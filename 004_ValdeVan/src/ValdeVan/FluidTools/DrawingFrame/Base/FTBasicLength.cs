/*
 * Holds a length made of a number M and a unit and moves it to and from a "basic-length" XML
 * element. Clear sets the defaults 1.5 and millimetres, and the constructor calls it. Save builds
 * the element but does not attach it to a parent. Load reads the element from under a given node.
 * IsEqualTo compares two lengths with a tolerance.
 */
using ValdeVan.Common.Extensions;
using GalriVia;
using System;
using System.Xml;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    public class FTBasicLength
    {
        private static class XmlTags
        {
            public static string BasicLength = "basic-length";
            public static string M = "M";
            public static string Unit = "unit";
        }

        public double M { get; set; }
        public FTUnitLength Unit { get; set; }

        public FTBasicLength()
        {
            Clear();
        }

        public void Clear()
        {
            M = 1.5;
            Unit = FTUnitLength.Unit_mm;
        }

        public XmlElement Save(XmlDocument doc)
        {
            // The element is returned unattached, so the caller must append it.
            XmlElement node = doc.CreateElement(XmlTags.BasicLength);
            // If writing an attribute fails, the exception is swallowed and the element is
            // returned with only the attributes written so far.
            try
            {
                node.AddAttribute(XmlTags.M, M);
                node.AddAttribute(XmlTags.Unit, FTConvert.GetUnitLengthStr(Unit));
            }
            catch (Exception) { }
            return node;
        }

        public bool Load(XmlNode drawingFrameDataNode)
        {
            try
            {
                XmlNode node = drawingFrameDataNode.SelectSingleNode(XmlTags.BasicLength);
                // When the element is absent, M and Unit keep their current values and the method
                // still returns true; false comes only from an exception.
                if (node != null)
                {
                    // A missing M attribute falls back to 1.5, the same value Clear sets.
                    M = node.GetAttributeAsDouble(XmlTags.M, 1.5);
                    Unit = FTConvert.GetFTUnitLength(node.GetAttributeAsString(XmlTags.Unit, ""));
                }
                return true;
            }
            catch (Exception) { }
            return false;
        }

        public bool IsEqualTo(FTBasicLength other)
        {
            try
            {
                if (other == null)
                    return false;
                if (other == this)
                    return true;
                // Uses a 0.001 tolerance: 1.5 and 1.5004 count as equal, while 1.5 and 1.502 do
                // not.
                if (Math.Abs(M - other.M) > 0.001)
                    return false;
                if (Unit != other.Unit)
                    return false;
                return true;
            }
            catch (Exception) { }
            return false;
        }
    }
}
