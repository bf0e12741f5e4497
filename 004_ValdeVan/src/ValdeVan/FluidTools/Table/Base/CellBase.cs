using System;
using System.IO;
using System.Drawing;
using System.Xml;
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using GalriVia;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Default and NoBorder are both transparent and differ only in thickness, 0.6 against 0.
    /// </summary>
    public class CellBorder
    {
        /// <summary>
        /// Save leaves out attributes equal to Default, and Load fills missing ones from it.
        /// Changing these values changes how existing files load.
        /// </summary>
        public static readonly CellBorder Default = new CellBorder(Color.Transparent, 0.6f);
        public static readonly CellBorder NoBorder = new CellBorder(Color.Transparent, 0f);

        public Color Color { get; set; }
        public float Thickness { get; set; }

        public CellBorder() : this(Color.Transparent, 0f)
        { }
        public CellBorder(Color color, float thickness)
        {
            Color = color;
            Thickness = thickness;
        }
        protected CellBorder(CellBorder cellBorder) : this(cellBorder.Color, cellBorder.Thickness)
        { }

        public CellBorder CreateCopy()
        {
            return new CellBorder(this);
        }
        /// <summary>
        /// Thickness is compared within 0.001, so 0.6 and 0.6004 match. Colors are compared by
        /// ARGB, so a named color equals the same value built from numbers.
        /// </summary>
        public bool IsEqualTo(CellBorder other)
        {
            try
            {
                if (other == null) return false;
                else if (other == this) return true;

                if (Color.ToArgb() != other.Color.ToArgb()) return false;
                if (Math.Abs(Thickness - other.Thickness) > 0.001) return false;

                return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        
        public void Save(XmlNode node, string tagName)
        {
            try
            {
                if (node == null || node.OwnerDocument == null) return;

                // The element is appended even when it has no attributes. That way Load returns a
                // Default-like border instead of null.
                var cellNode = node.OwnerDocument.CreateElement(tagName);

                if (Math.Abs(this.Thickness - CellBorder.Default.Thickness) > 0.001)
                    cellNode.AddAttribute(XmlTags.Thickness, this.Thickness);

                if (this.Color.ToArgb() != CellBorder.Default.Color.ToArgb())
                    cellNode.AddAttribute(XmlTags.Color, this.Color);

                node.AppendChild(cellNode);
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Returns null when the element is missing or reading fails.
        /// </summary>
        public static CellBorder Load(XmlNode parentNode, string tagName)
        {
            try
            {
                var node = parentNode.SelectSingleNode(tagName);
                if (node != null)
                {
                    return new CellBorder()
                    {
                        Thickness = (float)node.GetAttributeAsDouble(XmlTags.Thickness, CellBorder.Default.Thickness),
                        Color = node.GetAttributeAsColor(XmlTags.Color, CellBorder.Default.Color),
                    };
                }
            }
            catch (Exception ex)
            { }
            return null;
        }

        private static class XmlTags
        {
            public const string Thickness = "thickness";
            public const string Color = "color";
        }
    }
    /// <summary>
    /// Shared part of table cells: spans, alignment, style, borders, padding and XML. Subclasses
    /// supply the content and how it is copied and stored.
    /// </summary>
    public abstract class CellBase : IVisitableByTableVisitor
    {
        protected CellStyle m_CellStyle;

        public abstract CellBase CreateCopy();
        public abstract object CopyContent();
        protected abstract bool AppendContent(XmlNode cellNode, bool exportInternalLinkReferences);
        protected abstract void LoadContent(XmlNode cellNode);
        public abstract void Accept(ITableRenderer visitor);

        // --> Properties read-only

        public Table2D OwnerTable { get; set; }
        /// <summary>
        /// A cell outside a table, or not found in one, reports (0,0).
        /// </summary>
        public Position Position
        {
            get
            {
                Position position;
                if (OwnerTable != null && OwnerTable.GetCellPosition(this, out position))
                {
                    return position;
                }
                return new Position(0, 0);
            }
        }
        public int Row
        {
            get { return this.Position.Row; }
        }
        public int Column
        {
            get { return this.Position.Column; }
        }
        public int RowSpan { get; private set; }
        public int ColSpan { get; private set; }

        /// <summary>
        /// Sums the columns covered by the span. ColSpan 2 at column 3, with widths 20 and 30,
        /// gives 50.
        /// </summary>
        public double Width
        {
            get
            {
                if (OwnerTable == null) return 0.0;

                double width = 0.0;
                for (int i = 0; i < ColSpan; i++)
                    width += OwnerTable.Columns[Column + i].Width;

                return width;
            }
        }
        public double Height
        {
            get
            {
                if (OwnerTable == null) return 0.0;

                double height = 0.0;
                for (int i = 0; i < RowSpan; i++)
                    height += OwnerTable.Rows[Row + i].Height;

                return height;
            }
        }
        public bool IsMergedCell
        {
            get { return RowSpan > 1 || ColSpan > 1; }
        }

        // --> Properties read/write

        public object Content { get; set; }

        public _c33e_ HorizontalAlignment { get; set; }
        public _c343_ VerticalAlignment { get; set; }

        public bool IsLink { get; set; }
        public CellImage BackgroundImage { get; set; }

        /// <summary>
        /// Reading this creates a personal style. That makes HasCellStyle true and changes
        /// GetEffectiveCellStyle, IsEqualTo and saving. Use HasCellStyle to test without creating
        /// one. Null assignments are ignored.
        /// </summary>
        public CellStyle CellStyle
        {
            get { return m_CellStyle ?? (m_CellStyle = new CellStyle()); }
            set { if (value != null) m_CellStyle = value; }
        }
        public bool HasCellStyle
        {
            get { return m_CellStyle != null; }
        }
        public CellSpacing Padding { get; set; }
        public readonly CellBorderCollection Borders = new CellBorderCollection();

        // --> Constructors

        #region Constructors

        protected CellBase()
        {
            RowSpan = 1;
            ColSpan = 1;
            Content = null;

            HorizontalAlignment = _c33e_.Left;
            VerticalAlignment = _c343_.Middle;
        }
        /// <summary>
        /// OwnerTable is shared with the original. Style, content, image, borders and padding go
        /// through their own copy methods.
        /// </summary>
        protected CellBase(CellBase copy)
        {
            OwnerTable = copy.OwnerTable;

            if (copy.m_CellStyle != null)
            {
                m_CellStyle = copy.m_CellStyle.CreateCopy();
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

            Borders = copy.Borders.CreateCopy();
            if (copy.Padding != null)
            {
                this.Padding = copy.Padding.CreateCopy();
            }
        }
        #endregion

        // --> Methods Public

        public void AdoptBordersFrom(CellBase cell)
        {
            if (cell == null)
            {
                return;
            }
            try
            {
                if (cell.Borders._f62cc_) Borders.Left = cell.Borders.Left;
                if (cell.Borders._f62cd_) Borders.Right = cell.Borders.Right;
                if (cell.Borders._f62ce_) Borders.Top = cell.Borders.Top;
                if (cell.Borders._f62cf_) Borders.Bottom = cell.Borders.Bottom;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// With no own style, the row's effective style is returned, or null past the last row.
        /// With an own style but no table, a copy of it is returned. With both, the row style is
        /// merged first and the cell's own style after it.
        /// </summary>
        public CellStyle GetEffectiveCellStyle()
        {
            try
            { 
                // Easiest cases:
                if (m_CellStyle == null && OwnerTable!=null) // there is no personal style in this cell, but own table exists
                {
                    if (Row >= OwnerTable.Rows.Count)
                    {
                        return null;
                    }
                    else
                    {
                        return OwnerTable.Rows[Row].GetEffectiveCellStyle();
                    }
                }
                else if (m_CellStyle != null && OwnerTable == null) // there is a personal style in this cell, but no own table
                {
                    return m_CellStyle.CreateCopy();
                }

                // Difficult case:
                CellStyle style = new CellStyle((string)null);
                if (OwnerTable!=null && Row<OwnerTable.Rows.Count)
                {
                    var rowStyle = OwnerTable.Rows[Row].GetEffectiveCellStyle();
                    style.MergeStyles(rowStyle);
                }
                style.MergeStyles(m_CellStyle);
                return style;
            }
            catch (Exception ex) { }
            return null;
        }
        /// <summary>
        /// Non-positive spans become 1, so Resize(0, 3) gives 1×3.
        /// </summary>
        public void Resize(int newRowSpan, int newColSpan)
        {
            RowSpan = newRowSpan > 0 ? newRowSpan : 1;
            ColSpan = newColSpan > 0 ? newColSpan : 1;
        }
        /// <summary>
        /// With checkPosition false, only spans, content and formatting are compared. Content uses
        /// Object.Equals.
        /// </summary>
        public virtual bool IsEqualTo(CellBase other, bool checkPosition = true)
        {
            try
            {
                if (other == null) return false;
                else if (other == this) return true;

                if (checkPosition && Row != other.Row) return false;
                if (checkPosition && Column != other.Column) return false;

                if (RowSpan != other.RowSpan) return false;
                if (ColSpan != other.ColSpan) return false;

                if (!Object.Equals(Content, other.Content)) return false;
                if (m_CellStyle == null && other.m_CellStyle != null) return false;
                if (m_CellStyle != null && other.m_CellStyle == null) return false;
                if (m_CellStyle != null && !m_CellStyle.IsEqualTo(other.m_CellStyle)) return false;

                if (this.HorizontalAlignment != other.HorizontalAlignment) return false;
                if (this.VerticalAlignment != other.VerticalAlignment) return false;

                if (!this.Borders.IsEqualTo(other.Borders)) return false;

                if (this.Padding == null && other.Padding != null) return false;
                if (this.Padding != null && other.Padding == null) return false;
                if (this.Padding != null && !this.Padding.IsEqualTo(other.Padding)) return false;

                return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        /// <summary>
        /// colSpanOffset adjusts only the written colspan: ColSpan 3 with offset -1 writes 2. A sum
        /// of 0 or less returns null. The element is returned without being appended.
        /// </summary>
        public XmlElement Save(XmlDocument circDoc, int colSpanOffset, bool exportInternalLinkReferences)
        {
            if (ColSpan + colSpanOffset <= 0)
            {
                return null;
            }

            var cellNode = circDoc.CreateElement(XmlTags.Cell);
            try
            {
                // Spans of 1 are omitted because Load defaults them to 1.
                if (RowSpan != 1)
                {
                    cellNode.AddAttribute(XmlTags.RowSpan, RowSpan);
                }
                if (ColSpan + colSpanOffset != 1)
                {
                    cellNode.AddAttribute(XmlTags.ColSpan, ColSpan + colSpanOffset);
                }

                if (this.Padding != null)
                {
                    this.Padding.Save(cellNode, XmlTags.Padding);
                }

                this.Borders.Save(cellNode);

                AppendContent(cellNode, exportInternalLinkReferences);
            }
            catch (Exception ex)
            {
            }
            return cellNode;
        }
        public void Load(XmlNode cellNode)
        {
            try
            {
                RowSpan = cellNode.GetAttributeAsInt(XmlTags.RowSpan, 1);
                ColSpan = cellNode.GetAttributeAsInt(XmlTags.ColSpan, 1);
                this.Padding = CellSpacing.Load(cellNode, XmlTags.Padding);

                this.Borders.Load(cellNode);

                LoadContent(cellNode);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Alignment Left/Middle and size mode Zoom are omitted. They match the defaults in
        /// LoadStyles and the constructor.
        /// </summary>
        protected virtual void AddStyles(XmlNode node)
        {
            try
            {
                if (node == null || node.OwnerDocument == null)
                {
                    return;
                }

                if (m_CellStyle != null)
                {
                    m_CellStyle.Save(node);
                }

                if (HorizontalAlignment != _c33e_.Left)
                {
                    node.AddAttribute(XmlTags.HorizontalAlignment, (string)HorizontalAlignment);
                }
                if (VerticalAlignment != _c343_.Middle)
                {
                    node.AddAttribute(XmlTags.VerticalAlignment, (string)VerticalAlignment);
                }

                if (IsLink) node.AddAttribute(XmlTags.IsLink, IsLink);
                if (BackgroundImage != null)
                {
                    // When _f62d6_ is set, background-image holds _f62d8_; otherwise it holds
                    // _f62d7_. On load, the value is taken as an ident only if a matching binary
                    // node exists in the document.
                    if (BackgroundImage._f62d6_)
                    {
                        node.AddAttribute(XmlTags.BackgroundImage, BackgroundImage._f62d8_); // Rel. path
                    }
                    else
                    {
                        node.AddAttribute(XmlTags.BackgroundImage, BackgroundImage._f62d7_); // Full path
                    }

                    if (!string.IsNullOrEmpty(BackgroundImage._f62d7_))
                    {
                        node.AddAttribute("bg-image-path", BackgroundImage._f62d7_); // Always store the original path
                    }

                    if (BackgroundImage.SizeMode != _c40f_.Zoom)
                    {
                        node.AddAttribute(XmlTags.BackgroundImageSizeMode, (string)BackgroundImage.SizeMode);
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }
        protected virtual void LoadStyles(XmlNode node)
        {
            try
            {
                if (node == null || node.OwnerDocument == null)
                {
                    return;
                }

                CellStyle style = new CellStyle();
                style.Load(node);
                // A style equal to DefaultStyle is not stored, so HasCellStyle stays false for
                // cells saved without one.
                if (!style.IsEqualTo(CellStyle.DefaultStyle))
                {
                    m_CellStyle = style;
                }

                HorizontalAlignment = (_c33e_)node.GetAttributeAsString(XmlTags.HorizontalAlignment, (string)_c33e_.Left);
                VerticalAlignment = (_c343_)node.GetAttributeAsString(XmlTags.VerticalAlignment, (string)_c343_.Middle);

                IsLink = node.GetAttributeAsBool(XmlTags.IsLink, false);
                LoadBackgroundImage(node);
            }
            catch (Exception ex)
            {
            }
        }

        #region LoadStyles

        private void LoadBackgroundImage(XmlNode node)
        {
            try
            {
                if (node == null) return;
                if (node.OwnerDocument == null) return;

                string embeddedImageIdent = node.GetAttributeAsString(XmlTags.BackgroundImage, "");
                if (string.IsNullOrEmpty(embeddedImageIdent)) return;
                // Used only when the embedded binary is found.
                string existingPathFileName = node.GetAttributeAsString("bg-image-path", "");

                _c40f_ sizeMode = (_c40f_)node.GetAttributeAsString(CellBase.XmlTags.BackgroundImageSizeMode, (string)_c40f_.Zoom);

                // Searches the whole owner document, not just this cell. The first binary whose
                // ident matches exactly is used.
                string xPath = "//" + XmlTags.Section + "[@" + XmlTags.Type + "='" + XmlTags.BinaryData + "']/" + XmlTags.Binary;
                XmlNode xBinary = null;
                foreach (XmlNode binaryNode in node.OwnerDocument.SelectNodes(xPath))
                {
                    if (binaryNode.GetAttributeAsString(XmlTags.Ident, "") == embeddedImageIdent)
                    {
                        xBinary = binaryNode;
                        break;
                    }
                }

                var backgroundImage = new CellImage() { SizeMode = sizeMode };
                if (xBinary != null)
                {
                    backgroundImage._f62d6_ = true;
                    backgroundImage._f62d8_ = embeddedImageIdent;
                    backgroundImage._f62d7_ = existingPathFileName;
                }
                else
                {
                    backgroundImage._f62d6_ = false;
                    backgroundImage._f62d7_ = embeddedImageIdent;
                }
                BackgroundImage = backgroundImage;
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region Helper methods to modify style

        public System.Drawing.Color FontColor
        {
            get { return GetEffectiveCellStyle().FontColor; }
            set
            {
                // With no personal style, setting the default color returns early so no style is
                // created.
                if (m_CellStyle == null)
                {
                    if (value.ToArgb() == CellStyle.DefaultStyle.FontColor.ToArgb()) return;
                }
                CellStyle.FontColor = value;
            }
        }
        public System.Drawing.Color BackgroundColor
        {
            get { return GetEffectiveCellStyle().FillColor; }
            set
            {
                // Same rule as FontColor: the default fill does not create a style.
                if (m_CellStyle == null)
                {
                    if (value.ToArgb() == CellStyle.DefaultStyle.FillColor.ToArgb()) return;
                }
                CellStyle.FillColor = value;
            }
        }
        public System.Drawing.Color GetEffectiveBorderColor(System.Drawing.Color borderColor)
        {
            // Transparent means the effective style's BorderColor is used. Only ARGB 0x00FFFFFF
            // counts, not every zero-alpha color.
            if (borderColor.ToArgb() != Color.Transparent.ToArgb()) return borderColor;
            return GetEffectiveCellStyle().BorderColor;
        }

        #endregion

        #region Methods for image background

        public bool SetBackgroundImage(string imageFileName)
        {
            try
            {
                // GetFullPath resolves a relative name against the current directory and does not
                // check that the file exists. If it throws, false is returned and the old image
                // stays.
                BackgroundImage = new CellImage()
                {
                    SizeMode = _c40f_.Zoom,
                    _f62d7_ = Path.GetFullPath(imageFileName),
                    _f62d6_ = false
                };
                return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        public void RemoveBackgroundImage()
        {
            try
            {
                BackgroundImage = null;
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region Xml Tags
        private static class XmlTags
        {
            public const string Cell = "cell";
            public const string RowSpan = "rowspan";
            public const string ColSpan = "colspan";
            public const string HorizontalAlignment = "halign";
            public const string VerticalAlignment = "valign";
            public const string IsLink = "is-link";
            public const string BackgroundImage = "background-image";
            public const string Section = "section";
            public const string Type = "type";
            public const string BinaryData = "binary-data";
            public const string Binary = "binary";
            public const string Ident = "ident";
            public const string BackgroundImageSizeMode = "bg-image-size-mode";
            /// <summary>
            /// Same text as the "bg-image-path" literal in AddStyles and LoadBackgroundImage. All
            /// three must stay equal.
            /// </summary>
            public const string BackgroundImagePath = "bg-image-path";
            public const string Padding = "padding";
        }
        #endregion
    }
}
