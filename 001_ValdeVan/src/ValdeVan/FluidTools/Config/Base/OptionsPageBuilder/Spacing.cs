#region Using Directives

using System.Xml;

#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    /// <summary>
    /// Represents a xml element with margin or padding.
    /// </summary>
    /// <remarks>
    /// There are some limitations in spacing, so the exact valus can not be reproduced after reading the page from 
    /// file, because if there's one spacing char which is different to the others, this class can not produce this
    /// element.
    /// If all spacing chars are the same, it fakes the spacing for all chars to be the same.
    /// </remarks>
    public abstract class Spacing
    {
        /// <summary>
        /// Base name of the written attributes. The side suffixes are appended to it with a "-".
        /// </summary>
        private readonly string _attributeName;

        /// <summary>
        /// Sets all spacing values for all directions (all chars have the same value after setting them).
        /// </summary>
        public int? All { set { Left = Right = Top = Bottom = value; } }

        /// <summary>
        /// Gets or sets the spacing for left.
        /// </summary>
        /// <value>
        /// The spacing value or <c>Null</c>.
        /// </value>
        public int? Left { get; set; }

        /// <summary>
        /// Gets or sets the spacing for top.
        /// </summary>
        /// <value>
        /// The spacing value or <c>Null</c>.
        /// </value>
        public int? Top { get; set; }

        /// <summary>
        /// Gets or sets the spacing for right.
        /// </summary>
        /// <value>
        /// The spacing value or <c>Null</c>.
        /// </value>
        public int? Right { get; set; }

        /// <summary>
        /// Gets or sets the spacing for bottom.
        /// </summary>
        /// <value>
        /// The spacing value or <c>Null</c>.
        /// </value>
        public int? Bottom { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Spacing"/> class.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        public Spacing (string attributeName)
        {
            // A null or empty name makes WriteTo write nothing at all.
            _attributeName = attributeName;
        }

        /// <summary>
        /// Writes attributes only, so it must be called while the owning element's start tag is
        /// still open.
        /// </summary>
        internal virtual void WriteTo (XmlWriter writer)
        {
            // Without a base name there is no attribute to write, so nothing is emitted.
            if (string.IsNullOrEmpty(_attributeName))
                return;

            // When all four sides hold the same non-null value, one short attribute is written.
            // For example, a base name "x" with all sides set to 3 gives x="3".
            if (Left != null && Left == Right && Right == Top && Top == Bottom)
            {
                writer.WriteAttributeString(_attributeName, Left.ToString());
            }
            else
            {
                // Otherwise each side that is set gets its own suffixed attribute, and null sides
                // are left out. For example, Left=2 and Top=5 give x-left="2" and x-top="5".
                // Because of this, a read-back page cannot tell unset sides from ones that were
                // never written.
                if (Left != null)
                    writer.WriteAttributeString(_attributeName + "-" + Spacing.XmlTags.Left, Left.ToString());
                if (Top != null)
                    writer.WriteAttributeString(_attributeName + "-" + Spacing.XmlTags.Top, Top.ToString());
                if (Right != null)
                    writer.WriteAttributeString(_attributeName + "-" + Spacing.XmlTags.Right, Right.ToString());
                if (Bottom != null)
                    writer.WriteAttributeString(_attributeName + "-" + Spacing.XmlTags.Bottom, Bottom.ToString());
            }
        }


        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class
        /// </summary>
        private static class XmlTags
        {
            /// <summary>
            /// Suffix for the left cell margin or padding
            /// </summary>
            public static string Left = "left";

            /// <summary>
            /// Suffix for the top cell margin or padding
            /// </summary>
            public static string Top = "top";

            /// <summary>
            /// Suffix for the right cell margin or padding
            /// </summary>
            public static string Right = "right";

            /// <summary>
            /// Suffix for the bottom cell margin or padding
            /// </summary>
            public static string Bottom = "bottom";
        }

        #endregion
    }
}
