/*
 * Draws one of several signal symbols in a small box, gives it a connection port for signal lines
 * and an optional description textbox, and keeps its centre in coordinates relative to the parent
 * Dsd. The constructor adds the port as primitive 0 and the textbox as primitive 1, and GetPort,
 * the double-click handler and Write depend on that order. SetX and SetY turn the new absolute
 * centre into relative values through the parent and then move the port, while PositionFromRel
 * does the reverse. The mouse handlers start or end a signal line at the port in draw id 4 and
 * drag or mark the symbol in draw ids 0 and 2. State is stored either as an ordered token list or
 * as XML, with the type written as a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Drawing.Drawing2D;
using System.Drawing;

using GObject = FT_FunctionDiagram.GraphicObject;
using SignalPort = FT_FunctionDiagram.DsdLineConnector;
using DiagramTextbox = FT_FunctionDiagram._c324_;
using SignalLine = FT_FunctionDiagram.DsdSignalLine;
using Diagram = FT_FunctionDiagram.DsdDiagramColumn;

namespace FT_FunctionDiagram
{
    partial class DiagramSignal : GObject
    {
        /// <summary>
        /// Symbol code picked in UpdatePrimitives. The default constructor sets -1, which matches
        /// no case, so nothing is drawn until a type is set. Code 18 is the only one that also
        /// changes size and port position.
        /// </summary>
        private int signalType;

        /// <summary>
        /// Centre of the symbol in the parent Dsd's relative coordinates. SetX and SetY fill these
        /// from the absolute position, and PositionFromRel reads them back.
        /// </summary>
        private double xCenterRel;
        private double yCenterRel;

        /// <summary>
        /// Port position in this object's local coordinates. The default (10, 20) is the bottom
        /// centre of the 20 x 20 box, and type 18 uses (30, 24), the bottom centre of its 60 x 24
        /// box.
        /// </summary>
        private double xConn;
        private double yConn;

        /// <summary>
        /// Outline and symbol colour for every shape drawn here. It is stored as an ARGB integer in
        /// XML.
        /// </summary>
        private Color color = Color.Black;

        public DiagramSignal(bool initWithDefaultValues) : base()
        {
            // With false, no primitives are added, so the caller must supply the port at index 0
            // and the textbox at index 1 before GetPort or the handlers are used.
            if (initWithDefaultValues)
            {
                signalType = -1;
                xCenterRel = 0;
                yCenterRel = 0;
                xConn = 10;
                yConn = 20;

                SetInit(FlagInit, true);
                SetWidth(20);
                SetHeight(20);

                // Added first so that GetPrimitive(0) in GetPort finds it. It has no size of its
                // own and sits at the connection point (xConn, yConn).
                SignalPort Line = new SignalPort();
                Line.SetInit(FlagHidden, true);
                Line.SetWidth(0);
                Line.SetHeight(0);
                Line.SetX(xConn);
                Line.SetY(yConn);
                Line.EmbedPoints(true);
                AddPrimitive(Line);

                // Added second so that GetPrimitive(1) finds it. It starts hidden, and only the
                // dialog or the XML "show-text" attribute makes it visible.
                DiagramTextbox Description = new DiagramTextbox();
                Description.SetAlign(AlignVCenter | AlignHCenter | AlignWrap);
                Description.SetDefaultFont(-2);
                Description.SetInit(FlagInit, true);
                Description.SetInit(FlagSubObject, true);
                Description.SetInit(FlagHidden, true);
                Description.SetInit(FlagResizable, false);
                Description.SetWidth(40);
                Description.SetHeight(20);
                // Centres the textbox above the box: X = (20 - 40) / 2 = -10, and Y = -20 - 2 =
                // -22, so it sits 2 units above the top edge.
                Description.SetX((GetWidth() - Description.GetWidth()) / 2);
                Description.SetY(-Description.GetHeight() - 2);
                Description.SetPosition(3);
                AddPrimitive(Description);
            }
        }

        /// <summary>
        /// Skipped while the static delete flag is set. Otherwise the signal line attached to the
        /// port is deleted before this object, so no line is left pointing at a removed port.
        /// </summary>
        public override void Delete_GObject()
        {
            if (!GObject.delete)
            {
                if (GetPort().GetEdge() != null) GetPort().GetEdge().Delete_GObject();
                base.Delete_GObject();
            }
        }
        /// <summary>
        /// The relative centre is recomputed from the new x only. The y passed to the conversion is
        /// 0, and its relative result goes into a scratch variable, so yCenterRel is left
        /// unchanged. Example: with x = 100 and width 20, the absolute centre is 110 before
        /// conversion. The parent must be a Dsd, or the cast fails.
        /// </summary>
        public override void SetX(double x)
        {
            double yCenterRelOld = 0;

            double xCenter = x + 0.5 * GetWidth();
            double yCenter = 0;

            ((Dsd)GetSuper()).XYAbs2Rel(xCenter, yCenter, ref xCenterRel, ref yCenterRelOld);

            base.SetX(x);
            // The port is kept at the local connection offset, and the drawing is rebuilt so that
            // it follows the new position.
            GetPort().SetX(GetXConn());
            UpdatePrimitives();
        }

        /// <summary>
        /// Mirror of SetX: only yCenterRel is updated, and the x result is discarded into a scratch
        /// variable.
        /// </summary>
        public override void SetY(double y)
        {
            double xCenterRelOld = 0;

            double xCenter = 0;
            double yCenter = y + 0.5 * GetHeight();

            ((Dsd)GetSuper()).XYAbs2Rel(xCenter, yCenter, ref xCenterRelOld, ref yCenterRel);

            base.SetY(y);
            GetPort().SetY(GetYConn());
            UpdatePrimitives();
        }

        /// <summary>
        /// Marks or unmarks the description textboxes along with the symbol, so they highlight and
        /// deselect together.
        /// </summary>
        public override void SetMarked(bool flag)
        {
            if (GetTextboxList() != null)
            {
                foreach (GObject Description in GetTextboxList())
                {
                    Description.SetMarked(flag);
                }
            }
            base.SetMarked(flag);
        }

        /// <summary>
        /// Rebuilds the absolute position from xCenterRel and yCenterRel. It calls base.SetX and
        /// base.SetY so that the relative values are not recomputed from themselves. It moves the
        /// port but does not call UpdatePrimitives.
        /// </summary>
        public void PositionFromRel()
        {
            double xCenter = 0;
            double yCenter = 0;

            ((Dsd)GetSuper()).XYRel2Abs(xCenterRel, yCenterRel, ref xCenter, ref yCenter);
            base.SetX(xCenter - 0.5 * GetWidth());
            base.SetY(yCenter - 0.5 * GetHeight());

            SignalPort Port = GetPort();
            Port.SetX(GetXConn());
            Port.SetY(GetYConn());
        }


        /// <summary>
        /// Relies on primitive 0 being the port added by the constructor or by Read.
        /// </summary>
        public SignalPort GetPort()
        {
            return (SignalPort)GetPrimitive(0);
        }

        public double GetXConn()
        {
            return xConn;
        }

        public void SetXConn(double x)
        {
            xConn = x;
        }

        public double GetYConn()
        {
            return yConn;
        }

        public void SetYConn(double y)
        {
            yConn = y;
        }

        public int GetSignalType()
        {
            return signalType;
        }

        /// <summary>
        /// Finds the row by integer division of the vertical middle by the row height, clamped to 0
        /// through the row count minus 1. Example: y = 50 and height 20 give a middle of 60; with
        /// DeltaY 40 the row is 1. DeltaY is raised to at least 1 so the division cannot be by
        /// zero. With no rows, Min gives -1 and Max lifts it to 0. If the parent is not a Dsd, the
        /// result is 0.
        /// </summary>
        public int GetRowIndex()
        {
            if (GetSuper() is Dsd dsd)
            {
                double middle = y + 0.5 * height;
                double deltaY = Math.Max(1, dsd.DeltaY());

                return Math.Max(0, Math.Min(dsd.GetRowCount() - 1, (int)(middle / deltaY)));
            }
            return 0;
        }

        /// <summary>
        /// Changes size and port only when moving into or out of type 18. Switches between the
        /// other types keep the 20 x 20 box.
        /// </summary>
        public void SetSignalType(int type, bool changeXY = true)
        {
            if ((signalType != 18) && (type == 18))
            {
                signalType = type;

                // Entering type 18 widens the box from 20 to 60 and moves it left by 20, which
                // keeps the horizontal centre: before, x + 10; after, (x - 20) + 30. SetY(GetY())
                // recomputes yCenterRel for the taller box.
                SetXConn(30);
                SetYConn(24);
                SetWidth(60);
                SetHeight(24);
                if (changeXY)
                {
                    SetX(GetX() - 20);
                    SetY(GetY());
                }
            }
            else
            {
                if ((type != 18) && (signalType == 18))
                {
                    signalType = type;

                    // Leaving type 18 is the reverse step: the box returns to 20 x 20 and shifts
                    // right by 20, keeping the same centre.
                    SetXConn(10);
                    SetYConn(20);
                    SetWidth(20);
                    SetHeight(20);
                    if (changeXY)
                    {
                        SetX(GetX() + 20);
                        SetY(GetY());
                    }
                }
            }
            // Always stored, and also remembered in the static LastSignalType, which
            // SetSignalTypeFromString falls back to for unknown names.
            signalType = type;
            LastSignalType = type;
        }

        public Color GetColor()
        {
            return color;
        }
        /// <summary>
        /// Private: the colour is changed only by the double-click dialog and by the readers.
        /// </summary>
        private void SetColor(Color c)
        {
            color = c;
        }


        /// <summary>
        /// Clears the draw list and, unless the symbol is hidden, adds shapes for the current type
        /// in local coordinates. Any other type draws nothing. Sizes come from a fixed 20-unit
        /// square.
        /// </summary>
        public override void UpdatePrimitives()
        {
            ClearDrawList();
            if (GetInit(FlagHidden) != true)
            {
                // Worked values: r = 10, d = 2, xl = 4, yl = sqrt(8² - 4²) ≈ 6.93, xp = 6 and yp =
                // sqrt(10² - 6²) = 8. The yp pair puts (2, 16) and (18, 16) on the circle of
                // radius 10 around (10, 10).
                double SQ = 20;
                double r = 0.5 * SQ;
                double d = 2;
                double xl = SQ / 5;
                double yl = Math.Sqrt((r - d) * (r - d) - xl * xl);
                double xp = 3 * SQ / 10;
                double yp = Math.Sqrt(r * r - xp * xp);
                double x1 = 0;
                double y1 = 0;
                double x2 = 0;
                double y2 = 0;
                switch (GetSignalType())
                {
                    case 16: //ON
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        else
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }

                        AddLine(r, 0, r, SQ, DashStyle.Solid, color, 1);
                        break;

                    // When unmarked, the white outer square is added before the inner square. When
                    // marked, the outer square with the marked fill is added last, after the inner
                    // parts.
                    case 9: //OFF
                        if (!IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }
                        AddRect(0 + d, 0 + d, SQ - d, SQ - d, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        break;

                    case 7: //EIN_AUS
                        if (!IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }
                        AddRect(0 + d, 0 + d, SQ - d, SQ - d, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        AddLine(r, d, r, SQ - d, DashStyle.Solid, color, 1);
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        break;

                    case 8: //TOUCH
                        if (!IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }
                        AddRect(d, d, SQ - d, SQ - d, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        // The bar runs from x ≈ 3.07 to 16.93 at y = 6, and a vertical line drops
                        // from it to the inner bottom edge at y = 18.
                        AddLine(r - yl, r - xl, r + yl, r - xl, DashStyle.Solid, color, 1);
                        AddLine(r, r - xl, r, SQ - d, DashStyle.Solid, color, 1);
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        break;

                    case 17: //AUTO
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        else
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }

                        // Two sides from (2, 16) and (18, 16) meet at the top centre (10, 0).
                        // CalcOrtoPoint is given each side together with the horizontal line at y
                        // = 12 (1.2 * r), and the two results are joined by a line.
                        AddLine(r - yp, r + xp, r, 0, DashStyle.Solid, color, 1);
                        AddLine(r + yp, r + xp, r, 0, DashStyle.Solid, color, 1);
                        GObject.CalcOrtoPoint(r - yp, r + xp, r, 0, 0, 1.2 * r, SQ, 1.2 * r, ref x1, ref y1);
                        GObject.CalcOrtoPoint(r + yp, r + xp, r, 0, 0, 1.2 * r, SQ, 1.2 * r, ref x2, ref y2);
                        AddLine(x1, y1, x2, y2, DashStyle.Solid, color, 1);
                        break;

                    // Draws two square buttons at x 0..20 and 40..60. Lines from their bottom
                    // centres meet at (30, 24), which is the port position SetSignalType gives
                    // type 18.
                    case 18: //two hand
                        if (!IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                            AddRect(2 * SQ, 0, 3 * SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }
                        AddRect(d, d, SQ - d, SQ - d, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        AddLine(r - yl, r - xl, r + yl, r - xl, DashStyle.Solid, color, 1);
                        AddLine(r, r - xl, r, SQ - d, DashStyle.Solid, color, 1);
                        AddRect(2 * SQ + d, d, 3 * SQ - d, SQ - d, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        AddLine(2 * SQ + r - yl, r - xl, 2 * SQ + r + yl, r - xl, DashStyle.Solid, color, 1);
                        AddLine(2 * SQ + r, r - xl, 2 * SQ + r, SQ - d, DashStyle.Solid, color, 1);
                        x1 = SQ + r;
                        y1 = 1.2 * SQ;
                        AddLine(r, SQ, x1, y1, DashStyle.Solid, color, 1);
                        AddLine(2 * SQ + r, SQ, x1, y1, DashStyle.Solid, color, 1);
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                            AddRect(2 * SQ, 0, 3 * SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        break;

                    case 19: //Selection1
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        else
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }
                        // A diagonal from (16, 4) to (4, 16), with an arrowhead at (16, 4) whose
                        // remaining corners come from CalcArrowPoints.
                        AddLine(SQ - 2 * d, 2 * d, 2 * d, SQ - 2 * d, DashStyle.Solid, color, 1);
                        GObject.CalcArrowPoints(2 * d, SQ - 2 * d, SQ - 2 * d, 2 * d, 8, 2, ref x1, ref y1, ref x2, ref y2);
                        AddTriang(SQ - 2 * d, 2 * d, x1, y1, x2, y2, DashStyle.Solid, color, color, 1);
                        // The labels sit just outside the square: one right-aligned in x -24..0
                        // and one left-aligned in x 20..44, both in the band y -8..3.
                        AddText(-24, -8, 0, 3, "E",
                            Dsd.TextFont, AlignRight | AlignVCenter, color);
                        AddText(SQ, -8, SQ + 24, 3, "A",
                            Dsd.TextFont, AlignLeft | AlignVCenter, color);
                        break;

                    case 20: //Selection2
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        else
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }
                        AddLine(SQ - 2 * d, 2 * d, 2 * d, SQ - 2 * d, DashStyle.Solid, color, 1);
                        GObject.CalcArrowPoints(2 * d, SQ - 2 * d, SQ - 2 * d, 2 * d, 8, 2, ref x1, ref y1, ref x2, ref y2);
                        AddTriang(SQ - 2 * d, 2 * d, x1, y1, x2, y2, DashStyle.Solid, color, color, 1);
                        // Five labels placed around the square: above it, at the upper left and
                        // upper right, and at mid-height on each side.
                        AddText(2 * d, -10, SQ - 2 * d, 0, "3",
                            Dsd.TextFont, AlignHCenter | AlignVCenter, color);
                        AddText(-24, -8, 0, 3, "2",
                            Dsd.TextFont, AlignRight | AlignVCenter, color);
                        AddText(SQ, -8, SQ + 24, 3, "4",
                            Dsd.TextFont, AlignLeft | AlignVCenter, color);
                        AddText(-14, r - 8, -4, r + 2, "1",
                            Dsd.TextFont, AlignRight | AlignVCenter, color);
                        AddText(SQ + 4, r - 8, SQ + 14, r + 2, "5",
                            Dsd.TextFont, AlignLeft | AlignVCenter, color);
                        break;

                    case 21: //Quittierung
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        else
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }
                        // Filled centre square from 7 to 13 on both axes (r ± 1.5 * d).
                        AddRect(r - d * 1.5, r - d * 1.5, r + d * 1.5, r + d * 1.5, DashStyle.Solid, color, color, 1);
                        break;

                    case 22: //Nothalt
                        if (IsMarked())
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Dsd.MarkedColor, 1);
                        }
                        else
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, Color.FromArgb(255, 255, 255), 1);
                        }
                        break;

                    case 23: //Nothalt
                        if (IsMarked())
                        {
                            // The whole square is filled: with the marked colour when marked,
                            // otherwise with the symbol colour.
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, Dsd.MarkedColor, Dsd.MarkedColor, 1);
                        }
                        else
                        {
                            AddRect(0, 0, SQ, SQ, DashStyle.Solid, color, color, 1);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The base class handles the click first, and its non-zero result wins. Clicks outside the
        /// box return 0. A non-zero return means this object handled the click.
        /// </summary>
        public override int OnMouseDown(double x, double y)
        {
            int flag = base.OnMouseDown(x, y);
            if (flag != 0)
            {
                return flag;
            }

            if (flag == 0 && !ContainsPoint(x, y))
            {
                return 0;
            }

            SignalPort Port = GetPort();
            // Draw id 4 with no active line and a free port: creates a line, inserts it at index 0
            // of the current diagram, makes it active, and ties it to the port as the start. The
            // start point is the port position converted into the line's coordinates.
            if (Dsd.GetDrawId() == 4 && Dsd.GetActiveSignalLine() == null && Port.GetEdge() == null)  //line draw
            {
                flag = 1;
                SignalLine Signal = new SignalLine(true);
                Dsd.GetCurrent().InsertObject(Signal, 0);
                Dsd.SetActiveSignalLine(Signal, true);
                Signal.SetStartPort(Port);
                Port.AttachEdge(Signal);
                Port.EmbedPoints(true);
                double xPort = GetXConn();
                double yPort = GetYConn();
                AbsPos(ref xPort, ref yPort, Signal);
                Signal.AddPoint(xPort, yPort, FlagStartPoint); //add starting point
                UpdateView();
                Signal.SetMarked(true);
                SwapCoor(ref x, ref y);
                MouseDown(this, x, y);

            }
            else
            {
                // Draw id 4 with an active line and a free port: this port becomes the end. The
                // end point is added in line coordinates before FinishLine, so the finished line
                // ends exactly on the port.
                if (Dsd.GetDrawId() == 4 && Dsd.GetActiveSignalLine() != null && Port.GetEdge() == null)
                {
                    flag = 1;
                    SignalLine Signal = Dsd.GetActiveSignalLine();
                    Port.AttachEdge(Signal);
                    Port.EmbedPoints(false);
                    Signal.SetEndPort(Port);
                    double xPort = GetXConn();
                    double yPort = GetYConn();
                    AbsPos(ref xPort, ref yPort, Signal);
                    Signal.AddPoint(xPort, yPort, 0); //add end point
                    Signal.FinishLine();
                    UpdateView();
                }
                else
                {
                    // In draw ids 0 and 2, the click is passed on to the shared MouseDown handling
                    // and the symbol is marked.
                    if (Dsd.GetDrawId() == 0 || Dsd.GetDrawId() == 2)
                    {
                        flag = 1;
                        SwapCoor(ref x, ref y);
                        MouseDown(this, x, y);
                        UpdateView();
                        SetMarked(true);
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// Returns early when the base handled the move or the parent is not a Dsd. Otherwise there
        /// are three independent checks: dragging this symbol, hovering its port while drawing a
        /// line, and a plain cursor update.
        /// </summary>
        public override int OnMouseMove(double x, double y)
        {
            int flag = base.OnMouseMove(x, y);
            if (flag != 0)
            {
                return flag;
            }

            Dsd dsd = (Dsd)GetSuper();
            if (dsd == null)
            {
                return flag;
            }

            GObject m;
            double xNull;
            double yNull;
            // Gives the object under the cursor and an offset, which are used below as the grab
            // point inside this symbol.
            GObject.CheckObjectUnderCursor(out m, out xNull, out yNull);

            double dx;
            double dy;

            if (flag == 0 && m == this)
            {
                if (Dsd.GetDrawId() == 0 || Dsd.GetDrawId() == 2)
                {
                    if (GetInit(FlagInit))
                    {
                        dx = xNull;
                        dy = yNull;
                        GetDsd().AbsPos(ref dx, ref dy, this);
                        // Dragging continues only while the grab point lies inside this object.
                        if (ContainsPoint(dx, dy))
                        {
                            flag = 1;
                            Dsd.SetCursorId(3);

                            xNull = x;
                            yNull = y;
                            AbsPos(ref xNull, ref yNull, dsd);
                            // The target row comes from the cursor's vertical position in Dsd
                            // coordinates, and the cursor is then turned into that row's diagram
                            // coordinates.
                            Diagram row_old = dsd.GetRow(dsd.GetRowIndex(yNull)).GetDiagram();

                            AbsPos(ref x, ref y, row_old);
                            double dw;
                            if (!GObject.IsObjectMoveFreely() && row_old.ContainsPoint(x, y)) //move in row
                            {
                                // Snaps the centre to a column and to the row's vertical middle,
                                // then subtracts half the size to get the top-left corner.
                                // Example: with dw = 40 and XOfColumn returning 3, x = 2.5 * 40 =
                                // 100, then 100 - 10 = 90 for a 20-wide box.
                                dw = row_old.GetColumnWidth();
                                x = (row_old.XOfColumn(x + 0.5 * dw) - 0.5) * dw;
                                y = 0.5 * row_old.GetHeight();
                                x = x - 0.5 * GetWidth();
                                y = y - 0.5 * GetHeight();
                            }
                            else
                            {
                                // Free move: keeps the cursor at the same grab offset inside the
                                // symbol.
                                x = x - dx;
                                y = y - dy;
                            }
                            row_old.AbsPos(ref x, ref y, this);

                            // Previews the connected line with a dotted segment from where the
                            // port would land to the line's second point (index 1). At least two
                            // points are required.
                            SignalLine Signal = GetPort()?.GetEdge();
                            if (Signal != null)
                            {
                                if (Signal.GetPointCount() > 1)
                                {
                                    int i = 0;
                                    double xConn = GetXConn() + x;
                                    double yConn = GetYConn() + y;
                                    AbsPos(ref xConn, ref yConn, dsd);
                                    double xPoint = 0;
                                    double yPoint = 0;
                                    Signal.GetPoint(1, ref xPoint, ref yPoint, ref i);
                                    Signal.AbsPos(ref xPoint, ref yPoint, dsd);
                                    GObject.NewObjectList().AddLine(xConn, yConn, xPoint, yPoint, DashStyle.Dot,
                                            Signal.GetColor(), 1);
                                }
                            }

                            // Converts to the Dsd's parent coordinates for the shared move
                            // handler. The previews are added to the list from NewObjectList.
                            dsd.AbsPos(ref x, ref y, dsd.GetSuper());
                            GObject.MouseMove(x, y, m, false);
                        }
                    }
                }
            }

            // Draw id 4 over a free port with no active line: shows cursor 7 and an 8 x 8 marker
            // centred on the port.
            if (flag == 0 && Dsd.GetDrawId() == 4 && Dsd.GetActiveSignalLine() == null && GetPort().GetEdge() == null
                && ContainsPoint(x, y))
            {
                flag = 1;
                Dsd.SetCursorId(7);
                dx = GetXConn();
                dy = GetYConn();
                AbsPos(ref dx, ref dy, Dsd.GetCurrent());
                GObject.NewObjectList().AddRect(dx - 4, dy - 4, dx + 4, dy + 4, DashStyle.Solid, Color.Black,
                    Dsd.MarkedColor, 1);
            }
            else
            {
                // Draw id 4 with an active line over a free port: shows the same marker plus a
                // dotted segment from the line's last point to this port, previewing where the
                // line would end.
                if (Dsd.GetDrawId() == 4 && Dsd.GetActiveSignalLine() != null && GetPort().GetEdge() == null &&
                    ContainsPoint(x, y))
                {
                    flag = 1;
                    Dsd.SetCursorId(7);
                    dx = GetXConn();
                    dy = GetYConn();
                    AbsPos(ref dx, ref dy, Dsd.GetCurrent());
                    GObject.NewObjectList().AddRect(dx - 4, dy - 4, dx + 4, dy + 4, DashStyle.Solid, Color.Black,
                        Dsd.MarkedColor, 1);
                    SignalLine Signal = Dsd.GetActiveSignalLine();
                    double xOld = 0;
                    double yOld = 0;
                    int idOld = 0;
                    Signal.GetPoint(Signal.GetPointCount() - 1, ref xOld, ref yOld, ref idOld);
                    Signal.AbsPos(ref xOld, ref yOld, Dsd.GetCurrent());
                    GObject.NewObjectList().AddLine(xOld, yOld, dx, dy, DashStyle.Dot, Color.Black, 1);
                }
            }

            // Draw id 0 inside the box: only sets cursor 0 and reports the move as handled.
            if (flag == 0 && Dsd.GetDrawId() == 0 && ContainsPoint(x, y))
            {
                Dsd.SetCursorId(0);
                flag = 1;
            }

            return flag;
        }

        /// <summary>
        /// Opens the signal dialog in draw ids 0 and 2, with the current type, textbox visibility
        /// and colour. Nothing changes unless the dialog returns OK.
        /// </summary>
        public override int OnMouseDoubleClick(double x, double y)
        {
            int flag = base.OnMouseDoubleClick(x, y);
            if (flag != 0)
            {
                return flag;
            }

            if (flag == 0 && !ContainsPoint(x, y))
            {
                return 0;
            }

            if (Dsd.GetDrawId() == 0 || Dsd.GetDrawId() == 2)
            {
                flag = 1;
                DiagramTextbox Description = (DiagramTextbox)GetPrimitive(1);
                bool displayDescription = !Description.GetInit(FlagHidden);

                using (SignalDialog xd = new SignalDialog(GetSignalType(), displayDescription, GetColor()))
                {
                    if (xd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // changeXY is true, so a switch into or out of type 18 keeps the centre in
                        // place. The layout and view are refreshed after the type, colour and
                        // visibility have been applied.
                        SetSignalType(xd.signalType, true);
                        SetColor(xd.color);
                        Description.SetInit(FlagHidden, !xd.DisplayDescription);
                        UpdateLayout();
                        Dsd.UpdateView2();
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// Deletes this symbol and its attached line only when it is marked, and always returns 0.
        /// </summary>
        public override int OnDeleteKey()
        {
            if (IsMarked())
            {
                Delete_GObject();
                Dsd.UpdateView2();
            }
            else
            {
                base.OnDeleteKey();
            }

            return 0;
        }

        /// <summary>
        /// Expects the keyword and value pairs in a fixed order after the basic fields: signalType,
        /// xCenterRel, yCenterRel, xConn, yConn, color. A wrong keyword or a missing value returns
        /// false, and the fields read before that point keep their new values.
        /// </summary>
        public override bool Read(string[] data, ref int pos, Dictionary<int, GObject> objOfId)
        {
            if (!ReadBasic(data, ref pos, objOfId))
            {
                return false;
            }

            string s = GObject.NextToken(data, ref pos);
            switch (s)
            {
                case "signalType":
                    if ((s = GObject.NextToken(data, ref pos)) == null)
                    {
                        return false;
                    }

                    // Assigned directly rather than through SetSignalType, so size, port position
                    // and LastSignalType are not changed here.
                    signalType = GObject.GetIntValue(s, 1);
                    break;
                default:
                    return false;
            }

            switch (s = GObject.NextToken(data, ref pos))
            {
                case "xCenterRel":
                    if ((s = GObject.NextToken(data, ref pos)) == null)
                    {
                        return false;
                    }

                    xCenterRel = GObject.GetDoubleValue(s, 1);
                    break;
                default:
                    return false;
            }

            switch (s = GObject.NextToken(data, ref pos))
            {
                case "yCenterRel":
                    if ((s = GObject.NextToken(data, ref pos)) == null)
                    {
                        return false;
                    }

                    yCenterRel = GObject.GetDoubleValue(s, 1);
                    break;
                default:
                    return false;
            }

            switch (s = GObject.NextToken(data, ref pos))
            {
                case "xConn":
                    if ((s = GObject.NextToken(data, ref pos)) == null)
                    {
                        return false;
                    }

                    xConn = GObject.GetDoubleValue(s, 1);
                    break;
                default:
                    return false;
            }

            switch (s = GObject.NextToken(data, ref pos))
            {
                case "yConn":
                    if ((s = GObject.NextToken(data, ref pos)) == null)
                    {
                        return false;
                    }

                    yConn = GObject.GetDoubleValue(s, 1);
                    break;
                default:
                    return false;
            }

            switch (s = GObject.NextToken(data, ref pos))
            {
                case "color":
                    if ((s = GObject.NextToken(data, ref pos)) == null)
                    {
                        return false;
                    }
                    color = ConvertLegacyColor(GetIntValue(s, 1));
                    break;
                default:
                    return false;
            }

            return true;
        }

        private void SetSignalTypeFromString(string str)
        {
            // Uses changeXY false, so the position is not shifted. A null or unrecognised name
            // reuses LastSignalType, meaning the most recent type set anywhere.
            switch (str)
            {
                case "On": SetSignalType(16, false); break;
                case "Off": SetSignalType(9, false); break;
                case "OnOff": SetSignalType(7, false); break;
                case "Touch": SetSignalType(8, false); break;
                case "Auto": SetSignalType(17, false); break;
                case "TwoHand": SetSignalType(18, false); break;
                case "Selection1": SetSignalType(19, false); break;
                case "Selection2": SetSignalType(20, false); break;
                case "EmergencyStop": SetSignalType(21, false); break;
                case "EmergencyCircle": SetSignalType(22, false); break;
                case "EmergencyFCircle": SetSignalType(23, false); break;
                default: SetSignalType(LastSignalType, false); break;
            }
        }

        private string GetSignalTypeString()
        {
            // Any code without a name, including the default -1, is written as "On" and will come
            // back as 16.
            switch (signalType)
            {
                case 16: return "On";
                case 9: return "Off";
                case 7: return "OnOff";
                case 8: return "Touch";
                case 17: return "Auto";
                case 18: return "TwoHand";
                case 19: return "Selection1";
                case 20: return "Selection2";
                case 21: return "EmergencyStop";
                case 22: return "EmergencyCircle";
                case 23: return "EmergencyFCircle";
                default: return "On";
            }
        }

        /// <summary>
        /// Reads the base attributes, then shifts by the offsets and inserts this object at index,
        /// advancing index. The return is -1 when there are no child elements, even though the
        /// object is already inserted, and 0 otherwise.
        /// </summary>
        public int Read(XElement node, double x_offset, double y_offset, Dsd dsd, ref int index, Dictionary<int, GObject> objectOfId, int version)
        {
            Read(node);

            id = GetIntValue(node.Attribute("id")?.Value, -1);
            x = x + x_offset;
            y = y + y_offset;
            dsd.InsertObject(this, index++);

            string xstr = node.Attribute("color")?.Value;
            if (!string.IsNullOrWhiteSpace(xstr))
            {
                // The colour is parsed as a signed ARGB integer, the form Write produces with
                // ToArgb.
                int iColor = GetIntValue(xstr, color.ToArgb());
                color = Color.FromArgb(iColor);
            }

            // SetX and SetY run before and after the type is applied. The second pair recomputes
            // the relative centre with the final width and height, for example after type 18 has
            // widened the box.
            SetX(x);
            SetY(y);

            xstr = node.Attribute("type")?.Value;
            SetSignalTypeFromString(xstr);
            SetX(x);
            SetY(y);


            bool displayDescription = false;
            xstr = node.Attribute("show-text")?.Value;
            // Matching is case-insensitive, so "True" written by Write is accepted.
            if (!string.IsNullOrWhiteSpace(xstr) && xstr.ToLower() == "true")
            {
                displayDescription = true;
            }

            IEnumerable<XElement> xeList = node.Elements();
            if (xeList == null || xeList.Count() < 1)
            {
                return -1;
            }

            bool found_textbox = false;
            bool found_signalLinePoint = false;
            // Only the first textbox element and the first signal-line-point element are used, and
            // later duplicates are ignored. The textbox's hidden flag is taken from show-text, not
            // from the element itself.
            foreach (var x0 in xeList)
            {
                if (!found_textbox && x0.Name == "textbox")
                {
                    found_textbox = true;
                    DiagramTextbox textbox = GetPrimitive(1) as DiagramTextbox;
                    if (textbox != null)
                    {
                        textbox.Read(x0);
                        textbox.SetInit(FlagHidden, !displayDescription);
                        textbox.SetDefaultFont(-2);
                    }
                }
                else if (!found_signalLinePoint && x0.Name == "signal-line-point")
                {
                    found_signalLinePoint = true;
                    SignalLine.ReadSignalline(x0, dsd, this, ref index, objectOfId, version);
                }
            }

            return 0;
        }

        /// <summary>
        /// Writes nothing unless the parent is a Dsd. The position is temporarily replaced by
        /// coordinates relative to the given diagram so that base.Write stores them, and is then
        /// restored. FlagRebase stays set afterwards.
        /// </summary>
        public void Write(XElement node, Diagram diagram, List<SignalLine.LinePoint> pointList)
        {
            if (!(GetSuper() is Dsd dsd))
                return;

            double x0 = x;
            double y0 = y;
            double xAbs = x;
            double yAbs = y;
            dsd.AbsPos(ref xAbs, ref yAbs, diagram);
            x = xAbs;
            y = yAbs;
            SetInit(FlagRebase, true);
            base.Write(node);
            x = x0;
            y = y0;

            node.Add(
                new XAttribute("color"
                    , color.ToArgb().ToString())
            );

            // Centre expressed in column widths and row height. Example: xAbs = 90, width 20 and
            // column width 40 give (90 + 10) / 40 = 2.5. Both divisors are raised to at least 1.
            node.Add(new XAttribute("x-center-rel",
                (Double2String((xAbs + 0.5 * width) / Math.Max(1, diagram.GetColumnWidth()))))
            );
            node.Add(new XAttribute("y-center-rel",
                (Double2String((yAbs + 0.5 * height) / Math.Max(1, diagram.GetHeight()))))
            );


            bool displayDescription = false;
            DiagramTextbox description = GetPrimitive(1) as DiagramTextbox;
            if (description != null)
            {
                displayDescription = !description.GetInit(FlagHidden);
                node.Add(new XAttribute("show-text", (displayDescription) ? "True" : "False"));

                XElement newNode = new XElement("textbox");
                node.Add(newNode);
                description.Write(newNode, false, false, false, true);
            }
            else
            {
                node.Add(new XAttribute("show-text", "False"));
            }

            // The port writes its line points as a child element. The pointList argument is passed
            // through unchanged.
            SignalPort signalPort = GetPrimitive(0) as SignalPort;
            if (signalPort != null)
            {
                XElement newNode = new XElement("signal-line-point");
                node.Add(newNode);
                signalPort.Write(newNode, diagram, pointList);
            }

            node.Add(
                new XAttribute("type"
                    , GetSignalTypeString())
            );
        }

        /// <summary>
        /// Shared by all instances, starting at 16. Every SetSignalType call overwrites it.
        /// </summary>
        public static int LastSignalType = 16;

    }
}
