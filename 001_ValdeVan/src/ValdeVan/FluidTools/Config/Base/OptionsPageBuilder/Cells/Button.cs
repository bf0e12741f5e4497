#region Using Directives


#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a button element.
    /// </summary>
    public class Button : Cell
    {
        /// <summary>
        /// Gets or sets the text that will be shown on the button.
        /// </summary>
        /// <value>The text of the button.</value>
        public string Text
        {
            // Stored as the "text" attribute. Null removes it, if SetAttribute treats null that
            // way as the other setters here rely on.
            get { return GetAttribute(XmlTags.Text); }
            set { SetAttribute(XmlTags.Text, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Button"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="text">The text.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public Button (string option, string text, int colSpan) : base("button", option, colSpan)
        {
            // The base constructor has already set the type and option before the text is
            // assigned.
            Text = text;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Button"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="text">The text.</param>
        public Button (string option, string text) : this(option, text, 0)
        {
        }

        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class.
        /// </summary>
        protected static class XmlTags
        {
            /// <summary>
            /// Name of attribute (xml-tag) that defines the text that will be shown.
            /// </summary>
            public static string Text = "text";
        }

        #endregion
    }
}
