/*
 * Defines a "line-cap" cell with a Reverse flag kept in the cell's "reverse" attribute through the
 * base GetAttribute and SetAttribute; the shorter constructor uses column 0.
 */
using System;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

namespace ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder.Cells
{
    public class LineCapCell : Base.OptionsPageBuilder.Cells.Cell
    {
        public bool Reverse
        {
            get
            {
                // Any other value, including a missing one or "yes", reads as false; "TRUE" reads
                // as true.
                if (string.Equals(GetAttribute(XmlTags.Reverse), "true", StringComparison.OrdinalIgnoreCase))
                    return true;
                else
                    return false;
            }

            set
            {
                // False is written as null rather than "false", so only a true flag stores a
                // string.
                if (value)
                    SetAttribute(XmlTags.Reverse, "true");
                else
                    SetAttribute(XmlTags.Reverse, null);

            }
        }

        public LineCapCell(string option, int column)
            : base("line-cap", option, column)
        {
        }

        public LineCapCell(string option)
            : this(option, 0)
        {
        }

        #region Nested class

        protected static class XmlTags
        {
            public static string Reverse = "reverse";
        }

        #endregion
    }
}
