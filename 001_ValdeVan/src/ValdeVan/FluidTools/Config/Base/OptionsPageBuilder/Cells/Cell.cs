#region Using Directives

using System;
using System.Globalization;

#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells
{
    /// <summary>
    /// Represents a cell.
    /// </summary>
    public class Cell : AbstractXmlElement
    {
        /// <summary>
        /// Get the cell type (in xml).
        /// </summary>
        /// <value>The type of the cell.</value>
        public string CellType
        {
            // Subclasses may overwrite this after the base constructor. NumericTextBox and
            // PathTextBox do so.
            get { return GetAttribute(XmlTags.Type); }
            protected set { SetAttribute(XmlTags.Type, value); }
        }

        /// <summary>
        /// Gets the option id of the cell.
        /// </summary>
        /// <value>The option id.</value>
        public string Option
        {
            get { return GetAttribute(XmlTags.Option); }
            // Private setter: the option key is fixed by the constructor and cannot be changed
            // afterwards.
            private set { SetAttribute(XmlTags.Option, value); }
        }

        /// <summary>
        /// Gets or sets the enable condition of the cell.
        /// </summary>
        /// <value>The enable condition.</value>
        public string Enabled
        {
            get { return GetAttribute(XmlTags.Enabled); }
            set { SetAttribute(XmlTags.Enabled, value); }
        }

        /// <summary>
        /// Gets or sets the enable condition of the cell. 
        /// </summary>
        /// <value>The enable condition.</value>
        /// <remarks>
        /// The value need to be a comma (,) seperated list of options
        /// All options are grouped with the logical 'or' condition unless one or more condition is found
        /// starting with a '!'. If so all these are grouped with the logical 'or' condition and need to
        /// be satisfied.
        /// </remarks>
        public string Enable
        {
            // Separate from Enabled, which is its own "enabled" attribute. The two are not
            // synchronised.
            get { return GetAttribute(XmlTags.Enable); }
            set { SetAttribute(XmlTags.Enable, value); }
        }

        /// <summary>
        /// Gets or sets the disable condition of the cell. 
        /// </summary>
        /// <value>The disable condition.</value>
        /// <remarks>
        /// The value need to be a comma (,) seperated list of options
        /// All options are grouped with the logical 'or' condition unless one or more condition is found
        /// starting with a '!'. If so all these are grouped with the logical 'or' condition and need to
        /// be satisfied.
        /// </remarks>
        public string Disable
        {
            get { return GetAttribute(XmlTags.Disable); }
            set { SetAttribute(XmlTags.Disable, value); }
        }

        /// <summary>
        /// Always 0 or greater. 0 means no "col-span" attribute is written.
        /// </summary>
        private int _colSpan;
        /// <summary>
        /// Gets or sets the number of columns to span.
        /// </summary>
        public int ColSpan
        {
            get { return _colSpan; }
            set
            {
                // Zero or negative input is normalised to 0, so -3 behaves like "not set".
                if (value > 0)
                    _colSpan = value;
                else
                    _colSpan = 0;

                // Only a positive span is written, in invariant culture. For example, 2 is written
                // as col-span="2".
                if (_colSpan > 0)
                    SetAttribute(XmlTags.ColSpan, _colSpan.ToString(CultureInfo.InvariantCulture));
                else
                    SetAttribute(XmlTags.ColSpan, null);
            }
        }

        /// <summary>
        /// Gets or sets the text key (if null or empty: the option key will be used).
        /// </summary>
        public string ToolTip
        {
            get { return GetAttribute(XmlTags.ToolTip); }
            set { SetAttribute(XmlTags.ToolTip, value); }
        }

        /// <summary>
        /// Gets or sets the identifier for groups of fields that would work best with the same width.
        /// </summary>
        public string MaxWidthGroup
        {
            get { return GetAttribute(XmlTags.MaxWidthGroup); }
            set { SetAttribute(XmlTags.MaxWidthGroup, value); }
        }


        /// <summary>
        /// Gets or sets the option whose visibility the cell follows (e.g. the label of an option).
        /// </summary>
        public string VisibleWith
        {
            get { return GetAttribute(XmlTags.VisibleWith); }
            set { SetAttribute(XmlTags.VisibleWith, value); }
        }

        /// <summary>Initializes a new instance of the <see cref="Cell" /> class.</summary>
        /// <param name="xmlTypeIdentfier">The xml type (name) of the cell.</param>
        /// <param name="option">The option id.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        public Cell (string xmlTypeIdentfier, string option, int colSpan) : base("cell")
        {
            // The type is set first, so every cell element carries it even if the option is null.
            CellType = xmlTypeIdentfier;
            Option = option;
            // A span of 0 or less skips the setter, so no "col-span" attribute is created.
            if (colSpan > 0)
                ColSpan = colSpan;
        }

        /// <summary>Initializes a new instance of the <see cref="Cell" /> class.</summary>
        /// <param name="xmlTypeIdentfier">The xml type (name) of the cell.</param>
        /// <param name="option">The option id.</param>
        public Cell (string xmlTypeIdentfier, string option) : this(xmlTypeIdentfier, option, 0)
        {
        }

        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class
        /// </summary>
        private static class XmlTags
        {
            /// <summary>
            /// Name of the attribute (xml-tag) that defines the cell type
            /// </summary>
            /// <remarks>
            /// <para>The value must be a valid cell type (corresponding to the name of an child cell class) and cannot
            ///     be null
            /// </para>
            /// </remarks>
            public static string Type = "type";

            /// <summary>
            /// Name of the attribute (xml-tag) that defines the option id
            /// </summary>
            public static string Option = "option";

            /// <summary>
            /// Name of the attribute (xml-tag) that sets the cell enable state
            /// </summary>
            /// <remarks>
            /// <para>The value must be a string (one value, case insensitive)
            /// </para>
            /// </remarks>
            public static string Enabled = "enabled";

            /// <summary>
            /// Name of the attribute (xml-tag) that defines if a cell needs to be enabled
            /// </summary>
            /// <remarks>
            /// <para>
            /// The value inside this element must be a comma (<c>,</c>) seperated list of option keys
            /// </para>
            /// </remarks>
            public static string Enable = "enable";

            /// <summary>
            /// Name of the attribute (xml-tag) that defines if a cell needs to be disabled
            /// </summary>
            /// <remarks>
            /// <para>
            /// The value inside this element must be a comma (<c>,</c>) seperated list of option keys
            /// </para>
            /// </remarks>
            public static string Disable = "disable";

            /// <summary>
            /// Name of the attribute (xml-tag) that defines the number of columns to span
            /// </summary>
            public static string ColSpan = "col-span";

            /// <summary>
            /// Name of the attribute (xml-tag/tooltip key for the gui) that defines the option tooltip
            /// </summary>
            public static string ToolTip = "tooltip";

            /// <summary>
            /// Defines the identifier for groups of fields that would work best with the same width.
            /// </summary>
            /// <remarks>
            /// <para>
            /// The string can be anything and not translated, but it should be related to the option or action.
            /// </para>
            /// </remarks>
            public static string MaxWidthGroup = "max-width-group";

            /// <summary>
            /// Name of the attribute (xml-tag) that names the option whose visibility the cell follows
            /// </summary>
            public static string VisibleWith = "visible-with";
        }

        #endregion
    }
}
