using System.Drawing;
using FT_FunctionDiagram;

namespace FunctionDiagramGUI
{
    /// <summary>
    /// The diagram's properties dialog (FunctionDiagramPropertiesDialog) under the name the editor (FunctionDiagramEditorForm) opens it by.
    /// </summary>
    internal class _c328_ : FunctionDiagramPropertiesDialog
    {
        internal _c328_(int descriptionColumnCount, double descriptionColumnWidth_px, int diagramColumnCount, int separatorInterval,
            int separatorStartColumn, double diagramColumnWidth, double rowHeight, Color diagramColor, OpenHelp openHelp)
            : base(descriptionColumnCount, descriptionColumnWidth_px, diagramColumnCount, separatorInterval, separatorStartColumn,
                  diagramColumnWidth, rowHeight, diagramColor, openHelp)
        {
        }

        internal int _f5790_ => DescriptionColumnCount;
        internal double _f5791_ => DescriptionColumnWidth;
        internal int _f5792_ => DiagramColumnCount;
        internal int _f5793_ => SeparatorInterval;
        internal int _f5794_ => SeparatorStartColumn;
        internal double _f5795_ => DiagramColumnWidth;
        internal double _f5796_ => RowHeight;
        internal Color _f5797_ => DiagramColor;
    }
}
