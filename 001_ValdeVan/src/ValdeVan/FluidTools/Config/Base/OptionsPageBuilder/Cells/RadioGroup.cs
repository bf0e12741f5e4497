#region Using Directives

using System;

#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a radio group element.
    /// </summary>
    public class RadioGroup : Cell
    {
        /// <summary>
        /// Defaults to TopDown, the first enum value, which is never written as an attribute.
        /// </summary>
        private FlowDirectionType _flowDirection;
        /// <summary>
        /// Gets or sets the direction the cell will go when showing multiple cells (the natural flow direction).
        /// </summary>
        public FlowDirectionType FlowDirection
        {
            // Returns the field, not the attribute, so it shows what was last set through this
            // property.
            get { return _flowDirection; }
            set
            {
                _flowDirection = value;
                // The enum name is lowercased, so LeftToRight is written as "lefttoright". TopDown
                // removes the attribute because it is the default.
                if (_flowDirection != FlowDirectionType.TopDown)
                    SetAttribute(XmlTags.FlowDirection, _flowDirection.ToString("g").ToLowerInvariant());
                else
                    SetAttribute(XmlTags.FlowDirection, null);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="RadioGroup"/> is shown as button.
        /// </summary>
        public bool ShowAsButton
        {
            // Only the exact, case-sensitive value "button" counts as true.
            get { return GetAttribute(XmlTags.Appearance) == XmlTags.Button; }
            set
            {
                // False removes the attribute, so the default radio look is never written out.
                if (value)
                    SetAttribute(XmlTags.Appearance, Cells.RadioGroup.XmlTags.Button);
                else
                    SetAttribute(XmlTags.Appearance, null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadioGroup"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public RadioGroup (string option, int colSpan) : base("radio", option, colSpan)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadioGroup"/> class.
        /// </summary>
        /// <param name="option">The option key (and tooltip key).</param>
        public RadioGroup (string option) : this(option, 0)
        {
        }

        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class.
        /// </summary>
        protected static class XmlTags
        {
            /// <summary>
            /// Name of attribute (xml-tag) that defines the direction the cell will go when showing multiple cells.
            /// </summary>
            /// <remarks>
            /// <para>The value is "lefttoright", "righttoleft" or "bottomup"; it is left out for "topdown".
            /// </para>
            /// </remarks>
            public static string FlowDirection = "flow-direction";

            /// <summary>
            /// Name of the attribute (xml-tag) that defines how the radio group is represented.
            /// </summary>
            /// <remarks>
            /// <para>The value must be "button" or by default it will be "radio".
            /// </para>
            /// </remarks>
            public static string Appearance = "appearance";

            /// <summary>
            /// The value for the attribute <see cref="Appearance"/>.
            /// </summary>
            /// <remarks>
            /// <para>If set the radio group will be appear like buttons.
            /// </para>
            /// </remarks>
            public static string Button = "button";
        }


        /// <summary>
        /// Flow direction.
        /// </summary>
        public enum FlowDirectionType
        {
            /// <summary>
            /// Flow controls Top to bottom.
            /// </summary>
            TopDown,

            /// <summary>
            /// Flow controls Left to right.
            /// </summary>
            LeftToRight,

            /// <summary>
            /// Flow controls Right to left.
            /// </summary>
            RightToLeft,

            /// <summary>
            /// Flow controls Bottom to top.
            /// </summary>
            BottomUp
        }

        #endregion
    }
}
