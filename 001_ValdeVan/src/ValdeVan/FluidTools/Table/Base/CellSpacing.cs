/*
 * Holds four double distances for the sides of a cell, which CellBase uses as its padding. They
 * are stored as attributes on an existing XML element, named from an optional prefix, a dash and
 * the side name. Only non-zero sides are written, and Load returns null when every value is zero
 * or missing, so an all-zero spacing round-trips to null, matching CellBase's treatment of a null
 * Padding as no padding.
 */
using System;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Table.Base
{
    public class CellSpacing
    {
        /// <summary>
        /// A shared instance with all four sides at zero.
        /// </summary>
        public static readonly CellSpacing Empty = new CellSpacing();

        private static class XmlTags
        {
            public static string Left = "left";
            public static string Top = "top";
            public static string Right = "right";
            public static string Bottom = "bottom";
        }

        private double _left;
        private double _top;
        private double _right;
        private double _bottom;

        public double Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public double Top
        {
            get { return _top; }
            set { _top = value; }
        }

        public double Right
        {
            get { return _right; }
            set { _right = value; }
        }

        public double Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }

        /// <summary>
        /// Write-only shortcut that sets every side to one value, as the single-argument
        /// constructor does.
        /// </summary>
        public double All
        {
            set
            {
                Left = value;
                Top = value;
                Right = value;
                Bottom = value;
            }
        }

        public CellSpacing()
        {
        }

        public CellSpacing(double all)
        {
            All = all;
        }

        public CellSpacing(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        protected CellSpacing(CellSpacing copy)
        {
            _left = copy._left;
            _top = copy._top;
            _right = copy._right;
            _bottom = copy._bottom;
        }

        public CellSpacing CreateCopy()
        {
            return new CellSpacing(this);
        }

        /// <summary>
        /// Sides compare with exact double equality, so a side computed as 0.1 + 0.2 differs from
        /// one set to 0.3.
        /// </summary>
        public bool IsEqualTo(CellSpacing other)
        {
            try
            {
                if (other == null)
                {
                    return false;
                }

                if (other == this)
                {
                    return true;
                }

                if (Left != other.Left)
                {
                    return false;
                }

                if (Top != other.Top)
                {
                    return false;
                }

                if (Right != other.Right)
                {
                    return false;
                }

                if (Bottom != other.Bottom)
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public bool Save(System.Xml.XmlNode xmlNode, string prefix)
        {
            try
            {
                // An XmlDocument has no owner document, so the attributes must go on an element
                // inside one; otherwise the method returns false and writes nothing.
                if (xmlNode == null ||
                    xmlNode.OwnerDocument == null)
                {
                    return false;
                }

                // With prefix "padding" and Left 2.5, the attribute written is padding-left; a
                // null or empty prefix gives plain left.
                string usedPrefix = GetPrefix(prefix);
                // Zero sides are left out, since Load's default of 0.0 restores them.
                if (Left != 0.0)
                {
                    xmlNode.AddAttribute(usedPrefix + XmlTags.Left, Left);
                }

                if (Top != 0.0)
                {
                    xmlNode.AddAttribute(usedPrefix + XmlTags.Top, Top);
                }

                if (Right != 0.0)
                {
                    xmlNode.AddAttribute(usedPrefix + XmlTags.Right, Right);
                }

                if (Bottom != 0.0)
                {
                    xmlNode.AddAttribute(usedPrefix + XmlTags.Bottom, Bottom);
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static CellSpacing Load(System.Xml.XmlNode xmlNode, string prefix)
        {
            try
            {
                if (xmlNode == null)
                {
                    return null;
                }

                string usedPrefix = GetPrefix(prefix);
                double left = xmlNode.GetAttributeAsDouble(usedPrefix + XmlTags.Left, 0.0);
                double top = xmlNode.GetAttributeAsDouble(usedPrefix + XmlTags.Top, 0.0);
                double right = xmlNode.GetAttributeAsDouble(usedPrefix + XmlTags.Right, 0.0);
                double bottom = xmlNode.GetAttributeAsDouble(usedPrefix + XmlTags.Bottom, 0.0);

                // A spacing is created only when at least one side is non-zero; for example,
                // padding-top="3" alone gives (0, 3, 0, 0), while no attributes give null.
                if (left != 0.0 || top != 0.0 || right != 0.0 || bottom != 0.0)
                {
                    return new CellSpacing(left, top, right, bottom);
                }
            }
            catch (Exception)
            {
            }

            // Reached for a null node, all-zero values or any exception while reading, so absence
            // and failure look the same to callers.
            return null;
        }

        /// <summary>
        /// Adds the dash only when a prefix is given, so attribute names never begin with a dash.
        /// </summary>
        private static string GetPrefix(string prefix)
        {
            string usedPrefix = "";
            if (!string.IsNullOrEmpty(prefix))
            {
                usedPrefix = prefix + "-";
            }

            return usedPrefix;
        }

        #region object overrides

        public override string ToString()
        {
            return String.Format(
                "Left: {0} Top: {1} Right: {2} Bottom: {3}",
                _left, _top, _right, _bottom);
        }

        #endregion
    }
}
