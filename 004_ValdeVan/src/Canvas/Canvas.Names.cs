using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Canvas
{
    // The canvas members under the names the canvas provider and the curve editors use.
    public partial class Canvas
    {
        public delegate_GetYval _f9d_ { get { return ExternCalcY; } set { ExternCalcY = value; } }
        public bool _f108_ { get { return GridXVisible; } set { GridXVisible = value; } }
        public bool _f109_ { get { return GridYVisible; } set { GridYVisible = value; } }
        public Color _f10a_ { get { return GridColor; } set { GridColor = value; } }
        public void _f10c_(List<BearPoint> bearPoints) { SetBearPoints(bearPoints); }
        public void _f10c_(BearPoint[] bearPoints) { SetBearPoints(bearPoints); }
        public int _f110_ { get { return HitRadius; } set { HitRadius = value; } }
        public int _f111_ { get { return MarkerSize; } set { MarkerSize = value; } }
        public int _f112_ { get { return MarkerSizeNormal; } set { MarkerSizeNormal = value; } }
        public int _f113_ { get { return MarkerSizeSelected; } set { MarkerSizeSelected = value; } }
        public Color _f114_ { get { return BearPointBorderColor; } set { BearPointBorderColor = value; } }
        public Color _f115_ { get { return BearPointSelectedBorderColor; } set { BearPointSelectedBorderColor = value; } }
        public Color _f116_ { get { return BearPointFixedBorderColor; } set { BearPointFixedBorderColor = value; } }
        public double _f11a_ { get { return RealUserSectionMinX; } set { RealUserSectionMinX = value; } }
        public double _f11b_ { get { return RealUserSectionMaxX; } set { RealUserSectionMaxX = value; } }
        public double _f11c_ { get { return RealUserSectionMinY; } set { RealUserSectionMinY = value; } }
        public double _f11d_ { get { return RealUserSectionMaxY; } set { RealUserSectionMaxY = value; } }
        public bool _f120_ { get { return XLabelsVisible; } set { XLabelsVisible = value; } }
        public bool _f121_ { get { return YLabelsVisible; } set { YLabelsVisible = value; } }
        public Color _f122_ { get { return LabelColor; } set { LabelColor = value; } }
        public int _f123_ { get { return PanelHeight; } set { PanelHeight = value; } }
        public int _f124_ { get { return PanelWidth; } set { PanelWidth = value; } }
        public int _f127_ { get { return PanelLeft; } set { PanelLeft = value; } }
        public int _f128_ { get { return PanelTop; } set { PanelTop = value; } }
        public bool _f12c_ { get { return ZoomByDrawingRectangle; } set { ZoomByDrawingRectangle = value; } }
        public int _f12d_ { get { return MinDragDistanceX; } set { MinDragDistanceX = value; } }
        public int _f12e_ { get { return MinDragDistanceY; } set { MinDragDistanceY = value; } }
        public Color _f12f_ { get { return SelectionRectangleColor; } set { SelectionRectangleColor = value; } }
        public Font _f130_ { get { return xLableFont; } set { xLableFont = value; } }
        public Font _f131_ { get { return yLableFont; } set { yLableFont = value; } }
        public Font _f132_ { get { return axisNameFont; } set { axisNameFont = value; } }
        public string _f133_ { get { return xName; } set { xName = value; } }
        public string _f134_ { get { return yName; } set { yName = value; } }
        public Pen _f135_ { get { return _penLimit_1; } set { _penLimit_1 = value; } }
        public Pen _f136_ { get { return _penLimit_2; } set { _penLimit_2 = value; } }
        public Pen _f137_ { get { return _penLimit_3; } set { _penLimit_3 = value; } }
        public Keys _f139_ { get { return MultiSelectKey1; } set { MultiSelectKey1 = value; } }
        public Keys _f13a_ { get { return MultiSelectKey2; } set { MultiSelectKey2 = value; } }
        public Color _f13b_ { get { return SelectionRectangleBorderColor; } set { SelectionRectangleBorderColor = value; } }
        public Color _f13c_ { get { return LineSelectionColor; } set { LineSelectionColor = value; } }
        public Brush _f13d_ { get { return LineSelectionBrush; } set { LineSelectionBrush = value; } }
        public int _f13f_ { get { return dispStepMin; } set { dispStepMin = value; } }
        public int _f140_ { get { return dispStepMax; } set { dispStepMax = value; } }
        public int _f141_ { get { return dispStepMinY; } set { dispStepMinY = value; } }
        public int _f142_ { get { return dispStepMaxY; } set { dispStepMaxY = value; } }
        public Color _f143_ { get { return panelBackColor; } set { panelBackColor = value; } }
        public Color _f144_ { get { return panelColor; } set { panelColor = value; } }
        public Color _f145_ { get { return PenLimit2Color; } set { PenLimit2Color = value; } }
        public int _f146_ { get { return PenLimit2Width; } set { PenLimit2Width = value; } }
        public int _f147_ { get { return GridWidth; } set { GridWidth = value; } }
        public int _f148_ { get { return SelectionRectangleWidth; } set { SelectionRectangleWidth = value; } }
        public int _f149_ { get { return LineSelectionWidth; } set { LineSelectionWidth = value; } }
        public void _f156_() { Destructor(); }
        public void _f157_() { RefreshPanel(); }
        public static bool _f19a_(Keys key) { return IsKeyPressed(key); }
        public BearPoint[] _f1b2_() { return GetSelectedBearPoints(); }
        public void _f1b5_() { ClearSelection(); }
        public void _f1b6_() { RefreshPanel(); }
        public double _f1c9_(double d) { return InvertY(d); }
        public double _f1ca_(double d) { return DisplayToRealX(d); }
        public double _f1cc_(double d) { return DisplayToRealY(d); }
    }
}
