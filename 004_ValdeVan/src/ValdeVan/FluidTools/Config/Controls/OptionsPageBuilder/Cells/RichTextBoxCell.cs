/*
 * Defines a "rich-textbox" cell with a read-only flag and a minimum height, both written as cell
 * attributes through the base SetAttribute. ReadOnly reads its value back from the attribute,
 * while MinHeight reads only a private field.
 */
using System;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class RichTextBoxCell : Base.OptionsPageBuilder.Cells.Cell
    {
        /// <summary>
        /// Changes only through the MinHeight setter, so it stays 0 until that setter runs,
        /// whatever the attribute holds.
        /// </summary>
        private int minHeight;

        #region Structors

        public RichTextBoxCell(string option, int column)
            : base("rich-textbox", option, column)
        {
        }

        public RichTextBoxCell(string option)
            : this(option, 0)
        {
        }

        #endregion

        #region Properties

        public bool ReadOnly
        {
            get
            {
                // A missing attribute or any text other than "true" (any case) reads as false.
                if (string.Equals(GetAttribute(XmlTags.ReadOnly), "true", StringComparison.OrdinalIgnoreCase))
                    return true;
                else
                    return false;
            }

            set
            {
                // False is stored as null, never as "false".
                if (value)
                    SetAttribute(XmlTags.ReadOnly, "true");
                else
                    SetAttribute(XmlTags.ReadOnly, null);

            }
        }

        public int MinHeight
        {
            get
            {
                return minHeight;
            }

            set
            {
                // Clamps to zero or more: -5 or 0 both become 0.
                if (value > 0)
                    minHeight = value;
                else
                    minHeight = 0;
                // A positive height is written in invariant culture, so 120 becomes "120"; zero is
                // written as null.
                if (minHeight > 0)
                    SetAttribute(XmlTags.MinHeight, minHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));
                else
                    SetAttribute(XmlTags.MinHeight, null);
            }
        }

        #endregion

        #region Nested class

        private static class XmlTags
        {
            public static string ReadOnly = "read-only";

            public static string MinHeight = "min-height";
        }

        #endregion
    }
}
