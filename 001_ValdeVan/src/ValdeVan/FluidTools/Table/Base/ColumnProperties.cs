using System;
using System.Xml;

using ValdeVan.Common.Extensions;


namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Column properties, like width.
    /// </summary>
    public class ColumnProperties : IColumnProperties
    {
        /// <summary>Minimum width.</summary>
        public static double MinimumWidth { get; } = 10;

        /// <summary>The default column width.</summary>
        public static double DefaultWidth { get; } = 100;

        /// <summary>The width.</summary>
        private double _width;

        /// <summary>True if column is visible.</summary>
        public bool Visible { get; set; }
        /// <summary>Width.</summary>
        public double Width
        {
            // Hidden columns report 0 width while keeping the stored width, so showing them again
            // restores it.
            get => Visible ? _width : 0;
            // Values below the 10 minimum, including negatives and 0, are clamped to 10.
            set => _width = value >= MinimumWidth ? value : MinimumWidth;
        }
        /// <summary>Tag object for user data.</summary>
        public object Tag { get; set; }

        public ColumnProperties()
        {
            Width = DefaultWidth;
            Visible = true;
        }

        public virtual IColumnProperties Create()
        {
            return new ColumnProperties();
        }

        /// <summary>Constructor for cloning.</summary>
        /// <param name="columnProperties">object to clone.</param>
        protected ColumnProperties(ColumnProperties columnProperties)
        {
            Visible = columnProperties.Visible;
            // Copies the backing field, because the Width getter would return 0 for a hidden
            // column.
            _width = columnProperties._width;
            Tag = columnProperties.Tag;
        }

        /// <summary>Clones the object.</summary>
        public virtual IColumnProperties CreateCopy()
        {
            return new ColumnProperties(this);
        }

        /// <summary>Saves the column into a XML node.</summary>
        /// <param name="node">node in wich to save.</param>
        public virtual bool Save(XmlNode node)
        {
            if (node.OwnerDocument == null)
            {
                return false;
            }

            try
            {
                // The stored width is written even when the column is hidden.
                node.AddAttribute(XmlTags.Width, _width);

                if (!Visible)
                {
                    // Only false is written; Load treats a missing attribute as visible.
                    node.AddAttribute(XmlTags.Visible, Visible);
                }

                return true;
            }
            catch (Exception)
            {

            }

            return false;
        }

        /// <summary>Loads a column from a node.</summary>
        /// <param name="node">the node</param>
        public virtual bool Load(XmlNode node)
        {
            try
            {
                // Passes through the setter, so loaded widths below the minimum become 10.
                Width = node.GetAttributeAsDouble(XmlTags.Width, DefaultWidth);
                Visible = node.GetAttributeAsBool(XmlTags.Visible, true);
                return true;
            }
            catch (Exception)
            {

            }

            return false;
        }

        /// <summary>
        /// XML tags.
        /// </summary>
        private static class XmlTags
        {
            public const string Width = "width";
            public const string Visible = "visible";
        }

        /// <summary>Returns true if instance is equal to "other".</summary>
        /// <param name="other">other instance</param>
        public virtual bool IsEqualTo(IColumnProperties other)
        {
            try
            {
                ColumnProperties props = other as ColumnProperties;
                if (props == null) return false;

                if (ReferenceEquals(this, props)) return true;
                if (Math.Abs(_width - props._width) > 0.001) return false;
                if (Visible != props.Visible) return false;

                // Tag compares with object.Equals, which is reference equality unless the tag type
                // overrides it.
                if (!Equals(Tag, props.Tag)) return false;

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
