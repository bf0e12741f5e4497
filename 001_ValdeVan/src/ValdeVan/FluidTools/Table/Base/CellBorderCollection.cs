/*
 * Holds the four optional borders of a table cell and reads and writes them as a <borders> child
 * element of a cell's XML node. Each side stays null until it is read through its property or
 * assigned. Save writes only sides with a positive thickness, and Load clears all four before
 * reading each side back under the same child names, so the two form a round trip. Copying
 * deep-copies each existing side, while equality, default-color reset and color listing each go
 * side by side over left, right, top and bottom.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Table.Base
{
    public class CellBorderCollection
    {
        private static class XmlTags
        {
            public const string cell = "cell";
            public const string rowspan = "rowspan";
            public const string colspan = "colspan";
            public const string color = "color";
            public const string halign = "halign";
            public const string valign = "valign";

            public const string borders = "borders";
            public const string left = "left";
            public const string right = "right";
            public const string top = "top";
            public const string bottom = "bottom";

            public const string Type = "type";
            public const string BinaryData = "binary-data";
            public const string Binary = "binary";
            public const string Ident = "ident";
            public const string BackgroundImageSizeMode = "bg-image-size-mode";
        }


        /// <summary>
        /// A null field means the side was never set or read; the Has* checks and Save treat a null
        /// side the same as one with zero thickness.
        /// </summary>
        private CellBorder _leftBorder;
        private CellBorder _rightBorder;
        private CellBorder _topBorder;
        private CellBorder _bottomBorder;

        /// <summary>
        /// Gets/sets the left border of the cell.
        /// </summary>
        public CellBorder Left
        {
            // Reading never returns null: a missing side is created as a default CellBorder and
            // stored, and assigning null lets the next read create a fresh default.
            get { return _leftBorder ?? (_leftBorder = new CellBorder()); }
            set { _leftBorder = value; }
        }

        public bool HasLeftBorder
        {
            // Checks the field rather than Left, so asking does not create a border; a side counts
            // only when its thickness is above zero.
            get { return _leftBorder != null && _leftBorder.Thickness > 0; }
        }

        /// <summary>
        /// Gets/sets the right border of the cell.
        /// </summary>
        public CellBorder Right
        {
            get { return _rightBorder ?? (_rightBorder = new CellBorder()); }
            set { _rightBorder = value; }
        }

        public bool HasRightBorder
        {
            get { return _rightBorder != null && _rightBorder.Thickness > 0; }
        }

        /// <summary>
        /// Gets/sets the top border of the cell.
        /// </summary>
        public CellBorder Top
        {
            get { return _topBorder ?? (_topBorder = new CellBorder()); }
            set { _topBorder = value; }
        }

        public bool HasTopBorder
        {
            get { return _topBorder != null && _topBorder.Thickness > 0; }
        }

        /// <summary>
        /// Gets/sets the bottom border of the cell.
        /// </summary>
        public CellBorder Bottom
        {
            get { return _bottomBorder ?? (_bottomBorder = new CellBorder()); }
            set { _bottomBorder = value; }
        }

        public bool HasBottomBorder
        {
            get { return _bottomBorder != null && _bottomBorder.Thickness > 0; }
        }

        public CellBorderCollection()
        {
        }

        /// <summary>
        /// Deep-copies only the sides that exist, so null sides stay null in the copy and the Has*
        /// results match the source; an exception partway leaves the remaining sides null.
        /// </summary>
        protected CellBorderCollection(CellBorderCollection copy)
        {
            try
            {
                if (copy._leftBorder != null)
                {
                    _leftBorder = copy._leftBorder.CreateCopy();
                }

                if (copy._rightBorder != null)
                {
                    _rightBorder = copy._rightBorder.CreateCopy();
                }

                if (copy._topBorder != null)
                {
                    _topBorder = copy._topBorder.CreateCopy();
                }

                if (copy._bottomBorder != null)
                {
                    _bottomBorder = copy._bottomBorder.CreateCopy();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Public route to the copy constructor; CellBase uses it so a copied cell gets its own
        /// border objects instead of sharing the source's.
        /// </summary>
        public CellBorderCollection CreateCopy()
        {
            return new CellBorderCollection(this);
        }

        public void Save(System.Xml.XmlNode node)
        {
            try
            {
                if (node == null ||
                    node.OwnerDocument == null)
                {
                    return;
                }

                // A cell with no visible side gets no <borders> element at all, which Load reads
                // back as all sides null.
                if (!HasLeftBorder && !HasRightBorder && !HasTopBorder && !HasBottomBorder)
                {
                    return;
                }

                // The element is built from the owner document and filled before it is appended,
                // so if a side's Save throws, the partly built element is never attached to the
                // node.
                System.Xml.XmlElement bNode = node.OwnerDocument.CreateElement("borders");
                if (HasLeftBorder)
                {
                    _leftBorder.Save(bNode, "left");
                }

                if (HasRightBorder)
                {
                    _rightBorder.Save(bNode, "right");
                }

                if (HasTopBorder)
                {
                    _topBorder.Save(bNode, "top");
                }

                if (HasBottomBorder)
                {
                    _bottomBorder.Save(bNode, "bottom");
                }

                node.AppendChild(bNode);
            }
            catch (Exception)
            {
            }
        }

        public bool Load(System.Xml.XmlNode parentNode)
        {
            try
            {
                // Clearing first ensures sides absent from the XML do not keep values from before
                // the load.
                _leftBorder = _rightBorder = _topBorder = _bottomBorder = null;

                // A null parentNode throws here, and the catch turns that into a false result.
                System.Xml.XmlNode bNode = parentNode.SelectSingleNode("borders");
                if (bNode == null)
                {
                    // A missing <borders> child is a valid state and counts as success, with all
                    // sides null.
                    return true;
                }

                _leftBorder = CellBorder.Load(bNode, "left");
                _rightBorder = CellBorder.Load(bNode, "right");
                _topBorder = CellBorder.Load(bNode, "top");
                _bottomBorder = CellBorder.Load(bNode, "bottom");
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public bool IsEqualTo(CellBorderCollection other)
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

                // Has* is compared first because reading Left, Right, Top or Bottom below creates
                // a default border on either collection that lacks one, so a comparison can add
                // fields to both objects.
                if (HasLeftBorder != other.HasLeftBorder)
                {
                    return false;
                }

                if (!Left.IsEqualTo(other.Left))
                {
                    return false;
                }

                if (HasRightBorder != other.HasRightBorder)
                {
                    return false;
                }

                if (!Right.IsEqualTo(other.Right))
                {
                    return false;
                }

                if (HasTopBorder != other.HasTopBorder)
                {
                    return false;
                }

                if (!Top.IsEqualTo(other.Top))
                {
                    return false;
                }

                if (HasBottomBorder != other.HasBottomBorder)
                {
                    return false;
                }

                if (!Bottom.IsEqualTo(other.Bottom))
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

        /// <summary>
        /// All four sides receive the same instance, so a later change made through one side shows
        /// on every side; passing null clears all four, each recreated as a default on its next
        /// read.
        /// </summary>
        public void ApplyEntireBorder(CellBorder newBorder)
        {
            Left = newBorder;
            Right = newBorder;
            Top = newBorder;
            Bottom = newBorder;
        }
        
        /// <summary>
        /// Resets the color of each existing side to CellBorder.Default's color and returns true if
        /// at least one side changed; sides never created stay null. Colors compare by ARGB value,
        /// so a named color and an unnamed one with the same channels count as equal. An exception
        /// returns false even if some sides were already changed.
        /// </summary>
        public bool ApplyDefaultBordersColor()
        {
            try
            {
                bool result = false;

                if (_leftBorder != null)
                {
                    if (_leftBorder.Color.ToArgb() != CellBorder.Default.Color.ToArgb())
                    {
                        _leftBorder.Color = CellBorder.Default.Color;
                        result = true;
                    }
                }

                if (_rightBorder != null)
                {
                    if (_rightBorder.Color.ToArgb() != CellBorder.Default.Color.ToArgb())
                    {
                        _rightBorder.Color = CellBorder.Default.Color;
                        result = true;
                    }
                }

                if (_topBorder != null)
                {
                    if (_topBorder.Color.ToArgb() != CellBorder.Default.Color.ToArgb())
                    {
                        _topBorder.Color = CellBorder.Default.Color;
                        result = true;
                    }
                }

                if (_bottomBorder != null)
                {
                    if (_bottomBorder.Color.ToArgb() != CellBorder.Default.Color.ToArgb())
                    {
                        _bottomBorder.Color = CellBorder.Default.Color;
                        result = true;
                    }
                }

                return result;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Lists the distinct non-default colors of existing sides in left, right, top, bottom
        /// order. The default is excluded by ARGB value, but duplicates are found with
        /// Color.Equals, which also compares whether a color is named, so Color.Red and
        /// Color.FromArgb(255, 0, 0) are both listed. On an exception, the colors collected so far
        /// are returned.
        /// </summary>
        public List<Color> GetUsedBorderColors()
        {
            List<Color> colors = new List<Color>();

            try
            {
                if (_leftBorder != null)
                {
                    if (_leftBorder.Color.ToArgb() != CellBorder.Default.Color.ToArgb() &&
                        !colors.Contains(_leftBorder.Color))
                    {
                        colors.Add(_leftBorder.Color);
                    }
                }

                if (_rightBorder != null)
                {
                    if (_rightBorder.Color.ToArgb() != CellBorder.Default.Color.ToArgb() &&
                        !colors.Contains(_rightBorder.Color))
                    {
                        colors.Add(_rightBorder.Color);
                    }
                }

                if (_topBorder != null)
                {
                    if (_topBorder.Color.ToArgb() != CellBorder.Default.Color.ToArgb() &&
                        !colors.Contains(_topBorder.Color))
                    {
                        colors.Add(_topBorder.Color);
                    }
                }

                if (_bottomBorder != null)
                {
                    if (_bottomBorder.Color.ToArgb() != CellBorder.Default.Color.ToArgb() &&
                        !colors.Contains(_bottomBorder.Color))
                    {
                        colors.Add(_bottomBorder.Color);
                    }
                }
            }
            catch (Exception)
            {
            }

            return colors;
        }
    }
}
