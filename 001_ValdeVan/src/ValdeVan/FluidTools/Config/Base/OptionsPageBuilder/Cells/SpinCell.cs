#region Using Directives

using System;

#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a spin control element.
    /// </summary>
    public class SpinCell : Cell
    {
        /// <summary>
        /// Gets or sets a value indicating whether the value can be changed with the keyboard or not.
        /// </summary>
        public bool ReadOnly
        {
            // Reads "true" in any letter case as true. A missing attribute or any other value is
            // false.
            get { return string.Equals(GetAttribute(XmlTags.ReadOnly), "true", StringComparison.OrdinalIgnoreCase); }
            set
            {
                // Only "true" is ever written. False removes the attribute.
                if (value)
                    SetAttribute(XmlTags.ReadOnly, "true");
                else
                    SetAttribute(XmlTags.ReadOnly, null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpinCell"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public SpinCell (string option, int colSpan) : base("spin", option, colSpan)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpinCell"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        public SpinCell (string option) : this(option, 0)
        {
        }

        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class.
        /// </summary>
        protected static class XmlTags
        {
            /// <summary>
            /// Name of the attribute (xml-tag) that enables/disables read-only state of the control.
            /// </summary>
            /// <remarks>
            /// <para>
            /// The value must be a string (one value, case insensitive).
            /// </para>
            /// </remarks>
            public static string ReadOnly = "read-only";
        }

        #endregion
    }
}
