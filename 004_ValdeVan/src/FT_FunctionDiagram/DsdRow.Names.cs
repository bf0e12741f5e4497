using System.Collections.Generic;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    // The names under which the diagram, the editor, the texts and the signal symbols call a row.
    partial class DsdRow
    {
        public DsdDescriptionColumn GetDescription() => GetDescriptionColumn();
        public DsdDescriptionColumn GetTextBoxRow() => GetDescriptionColumn();
        public DsdDiagramColumn _f5688_() => GetDiagramColumn();
        public DsdDiagramColumn GetDiagram() => GetDiagramColumn();
        public double _f55d1_() => GetDescriptionWidth();

        /// <summary>
        /// Writes the row with what lies in it: the diagram column takes the signals, line points and
        /// connections of the diagram that belong to the row with the given index (Write).
        /// </summary>
        public void _f5610_(XElement node, int rowIndex, List<DiagramSignal> marks, List<DsdSignalLine.LinePoint> linePoints, List<DsdLineConnector> connections)
            => Write(node, rowIndex, connections, linePoints, marks);
    }
}
