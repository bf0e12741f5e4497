#region Using Directives

using System;

#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a textbox element.
    /// </summary>
    public class TextBox : Cell
    {
        /// <summary>
        /// Gets or sets the message to show in a balloon tooltip if validation fail.
        /// </summary>
        public string ErrorMessage
        {
            // Stored as the "error-message" attribute. Null removes it.
            get { return GetAttribute(XmlTags.ErrorMessage); }
            set { SetAttribute(XmlTags.ErrorMessage, value); }
        }

        /// <summary>
        /// Gets or sets the message (text) to show if the text box is empty and unfocused.
        /// </summary>
        public string CueBanner
        {
            // Stored as the "cue-banner" attribute. Null removes it.
            get { return GetAttribute(XmlTags.CueBanner); }
            set { SetAttribute(XmlTags.CueBanner, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text can be changed with the keyboard or not.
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
        /// Initializes a new instance of the <see cref="TextBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public TextBox (string option, int colSpan) : base("textbox", option, colSpan)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        public TextBox (string option) : this(option, 0)
        {
        }

        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class.
        /// </summary>
        private static class XmlTags
        {
            /// <summary>
            /// Name of the attribute (xml-tag/text key for the gui) that defines error message when validation fail.
            /// </summary>
            public static string ErrorMessage = "error-message";

            /// <summary>
            /// Name of the attribute (xml-tag/text key for the gui) that defines cue banner (empty text display).
            /// </summary>
            public static string CueBanner = "cue-banner";

            /// <summary>
            /// Name of the attribute (xml-tag) that enables/disables read-only state of the control.
            /// </summary>
            /// <remarks>
            /// <para>The value must be a string (one value, case insensitive).
            /// </para>
            /// </remarks>
            public static string ReadOnly = "read-only";
        }

        #endregion
    }
}
