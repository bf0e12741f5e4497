using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    /// <summary>
    /// The diagram column of a row (right of its description column): the grid of steps (the diagram's step
    /// width apart) and states (spread over the row's height, state 0 lowest), the nodes (DsdNode) of the row's
    /// curve on that grid, the step numbering, and two diagram texts (pos -3). The diagram draws the grid lines
    /// the column asks for; the column draws its curve through its nodes, the numbers and, when marked, the row
    /// selection. In mode 1 a click sets a node on the nearest grid point; a double click opens the column's
    /// dialog (DiagramColumnDialog). The texts, the signal symbols and the line points lying in the row are
    /// written into the row's diagram-column element.
    /// </summary>
    internal class DsdDiagramColumn : GraphicObject
    {
        private int numOfStates = 2;
        private int baseState;
        private int startColumn = 1;
        private int startNumber = 1;
        private int number;
        private double numberStep = 1;
        private bool loop;
        private bool displayArrows;
        private bool displayGridHorizontal = true;
        private bool displayGridVertical = true;
        private Color lineColor = Color.Black;
        private DashStyle lineStyle = DashStyle.Solid;

        public DsdDiagramColumn(bool initWithDefaultValues)
        {
            if (!initWithDefaultValues)
            {
                return;
            }

            Dsd dsd = Dsd.GetCurrent();
            if (dsd != null)
            {
                SetX(dsd.GetDescriptionWidth());
                SetWidth(dsd.GetTimelineWidth());
                SetHeight(dsd.GetRowHeight());
            }

            // the two diagram texts, hidden until the column's dialog shows them
            for (int i = 0; i < 2; i++)
            {
                _c324_ text = new _c324_();
                text._f2a1_(-3);
                text._f5728_(J_RIGHT | A_LEFT | _f57ed_);
                text._f5835_(NO_INTERACTION, true);
                text._f5835_(MOVEABLE, true);
                text._f5835_(RESIZEABLE, true);
                text._f5812_(2);
                text.SetWidth(100);
                text.SetHeight(Math.Max(10, GetHeight() / 2));
                text.SetY(i * GetHeight() / 2);
                _f581a_(text);
            }
        }

        private Dsd GetDsd()
        {
            return (GetSuper()?.GetSuper() as Dsd) ?? Dsd.GetCurrent();
        }

        // states
        public int GetNumOfStates() => numOfStates;

        public void SetNumOfStates(int n)
        {
            numOfStates = Math.Max(0, n);
        }

        public int GetBaseState() => baseState;
        public void SetBaseState(int state) => baseState = state;

        // numbering of the steps
        public int GetStartColumn() => startColumn;
        public void SetStartColumn(int column) => startColumn = column;
        public int GetStartNumber() => startNumber;
        public void _f5699_(int n) => startNumber = n;

        /// <summary>The number of numbered steps (0: no numbering).</summary>
        public int _f5699_() => number;
        public void SetNumber(int n) => number = Math.Max(0, n);
        public double GetNumberStep() => numberStep;
        public void SetNumberStep(double step) => numberStep = step;
        public bool GetLoop() => loop;
        public void SetLoop(bool flag) => loop = flag;

        // display
        public bool GetDisplayArrows() => displayArrows;
        public void SetDisplayArrows(bool flag) => displayArrows = flag;
        public bool GetDisplayGridHorizontal() => displayGridHorizontal;
        public void SetDisplayGridHorizontal(bool flag) => displayGridHorizontal = flag;
        public bool GetDisplayGridVertical() => displayGridVertical;
        public void SetDisplayGridVertical(bool flag) => displayGridVertical = flag;
        public Color GetLineColor() => lineColor;
        public void SetLineColor(Color color) => lineColor = color;

        // the grid
        /// <summary>The step width of the diagram.</summary>
        public double _f55cc_() => GetDsd()?.GetStepWidth() ?? 1;
        public double GetColumnWidth() => _f55cc_();

        /// <summary>Sets the step width of the diagram: every row's columns and the diagram take the new width.</summary>
        public void _f55cd_(double w)
        {
            Dsd dsd = GetDsd();
            if (dsd == null)
            {
                return;
            }
            dsd.SetStepWidth(w);
            dsd.SetMaxSteps(dsd.GetMaxSteps());
            dsd.UpdateFromRows();
        }

        /// <summary>The number of step lines (the diagram's maximum step count).</summary>
        public int _f55c9_() => GetDsd()?.GetMaxSteps() ?? 1;

        /// <summary>The x of step line i.</summary>
        public double XOfStep(int step) => step * _f55cc_();

        /// <summary>The y of state i: the states are spread evenly over the row's height, state 0 lowest.</summary>
        public double YOfState(int state) => GetHeight() * (Math.Max(1, numOfStates) - state) / (Math.Max(1, numOfStates) + 1);

        /// <summary>The step line nearest to x.</summary>
        public int NearestStep(double x)
        {
            int step = (int)Math.Round(x / Math.Max(1e-06, _f55cc_()), MidpointRounding.AwayFromZero);
            return Math.Max(0, Math.Min(_f55c9_() - 1, step));
        }

        public int XOfColumn(double x) => NearestStep(x);

        /// <summary>The state line nearest to y.</summary>
        public int NearestState(double y)
        {
            int n = Math.Max(1, numOfStates);
            int state = (int)Math.Round(n - y * (n + 1) / Math.Max(1e-06, GetHeight()), MidpointRounding.AwayFromZero);
            return Math.Max(0, Math.Min(n - 1, state));
        }

        /// <summary>Puts the nodes on their grid points again (after the step width or row height changed).</summary>
        public void RealignNodes()
        {
            foreach (DsdNode node in GetNodes())
            {
                node._f55f0_();
            }
        }

        private List<DsdNode> GetNodes()
        {
            return _f5818_() == null ? new List<DsdNode>() : _f5818_().OfType<DsdNode>().ToList();
        }

        private _c324_ GetText(int index)
        {
            return _f5818_()?.OfType<_c324_>().ElementAtOrDefault(index);
        }

        /// <summary>
        /// The nodes in the order the curve runs through them: by step, and at a step from the state reached
        /// last towards the others.
        /// </summary>
        private List<DsdNode> GetCurve()
        {
            List<DsdNode> curve = new List<DsdNode>();
            int lastState = baseState;
            foreach (var step in GetNodes().GroupBy(n => n.GetStepNo()).OrderBy(g => g.Key))
            {
                foreach (DsdNode node in step.OrderBy(n => Math.Abs(n.GetStateNo() - lastState)))
                {
                    curve.Add(node);
                    lastState = node.GetStateNo();
                }
            }
            return curve;
        }

        public override void UpdatePrimitives()
        {
            _f37e3_();
            if (_f5834_(NO_INTERACTION))
            {
                return;
            }

            RealignNodes();

            if (IsMarked())
            {
                _f36e0_(0, 0, GetWidth(), GetHeight(), DashStyle.Solid, _f585d_(Dsd._f5576_, 0), Dsd._f5576_, 1);
            }

            // the curve through the nodes
            List<DsdNode> curve = GetCurve();
            for (int i = 1; i < curve.Count; i++)
            {
                double x1 = XOfStep(curve[i - 1].GetStepNo());
                double y1 = YOfState(curve[i - 1].GetStateNo());
                double x2 = XOfStep(curve[i].GetStepNo());
                double y2 = YOfState(curve[i].GetStateNo());
                AddLine(x1, y1, x2, y2, lineStyle, lineColor, 2);
                // an arrow at the end of each change of state
                if (displayArrows && Math.Abs(y2 - y1) > 0.001)
                {
                    double xa1 = 0, ya1 = 0, xa2 = 0, ya2 = 0;
                    _f583d_(x1, y1, x2, y2, 8, 6, ref xa1, ref ya1, ref xa2, ref ya2);
                    _f5827_(x2, y2, xa1, ya1, xa2, ya2, DashStyle.Solid, lineColor, lineColor, 1);
                }
            }

            // the numbers of the steps, each centred on its step line
            double stepWidth = _f55cc_();
            Font font = SHARED_RESOURCES._f5869_("Arial", 16, FontStyle.Regular);
            for (int k = 0; k < number; k++)
            {
                double x = XOfStep(startColumn - 1 + k);
                string text = (startNumber + k * numberStep).ToString("0.#", CultureInfo.InvariantCulture);
                if (loop && k == number - 1)
                {
                    text += "=" + startNumber.ToString(CultureInfo.InvariantCulture);
                }
                AddText(x - stepWidth / 2, 0, x + stepWidth / 2, GetHeight(), text, font, A_CENTER | J_RIGHT, Color.Black);
            }
        }

        public override int OnMouseDown(double x, double y)
        {
            int state = base.OnMouseDown(x, y);
            if (state != 0 || !_f5814_(x, y))
            {
                return state;
            }

            if (Dsd.GetMode() == 1 && numOfStates > 0)
            {
                // a node on the nearest grid point (none where there is one)
                int step = NearestStep(x);
                int stateNo = NearestState(y);
                if (!GetNodes().Any(n => n.GetStepNo() == step && n.GetStateNo() == stateNo))
                {
                    DsdNode node = new DsdNode(step, stateNo);
                    _f581a_(node);
                    node._f55f0_();
                    UpdatePrimitives();
                    Dsd.SaveUndoCopy();
                }
                return 1;
            }

            if (Dsd.GetMode() == 0)
            {
                // selects the row
                _f5836_();
                SetMarked(true);
                return 1;
            }

            return 0;
        }

        public override int OnMouseUp(double x, double y)
        {
            int state = base.OnMouseUp(x, y);
            if (state != 0 || !_f5814_(x, y))
            {
                return state;
            }

            // a node dragged within its column goes to the grid point it was dropped on
            _f5832_(out GraphicObject dragged, out _, out _);
            if (dragged is DsdNode node && node.GetSuper() == this && (Dsd.GetMode() == 0 || Dsd.GetMode() == 1))
            {
                _f5831_(null, -1, -1);
                node.SetStepNo(NearestStep(x));
                node.SetStateNo(NearestState(y));
                UpdatePrimitives();
                Dsd.SaveUndoCopy();
                return 1;
            }

            return 0;
        }

        public override int OnMouseMove(double x, double y)
        {
            int state = base.OnMouseMove(x, y);
            if (state == 0 && Dsd.GetMode() == 1 && numOfStates > 0 && _f5814_(x, y))
            {
                // the grid point a click would set a node on
                double px = XOfStep(NearestStep(x));
                double py = YOfState(NearestState(y));
                _f5825_(ref px, ref py, _f584e_().GetSuper() ?? GetDsd());
                const double r = 5;
                _f584e_()._f36e2_(px - r, py - r, px + r, py + r, DashStyle.Solid, _f585d_(Dsd.DefaultDiagramGridColor, 255), _f585d_(Dsd.DefaultDiagramGridColor, Dsd.MARKER_FILL_ALPHA), 1);
                state = 1;
            }
            return state;
        }

        public override int OnMouseDoubleClick(double x, double y)
        {
            int state = base.OnMouseDoubleClick(x, y);
            if (state != 0 || !_f5814_(x, y) || Dsd.GetMode() != 0)
            {
                return state;
            }

            _c324_ text1 = GetText(0);
            _c324_ text2 = GetText(1);
            using (DiagramColumnDialog dialog = new DiagramColumnDialog(numOfStates, baseState, startColumn, startNumber, number, numberStep, loop, displayArrows,
                displayGridHorizontal, displayGridVertical, text1 != null && !text1._f5834_(NO_INTERACTION), text2 != null && !text2._f5834_(NO_INTERACTION),
                lineColor, lineStyle, Dsd.openHelp))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SetNumOfStates(dialog.StateCount);
                    baseState = dialog.BaseState;
                    startColumn = dialog.StartColumn;
                    startNumber = dialog.StartNumber;
                    number = dialog.Number;
                    numberStep = dialog.StepWidth;
                    loop = dialog.Loop;
                    displayArrows = dialog.DisplayArrows;
                    displayGridHorizontal = dialog.DisplayGridHorizontal;
                    displayGridVertical = dialog.DisplayGridVertical;
                    text1?._f5835_(NO_INTERACTION, !dialog.DisplayText1);
                    text2?._f5835_(NO_INTERACTION, !dialog.DisplayText2);
                    lineColor = dialog.LineColor;
                    lineStyle = dialog.LineStyle;
                    // nodes of states the row no longer has go
                    foreach (DsdNode node in GetNodes().Where(n => n.GetStateNo() >= numOfStates))
                    {
                        node.Delete_GObject();
                    }
                    _f5823_()._f5822_();
                    Dsd.SaveUndoCopy();
                }
            }
            return 1;
        }

        /// <summary>
        /// Reads the column: its settings, its texts and nodes, and the signal symbols and line points lying in
        /// the row (these go into the diagram, the symbols from insertion index <paramref name="index"/> on).
        /// </summary>
        public int Read(XElement node, Dsd dsd, ref int index, Dictionary<int, GraphicObject> objectOfId, int version)
        {
            Read(node);
            numOfStates = _f550d_(node.Attribute("state-count")?.Value, numOfStates);
            baseState = _f550d_(node.Attribute("base-state")?.Value, baseState);
            startColumn = _f550d_(node.Attribute("start-column")?.Value, startColumn);
            startNumber = _f550d_(node.Attribute("start-number")?.Value, startNumber);
            number = _f550d_(node.Attribute("number")?.Value, number);
            numberStep = _f5855_(node.Attribute("number-step")?.Value, numberStep);
            loop = ReadBool(node, "loop", loop);
            displayArrows = ReadBool(node, "display-arrows", displayArrows);
            displayGridHorizontal = ReadBool(node, "display-grid-horizontal", displayGridHorizontal);
            displayGridVertical = ReadBool(node, "display-grid-vertical", displayGridVertical);
            lineColor = Color.FromArgb(_f550d_(node.Attribute("line-color")?.Value, lineColor.ToArgb()));
            lineStyle = DashStyleFromString(node.Attribute("line-style")?.Value);

            double offsetX = _f45bd_() + (GetSuper()?._f45bd_() ?? 0);
            double offsetY = _f45be_() + (GetSuper()?._f45be_() ?? 0);
            int textIndex = 0;
            foreach (XElement child in node.Elements())
            {
                if (child.Name == "textbox")
                {
                    _c324_ text = GetText(textIndex++);
                    if (text == null)
                    {
                        text = new _c324_();
                        _f581a_(text);
                    }
                    text.Read(child);
                    text._f5835_(NO_INTERACTION, !ReadBool(child, "display", true));
                }
                else if (child.Name == "node")
                {
                    DsdNode dsdNode = new DsdNode();
                    _f581a_(dsdNode);
                    dsdNode.Read(child);
                }
                else if (child.Name == "signal")
                {
                    new DiagramSignal(true).Read(child, offsetX, offsetY, dsd, ref index, objectOfId, version);
                }
                else if (child.Name == "signal-line-point")
                {
                    DsdSignalLine._f5717_(child, dsd, this, ref index, objectOfId, version);
                }
            }
            return 0;
        }

        private static bool ReadBool(XElement node, string name, bool failedValue)
        {
            string value = node.Attribute(name)?.Value;
            return string.IsNullOrWhiteSpace(value) ? failedValue : value.ToLower() == "true";
        }

        /// <summary>
        /// Writes the column with the signal symbols (<paramref name="marks"/>) and the line points
        /// (<paramref name="pointList"/>, in diagram coordinates) of the row <paramref name="rowIndex"/>; the
        /// points written are taken off the list. A point at a signal's port is written by the signal.
        /// </summary>
        public void Write(XElement node, int rowIndex, List<DsdLineConnector> connections, List<DsdSignalLine.LinePoint> pointList, List<DiagramSignal> marks)
        {
            base.Write(node);
            node.Add(new XAttribute("state-count", numOfStates.ToString()));
            node.Add(new XAttribute("base-state", baseState.ToString()));
            node.Add(new XAttribute("start-column", startColumn.ToString()));
            node.Add(new XAttribute("start-number", startNumber.ToString()));
            node.Add(new XAttribute("number", number.ToString()));
            node.Add(new XAttribute("number-step", Double2String(numberStep)));
            node.Add(new XAttribute("loop", loop.ToString()));
            node.Add(new XAttribute("display-arrows", displayArrows.ToString()));
            node.Add(new XAttribute("display-grid-horizontal", displayGridHorizontal.ToString()));
            node.Add(new XAttribute("display-grid-vertical", displayGridVertical.ToString()));
            node.Add(new XAttribute("line-color", lineColor.ToArgb().ToString()));
            node.Add(new XAttribute("line-style", DashStyleToString(lineStyle)));

            if (_f5818_() != null)
            {
                int nodeIndex = 0;
                foreach (GraphicObject sub in _f5818_())
                {
                    if (sub is _c324_ text)
                    {
                        XElement textBox = new XElement("textbox");
                        node.Add(textBox);
                        text._f5610_(textBox, true, false, false, false);
                        textBox.Add(new XAttribute("display", (!text._f5834_(NO_INTERACTION)).ToString()));
                    }
                    else if (sub is DsdNode dsdNode)
                    {
                        XElement nodeElement = new XElement("node");
                        node.Add(nodeElement);
                        dsdNode._f5610_(nodeElement, nodeIndex++);
                    }
                }
            }

            Dsd dsd = GetDsd();
            if (dsd == null)
            {
                return;
            }

            foreach (DiagramSignal mark in marks ?? new List<DiagramSignal>())
            {
                if (mark.GetSuper() == dsd && mark.GetRowIndex() == rowIndex)
                {
                    XElement signal = new XElement("signal");
                    node.Add(signal);
                    mark.Write(signal, this, pointList);
                }
            }

            foreach (DsdSignalLine.LinePoint point in (pointList ?? new List<DsdSignalLine.LinePoint>()).ToArray())
            {
                DsdLineConnector connection = point.connection1 ?? point.connection2;
                if (connection?.GetSuper() is DiagramSignal || dsd.GetRowAt(point.y) != rowIndex)
                {
                    continue;
                }

                double x = point.x;
                double y = point.y;
                dsd._f5825_(ref x, ref y, this);
                XElement pointElement = new XElement("signal-line-point");
                node.Add(pointElement);
                pointElement.Add(new XAttribute("x", Double2String(x)));
                pointElement.Add(new XAttribute("y", Double2String(y)));
                pointElement.Add(new XAttribute("signal-line-id", point.line.id.ToString()));
                pointElement.Add(new XAttribute("points-index", point.pointIndex.ToString()));
                // a point at a branching of another line
                if (connection != null && connection.GetSuper() is DsdSignalLine branched)
                {
                    pointElement.Add(new XAttribute("is-signal-line-connection", "True"));
                    pointElement.Add(new XAttribute("connection-signal-line-id", branched.id.ToString()));
                    pointElement.Add(new XAttribute("signal-line-connection-type", DsdSignalLine.ConnectionTypeName(connection.GetConnectionType())));
                    pointElement.Add(new XAttribute("previous-relative-point-number", connection.GetConnectionPointNo().ToString()));
                    pointElement.Add(new XAttribute("relative-pos", Double2String(connection.GetConnectionRelPos())));
                }
                pointList.Remove(point);
            }
        }
    }
}
