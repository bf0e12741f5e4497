/*
 * Implements a WinForms user control that plots a function supplied through ExternCalcY over a
 * movable real-valued section and lets the user place, drag, select and delete marker points
 * (BearPoints) on it. Bear points live in a short history of lists, newest at index 0, and every
 * query goes through BearPoints(), which returns a sorted copy of the visible points of the active
 * entry. Painting is split in two: the outer control draws the frame, axis names and tick labels
 * in the margins, while the inner panel renders grid, curve, markers and the selection rectangle
 * into a cached bitmap. The grid pass also records which pixel columns and rows carry grid lines,
 * and the mouse handlers read those arrays back to snap dragged points. Mouse down, move and up
 * form a small state machine over m_bpointInQuestion and the marking points, and every coordinate
 * change goes through the DisplayToReal and RealToDisplay conversions based on the four ShortTime
 * section fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Canvas
{
    public partial class Canvas : UserControl
    {
        #region [PUBLIC] DELEGTES

        /// <summary>
        /// Signature of the plotted function: it returns Y for a real X and sets valid to false
        /// when no Y exists there, in which case that sample is left out of the polyline.
        /// </summary>
        public delegate double delegate_GetYval(double x, out bool valid);

        /// <summary>
        /// The function GetBitmap evaluates for every pixel column and every bear point X; while it
        /// is null no new panel content is rendered and Canvas_Paint draws only the frame.
        /// </summary>
        public delegate_GetYval ExternCalcY;

        public delegate void delegate_RefreshBearPoints();

        /// <summary>
        /// Called at the very start of every panel paint, before the bitmap is rebuilt, so bear
        /// points or section values changed in the callback are already part of that paint.
        /// </summary>
        public delegate_RefreshBearPoints BeforePanelPaint;

        #endregion [PUBLIC] DELEGTES

        #region CONSTANTS

        /// <summary>
        /// Mask tested against the value returned by the Win32 GetKeyState call in IsKeyPressed; a
        /// key counts as pressed when all bits of this mask are set.
        /// </summary>
        public const ushort KeyDownMask = 128;

        private const string ControlName = "Canvas";

        /// <summary>
        /// Number of bear point lists kept in m_historyListBearPoints; SetBearPointsToHistory trims
        /// anything beyond this after inserting a new entry.
        /// </summary>
        private const int MaxHistoryCount = 5;

        /// <summary>
        /// Pixel distance on either side of the cursor that MouseMove searches in m_axisVals and
        /// m_axisPoints for a grid line to snap a dragged point to; 4 gives a window of 9 pixels.
        /// </summary>
        private const int SnapRange = 4;

        /// <summary>
        /// A grabbed bear point only starts following the mouse once this many seconds have passed
        /// since the mouse down, so a short click with a slight mouse movement leaves the point
        /// where it is.
        /// </summary>
        private const double MoveDelaySeconds = 0.2;

        /// <summary>
        /// Culture fixed to en-US so the tick labels always use a dot as decimal separator,
        /// whatever the current culture is.
        /// </summary>
        public static NumberFormatInfo numberDotFormat = new CultureInfo("en-US", false).NumberFormat;

        #endregion CONSTANTS

        #region [PUBLIC] EVENTS

        /// <summary>
        /// Raised on every left button press in the panel, with the hit bear point or null and the
        /// position in real and panel coordinates.
        /// </summary>
        public event EventHandler<OnMouseClickEventArgs> EventMouseClick;

        /// <summary>
        /// Raised for every mouse move over the panel, after any drag or rectangle update, carrying
        /// the point grabbed at mouse down or null.
        /// </summary>
        public event EventHandler<OnMouseMoveEventArgs> EventMouseMove;

        /// <summary>
        /// Forwards the panel's MouseWheel events unchanged; the control itself does nothing else
        /// with the wheel.
        /// </summary>
        public event EventHandler<System.Windows.Forms.MouseEventArgs> EventMouseWheel;

        /// <summary>
        /// Raised whenever a point is marked selected: by a click, a rectangle toggle, select all,
        /// or adding a point.
        /// </summary>
        public event EventHandler<OnGetBearPointEventArgs> EventBearPointGetSelection;

        /// <summary>
        /// Raised whenever a point loses its selection, including once per point when
        /// ClearSelection runs before a click.
        /// </summary>
        public event EventHandler<OnGetBearPointEventArgs> EventBearPointLostSelection;

        /// <summary>
        /// Raised by BearPointAdd after the new point is stored and selected, whether it came from
        /// a click on empty space or from a caller.
        /// </summary>
        public event EventHandler<OnGetBearPointEventArgs> EventBearPointAdded;

        /// <summary>
        /// Raised once per removed point by the Delete key or DeleteBearPoint; fixed points are
        /// skipped and raise nothing.
        /// </summary>
        public event EventHandler<OnGetBearPointEventArgs> EventBearPointDeleted;

        /// <summary>
        /// Raised on mouse up after a rectangle was dragged while ZoomByDrawingRectangle is true;
        /// the control only reports the real bounds and leaves changing the section to the handler.
        /// </summary>
        public event EventHandler<OnUserZoomedByDrawingSquare> EventZoomByDrawedRectangle;

        #endregion [PUBLIC] EVENTS

        #region [PRIVATE] VARIABLES

        /// <summary>
        /// Curve vertices in panel pixels rebuilt by GetBitmap on each paint, in display-X order,
        /// with Y already flipped so row 0 is the top of the panel.
        /// </summary>
        private List<DisplayPoint> m_listOfPoints;

        /// <summary>
        /// Sample positions for the curve: one per panel pixel column plus one per visible bear
        /// point, so the curve has a vertex at every bear point's X.
        /// </summary>
        private List<RealDisplayValue> m_listOfPointsReal;

        /// <summary>
        /// History of bear point lists, newest at index 0 and at most MaxHistoryCount entries; an
        /// entry may be null when SetBearPoints received null.
        /// </summary>
        private List<List<BearPoint>> m_historyListBearPoints;

        /// <summary>
        /// Snapshot of the visible points taken at the first drag move and kept until mouse up, so
        /// points hidden during the drag can be shown again when the dragged point moves away from
        /// their column.
        /// </summary>
        private List<BearPoint> m_listOfClickableBP;

        /// <summary>
        /// Reused buffers for the three curve segments: left of the first bear point, between the
        /// first and last, and right of the last; each is reallocated only when the needed length
        /// changes.
        /// </summary>
        private DisplayPoint[] m_ListOfAllPoints1;

        private DisplayPoint[] m_ListOfAllPoints2;

        private DisplayPoint[] m_ListOfAllPoints3;

        /// <summary>
        /// Point grabbed by the current left mouse down, or null; MouseMove drags it, MouseUp and
        /// Escape release it.
        /// </summary>
        private BearPoint m_bpointInQuestion;

        /// <summary>
        /// Bitmap the panel content is rendered into; kept between paints and recreated only when
        /// the requested size changes.
        /// </summary>
        private Bitmap m_bitmap;

        /// <summary>
        /// Font for the X tick labels; Canvas_Paint also uses it for the Y tick labels.
        /// </summary>
        private Font m_numbersFontX;

        /// <summary>
        /// Font Canvas_Paint uses for the X axis name, not for Y labels.
        /// </summary>
        private Font m_numbersFontY;

        /// <summary>
        /// Font for the rotated Y axis name.
        /// </summary>
        private Font m_axisTextFont;

        private NumberFormatInfo _numberformatForXYaxes;

        /// <summary>
        /// Set by the Escape key so the next mouse up only resets the drag state instead of
        /// creating, moving or selecting anything.
        /// </summary>
        private bool m_cancel;

        /// <summary>
        /// Flags set when Canvas_Load created the matching font or pen itself; Destructor disposes
        /// only objects whose flag is set.
        /// </summary>
        private bool m_numbersFontXInit;

        private bool m_numbersFontYInit;

        private bool m_axisTextFontInit;

        /// <summary>
        /// Flags for the three curve pens; the _penLimit setters clear them, so a pen assigned from
        /// outside is not disposed by Destructor.
        /// </summary>
        private bool m_bpenLimit_1Initialized;

        private bool m_bpenLimit_2Initialized;

        private bool m_bpenLimit_3Initialized;

        private bool m_penBearPointBorderInit;

        private bool m_penBearPointSelectedBorderInit;

        private bool m_penBearPointFixedBorderInit;

        private bool m_penSelectionRectangleInit;

        private bool m_penLineSelectionInit;

        private bool m_penGridInit;

        private bool m_penForBorderInit;

        private bool m_penForPanelInit;

        private bool m_penForPanelDisabledInit;

        private bool m_penForLabelsInit;

        /// <summary>
        /// Indexed by panel pixel column: the real X of a vertical grid line drawn at that column,
        /// 0 where no line lies, and double.MinValue for the line at real 0, since 0 already means
        /// empty.
        /// </summary>
        private double[] m_axisVals;

        /// <summary>
        /// Same as m_axisVals for rows: the real Y of the horizontal grid line drawn at that panel
        /// row.
        /// </summary>
        private double[] m_axisPoints;

        /// <summary>
        /// Section set through the RealUserSection properties; those setters also copy each bound
        /// into the displayed ShortTime section.
        /// </summary>
        private double m_leftXAxisRealUserSection;

        private double m_rightXAxisRealUserSection;

        /// <summary>
        /// Currently displayed X range; every conversion between real and panel coordinates and all
        /// grid and label drawing use these ShortTime fields.
        /// </summary>
        private double m_leftXAxisShortTime;

        private double m_rightXAxisShortTime;

        private double m_bottomYAxisRealUserSection;

        private double m_topYAxisRealUserSection;

        private double m_bottomYAxisShortTime;

        private double m_topYAxisShortTime;

        /// <summary>
        /// Index of the active entry in m_historyListBearPoints; 0 is the newest, higher values are
        /// older lists.
        /// </summary>
        private int m_namHistory;

        private Pen m_penLimit_1;

        private Pen m_penLimit_2;

        private Pen m_penLimit_3;

        private Pen m_penBearPointBorder;

        private Pen m_penBearPointSelectedBorder;

        private Pen m_penBearPointFixedBorder;

        private Pen m_penSelectionRectangle;

        private Pen m_penLineSelection;

        private Pen m_penGrid;

        private Pen m_penForBorder;

        private Pen m_penForPanel;

        private Pen m_penForPanelDisabled;

        private Pen m_penForLabels;

        private Brush m_brushLineSelection;

        private IContainer components;

        /// <summary>
        /// Inner panel that shows grid, curve and markers; the surrounding control area holds the
        /// frame, tick labels and axis names.
        /// </summary>
        private RepainterPanel m_panel;

        /// <summary>
        /// Point.Empty doubles as the not-set marker, so a press exactly at panel position (0,0)
        /// cannot start a rectangle.
        /// </summary>
        private Point m_markingStartpointDisplay = Point.Empty;//start of the marking for multiselection

        /// <summary>
        /// Stays Point.Empty until the mouse has moved at least MinDragDistanceX and
        /// MinDragDistanceY from the start; only then is a rectangle drawn and acted on at mouse
        /// up.
        /// </summary>
        private Point m_markingEndpointDisplay = Point.Empty;//end of the marking for multiselection

        /// <summary>
        /// Normalized rectangle computed during painting from the two marking points; MouseUp reads
        /// this stored copy rather than recomputing it.
        /// </summary>
        private Rectangle m_selectionRectangle = Rectangle.Empty;//current rectangle of selection

        private DateTime m_lastMouseDownTime = DateTime.MinValue;//time difference for slowing down the movement of bearpoints

        private bool m_borderVisible = true;

        private bool m_gridXVisible = true;

        private bool m_gridYVisible = true;

        private bool m_xLabelsVisible = true;

        private bool m_yLabelsVisible = true;

        /// <summary>
        /// Range in pixels that CalcDisplayUnit aims for between vertical grid lines; tick labels
        /// may still use double this step when they would overlap.
        /// </summary>
        private Int32 m_iDispStepMin = 30;

        private Int32 m_iDispStepMax = 80;

        /// <summary>
        /// Same range for the spacing of horizontal grid lines along the Y axis.
        /// </summary>
        private Int32 m_iDispStepMinY = 13;

        private Int32 m_iDispStepMaxY = 40;

        /// <summary>
        /// Minimum mouse travel in pixels, on both axes at once, before a press on empty space
        /// turns into a rectangle drag; smaller moves still count as a click.
        /// </summary>
        private Int32 m_minDragDistanceX = 4;

        private Int32 m_minDragDistanceY = 4;

        #region border-width

        /// <summary>
        /// Width of the frame drawn around the panel in Canvas_Paint; the X tick labels are placed
        /// this many pixels plus one below the panel.
        /// </summary>
        private Int32 m_nBorderWidth = 2;

        private Int32 m_nWidthLimit_1 = 1;

        private Int32 m_nWidthLimit_2 = 1;

        private Int32 m_nWidthLimit_3 = 1;

        private Int32 m_nGridWidth = 1;

        private Int32 m_nSelectionRectangleWidth = 2;

        private Int32 m_nLineSelectionWidth = 2;

        #endregion

        /// <summary>
        /// Used as a square: the X and the Y pixel distance must each be within it, not the
        /// straight-line distance.
        /// </summary>
        private Int32 m_hitRadius = 6;//radius for hitting Bearpoints

        private Int32 m_markerSize = 5;

        /// <summary>
        /// Distance in pixels from the centre to each corner of the diamond drawn for an unselected
        /// point.
        /// </summary>
        private Int32 m_markerSizeNormal = 3;

        /// <summary>
        /// Same distance for a selected point, so selected markers are drawn larger by default.
        /// </summary>
        private Int32 m_markerSizeSelected = 5;

        private Brush m_brushBP_not_selected = Brushes.Black;

        private Brush m_brushBP_selected = Brushes.Red;

        private Brush m_brushBP_fixed = Brushes.Green;

        /// <summary>
        /// Fill painted over the selection rectangle in selection mode; alpha 40 lets the points
        /// below stay visible.
        /// </summary>
        private Brush m_brushSelectionRectangle = new SolidBrush(Color.FromArgb(40, 51, 153, 255));

        private Color m_colorSelectionRectangle = Color.FromArgb(51, 153, 255);

        private Color m_colorLineSelection = Color.Blue;

        private Color m_colorBearPointBorder = Color.FromArgb(132, 172, 221);

        private Color m_colorBearPointSelectedBorder = Color.FromArgb(132, 172, 221);

        private Color m_colorBearPointFixedBorder = Color.Black;

        private Color m_colorLimit_1 = Color.Red;

        private Color m_colorLimit_2 = Color.Blue;

        private Color m_colorLimit_3 = Color.Green;

        private Color m_mainBorderColor = Color.Gray;

        private Color m_gridColor = Color.LightGray;

        private Color m_labelColor = Color.Black;

        private Color m_panelBackColor = Color.Gainsboro;

        private Color m_panelColor = Color.White;

        private Color m_panelDisabledColor = Color.FromKnownColor(KnownColor.Control);

        /// <summary>
        /// Key that, held during a mouse down, keeps the existing selection so the click toggles
        /// the hit point; checked through IsKeyPressed.
        /// </summary>
        private Keys m_multiSelectKey1 = Keys.ControlKey;

        private Keys m_multiSelectKey2 = Keys.ControlKey;

        #endregion [PRIVATE] VARIABLES

        #region [PUBLIC] SECTION PROPERTIES

        /// <summary>
        /// Hides the vertical grid lines; while hidden m_axisVals stays all zero, so dragged points
        /// no longer snap in X.
        /// </summary>
        public bool GridXVisible
        {
            get
            {
                return m_gridXVisible;
            }
            set
            {
                this.m_gridXVisible = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hides the horizontal grid lines; while hidden m_axisPoints stays all zero, so dragged
        /// points no longer snap in Y.
        /// </summary>
        public bool GridYVisible
        {
            get
            {
                return m_gridYVisible;
            }
            set
            {
                this.m_gridYVisible = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Replaces the grid pen with a new one of the current grid width; GridWidth does the same
        /// with the current color.
        /// </summary>
        public Color GridColor
        {
            get
            {
                return m_gridColor;
            }
            set
            {
                this.m_gridColor = value;
                this.m_penGrid = new Pen(this.m_gridColor, (float)this.m_nGridWidth);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Toggles the frame drawn in Canvas_Paint; the setter rebuilds the frame pen from the
        /// current color and width.
        /// </summary>
        public bool BorderVisible
        {
            get
            {
                return m_borderVisible;
            }
            set
            {
                this.m_borderVisible = value;
                this.m_penForBorder = new Pen(this.m_mainBorderColor, (float)this.m_nBorderWidth);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Read by Canvas_Paint for the frame offset and for the vertical position of the X tick
        /// labels.
        /// </summary>
        public Int32 BorderWidth
        {
            get
            {
                return m_nBorderWidth;
            }
            set
            {
                this.m_nBorderWidth = value;
                this.Invalidate();
            }
        }

        public Color BorderColor
        {
            get
            {
                return m_mainBorderColor;
            }
            set
            {
                this.m_mainBorderColor = value;
                this.m_penForBorder = new Pen(this.m_mainBorderColor, (float)this.m_nBorderWidth);
                this.Invalidate();
            }
        }

        #endregion [PUBLIC] SECTION PROPERTIES

        #region MASTER

        #region CP

        /// <summary>
        /// Returns the visible points of the active history entry as an array sorted by X, or null
        /// when there is no active entry; the array is new, so changing it does not alter the
        /// history list.
        /// </summary>
        public BearPoint[] GetBearPoints()
        {
            BearPoint[] bp = null;
            try
            {
                //geting data
                List<BearPoint> lBearPoints = BearPoints();

                //convert into array (from List)
                if (lBearPoints != null)
                { bp = lBearPoints.ToArray(); }
            }
            catch (Exception ex)
            {
                ERROR("GetBearPoints", ex.Message);
            }

            return bp;
        }

        /// <summary>
        /// Copies the array into a new list and pushes it as the newest, active history entry; a
        /// null array stores a null entry, for which BearPoints and GetBearPoints then return null.
        /// </summary>
        public void SetBearPoints(BearPoint[] bearPoints)
        {
            try
            {
                List<BearPoint> list = null;

                if (bearPoints != null)
                {
                    list = new List<BearPoint>();
                    foreach (BearPoint bp in bearPoints)
                    {
                        list.Add(bp);
                    }
                }

                //1# set the values to History
                this.SetBearPointsToHistory(list, true);

                //2# Invoke the Canvas
                this.RefreshPanel();
            }
            catch (Exception ex)
            {
                ERROR("BearPointsSet", ex.Message);
            }
        }

        /// <summary>
        /// Pushes the caller's list instance itself as the newest, active entry, so adding or
        /// removing items in that list later changes this entry; the earlier entry stays reachable
        /// through ShowNextHistory.
        /// </summary>
        public void SetBearPoints(List<BearPoint> bearPoints)
        {
            try
            {
                //1# set the values to History
                this.SetBearPointsToHistory(bearPoints, true);

                //2# Invoke the Canvas
                this.RefreshPanel();
            }
            catch (Exception ex)
            {
                ERROR("BearPointsSet", ex.Message);
            }
        }

        #endregion CP

        #region AddDelBP

        /// <summary>
        /// 	This method is making it possible, to add a new single Bearpoint via GUI
        /// </summary>
        public void BearPointAdd(BearPoint newBearPoint)
        {
            // Works on the sorted visible copy from BearPoints, so the stored entry is a new list:
            // points hidden at this moment are not carried into it, and the previous entry remains
            // one step back in the history.
            try
            {
                //1# Get the current shown points from history
                List<BearPoint> history = this.BearPoints();

                // With no active entry the new point starts a fresh list.
                if (history == null) { history = new List<BearPoint>(); }

                //2# set the values to the list
                history.Add(newBearPoint);

                //a# hide the other bear points at the same position
                this.HideBearPointsAtSameX(history, newBearPoint);

                //b# safe values in History
                this.SetBearPointsToHistory(history, true);

                //c# activate the new added bp
                this.SelectBearPoint(newBearPoint);

                //d# Cover the Event
                if (EventBearPointAdded != null)
                {
                    // The event fires after the point is stored and selected, so handlers already
                    // find it through GetBearPoints and GetSelectedBearPoints.
                    EventBearPointAdded.Invoke(this, new OnGetBearPointEventArgs(newBearPoint));
                }

                //3# Invoke the Canvas
                this.RefreshPanel();
            }
            catch (Exception ex)
            {
                ERROR("BearPointAdd", ex.Message);
            }
        }

        /// <summary>
        /// 	This method allow to delete a single bearpoint via call
        /// </summary>
        public void DeleteBearPoint(BearPoint bpoint)
        {
            // A null point is ignored; otherwise the same path as the Delete key is taken, which
            // leaves fixed points in place.
            if (bpoint != null) { this.DeleteBearPoint(new BearPoint[] { bpoint }); }
        }

        /// <summary>
        /// Removes every non-fixed point of bpoints from a copy of the visible points and stores
        /// that copy as a new history entry, so a delete can be stepped back with ShowNextHistory;
        /// with no active entry nothing is stored or repainted, and a null or empty array only
        /// repaints.
        /// </summary>
        private void DeleteBearPoint(BearPoint[] bpoints)
        {
            try
            {
                //1# Get the current shown points from history
                List<BearPoint> history = this.BearPoints();

                if (history != null)
                {
                    //2# If it is allowed, to delete the BP, then delete it.
                    if (bpoints != null && bpoints.Length > 0)
                    {
                        foreach (BearPoint bpoint in bpoints)
                        {
                            // Fixed points stay, and are neither deselected nor reported.
                            if (bpoint.IsFixed == false)//allowed to delete
                            {
                                //2.1# deselect the deleted bp
                                this.DeselectBearPoint(bpoint);

                                //2.2 remove the item
                                history.Remove(bpoint);

                                //2.3 Cover the Event
                                if (EventBearPointDeleted != null)
                                {
                                    EventBearPointDeleted.Invoke(this, new OnGetBearPointEventArgs(bpoint));
                                }
                            }
                        }

                        //3# save the updated values to history
                        this.SetBearPointsToHistory(history, true);
                    }

                    //4# Invoke the Canvas
                    m_panel.Invalidate();
                }
            }
            catch (Exception ex)
            {
                ERROR("DeleteBearPoint", ex.Message);
            }
        }

        #endregion AddDelBP

        #region CALC

        /// <summary>
        /// 	Provide the visible BP values for the currently active history
        /// </summary>
        private List<BearPoint> BearPoints()
        {
            // Checks m_namHistory against the list bounds before indexing, so an index outside the
            // history yields null instead of an exception.
            List<BearPoint> lBearPoints = null;

            try
            {
                if (m_historyListBearPoints != null && m_historyListBearPoints.Count > m_namHistory && m_namHistory > -1 && m_historyListBearPoints[m_namHistory] != null)
                {
                    //list of all bearPoint (copy of list) from selected history
                    lBearPoints = new List<BearPoint>(m_historyListBearPoints[m_namHistory].Count);

                    // The copy holds only non-null visible points, sorted by X ascending; callers
                    // may add or remove items in it without touching the stored history list.
                    foreach (BearPoint bp in m_historyListBearPoints[m_namHistory])
                    {
                        if (bp != null && bp.IsVisible) { lBearPoints.Add(bp); }
                    }

                    lBearPoints.Sort(new Bpoint_X_Comparer());
                }
            }
            catch (Exception ex)
            {
                ERROR("BearPoints", ex.Message);
            }

            return lBearPoints;
        }

        /// <summary>
        /// 	Set new BearPoints to the history.
        ///     if "setIndexToList" is TRUE, the new entry becomes the active history
        /// </summary>
        private void SetBearPointsToHistory(List<BearPoint> bearPoints, bool setIndexToList)
        {
            if (m_historyListBearPoints == null) { m_historyListBearPoints = new List<List<BearPoint>>(); }

            // Inserting at 0 shifts every older entry up by one index, which is why the active
            // index is set back to 0 when setIndexToList is true.
            m_historyListBearPoints.Insert(0, bearPoints);

            if (setIndexToList) { m_namHistory = 0; }
            // Example: with five entries a sixth insert leaves six, and RemoveRange(5, 1) drops
            // the oldest.
            if (m_historyListBearPoints.Count > MaxHistoryCount)
            {
                m_historyListBearPoints.RemoveRange(MaxHistoryCount, m_historyListBearPoints.Count - MaxHistoryCount);
            }
        }

        /// <summary>
        /// Filters the active entry's visible points to those inside the given real bounds, edges
        /// included, sorted by X; returns null when there are no visible points and an empty list
        /// when none fall inside.
        /// </summary>
        public List<BearPoint> BearPointsInVisualRange(double sectionXmin, double sectionXmax, double sectionYmin, double sectionYmax)
        {
            List<BearPoint> lBearPoints = null;
            List<BearPoint> allBpOftheHistory = this.BearPoints();//current history
            try
            {
                if (allBpOftheHistory != null && allBpOftheHistory.Count > 0)
                {
                    lBearPoints = new List<BearPoint>(allBpOftheHistory.Count);

                    foreach (BearPoint bp in allBpOftheHistory)
                    {
                        if (bp != null && bp.X >= sectionXmin && bp.X <= sectionXmax && bp.Y >= sectionYmin && bp.Y <= sectionYmax)
                        {
                            lBearPoints.Add(bp);
                        }
                    }

                    lBearPoints.Sort(new Bpoint_X_Comparer());
                }
            }
            catch (Exception ex)
            {
                ERROR("BearPointsInVisualRange", ex.Message);
            }
            return lBearPoints;
        }

        #endregion CALC

        #region BORDER-HISTORY

        public Int32 HitRadius
        {
            get
            {
                return m_hitRadius;
            }
            set
            {
                m_hitRadius = value;
                this.Invalidate();
            }
        }

        public Int32 MarkerSize
        {
            get
            {
                return m_markerSize;
            }
            set
            {
                m_markerSize = value;
                this.Invalidate();
            }
        }

        public Int32 MarkerSizeNormal
        {
            get
            {
                return m_markerSizeNormal;
            }
            set
            {
                m_markerSizeNormal = value;
                this.Invalidate();
            }
        }

        public Int32 MarkerSizeSelected
        {
            get
            {
                return m_markerSizeSelected;
            }
            set
            {
                m_markerSizeSelected = value;
                this.Invalidate();
            }
        }

        public Color BearPointBorderColor
        {
            get
            {
                return m_colorBearPointBorder;
            }
            set
            {
                m_colorBearPointBorder = value;
                this.Invalidate();
            }
        }

        public Color BearPointSelectedBorderColor
        {
            get
            {
                return m_colorBearPointSelectedBorder;
            }
            set
            {
                m_colorBearPointSelectedBorder = value;
                this.Invalidate();
            }
        }

        public Color BearPointFixedBorderColor
        {
            get
            {
                return m_colorBearPointFixedBorder;
            }
            set
            {
                m_colorBearPointFixedBorder = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Fill of unselected, non-fixed markers; when a point is both selected and fixed, the
        /// selected brush is used.
        /// </summary>
        public Brush brushBearPoint
        {
            get
            {
                return m_brushBP_not_selected;
            }
            set
            {
                m_brushBP_not_selected = value;
                this.Invalidate();
            }
        }

        public Brush brushBearPointSelected
        {
            get
            {
                return m_brushBP_selected;
            }
            set
            {
                m_brushBP_selected = value;
                this.Invalidate();
            }
        }

        public Brush brushBearPointFixed
        {
            get
            {
                return m_brushBP_fixed;
            }
            set
            {
                m_brushBP_fixed = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 	The currently displayed section of the axes
        /// </summary>
        public double SectionMinX
        {
            get
            {
                return m_leftXAxisShortTime;
            }
            // Changing a displayed bound moves the view only, the user section keeps its value;
            // the control's Invalidate reaches the panel because Canvas_Paint invalidates it at
            // its end.
            set
            {
                m_leftXAxisShortTime = value;

                this.Invalidate();
            }
        }

        public double SectionMaxX
        {
            get
            {
                return m_rightXAxisShortTime;
            }
            set
            {
                m_rightXAxisShortTime = value;

                this.Invalidate();
            }
        }

        public double SectionMinY
        {
            get
            {
                return m_bottomYAxisShortTime;
            }
            set
            {
                m_bottomYAxisShortTime = value;

                this.Invalidate();
            }
        }

        public double SectionMaxY
        {
            get
            {
                return m_topYAxisShortTime;
            }
            set
            {
                m_topYAxisShortTime = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// 	The section given by the user; setting it also sets the displayed section
        /// </summary>
        public double RealUserSectionMinX
        {
            get
            {
                return m_leftXAxisRealUserSection;
            }
            // Sets both the user bound and the displayed bound, so any zoomed view is reset on
            // this side.
            set
            {
                m_leftXAxisRealUserSection = value;

                m_leftXAxisShortTime = m_leftXAxisRealUserSection;

                this.Invalidate();
            }
        }

        public double RealUserSectionMaxX
        {
            get
            {
                return m_rightXAxisRealUserSection;
            }
            set
            {
                m_rightXAxisRealUserSection = value;

                m_rightXAxisShortTime = m_rightXAxisRealUserSection;

                this.Invalidate();
            }
        }

        public double RealUserSectionMinY
        {
            get
            {
                return m_bottomYAxisRealUserSection;
            }
            set
            {
                m_bottomYAxisRealUserSection = value;

                m_bottomYAxisShortTime = m_bottomYAxisRealUserSection;

                this.Invalidate();
            }
        }

        public double RealUserSectionMaxY
        {
            get
            {
                return m_topYAxisRealUserSection;
            }
            set
            {
                m_topYAxisRealUserSection = value;

                m_topYAxisShortTime = m_topYAxisRealUserSection;

                this.Invalidate();
            }
        }

        #endregion BORDER-HISTORY
        #endregion MASTER

        #region BACKUP

        /// <summary>
        /// Only stops drawing the X tick labels; their positions are still computed on each paint.
        /// </summary>
        public bool XLabelsVisible
        {
            get
            {
                return m_xLabelsVisible;
            }
            set
            {
                m_xLabelsVisible = value;

                this.Invalidate();
            }
        }

        public bool YLabelsVisible
        {
            get
            {
                return m_yLabelsVisible;
            }
            set
            {
                m_yLabelsVisible = value;

                this.Invalidate();
            }
        }

        public Color LabelColor
        {
            get
            {
                return m_labelColor;
            }
            set
            {
                m_labelColor = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Resizes the inner panel directly; when the control loads, Canvas_Load sets the panel's
        /// size and location again from the control size.
        /// </summary>
        public Int32 PanelHeight
        {
            get
            {
                return m_panel.Height;
            }
            set
            {
                m_panel.Height = value;

                this.Invalidate();
            }
        }

        public Int32 PanelWidth
        {
            get
            {
                return m_panel.Width;
            }
            set
            {
                m_panel.Width = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Client size excludes the panel's single-line border, and it is this size that all real
        /// and display conversions scale to.
        /// </summary>
        public Int32 PanelClientWidth
        {
            get
            {
                return m_panel.ClientRectangle.Width;
            }
        }

        public Int32 PanelClientHeight
        {
            get
            {
                return m_panel.ClientRectangle.Height;
            }
        }

        public int PanelLeft
        {
            get
            {
                return m_panel.Left;
            }
            set
            {
                m_panel.Left = value;

                this.Invalidate();
            }
        }

        public int PanelTop
        {
            get
            {
                return m_panel.Top;
            }
            set
            {
                m_panel.Top = value;

                this.Invalidate();
            }
        }

        public int PanelBottom
        {
            get
            {
                return m_panel.Bottom;
            }
        }

        public int PanelRight
        {
            get
            {
                return m_panel.Right;
            }
        }

        public Point PanelLocation
        {
            get
            {
                return m_panel.Location;
            }
        }

        /// <summary>
        /// 	If TRUE, a drawn rectangle requests a zoom, otherwise it selects the bearpoints inside
        /// </summary>
        public bool ZoomByDrawingRectangle { get; set; }

        public int MinDragDistanceX
        {
            get
            {
                return m_minDragDistanceX;
            }
            set
            {
                m_minDragDistanceX = value;
            }
        }

        public int MinDragDistanceY
        {
            get
            {
                return m_minDragDistanceY;
            }
            set
            {
                m_minDragDistanceY = value;
            }
        }

        /// <summary>
        /// Writes the same field as SelectionRectangleBorderColor; the selection pen is built from
        /// it only when Canvas_Load finds no pen yet.
        /// </summary>
        public Color SelectionRectangleColor
        {
            get
            {
                return m_colorSelectionRectangle;
            }
            set
            {
                m_colorSelectionRectangle = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Fonts are read at the next paint; setting one does not request a repaint.
        /// </summary>
        public Font xLableFont
        {
            get
            {
                return m_numbersFontX;
            }
            set
            {
                m_numbersFontX = value;
            }
        }

        public Font yLableFont
        {
            get
            {
                return m_numbersFontY;
            }
            set
            {
                m_numbersFontY = value;
            }
        }

        public Font axisNameFont
        {
            get
            {
                return m_axisTextFont;
            }
            set
            {
                m_axisTextFont = value;
            }
        }

        /// <summary>
        /// 	Possibility to change the names of the axes from extern
        /// </summary>
        public string xName { get; set; }

        /// <summary>
        /// Drawn rotated by -90 degrees at the left edge when not null; xName is drawn centred
        /// below the tick labels.
        /// </summary>
        public string yName { get; set; }

        /// <summary>
        /// 	Pens for the graph left of, between and right of the bearpoints
        /// </summary>
        public Pen _penLimit_1
        {
            get
            {
                return m_penLimit_1;
            }
            // The flag is cleared so Destructor does not dispose a pen handed in here; a null pen
            // stops that curve segment from being drawn.
            set
            {
                m_penLimit_1 = value;
                this.m_bpenLimit_1Initialized = false;
                this.RefreshPanel();
            }
        }

        public Pen _penLimit_2
        {
            get
            {
                return m_penLimit_2;
            }
            set
            {
                m_penLimit_2 = value;
                this.m_bpenLimit_2Initialized = false;
                this.RefreshPanel();
            }
        }

        public Pen _penLimit_3
        {
            get
            {
                return m_penLimit_3;
            }
            set
            {
                m_penLimit_3 = value;
                this.m_bpenLimit_3Initialized = false;
                this.RefreshPanel();
            }
        }

        /// <summary>
        /// Key polled at each left mouse down to decide whether the existing selection is kept.
        /// </summary>
        public Keys MultiSelectKey1
        {
            get
            {
                return m_multiSelectKey1;
            }
            set
            {
                m_multiSelectKey1 = value;
            }
        }

        public Keys MultiSelectKey2
        {
            get
            {
                return m_multiSelectKey2;
            }
            set
            {
                m_multiSelectKey2 = value;
            }
        }

        public Color SelectionRectangleBorderColor
        {
            get
            {
                return m_colorSelectionRectangle;
            }
            set
            {
                this.m_colorSelectionRectangle = value;

                this.Invalidate();
            }
        }

        public Color LineSelectionColor
        {
            get
            {
                return m_colorLineSelection;
            }
            set
            {
                this.m_colorLineSelection = value;

                this.Invalidate();
            }
        }

        public Brush LineSelectionBrush
        {
            get
            {
                return m_brushLineSelection;
            }
            set
            {
                this.m_brushLineSelection = value;

                this.Invalidate();
            }
        }

        public Brush SelectionRectangleBrush
        {
            get
            {
                return m_brushSelectionRectangle;
            }
            set
            {
                m_brushSelectionRectangle = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Changes to the grid step ranges take effect at the next paint; no repaint is requested
        /// here.
        /// </summary>
        public Int32 dispStepMin
        {
            get
            {
                return m_iDispStepMin;
            }
            set
            {
                m_iDispStepMin = value;
            }
        }

        public Int32 dispStepMax
        {
            get
            {
                return m_iDispStepMax;
            }
            set
            {
                m_iDispStepMax = value;
            }
        }

        public Int32 dispStepMinY
        {
            get
            {
                return m_iDispStepMinY;
            }
            set
            {
                m_iDispStepMinY = value;
            }
        }

        public Int32 dispStepMaxY
        {
            get
            {
                return m_iDispStepMaxY;
            }
            set
            {
                m_iDispStepMaxY = value;
            }
        }

        /// <summary>
        /// Applied to the panel right away and again at the start of every panel paint.
        /// </summary>
        public Color panelBackColor
        {
            get
            {
                return m_panelBackColor;
            }
            set
            {
                this.m_panelBackColor = value;

                m_panel.BackColor = this.m_panelBackColor;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Stored here; the fill GetBitmap actually paints comes from m_penForPanel, which
        /// Canvas_Load creates from this color.
        /// </summary>
        public Color panelColor
        {
            get
            {
                return m_panelColor;
            }
            set
            {
                this.m_panelColor = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Used when Canvas_Load builds the default middle-segment pen; a pen set through
        /// _penLimit_2 carries its own color.
        /// </summary>
        public Color PenLimit2Color
        {
            get
            {
                return m_colorLimit_2;
            }
            set
            {
                this.m_colorLimit_2 = value;

                this.Invalidate();
            }
        }

        public Int32 PenLimit2Width
        {
            get
            {
                return m_nWidthLimit_2;
            }
            set
            {
                m_nWidthLimit_2 = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Rebuilds the grid pen with the current grid color at the new width.
        /// </summary>
        public Int32 GridWidth
        {
            get
            {
                return m_nGridWidth;
            }
            set
            {
                m_nGridWidth = value;
                this.m_penGrid = new Pen(this.m_gridColor, (float)this.m_nGridWidth);

                this.Invalidate();
            }
        }

        public Int32 SelectionRectangleWidth
        {
            get
            {
                return m_nSelectionRectangleWidth;
            }
            set
            {
                m_nSelectionRectangleWidth = value;

                this.Invalidate();
            }
        }

        public Int32 LineSelectionWidth
        {
            get
            {
                return m_nLineSelectionWidth;
            }
            set
            {
                m_nLineSelectionWidth = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// True while an older entry exists beyond the active one; next moves toward higher, older
        /// indices.
        /// </summary>
        public bool HasNextHistory
        {
            get
            {
                return m_historyListBearPoints != null && m_namHistory < m_historyListBearPoints.Count - 1;
            }
        }

        /// <summary>
        /// True when a newer entry exists, that is while the active index is above 0.
        /// </summary>
        public bool HasPreviousHistory
        {
            get
            {
                return m_historyListBearPoints != null && m_namHistory > 0;
            }
        }

        #endregion BACKUP

        #region EVENT-RAISING

        /// <summary>
        /// Each Raise helper checks for subscribers first, because invoking an event with no
        /// handlers would throw a NullReferenceException.
        /// </summary>
        private void RaiseBearPointDeleted(BearPoint bearPoint)
        {
            if (EventBearPointDeleted != null)
            {
                EventBearPointDeleted.Invoke(this, new OnGetBearPointEventArgs(bearPoint));
            }
        }

        private void RaiseBearPointGetSelection(BearPoint bearPoint)
        {
            if (EventBearPointGetSelection != null)
            {
                EventBearPointGetSelection.Invoke(this, new OnGetBearPointEventArgs(bearPoint));
            }
        }

        private void RaiseBearPointLostSelection(BearPoint bearPoint)
        {
            if (EventBearPointLostSelection != null)
            {
                EventBearPointLostSelection.Invoke(this, new OnGetBearPointEventArgs(bearPoint));
            }
        }

        private void RaiseMouseClick(BearPoint selectedBearPoint, double pXreal, double pYreal, int pXdisp, int pYdisp)
        {
            if (EventMouseClick != null)
            {
                EventMouseClick.Invoke(this, new OnMouseClickEventArgs(selectedBearPoint, pXreal, pYreal, pXdisp, pYdisp));
            }
        }

        private void RaiseMouseMove(double pXreal, double pYreal, int pXdisp, int pYdisp, MouseButtons pressedButtons, BearPoint movedBearPoint)
        {
            if (EventMouseMove != null)
            {
                EventMouseMove.Invoke(this, new OnMouseMoveEventArgs(pXreal, pYreal, pXdisp, pYdisp, pressedButtons, movedBearPoint));
            }
        }

        /// <summary>
        /// The rectangle is in panel pixels, the four bounds in real units.
        /// </summary>
        private void RaiseZoomByDrawedRectangle(Rectangle rectangleUserDrawed, double newXSectionMin, double newXSectionMax, double newYSectionMin, double newYSectionMax)
        {
            if (EventZoomByDrawedRectangle != null)
            {
                EventZoomByDrawedRectangle.Invoke(this, new OnUserZoomedByDrawingSquare(rectangleUserDrawed, newXSectionMin, newXSectionMax, newYSectionMin, newYSectionMax));
            }
        }

        #endregion EVENT-RAISING

        #region CONSTRUCTOR

        public Canvas()
        {
            InitializeComponent();

            // Painting is done by the control only in WM_PAINT and into a double buffer;
            // UpdateStyles applies these styles to the existing window.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Update the window style to reflect new style
            UpdateStyles();
        }

        #endregion CONSTRUCTOR

        #region UPON_INIT

        /// <summary>
        /// Runs when the control loads: it hooks the wheel, creates every pen and font that is
        /// still null from the current color and size fields, marks each as created here, and lays
        /// out the panel.
        /// </summary>
        private void Canvas_Load(object sender, EventArgs e)
        {
            // Wheel events reach the host only through EventMouseWheel.
            this.m_panel.MouseWheel += m_panel_MouseWheel;

            //Bearpoint borders
            if (m_penBearPointBorder == null)
            {
                m_penBearPointBorder     = new Pen(m_colorBearPointBorder);
                m_penBearPointBorderInit = true;
            }
            if (m_penBearPointSelectedBorder == null)
            {
                m_penBearPointSelectedBorder     = new Pen(m_colorBearPointSelectedBorder);
                m_penBearPointSelectedBorderInit = true;
            }
            if (m_penBearPointFixedBorder == null)
            {
                m_penBearPointFixedBorder     = new Pen(m_colorBearPointFixedBorder);
                m_penBearPointFixedBorderInit = true;
            }

            //Selection
            if (m_penSelectionRectangle == null)
            {
                m_penSelectionRectangle     = new Pen(m_colorSelectionRectangle, (float)m_nSelectionRectangleWidth);
                m_penSelectionRectangleInit = true;
            }
            if (m_penLineSelection == null)
            {
                m_penLineSelection     = new Pen(m_colorLineSelection, (float)m_nLineSelectionWidth);
                m_penLineSelectionInit = true;
            }

            //Gridlines
            if (m_penGrid == null)
            {
                m_penGrid     = new Pen(m_gridColor, (float)m_nGridWidth);
                m_penGridInit = true;
            }

            //Graph
            if (_penLimit_1 == null)
            {
                // Assigning through the property clears the flag, so the flag is set to true
                // afterwards to mark the pen as created here.
                _penLimit_1 = new Pen(m_colorLimit_1, (float)m_nWidthLimit_1);
                // The segments outside the bear point range are dotted, the middle segment is
                // solid.
                _penLimit_1.DashStyle = DashStyle.Dot;
                m_bpenLimit_1Initialized = true;
            }
            if (_penLimit_2 == null)
            {
                _penLimit_2 = new Pen(m_colorLimit_2, (float)m_nWidthLimit_2);
                m_bpenLimit_2Initialized = true;
            }
            if (_penLimit_3 == null)
            {
                _penLimit_3 = new Pen(m_colorLimit_3, (float)m_nWidthLimit_3);
                _penLimit_3.DashStyle = DashStyle.Dot;
                m_bpenLimit_3Initialized = true;
            }

            if (m_penForBorder == null)
            {
                m_penForBorder     = new Pen(m_mainBorderColor, (float)m_nBorderWidth);
                m_penForBorderInit = true;
            }

            //Drawing
            if (m_penForPanel == null)
            {
                m_penForPanel     = new Pen(m_panelColor);
                m_penForPanelInit = true;
            }
            if (m_penForPanelDisabled == null)
            {
                m_penForPanelDisabled     = new Pen(m_panelDisabledColor);
                m_penForPanelDisabledInit = true;
            }
            if (m_penForLabels == null)
            {
                m_penForLabels     = new Pen(m_labelColor);
                m_penForLabelsInit = true;
            }

            //Fonts
            if (m_numbersFontX == null)
            {
                m_numbersFontX     = new Font(FontFamily.GenericSansSerif.Name, 8);
                m_numbersFontXInit = true;
            }
            if (m_numbersFontY == null)
            {
                m_numbersFontY     = new Font(FontFamily.GenericSansSerif.Name, 10);
                m_numbersFontYInit = true;
            }
            if (m_axisTextFont == null)
            {
                m_axisTextFont     = new Font(FontFamily.GenericSansSerif.Name, 12);
                m_axisTextFontInit = true;
            }

            // Margins from the control edge: 50 px left and 10 px top, and with the size below 10
            // px right and 20 px below, where Canvas_Paint draws the tick labels; a 358 by 239
            // control gives a 298 by 209 panel.
            m_panel.Location = new Point(50, 10);
            m_panel.Size     = new Size(this.Width - 60, this.Height - 30);

            _numberformatForXYaxes = CultureInfo.CurrentCulture.NumberFormat;
        }

        #endregion UPON_INIT

        #region DESTRUCTION

        /// <summary>
        /// 	Tries to clean up everything possible during disposal of the Form
        /// </summary>
        ~Canvas()
        {
            Destructor();
        }

        /// <summary>
        /// Public, so it can be called directly as well as from the finalizer; it nulls all state
        /// and disposes only the pens and fonts flagged as created in Canvas_Load.
        /// </summary>
        public void Destructor()
        {
            try
            {
                // Dropping the history and mouse state means later queries see no bear points.
                m_historyListBearPoints = null;

                m_listOfClickableBP     = null;
                m_bpointInQuestion      = null;

                m_listOfPoints          = null;
                m_listOfPointsReal      = null;

                // Each pen is disposed only when its flag shows Canvas_Load created it, and nulled
                // either way.
                if (m_penBearPointBorderInit)
                { m_penBearPointBorder.Dispose(); }
                m_penBearPointBorder = null;
                if (m_penBearPointSelectedBorderInit)
                { m_penBearPointSelectedBorder.Dispose(); }
                m_penBearPointSelectedBorder = null;
                if (m_penBearPointFixedBorderInit)
                { m_penBearPointFixedBorder.Dispose(); }
                m_penBearPointFixedBorder = null;
                if (m_penSelectionRectangleInit)
                { m_penSelectionRectangle.Dispose(); }
                m_penSelectionRectangle = null;
                if (m_penLineSelectionInit)
                { m_penLineSelection.Dispose(); }
                m_penLineSelection = null;
                if (m_penGridInit)
                { m_penGrid.Dispose(); }
                m_penGrid = null;
                if (m_bpenLimit_1Initialized)
                { m_penLimit_1.Dispose(); }
                m_penLimit_1 = null;
                if (m_bpenLimit_2Initialized)
                { m_penLimit_2.Dispose(); }
                m_penLimit_2 = null;
                if (m_bpenLimit_3Initialized)
                { m_penLimit_3.Dispose(); }
                m_penLimit_3 = null;
                if (m_penForBorderInit)
                { m_penForBorder.Dispose(); }
                m_penForBorder = null;
                if (m_penForPanelInit)
                { m_penForPanel.Dispose(); }
                m_penForPanel = null;
                if (m_penForPanelDisabledInit)
                { m_penForPanelDisabled.Dispose(); }
                m_penForPanelDisabled = null;
                if (m_penForLabelsInit)
                { m_penForLabels.Dispose(); }
                m_penForLabels = null;

                // Brushes are dropped without Dispose; the marker defaults come from the shared
                // Brushes class.
                m_brushBP_not_selected     = null;
                m_brushBP_selected         = null;
                m_brushBP_fixed            = null;
                m_brushSelectionRectangle  = null;
                m_brushLineSelection       = null;

                // Fonts follow the same rule as the pens: disposed only when created in
                // Canvas_Load.
                if (m_numbersFontXInit)
                { m_numbersFontX.Dispose(); }
                m_numbersFontX             = null;
                if (m_numbersFontYInit)
                { m_numbersFontY.Dispose(); }
                m_numbersFontY             = null;
                if (m_axisTextFontInit)
                { m_axisTextFont.Dispose(); }
                m_axisTextFont             = null;
            }
            catch (Exception ex)
            {
                ERROR("Destructor", ex.Message);
            }
        }

        #endregion DESTRUCTION

        #region CALC

        /// <summary>
        /// 	Returns the top most Bearpoint
        /// </summary>
        private BearPoint GetTopMostBearPoint(List<BearPoint> bpointsNorOrderd)
        {
            BearPoint bp = null;

            try
            {
                if (bpointsNorOrderd == null || bpointsNorOrderd.Count < 1) { return null; }

                // Top most means the largest real Y, which is drawn highest since display Y is
                // inverted; on equal Y the earlier point in the list wins.
                foreach (BearPoint b in bpointsNorOrderd)
                {
                    if (bp == null || b.Y > bp.Y)
                    {
                        bp = b;
                    }
                }
            }
            catch (Exception ex)
            {
                ERROR("GetTopMostBearPoint", ex.Message);
            }

            return bp;
        }

        #endregion CALC

        #region BORDER-HISTORY

        /// <summary>
        /// 	Toggle one bearpoint history forwards
        /// </summary>
        public void ShowNextHistory()
        {
            // Steps to the next older entry and repaints; nothing happens at the oldest one.
            if (HasNextHistory)
            {
                m_namHistory++;

                this.RefreshPanel();
            }
        }

        /// <summary>
        /// 	Toggle one bearpoint history backwards
        /// </summary>
        public void ShowPreviousHistory()
        {
            // Steps to the next newer entry and repaints; nothing happens at index 0.
            if (HasPreviousHistory)
            {
                m_namHistory--;

                this.RefreshPanel();
            }
        }

        /// <summary>
        /// 	Calculates the real and the display step size of an axis, so that the display step lies between dispStepMin and dispStepMax
        /// </summary>
        public CalcDisplayUnitFirst CalcDisplayUnit(double axisMinReal, double axisMaxReal, int axisLengthDisplay, int dispStepMin, int dispStepMax)
        {
            CalcDisplayUnitFirst c = null;

            try
            {
                // Empty or reversed ranges, an empty step range or a non-positive length return
                // null, which the callers treat as no grid.
                if (axisMinReal >= axisMaxReal || dispStepMin >= dispStepMax || axisLengthDisplay <= 0) { return null; }

                // Both the pixel length and the real length are halved, so the starting step is
                // pixels per one real unit: 400 px over 0..10 gives 200 / 5 = 40 px for a real
                // step of 1.
                axisLengthDisplay = axisLengthDisplay / 2;

                double realLength          = (axisMaxReal - axisMinReal) / 2;
                double dispStepSize        = axisLengthDisplay;
                double bestDispStepSize    = 0;
                double bestRealStepSize    = 1;
                double currentRealStepSize = 1;

                // Multipliers tried in turn on the base step; the step is divided by them while it
                // is too large and multiplied while it is too small.
                int[] numbers = new int[] { 2, 4, 5, 8, 10 };
                int index = 0;
                bool greaterThen = true;

                //Correct axisLengthDisplay if a wrong one was passed
                if (axisLengthDisplay < 1) { axisLengthDisplay = 1; }

                //Initialize dispStepSize
                if (realLength != 0) { dispStepSize = axisLengthDisplay / realLength; }
                bestDispStepSize = dispStepSize;
                // The direction is fixed once here: below the range the step grows, otherwise it
                // shrinks.
                if (bestDispStepSize < dispStepMin) { greaterThen = false; }//change direction to bigger

                // Example 0..100 over 400 px with range 30..80: base 4 px per unit; times 2, 4 and
                // 5 give 8, 16 and 20 px, each reset, and times 8 gives 32 px, inside the range,
                // so the result is a real step of 8 at 32 px.
                while (bestDispStepSize < dispStepMin || bestDispStepSize > dispStepMax)
                {
                    double multiplier = numbers[index % numbers.Length];

                    if (greaterThen)
                    {
                        bestDispStepSize /= multiplier;
                        currentRealStepSize /= multiplier;

                        // When a division drops below the minimum, the base step is kept and the
                        // loop ends: a base of 90 px with range 50..60 divided by 2 gives 45, so
                        // 90 px is returned.
                        if (bestDispStepSize < dispStepMin)
                        {
                            bestDispStepSize = dispStepSize;
                            currentRealStepSize = bestRealStepSize;
                            break;
                        }
                    }
                    else
                    {
                        bestDispStepSize *= multiplier;
                        currentRealStepSize *= multiplier;

                        if (bestDispStepSize > dispStepMax)
                        {
                            bestDispStepSize = dispStepSize;
                            currentRealStepSize = bestRealStepSize;
                            break;
                        }
                    }

                    // The check is strict, so a step landing exactly on dispStepMin or dispStepMax
                    // is not taken here and is reset below like a miss.
                    if (bestDispStepSize > dispStepMin && bestDispStepSize < dispStepMax) { break; }

                    //after the last multiplier of the row the reached step becomes the new base
                    if (index % numbers.Length == numbers.Length - 1)
                    {
                        // After the 10 multiplier the tenfold step becomes the base, so the next
                        // round tries 20, 40, 50, 80 and 100 times the original step.
                        dispStepSize       = bestDispStepSize;
                        bestRealStepSize   = currentRealStepSize;
                    }
                    else
                    {
                        // Any other miss goes back to the base, so each multiplier is tried on its
                        // own and not compounded with the previous one.
                        bestDispStepSize = dispStepSize;
                        currentRealStepSize = bestRealStepSize;
                    }

                    index++;
                }

                // Real step first, display step second, matching the constructor's parameter
                // order.
                c = new CalcDisplayUnitFirst(currentRealStepSize, bestDispStepSize);
            }
            catch (Exception ex)
            {
                ERROR("Calculating real step size for axis", ex.Message);
            }

            return c;
        }

        /// <summary>
        /// 	Reduces the points which lie on a line between two other points
        /// </summary>
        /// <param name="arrPointDDisplay">
        /// 	arrPointDDisplay[0] is always the start of the line, the last one always the end
        /// </param>
        private static Point[] ReducePoints(DisplayPoint[] arrPointDDisplay)
        {
            List<Point> mListPoint;

            try
            {
                // Only arrays of three or more points are reduced; shorter ones fall through to
                // the plain conversion at the end.
                if (arrPointDDisplay != null && arrPointDDisplay.Length > 2)
                {
                    mListPoint = new List<Point>();

                    //First point is always in
                    mListPoint.Add(new Point((int)Math.Round(arrPointDDisplay[0].X), (int)Math.Round(arrPointDDisplay[0].Y)));

                    bool foundSameSlope;

                    DisplayPoint bp = arrPointDDisplay[0];       //start of the current line
                    DisplayPoint bp_omega = arrPointDDisplay[1]; //last point of the current line

                    for (int i = 2; i < arrPointDDisplay.Length; i++)
                    {
                        foundSameSlope = false;

                        DisplayPoint bpi = arrPointDDisplay[i];

                        // Skipped when bp and bpi share X within 0.001, since the slope would
                        // divide by almost zero; such a point always ends the current line.
                        if (Math.Abs(bp.X - bpi.X) > 0.001)
                        {
                            // m and b describe the line from bp to bpi; b works out to bp.Y, so
                            // predictY is that line's value at bp_omega's X.
                            double m = (bpi.Y - bp.Y) / (bpi.X - bp.X);
                            double b = bpi.Y - m * (bpi.X - bp.X);

                            double predictY = m * (bp_omega.X - bp.X) + b;

                            // Example: (0,0), (1,1), (2,2): the line from (0,0) to (2,2) predicts
                            // 1 at X 1, so (1,1) is dropped and the line is extended to (2,2),
                            // giving two output points.
                            if (Math.Abs(bp_omega.Y - predictY) < 1e-8)
                            { foundSameSlope = true; bp_omega = bpi; }//EXACT MATCH
                        }

                        // Otherwise the current line ends at bp_omega, which is emitted, and a new
                        // line starts there toward bpi.
                        if (!foundSameSlope)
                        {
                            mListPoint.Add(new Point((int)Math.Round(bp_omega.X), (int)Math.Round(bp_omega.Y)));
                            bp = bp_omega;
                            bp_omega = bpi;
                        }
                    }

                    //Set the last point
                    mListPoint.Add(new Point((int)Math.Round(bp_omega.X), (int)Math.Round(bp_omega.Y)));

                    return mListPoint.ToArray();
                }
            }
            catch (Exception ex)
            {
                ERROR("ReducePoints", ex.Message);
            }

            // Reached after an exception or for two or fewer points: every point is rounded and
            // kept, and a null input returns null.
            List<Point> m_ListPoint = null;
            if (arrPointDDisplay != null)
            {
                m_ListPoint = new List<Point>(arrPointDDisplay.Length);
                try
                {
                    foreach (DisplayPoint cl in arrPointDDisplay)
                    { m_ListPoint.Add(new Point((int)Math.Round(cl.X), (int)Math.Round(cl.Y))); }
                }
                catch
                { }
            }

            if (m_ListPoint != null)
            { return m_ListPoint.ToArray(); }

            return null;
        }

        #endregion BORDER-HISTORY

        #region PAINT

        private void m_panel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Runs before the bitmap is built, so changes made by the callback are part of
                // this paint.
                if (BeforePanelPaint != null) { BeforePanelPaint(); }

                m_panel.BackColor = panelBackColor;

                Graphics g = e.Graphics;
                // The bitmap is sized to the clip rectangle and drawn at the panel's origin.
                Rectangle rect_panel = e.ClipRectangle;

                // GetBitmap always renders the currently displayed ShortTime section.
                m_bitmap = GetBitmap(rect_panel.Width, rect_panel.Height, m_leftXAxisShortTime, m_rightXAxisShortTime, m_bottomYAxisShortTime, m_topYAxisShortTime);

                if (m_bitmap != null)
                { g.DrawImage(m_bitmap, 0, 0); }
            }
            catch (Exception ex)
            {
                ERROR("Panel_Paint", ex.Message);
            }
        }

        /// <summary>
        /// 	Draws the grid, the graph, the bearpoints and the selection rectangle of the given section into the panel bitmap
        /// </summary>
        private Bitmap GetBitmap(int bmpWidth, int bmpHeight, double sectionXmin, double sectionXmax, double sectionYmin, double sectionYmax)
        {
            try
            {
                // Without a function or with an empty or reversed section the previous bitmap is
                // returned unchanged, which may be null.
                if (ExternCalcY == null || sectionXmin >= sectionXmax || sectionYmin >= sectionYmax)
                { return m_bitmap; }

                // The bitmap is reused between paints and replaced only when its size differs.
                if (m_bitmap == null || m_bitmap.Width != bmpWidth || m_bitmap.Height != bmpHeight)
                { m_bitmap = new Bitmap(bmpWidth, bmpHeight); }

                int clipRangeWidth = bmpWidth;

                using (Graphics g = Graphics.FromImage(m_bitmap))
                {
                    // The panel area is filled first with the enabled or disabled panel color,
                    // covering the previous frame.
                    g.FillRectangle(m_panel.Enabled ? m_penForPanel.Brush : m_penForPanelDisabled.Brush, 0, 0, m_panel.Width, m_panel.Height);

                    double gridTopReal = 0;
                    double gridTopPixel = 0;
                    double gridCurrentPixel = 0;
                    double gridCurrentReal = 0;
                    double realDist = 0;
                    double dispDist = 0;

                    CalcDisplayUnitFirst calc = null;

                    // The snap tables are recreated on every paint, so they only describe grid
                    // lines drawn in this pass.
                    m_axisVals = new double[m_panel.Width];
                    m_axisPoints = new double[m_panel.Height];

                    int nPointIndex = 0;
                    int gridY_pixel = 0;

                    //1# calculate the step sizes for the X-axis
                    double axisXmin = SectionMinX;
                    double axisXmax = SectionMaxX;

                    // The X step comes from the panel's client width and the
                    // dispStepMin/dispStepMax range.
                    calc = CalcDisplayUnit(axisXmin, axisXmax, m_panel.ClientSize.Width, m_iDispStepMin, m_iDispStepMax);

                    if (calc != null)
                    { realDist = calc._realUnit; dispDist = calc._dispUnit; }

                    //positive X-section
                    gridTopReal = m_leftXAxisShortTime < 0 && m_rightXAxisShortTime > 0 ? 0 : m_leftXAxisShortTime + (realDist - m_leftXAxisShortTime % realDist);
                    // gridTopReal is 0 when the section spans 0, so lines stay aligned on 0;
                    // otherwise it is the next multiple above the left edge: left 3 with step 2
                    // gives 3 + (2 - 1) = 4. With no step the modulo gives NaN, and the loops are
                    // skipped by realDist > 0.
                    gridTopPixel = RealToDisplayX(gridTopReal);

                    gridCurrentPixel = gridTopPixel;
                    gridCurrentReal = gridTopReal;

                    if (m_gridXVisible)
                        while (realDist > 0 && gridCurrentReal <= m_rightXAxisShortTime)//Draw the vertical lines from the center to the right
                        {
                            g.DrawLine(m_penGrid, (int)Math.Round(gridCurrentPixel), m_panel.ClientSize.Height, (int)Math.Round(gridCurrentPixel), 0);

                            // The column index is rounded the same way as the line, so MouseMove
                            // finds the value exactly where the line was drawn.
                            nPointIndex = (int)Math.Round(gridCurrentPixel);
                            if (m_axisVals.Length > nPointIndex && nPointIndex >= 0) { m_axisVals[nPointIndex] = gridCurrentReal != 0 ? gridCurrentReal : double.MinValue; }//min value is for mouse buddy
                            gridCurrentPixel += dispDist;

                            gridCurrentReal += realDist;
                        }

                    //negative X-section
                    gridCurrentReal = gridTopReal - realDist;
                    // The second pass starts one step left of gridTopReal and walks to the left
                    // edge, so both passes together cover the section.
                    gridCurrentPixel = gridTopPixel - dispDist;

                    if (m_gridXVisible)
                        while (realDist > 0 && gridCurrentReal >= m_leftXAxisShortTime)//Draw the vertical lines from the center to the left
                        {
                            g.DrawLine(m_penGrid, (int)Math.Round(gridCurrentPixel), m_panel.ClientSize.Height, (int)Math.Round(gridCurrentPixel), 0);

                            nPointIndex = (int)Math.Round(gridCurrentPixel);
                            if (m_axisVals.Length > nPointIndex && nPointIndex >= 0) { m_axisVals[nPointIndex] = gridCurrentReal != 0 ? gridCurrentReal : double.MinValue; }//min value is for mouse buddy
                            gridCurrentPixel -= dispDist;

                            gridCurrentReal -= realDist;
                        }

                    //2# GET THE STEP SIZE (Display AND REAL) FOR THE Y-AXIS
                    double axisYmin = SectionMinY;
                    double axisYmax = SectionMaxY;

                    // Y uses the client height and its own step range.
                    calc = CalcDisplayUnit(axisYmin, axisYmax, m_panel.ClientSize.Height, m_iDispStepMinY, m_iDispStepMaxY);

                    realDist = 0;
                    dispDist = 0;

                    if (calc != null)
                    { realDist = calc._realUnit; dispDist = calc._dispUnit; }

                    // Same start rule as for X, taken from the bottom edge.
                    gridTopReal = m_bottomYAxisShortTime < 0 && m_topYAxisShortTime > 0 ? 0 : m_bottomYAxisShortTime + (realDist - m_bottomYAxisShortTime % realDist);
                    // RealToDisplayY counts pixels up from the bottom, so each line is drawn at
                    // client height minus that value.
                    gridTopPixel = RealToDisplayY(gridTopReal);
                    gridCurrentPixel = gridTopPixel;
                    gridCurrentReal = gridTopReal;

                    if (m_gridYVisible)
                        while (realDist > 0 && gridCurrentReal >= m_bottomYAxisShortTime)//Draw the horizontal lines from the center to the bottom
                        {
                            g.DrawLine(m_penGrid, 0, (int)Math.Round(m_panel.ClientSize.Height - gridCurrentPixel), m_panel.ClientSize.Width, (int)Math.Round(m_panel.ClientSize.Height - gridCurrentPixel));

                            gridY_pixel = (int)Math.Round(m_panel.ClientSize.Height - gridCurrentPixel);
                            if (m_axisPoints.Length > gridY_pixel && gridY_pixel >= 0) { m_axisPoints[gridY_pixel] = gridCurrentReal != 0 ? gridCurrentReal : double.MinValue; }//min value is for mouse buddy
                            gridCurrentPixel -= dispDist;

                            gridCurrentReal -= realDist;
                        }

                    // The upward pass begins one step above gridTopReal.
                    gridCurrentPixel = gridTopPixel + dispDist;
                    gridCurrentReal = gridTopReal + realDist;

                    if (m_gridYVisible)
                        while (realDist > 0 && gridCurrentReal <= m_topYAxisShortTime)//Draw the horizontal lines from the center to the top
                        {
                            g.DrawLine(m_penGrid, 0, (int)Math.Round(m_panel.ClientSize.Height - gridCurrentPixel), m_panel.ClientRectangle.Width, (int)Math.Round(m_panel.ClientSize.Height - gridCurrentPixel));

                            gridY_pixel = (int)Math.Round(m_panel.ClientSize.Height - gridCurrentPixel);
                            if (m_axisPoints.Length > gridY_pixel && gridY_pixel >= 0) { m_axisPoints[gridY_pixel] = gridCurrentReal != 0 ? gridCurrentReal : double.MinValue; }//min value is for mouse buddy
                            gridCurrentPixel += dispDist;

                            gridCurrentReal += realDist;
                        }

                    // Bear points are fetched once and reused for the sample list and the segment
                    // split.
                    List<BearPoint> bp_All = this.BearPoints();

                    if (m_listOfPoints == null || m_listOfPoints.Count != clipRangeWidth)
                    { m_listOfPoints = new List<DisplayPoint>(clipRangeWidth); }
                    else
                    { m_listOfPoints.Clear(); }

                    int bp_count = 0;
                    if (bp_All != null)
                    { bp_count = bp_All.Count; }

                    if (m_listOfPointsReal == null || m_listOfPointsReal.Count != clipRangeWidth + bp_count)
                    { m_listOfPointsReal = new List<RealDisplayValue>(clipRangeWidth + bp_count); }
                    else
                    { m_listOfPointsReal.Clear(); }

                    //Take the X-Values from the width of the panel
                    for (double p = 0; p < m_panel.ClientRectangle.Width; p++)
                    {
                        // One sample per pixel column from 0 to client width minus 1, each
                        // converted to its real X.
                        double real_Xpoint = DisplayToRealX(p);

                        m_listOfPointsReal.Add(new RealDisplayValue(real_Xpoint, p));
                    }

                    //Take the X-Values from the Bearpoints
                    if (bp_All != null)
                    {
                        foreach (BearPoint bp in bp_All)
                        {
                            // Bear point samples sit at their exact, possibly fractional display
                            // X, so the curve has a vertex at each point's real X.
                            m_listOfPointsReal.Add(new RealDisplayValue(bp.X, RealToDisplayX(bp.X)));
                        }
                    }

                    // Sorting by display position interleaves the bear point samples with the
                    // column samples, giving a left-to-right polyline.
                    m_listOfPointsReal.Sort(new RealDisplay_Display_Comparer());

                    //Get the Y-Values
                    foreach (RealDisplayValue p_index in m_listOfPointsReal)
                    {
                        bool valid = false;
                        // Samples the function reports as invalid are left out, so the polyline
                        // joins the neighbouring valid samples directly.
                        double yValue = ExternCalcY(p_index.Real, out valid);

                        if (valid)
                        {
                            double X_Point = p_index.Display;
                            double Y_Point = RealToDisplayY(yValue);
                            // Flipped so that a larger real Y lies higher on the panel.
                            Y_Point = InvertY(Y_Point);

                            //limit the values for drawing
                            if (X_Point < -1e6)
                            { X_Point = -1e6; }
                            else if (X_Point > 1e6)
                            { X_Point = 1e6; }
                            // Coordinates are clamped to plus or minus one million pixels, so
                            // steep or huge values always fit the int conversion in ReducePoints.
                            if (Y_Point < -1e6)
                            { Y_Point = -1e6; }
                            else if (Y_Point > 1e6)
                            { Y_Point = 1e6; }

                            m_listOfPoints.Add(new DisplayPoint(X_Point, Y_Point));
                        }
                    }

                    #region Graph

                    if (m_listOfPoints != null && m_listOfPoints.Count > 1)
                    {
                        // Without bear points the whole curve forms the middle segment and is
                        // drawn with _penLimit_2.
                        int int_count1 = 0; int int_count2 = m_listOfPoints.Count - 1;

                        if (bp_All != null && bp_All.Count > 0)
                        {
                            // bp_All is sorted by X, so its first and last entries bound the bear
                            // point area.
                            double sectionleftspaceBp = RealToDisplayX(bp_All[0].X);
                            double sectionrightspaceBp = RealToDisplayX(bp_All[bp_All.Count - 1].X);

                            int_count1 = 0; int_count2 = 0;
                            // int_count1 ends at the first vertex right of the first bear point,
                            // int_count2 at the last vertex at or left of the last one; when none
                            // qualifies the loops stop at the last and the first index
                            // respectively.
                            for (int i = 0; i < m_listOfPoints.Count; i++)
                            { int_count1 = i; if (m_listOfPoints[i].X > sectionleftspaceBp) { break; } }

                            for (int j = m_listOfPoints.Count - 1; j >= 0; j--)
                            { int_count2 = j; if (m_listOfPoints[j].X <= sectionrightspaceBp) { break; } }
                        }

                        //Left part of the Bearpoint area
                        if (int_count1 > 0)
                        {
                            // The left segment runs from vertex 0 through int_count1 inclusive, so
                            // it shares its last vertex with the middle segment and the curve
                            // stays connected: int_count1 3 gives 4 vertices.
                            if (m_ListOfAllPoints1 == null || m_ListOfAllPoints1.Length != int_count1 + 1)
                            { m_ListOfAllPoints1 = new DisplayPoint[int_count1 + 1]; }
                            m_listOfPoints.CopyTo(0, m_ListOfAllPoints1, 0, m_ListOfAllPoints1.Length);

                            if (m_ListOfAllPoints1.Length > 1)
                            {
                                Point[] points = ReducePoints(m_ListOfAllPoints1);
                                if (points != null && _penLimit_1 != null) { g.DrawLines(_penLimit_1, points); }
                            }
                        }

                        //Bearpoint area
                        if (int_count2 - int_count1 > 0)
                        {
                            // The middle segment spans int_count1 to int_count2 inclusive: 3 to 10
                            // gives 8 vertices.
                            if (m_ListOfAllPoints2 == null || m_ListOfAllPoints2.Length != int_count2 - int_count1 + 1)
                            { m_ListOfAllPoints2 = new DisplayPoint[int_count2 - int_count1 + 1]; }
                            m_listOfPoints.CopyTo(int_count1, m_ListOfAllPoints2, 0, m_ListOfAllPoints2.Length);

                            if (m_ListOfAllPoints2.Length > 1)
                            {
                                Point[] points = ReducePoints(m_ListOfAllPoints2);
                                if (points != null && _penLimit_2 != null) { g.DrawLines(_penLimit_2, points); }
                            }
                        }

                        //Right part of the Bearpoint area
                        if (m_listOfPoints.Count - int_count2 > 1)
                        {
                            // The right segment starts at int_count2 and runs to the end, again
                            // sharing a vertex; it is drawn only when at least two vertices
                            // remain.
                            if (m_ListOfAllPoints3 == null || m_ListOfAllPoints3.Length != m_listOfPoints.Count - int_count2)
                            { m_ListOfAllPoints3 = new DisplayPoint[m_listOfPoints.Count - int_count2]; }
                            m_listOfPoints.CopyTo(int_count2, m_ListOfAllPoints3, 0, m_ListOfAllPoints3.Length);

                            if (m_ListOfAllPoints3.Length > 1)
                            {
                                Point[] points = ReducePoints(m_ListOfAllPoints3);
                                if (points != null && _penLimit_3 != null) { g.DrawLines(_penLimit_3, points); }
                            }
                        }
                    }

                    #endregion Graph

                    #region Bearpoints

                    // Only points inside the displayed section get a marker; points outside still
                    // set the segment split above.
                    List<BearPoint> visibleBearPoints = this.BearPointsInVisualRange(m_leftXAxisShortTime, m_rightXAxisShortTime, m_bottomYAxisShortTime, m_topYAxisShortTime);

                    if (visibleBearPoints != null && visibleBearPoints.Count > 0)
                    {
                        foreach (BearPoint bp in visibleBearPoints)
                        {
                            if (bp != null && bp.IsVisible)
                            {
                                // A diamond with the first corner repeated to close it; BP_int is
                                // the distance from the centre to each corner.
                                Point[] pointp = new Point[5];
                                int BP_int = bp.IsSelected ? MarkerSizeSelected : MarkerSizeNormal;

                                pointp[0] = new Point((int)Math.Round(RealToDisplayX(bp.X) - BP_int), (int)Math.Round(InvertY(RealToDisplayY(bp.Y))));
                                pointp[1] = new Point((int)Math.Round(RealToDisplayX(bp.X)), (int)Math.Round(InvertY(RealToDisplayY(bp.Y)) - BP_int));
                                pointp[2] = new Point((int)Math.Round(RealToDisplayX(bp.X) + BP_int), (int)Math.Round(InvertY(RealToDisplayY(bp.Y))));
                                pointp[3] = new Point((int)Math.Round(RealToDisplayX(bp.X)), (int)Math.Round(InvertY(RealToDisplayY(bp.Y)) + BP_int));
                                pointp[4] = new Point((int)Math.Round(RealToDisplayX(bp.X) - BP_int), (int)Math.Round(InvertY(RealToDisplayY(bp.Y))));

                                // Selected wins over fixed, fixed over normal, for both the border
                                // pen and the fill brush.
                                g.DrawPolygon(bp.IsSelected ? m_penBearPointSelectedBorder : bp.IsFixed ? m_penBearPointFixedBorder
                                              : m_penBearPointBorder, pointp);

                                g.FillPolygon(bp.IsSelected ? brushBearPointSelected : bp.IsFixed ? brushBearPointFixed
                                              : brushBearPoint, pointp);
                            }
                        }
                    }

                    #endregion Bearpoints

                    #region userDrawing

                    // A rectangle is drawn only after MouseMove has set the end point, that is
                    // after the minimum drag distance.
                    if (m_markingStartpointDisplay != Point.Empty && m_markingEndpointDisplay != Point.Empty)
                    {
                        int _xStart = Math.Min(m_markingStartpointDisplay.X, m_markingEndpointDisplay.X);
                        int _xEnd = Math.Max(m_markingStartpointDisplay.X, m_markingEndpointDisplay.X);
                        int _yStart = Math.Min(m_markingStartpointDisplay.Y, m_markingEndpointDisplay.Y);
                        int _yEnd = Math.Max(m_markingStartpointDisplay.Y, m_markingEndpointDisplay.Y);

                        int width = _xEnd - _xStart; int height = _yEnd - _yStart;

                        // Stored so MouseUp acts on exactly the rectangle shown, normalized so
                        // width and height are never negative.
                        m_selectionRectangle = new Rectangle(_xStart, _yStart, width, height);
                        g.DrawRectangle(m_penSelectionRectangle, m_selectionRectangle);

                        // In zoom mode only the outline is shown; in selection mode it is also
                        // filled.
                        if (!ZoomByDrawingRectangle && m_brushSelectionRectangle != null)
                        {
                            g.FillRectangle(m_brushSelectionRectangle, m_selectionRectangle);
                        }
                    }

                    #endregion userDrawing
                }

                return m_bitmap;
            }
            catch (Exception ex)
            {
                ERROR("GetBitmap", ex.Message);
            }
            // After an exception null is returned and m_panel_Paint draws nothing for this paint.
            return null;
        }

        /// <summary>
        /// Draws text centred in a width by height box at the graphics origin, rotated by rotation
        /// degrees around the box centre, then restores the previous graphics state.
        /// </summary>
        public void DrawText(Graphics g, string text, Font font, Brush colorBrush, StringFormat format, float width, float height, float rotation)
        {
            GraphicsState state = null;
            if (g != null) state = g.Save();

            try
            {
                float halfWidth = width / 2;
                float halfHeight = height / 2;

                Matrix rotateMatrix = new Matrix();
                // Canvas_Paint passes -90 degrees, a width of the text height plus 10 and the
                // panel height, so the Y name is centred at half that width and half the panel
                // height and reads from bottom to top.
                rotateMatrix.RotateAt(rotation, new PointF(halfWidth, halfHeight), MatrixOrder.Append);

                g.Transform = rotateMatrix;

                SizeF textSize = g.MeasureString(text, font);
                g.DrawString(text, font, colorBrush, width / 2 - textSize.Width / 2, height / 2 - textSize.Height / 2, format);
            }
            catch (Exception ex)
            {
                ERROR("DrawText", ex.Message);
            }

            if (g != null) g.Restore(state);
        }

        #endregion PAINT

        #region LAYOUT

        #region NUMBER-FORMAT

        /// <summary>
        /// Combines CalcDecimalPlaces and the overload below into a digit template for the given
        /// axis.
        /// </summary>
        private string CreateNumberExample(double axisMinReal, double axisMaxReal, int axisLengthDisp, int labelDistanceMin, int dispStepMax)
        {
            int placesOfTrunc = 1;
            int decimalPlaces = CalcDecimalPlaces(axisMinReal, axisMaxReal, axisLengthDisp, labelDistanceMin, dispStepMax, out placesOfTrunc);

            return CreateNumberExample(placesOfTrunc, decimalPlaces);
        }

        /// <summary>
        /// 	Create a String e.g. for number formatting:
        ///		places of trunc 3, decimal places 2 results in "000.00"
        /// </summary>
        private string CreateNumberExample(int truncPlaces, int decimalPlaces)
        {
            // Example: truncPlaces 2 and decimalPlaces 0 give "00" with no point; a negative count
            // makes the string constructor throw and the empty result is returned.
            string lengthExample = "";

            try
            {
                string truncSample   = new string('0', truncPlaces);

                string decimalSample = "";
                if (decimalPlaces > 0)
                {
                    decimalSample = new string('0', decimalPlaces);
                    decimalSample = "." + decimalSample;
                }

                lengthExample = truncSample + decimalSample;
            }
            catch (Exception ex)
            {
                ERROR("CreateNumberExample", ex.Message);
            }

            return lengthExample;
        }

        /// <summary>
        /// Convenience overload that discards the number of integer places.
        /// </summary>
        private int CalcDecimalPlaces(double axisMinReal, double axisMaxReal, int axisLengthDisplay, int labelDistanceMin, int dispStepMax)
        {
            int decimalPlaces = 0;
            return CalcDecimalPlaces(axisMinReal, axisMaxReal, axisLengthDisplay, labelDistanceMin, dispStepMax, out decimalPlaces);
        }

        /// <summary>
        /// 	Calculates the number of decimal places of the axis labels
        /// </summary>
        /// <param name="placesOfTrunc">
        /// 	number of places in front of the decimal point
        /// </param>
        private int CalcDecimalPlaces(double axisMinReal, double axisMaxReal, int axisLengthDisplay, int labelDistanceMin, int dispStepMax, out int placesOfTrunc)
        {
            int decimalPlaces = 0;
            placesOfTrunc = 1;

            try
            {
                double realLength = axisMaxReal - axisMinReal;//length in Real System
                // Zero divisors are raised to 1 before dividing.
                if (labelDistanceMin == 0) { labelDistanceMin = 1; }

                if (dispStepMax == 0) { dispStepMax = 1; }//must not be zero

                // The smallest real step uses as many labels as fit at labelDistanceMin, the
                // largest as few as dispStepMax allows.
                int numberOfLabelsMax = axisLengthDisplay / labelDistanceMin;
                int numberOfLabelsMin = axisLengthDisplay / dispStepMax;
                double realStepMin    = realLength / numberOfLabelsMax;
                double realStepMax    = realLength / numberOfLabelsMin;

                // Integer places are the digit count of the truncated length: a length of 10 gives
                // 2.
                placesOfTrunc = Math.Truncate(realLength).ToString().Length;

                double realStepMinLog = Math.Log(realStepMin);
                double realStepMaxLog = Math.Log(realStepMax);

                // Example, 0..10 over 400 px with 30 and 80: 13 and 5 labels give steps 0.77 and
                // 2, natural logs -0.26 and 0.69; the larger truncates to 0, giving 2 places.
                // Since the absolute value is taken, large steps add places too: a step of 1000
                // has log 6.9, giving 8.
                decimalPlaces = (int)Math.Abs(Math.Truncate(Math.Max(realStepMinLog, realStepMaxLog))) + 2;
                decimalPlaces = Math.Max(0, Math.Min(15, decimalPlaces));//Min 0..max 15 decimal places
            }
            catch (Exception ex)
            {
                ERROR("CalcDecimalPlaces", ex.Message);
            }

            return decimalPlaces;
        }

        #endregion NUMBER-FORMAT

        /// <summary>
        /// Writes the active entry's visible points, sorted by X, one "X; Y" line each, replacing
        /// any existing file; with no points no file is created.
        /// </summary>
        public void SaveBearPoints(string fileOut)
        {
            List<BearPoint> l = this.BearPoints();
            if (l == null || l.Count < 1) { return; }

            try
            {
                using (FileStream fstream = new FileStream(fileOut, FileMode.Create))
                {
                    using (StreamWriter writer = new StreamWriter(fstream))
                    {
                        foreach (BearPoint bp in l)
                        {
                            // Only the X text has commas replaced by dots; Y is written in the
                            // current culture's format.
                            writer.WriteLine(bp.X.ToString().Replace(",", ".") + "; " + bp.Y.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ERROR("SaveBearPoints", ex.Message);
                // Unlike the other handlers this one rethrows, so callers see file errors.
                throw;
            }
        }

        #endregion LAYOUT

        #region MOUSE

        /// <summary>
        /// 	Check if the mouse hits a bearpoint
        /// </summary>
        /// <returns>
        /// 	Returns the hit bearpoint as a reference
        /// </returns>
        private BearPoint BearPointWasHit(int mousePosX, int mousePosY, List<BearPoint> bpointsNorOrderd)
        {
            // Returns the first point in list order within m_hitRadius on both axes; with
            // BearPoints sorted by X, the hit with the smallest X wins. Example: radius 6, point
            // at (100, 50), a click at (105, 44) is a hit.
            if (bpointsNorOrderd == null || bpointsNorOrderd.Count < 1) { return null; }

            try
            {
                foreach (BearPoint bp in bpointsNorOrderd)
                {
                    double diffX = Math.Abs(RealToDisplayX(bp.X) - mousePosX);
                    double diffY = Math.Abs(InvertY(RealToDisplayY(bp.Y)) - mousePosY);

                    if (diffX <= m_hitRadius && diffY <= m_hitRadius)
                    {
                        return bp;
                    }
                }
            }
            catch (Exception ex)
            {
                ERROR("BearPointWasHit", ex.Message);
            }

            return null;
        }

        /// <summary>
        /// 	Checks if the key is pressed
        /// </summary>
        public static bool IsKeyPressed(Keys key)
        {
            // Polls the live keyboard state for the virtual key instead of using event modifier
            // flags, so it can be used inside mouse handlers.
            return (GetKeyState((short)key) & KeyDownMask) == KeyDownMask;
        }

        /// <summary>
        /// Win32 import returning the key state as an unsigned 16-bit value.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        public static extern ushort GetKeyState(Int16 nVirtKey);

        private void m_panel_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Focus lets the panel receive PreviewKeyDown for Delete, Escape and Ctrl+A.
                m_panel.Focus();

                // Only the left button grabs, toggles or starts a rectangle; other buttons only
                // move focus to the panel.
                if (e.Button != MouseButtons.Left)
                { return; }

                // Hit testing uses the visible points of the active entry.
                m_bpointInQuestion = BearPointWasHit(e.X, e.Y, this.BearPoints());

                // Without the multi-select key every selection is cleared first, which raises a
                // lost-selection event per selected point and repaints.
                if (!IsKeyPressed(m_multiSelectKey1))
                {
                    this.ClearSelection();
                }

                if (m_bpointInQuestion != null)
                {
                    // Starts the MoveDelaySeconds wait before dragging.
                    m_lastMouseDownTime = DateTime.Now;

                    //remember the position for a cancel
                    m_bpointInQuestion.StartX = m_bpointInQuestion.X;
                    m_bpointInQuestion.StartY = m_bpointInQuestion.Y;

                    // Without the multi-select key the clear above has just deselected everything,
                    // so this always selects the hit point; with the key held the press toggles
                    // it.
                    if (!m_bpointInQuestion.IsSelected) { this.SelectBearPoint(m_bpointInQuestion); }
                    else { this.DeselectBearPoint(m_bpointInQuestion); }
                }
                else
                {//if no bearpoint was hit, the first location of the mouse click is saved for drawing a rectangle
                    m_markingStartpointDisplay = new Point(e.X, e.Y);
                }

                // Fires for every left press, with the real position computed from the flipped Y.
                RaiseMouseClick(m_bpointInQuestion, DisplayToRealX(e.X), DisplayToRealY(InvertY(e.Y)), e.X, e.Y);

                m_panel.Invalidate();
            }
            catch (Exception ex)
            {
                ERROR("MouseDown", ex.Message);
                // On failure the grabbed point is deselected and released so no half-started drag
                // remains.
                if (m_bpointInQuestion != null) { this.DeselectBearPoint(m_bpointInQuestion); }
                m_bpointInQuestion = null;
            }
        }

        private void m_panel_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Focus is taken on each move, so keys reach the panel while the cursor is over
                // it.
                m_panel.Focus();

                // Dragging starts only MoveDelaySeconds after the press; before that, moves with a
                // grabbed point change nothing, and as a press on a point records no rectangle
                // start, no rectangle begins either.
                if (m_bpointInQuestion != null && DateTime.Now.Subtract(m_lastMouseDownTime).TotalSeconds >= MoveDelaySeconds)
                {
                    // Snapshot taken on the first drag move; see m_listOfClickableBP.
                    if (m_listOfClickableBP == null) { m_listOfClickableBP = this.BearPoints(); }

                    //keep the point inside the panel
                    if (e.X > PanelClientWidth)
                    { m_bpointInQuestion.X = this.DisplayToRealX(PanelClientWidth); }
                    else if (e.X < 0)
                    { m_bpointInQuestion.X = this.DisplayToRealX(0); }
                    else
                    { m_bpointInQuestion.X = this.DisplayToRealX(e.X); }

                    // Above the panel the point goes to the top edge, below it to the bottom edge;
                    // Y is flipped before converting so row 0 maps to the top of the section.
                    if (e.Y < 0)
                    { m_bpointInQuestion.Y = this.DisplayToRealY(this.InvertY(0)); }
                    else if (e.Y > PanelClientHeight)
                    { m_bpointInQuestion.Y = this.DisplayToRealY(0); }
                    else
                    { m_bpointInQuestion.Y = this.DisplayToRealY(this.InvertY(e.Y)); }

                    //Mouse buddy: snap to the grid lines
                    if (m_axisVals != null)
                    {
                        // Searches columns from e.X - SnapRange upward and takes the first grid
                        // column found, so the leftmost line in the window wins, not the nearest:
                        // a cursor at 100 with lines at 97 and 101 snaps to 97.
                        for (int i = e.X - SnapRange; i <= e.X + SnapRange; i++)
                        {
                            if (i >= 0 && i < m_axisVals.Length && m_axisVals[i] != 0)
                            {
                                // double.MinValue marks the grid line at real 0.
                                m_bpointInQuestion.X = m_axisVals[i] != double.MinValue ? m_axisVals[i] : 0;
                                break;
                            }
                        }
                    }
                    if (m_axisPoints != null)
                    {
                        // Rows are searched the same way, so the topmost line in the window wins.
                        for (int i = e.Y - SnapRange; i <= e.Y + SnapRange; i++)
                        {
                            if (i >= 0 && i < m_axisPoints.Length && m_axisPoints[i] != 0)//values which are zero are no grid lines and must be ignored
                            {
                                m_bpointInQuestion.Y = m_axisPoints[i] != double.MinValue ? m_axisPoints[i] : 0;
                                break;
                            }
                        }
                    }

                    // Hides other points on the dragged point's pixel column and shows the rest
                    // again, using the snapshot so hidden ones can come back.
                    this.HideBearPointsAtSameX(m_listOfClickableBP, m_bpointInQuestion);

                    this.RefreshPanel();
                }
                else if (m_markingStartpointDisplay != Point.Empty)
                {
                    //Overcome jitter and forbid drawing a rectangle if the mouse was only slightly moved
                    int diffX = Math.Abs(e.X - m_markingStartpointDisplay.X);
                    int diffY = Math.Abs(e.Y - m_markingStartpointDisplay.Y);

                    // Once the end point is set it follows the mouse with no threshold; before
                    // that both axes must reach their minimum, so a purely horizontal drag of any
                    // length never starts a rectangle.
                    if (m_markingEndpointDisplay != Point.Empty || (diffX >= m_minDragDistanceX && diffY >= m_minDragDistanceY))
                    {
                        m_markingEndpointDisplay = new Point(e.X, e.Y);
                    }

                    this.RefreshPanel();
                }

                // Reports the raw mouse position, not the snapped point position; the grabbed
                // point is passed along for that.
                RaiseMouseMove(DisplayToRealX(e.X), DisplayToRealY(InvertY(e.Y)), e.X, e.Y, e.Button, m_bpointInQuestion);
            }
            catch (Exception ex)
            {
                ERROR("Panel_MouseMove", ex.Message);
            }
        }

        private void m_panel_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Escape or a right button release only resets the clickable snapshot and the
                // rectangle start, and consumes the cancel flag.
                if (m_cancel || e.Button == MouseButtons.Right)
                {
                    m_cancel = false;
                    m_listOfClickableBP = null;
                    m_markingStartpointDisplay = Point.Empty;
                    return;
                }

                if (m_bpointInQuestion == null)
                {
                    // A release with no grabbed point and no rectangle counts as a click on empty
                    // space and creates a new point there.
                    if (m_markingEndpointDisplay == Point.Empty)//create bearpoint
                    {
                        bool insideX = e.X >= 0 && e.X <= m_panel.ClientSize.Width;
                        // Edges are inclusive, so a release exactly on the right or bottom client
                        // edge still creates a point.
                        bool insideY = e.Y >= 0 && !(e.Y > m_panel.ClientSize.Height);

                        if (insideX & insideY)
                        {
                            double posX = DisplayToRealX(e.X);
                            // Y is flipped before the conversion, as wherever panel rows meet real
                            // values.
                            double posY = InvertY(e.Y);
                            posY = DisplayToRealY(posY);

                            BearPoint newBearPoint = new BearPoint(posX, posY);
                            this.BearPointAdd(newBearPoint);
                        }
                    }
                }
                else if (m_bpointInQuestion.IsSelected)
                {
                    // A grabbed point that is still selected is selected again, which raises
                    // EventBearPointGetSelection once more after the drag.
                    this.SelectBearPoint(m_bpointInQuestion);
                }

                if (m_markingStartpointDisplay != Point.Empty && m_markingEndpointDisplay != Point.Empty)
                {
                    // The rectangle stored by the last paint is used; its top row maps to the real
                    // top, its bottom row to the real bottom.
                    Rectangle rec = m_selectionRectangle;

                    double _left = DisplayToRealX(rec.X);
                    double _right = DisplayToRealX(rec.X + rec.Width);
                    double _bottom = DisplayToRealY(InvertY(rec.Y + rec.Height));
                    double _top = DisplayToRealY(InvertY(rec.Y));

                    if (this.ZoomByDrawingRectangle)
                    {
                        // Zoom mode only reports the real bounds; the section stays as it is until
                        // a handler sets it.
                        this.RaiseZoomByDrawedRectangle(rec, _left, _right, _bottom, _top);
                    }
                    else { this.ToggleSelectionInsideRectangle(rec); }
                }

                // All drag state is cleared whichever path was taken, then the panel repaints
                // without the rectangle.
                m_bpointInQuestion = null;
                m_listOfClickableBP = null;
                m_markingStartpointDisplay = Point.Empty;
                m_markingEndpointDisplay = Point.Empty;
                m_selectionRectangle = Rectangle.Empty;

                m_panel.Invalidate();
            }
            catch (Exception ex)
            {
                ERROR("Panel_MouseUp", ex.Message);
            }
        }

        /// <summary>
        /// 	Resets the state of the mouse interaction
        /// </summary>
        private void ResetMouseState()
        {
            // Same reset as at the end of MouseUp, without the repaint.
            m_bpointInQuestion         = null;
            m_listOfClickableBP        = null;
            m_markingStartpointDisplay = Point.Empty;
            m_markingEndpointDisplay   = Point.Empty;
            m_selectionRectangle       = Rectangle.Empty;
        }

        /// <summary>
        /// 	After drawing a rectangle the selection of all points inside it is toggled
        /// </summary>
        private void ToggleSelectionInsideRectangle(Rectangle oRectangle)
        {
            // Points are compared at their rounded marker centre, edges included; each enclosed
            // point flips its selection and raises the matching event, while points outside keep
            // their state.
            List<BearPoint> lBearPoints = this.BearPoints();

            if (lBearPoints != null)
            {
                foreach (BearPoint i_bp1 in lBearPoints)
                {
                    int dispPosX = (int)Math.Round(RealToDisplayX(i_bp1.X));
                    int dispPosY = (int)Math.Round(InvertY(RealToDisplayY(i_bp1.Y)));

                    //check, if the current bearpoint is enclosed in the selection rectangle
                    if (dispPosX >= oRectangle.X && dispPosX <= oRectangle.Right && dispPosY >= oRectangle.Y && dispPosY <= oRectangle.Bottom)
                    {
                        if (i_bp1.IsSelected)
                        {
                            i_bp1.IsSelected = false;
                            RaiseBearPointLostSelection(i_bp1);
                        }
                        else
                        {
                            i_bp1.IsSelected = true;
                            RaiseBearPointGetSelection(i_bp1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 	Hides the bearpoints which lie at the same display X position as fromBP
        /// </summary>
        private bool HideBearPointsAtSameX(List<BearPoint> bearPoints, BearPoint fromBP)
        {
            bool b = false;

            if (bearPoints != null && bearPoints.Count > 0)
            {
                // laBP is not reassigned in the loop, so each other point is compared with fromBP
                // only.
                BearPoint laBP = fromBP;

                for (int i = 0; i < bearPoints.Count; i++)
                {
                    BearPoint niBP = bearPoints[i];

                    if (!ReferenceEquals(niBP, fromBP) && laBP != null && niBP != null)
                    {
                        // Positions are truncated to whole pixels: display X 120.7 and 120.2 both
                        // give 120 and count as the same column.
                        int posLa = (int)RealToDisplayX(laBP.X);
                        int posNi = (int)RealToDisplayX(niBP.X);

                        if (posLa == posNi)
                        {
                            if (ReferenceEquals(laBP, fromBP))
                            {
                                // Any other point on fromBP's column is hidden; fromBP itself
                                // stays visible.
                                niBP.IsVisible = false;
                            }
                            else if (ReferenceEquals(niBP, fromBP))
                            {
                                laBP.IsVisible = false;
                            }
                            b = true;
                        }
                        else
                        {
                            // A point on another column is made visible again, and fromBP is
                            // marked visible too.
                            laBP.IsVisible = true;
                            niBP.IsVisible = true;
                        }
                    }
                }
            }

            // True when at least one other point shares the column.
            return b;
        }

        /// <summary>
        /// Sets the flag and raises EventBearPointGetSelection; for a null point only the event
        /// fires.
        /// </summary>
        private void SelectBearPoint(BearPoint bearPoint)
        {
            if (bearPoint != null) { bearPoint.IsSelected = true; }
            this.GetSelectedBearPoints();

            RaiseBearPointGetSelection(bearPoint);
        }

        /// <summary>
        /// Clears the flag and raises EventBearPointLostSelection; for a null point only the event
        /// fires.
        /// </summary>
        private void DeselectBearPoint(BearPoint bearPoint)
        {
            if (bearPoint != null) { bearPoint.IsSelected = false; }

            RaiseBearPointLostSelection(bearPoint);
        }

        /// <summary>
        /// 	Return all selected BP in current list
        /// </summary>
        public BearPoint[] GetSelectedBearPoints()
        {
            // Returns the selected visible points of the active entry in X order, or null when
            // there are none, never an empty array.
            List<BearPoint> all = this.BearPoints();
            List<BearPoint> selected = null;

            if (all == null || all.Count < 1) { return null; }

            foreach (BearPoint bp in all)
            {
                if (bp != null && bp.IsSelected)
                {
                    if (selected == null) { selected = new List<BearPoint>(); }
                    selected.Add(bp);
                }
            }

            if (selected != null)
            { return selected.ToArray(); }

            return null;
        }

        public void SelectAllBearPoints()
        {
            // Only unselected points are selected, so each raises one get-selection event; a
            // single repaint follows.
            List<BearPoint> all = this.BearPoints();
            if (all == null || all.Count < 1) { return; }

            foreach (BearPoint bp in all)
            {
                if (bp != null && bp.IsSelected == false)
                    this.SelectBearPoint(bp);
            }

            this.RefreshPanel();
        }

        public void ClearSelection()
        {
            // Deselects through DeselectBearPoint, so one lost-selection event fires per selected
            // point; the panel repaints even when nothing changed.
            List<BearPoint> all = this.BearPoints();
            if (all != null)
            {
                foreach (BearPoint bp in all)
                {
                    if (bp != null && bp.IsSelected == true)
                    { this.DeselectBearPoint(bp); }
                }
            }

            this.RefreshPanel();
        }

        public void RefreshPanel()
        {
            // Invalidates only the inner panel; the frame and labels of the outer control are not
            // redrawn by this.
            m_panel.Invalidate();
        }

        #endregion MOUSE

        #region BACKUP

        /// <summary>
        /// Paints the outer control: the frame around the panel, the axis names, and the X and Y
        /// tick labels positioned with the same step logic as the grid in GetBitmap, then
        /// invalidates the panel so both show the same section.
        /// </summary>
        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                //DrawBorder
                Graphics g = e.Graphics;

                if (m_borderVisible && m_nBorderWidth > 0)
                {
                    // The frame is offset by half the border width so the stroke sits outside the
                    // panel edge: a width of 2 puts it 1 px out.
                    int aroundBorder = m_nBorderWidth / 2;
                    Point[] rectPoints = new Point[5];
                    rectPoints[0] = new Point(m_panel.Left - aroundBorder, m_panel.Top - aroundBorder);
                    rectPoints[1] = new Point(m_panel.Left - aroundBorder, m_panel.Bottom + aroundBorder);
                    rectPoints[2] = new Point(m_panel.Right + aroundBorder, m_panel.Bottom + aroundBorder);
                    rectPoints[3] = new Point(m_panel.Right + aroundBorder, m_panel.Top - aroundBorder);
                    rectPoints[4] = new Point(m_panel.Left - aroundBorder - aroundBorder, m_panel.Top - aroundBorder);

                    g.DrawLines(m_penForBorder, rectPoints);
                }

                // Labels need a function and a valid section; without them only the frame is
                // drawn.
                if (ExternCalcY == null || SectionMinX >= SectionMaxX || SectionMinY >= SectionMaxY) { return; }

                SizeF txtSize                                            = SizeF.Empty;
                float txtRelPosX                                         = 0;
                float txtRelPosY                                         = 0;
                StringFormat strFormat                                   = null;

                if (this.xName != null)
                {
                    // The X name is measured and drawn with m_numbersFontY, centred under the
                    // panel and placed near the control's bottom edge.
                    txtSize                                              = g.MeasureString(this.xName, m_numbersFontY);
                    txtRelPosX                                           = m_panel.Left + m_panel.Width / 2 - txtSize.Width / 2;
                    txtRelPosY                                           = this.Height - txtSize.Height + 4;
                    strFormat                                            = new StringFormat();
                    strFormat.FormatFlags                                = StringFormatFlags.NoWrap;
                    g.DrawString(xName, m_numbersFontY, m_penForLabels.Brush, txtRelPosX, txtRelPosY, strFormat);
                }
                if (this.yName != null)
                {
                    SizeF textSize = g.MeasureString(this.yName, m_axisTextFont);

                    DrawText(g, this.yName, m_axisTextFont, m_penForLabels.Brush, StringFormat.GenericDefault, textSize.Height + 10, m_panel.Height, -90);
                }

                double gridTopReal                                       = 0;
                double gridTopPixel                                      = 0;
                double gridCurrentPixel                                  = 0;
                double gridCurrentReal                                   = 0;
                double realUnit                                          = 0;
                double dispUnit                                          = 0;
                double currentPosX                                       = 0;
                double currentPosY                                       = 0;
                double realPos                                           = 0;

                int truncPlaces                                          = 0;
                int decimalPlaces                                        = 0;

                CalcDisplayUnitFirst calcxy                              = null;
                SizeF maxLabelSize                                       = SizeF.Empty;
                string maxLabelText                                      = null;
                string labelText                                         = null;

                ////////////////

                truncPlaces                                              = 1;
                // Decimal places for the X labels follow CalcDecimalPlaces for the displayed X
                // range.
                decimalPlaces                                            = CalcDecimalPlaces(SectionMinX, SectionMaxX, m_panel.ClientSize.Width, m_iDispStepMin, m_iDispStepMax, out truncPlaces);

                calcxy                                                   = CalcDisplayUnit(SectionMinX, SectionMaxX, m_panel.ClientSize.Width, m_iDispStepMin, m_iDispStepMax);

                double roundedValue;
                if (calcxy != null)
                {
                    realUnit                                             = calcxy._realUnit;
                    dispUnit                                             = calcxy._dispUnit;

                    //Get the longest label text
                    realPos                                              = m_leftXAxisShortTime;
                    // Walks the section from its left edge in real steps to find the longest label
                    // text, which decides whether labels would overlap.
                    while (realUnit > 0 && realPos <= m_rightXAxisShortTime)
                    {
                        roundedValue                                     = Math.Round(realPos, decimalPlaces);
                        labelText                                        = roundedValue.ToString();
                        if (labelText != null)
                            if (maxLabelText == null || maxLabelText.Length < labelText.Length)
                            {
                                maxLabelText                             = labelText;
                            }

                        realPos                                          += realUnit;
                    }
                    maxLabelSize                                         = g.MeasureString(maxLabelText, m_numbersFontX);

                    //labels would overlap, so take every second one
                    if (maxLabelSize.Width > calcxy._dispUnit)
                    {
                        // If that label is wider than one grid step, both steps double so only
                        // every second grid line gets a label: 50 px labels on 40 px steps give 80
                        // px spacing.
                        dispUnit                                         *= 2;
                        realUnit                                         *= 2;
                    }
                }

                //positive X SECTION
                gridTopReal                                              = m_leftXAxisShortTime < 0 && m_rightXAxisShortTime > 0 ? 0 : m_leftXAxisShortTime + (realUnit - m_leftXAxisShortTime % realUnit);
                // Label positions start from the same gridTopReal rule as the grid, with the
                // possibly doubled step, so labels land on grid lines.
                gridTopPixel                                             = RealToDisplayX(gridTopReal);
                gridCurrentPixel                                         = gridTopPixel;
                gridCurrentReal                                          = gridTopReal;

                currentPosX = 0;
                currentPosY = 0;

                // Gap in pixels between the frame and the tops of the X labels.
                int labelMargin = 1;

                while (realUnit > 0 && gridCurrentReal <= m_rightXAxisShortTime)
                {
                    roundedValue                                         = Math.Round(gridCurrentReal, decimalPlaces);
                    string label                                         = roundedValue.ToString(numberDotFormat);
                    SizeF labelSize                                      = g.MeasureString(label, m_numbersFontX);
                    double borderOffset                                  = m_panel.Width - m_panel.ClientSize.Width;
                    // Centred under its line: panel left plus half the panel border thickness plus
                    // the line's pixel, minus half the label width.
                    currentPosX                                          = m_panel.Left + borderOffset / 2 + gridCurrentPixel - labelSize.Width / 2.0f;
                    currentPosY                                          = m_panel.Bottom + m_nBorderWidth + labelMargin;
                    if (m_xLabelsVisible)
                    { g.DrawString(label, m_numbersFontX, m_penForLabels.Brush, (int)Math.Round(currentPosX), (int)Math.Round(currentPosY)); }

                    gridCurrentPixel                                     += dispUnit;
                    gridCurrentReal                                      += realUnit;
                }

                //negative X SECTION
                gridCurrentReal                                          = gridTopReal - realUnit;
                gridCurrentPixel                                         = gridTopPixel - dispUnit;

                while (realUnit > 0 && gridCurrentReal >= m_leftXAxisShortTime)
                {
                    roundedValue                                         = Math.Round(gridCurrentReal, decimalPlaces);
                    string label                                         = roundedValue.ToString(numberDotFormat);
                    SizeF labelSize                                      = g.MeasureString(label, m_numbersFontX);
                    // The leftward pass centres labels the same way but without the border offset.
                    currentPosX                                          = m_panel.Left + gridCurrentPixel - labelSize.Width / 2.0f;
                    currentPosY                                          = m_panel.Bottom + m_nBorderWidth + labelMargin;
                    if (m_xLabelsVisible)
                    { g.DrawString(label, m_numbersFontX, m_penForLabels.Brush, (int)Math.Round(currentPosX), (int)Math.Round(currentPosY)); }

                    gridCurrentPixel                                     -= dispUnit;
                    gridCurrentReal                                      -= realUnit;
                }

                ////////////////

                truncPlaces                                              = 1;
                // Y decimals are derived from the Y range, with the panel width and the X step
                // range passed in.
                decimalPlaces                                            = CalcDecimalPlaces(SectionMinY, SectionMaxY, m_panel.ClientSize.Width, m_iDispStepMin, m_iDispStepMax, out truncPlaces);

                calcxy                                                   = CalcDisplayUnit(SectionMinY, SectionMaxY, m_panel.ClientSize.Height, m_iDispStepMinY, m_iDispStepMaxY);

                if (calcxy != null)
                {
                    realUnit                                             = calcxy._realUnit;
                    dispUnit                                             = calcxy._dispUnit;

                    // Overlap is judged from the height of the step value's own label against the
                    // step in pixels.
                    roundedValue                                         = Math.Round(realUnit, decimalPlaces);
                    maxLabelText                                         = roundedValue.ToString();
                    maxLabelSize                                         = g.MeasureString(maxLabelText, m_numbersFontX);

                    // Labels taller than one step double the spacing, as for X.
                    if (maxLabelSize.Height > calcxy._dispUnit)
                    {
                        dispUnit                                         *= 2;
                        realUnit                                         *= 2;
                    }
                }

                //section of Y-axis below the start
                gridTopReal                                              = m_bottomYAxisShortTime < 0 && m_topYAxisShortTime > 0 ? 0 : m_bottomYAxisShortTime + (realUnit - m_bottomYAxisShortTime % realUnit);
                gridTopPixel                                             = RealToDisplayY(gridTopReal);
                gridCurrentPixel                                         = gridTopPixel;
                gridCurrentReal                                          = gridTopReal;

                currentPosX = 0;
                currentPosY = 0;

                while (realUnit > 0 && gridCurrentReal >= m_bottomYAxisShortTime)
                {
                    roundedValue                                         = Math.Round(gridCurrentReal, decimalPlaces);
                    string label                                         = roundedValue.ToString(numberDotFormat);
                    SizeF labelSize                                      = g.MeasureString(label, m_numbersFontX);
                    // Each label ends m_nBorderWidth pixels left of the panel and is centred
                    // vertically on its line.
                    currentPosX                                          = m_panel.Left - m_nBorderWidth - labelSize.Width;
                    currentPosY                                          = m_panel.Bottom - gridCurrentPixel - labelSize.Height / 2.0f;
                    if (m_yLabelsVisible)
                    { g.DrawString(label, m_numbersFontX, m_penForLabels.Brush, (int)Math.Round(currentPosX), (int)Math.Round(currentPosY)); }

                    gridCurrentPixel                                     -= dispUnit;
                    gridCurrentReal                                      -= realUnit;
                }

                //section of Y-axis above the start
                gridCurrentPixel                                         = gridTopPixel + dispUnit;
                gridCurrentReal                                          = gridTopReal + realUnit;

                while (realUnit > 0 && gridCurrentReal <= m_topYAxisShortTime)
                {
                    roundedValue                                         = Math.Round(gridCurrentReal, decimalPlaces);
                    string label                                         = roundedValue.ToString(numberDotFormat);
                    SizeF labelSize                                      = g.MeasureString(label, m_numbersFontX);
                    currentPosX                                          = m_panel.Left - m_nBorderWidth - labelSize.Width;
                    currentPosY                                          = m_panel.Bottom - gridCurrentPixel - labelSize.Height / 2.0f;
                    if (m_yLabelsVisible)
                    { g.DrawString(label, m_numbersFontX, m_penForLabels.Brush, (int)Math.Round(currentPosX), (int)Math.Round(currentPosY)); }

                    gridCurrentPixel                                     += dispUnit;
                    gridCurrentReal                                      += realUnit;
                }

                // Every repaint of the outer control also repaints the panel, so section changes
                // made through properties reach the bitmap.
                m_panel.Invalidate();
            }
            catch (Exception ex)
            {
                ERROR("Canvas_Paint", ex.Message);
            }
        }

        private void m_panel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Delete removes all selected non-fixed points as one new history entry; with
                // nothing selected it at most repaints.
                if (e.KeyCode == Keys.Delete)
                {
                    BearPoint[] selected = null;
                    selected = this.GetSelectedBearPoints();
                    this.DeleteBearPoint(selected);
                }

                if (e.KeyCode == Keys.Escape)
                {
                    // The flag makes the next mouse up a pure reset, while the code below restores
                    // a grabbed point at once.
                    m_cancel = true;

                    if (m_markingStartpointDisplay != Point.Empty)
                    {
                        m_markingStartpointDisplay = Point.Empty;
                        m_markingEndpointDisplay = Point.Empty;

                        m_panel.Invalidate();
                    }

                    if (m_bpointInQuestion != null)
                    {
                        // The grabbed point goes back to the position stored at mouse down and
                        // loses its selection without a lost-selection event.
                        m_bpointInQuestion.X = m_bpointInQuestion.StartX;
                        m_bpointInQuestion.Y = m_bpointInQuestion.StartY;
                        m_bpointInQuestion.IsSelected = false;
                        m_bpointInQuestion = null;

                        Invalidate();
                    }
                }

                // KeyData must equal Ctrl+A exactly, so extra modifiers such as Shift do not
                // select all.
                if (e.KeyData == (Keys.A | Keys.Control))
                {
                    this.SelectAllBearPoints();
                }
            }
            catch (Exception ex)
            {
                ERROR("PreviewKeyDown", ex.Message);
            }
        }

        private void Canvas_Resize(object sender, EventArgs e)
        {
            // The anchored panel resizes itself; this repaint redraws frame and labels, and
            // Canvas_Paint in turn repaints the panel.
            this.Invalidate();
        }

        #endregion BACKUP

        #region CONVERTING

        /// <summary>
        /// 	Mirrors a vertical display position (top down to bottom up)
        /// </summary>
        public double InvertY(double i)
        {
            // Example: with client height 200, row 30 becomes 170 and 170 becomes 30, so the same
            // call converts both ways.
            return m_panel.ClientRectangle.Height - i;
        }

        public double DisplayToRealX(double d)
        {
            double val = 0;

            // Equals left + d * width / clientWidth: with section -10..10 and 400 px, pixel 100
            // gives 100 * 20 / 400 - 20 + 10 = -5. A zero-width panel returns 0.
            if (m_panel.ClientRectangle.Width != 0)
            {
                double width = (m_rightXAxisShortTime - m_leftXAxisShortTime);

                val = d * width / m_panel.ClientRectangle.Width - width + m_rightXAxisShortTime;
            }

            return val;
        }

        public double DisplayToRealY(double d)
        {
            double val = 0;

            // Same mapping for Y, with d counted up from the bottom row, so callers flip panel
            // rows with InvertY first.
            if (m_panel.ClientRectangle.Height != 0)
            {
                double height = (m_topYAxisShortTime - m_bottomYAxisShortTime);

                val = d * height / m_panel.ClientRectangle.Height - height + m_topYAxisShortTime;
            }

            return val;
        }

        public double RealToDisplayX(double d)
        {
            return RealToDisplayX(d, m_leftXAxisShortTime, m_rightXAxisShortTime);
        }

        /// <summary>
        /// 	Returns the horizontal display position of a real value
        /// </summary>
        public double RealToDisplayX(double d, double _onScreenLeft, double _onScreenRight)
        {
            // r is d minus the left edge, so the result is (d - left) / width of the client width:
            // -5 in -10..10 over 400 px gives 100. An empty range returns 0.
            double val = 0;
            double width = _onScreenRight - _onScreenLeft;
            double r = width - (_onScreenRight - d);
            if (width != 0) { val = m_panel.ClientRectangle.Width * r / width; }

            return val;
        }

        /// <summary>
        /// The result counts pixels up from the bottom; InvertY turns it into a panel row.
        /// </summary>
        public double RealToDisplayY(double d, double _onScreenBottom, double _onScreenTop)
        {
            double val = 0;
            double height = _onScreenTop - _onScreenBottom;
            double r = height - (_onScreenTop - d);
            if (height != 0) { val = m_panel.ClientRectangle.Height * r / height; }

            return val;
        }

        public double RealToDisplayY(double d)
        {
            return RealToDisplayY(d, m_bottomYAxisShortTime, m_topYAxisShortTime);
        }

        #endregion CONVERTING

        #region ERROR

        /// <summary>
        /// Does nothing, so every catch that calls it drops the exception and the method carries on
        /// with its default result, except SaveBearPoints, which rethrows.
        /// </summary>
        public static void ERROR(string msgTitle, string msgText)
        {
        }

        /// <summary>
        /// Takes a single message and likewise does nothing with it.
        /// </summary>
        public static void ERROR(string msg)
        {
        }

        #endregion

        #region [EVENTS]

        /// <summary>
        /// Forwards the wheel event with the panel as sender.
        /// </summary>
        private void m_panel_MouseWheel(object sender, MouseEventArgs e)
        {
            if (EventMouseWheel != null) { EventMouseWheel(sender, e); }
        }

        /// <summary>
        /// Clicks on the outer control outside the panel clear the whole selection.
        /// </summary>
        private void Canvas_MouseClick(object sender, MouseEventArgs e)
        {
            this.ClearSelection();
        }

        #endregion [EVENTS]

        #region DESIGNER

        /// <summary>
        /// Disposes the components container when disposing, then lets the base control dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Anchors the panel to all four sides so it follows resizes, wires its paint, key and
        /// mouse handlers, and wires Load, Paint, MouseClick and Resize on the control; Canvas_Load
        /// later sets the panel's position and size again.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panel = new RepainterPanel();
            this.SuspendLayout();
            //
            // m_panel
            //
            this.m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_panel.BackColor = Color.Gainsboro;
            this.m_panel.BorderStyle = BorderStyle.FixedSingle;
            this.m_panel.Location = new Point(98, 3);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new Size(257, 213);
            this.m_panel.TabIndex = 1;
            this.m_panel.Paint += new PaintEventHandler(this.m_panel_Paint);
            this.m_panel.PreviewKeyDown += new PreviewKeyDownEventHandler(this.m_panel_PreviewKeyDown);
            this.m_panel.MouseMove += new MouseEventHandler(this.m_panel_MouseMove);
            this.m_panel.MouseDown += new MouseEventHandler(this.m_panel_MouseDown);
            this.m_panel.MouseUp += new MouseEventHandler(this.m_panel_MouseUp);
            //
            // Canvas
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_panel);
            this.Name = ControlName;
            this.Size = new Size(358, 239);
            this.Load += new EventHandler(this.Canvas_Load);
            this.Paint += new PaintEventHandler(this.Canvas_Paint);
            this.MouseClick += new MouseEventHandler(this.Canvas_MouseClick);
            this.Resize += new EventHandler(this.Canvas_Resize);
            this.ResumeLayout(false);
        }

        #endregion DESIGNER

        #region NESTED TYPES

        /// <summary>
        /// Result of CalcDisplayUnit: _realUnit is the grid step in real units, _dispUnit the same
        /// step in pixels.
        /// </summary>
        public class CalcDisplayUnitFirst
        {
            public double _dispUnit;

            public double _realUnit;

            public CalcDisplayUnitFirst(double _realStepSize, double _displayStepSize)
            {
                _realUnit = _realStepSize;
                _dispUnit = _displayStepSize;
            }

            public CalcDisplayUnitFirst()
            {
            }

            public override string ToString()
            {
                return "Real:" + _realUnit.ToString() + " Display:" + _dispUnit.ToString();
            }
        }

        /// <summary>
        /// A curve vertex in panel pixels, kept as doubles until ReducePoints rounds them.
        /// </summary>
        public class DisplayPoint
        {
            public double X;

            public double Y;

            public DisplayPoint(double x, double y)
            {
                X = x;
                Y = y;
            }

            public override string ToString()
            {
                return X.ToString() + ", " + Y.ToString();
            }
        }

        /// <summary>
        /// Pairs a real X with its display X so samples can be sorted by position and still be
        /// evaluated at the exact real value.
        /// </summary>
        public class RealDisplayValue
        {
            public double Real;

            public double Display;

            public RealDisplayValue(double _real, double _display)
            {
                Real = _real;
                Display = _display;
            }

            public override string ToString()
            {
                return "Real: " + Real.ToString() + " | Display: " + Display.ToString();
            }
        }

        /// <summary>
        /// Orders bear points by X ascending, with null sorting before any point.
        /// </summary>
        public class Bpoint_X_Comparer : IComparer<BearPoint>
        {
            public int Compare(BearPoint a, BearPoint b)
            {
                if (a == null) { return -1; }
                if (b == null) { return 1; }
                if (a.X > b.X) { return 1; }
                if (a.X < b.X) { return -1; }
                return 0;
            }
        }

        /// <summary>
        /// Orders by real value; RealDisplay_Display_Comparer below orders by display value and is
        /// the one GetBitmap sorts with.
        /// </summary>
        public class RealDisplay_Real_Comparer : IComparer<RealDisplayValue>
        {
            public int Compare(RealDisplayValue a, RealDisplayValue b)
            {
                if (a == null) { return -1; }
                if (b == null) { return 1; }
                if (a.Real > b.Real) { return 1; }
                if (a.Real < b.Real) { return -1; }
                return 0;
            }
        }

        public class RealDisplay_Display_Comparer : IComparer<RealDisplayValue>
        {
            public int Compare(RealDisplayValue a, RealDisplayValue b)
            {
                if (a == null) { return -1; }
                if (b == null) { return 1; }
                if (a.Display > b.Display) { return 1; }
                if (a.Display < b.Display) { return -1; }
                return 0;
            }
        }

        /// <summary>
        /// Orders PointF by X ascending; PointF_Y_Comparer does the same by Y.
        /// </summary>
        public class PointF_X_Comparer : IComparer<PointF>
        {
            public int Compare(PointF a, PointF b)
            {
                if (a.X > b.X) { return 1; }
                if (a.X < b.X) { return -1; }
                return 0;
            }
        }

        public class PointF_Y_Comparer : IComparer<PointF>
        {
            public int Compare(PointF a, PointF b)
            {
                if (a.Y > b.Y) { return 1; }
                if (a.Y < b.Y) { return -1; }
                return 0;
            }
        }

        /// <summary>
        /// Carries the point that was added, deleted, selected or deselected; it is null when
        /// SelectBearPoint or DeselectBearPoint received null.
        /// </summary>
        public class OnGetBearPointEventArgs : EventArgs
        {
            public BearPoint BearPoint;


            public OnGetBearPointEventArgs(BearPoint _BearPoint)
            {
                BearPoint = _BearPoint;
            }
        }

        /// <summary>
        /// RectangleUserDrawed is in panel pixels; the four NewSection fields are its real bounds,
        /// with the Y minimum taken from the rectangle's bottom edge.
        /// </summary>
        public class OnUserZoomedByDrawingSquare : EventArgs
        {
            public double NewSectionXMin;

            public double NewSectionXMax;

            public double NewSectionYMin;

            public double NewSectionYMax;

            public Rectangle RectangleUserDrawed = Rectangle.Empty;

            public OnUserZoomedByDrawingSquare(Rectangle _RectangleUserDrawed, double _NewSection_X_Min, double _NewSection_X_Max, double _NewSection_Y_Min, double _NewSection_Y_Max)
            {
                RectangleUserDrawed = _RectangleUserDrawed;
                NewSectionXMin = _NewSection_X_Min;
                NewSectionXMax = _NewSection_X_Max;
                NewSectionYMin = _NewSection_Y_Min;
                NewSectionYMax = _NewSection_Y_Max;
            }
        }

        /// <summary>
        /// SelectedBearPoint is the point hit by the press, or null for a press on empty space.
        /// </summary>
        public class OnMouseClickEventArgs : EventArgs
        {
            public BearPoint SelectedBearPoint;

            public double PosXreal;

            public double PosYreal;

            public int PosXdisp;

            public int PosYdisp;

            public OnMouseClickEventArgs(BearPoint _SelectedBearPoint, double _PosXreal, double _PosYreal, int _PosXdisp, int _PosYdisp)
            {
                SelectedBearPoint = _SelectedBearPoint;
                PosXreal = _PosXreal;
                PosYreal = _PosYreal;
                PosXdisp = _PosXdisp;
                PosYdisp = _PosYdisp;
            }
        }

        public class OnMouseMoveEventArgs : EventArgs
        {
            public MouseButtons PressedButtons;

            public BearPoint MovedBearPoint;

            public double PosXreal;

            public double PosYreal;

            public int PosXdisp;

            public int PosYdisp;

            /// <summary>
            /// This overload leaves MovedBearPoint null.
            /// </summary>
            public OnMouseMoveEventArgs(double _PosXreal, double _PosYreal, int _PosXdisp, int _PosYdisp, MouseButtons _pressedButtons)
            {
                PosXreal = _PosXreal;
                PosYreal = _PosYreal;
                PosXdisp = _PosXdisp;
                PosYdisp = _PosYdisp;
                PressedButtons = _pressedButtons;
            }

            public OnMouseMoveEventArgs(double _PosXreal, double _PosYreal, int _PosXdisp, int _PosYdisp, MouseButtons _pressedButtons, BearPoint _movedBearpoint)
            {
                PosXreal = _PosXreal;
                PosYreal = _PosYreal;
                PosXdisp = _PosXdisp;
                PosYdisp = _PosYdisp;
                PressedButtons = _pressedButtons;
                MovedBearPoint = _movedBearpoint;
            }
        }

        #endregion NESTED TYPES
    }
}
