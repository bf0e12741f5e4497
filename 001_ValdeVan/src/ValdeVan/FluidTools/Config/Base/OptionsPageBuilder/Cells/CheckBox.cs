#region Using Directives


#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a checkbox element.
    /// </summary>
    public class CheckBox : Cell
    {
        /// <summary>
        /// Gets or sets the text that will be shown on the checkbox.
        /// </summary>
        /// <value>The text of the checkbox.</value>
        public string Text
        {
            get { return GetAttribute(XmlTags.Text); }
            set { SetAttribute(XmlTags.Text, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CheckBox"/> is shown as button.
        /// </summary>
        public bool ShowAsButton
        {
            // Only the exact, case-sensitive value "button" counts as true, so "Button" read from
            // a file would give false.
            get { return GetAttribute(XmlTags.Appearance) == XmlTags.Button; }
            set
            {
                // False removes the attribute instead of writing another value, so the default
                // look is never written out.
                if (value)
                    SetAttribute(XmlTags.Appearance, Cells.CheckBox.XmlTags.Button);
                else
                    SetAttribute(XmlTags.Appearance, null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="text">The text.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public CheckBox (string option, string text, int colSpan) : base("checkbox", option, colSpan)
        {
            // The base constructor has already set the type "checkbox" and the option before the
            // text is assigned.
            Text = text;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBox"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="text">The text.</param>
        public CheckBox (string option, string text) : this(option, text, 0)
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

            /// <summary>
            /// Name of the attribute (xml-tag) that defines how the checkbox is represented.
            /// </summary>
            /// <remarks>
            /// <para>The value must be "button" or by default it will be "check".
            /// </para>
            /// </remarks>
            public static string Appearance = "appearance";

            /// <summary>
            /// The value for the attribute <see cref="Appearance"/>.
            /// </summary>
            /// <remarks>
            /// <para>If set the checkbox will be appear like a button.
            /// </para>
            /// </remarks>
            public static string Button = "button";
        }

        #endregion
    }
}
