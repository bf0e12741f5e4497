using System.Collections.Generic;
using System.Windows.Forms;

namespace CanvasProvider
{
    // The provider's members under the names the curve editors and property pages use.
    public partial class CanvasProvider
    {
        public Canvas.Canvas _f23a_ { get { return canvas; } }
        public void _f10c_(List<Canvas.BearPoint> bearPoints) { SetBearPoints(bearPoints); }
        public bool _f202_ { get { return LinearZoomX; } set { LinearZoomX = value; } }
        public bool _f203_ { get { return LinearZoomY; } set { LinearZoomY = value; } }
        public int _f204_ { get { return LogZoomRangeX; } set { LogZoomRangeX = value; } }
        public int _f205_ { get { return LogZoomRangeY; } set { LogZoomRangeY = value; } }
        public uint _f206_ { get { return SpacingX; } set { SpacingX = value; } }
        public uint _f207_ { get { return SpacingY; } set { SpacingY = value; } }
        public TrackBar _f208_ { get { return TrackBarX; } }
        public TrackBar _f209_ { get { return TrackBarY; } }
        public HScrollBar _f20a_ { get { return HorizontalScrollBar; } }
        public VScrollBar _f20b_ { get { return VerticalScrollBar; } }
        public double _f11a_ { get { return RangeMinX; } set { RangeMinX = value; } }
        public double _f11b_ { get { return RangeMaxX; } set { RangeMaxX = value; } }
        public double _f11c_ { get { return RangeMinY; } set { RangeMinY = value; } }
        public double _f11d_ { get { return RangeMaxY; } set { RangeMaxY = value; } }
        public bool _f12c_ { get { return CanvasOption; } set { CanvasOption = value; } }
        public void _f21d_(double xStartReal, double xEndReal, double yStartReal, double yEndReal) { SetSection(xStartReal, xEndReal, yStartReal, yEndReal); }
    }
}
