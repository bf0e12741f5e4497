using System.Collections.Generic;
using System.Windows.Forms;

namespace CanvasProvider
{
    // The provider's members under the names the curve editors and property pages use.
    public partial class CanvasProvider
    {
        public void _f10c_(List<Canvas.BearPoint> bearPoints) { SetBearPoints(bearPoints); }
        public double _f11a_ { get { return RangeMinX; } set { RangeMinX = value; } }
        public double _f11b_ { get { return RangeMaxX; } set { RangeMaxX = value; } }
        public double _f11c_ { get { return RangeMinY; } set { RangeMinY = value; } }
        public double _f11d_ { get { return RangeMaxY; } set { RangeMaxY = value; } }
        public bool _f12c_ { get { return CanvasOption; } set { CanvasOption = value; } }
    }
}
