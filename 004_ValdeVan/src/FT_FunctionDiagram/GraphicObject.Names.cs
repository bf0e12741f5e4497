using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    // The names under which the text (DsdText), the signal symbol (DiagramSignal), the description column
    // (DsdDescriptionColumn) and the row (DsdRow) call the members of the graphical object GraphicObject.
    public partial class GraphicObject
    {
        // Text attributes (the attributes of a text cell, the alignment of a text primitive). The values are the
        // ones the editor (FunctionDiagramEditorForm), the diagram (Dsd) and the signal line (DsdSignalLine) set and test under J_LEFT..ABOVE.
        public static readonly int FlagAlignLeft = A_LEFT;
        public static readonly int FlagAlignCenter = A_CENTER;
        public static readonly int FlagAlignRight = A_RIGHT;
        /// <summary>Top is the absence of the centre and bottom bits (the editor reads any other text as top).</summary>
        public static readonly int FlagVAlignTop = 0;
        public static readonly int FlagVAlignCenter = J_RIGHT;
        public static readonly int FlagVAlignBottom = J_LEFT;
        public static readonly int FlagNegate = ABOVE;
        /// <summary>A text that is no table cell (Dsd and DsdSignalLine set it on free and line texts).</summary>
        public static readonly int FlagFreeText = _f57ed_;
        public static readonly int AlignLeft = A_LEFT;
        public static readonly int AlignRight = A_RIGHT;
        public static readonly int AlignHCenter = A_CENTER;
        public static readonly int AlignVCenter = J_RIGHT;
        /// <summary>The bit the signal line's texts carry beside their alignment (_f57ed_).</summary>
        public static readonly int AlignWrap = _f57ed_;
        public static readonly int ALIGN_LEFT = A_LEFT;
        public static readonly int ALIGN_VCENTER = J_RIGHT;

        // Object attributes.
        /// <summary>Hidden: neither drawn nor taking part in the mouse handling.</summary>
        public static readonly int FlagHidden = NO_INTERACTION;
        public static readonly int FlagMovable = MOVEABLE;
        public static readonly int FlagResizable = RESIZEABLE;
        /// <summary>A frame around a text (what the editor offers as frame for texts that are no cells).</summary>
        public static readonly int FlagDrawFrame = MOUSE_INSIDE;
        /// <summary>Set up for selection and dragging (a signal symbol and its description).</summary>
        public static readonly int FlagInit = SELECTABLE;
        /// <summary>The point a line is being drawn from (the point attribute Dsd and DsdNode give a new line's first point).</summary>
        public static readonly int FlagStartPoint = MARKED;
        // Marks that only the text and the signal set for themselves; no other code reads these bits.
        public static readonly int FlagHasText = ADDING_DETAILS;
        public static readonly int FlagSubObject = ADDING_DETAILS;
        public static readonly int FlagDeletable = DIALOG_OPEN;
        public static readonly int FlagSaved = MOVING;
        public static readonly int FlagRebase = MOVING;
        public static readonly int FlagRightBorder = CREATING;

        /// <summary>The type number of a text in the older token format (Dsd.FromTokens).</summary>
        public const int TYPE_TEXTBOX = 11;

        /// <summary>While set, deleting does nothing (undo and redo copies).</summary>
        public static bool suppressDeleteNotification { get => _f580e_; set => _f580e_ = value; }
        public static bool delete { get => _f580e_; set => _f580e_ = value; }

        public static void SetFlag(ref int attributes, int pattern, bool value) => _f5835_(ref attributes, pattern, value);
        public static bool HasFlag(int attributes, int pattern) => _f5834_(attributes, pattern);
        public void SetFlag(int pattern, bool value) => _f5835_(pattern, value);
        public bool HasFlag(int pattern) => _f5834_(pattern);
        public void SetInit(int pattern, bool value) => _f5835_(pattern, value);
        public bool GetInit(int pattern) => _f5834_(pattern);

        public static string NextToken(string[] tokens, ref int pos) => _f5844_(tokens, ref pos);
        public static int ParseInt(string text, int failedValue) => _f550d_(text, failedValue);
        public static int GetIntValue(string text, int failedValue) => _f550d_(text, failedValue);
        public static double ParseDouble(string text, double failedValue) => _f5855_(text, failedValue);
        public static double GetDoubleValue(string text, double failedValue) => _f5855_(text, failedValue);
        public static byte[] HexToBytes(string hex) => _f5846_(hex);
        public static Color WithAlpha(Color color, byte opaqueness) => _f585d_(color, opaqueness);

        public static int CalcOrtoPoint(double x11, double y11, double x12, double y12, double x21, double y21, double x22, double y22, ref double xi, ref double yi)
            => _f5843_(x11, y11, x12, y12, x21, y21, x22, y22, ref xi, ref yi);
        public static void CalcArrowPoints(double x1, double y1, double x2, double y2, double h, double w, ref double xa1, ref double ya1, ref double xa2, ref double ya2)
            => _f583d_(x1, y1, x2, y2, h, w, ref xa1, ref ya1, ref xa2, ref ya2);

        // dragging
        public static void SetDragStart(GraphicObject obj, double x, double y) => _f5831_(obj, x, y);
        public static void MouseDown(GraphicObject obj, double x, double y) => _f5831_(obj, x, y);
        public static void GetDragStart(out GraphicObject obj, out double x, out double y) => _f5832_(out obj, out x, out y);
        public static void CheckObjectUnderCursor(out GraphicObject obj, out double x, out double y) => _f5832_(out obj, out x, out y);
        public static void SetDragOffset(double xOffset, double yOffset, GraphicObject frameObject, bool drawDragged) => _f5833_(xOffset, yOffset, frameObject, drawDragged);
        public static void MouseMove(double xOffset, double yOffset, GraphicObject frameObject, bool drawDragged) => _f5833_(xOffset, yOffset, frameObject, drawDragged);
        /// <summary>A drag moves the object; with Ctrl held (IsDragging) it copies it.</summary>
        public static bool IsMoveOperation() => !IsDragging();
        /// <summary>Alt held: objects move freely instead of snapping to the grid.</summary>
        public static bool IsObjectMoveFreely() => _f582e_();
        /// <summary>The buffer of preview shapes drawn over the diagram.</summary>
        public static GraphicObject NewObjectList() => _f584e_();

        /// <summary>
        /// The outline that follows the mouse while an object is resized (a dotted frame of the object's size).
        /// </summary>
        public static GraphicObject CreateDragShadow(GraphicObject original)
        {
            DragShadow shadow = new DragShadow();
            shadow._f5812_(original.GetBoundingBoxTolerance());
            return shadow;
        }

        private class DragShadow : GraphicObject
        {
            public override void UpdatePrimitives()
            {
                _f37e3_();
                _f36e0_(0, 0, GetWidth(), GetHeight(), DashStyle.Dot, Color.Black, Color.FromArgb(0, 255, 255, 255), 1);
            }
        }

        // geometry and tree
        public double GetX() => _f45bd_();
        public double GetY() => _f45be_();
        public void SetBaseWidth(double w) => _f5810_(w);
        public GraphicObject GetRoot() => _f5823_();
        public void TransformTo(ref double x, ref double y, GraphicObject other) => _f5825_(ref x, ref y, other);
        public void AbsPos(ref double x, ref double y, GraphicObject other) => _f5825_(ref x, ref y, other);
        public void ToAbsolute(ref double x, ref double y) => _f5824_(ref x, ref y);
        public void SwapCoor(ref double x, ref double y) => _f5824_(ref x, ref y);
        public bool Contains(double x, double y) => _f5814_(x, y);
        public bool ContainsPoint(double x, double y) => _f5814_(x, y);
        public int HitTest(double x, double y) => _f5815_(x, y);
        public int GetResizeRect(int position, double droppedX, double droppedY, ref double x, ref double y, ref double w, ref double h)
            => _f583b_(position, droppedX, droppedY, ref x, ref y, ref w, ref h);
        public List<GraphicObject> GetChildren() => _f5818_();
        public List<GraphicObject> GetSubObjects() => _f5818_();
        public List<GraphicObject> GetTextboxList() => _f5818_();
        public GraphicObject GetChild(int index) => _f581f_(index);
        public GraphicObject GetSubObject(int index) => _f581f_(index);
        public GraphicObject GetPrimitive(int index) => _f581f_(index);
        public void Add(GraphicObject sub) => _f581a_(sub);
        public void AddPrimitive(GraphicObject sub) => _f581a_(sub);
        public void InsertObject(GraphicObject sub, int pos) => _f581b_(sub, pos);
        public void Remove(GraphicObject sub) => _f581c_(sub);

        /// <summary>Puts this object first among its parent's objects, where it gets the mouse events first.</summary>
        public void BringToFront()
        {
            GraphicObject parent = GetSuper();
            if (parent != null && parent.GetSubIndex(this) > 0)
            {
                parent._f581c_(this);
                parent._f581b_(this, 0);
            }
        }

        /// <summary>Unmarks every object of the diagram (before the one clicked is marked).</summary>
        public void UpdateView() => _f5836_();

        // primitives
        public void RefreshPrimitives() => _f5822_();
        public void ClearPrimitives() => _f37e3_();
        public void ClearDrawList() => _f37e3_();
        public void AddRectangle(double x1, double y1, double x2, double y2, DashStyle style, Color lineColor, Color fillingColor, float penWidth)
            => _f36e0_(x1, y1, x2, y2, style, lineColor, fillingColor, penWidth);
        public void AddRect(double x1, double y1, double x2, double y2, DashStyle style, Color lineColor, Color fillingColor, float penWidth)
            => _f36e0_(x1, y1, x2, y2, style, lineColor, fillingColor, penWidth);
        public void AddTriang(double x1, double y1, double x2, double y2, double x3, double y3, DashStyle style, Color lineColor, Color fillingColor, float penWidth)
            => _f5827_(x1, y1, x2, y2, x3, y3, style, lineColor, fillingColor, penWidth);

        // reading and writing
        public bool ReadBase(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId) => _f5849_(tokens, ref pos, objectOfId);
        public bool ReadBasic(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId) => _f5849_(tokens, ref pos, objectOfId);
        /// <summary>Reads an object of the older token format (what _f5615_ of a text does).</summary>
        public virtual bool ReadLegacy(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId) => _f5849_(tokens, ref pos, objectOfId);
        /// <summary>Reads an object of the older token format (what _f5615_ of a signal does).</summary>
        public virtual bool Read(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId) => _f5849_(tokens, ref pos, objectOfId);
        /// <summary>Writes the object's position, size and flags as attributes.</summary>
        public virtual void Write(XElement node) => _f5610_(node);

        public partial class SharedResources
        {
            public double GetLineHeight(Font font) => _f5723_(font);
            public double MeasureTextWidth(Font font, string text) => _f586b_(font, text);
            public string FontToString(Font font) => _f5866_(font);
            /// <summary>A font of the older files' size scale (see _f5869_).</summary>
            public Font CreateFont(string fontFamily, float emSize, FontStyle style) => _f5869_(fontFamily, emSize, style);
        }
    }
}
