using System.Collections.Generic;

namespace GalriVia
{
    // The names under which part 004 uses members of FTConnector that it holds under another name.
    public partial class FTConnector
    {
        /// <summary>Routes the connector's line around the obstacles (the drop's route optimizer).</summary>
        public void GetDirections(out bool up, out bool down, out bool left, out bool right) { GetFreeDirections(out up, out down, out left, out right); }
        /// <summary>The connector's ident within its component.</summary>
        public string LocalId { get { return _f2e1f_; } set { _f2e1f_ = value; } }
        public string _id_string { get { return _f2e1f_; } set { _f2e1f_ = value; } }
        public FTObject.SymbolType Medium { get { return ConnectionType; } set { ConnectionType = value; } }
        public FTObject.SymbolType type { get { return ConnectionType; } set { ConnectionType = value; } }
        /// <summary>The connector's label data (ConnectorLabelInfo: kind, left/right position, description, editable, inherited designation).</summary>
        public ConnectorLabelInfo LabelInfo { get { return _f3a98_; } set { _f3a98_ = value; } }
        public partial class ConnectorGraphics
        {
            public ref PointD Position => ref position;
            // As ComponentGraphics._f3531_: keep only the special states of the mask / clear one.
            public void _f3531_(int mask) { MaskSpecialStates(mask); }
            public void _f3531_(SpecialState state) { ClearSpecialState(state); }
        }

        public void Hook(SetStatusTextDelegate statusCallback, List<RectangleD> obstacles) { MoveBendsOffObstacles(statusCallback, obstacles); }
    }
}
