/*
 * Represents a small connector symbol that joins signal lines; connectionType selects how it is
 * drawn, with 15 drawn through _f36e2_ and 14 and 24 drawn as opposite thick diagonals. It keeps
 * one attached DsdSignalLine and a flag saying whether it owns that line's first or last point.
 * SetX and SetY drag that endpoint along with the connector, and Delete_GObject clears the line's
 * link back. In mode 4 a mouse press either finishes the pending line or starts a new one; in mode
 * 0 it selects the connector, and a double click lets the user pick the type in a dialog. Token
 * parsing stores only the line id, and UpdateGObjectElements later swaps in the real line object.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FT_FunctionDiagram {

    /* line connector for lines (AND and OR function) */
    internal partial class DsdLineConnector : GraphicObject {

        /* Data Fields **********************************************************/
        private int connectionType;
        /// <summary>
        /// The one line attached to this connector. After token parsing it may be a temporary
        /// DsdSignalLine that carries only an id until UpdateGObjectElements replaces it.
        /// </summary>
        private DsdSignalLine connLine;
        /// <summary>
        /// True when the connector owns the line's first point (index 0), false when it owns the
        /// last (_f56e8_() - 1). SetX, SetY, Delete_GObject and OnMouseMove use it to choose the
        /// end.
        /// </summary>
        private bool connectedWithStartPointP;
        /// <summary>
        /// connectionPointNo and connectionRelPos are only stored, parsed and returned here; the
        /// XML export writes fixed zeros in their place.
        /// </summary>
        private int connectionPointNo;
        private double connectionRelPos;

        /// <summary>
        /// Re-points connLine to the matching object. With an id map it looks up connLine.id;
        /// without one it looks up the old line in GraphicObject.COPY_OF. If there is no match,
        /// connLine becomes null, leaving the connector unattached. The base update always runs
        /// last.
        /// </summary>
        protected override void UpdateGObjectElements(Dictionary<int, GraphicObject> objectOfId) {
            if(connLine != null) {
                if(objectOfId != null) {
                    if(objectOfId.TryGetValue(connLine.id, out GraphicObject connline)) {
                        connLine = (DsdSignalLine)connline;
                    } else {
                        connLine = null;
                    }
                } else {
                    if(GraphicObject.COPY_OF.TryGetValue(connLine, out GraphicObject connln)) {
                        connLine = (DsdSignalLine)connln;
                    } else {
                        connLine = null;
                    }
                }
            }
            base.UpdateGObjectElements(objectOfId);
        }

        /* Constructors *********************************************************/
        public DsdLineConnector() {
            // A new connector is 10 by 10 with no line attached.
            _f5812_(5);
            SetWidth(10);
            SetHeight(10);
            /* O3 */
            connectionType = 15;
            // It starts as type 15, which UpdatePrimitives draws as the OR symbol, and is treated
            // as owning the first point of whatever line it is later given.
            connectedWithStartPointP = true;
            /* IC3 */
            connectionPointNo = 0;
            connectionRelPos = 0;
            connLine = null;
        }

        /* Dynamic Methods ******************************************************/
        public override void Delete_GObject() {
            // While the static GraphicObject._f580e_ flag is set, nothing happens, and the base
            // deletion is skipped as well.
            if(GraphicObject._f580e_) {
                return;
            }
            /* IC3 */
            DsdSignalLine intLin = _f5677_();
            // Before the base deletion, the attached line's reference to this connector is
            // cleared: _f56de_(null) for a start-point connection, otherwise _f56e0_(null). These
            // are the same setters OnMouseDown uses to link the two.
            if(intLin != null) {
                if(GetConnectedWithStartPoint()) {
                    intLin._f56de_(null);
                } else {
                    intLin._f56e0_(null);
                }
            }
            base.Delete_GObject();
        }

        /* AC3 connectionType */
        public int GetConnectionType() {
            return connectionType;
        }
        public void SetConnectionType(int type) {
            connectionType = type;
        }
        /// <summary>
        /// Moving the connector drags the endpoint it owns. The connector centre x (x plus half the
        /// width) is converted from the parent's coordinates into the line's and written to point 0
        /// or the last point. For example, x 40 with width 10 gives 45 before conversion. The y
        /// passed in is 0, and its converted value is discarded.
        /// </summary>
        public override void SetX(double x) {
            DsdSignalLine intLin = _f5677_();
            if(intLin != null) {
                // get line connection point in diagram coordinates
                double xCoord = x + GetWidth() / 2;
                double yCoord = 0;
                GetSuper()._f5825_(ref xCoord, ref yCoord, intLin);
                if(GetConnectedWithStartPoint()) {
                    intLin.SetPointX(0, xCoord);
                } else {
                    intLin.SetPointX(intLin._f56e8_() - 1, xCoord);
                }
            }
            // The line endpoint is updated from the new x before the connector's own position
            // changes, so the line and connector move together.
            base.SetX(x);
        }
        /// <summary>
        /// This mirrors SetX for the y axis, using the centre y plus half the height and writing
        /// only the y of the owned endpoint.
        /// </summary>
        public override void SetY(double y) {
            DsdSignalLine intLin = _f5677_();
            if(intLin != null) {
                double yCoord = y + GetHeight() / 2;
                double xCoord = 0;
                GetSuper()._f5825_(ref xCoord, ref yCoord, intLin);
                if(GetConnectedWithStartPoint()) {
                    intLin.SetPointY(0, yCoord);
                } else {
                    intLin.SetPointY(intLin._f56e8_() - 1, yCoord);
                }
            }
            base.SetY(y);
        }

        /* IC3 connLine */
        public DsdSignalLine _f5677_() {
            return connLine;
        }
        /// <summary>
        /// This only sets the field and does not tell the line; callers link the line back
        /// themselves through _f56e0_ or _f56de_.
        /// </summary>
        public void _f5678_(DsdSignalLine pLine) {
            connLine = pLine;
        }

        /* IC3 connectedWithStartPointP */
        public bool GetConnectedWithStartPoint() {
            return connectedWithStartPointP;
        }
        public void SetConnectedWithStartPoint(bool flag) {
            connectedWithStartPointP = flag;
        }
        /* IC3 connectionPointNo */
        public int GetConnectionPointNo() {
            return connectionPointNo;
        }
        public void SetConnectionPointNo(int n) {
            connectionPointNo = n;
        }
        /* IC3 connectionRelPos */
        public double GetConnectionRelPos() {
            return connectionRelPos;
        }
        public void SetConnectionRelPos(double q) {
            connectionRelPos = q;
        }

        /* update line connector rendering (AND and OR function) */
        public override void UpdatePrimitives() {
            // _f37e3_ runs first, and the method stops there when _f5834_(NO_INTERACTION) is true.
            _f37e3_();
            if(_f5834_(NO_INTERACTION)) {
                return;
            }
            /* IC3 highlight line connector if selected */
            if(IsMarked()) {
                // A marked connector gets a rectangle enlarged by the bounding-box tolerance on
                // every side. For example, tolerance 3 and size 10 give corners (-3,-3) and
                // (13,13).
                int mrk = GetBoundingBoxTolerance();
                _f36e0_(-mrk, -mrk, GetWidth() + mrk, GetHeight() + mrk, DashStyle.Solid, Color.Black, Dsd._f5576_, 1);
            }
            /* IC3 */
            if(GetConnectionType() == 15) {
                /* OR-function */
                _f36e2_(0, 0, GetWidth(), GetHeight(), DashStyle.Solid, Color.Black, Color.Black, 1);
                // Type 14 strokes from the top-right corner to the bottom-left and type 24 from
                // the top-left to the bottom-right, both 3 units wide. Any other type draws
                // nothing beyond the selection rectangle.
                return;
            } else if(GetConnectionType() == 14) {
                /* AND-function */
                AddLine(GetWidth(), 0, 0, GetHeight(), DashStyle.Solid, Color.Black, 3);
                return;
            } else if(GetConnectionType() == 24) {
                /* AND-function */
                AddLine(0, 0, GetWidth(), GetHeight(), DashStyle.Solid, Color.Black, 3);
            }
        }

        /// <summary>
        /// There are three cases. In mode 4 with a line already attached, the press is only
        /// claimed. In mode 4 without one, it finishes the pending line or starts a new one. In
        /// mode 0, it selects the connector.
        /// </summary>
        public override int OnMouseDown(double x, double y) {
            if(!_f5814_(x, y)) { return 0; }
            int unseen = 0;
            if(Dsd.GetMode() == 4 && _f5677_() != null) {
                unseen = 1;
            } else if(Dsd.GetMode() == 4 && _f5677_() == null) {
                unseen = 1;
                DsdSignalLine intLin = Dsd.GetSingleLine();
                // get line connection point in diagram coordinates
                x = _f45bd_() + GetWidth() / 2;
                y = _f45be_() + GetHeight() / 2;
                // Finishing a pending line: the centre is converted into line coordinates and
                // appended by _f56e4_ with flag 0. The connector becomes the line's end (_f56e0_,
                // start flag false), _f56dc_ runs on the line, and an undo copy is saved.
                if(intLin != null) {
                    /* connect with line */
                    GetSuper()._f5825_(ref x, ref y, intLin);
                    _f5678_(intLin);
                    SetConnectedWithStartPoint(false);
                    intLin._f56e4_(x, y, 0);
                    intLin._f56e0_(this);
                    intLin._f56dc_();
                    _f5836_();
                    Dsd.SaveUndoCopy();
                } else {
                    /* preview connection line of a new line */
                    intLin = new DsdSignalLine(true);	//TRUE=only Arrow ->no double arrow at end
                    // Starting a line: a new DsdSignalLine(true) is added to the current diagram
                    // through _f581b_ and set as the pending line. The connector becomes its start
                    // (_f56de_, start flag true), and the centre is appended as the first point
                    // with the MARKED flag. A later mode 4 press on another connector or node then
                    // takes the branch that appends an end point.
                    Dsd.GetCurrent()._f581b_(intLin, 0);
                    Dsd.SetSingleLine(intLin, true);
                    _f5678_(intLin);
                    SetConnectedWithStartPoint(true);
                    _f5836_();
                    intLin.SetMarked(true);
                    GetSuper()._f5825_(ref x, ref y, intLin);
                    intLin._f56e4_(x, y, GraphicObject.MARKED);
                    intLin._f56de_(this);
                    Dsd.SaveUndoCopy();
                }
            } else if(Dsd.GetMode() == 0) {
                unseen = 1;
                _f5824_(ref x, ref y);
                _f5831_(this, x, y);
                _f5836_();
                SetMarked(true);
                UpdatePrimitives();
            }
            return unseen;
        }

        /// <summary>
        /// The type is read before the hit test, but it is used only after a hit. A hit always
        /// returns 1, whether the dialog is confirmed or cancelled.
        /// </summary>
        public override int OnMouseDoubleClick(double x, double y) {
            int type = GetConnectionType();
            if(!_f5814_(x, y)) { return 0; }
            int unseen = 1;
            _c32a_.ConnectionKind ele;
            // Stored types map to dialog kinds as 14 to And and 24 to And2, with anything else
            // shown as Or.
            switch(type) {
                case 14:
                    ele = _c32a_.ConnectionKind.And;
                    break;
                case 24:
                    ele = _c32a_.ConnectionKind.And2;
                    break;
                default:
                    ele = _c32a_.ConnectionKind.Or;
                    break;
            }
            // The dialog is disposed by the using block whether or not OK was chosen.
            using(_c32a_ dlg = new _c32a_(ele, null)) {
                if(dlg.ShowDialog() == DialogResult.OK) {
                    ele = dlg.SymbolType;
                    // The mapping back turns Or into 15, so a connector holding any unknown type
                    // becomes 15 once the dialog is confirmed. Setting the type, redrawing and
                    // saving an undo copy happen only on OK.
                    switch(ele) {
                        case _c32a_.ConnectionKind.And:
                            type = 14;
                            break;
                        case _c32a_.ConnectionKind.And2:
                            type = 24;
                            break;
                        default:
                            type = 15;
                            break;
                    }
                    SetConnectionType(type);
                    UpdatePrimitives();
                    Dsd.SaveUndoCopy();
                }
            }
            return unseen;
        }

        public override int OnMouseMove(double x, double y) {
            // The base handler gets the first chance at the move; the connector's own logic runs
            // only when the base returns 0.
            int unseen = base.OnMouseMove(x, y);
            if(unseen != 0) {
                return unseen;
            }
            _f5832_(out GraphicObject g, out double x_ptr, out double y_ptr);
            /* highlight selection of descendant DsdSignalLine of the line connector */
            if(g == this) {
                if(Dsd.GetMode() == 0) {
                    unseen = 1;
                    Dsd.SetCursorMode(3);
                    // In mode 0 with g being this connector, it is dragged along its parent line.
                    // The parent must therefore be a DsdSignalLine. The mouse is projected onto
                    // the line by _f56f3_, kept in current-diagram coordinates for drawing, and
                    // converted to _f5823_() coordinates as the new centre.
                    DsdSignalLine line = (DsdSignalLine)GetSuper();
                    int n_ptr = 0;
                    _f5825_(ref x, ref y, line);
                    line._f56f3_(ref x, ref y, ref n_ptr);	//Punkt auf Linie suchen
                    double desc_x = x;
                    double desc_y = y;
                    line._f5825_(ref desc_x, ref desc_y, Dsd.GetCurrent());	//für mousecoord
                    line._f5825_(ref x, ref y, _f5823_());						//für connector-koordinaten
                    // The centre is turned into a top-left corner, and _f5833_ receives its offset
                    // from the current position. For example, centre 50, width 10 and this.x 40
                    // give x_ptr 45 and an offset of 5.
                    x_ptr = x - GetWidth() / 2;
                    y_ptr = y - GetHeight() / 2;
                    _f5833_(x_ptr - this.x, y_ptr - this.y, g, false);

                    // line now means the attached line. A dotted preview runs from its point 1
                    // when the connector owns the start, or from point _f56e8_() - 2 when it owns
                    // the end, to the projected mouse point. That point is the neighbour of the
                    // owned endpoint.
                    line = _f5677_();
                    if(line != null) {
                        double x1 = 0;
                        double y1 = 0;
                        int selectedDescendant = 0;
                        if(GetConnectedWithStartPoint()) {	//f5679_ connectedWithStartPointP
                            line._f56e9_(1, ref x1, ref y1, ref selectedDescendant);					//Anfangspunkt im Diagramm holen
                        } else {
                            line._f56e9_(line._f56e8_() - 2, ref x1, ref y1, ref selectedDescendant);	//Endpunkt im Diagramm holen
                        }
                        line._f5825_(ref x1, ref y1, Dsd.GetCurrent());	//Anfangspunkt auf den Bildschirm umrechnen
                        _f584e_().AddLine(x1, y1, desc_x, desc_y, DashStyle.Dot, Color.Black, 1);	//draw new line
                    }
                } /* m_state==SelectTool: seek */
            } /* select connection line */
            /* default */
            if(unseen == 0 && Dsd.GetMode() == 0) {
                // This fallback applies only in mode 0: a hit sets cursor mode 0 and returns 1.
                if(_f5814_(x, y)) {
                    Dsd.SetCursorMode(0);
                    unseen = 1;
                }
            }
            return unseen;
        }

        public override int OnDeleteKey() {
            int unseen = 0;
            // A marked connector deletes itself, which also detaches its line end through
            // Delete_GObject, then saves an undo copy and returns 1.
            if(IsMarked()) {
                unseen = 1;
                Delete_GObject();
                Dsd.SaveUndoCopy();
            }
            return unseen;
        }

        /// <summary>
        /// After the base fields, this expects five name/value pairs in the order connectionType,
        /// connLine, connectedWithStartPointP, connectionPointNo, connectionRelPos. A wrong name or
        /// a missing token returns false, and fields read earlier keep their values.
        /// </summary>
        public override bool _f5615_(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId) {
            if(!_f5849_(tokens, ref pos, objectOfId)) {
                return false;
            }
            string next;
            string Token;
            /* AC3 connectionType */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "connectionType") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    connectionType = _f550d_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* IC3 connLine */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "connLine") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    // A positive id creates a temporary DsdSignalLine(false) that holds only that
                    // id; UpdateGObjectElements later resolves it through objectOfId, or to null
                    // if the id is absent. Zero or a negative id leaves connLine unchanged.
                    int connLineId = _f550d_(Token, 1);
                    if(connLineId > 0) {
                        connLine = new DsdSignalLine(false);
                        connLine.id = connLineId;	//Marker fuer spaeteres Aufloesen
                    }
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* IC3 connectedWithStartPointP */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "connectedWithStartPointP") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    // Any nonzero integer counts as true, so 2 and 1 both mean start point, and
                    // only 0 means end point.
                    int flag = _f550d_(Token, 1);
                    connectedWithStartPointP = flag != 0;
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* IC3 connectionPointNo */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "connectionPointNo") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    connectionPointNo = _f550d_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* IC3 connectionRelPos */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "connectionRelPos") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    connectionRelPos = _f5855_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            return true;
        }

        /* User-Interface Support Methods ***************************************/
        /* O3 */
        public void _f5610_(XElement node, DsdDiagramColumn diagram, List<DsdSignalLine.LinePoint> pointList) {

            // When Dsd.current is null, nothing is written, not even the base attributes.
            if(Dsd.current == null) {
                return;
            }

            // The base export is made with an 8-by-8 size and the flag set, then the size is
            // restored to the values it held before and the flag is cleared.
            var oldWidth = width;
            var oldHeight = height;
            width = height = 8;
            this._f5835_(SELECTABLE, true);
            base._f5610_(node);
            width = oldWidth;
            height = oldHeight;
            this._f5835_(SELECTABLE, false);

            // Connectors always export as a signal connector and never as a signal line
            // connection.
            node.Add(new XAttribute("is-signal-connector", "True"));
            node.Add(new XAttribute("is-signal-line-connection", "False"));

            /* std.params -ignoriert! */
            node.Add(new XAttribute("relative-pos", "0"));
            node.Add(new XAttribute("previous-relative-point-number", "0"));

            /* relative coordinates */
            node.Add(new XAttribute("x-rel", Double2String(x / System.Math.Max(1d, diagram._f55cc_()))));
            // The position is divided by the diagram's _f55cc_() and height, each floored at 1.
            // For example, x 50 with _f55cc_() 200 gives 0.25, while a size of 0 or 0.5 divides by
            // 1 and gives 50.
            node.Add(new XAttribute("y-rel", Double2String(y / System.Math.Max(1d, diagram.GetHeight()))));

            // determine linked lines
            DsdSignalLine.LinePoint foundPoint = null;
            // The first entry whose line starts at this connector at point index 0 is chosen, so
            // points-index is always written as 0. The entry is removed from the caller's list, so
            // a later connector export cannot match it again.
            foreach(DsdSignalLine.LinePoint p in pointList) {
                if(p.line.GetStartPort() == this && p.pointIndex == 0) {
                    foundPoint = p;
                    break;
                }
            }
            if(foundPoint != null) {
                node.Add(new XAttribute("signal-line-id", foundPoint.line.id.ToString()));	/* Funktionsrechner intern */
                node.Add(new XAttribute("points-index", foundPoint.pointIndex.ToString()));	/* Funktionsrechner intern */
                pointList.Remove(foundPoint);
            }
        }
    }
}
