using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Table.Base
{
    public abstract class CellBase : IVisitableByTableVisitor
    {
        private static class XmlTags
        {
            public const string Cell = "cell";
            public const string RowSpan = "rowspan";
            public const string ColSpan = "colspan";

            public const string HAlign = "halign";
            public const string VAlign = "valign";
            public const string IsLink = "is-link";

            public const string BackgroundImage = "background-image";
            public const string Section = "section";
            public const string Type = "type";
            public const string BinaryData = "binary-data";
            public const string Binary = "binary";
            public const string Ident = "ident";
            public const string BackgroundImageSizeMode = "bg-image-size-mode";
            public const string BackgroundImagePath = "bg-image-path";
            public const string Padding = "padding";
        }

        protected CellStyle _style;

        #region Properties

        /// <summary>
        /// Gets/sets the parent table of the cell.
        /// </summary>
        public Table2D Table { get; set; }

        /// <summary>
        /// The table the cell belongs to, the same as Table.
        /// </summary>
        public Table2D OwnerTable { get { return Table; } set { Table = value; } }

        /// <summary>
        /// Gets the row and column index of the cell.
        /// </summary>
        public Position Position
        {
            // A cell that has no table, or is not found in it, reports position (0, 0), the same
            // as the real top-left cell.
            get
            {
                Position position;
                if (Table != null && Table.GetCellPosition(this, out position))
                {
                    return position;
                }

                return new Position(0, 0);
            }
        }

        /// <summary>
        /// Gets the row index of the cell.
        /// </summary>
        public int Row
        {
            get { return this.Position.Row; }
        }

        /// <summary>
        /// Gets the column index of the cell.
        /// </summary>
        public int Column
        {
            get { return this.Position.Column; }
        }

        /// <summary>
        /// Gets/sets the number of rows the cell spans across.
        /// </summary>
        public int RowSpan { get; private set; }

        /// <summary>
        /// Gets/sets the number of columns the cell spans across.
        /// </summary>
        public int ColSpan { get; private set; }

        /// <summary>
        /// Gets the width of the cell, including all spanned columns.
        /// </summary>
        public double Width
        {
            // Sums the widths of the columns the cell spans, starting at its own column; a span
            // that runs past the last column throws from the indexer.
            get
            {
                if (Table == null)
                {
                    return 0.0;
                }

                double width = 0.0;
                for (int i = 0; i < ColSpan; i++)
                {
                    width += Table.Columns[Column + i].Width;
                }

                return width;
            }
        }

        /// <summary>
        /// Gets the height of the cell, including all spanned rows.
        /// </summary>
        public double Height
        {
            // Sums the heights of the rows the cell spans, starting at its own row; it throws like
            // Width if the span runs past the last row.
            get
            {
                if (Table == null)
                {
                    return 0.0;
                }

                double height = 0.0;
                for (int i = 0; i < RowSpan; i++)
                {
                    height += Table.Rows[Row + i].Height;
                }

                return height;
            }
        }

        /// <summary>
        /// Gets whether the cell is member of a merged cell.
        /// </summary>
        public bool IsMergedCell
        {
            get { return RowSpan > 1 || ColSpan > 1; }
        }

        /// <summary>
        /// Gets/sets the content of the cell.
        /// </summary>
        public object Content { get; set; }

        /// <summary>
        /// Gets/sets the horizontal alignment of the cell content, if the
        /// cell is wider than the content.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// Gets/sets the vertical alignment of the cell content, if the
        /// cell is higher/taller than the content.
        /// </summary>
        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Gets/sets a value indicating whether the cell is a URL link.
        /// </summary>
        public bool IsLink { get; set; }

        /// <summary>
        /// Gets/sets the cell background image.
        /// </summary>
        public CellImage BackgroundImage { get; set; }

        /// <summary>
        /// Gets/sets the cell's visual attributes.
        /// </summary>
        public CellStyle CellStyle
        {
            // Reading CellStyle creates a style when there is none, so it also makes HasCellStyle
            // true; read HasCellStyle first to test without creating one.
            get { return _style ?? (_style = new CellStyle()); }
            set
            {
                // A null assignment is ignored, so a style cannot be cleared through this setter.
                if (value != null)
                {
                    _style = value;
                }
            }
        }

        public bool HasCellStyle
        {
            get { return _style != null; }
        }

        /// <summary>
        /// Gets/sets the padding of the cell.
        /// </summary>
        public CellSpacing Padding { get; set; }

        ///<summary>
        /// Gets/sets the borders of the cell.
        ///</summary>
        public readonly CellBorderCollection Borders = new CellBorderCollection();
        #endregion

        #region Constructors

        protected CellBase()
        {
            RowSpan = 1;
            ColSpan = 1;
            Content = null;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Middle;
        }

        /// <summary>
        /// Style, content, background image, borders and padding are deep-copied; the parent table
        /// reference is shared.
        /// </summary>
        protected CellBase(CellBase copy)
        {
            Table = copy.Table;
            if (copy._style != null)
            {
                _style = copy._style.CreateCopy();
            }

            RowSpan = copy.RowSpan;
            ColSpan = copy.ColSpan;
            Content = copy.CopyContent();
            IsLink = copy.IsLink;
            HorizontalAlignment = copy.HorizontalAlignment;
            VerticalAlignment = copy.VerticalAlignment;
            if (copy.BackgroundImage != null)
            {
                BackgroundImage = copy.BackgroundImage.CreateCopy();
            }

            // Borders is readonly and can only be replaced here in a constructor, so the copy
            // never shares border objects with the source.
            Borders = copy.Borders.CreateCopy();
            if (copy.Padding != null)
            {
                Padding = copy.Padding.CreateCopy();
            }
        }

        #endregion

        #region Abstract functions

        public abstract CellBase CreateCopy();

        /// <summary>
        /// This function is used to copy the cell content from cell to another.
        /// </summary>
        public abstract object CopyContent();

        protected abstract bool AppendContent(XmlNode node, bool exportInternalLinkReferences);
        protected abstract void LoadContent(XmlNode node);
        #endregion

        #region Functions

        /// <summary>
        /// Adopts the borders of cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        public void AdoptBordersFrom(CellBase cell)
        {
            // Only sides with a positive thickness are taken over; the border objects themselves
            // are shared, not copied.
            if (cell == null)
            {
                return;
            }

            try
            {
                if (cell.Borders.HasLeftBorder)
                {
                    Borders.Left = cell.Borders.Left;
                }

                if (cell.Borders.HasRightBorder)
                {
                    Borders.Right = cell.Borders.Right;
                }

                if (cell.Borders.HasTopBorder)
                {
                    Borders.Top = cell.Borders.Top;
                }

                if (cell.Borders.HasBottomBorder)
                {
                    Borders.Bottom = cell.Borders.Bottom;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets the effective cell style for the cell. Effective cell style means
        /// that the cell style and inherited style from its row, column or
        /// stand-alone cell has been merged together so that all settings are defined.
        /// </summary>
        public CellStyle GetEffectiveCellStyle()
        {
            try
            {
                // With no own style the row's effective style is returned as is, without copying,
                // so callers that change the result may change what the row returns.
                if (_style == null && Table != null)
                {
                    return Table.Rows[Row].GetEffectiveCellStyle();
                }

                if (_style != null && Table == null)
                {
                    return _style.CreateCopy();
                }

                // The row style is merged first and the cell style last, so the cell's own
                // settings win over inherited ones.
                CellStyle combinedStyle = new CellStyle((string)null);
                if (Table != null && Row < Table.Rows.Count)
                {
                    CellStyle rowStyle = Table.Rows[Row].GetEffectiveCellStyle();
                    combinedStyle.MergeStyles(rowStyle);
                }

                combinedStyle.MergeStyles(_style);
                return combinedStyle;
            }
            catch (Exception)
            {
            }

            // Any failure yields null; FontColor, BackgroundColor and GetEffectiveBorderColor
            // dereference this result without a check.
            return null;
        }

        public void Resize(int newRowSpan, int newColSpan)
        {
            // Spans below 1 are clamped to 1, so a cell always covers at least one row and column.
            RowSpan = newRowSpan > 0 ? newRowSpan : 1;
            ColSpan = newColSpan > 0 ? newColSpan : 1;
        }

        /// <summary>
        /// Alignment, borders and padding are compared, but IsLink and BackgroundImage are not.
        /// Position is checked only when checkPosition is true.
        /// </summary>
        public virtual bool IsEqualTo(CellBase other, bool checkPosition = true)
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

                if (checkPosition && Row != other.Row)
                {
                    return false;
                }

                if (checkPosition && Column != other.Column)
                {
                    return false;
                }

                if (RowSpan != other.RowSpan)
                {
                    return false;
                }

                if (ColSpan != other.ColSpan)
                {
                    return false;
                }

                if (!Equals(Content, other.Content))
                {
                    return false;
                }

                if (_style == null && other._style != null ||
                    _style != null && other._style == null)
                {
                    return false;
                }

                if (_style != null && !_style.IsEqualTo(other._style))
                {
                    return false;
                }

                if (HorizontalAlignment != other.HorizontalAlignment)
                {
                    return false;
                }

                if (VerticalAlignment != other.VerticalAlignment)
                {
                    return false;
                }

                if (!Borders.IsEqualTo(other.Borders))
                {
                    return false;
                }

                if (Padding == null && other.Padding != null ||
                    Padding != null && other.Padding == null)
                {
                    return false;
                }

                if (Padding != null && !Padding.IsEqualTo(other.Padding))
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
        /// Save the cell into an xml file.
        /// </summary>
        /// <param name="circDoc">The xml document where cell is saved</param>
        /// <param name="col">The column index of of the cell being saved</param>
        /// <param name="exportInternalLinkReferences">True if the internal link references should be exported.</param>
        /// <returns>XmlNode that contains the cell, or NULL on error.</returns>
        public XmlElement Save(XmlDocument circDoc, int col, bool exportInternalLinkReferences)
        {
            // The saved colspan is ColSpan + col, so a negative col clips a cell that starts left
            // of column 0; e.g. ColSpan 3 at col -1 saves colspan 2, and at col -3 nothing is
            // saved.
            if (ColSpan + col <= 0)
            {
                // col is zero based index which means that last column
                // index will be (col.ColSpan - 1).
                // Cells that reside before first column (0) are ignored.
                return null;
            }

            XmlElement node = circDoc.CreateElement(XmlTags.Cell);
            try
            {
                if (RowSpan != 1)
                {
                    node.AddAttribute(XmlTags.RowSpan, RowSpan);
                }

                // Colspan 1 is omitted because Load reads a missing attribute as 1.
                if (ColSpan + col != 1)
                {
                    node.AddAttribute(XmlTags.ColSpan, ColSpan + col);
                }

                if (Padding != null)
                {
                    Padding.Save(node, XmlTags.Padding);
                }

                Borders.Save(node);
                AppendContent(node, exportInternalLinkReferences);
            }
            catch (Exception)
            {
            }

            return node;
        }

        /// <summary>
        /// Loads the cell from xml.
        /// </summary>
        /// <param name="node">The XML node.</param>
        public void Load(XmlNode node)
        {
            try
            {
                // Missing span attributes default to 1, matching what Save leaves out.
                RowSpan = node.GetAttributeAsInt(XmlTags.RowSpan, 1);
                ColSpan = node.GetAttributeAsInt(XmlTags.ColSpan, 1);
                Padding = CellSpacing.Load(node, XmlTags.Padding);
                Borders.Load(node);
                LoadContent(node);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only values that differ from the defaults (left, middle, not a link, zoom) are written,
        /// and LoadStyles restores those defaults when the attributes are absent.
        /// </summary>
        protected virtual void AddStyles(XmlNode node)
        {
            try
            {
                if (node == null ||
                    node.OwnerDocument == null)
                {
                    return;
                }

                if (_style != null)
                {
                    _style.Save(node);
                }

                if (HorizontalAlignment != HorizontalAlignment.Left)
                {
                    node.AddAttribute(XmlTags.HAlign, (string) HorizontalAlignment);
                }

                if (VerticalAlignment != VerticalAlignment.Middle)
                {
                    node.AddAttribute(XmlTags.VAlign, (string) VerticalAlignment);
                }

                if (IsLink)
                {
                    node.AddAttribute(XmlTags.IsLink, IsLink);
                }

                if (BackgroundImage != null)
                {
                    if (BackgroundImage.IsBinaryData)
                    {
                        node.AddAttribute(XmlTags.BackgroundImage, BackgroundImage.BinaryIdentifier);
                    }
                    else
                    {
                        node.AddAttribute(XmlTags.BackgroundImage, BackgroundImage.FileName);
                    }

                    if (!string.IsNullOrEmpty(BackgroundImage.FileName))
                    {
                        node.AddAttribute(XmlTags.BackgroundImagePath, BackgroundImage.FileName);
                    }

                    if (BackgroundImage.SizeMode != ZoneImageSizeMode.Zoom)
                    {
                        node.AddAttribute(XmlTags.BackgroundImageSizeMode, (string) BackgroundImage.SizeMode);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected virtual void LoadStyles(XmlNode node)
        {
            try
            {
                if (node == null ||
                    node.OwnerDocument == null)
                {
                    return;
                }

                // The loaded style is kept only if it differs from the default, so a cell without
                // style attributes stays with HasCellStyle false.
                CellStyle style = new CellStyle();
                style.Load(node);
                if (!style.IsEqualTo(ValdeVan.FluidTools.Table.Base.CellStyle.DefaultStyle))
                {
                    _style = style;
                }

                HorizontalAlignment = (HorizontalAlignment) node.GetAttributeAsString(XmlTags.HAlign, (string) HorizontalAlignment.Left);
                VerticalAlignment = (VerticalAlignment) node.GetAttributeAsString(XmlTags.VAlign, (string) VerticalAlignment.Middle);
                IsLink = node.GetAttributeAsBool(XmlTags.IsLink, false);
                LoadBackgroundImage(node);
            }
            catch (Exception)
            {
            }
        }

        private void LoadBackgroundImage(XmlNode node)
        {
            try
            {
                if (node == null)
                {
                    return;
                }

                if (node.OwnerDocument == null)
                {
                    return;
                }

                string ident = node.GetAttributeAsString(XmlTags.BackgroundImage, "");
                if (string.IsNullOrEmpty(ident))
                {
                    return;
                }

                string fileName = node.GetAttributeAsString(XmlTags.BackgroundImagePath, "");
                ZoneImageSizeMode sizeMode = (ZoneImageSizeMode) node.GetAttributeAsString(
                    XmlTags.BackgroundImageSizeMode, (string) ZoneImageSizeMode.Zoom);

                // The identifier goes through ToXPathLiteral so quotes in it cannot break the
                // XPath expression; the search covers the whole owner document, not just this
                // node.
                string xpath = "//section[@type='binary-data']/binary[@ident=" + ToXPathLiteral(ident) + "]";
                XmlNode binaryNode = node.OwnerDocument.SelectSingleNode(xpath);
                CellImage cellImage = new CellImage
                {
                    SizeMode = sizeMode
                };

                // When a matching binary entry exists, the attribute holds an identifier and the
                // separate path attribute keeps the file name; otherwise the attribute itself is
                // taken as a file path.
                if (binaryNode != null)
                {
                    cellImage.IsBinaryData = true;
                    cellImage.BinaryIdentifier = ident;
                    cellImage.FileName = fileName;
                }
                else
                {
                    cellImage.IsBinaryData = false;
                    cellImage.FileName = ident;
                }

                BackgroundImage = cellImage;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds an XPath string literal for any text: single quotes if none occur, double quotes
        /// if only single quotes occur, otherwise concat. For example, a'b"c becomes
        /// concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }

            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }

            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        #endregion

        #region Abstract functions

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public abstract void Accept(ITableVisitor visitor);

        #endregion

        #region Composite properties

        /// <summary>
        /// FontColor under the name the column selection uses.
        /// </summary>
        public Color ForeColor { get { return FontColor; } set { FontColor = value; } }

        /// <summary>
        /// Gets/sets the cell's effective font color.
        /// </summary>
        public Color FontColor
        {
            get { return GetEffectiveCellStyle().FontColor; }
            set
            {
                // Without a style of its own, setting the default colour creates no style, so the
                // cell keeps inheriting from its row.
                if (_style == null)
                {
                    if (value.ToArgb() == ValdeVan.FluidTools.Table.Base.CellStyle.DefaultStyle.FontColor.ToArgb())
                    {
                        return;
                    }
                }

                CellStyle.FontColor = value;
            }
        }

        /// <summary>
        /// Gets/sets the cell's effective background color.
        /// </summary>
        public Color BackgroundColor
        {
            get { return GetEffectiveCellStyle().FillColor; }
            set
            {
                // Same as FontColor: assigning the default fill to a style-less cell leaves it
                // without a style.
                if (_style == null)
                {
                    if (value.ToArgb() == ValdeVan.FluidTools.Table.Base.CellStyle.DefaultStyle.FillColor.ToArgb())
                    {
                        return;
                    }
                }

                CellStyle.FillColor = value;
            }
        }

        public Color GetEffectiveBorderColor(Color borderColor)
        {
            // A transparent border colour means "not set" and falls back to the effective style's
            // border colour; ARGB values are compared so named and unnamed colours match.
            if (borderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                return borderColor;
            }

            return GetEffectiveCellStyle().BorderColor;
        }

        #endregion

        #region BackgroundImage functions

        /// <summary>
        /// Sets the background image.
        /// </summary>
        /// <param name="imageFileName">Name of the image file.</param>
        /// <returns>True if the background image was added, otherwise false.</returns>
        public bool SetBackgroundImage(string imageFileName)
        {
            try
            {
                // The path is made absolute against the current directory; an invalid path makes
                // GetFullPath throw, and then false is returned.
                BackgroundImage = new CellImage
                {
                    SizeMode = ZoneImageSizeMode.Zoom,
                    FileName = System.IO.Path.GetFullPath(imageFileName),
                    IsBinaryData = false
                };

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Removes the background image from the cell.
        /// </summary>
        public void RemoveBackgroundImage()
        {
            try
            {
                BackgroundImage = null;
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
