using System.Collections.Generic;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    // The names under which the signal symbol (DiagramSignal) calls its port, the connection its line starts from.
    internal partial class _c31e_
    {
        public _c322_ GetEdge() => _f5677_();
        public void AttachEdge(_c322_ line) => _f5678_(line);
        /// <summary>Whether the line is attached with its first point (_f567a_).</summary>
        public void EmbedPoints(bool withStartPoint) => _f567a_(withStartPoint);
        public void Write(XElement node, _c320_ diagram, List<_c322_._c323_> pointList) => _f5610_(node, diagram, pointList);
    }
}
