/*
 * Holds a triangular arrowhead as three corner points plus a height h and a width w; it draws
 * itself, reacts to mouse and delete input, and reads or writes its values. UpdatePrimitives
 * rebuilds the drawing from the six stored corner coordinates and picks a highlight fill when the
 * arrowhead is marked. OnMouseMove and OnDeleteKey cast the enclosing object from GetSuper to
 * DsdSignalLine, so an arrowhead has to sit inside a signal line. Whether it is that line's start
 * arrow decides which neighbouring line point the hover preview uses and which arrow flag a delete
 * clears. _f5615_ parses tokens in a fixed order, and _f5610_ writes XML attributes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Linq;

namespace FT_FunctionDiagram {

    /// <summary>
    /// The triangle is fully described by its corner fields; no other geometry is kept, so the
    /// drawing changes only when the corners are replaced or the hover preview is drawn.
    /// </summary>
    internal class DsdArrowhead : GraphicObject {

        /* Data Fields **********************************************************/
        private double x1;
        /// <summary>
        /// The corner coordinates are used exactly as stored, with no conversion, when the marked
        /// or unmarked triangle is drawn.
        /// </summary>
        private double y1;
        private double x2;
        private double y2;
        private double x3;
        private double y3;
        /// <summary>
        /// h and w default to 20 and 8. They are passed to _f583d_ only when the hover preview
        /// triangle is built, never when the stored corners are drawn.
        /// </summary>
        private double h;
        private double w;

        /* Constructors *********************************************************/
        public DsdArrowhead() {
            /* P3 */
            x1 = 0;
            // A new arrowhead has all three corners at the origin, so it draws as a zero-size
            // triangle until SetCorners or _f5615_ supplies real points.
            y1 = 0;
            x2 = 0;
            y2 = 0;
            x3 = 0;
            y3 = 0;
            /* H3 */
            h = 20;
            w = 8;
        }

        /* Init Method **********************************************************/
        public void SetCorners(double x1_, double y1_, double x2_, double y2_, double x3_, double y3_, double h_, double w_) {
            // Stores all eight values as given, with no range checks and no redraw; call
            // UpdatePrimitives afterwards for the change to appear.
            x1 = x1_;
            y1 = y1_;
            x2 = x2_;
            y2 = y2_;
            x3 = x3_;
            y3 = y3_;
            h = h_;
            w = w_;
        }

        /// <summary>
        /// Returns the eight values in the same order SetCorners takes them, so a caller can read,
        /// adjust and write them back without mixing up the arguments.
        /// </summary>
        public void GetCorners(out double x1_, out double y1_, out double x2_, out double y2_, out double x3_, out double y3_, out double h_, out double w_) {
            x1_ = x1;
            y1_ = y1;
            x2_ = x2;
            y2_ = y2;
            x3_ = x3;
            y3_ = y3;
            h_ = h;
            w_ = w;
        }

        /* Static Methods *******************************************************/
        /* GObject-Methods ******************************************************/
        public override void UpdatePrimitives() {
            // _f37e3_ runs before anything else, and if _f5834_(NO_INTERACTION) is true the method
            // returns without adding the triangle.
            _f37e3_();
            if(_f5834_(NO_INTERACTION)) {
                return;
            }
            /* P3 draw */
            if(IsMarked()) {
                // Only the fill depends on selection: a marked arrowhead gets Dsd._f5576_ passed
                // through _f585d_ with 255, while an unmarked one is filled black. The outline
                // stays solid black at width 1 either way.
                _f5827_(x1, y1, x2, y2, x3, y3, DashStyle.Solid, Color.Black, _f585d_(Dsd._f5576_, 255), 1);
            } else {
                _f5827_(x1, y1, x2, y2, x3, y3, DashStyle.Solid, Color.Black, Color.Black, 1);
            }
        }

        public override int OnMouseDown(double x, double y) {
            // A press outside the object returns 0, which means this arrowhead did not take the
            // click; 1 means it did.
            if(!_f5814_(x, y)) { return 0; }
            int unseen = 0;
            // Selection happens only in mode 0. The point is converted by _f5824_ and handed to
            // _f5831_ with this object, then _f5836_ runs and the arrowhead is marked and redrawn
            // at once, so the highlight fill shows right away.
            if(Dsd.GetMode() == 0) {
                unseen = 1;
                _f5824_(ref x, ref y);
                _f5831_(this, x, y);
                _f5836_();
                SetMarked(true);
                UpdatePrimitives();
            }
            return unseen;
        }

        public override int OnMouseMove(double x, double y) {
            int unseen = 0;
            GraphicObject g;
            double x_ptr = 0;
            double y_ptr = 0;
            // _f5832_ supplies an object g; the preview below runs only when g is this arrowhead
            // and the mode is 0.
            _f5832_(out g, out x_ptr, out y_ptr);
            /* highlight selection of 1. descendant */
            if(g == this) {
                if(Dsd.GetMode() == 0) {
                    unseen = 1;
                    Dsd.SetCursorMode(3);
                    int n_ptr = 0;
                    double desc_x_ptr = 0;
                    double desc_y_ptr = 0;
                    double x1_p = 0;
                    double y1_p = 0;
                    double x2_p = 0;
                    double y2_p = 0;
                    int selectedDescendant = 0;
                    // This cast is the precondition that the arrowhead's parent is a
                    // DsdSignalLine.
                    DsdSignalLine line = (DsdSignalLine)GetSuper();
                    // The mouse point is moved into line coordinates, then _f56f3_ adjusts it and
                    // sets n_ptr to a point index. After that it is converted from the line into
                    // the coordinates of Dsd.GetCurrent(), where the preview is drawn.
                    _f5825_(ref x, ref y, line);
                    line._f56f3_(ref x, ref y, ref n_ptr);
                    line._f5825_(ref x, ref y, Dsd.GetCurrent());
                    /* highlight point, if mouse cursor is not located at the first or last point of the line */
                    if(line.GetStartArrow() == this) {
                        // For the start arrow the neighbour is point n_ptr + 1; for the end arrow
                        // it is point n_ptr itself. That neighbour and the mouse point give the
                        // direction of the preview triangle.
                        line._f56e9_(n_ptr + 1, ref desc_x_ptr, ref desc_y_ptr, ref selectedDescendant);
                        line._f5825_(ref desc_x_ptr, ref desc_y_ptr, Dsd.GetCurrent());
                        // The preview is drawn only when the neighbour is more than one unit away
                        // on either axis. For example, a mouse at (100,50) and a neighbour at
                        // (100.5,50.8) give no preview, so two almost coincident points never
                        // produce a triangle.
                        if(System.Math.Abs(x - desc_x_ptr) > 1 || System.Math.Abs(y - desc_y_ptr) > 1) {
                            // _f583d_ takes the neighbour, the mouse point, h and w, and returns
                            // two further corners in x1_p..y2_p. The mouse point is the first
                            // corner of the triangle drawn below.
                            _f583d_(desc_x_ptr, desc_y_ptr, x, y, h, w, ref x1_p, ref y1_p, ref x2_p, ref y2_p);
                            _f37e3_();
                            /* highlight descendant by mouse over */
                            _f584e_()._f5827_(x, y, x1_p, y1_p, x2_p, y2_p, DashStyle.Solid, Color.Black, _f585d_(Dsd._f5576_, 255), 1);
                        }
                    } else {		/* GetStartArrow() != this  */
                        // The end-arrow branch mirrors the start-arrow one; only the neighbour
                        // index differs.
                        line._f56e9_(n_ptr, ref desc_x_ptr, ref desc_y_ptr, ref selectedDescendant);
                        line._f5825_(ref desc_x_ptr, ref desc_y_ptr, Dsd.GetCurrent());
                        if(System.Math.Abs(x - desc_x_ptr) > 1 || System.Math.Abs(y - desc_y_ptr) > 1) {
                            _f583d_(desc_x_ptr, desc_y_ptr, x, y, h, w, ref x1_p, ref y1_p, ref x2_p, ref y2_p);
                            _f37e3_();
                            /* highlight descendant by mouse over */
                            _f584e_()._f5827_(x, y, x1_p, y1_p, x2_p, y2_p, DashStyle.Solid, Color.Black, _f585d_(Dsd._f5576_, 255), 1);
                        }
                    }
                } /* if m_state==SelectTool :seek */
            } /* select descendant */
            /* default */
            if(unseen == 0) {
                // This is the fallback when no preview claimed the move: a hit sets the cursor to
                // the current mode number and returns 1.
                if(_f5814_(x, y)) {
                    Dsd.SetCursorMode(Dsd.GetMode());
                    unseen = 1;
                }
            }
            return unseen;
        }

        public override int OnDeleteKey() {
            int unseen = 0;
            // A marked arrowhead does not delete itself. It clears the matching start or end arrow
            // flag on its parent line, runs _f5822_ on the line, and then saves an undo copy. The
            // result stays 0 in both cases.
            if(IsMarked()) {
                DsdSignalLine line = (DsdSignalLine)GetSuper();
                if(line.GetStartArrow() == this) {
                    line.SetArrowAtStart(false);
                } else {
                    line.SetArrowAtEnd(false);
                }
                line._f5822_();
                Dsd.SaveUndoCopy();
            }
            return unseen;
        }

        /// <summary>
        /// After the base fields are read by _f5849_, this expects eight name/value token pairs in
        /// the fixed order x1, y1, x2, y2, x3, y3, h, w. A wrong name or a missing token returns
        /// false at once, and any fields parsed before that point keep their new values.
        /// </summary>
        public override bool _f5615_(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId) {
            if(!_f5849_(tokens, ref pos, objectOfId)) {
                return false;
            }
            string next;
            string Token;
            /* P3 x1 */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "x1") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    // Each value token is converted by _f5855_ with 1 as the second argument; the
                    // same call is used for all eight numbers.
                    x1 = _f5855_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* P3 y1 */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "y1") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    y1 = _f5855_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* P3 x2 */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "x2") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    x2 = _f5855_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* P3 y2 */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "y2") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    y2 = _f5855_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* P3 x3 */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "x3") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    x3 = _f5855_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* P3 y3 */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "y3") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    y3 = _f5855_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* H3 h */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "h") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    h = _f5855_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            /* H3 w */
            if((next = _f5844_(tokens, ref pos)) != null && (Token = next) == "w") {
                if((Token = _f5844_(tokens, ref pos)) != null) {
                    w = _f5855_(Token, 1);
                } else {
                    return false;
                }
            } else {
                return false;
            }
            return true;
        }

        /* User-Interface Support Methods ***************************************/
        public void _f5610_(XElement node, bool isStartArrow) {

            // The SELECTABLE flag is set through _f5835_ before the base export, so the base
            // attributes are written with it on; it stays set afterwards.
            this._f5835_(SELECTABLE, true);
            base._f5610_(node);

            /* x1, y1, x2, y2, x3, y3 */
            node.Add(new XAttribute("x1", Double2String(x1)));
            node.Add(new XAttribute("y1", Double2String(y1)));
            node.Add(new XAttribute("x2", Double2String(x2)));
            node.Add(new XAttribute("y2", Double2String(y2)));
            node.Add(new XAttribute("x3", Double2String(x3)));
            node.Add(new XAttribute("y3", Double2String(y3)));
            // The caller says whether this is the start arrow, and it is written as the literal
            // string True or False.
            node.Add(new XAttribute("is-start-arrow", isStartArrow ? "True" : "False"));
        }
    }

}
