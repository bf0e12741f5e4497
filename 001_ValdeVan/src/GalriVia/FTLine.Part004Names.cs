using System.Collections.Generic;

namespace GalriVia
{
    // The names under which part 004 uses members of FTLine that FTLine.cs declares under another name.
    public partial class FTLine
    {
        public void GetMovingRect(List<RectangleD> rects) { _f3553_(rects); }
        public static SegmentD GetNearestSegment(PointD obj_center, PointD[] points_array, out int index) { return _f3543_(obj_center, points_array, out index); }
        public PointD[] GetPaths() { return _f3542_(); }
        public SegmentD SearchPath(int index) { return _f354b_(index); }
        /// <summary>A point of the line as it stands now (GetPoint0) and as it stood when the drag began (GetPoint1, the saved points GetPaths gives).</summary>
        public PointD GetPoint0(int index) { return _f354a_(index); }
        public PointD GetPoint1(int index) { return _f354c_(index); }
    }
}
