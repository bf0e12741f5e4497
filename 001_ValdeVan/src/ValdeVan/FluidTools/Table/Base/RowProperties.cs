/*
 * Holds a table row's visibility, height and optional cell style, and writes and reads them as XML
 * attributes. The style is registered with the owning Table2D when the owner or the style is set.
 * Loading resolves the saved style name through the owner, so the owner must be set before Load
 * for the style to be restored. GetEffectiveCellStyle combines the table's default style with the
 * row's own style. Save, Load and the comparisons catch exceptions and report false or null
 * instead.
 */
using System;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Table.Base
{
    public class RowProperties : IRowProperties
    {
        public static double MinRowHeight { get; } = 10;
        public static double DefaultRowHeight { get; } = 20;

        protected Table2D m_OwnerTable;

        private double m_Height;
        private CellStyle m_CellStyle;

        #region Properties

        public Table2D OwnerTable
        {
            get { return m_OwnerTable; }
            set
            {
                m_OwnerTable = value;
                // Only a named style is registered when the owner changes; an unnamed style stays
                // local to the row.
                if (m_OwnerTable != null && m_CellStyle != null && !string.IsNullOrEmpty(m_CellStyle.Name))
                {
                    m_OwnerTable.AddOrUpdateStyle(m_CellStyle);
                }
            }
        }
        public bool Visible { get; set; }
        public double Height
        {
            // A hidden row reports height 0, but m_Height keeps its value, so Save, IsEqualTo and
            // showing the row again all use the stored height.
            get => Visible ? m_Height : 0;
            // Clamps to the minimum: setting 4 stores 10, while setting 25 stores 25.
            set => m_Height = value >= MinRowHeight ? value : MinRowHeight;
        }
        public CellStyle CellStyle
        {
            get => m_CellStyle;
            set
            {
                m_CellStyle = value;
                if (m_OwnerTable != null)
                {
                    m_OwnerTable.AddOrUpdateStyle(m_CellStyle);
                }
            }
        }

        #endregion


        #region Construction

        public RowProperties(Table2D ownerTable)
        {
            m_OwnerTable = ownerTable;
            // Goes through the setter, so the clamp also applies to the default height.
            Height = DefaultRowHeight;
            Visible = true;
        }

        public virtual IRowProperties Create(Table2D ownerTable)
        {
            return new RowProperties(ownerTable);
        }

        /// <summary>
        /// The copy has no owner table, so assigning the copied style through the setter registers
        /// nothing; the style is duplicated with CreateCopy rather than shared.
        /// </summary>
        protected RowProperties(RowProperties rowProperties)
        {
            Visible = rowProperties.Visible;
            m_Height = rowProperties.m_Height;
            if (rowProperties.m_CellStyle != null)
            {
                CellStyle = rowProperties.m_CellStyle.CreateCopy();
            }
        }
        public virtual IRowProperties CreateCopy()
        {
            return new RowProperties(this);
        }

        private static class XmlTags
        {
            public const string Style = "style";
            public const string Height = "height";
            public const string Visible = "visible";
        }

        public bool Save(XmlNode node)
        {
            if (node.OwnerDocument == null)
            {
                return false;
            }
            try
            {
                if (m_CellStyle != null)
                {
                    // The style name is written only when a style exists; Load resolves it by name
                    // through the owner.
                    node.AddAttribute(XmlTags.Style, m_CellStyle.Name);
                }
                // The raw stored height is written, not the visibility-adjusted value from the
                // Height getter.
                node.AddAttribute(XmlTags.Height, m_Height);
                // Visible is written only when false, because Load defaults a missing attribute to
                // true.
                if (!Visible)
                {
                    node.AddAttribute(XmlTags.Visible, Visible);
                }
                return true;
            }
            catch (Exception) { }
            return false;
        }
        public bool Load(XmlNode node)
        {
            try
            {
                string styleName = node.GetAttributeAsString(XmlTags.Style, "");
                // Without an owner the current style is left as it was, and setting the field
                // directly skips registering the style again.
                if (m_OwnerTable != null)
                {
                    m_CellStyle = m_OwnerTable.GetStyle(styleName);
                }
                // Uses the setter, so a saved height below 10 loads as 10.
                Height = node.GetAttributeAsDouble(XmlTags.Height, DefaultRowHeight);
                Visible = node.GetAttributeAsBool(XmlTags.Visible, true);

                return true;
            }
            catch (Exception) { }
            return false;
        }

        #endregion


        #region Methods

        public CellStyle GetEffectiveCellStyle()
        {
            try
            {
                // Owner only returns a copy of the table style, and style only returns a copy of
                // the row style. When both exist, a fresh style merges the table style first and
                // then the row style.
                if (m_CellStyle == null && m_OwnerTable != null)
                {
                    return m_OwnerTable.CellStyle.CreateCopy();
                }
                if (m_CellStyle != null && m_OwnerTable == null)
                {
                    return m_CellStyle.CreateCopy();
                }
                CellStyle effectiveCellStyle = new CellStyle(null);
                if (m_OwnerTable != null)
                {
                    CellStyle tableStyle = m_OwnerTable.CellStyle;
                    effectiveCellStyle.MergeStyles(tableStyle);
                }
                effectiveCellStyle.MergeStyles(m_CellStyle);
                return effectiveCellStyle;
            }
            catch (Exception) { }
            return null;
        }
        public bool HasCellStyle(string name)
        {
            try
            {
                if (m_CellStyle == null)
                {
                    return false;
                }
                if (string.IsNullOrEmpty(name))
                {
                    return false;
                }
                // The name comparison ignores case, so "Header" matches a style named "header".
                if (name.Equals(m_CellStyle.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }
        public bool IsEqualTo(IRowProperties rowProperties)
        {
            try
            {
                // An IRowProperties of another class is never counted as equal.
                RowProperties otherRowProperties = rowProperties as RowProperties;
                if (otherRowProperties == null)
                {
                    return false;
                }
                if (ReferenceEquals(this, otherRowProperties))
                {
                    return true;
                }
                // Visibility
                if (Visible != otherRowProperties.Visible)
                {
                    return false;
                }
                // Heights within 0.001 count as equal, e.g. 20 and 20.0005; the stored heights are
                // compared, so hidden rows are compared by their real height.
                if (Math.Abs(m_Height - otherRowProperties.m_Height) > 0.001)
                {
                    return false;
                }
                // Style
                if (m_CellStyle == null && otherRowProperties.m_CellStyle != null)
                {
                    return false;
                }
                if (m_CellStyle != null && otherRowProperties.m_CellStyle == null)
                {
                    return false;
                }
                if (m_CellStyle != null && !m_CellStyle.IsEqualTo(otherRowProperties.m_CellStyle))
                {
                    return false;
                }
                return true;
            }
            catch (Exception) { }
            return false;
        }

        #endregion
    }
}
