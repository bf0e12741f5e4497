/*
 * Represents a node placed on a DsdDiagramColumn grid by a step number and a state number; _f55f0_
 * derives its position from them through the column's XOfStep and YOfState. In mode 0, a press
 * selects the node, and releasing one node over another in the same step swaps their state
 * numbers. In mode 4, nodes start and finish a pending DsdSignalLine, and a release over another
 * node adds two bend points plus this node's centre. The static highlightAllNodes flag is true
 * only while the parent's _f5822_ runs after a selection; UpdatePrimitives draws every node's
 * outline whenever that flag is set or the mode is 1. State is read from tokens or XML and written
 * to XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FT_FunctionDiagram {

    /* Node object */
    internal class DsdNode : GraphicObject {

        /* Data Fields **********************************************************/
        private int stepNo;
        private int stateNo;
        /// <summary>
        /// This flag is shared by every node. It is raised only around the _f5822_ call in
        /// OnMouseDown and lowered right after it.
        /// </summary>
        private static bool highlightAllNodes;	// highlight every time!

        /* Constructors *********************************************************/
        public DsdNode() {
        }
        /// <summary>
        /// The numbered constructor sets a 10 by 10 size but does not place the node. The position
        /// follows only when _f55f0_ runs with a parent column, for example through SetStepNo or
        /// SetStateNo.
        /// </summary>
        public DsdNode(int stepNo_, int stateNo_) {
            SetWidth(10);
            SetHeight(10);
            stepNo = stepNo_;
            stateNo = stateNo_;
        }

        /* Dynamic Methods ******************************************************/
        public int GetStepNo() {
            return stepNo;
        }
        /// <summary>
        /// The setters re-place the node immediately through _f55f0_. In contrast, _f5615_ and Read
        /// assign the fields directly and do not move the node.
        /// </summary>
        public void SetStepNo(int n) {
            stepNo = n;
            _f55f0_();
        }
        public int GetStateNo() {
            return stateNo;
        }
        public void SetStateNo(int n) {
            stateNo = n;
            _f55f0_();
        }
        /// <summary>
        /// Half the width is used as both the x and the y of the centre, so a 10 by 10 node has its
        /// centre at (5,5).
        /// </summary>
        public double GetCenterOffset() {
            return GetWidth() / 2;
        }

        public override void SetMarked(bool flag) {
            // The parent's _f5822_ runs only when a marked node is being unmarked, and it runs
            // before the base call. Marking a node, or unmarking one that is already unmarked,
            // skips it.
            if(!flag && IsMarked()) {
                GetSuper()._f5822_();		/* GObjects im Diagram wieder fixieren */
            }
            base.SetMarked(flag);
        }

        public override void UpdatePrimitives() {
            _f37e3_();
            if(_f5834_(NO_INTERACTION)) {
                return;
            }
            // In mode 1, or while highlightAllNodes is set, every node gets an outline,
            // white-filled unless marked. Otherwise only marked nodes draw anything.
            if(Dsd.GetMode() == 1 || highlightAllNodes) {
                _f36e2_(0, 0, GetWidth(), GetHeight(), DashStyle.Solid, Color.Black, IsMarked() ? _f585d_(Dsd._f5576_, 255) : Color.White, 1);
            } else {
                if(IsMarked()) {
                    _f36e2_(0, 0, GetWidth(), GetHeight(), DashStyle.Solid, Color.Black, _f585d_(Dsd._f5576_, 255), 1);
                }
            }
        }

        public override int OnMouseDown(double x, double y) {
            if(!_f5814_(x, y)) { return 0; }
            int unseen = 0;
            if(Dsd.GetMode() == 0) {
                unseen = 1;
                _f5824_(ref x, ref y);
                _f5831_(this, x, y);
                _f5836_();
                SetMarked(true);
                // The flag wraps exactly one parent refresh, so the extra outlines are requested
                // for that call alone and not for later redraws.
                highlightAllNodes = true;
                GetSuper()._f5822_();
                highlightAllNodes = false;
            } else if(Dsd.GetMode() == 4 && Dsd.GetSingleLine() == null) {
                unseen = 1;
                DsdSignalLine intLin = new DsdSignalLine(true);	//TRUE=only Arrow ->no double arrow at end
                Dsd.GetCurrent()._f581b_(intLin, 0);
                Dsd.SetSingleLine(intLin, true);	//Vorschau-Verbindung, um 2.Zustand zu waehlen
                double x1 = GetWidth() / 2;
                double y1 = GetHeight() / 2;
                _f5825_(ref x1, ref y1, intLin);
                intLin._f56e4_(x1, y1, MARKED);
                _f5836_();
                intLin.SetMarked(true);
                _f5824_(ref x, ref y);
                _f5831_(this, x, y);
            } else if(Dsd.GetMode() == 4 && Dsd.GetSingleLine() != null) {
                unseen = 1;
                DsdSignalLine intLin = Dsd.GetSingleLine();
                double x1 = GetWidth() / 2;
                double y1 = GetHeight() / 2;
                _f5825_(ref x1, ref y1, intLin);
                intLin._f56e4_(x1, y1, 0);
                intLin._f56dc_();
                intLin.SetArrowAtEnd(true);
                intLin._f55f0_();
                _f5836_();
            }
            return unseen;
        }

        public override int OnMouseUp(double x, double y) {
            if(!_f5814_(x, y)) { return 0; }
            int unseen = 0;
            // After the hit test, x and y are overwritten by the values from _f5832_, along with
            // g.
            _f5832_(out GraphicObject g, out x, out y);
            // Releasing in mode 4 over a different node routes the pending line through two bend
            // points shifted 20 units sideways, then this node's centre. With centre (5,5) and a
            // first point at (5,-35): the midpoint is (5,-15), the bends get y -25 and -5, and
            // because -35 <= 5 both get x -15. A first point below the centre shifts them +20
            // instead.
            if(g != null && g != this && g is DsdNode && Dsd.GetMode() == 4 && Dsd.GetSingleLine() != null) {
                _f5831_(null, -1, -1);
                unseen = 1;
                DsdSignalLine intLin = Dsd.GetSingleLine();
                double xPnt = 0;
                double yPnt = 0;
                int n = 0;
                intLin._f56e9_(0, ref xPnt, ref yPnt, ref n);
                intLin._f5825_(ref xPnt, ref yPnt, this);	/* Anfangspunkt in Koordinaten dots */
                double x1 = GetCenterOffset();
                double y1 = GetCenterOffset();
                double xm = (xPnt + x1) / 2;
                double ym = (yPnt + y1) / 2;
                double xc1 = xm;
                double xc2 = xm;
                double yc1 = (yPnt + ym) / 2;
                double yc2 = (y1 + ym) / 2;
                if(yPnt <= y1) {
                    xc1 -= 20;
                } else {
                    xc1 += 20;
                }
                xc2 = xc1;
                // Each point is converted from this node's coordinates into the line's before it
                // is appended, in the order first bend, second bend, centre.
                _f5825_(ref xc1, ref yc1, intLin);
                intLin._f56e4_(xc1, yc1, 0);
                _f5825_(ref xc2, ref yc2, intLin);
                intLin._f56e4_(xc2, yc2, 0);
                _f5825_(ref x1, ref y1, intLin);
                intLin._f56e4_(x1, y1, 0);
                intLin._f56dc_();
                intLin.SetArrowAtEnd(true);
                intLin._f55f0_();
                _f5836_();
                Dsd.SaveUndoCopy();
            } else if(Dsd.GetMode() == 0) {
                // In mode 0, releasing over another node with the same step swaps their state
                // numbers. Each setter re-places its own node, and then the parent's _f5822_ runs.
                if(g is DsdNode && g != this && ((DsdNode)g).GetStepNo() == GetStepNo()) {
                    _f5831_(null, -1, -1);
                    unseen = 1;
                    int n = GetStateNo();
                    SetStateNo(((DsdNode)g).GetStateNo());
                    ((DsdNode)g).SetStateNo(n);

                    GetSuper()._f5822_();		/* GObjects im Diagram wieder fixieren */
                }
            }
            return unseen;
        }

        public override int OnMouseMove(double x, double y) {
            // Three separate checks can claim the move: a grid highlight when g is this node, a
            // cross cursor over a different node, and line previews in mode 4. If none claims it,
            // a plain hit sets the cursor to the mode number.
            int unseen = 0;
            _f5832_(out GraphicObject g, out double x_ptr, out double y_ptr);
            /* highlight step */
            if(g == this) {
                if(Dsd.GetMode() == 0 || Dsd.GetMode() == 1) {
                    unseen = 1;
                    DsdDiagramColumn diag = (DsdDiagramColumn)GetSuper();
                    // The mouse is converted to column coordinates and snapped to the nearest step
                    // and state. A circle of radius 5 is drawn around that grid point, using
                    // _f585d_ on the grid colour with 255 for the outline and 100 for the fill.
                    // Outside the column the cursor becomes cursor mode 6.
                    _f5825_(ref x, ref y, diag);
                    if(diag._f5814_(x, y)) {
                        Dsd.SetCursorMode(3);
                        x_ptr = diag.XOfStep(diag.NearestStep(x));
                        y_ptr = diag.YOfState(diag.NearestState(y));
                        diag._f5825_(ref x_ptr, ref y_ptr, Dsd.GetCurrent());
                        double r = 5;
                        _f584e_()._f36e2_(x_ptr - r, y_ptr - r, x_ptr + r, y_ptr + r, DashStyle.Solid, _f585d_(Dsd.DefaultDiagramGridColor, 255), _f585d_(Dsd.DefaultDiagramGridColor, 100), 1);
                    } /* mouse in diagram */
                    else {
                        Dsd.SetCursorMode(6);
                    } /* Cross */
                } /* STATE_EDIT_MODE  */
            } /* select state */
            if(g != null && g != this) {
                if(g is DsdNode) {
                    if(Dsd.GetMode() == 0 || Dsd.GetMode() == 1) {
                        if(_f5814_(x, y)) {
                            unseen = 1;
                            // The cross is left off only in mode 0 over a node with the same step,
                            // because that case is the one where releasing swaps states.
                            if(!(Dsd.GetMode() == 0 && ((DsdNode)g).GetStepNo() == GetStepNo())) {
                                Dsd.SetCursorMode(6);	/* Cross */
                            }
                        } /* mouse in state */
                    } /* STATE_EDIT_MODE  */
                } /* GN_NODE (label) */
            } /* select linked label */
            if(Dsd.GetMode() == 4) {
                if(_f5814_(x, y)) {
                    unseen = 1;
                    Dsd.SetCursorMode(7);
                    // Mode 4 over a node previews the same two-bend route as OnMouseUp as dotted
                    // segments, with all four points converted to Dsd.GetCurrent() coordinates.
                    // This branch expects Dsd.GetSingleLine() to be non-null.
                    if(g is DsdNode) {
                        DsdSignalLine intLin = Dsd.GetSingleLine();
                        double x1 = 0;
                        double y1 = 0;
                        int n = 0;
                        intLin._f56e9_(0, ref x1, ref y1, ref n);
                        intLin._f5825_(ref x1, ref y1, this);	/* Anfangspunkt in Koordinaten dots */
                        double x2 = GetCenterOffset();
                        double y2 = GetCenterOffset();
                        double xm = (x1 + x2) / 2;
                        double ym = (y1 + y2) / 2;
                        double xc1 = xm;
                        double xc2 = xm;
                        double yc1 = (y1 + ym) / 2;
                        double yc2 = (y2 + ym) / 2;
                        if(y1 <= y2) {
                            xc1 -= 20;
                        } else {
                            xc1 += 20;
                        }
                        xc2 = xc1;

                        _f5825_(ref x1, ref y1, Dsd.GetCurrent());
                        _f5825_(ref xc1, ref yc1, Dsd.GetCurrent());
                        _f5825_(ref xc2, ref yc2, Dsd.GetCurrent());
                        _f5825_(ref x2, ref y2, Dsd.GetCurrent());
                        _f584e_().AddLine(x1, y1, xc1, yc1, DashStyle.Dot, Color.Black, 1);
                        _f584e_().AddLine(xc1, yc1, xc2, yc2, DashStyle.Dot, Color.Black, 1);
                        _f584e_().AddLine(xc2, yc2, x2, y2, DashStyle.Dot, Color.Black, 1);
                    } else {
                        // Over empty space or a DiagramSignal, one dotted segment runs from the
                        // pending line's last point to the mouse position.
                        if(Dsd.GetSingleLine() != null) {
                            if(g == null || g is DiagramSignal) {
                                DsdSignalLine intLin = Dsd.GetSingleLine();
                                double x1 = 0;
                                double y1 = 0;
                                int n = 0;
                                intLin._f56e9_(intLin._f56e8_() - 1, ref x1, ref y1, ref n);
                                intLin._f5825_(ref x1, ref y1, Dsd.GetCurrent());	//Anfangspunkt in mousecoords (Bildschirm)
                                _f5825_(ref x, ref y, Dsd.GetCurrent());			//Endpunkt in mousecoords(Bildschirm)
                                _f584e_().AddLine(x1, y1, x, y, DashStyle.Dot, Color.Black, 1);
                            }
                        }
                    }
                } /* mouse in state */
            } /* free point in action or state */
            /* default */
            if(unseen == 0) {
                if(_f5814_(x, y)) {
                    Dsd.SetCursorMode(Dsd.GetMode());
                    unseen = 1;
                }
            }
            return unseen;
        }

        public override int OnDeleteKey() {
            int unseen = 0;
            if(IsMarked()) {
                // The parent is fetched before Delete_GObject so it can still be redrawn
                // afterwards. The result stays 0 in every case.
                GraphicObject diag = GetSuper();
                Delete_GObject();
                diag.UpdatePrimitives();
                Dsd.SaveUndoCopy();
            }
            return unseen;
        }

        public void _f55f0_() {
            // Centres the node on its grid point: XOfStep 100, YOfState 40 and width 10 put the
            // top-left corner at (95,35). Both axes subtract half the width, and with no parent
            // nothing moves.
            DsdDiagramColumn diag = (DsdDiagramColumn)GetSuper();
            if(diag != null) {
                SetX(diag.XOfStep(GetStepNo()) - GetWidth() / 2);
                SetY(diag.YOfState(GetStateNo()) - GetWidth() / 2);
            }
        }

        /// <summary>
        /// After the base fields, this expects the name/value pairs stepNo and then stateNo; a
        /// wrong name or a missing token returns false.
        /// </summary>
        public override bool _f5615_(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId) {
            if(!_f5849_(tokens, ref pos, objectOfId)) {
                return false;
            }
            string next;
            string Token;
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "stepNo") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    stepNo = _f550d_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "stateNo") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    stateNo = _f550d_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            return true;
        }

        /* User-Interface Support Methods ***************************************/
        public int Read(XElement node) {
            // Whatever base.Read returns is discarded, and 0 is always returned. A missing step or
            // state attribute passes null to _f550d_ along with 0.
            base.Read(node);
            XAttribute att;
            /* process step */
            att = node.Attribute("step");
            stepNo = _f550d_(att?.Value, 0);
            /* process state */
            att = node.Attribute("state");
            stateNo = _f550d_(att?.Value, 0);
            return 0;
        }

        /* O3 */
        public void _f5610_(XElement node, int nodeIndex) {

            // node-index is supplied by the caller rather than stored in the node; step and state
            // are written as plain integers.
            base._f5610_(node);

            node.Add(new XAttribute("node-index", nodeIndex.ToString()));	/* Funktionsrechner intern */
            node.Add(new XAttribute("step", stepNo.ToString()));
            node.Add(new XAttribute("state", stateNo.ToString()));
        }
    }
}
