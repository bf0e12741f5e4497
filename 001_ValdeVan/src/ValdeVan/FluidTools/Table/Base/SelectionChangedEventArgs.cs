/*
 * A carrier of per-label style values (fore colour, symbol colour, font family, size and style),
 * each kept in its own list that starts empty.
 */
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Table.Base
{
    public class SelectionChangedEventArgs
    { 
        public System.Collections.Generic.List<System.Drawing.Color> LabelForeColor { get; set; }

        public System.Collections.Generic.List<System.Drawing.Color> SymbolColor { get; set; }

        public System.Collections.Generic.List<string> LabelFontFamily { get; set; }

        public System.Collections.Generic.List<double> LabelFontSize { get; set; }

        public System.Collections.Generic.List<System.Drawing.FontStyle> LabelFontStyle { get; set; }


        public SelectionChangedEventArgs()
        {
            // Each list has room for one entry but holds none; the class itself keeps no rule that
            // the five lists stay the same length.
            LabelForeColor = new List<System.Drawing.Color>(1);
            SymbolColor = new List<System.Drawing.Color>(1);
            LabelFontFamily = new List<string>(1);
            LabelFontSize = new List<double>(1);
            LabelFontStyle = new List<System.Drawing.FontStyle>(1);
        }
    }
}
