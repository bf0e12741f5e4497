using System.Collections.Generic;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    // The names under which the signal symbol (DiagramSignal) calls its port, the connection its line starts from.
    internal partial class DsdLineConnector
    {
        public DsdSignalLine GetEdge() => _f5677_();
        public void AttachEdge(DsdSignalLine line) => _f5678_(line);
        /// <summary>Whether the line is attached with its first point (SetConnectedWithStartPoint).</summary>
        public void EmbedPoints(bool withStartPoint) => SetConnectedWithStartPoint(withStartPoint);
        public void Write(XElement node, DsdDiagramColumn diagram, List<DsdSignalLine.LinePoint> pointList) => _f5610_(node, diagram, pointList);
    }
}
