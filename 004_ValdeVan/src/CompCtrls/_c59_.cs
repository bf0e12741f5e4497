using System.Windows.Forms;
using GalriVia;
using static GalriVia.FTComponent.ComponentGraphics;

namespace CompCtrls
{
    /// <summary>
    /// The junction (T-connector) style picker under the name the properties dialog uses, with
    /// the names it sets: the four directions (_fffd_, le, _f2645_, _f8d1_ = north, south, east,
    /// west; the dialog always sets all four together), _f8d2_ = showInterruption, _f8d3_ =
    /// showBridge, _f8d4_ = showJunction, _f8d0_ = callBack, _f8d8_() = GetSelectedBitmap().
    /// </summary>
    public class _c59_ : JunctionStyleControl
    {
        public bool _fffd_ { get { return north; } set { north = value; } }
        public bool le { get { return south; } set { south = value; } }
        public bool _f2645_ { get { return east; } set { east = value; } }
        public bool _f8d1_ { get { return west; } set { west = value; } }
        public bool _f8d2_ { get { return showInterruption; } set { showInterruption = value; } }
        public bool _f8d3_ { get { return showBridge; } set { showBridge = value; } }
        public bool _f8d4_ { get { return showJunction; } set { showJunction = value; } }
        public CallBackDelegate _f8d0_ { get { return callBack; } set { callBack = value; } }
        public System.Drawing.Bitmap _f8d8_() { return GetSelectedBitmap(); }
    }
}
