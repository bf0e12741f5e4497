using System.Collections.Generic;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    // The names under which the texts (DsdText) and the signal symbols (DiagramSignal) call the signal line.
    internal partial class DsdSignalLine
    {
        public void FindNearestSegment(ref double x, ref double y, ref int segmentNo) => _f56f3_(ref x, ref y, ref segmentNo);
        public void GetPoint(int no, ref double x, ref double y, ref int attributes) => _f56e9_(no, ref x, ref y, ref attributes);
        public int GetPointCount() => _f56e8_();
        public void AddPoint(double x, double y, int attributes) => _f56e4_(x, y, attributes);
        public void FinishLine() => _f56dc_();
        public void SetStartPort(DsdLineConnector port) => _f56de_(port);
        public void SetEndPort(DsdLineConnector port) => _f56e0_(port);
        public System.Drawing.Color GetColor() => _f56cd_();
        public void SetDescriptionSegment(int n) => _f5706_(n);
        public void SetDescriptionPosition(double q) => _f5708_(q);
        /// <summary>Recalculates the bounds and the places of description, arrows and connections (_f55f0_).</summary>
        public void UpdateLayout() => _f55f0_();
        /// <summary>Hides the description; its additional description, a part of it, goes with it (SetShowDescription).</summary>
        public void RemoveDescription(bool andSub) => SetShowDescription(false);
        public void RemoveAdditionalDescription(bool andSub) => SetShowAdditionalDescription(false);

        public static int ReadSignalline(XElement node, Dsd dsd, GraphicObject pointsRefObject, ref int objectCount, Dictionary<int, GraphicObject> objectOfId, int version)
            => _f5717_(node, dsd, pointsRefObject, ref objectCount, objectOfId, version);
    }
}
