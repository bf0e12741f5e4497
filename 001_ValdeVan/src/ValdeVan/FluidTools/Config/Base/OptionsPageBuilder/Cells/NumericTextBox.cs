#region Using Directives

using System;

#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a numeric textbox element.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        /// <summary>
        /// Gets or sets a value indicating whether the tooltip show the min/max values.
        /// </summary>
        public bool MinMaxToolTip
        {
            // Reads "true" in any letter case as true. A missing attribute or any other value is
            // false.
            get { return string.Equals(GetAttribute(XmlTags.MinMaxToolTip), "true", StringComparison.OrdinalIgnoreCase); }
            set
            {
                // Only "true" is ever written. False removes the attribute.
                if (value)
                    SetAttribute(XmlTags.MinMaxToolTip, "true");
                else
                    SetAttribute(XmlTags.MinMaxToolTip, null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericTextBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public NumericTextBox (string option, int colSpan) : base(option, colSpan)
        {
            // Overwrites the "textbox" type set by the TextBox base constructor. TextBox
            // attributes such as read-only still apply.
            CellType = "num-textbox";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericTextBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        public NumericTextBox (string option) : this(option, 0)
        {
        }


        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class.
        /// </summary>
        private static class XmlTags
        {
            /// <summary>
            /// Name of attribute (xml-tag) thats defines if the tooltip shows the min/max values.
            /// </summary>
            public static string MinMaxToolTip = "min-max-tooltip";
        }

        #endregion
    }
}
