using System.Drawing;
using System.Drawing.Drawing2D;
using FunctionDiagramGUI;

namespace FT_FunctionDiagram
{
    /// <summary>
    /// The signal line dialog (SignalLineDialog) under the name the signal line (DsdSignalLine) opens it by.
    /// </summary>
    internal class _c32b_ : SignalLineDialog
    {
        internal _c32b_(bool startArrow, bool endArrow, bool description, bool additionalDescription, Color lineColor, DashStyle lineStyle, OpenHelp openHelp)
            : base(startArrow, endArrow, description, additionalDescription, lineColor, lineStyle, openHelp)
        {
        }

        internal bool _f57c1_ => StartArrow;
        internal bool _f57c2_ => EndArrow;
        internal bool _f57c3_ => ShowAdditionalDescription;
    }
}
