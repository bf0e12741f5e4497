using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Canvas
{
    // The canvas members under the names the canvas provider and the curve editors use.
    public partial class Canvas
    {
        public void _f10c_(List<BearPoint> bearPoints) { SetBearPoints(bearPoints); }
        public void _f10c_(BearPoint[] bearPoints) { SetBearPoints(bearPoints); }
        public double _f11a_ { get { return RealUserSectionMinX; } set { RealUserSectionMinX = value; } }
        public double _f11b_ { get { return RealUserSectionMaxX; } set { RealUserSectionMaxX = value; } }
        public double _f11c_ { get { return RealUserSectionMinY; } set { RealUserSectionMinY = value; } }
        public double _f11d_ { get { return RealUserSectionMaxY; } set { RealUserSectionMaxY = value; } }
        public int _f123_ { get { return PanelHeight; } set { PanelHeight = value; } }
        public int _f124_ { get { return PanelWidth; } set { PanelWidth = value; } }
        public bool _f12c_ { get { return ZoomByDrawingRectangle; } set { ZoomByDrawingRectangle = value; } }
    }
}
