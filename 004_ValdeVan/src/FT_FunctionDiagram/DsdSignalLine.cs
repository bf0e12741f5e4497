/*
 * Models a polyline on a Dsd diagram whose points sit in one flat list as step-coordinate x, y
 * plus an attribute word, converted back through the Dsd parent on every read. The constructor
 * adds a start arrowhead, an end arrowhead and a description textbox in a fixed order. These, and
 * any DsdLineConnector entries of _f5818_() from index 3 on, are placed by a point number and a
 * relative position; _f55f0_() turns these into coordinates while recomputing the bounds. Point
 * edits update those numbers first, then call _f55f0_() and UpdatePrimitives. Mouse handlers
 * branch on Dsd.GetMode() and use Dsd's single-line slot to draw and join branch lines, and XML
 * goes out through _f5610_ and back through Read and _f5717_.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    internal partial class DsdSignalLine : GraphicObject
    {
        /// <summary>
        /// Snapshot of one point, built by AppendLinePoints with coordinates passed through _f5825_
        /// toward the Dsd parent, plus the owning line and the point's index; connection1 is filled
        /// only on a line's first point and connection2 only on its last, and only when the line
        /// has those ports.
        /// </summary>
        public class LinePoint
        {
            public double x;
            public double y;
            public DsdSignalLine line;
            public int pointIndex;

            public DsdLineConnector connection1;
            public DsdLineConnector connection2;
            public bool remove;

            public LinePoint(double x, double y, DsdSignalLine line, int pointIndex)
            {
                this.x = x;
                this.y = y;
                this.line = line;
                this.pointIndex = pointIndex;
            }

        }

        /// <summary>
        /// Shown flag for the start arrowhead; SetArrowAtStart keeps it in step with that object's
        /// NO_INTERACTION flag, and _f5610_ writes the arrow element only while it is set.
        /// </summary>
        bool arrowAtStartP;
        /// <summary>
        /// Segment number of the start arrow: its tip lies between point arrowAtStartPointNo and
        /// the point after it.
        /// </summary>
        int arrowAtStartPointNo;
        /// <summary>
        /// Weight of the segment's first point in the tip position relPos·p[no] + (1 −
        /// relPos)·p[no+1]; the default 1.0 puts the tip on p[no], and 0.0 would put it on p[no+1].
        /// </summary>
        double arrowAtStartRelPos;

        /// <summary>
        /// Shown flag for the end arrowhead, handled like arrowAtStartP through SetArrowAtEnd.
        /// </summary>
        bool arrowAtEndP;
        /// <summary>
        /// Point number of the end arrow: its segment runs from point no − 1 to point no, and while
        /// this is 0, _f55f0_() leaves the end arrowhead where it is.
        /// </summary>
        int arrowAtEndPointNo;
        /// <summary>
        /// Weight of point no − 1 in the end tip; the default 0.0 puts the tip exactly on point no,
        /// and InsertPoint caps it at 0.95.
        /// </summary>
        double arrowAtEndRelPos;

        /// <summary>
        /// show description textbox
        /// </summary>
        bool showDescriptionP;

        /// <summary>
        /// show additional description text
        /// </summary>
        bool showAdditionalDescriptionP;

        /// <summary>
        /// line segment number
        /// </summary>
        int descriptionPointNo;

        /// <summary>
        /// relative position
        /// </summary>
        double descriptionRelPos;

        /// <summary>
        /// connection 1 is attached to first point
        /// </summary>
        DsdLineConnector connection1;

        /// <summary>
        /// connection 2 is attached to last point
        /// </summary>
        DsdLineConnector connection2;

        // attributes:

        /// <summary>
        /// line color
        /// </summary>
        Color color;

        // points

        /// <summary>
        /// point 1 x, y, attributes, point 2 x, y, attributes, ...
        /// </summary>
        List<object> pointList;

        /// <summary>
        /// Nesting counter for _f55f0_(); it is static, so every line shares it, and OnMouseDown
        /// resets it to zero.
        /// </summary>
        static int recursionDepth;

        /// <summary>
        /// Re-points the two port fields once objects exist. With an id map, each port is replaced
        /// by the map entry with the same id, or cleared if there is none; without a map, each is
        /// replaced by its COPY_OF counterpart, or cleared. The cast to DsdLineConnector throws if
        /// the object found has another type.
        /// </summary>
        protected override void UpdateGObjectElements(Dictionary<int, GraphicObject> objectOfId)
        {
            GraphicObject gb;

            // Without a map the point list is replaced by a new List holding the same entries, so
            // later Insert and RemoveAt calls on this line leave any list held by another object
            // untouched.
            if (objectOfId == null && pointList != null)
            {
                pointList = new List<object>(pointList);
            }

            if (connection1 != null)
            {
                if (objectOfId != null)
                {
                    // _f5615_ sets connection1 to a new DsdLineConnector carrying only the id it
                    // read; this lookup swaps it for the object that has that id.
                    if (objectOfId.TryGetValue(connection1.id, out gb))
                    {
                        connection1 = (DsdLineConnector)gb;
                    }
                    else
                    {
                        connection1 = null;
                    }
                }
                else if (COPY_OF.TryGetValue(connection1, out gb))
                {
                    connection1 = (DsdLineConnector)gb;
                }
                else
                {
                    connection1 = null;
                }
            }

            if (connection2 != null)
            {
                if (objectOfId != null)
                {
                    if (objectOfId.TryGetValue(connection2.id, out gb))
                    {
                        connection2 = (DsdLineConnector)gb;
                    }
                    else
                    {
                        connection2 = null;
                    }
                }
                else if (COPY_OF.TryGetValue(connection2, out gb))
                {
                    connection2 = (DsdLineConnector)gb;
                }
                else
                {
                    connection2 = null;
                }
            }

            base.UpdateGObjectElements(objectOfId);

            // After this update the additional-description flag is switched on whenever the
            // description is shown and its inner textbox lacks NO_INTERACTION, so it follows the
            // child's state rather than only a stored value.
            if (showDescriptionP)
            {
                _c324_ gm = GetDescription()?._f581f_(0) as _c324_;
                if (gm != null && !gm._f5834_(GraphicObject.NO_INTERACTION))
                {
                    showAdditionalDescriptionP = true;
                }
            }
        }

        /// <summary>
        /// When true, _f56dc_ moves the end arrow to the last point and the description to the
        /// middle segment; OnMouseDown clears it once a press on this line gets past the base
        /// handler, so later finishes keep the stored positions.
        /// </summary>
        bool setDefaultPositionsOnFinish = true;

        /// <summary>
        /// Builds the line with its fixed objects. Passing false returns at once: pointList stays
        /// null, color is Color.Empty, and this constructor adds none of the objects the indexed
        /// accessors cast, so _f56e8_ reports 0 points until something fills the list.
        /// </summary>
        public DsdSignalLine(bool initWithDefaultValues)
        {
            if(false == initWithDefaultValues)
            {
                return;
            }
            
            // The child order set up below is relied on by GetStartArrow, GetEndArrow, GetDescription and GetAdditionalDescription.
            // Adding or reordering children here breaks those indices and the connection loop that
            // starts at index 3.
            _f5812_(5);

            //
            // set default values
            //

            pointList = new List<object>();

            color = Color.Black;

            connection1 = null;
            connection2 = null;

            arrowAtStartP = false;
            arrowAtEndP = false;

            showDescriptionP = false;

            // The start arrow is created hidden and becomes visible only through SetArrowAtStart.
            DsdArrowhead gm = new DsdArrowhead();
            gm._f5835_(NO_INTERACTION, true);
            _f581a_(gm);
            arrowAtStartPointNo = 0;
            arrowAtStartRelPos = 1.0;

            // The end arrowhead is built the same way and likewise stays hidden until
            // SetArrowAtEnd(true); its point number 0 means _f55f0_() skips it until _f56dc_ or
            // InsertPoint gives it a point.
            gm = new DsdArrowhead();
            gm._f5835_(NO_INTERACTION, true);
            _f581a_(gm);
            arrowAtEndPointNo = 0;
            arrowAtEndRelPos = 0.0;

            // Description textbox, the third object added and the one GetDescription casts; it
            // starts with NO_INTERACTION set, and SetShowDescription(true) clears that flag.
            _c324_ gp = new _c324_();
            gp._f2a1_(-4);
            gp._f5728_(J_RIGHT | A_CENTER | _f57ed_);

            gp._f5835_(MOVEABLE, true);
            gp._f5835_(RESIZEABLE, true);
            gp._f5835_(NO_INTERACTION, true);
            gp._f5835_(MOUSE_INSIDE, true);
            gp._f5835_(_f57ed_, true);

            gp.SetWidth(18);
            gp.SetHeight(18);
            gp._f5812_(3);

            _f581a_(gp);

            descriptionPointNo = 0;
            descriptionRelPos = 0.5;

            // Second textbox, added to the description textbox rather than to the line, so
            // GetAdditionalDescription reaches it through the description's own index 0.
            _c324_ gs = new _c324_();
            gs._f2a1_(-5);
            gs._f5728_(J_RIGHT | A_LEFT | _f57ed_);
            gs.SetWidth(50);
            gs.SetHeight(21);
            // Placed to the right of the 18 × 18 description box and centred on it vertically: X =
            // 18 + 5 = 23, Y = (18 − 21) / 2 = −1.5.
            gs.SetX(gp.GetWidth() + 5);
            gs.SetY((gp.GetHeight() - gs.GetHeight()) / 2.0);

            gs._f5835_(MOVEABLE, true);
            gs._f5835_(RESIZEABLE, true);

            gs._f5812_(3);

            gp._f581a_(gs);
        }

        //! destructor
        public override void Delete_GObject()
        {
            // Returns at once while _f580e_ is set, so nothing below runs again.
            if (_f580e_)
            {
                return;
            }

            // Whatever line Dsd.GetSingleLine holds is cleared whenever one exists, whether or not
            // it is this line.
            if (Dsd.GetSingleLine() != null)
            {
                Dsd.SetSingleLine(null, true);
            }

            // Both ports get _f5678_(null), the same call OnMouseDown and _f5717_ use to tie a
            // connector to a line, before the base deletion runs.
            DsdLineConnector c = GetStartPort();
            if (c != null)
            {
                c._f5678_(null);
            }

            c = GetEndPort();
            if (c != null)
            {
                c._f5678_(null);
            }

            base.Delete_GObject();
        }

        //! finishes the line being drawn
        public void _f56dc_()
        {
            // Ends drawing of this line: the single-line slot is cleared first, then a line with
            // at most one point is deleted, since it has no segment.
            Dsd.SetSingleLine(null, true);

            if (_f56e8_() <= 1)
            {
                Delete_GObject();
            }
            else
            {
                SetMarked(false);

                if (setDefaultPositionsOnFinish)
                {
                    // Default placement: with 5 points, no = 4, so the end arrow sits on point 4
                    // and the description on segment 4 / 2 = 2, between points 2 and 3.
                    int no = _f56e8_() - 1;
                    SetArrowAtEndPointNo(no);
                    _f5706_(no / 2);
                }
            }
        }

        public DsdLineConnector GetStartPort()
        {
            return connection1;
        }

        /// <summary>
        /// Only the field is set; callers such as OnMouseDown and _f5717_ pair this with _f5678_ on
        /// the connector themselves. _f56e0_ does the same for the end port.
        /// </summary>
        public void _f56de_(DsdLineConnector conn)
        {
            connection1 = conn;
        }

        public DsdLineConnector GetEndPort()
        {
            return connection2;
        }

        public void _f56e0_(DsdLineConnector conn)
        {
            connection2 = conn;
        }

        /// <summary>
        /// Start arrow. This assumes child 0 is a DsdArrowhead, as the constructor creates it.
        /// </summary>
        public DsdArrowhead GetStartArrow()
        {
            return (DsdArrowhead)_f581f_(0);
        }

        /// <summary>
        /// Casts the second object added by the constructor; the cast throws if an object of
        /// another type sits at index 1.
        /// </summary>
        public DsdArrowhead GetEndArrow()
        {
            return (DsdArrowhead)_f581f_(1);
        }

        /// <summary>
        /// Casts the third object added by the constructor, the description textbox.
        /// </summary>
        public _c324_ GetDescription()
        {
            return (_c324_)_f581f_(2);
        }

        /// <summary>
        /// Gives null when the description is null; the cast is direct, so an inner object of
        /// another type throws instead of giving null.
        /// </summary>
        public _c324_ GetAdditionalDescription()
        {
            return (_c324_)GetDescription()?._f581f_(0);
        }

        /// <summary>
        /// Grows the bounds to include one point. With exactly one point stored, that point becomes
        /// X, Y with zero size. Otherwise the bounds only grow: a negative coordinate moves the
        /// origin by that amount and enlarges the size by the same amount, a coordinate past the
        /// size sets the size to it, and anything inside leaves the bounds alone.
        /// </summary>
        public void _f55f0_(double newX, double newY)
        {
            if (_f56e8_() == 1)
            {
                //
                // insert first point
                //
                SetX(newX);
                SetY(newY);

                SetWidth(0.0);
                SetHeight(0.0);
            }
            else
            {
                if (newX < 0)
                {
                    // Example: width 10 and newX = −3 move X to _f45bd_() − 3 and make the width
                    // 13, so the old right edge stays where it was.
                    SetX(_f45bd_() + newX);
                    SetWidth(GetWidth() - newX);
                }
                else if (newX >= GetWidth())
                {
                    SetWidth(newX);
                }

                if (newY < 0)
                {
                    SetY(_f45be_() + newY);
                    SetHeight(GetHeight() - newY);
                }
                else if (newY >= GetHeight())
                {
                    SetHeight(newY);
                }
            }
        }

        /// <summary>
        /// recalculates the bounds and the positions of description, arrows and connections
        /// </summary>
        public void _f55f0_()
        {
            // Once more than 50 calls are nested, further calls return at once without touching
            // any position.
            if (recursionDepth > 50)
            {
                return;
            }

            recursionDepth += 1;

            double newX = 0;
            double newY = 0;

            int no = _f56e8_();

            if (no > 0)
            {
                int attributes = 0;

                // X and Y are zeroed before point 0 is read, and that point then becomes the new X
                // and Y with zero size; each later point widens the box through the two-argument
                // overload.
                SetX(0);
                SetY(0);
                _f56e9_(0, ref newX, ref newY, ref attributes);

                SetX(newX);
                SetY(newY);

                SetWidth(0);
                SetHeight(0);

                for (int i = 1; i < no; i++)
                {
                    _f56e9_(i, ref newX, ref newY, ref attributes);
                    _f55f0_(newX, newY);
                }
            }

            // Placing the arrows, description and connectors needs at least one segment, so a line
            // with fewer than two points only gets its bounds updated.
            if (no > 1)
            {
                double x = 0.0;
                double y = 0.0;

                double pnx = 0.0;
                double pny = 0.0;

                int attributes = 0;

                //
                // set position of description text
                //

                _c324_ gt = GetDescription();

                // _f56e9_ leaves its outputs untouched for a number outside the list, so
                // descriptionPointNo must name a segment start for this blend to use two real
                // points.
                _f56e9_(descriptionPointNo, ref x, ref y, ref attributes);
                _f56e9_(descriptionPointNo + 1, ref pnx, ref pny, ref attributes);

                // Example: points (0, 0) and (100, 40) with relPos 0.5 give (50, 20); relPos 1.0
                // would give the first point.
                newX = descriptionRelPos * x + (1.0 - descriptionRelPos) * pnx;
                newY = descriptionRelPos * y + (1.0 - descriptionRelPos) * pny;

                // Subtracting half the size puts the centre of the textbox, not its corner, on the
                // line.
                newX -= gt.GetWidth() / 2.0;
                newY -= gt.GetHeight() / 2.0;

                gt.SetX(newX);
                gt.SetY(newY);

                //
                // set position of arrows
                //

                DsdArrowhead sa = GetStartArrow();

                double bx1 = 0.0;
                double by1 = 0.0;
                double bx2 = 0.0;
                double by2 = 0.0;

                // The start arrow is positioned whether or not it is shown; its tip is blended
                // between point arrowAtStartPointNo and the next point, and that next point goes
                // to _f583d_ as the other end.
                _f56e9_(arrowAtStartPointNo, ref x, ref y, ref attributes);
                _f56e9_(arrowAtStartPointNo + 1, ref pnx, ref pny, ref attributes);

                newX = arrowAtStartRelPos * x + (1 - arrowAtStartRelPos) * pnx;
                newY = arrowAtStartRelPos * y + (1 - arrowAtStartRelPos) * pny;

                // Only the length and angle are taken from the arrowhead's current corners; the
                // three corner points are recomputed here.
                sa.GetCorners(out _, out _, out _, out _, out _, out _, out double arrowLength, out double arrowAngle);
                // _f583d_ fills bx1, by1, bx2 and by2 from the other segment end, the tip, the
                // length and the angle.
                _f583d_(pnx, pny, newX, newY, arrowLength, arrowAngle, ref bx1, ref by1, ref bx2, ref by2);

                // The arrowhead's box is the bounding box of the tip and the two corners, and the
                // corners are then shifted into that box. Example: tip (10, 5) with corners (2, 1)
                // and (2, 9) gives X 2, Y 1, a size of 8 × 8, and local points (8, 4), (0, 0) and
                // (0, 8).
                double minX = Math.Min(newX, Math.Min(bx1, bx2));
                sa.SetWidth(Math.Max(newX, Math.Max(bx1, bx2)) - minX);
                newX -= minX;
                bx1 -= minX;
                bx2 -= minX;

                double minY = Math.Min(newY, Math.Min(by1, by2));
                sa.SetHeight(Math.Max(newY, Math.Max(by1, by2)) - minY);
                newY -= minY;
                by1 -= minY;
                by2 -= minY;

                sa.SetX(minX);
                sa.SetY(minY);
                sa.SetCorners(newX, newY, bx1, by1, bx2, by2, arrowLength, arrowAngle);

                // The end arrow is placed only when its point number is positive; its segment ends
                // at that point, and point no − 1 is the other end passed to _f583d_.
                if (arrowAtEndPointNo > 0)
                {
                    //
                    // set position of arrow at end
                    //

                    DsdArrowhead ea = GetEndArrow();

                    _f56e9_(arrowAtEndPointNo, ref pnx, ref pny, ref attributes);
                    _f56e9_(arrowAtEndPointNo - 1, ref x, ref y, ref attributes);

                    newX = arrowAtEndRelPos * x + (1 - arrowAtEndRelPos) * pnx;
                    newY = arrowAtEndRelPos * y + (1 - arrowAtEndRelPos) * pny;

                    ea.GetCorners(out _, out _, out _, out _, out _, out _, out arrowLength, out arrowAngle);
                    _f583d_(x, y, newX, newY, arrowLength, arrowAngle, ref bx1, ref by1, ref bx2, ref by2);

                    minX = Math.Min(newX, Math.Min(bx1, bx2));
                    ea.SetWidth(Math.Max(newX, Math.Max(bx1, bx2)) - minX);
                    newX -= minX;
                    bx1 -= minX;
                    bx2 -= minX;

                    minY = Math.Min(newY, Math.Min(by1, by2));
                    ea.SetHeight(Math.Max(newY, Math.Max(by1, by2)) - minY);
                    newY -= minY;
                    by1 -= minY;
                    by2 -= minY;

                    ea.SetX(minX);
                    ea.SetY(minY);
                    ea.SetCorners(newX, newY, bx1, by1, bx2, by2, arrowLength, arrowAngle);
                }

                //
                // set position of all connections in group (dependent or independent)
                //
                int index = 3;

                // By the constructor's order, indices 0 to 2 hold the two arrowheads and the
                // description; every DsdLineConnector after them is centred on the spot named by
                // its own point number and relative position, using the same blend as the
                // description.
                while (index < _f5818_().Count)
                {
                    if (_f5818_()[index] is DsdLineConnector conn)
                    {
                        int no2 = conn.GetConnectionPointNo();

                        double relPos = conn.GetConnectionRelPos();

                        _f56e9_(no2, ref x, ref y, ref attributes);
                        _f56e9_(no2 + 1, ref pnx, ref pny, ref attributes);

                        newX = relPos * x + (1 - relPos) * pnx;
                        newY = relPos * y + (1 - relPos) * pny;

                        newX -= conn.GetWidth() / 2.0;
                        newY -= conn.GetHeight() / 2.0;

                        conn.SetX(newX);
                        conn.SetY(newY);
                    }

                    index++;
                }
            }

            _f5822_();

            // The counter is restored on this path so later calls at the same depth are not
            // blocked.
            recursionDepth -= 1;
        }

        /// <summary>
        /// Appends a point. x and y pass through _f5825_ with the Dsd parent and through
        /// ToStepCoordinates before storage, while the bounds grow with the unconverted x and y.
        /// Nothing else is repositioned, so callers that need that also call _f55f0_().
        /// </summary>
        public void _f56e4_(double x, double y, int attributes)
        {
            double xs = 0.0;
            double ys = 0.0;

            double xm = x;
            double ym = y;

            Dsd dsd = (Dsd)GetSuper();

            _f5825_(ref xm, ref ym, dsd);

            dsd.ToStepCoordinates(xm, ym, ref xs, ref ys);

            // Three entries per point, in this order and of these exact types (double, double,
            // int); _f56e9_ and GetPointAttributes unbox them by exact type, so any other boxed
            // type would throw there.
            pointList.Add(xs);
            pointList.Add(ys);
            pointList.Add(attributes);

            _f55f0_(x, y);

            UpdatePrimitives();
        }

        /// <summary>
        /// Inserts a point before index no. A number at or past the end appends instead, followed
        /// by a full recalculation. Otherwise the spots of the two arrow tips, the description
        /// centre and each connector centre are taken. The point is then inserted, and each spot is
        /// snapped back onto the new polyline to get a fresh segment number and relative position,
        /// so each keeps its place.
        /// </summary>
        public void InsertPoint(int no, double x, double y, int attributes)
        {
            if (no >= _f56e8_())
            {
                _f56e4_(x, y, attributes);

                _f55f0_();
                UpdatePrimitives();
            }
            else
            {
                // From here, no indexes pointList at three entries per point: point 2 starts at
                // entry 6.
                no *= 3;

                double xs = 0.0;
                double ys = 0.0;

                double pnx = 0.0;
                double pny = 0.0;

                int attributes2 = 0;

                //
                // inserting a new point: also recalculate all relative positions of connections, arrow at start and arrow at end
                //

                //
                // remember arrow band start and end before inserting a new point
                //

                //
                // start
                //
                int pointNo = GetArrowAtStartPointNo();
                double relPos = GetArrowAtStartRelPos();

                _f56e9_(pointNo, ref xs, ref ys, ref attributes2);
                _f56e9_(pointNo + 1, ref pnx, ref pny, ref attributes2);

                // Tip positions are truncated to whole numbers before the snap. The line's X and Y
                // are not changed between these reads and the later snaps, since bounds are
                // recalculated only at the end.
                double asx = (int)(relPos * xs + (1 - relPos) * pnx);
                double asy = (int)(relPos * ys + (1 - relPos) * pny);

                //
                // end
                //
                pointNo = GetArrowAtEndPointNo();
                relPos = GetArrowAtEndRelPos();

                // For the end arrow, the point is arrowAtEndPointNo and the other end is the point
                // before it, matching the blend in _f55f0_().
                _f56e9_(pointNo, ref pnx, ref pny, ref attributes2);
                _f56e9_(pointNo - 1, ref xs, ref ys, ref attributes2);

                double aex = (int)(relPos * xs + (1 - relPos) * pnx);
                double aey = (int)(relPos * ys + (1 - relPos) * pny);

                //
                // insert the new point
                //

                double xm = x;
                double ym = y;

                Dsd dsd = (Dsd)GetSuper();

                _f5825_(ref xm, ref ym, dsd);

                dsd.ToStepCoordinates(xm, ym, ref xs, ref ys);

                // Inserting the attributes, then y, then x at the same index leaves them in x, y,
                // attributes order.
                pointList.Insert(no, attributes);
                pointList.Insert(no, ys);
                pointList.Insert(no, xs);

                //
                // set description position
                //

                _c324_ gp = GetDescription();

                // The description centre is rebuilt from its box; _f56f3_ then moves it to the
                // nearest spot on the polyline and reports that spot's segment.
                x = gp._f45bd_() + gp.GetWidth() / 2;
                y = gp._f45be_() + gp.GetHeight() / 2;

                _f56f3_(ref x, ref y, ref pointNo);

                _f56e9_(pointNo, ref xs, ref ys, ref attributes2);
                _f56e9_(pointNo + 1, ref pnx, ref pny, ref attributes2);

                // relPos solves spot = relPos·p[no] + (1 − relPos)·p[no+1] on x, or on y for a
                // vertical segment. Example: segment (0, 0)–(100, 0) with a centre at x 25 gives
                // (25 − 100) / (0 − 100) = 0.75. A segment of zero length leaves relPos at its
                // previous value.
                if (Math.Abs(xs - pnx) > 1e-6)
                {
                    relPos = (x - pnx) / (xs - pnx);
                }
                else if (Math.Abs(ys - pny) > 1e-6)
                {
                    relPos = (y - pny) / (ys - pny);
                }

                _f5706_(pointNo);
                _f5708_(relPos);

                //
                // set start arrow position
                //

                _f56f3_(ref asx, ref asy, ref pointNo);
                _f56e9_(pointNo, ref xs, ref ys, ref attributes2);
                _f56e9_(pointNo + 1, ref pnx, ref pny, ref attributes2);

                if (Math.Abs(xs - pnx) > 1e-6)
                {
                    relPos = (asx - pnx) / (xs - pnx);
                }
                else if (Math.Abs(ys - pny) > 1e-6)
                {
                    relPos = (asy - pny) / (ys - pny);
                }

                // A relPos of 0 would put the start tip on the segment's far point; the floor of
                // 0.05 keeps it just short of that point.
                if (relPos < 0.05)
                {
                    relPos = 0.05;
                }

                SetArrowAtStartPointNo(pointNo);
                SetArrowAtStartRelPos(relPos);

                //
                // set end arrow position
                //

                _f56f3_(ref aex, ref aey, ref pointNo);
                _f56e9_(pointNo, ref xs, ref ys, ref attributes2);
                _f56e9_(pointNo + 1, ref pnx, ref pny, ref attributes2);

                if (Math.Abs(xs - pnx) > 1e-6)
                {
                    relPos = (aex - pnx) / (xs - pnx);
                }
                else if (Math.Abs(ys - pny) > 1e-6)
                {
                    relPos = (aey - pny) / (ys - pny);
                }

                // The end tip's weight on the earlier point is capped at 0.95, so the tip never
                // lands on that earlier point.
                if (relPos > 0.95)
                {
                    relPos = 0.95;
                }

                // The snapped segment starts at pointNo, and the end arrow stores the segment's
                // far point, hence the + 1.
                SetArrowAtEndPointNo(pointNo + 1);
                SetArrowAtEndRelPos(relPos);

                //
                // set positions of connections
                //

                for (int i = 3; i < _f5818_().Count; i++)
                {
                    // Connectors are snapped the same way, but their relPos is not clamped.
                    if (_f5818_()[i] is DsdLineConnector conn)
                    {
                        //
                        // connection line
                        //

                        x = conn._f45bd_() + conn.GetWidth() / 2;
                        y = conn._f45be_() + conn.GetHeight() / 2;

                        _f56f3_(ref x, ref y, ref pointNo);

                        _f56e9_(pointNo, ref xs, ref ys, ref attributes2);
                        _f56e9_(pointNo + 1, ref pnx, ref pny, ref attributes2);

                        if (Math.Abs(xs - pnx) > 1e-6)
                        {
                            relPos = (x - pnx) / (xs - pnx);
                        }
                        else if (Math.Abs(ys - pny) > 1e-6)
                        {
                            relPos = (y - pny) / (ys - pny);
                        }

                        conn.SetConnectionPointNo(pointNo);
                        conn.SetConnectionRelPos(relPos);
                    }
                }

                // Positions are applied only now, after every stored number has been updated.
                _f55f0_();
                UpdatePrimitives();
            }
        }

        /// <summary>
        /// Removes the three entries of a point after a range check, leaving the arrow, description
        /// and connector numbers and the drawing as they are.
        /// </summary>
        public void RemovePointEntries(int no)
        {
            if (pointList == null || no < 0 || no * 3 >= pointList.Count)
            {
                return;
            }

            // Each RemoveAt shifts the rest down, so the same index is removed three times.
            pointList.RemoveAt(no * 3);
            pointList.RemoveAt(no * 3);
            pointList.RemoveAt(no * 3);
        }

        /// <summary>
        /// Removes a point, moves every stored point number above it down by one, then clamps each
        /// to the new last segment. Example: with 4 points, removing point 1 leaves 3, so no2 = 1;
        /// a start arrow on segment 2 becomes 1, and an end arrow on point 3 becomes 2.
        /// </summary>
        public void RemovePoint(int no)
        {
            // Unlike RemovePointEntries, there is no range check here. The caller must pass an existing
            // point.
            pointList.RemoveAt(no * 3);
            pointList.RemoveAt(no * 3);
            pointList.RemoveAt(no * 3);

            // no2 is the start of the last segment; the end arrow stores a segment's far point and
            // may go one higher. OnDeleteKey calls this only with more than two points, so at
            // least one segment remains.
            int no2 = _f56e8_() - 2;

            int no3 = GetArrowAtStartPointNo();
            if (no < no3)
            {
                no3--;
            }
            no3 = Math.Min(no3, no2);
            SetArrowAtStartPointNo(no3);

            no3 = GetArrowAtEndPointNo();
            if (no < no3)
            {
                no3--;
            }
            no3 = Math.Min(no3, no2 + 1);
            SetArrowAtEndPointNo(no3);

            no3 = GetDescriptionSegment();
            if (no < no3)
            {
                no3--;
            }
            no3 = Math.Min(no3, no2);
            _f5706_(no3);

            for (int i = 3; i < _f5818_().Count; i++)
            {
                if (_f5818_()[i] is DsdLineConnector conn)
                {
                    no3 = conn.GetConnectionPointNo();

                    if (no < no3)
                    {
                        no3--;
                    }
                    no3 = Math.Min(no3, no2);
                    conn.SetConnectionPointNo(no3);
                }
            }

            _f55f0_();
            UpdatePrimitives();
        }

        // number of elements in the pointList including invisible points!
        public int _f56e8_()
        {
            // Point count: three entries per point, so 9 entries give 3 points; with no list the
            // count is 0.
            if (pointList != null)
            {
                return pointList.Count / 3;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads point no: the stored step coordinates go through the Dsd parent's
        /// FromStepCoordinates, then _f45bd_() and _f45be_() are subtracted. For a number outside 0
        /// to count − 1 it returns without touching x, y or attributes, so callers keep whatever
        /// those held.
        /// </summary>
        public void _f56e9_(int no, ref double x, ref double y, ref int attributes)
        {
            if (no < 0 || no >= _f56e8_())
            {
                return;
            }

            Dsd dsd = (Dsd)GetSuper();

            no *= 3;

            double xm = (double)pointList[no++];
            double ym = (double)pointList[no++];
            attributes = (int)pointList[no++];

            dsd.FromStepCoordinates(xm, ym, ref x, ref y);

            x -= _f45bd_();
            y -= _f45be_();
        }

        /// <summary>
        /// Replaces only the x of point no: x goes through _f5825_ and ToStepCoordinates with ys
        /// starting at 0.0, and only the resulting step x is stored, so the stored y is kept.
        /// </summary>
        public void SetPointX(int no, double x)
        {
            if (no < 0 || no >= _f56e8_())
            {
                return;
            }

            double xs = 0.0;
            double ys = 0.0;

            Dsd dsd = (Dsd)GetSuper();

            _f5825_(ref x, ref ys, dsd);

            dsd.ToStepCoordinates(x, ys, ref xs, ref ys);

            pointList[no * 3] = xs;

            _f55f0_();
            UpdatePrimitives();
        }

        /// <summary>
        /// Mirror of SetPointX for y; only the step y is written.
        /// </summary>
        public void SetPointY(int no, double y)
        {
            if (no < 0 || no >= _f56e8_())
            {
                return;
            }

            double xs = 0.0;
            double ys = 0.0;

            Dsd dsd = (Dsd)GetSuper();

            _f5825_(ref xs, ref y, dsd);

            dsd.ToStepCoordinates(xs, y, ref xs, ref ys);

            pointList[no * 3 + 1] = ys;

            _f55f0_();
            UpdatePrimitives();
        }

        /// <summary>
        /// Stores x and y as given, with no conversion and no recalculation, so they must already
        /// be step coordinates, as _f5717_ provides. Attributes stay; a number outside the list is
        /// ignored, so the list must already have that many points.
        /// </summary>
        public void StorePoint(int no, double x, double y)
        {
            if (no < 0 || no >= _f56e8_())
            {
                return;
            }

            pointList[no * 3] = x;
            pointList[no * 3 + 1] = y;
        }

        /// <summary>
        /// Replaces the whole attribute word. SetMarked clears one bit with _f5835_ before calling
        /// this, while OnMouseDown passes MARKED alone and drops any other bits.
        /// </summary>
        public void SetPointAttributes(int no, int attributes)
        {
            if (no < 0 || no >= _f56e8_())
            {
                return;
            }

            pointList[no * 3 + 2] = attributes;
        }

        /// <summary>
        /// Gives 0 for a number outside the list.
        /// </summary>
        public int GetPointAttributes(int no)
        {
            if (no < 0 || no >= _f56e8_())
            {
                return 0;
            }

            return (int)pointList[no * 3 + 2];
        }
        /// <summary>
        /// Index of the first point whose attributes carry the MARKED flag, or −1 if no point has
        /// it.
        /// </summary>
        public int FindMarkedPoint()
        {
            int no = -1;

            int n = _f56e8_();

            double x = 0.0;
            double y = 0.0;

            int attributes = 0;

            for (int i = 0; i < n; i++)
            {
                _f56e9_(i, ref x, ref y, ref attributes);
                if (_f5834_(attributes, MARKED))
                {
                    no = i;
                    break;
                }
            }

            return no;
        }

        /// <summary>
        /// Returns the lowest-index point inside a square of half-width radius around (x, y), or
        /// −1. The test is strict on each axis, not a circle: with radius 5, a point at (10, 10)
        /// matches (14, 6) but not (15, 10).
        /// </summary>
        public int FindPointNear(double x, double y, int radius)
        {
            int no = -1;

            int n = _f56e8_();

            double pnx = 0.0;
            double pny = 0.0;

            int attributes = 0;

            for (int i = 0; i < n; i++)
            {
                _f56e9_(i, ref pnx, ref pny, ref attributes);

                if (Math.Abs(x - pnx) < radius && Math.Abs(y - pny) < radius)
                {
                    no = i;
                    break;
                }
            }

            return no;
        }

        /// <summary>
        /// Tests whether (x, y) is within radius of a segment and, on a hit, moves it onto that
        /// segment. Segments run from point i − 1 to point i, and the first hit wins.
        /// </summary>
        public bool SnapToSegment(ref double x, ref double y, int radius)
        {
            bool found = false;

            double xs = 0.0;
            double ys = 0.0;

            // The −1.1 start and the > −1 test below mean no segment is checked until a first
            // point has been read.
            double oldx = -1.1;
            double oldy = -1.1;

            double pnx = 0.0;
            double pny = 0.0;

            int n = _f56e8_();

            int attributes = 0;

            for (int i = 0; i < n; i++)
            {
                _f56e9_(i, ref pnx, ref pny, ref attributes);

                if (oldx > -1)
                {
                    // Intersects the segment's line with a line through (x, y) along the
                    // perpendicular direction (oldy − pny, pnx − oldx), so when r is 1, (xs, ys)
                    // is the foot of the perpendicular.
                    double r = IntersectLinesByDirection(oldx, oldy, oldx - pnx, oldy - pny, x, y, oldy - pny, pnx - oldx, ref xs, ref ys);

                    // A result of −1 counts as a hit at once, without moving x and y and without
                    // the distance check.
                    if (r == -1)
                    {
                        found = true;
                        break;
                    }
                    else if (r == 1)
                    {
                        // Both products stay at or below 1e-3 only when the foot lies between the
                        // two points on each axis. Example: for x from 0 to 100, a foot at 40
                        // gives −40 · 60 = −2400 and passes; a foot at 120 gives −120 · −20 = 2400
                        // and fails.
                        if ((oldx - xs) * (pnx - xs) <= 1e-3 && (oldy - ys) * (pny - ys) <= 1e-3 && Distance(x, y, xs, ys) < radius)
                        {
                            found = true;
                            x = xs;
                            y = ys;
                            break;
                        }
                    }
                }

                oldx = pnx;
                oldy = pny;
            }

            return found;
        }

        /// <summary>
        /// Moves (x, y) to the nearest spot on the polyline and sets segmentNo to the segment
        /// holding it. The candidates are every point and every perpendicular foot that falls
        /// inside its segment, and the smallest distance wins. With no points nothing changes; with
        /// one point the result is that point on segment 0.
        /// </summary>
        public void _f56f3_(ref double x, ref double y, ref int segmentNo)
        {
            double px = -1.0;
            double py = -1.0;

            double pnx = 0.0;
            double pny = 0.0;

            int n = _f56e8_();

            int attributes = 0;

            if (n < 1)
            {
                return;
            }

            // Point 0 seeds the best candidate; px and py then follow the previous point through
            // the loop.
            _f56e9_(0, ref px, ref py, ref attributes);

            double bestd = Distance(x, y, px, py);

            double bestx = px;
            double besty = py;

            segmentNo = 0;

            for (int i = 1; i < n; i++)
            {
                _f56e9_(i, ref pnx, ref pny, ref attributes);

                double xs = x;
                double ys = y;

                double r = IntersectLinesByDirection(px, py, px - pnx, py - pny, x, y, py - pny, pnx - px, ref xs, ref ys);

                // r of −1 with the foot inside the segment keeps (x, y) itself as the answer and
                // ends the search.
                if (r == -1)
                {
                    if ((px - xs) * (pnx - xs) <= 1e-3 && (py - ys) * (pny - ys) <= 1e-3)
                    {
                        bestx = x;
                        besty = y;
                        segmentNo = i - 1;

                        break;
                    }
                }
                else if (r == 1)
                {
                    if ((px - xs) * (pnx - xs) <= 1e-3 && (py - ys) * (pny - ys) <= 1e-3)
                    {
                        double d = Distance(x, y, xs, ys);

                        if (d < bestd)
                        {
                            bestx = xs;
                            besty = ys;
                            bestd = d;
                            segmentNo = i - 1;
                        }
                    }
                }

                px = pnx;
                py = pny;

                // Point i is also a candidate; it is credited to segment i − 1, whose far end it
                // is.
                double d2 = Distance(x, y, pnx, pny);

                if (d2 < bestd)
                {
                    bestx = pnx;
                    besty = pny;
                    bestd = d2;
                    segmentNo = i - 1;
                }
            }

            x = bestx;
            y = besty;
        }

        /// <summary>
        /// Straightens dragged point pointNo against its neighbours: a nearly vertical link snaps x
        /// to the neighbour's x, and a nearly horizontal one snaps y to the neighbour's y. A link
        /// counts as vertical when |dx| &lt; 1 or |dy/dx| &gt; 10, and as horizontal when |dy/dx|
        /// &lt; 0.1.
        /// </summary>
        public void SnapOrthogonal(ref double x, ref double y, int pointNo)
        {
            int n = _f56e8_();

            double px = 0.0;
            double py = 0.0;

            double newX = x;
            double newY = y;

            double pnx = 0.0;
            double pny = 0.0;

            double newDist = 1.0;

            int attributes = 0;

            if (pointNo > 0 && pointNo <= n)
            {
                _f56e9_(pointNo - 1, ref px, ref py, ref attributes);

                // Example: previous point (0, 0) and a drag to (3, 40) give a slope of 13.3, so x
                // becomes 0; a drag to (50, 2) gives 0.04, so y becomes 0. newDist keeps this
                // link's slope for the next test.
                if (Math.Abs(x - px) < 1.0 || (newDist = Math.Abs((py - y) / (px - x))) > 10.0)
                {
                    newX = px;
                }
                else if (newDist < 0.1)
                {
                    newY = py;
                }
            }

            // The link to the next point overrides only when it is more decisive: steeper than the
            // previous link for a vertical snap, flatter for a horizontal one. Without a previous
            // point, newDist stays 1.0.
            if (pointNo + 1 < n)
            {
                _f56e9_(pointNo + 1, ref pnx, ref pny, ref attributes);

                double d;

                if (Math.Abs(x - pnx) < 1.0 || ((d = Math.Abs((pny - y) / (pnx - x))) > 10.0 && d > newDist))
                {
                    newX = pnx;
                }
                else if (d < newDist && d < 0.1)
                {
                    newY = pny;
                }
            }

            x = newX;
            y = newY;
        }

        public bool GetArrowAtStart()
        {
            return arrowAtStartP;
        }

        /// <summary>
        /// Showing the arrow clears its NO_INTERACTION flag and hiding sets it; the position is not
        /// touched, so callers recalculate with _f55f0_().
        /// </summary>
        public void SetArrowAtStart(bool flag)
        {
            arrowAtStartP = flag;

            DsdArrowhead sa = GetStartArrow();

            if (flag)
            {
                sa._f5835_(NO_INTERACTION, false);
            }
            else
            {
                sa._f5835_(NO_INTERACTION, true);
            }
        }

        public int GetArrowAtStartPointNo()
        {
            return arrowAtStartPointNo;
        }

        public void SetArrowAtStartPointNo(int n)
        {
            arrowAtStartPointNo = n;
        }

        public double GetArrowAtStartRelPos()
        {
            return arrowAtStartRelPos;
        }

        public void SetArrowAtStartRelPos(double q)
        {
            arrowAtStartRelPos = q;
        }

        public bool GetArrowAtEnd()
        {
            return arrowAtEndP;
        }

        /// <summary>
        /// Same handling as SetArrowAtStart, for the end arrowhead.
        /// </summary>
        public void SetArrowAtEnd(bool flag)
        {
            arrowAtEndP = flag;

            DsdArrowhead ea = GetEndArrow();

            if (flag)
            {
                ea._f5835_(NO_INTERACTION, false);
            }
            else
            {
                ea._f5835_(NO_INTERACTION, true);
            }
        }

        public int GetArrowAtEndPointNo()
        {
            return arrowAtEndPointNo;
        }

        public void SetArrowAtEndPointNo(int n)
        {
            arrowAtEndPointNo = n;
        }

        public double GetArrowAtEndRelPos()
        {
            return arrowAtEndRelPos;
        }

        public void SetArrowAtEndRelPos(double q)
        {
            arrowAtEndRelPos = q;
        }

        /// <summary>
        /// gets showDescription
        /// </summary>
        /// <returns>bool</returns>
        public bool GetShowDescription()
        {
            return showDescriptionP;
        }

        /// <summary>
        /// sets showDescription
        /// </summary>
        /// <param name="flag">bool value</param>
        public void SetShowDescription(bool flag)
        {
            // Hiding the description also hides the additional text, while showing it leaves the
            // additional flag as it was; the description textbox's NO_INTERACTION is the inverse
            // of the flag.
            showDescriptionP = flag;
            if (!flag)
            {
                SetShowAdditionalDescription(flag);
            }

            GetDescription()?._f5835_(NO_INTERACTION, !flag);
        }
        public bool GetShowAdditionalDescription()
        {
            return showAdditionalDescriptionP;
        }
        /// <summary>
        /// If the description has no _c324_ at its index 0, only the flag is kept.
        /// </summary>
        public void SetShowAdditionalDescription(bool flag)
        {
            showAdditionalDescriptionP = flag;

            _c324_ gs = GetDescription()?._f581f_(0) as _c324_;
            if (gs != null)
            {
                gs._f5835_(NO_INTERACTION, !flag);
            }
        }
        public int GetDescriptionSegment()
        {
            return descriptionPointNo;
        }

        /// <summary>
        /// sets no
        /// </summary>
        /// <param name="n">int value</param>
        public void _f5706_(int n)
        {
            descriptionPointNo = n;
        }

        /// <summary>
        /// gets relPos
        /// </summary>
        /// <returns>double</returns>
        public double GetDescriptionPosition()
        {
            return descriptionRelPos;
        }

        /// <summary>
        /// sets relPos
        /// </summary>
        /// <param name="q">double value</param>
        public void _f5708_(double q)
        {
            descriptionRelPos = q;
        }

        public Color _f56cd_()
        {
            return color;
        }

        public void SetColor(Color c)
        {
            color = c;
        }

        /// <summary>
        /// Rebuilds the drawing: _f37e3_ runs first, and nothing more is drawn while the line
        /// carries NO_INTERACTION. Segments are drawn before point boxes, so the boxes sit on top.
        /// </summary>
        public override void UpdatePrimitives()
        {
            _f37e3_();

            if (_f5834_(NO_INTERACTION))
            {
                return;
            }

            double oldX = -1.0;
            double oldY = -1.0;

            double xs = 0.0;
            double ys = 0.0;

            int n = _f56e8_();

            int attributes = 0;

            int pointno;

            for (pointno = 0; pointno < n; pointno++)
            {
                _f56e9_(pointno, ref xs, ref ys, ref attributes);

                // The first point only primes oldX and oldY; each later point draws the segment
                // from the previous one.
                if (oldX > -1)
                {
                    DashStyle dash = GetDashStyle(GetAttributes());

                    // A marked line draws a segment 3 wide in Dsd._f5576_ unless that segment's
                    // end point carries SELECTED in its attributes; such segments, and every
                    // segment of an unmarked line, use the line colour at width 1.
                    if (IsMarked() && !_f5834_(attributes, SELECTED))
                    {
                        AddLine(oldX, oldY, xs, ys, dash, Dsd._f5576_, 3);
                    }
                    else
                    {
                        AddLine(oldX, oldY, xs, ys, dash, color, 1);
                    }
                }

                oldX = xs;
                oldY = ys;
            }

            // mark the points
            for (pointno = 0; pointno < n; pointno++)
            {
                _f56e9_(pointno, ref xs, ref ys, ref attributes);
                // White 8 × 8 boxes go on every point when the line is marked without SELECTED, or
                // in Dsd modes 4 and 5.
                if (IsMarked() && !_f5834_(GetAttributes(), SELECTED) || Dsd.GetMode() == 5 ||
                    Dsd.GetMode() == 4)
                {
                    _f36e2_(xs - 4, ys - 4, xs + 4, ys + 4, DashStyle.Solid, Color.Black, Color.FromArgb(255, 255, 255), 1);
                }

                // A point carrying MARKED is boxed again with a Dsd._f5576_ fill, drawn after the
                // white box so it shows on top.
                if (_f5834_(attributes, MARKED))
                {
                    _f36e2_(xs - 4, ys - 4, xs + 4, ys + 4, DashStyle.Solid, Color.Black, Dsd._f5576_, 1);
                }
            }
        }

        /// <summary>
        /// Unmarking also clears SELECTED on the line and MARKED on every point, redrawing only if
        /// some point changed; base.SetMarked runs in both cases.
        /// </summary>
        public override void SetMarked(bool flag)
        {
            if (!flag)
            {
                double xs = 0;

                int n = _f56e8_();

                int attributes = 0;

                bool needsRedraw = false;

                _f5835_(SELECTED, false);

                for (int pointno = 0; pointno < n; pointno++)
                {
                    // Only the attributes are needed, so xs takes both coordinates.
                    _f56e9_(pointno, ref xs, ref xs, ref attributes);
                    if (_f5834_(attributes, MARKED))
                    {
                        needsRedraw = true;

                        GraphicObject._f5835_(ref attributes, MARKED, false);
                        SetPointAttributes(pointno, attributes);
                    }
                }

                if (needsRedraw)
                {
                    UpdatePrimitives();
                }
            }

            base.SetMarked(flag);
        }

        /// <summary>
        /// onMouseDown Dsd
        /// </summary>
        /// <returns>1, wenn Ereignis optisch dargestellt werden soll, sonst 0</returns>
        public override int OnMouseDown(double x, double y)
        {
            // Each press resets the shared nesting counter of _f55f0_().
            recursionDepth = 0;

            bool found = _f5814_(x, y); // does (x/y) hit the object?

            int result;

            int no;

            if (found)
            {
                int n = FindPointNear(x, y, 5);

                no = n;

                // In mode 0, a press within 5 of a point selects that point, unless it is an end
                // tied to a port: the first point with a start port, or the last with an end port,
                // is left to the rest of the handler.
                if (n != -1 && Dsd.GetMode() == 0 && no >= 0)
                {
                    if ((no != 0 || GetStartPort() == null) && (no != _f56e8_() - 1 || GetEndPort() == null))
                    {
                        _f5824_(ref x, ref y);
                        GraphicObject._f5831_(this, x, y);

                        _f5836_();

                        // The point's attributes become MARKED alone; with SELECTED set on the
                        // line, OnDeleteKey removes the MARKED point instead of the line.
                        SetPointAttributes(no, MARKED);

                        SetMarked(true);
                        _f5835_(SELECTED, true);

                        UpdatePrimitives();

                        result = 1;

                        return result;
                    }
                }
            }

            // Anything the base handler takes ends processing here.
            result = base.OnMouseDown(x, y);

            if (result != 0)
            {
                return result;
            }

            if (!found)
            {
                return 0;
            }

            // Any press that gets past the base handler stops _f56dc_ from resetting the arrow and
            // description positions.
            setDefaultPositionsOnFinish = false;

            // SnapToSegment moves (x, y) onto the line, so the point search and every branch below
            // use the snapped position.
            bool foundpoint = SnapToSegment(ref x, ref y, 5); // does (x/y) hit line?
            no = FindPointNear(x, y, 5); // does (x/y) hit a point?

            // In mode 0, a press on a segment marks the whole line without marking a point.
            if (Dsd.GetMode() == 0 & foundpoint)
            {
                if ((no != 0 || GetStartPort() == null) && (no != _f56e8_() - 1 || GetEndPort() == null))
                {
                    result = 1;

                    _f5836_();
                    SetMarked(true);

                    UpdatePrimitives();

                    return result;
                }
            }

            // In mode 4 while dragging, a MARKED point is inserted after the nearest segment's
            // start: _f56f3_ sets no to that segment, and no + 1 places the point between its two
            // ends.
            if (Dsd.GetMode() == 4 & foundpoint && GraphicObject.IsDragging())
            {
                result = 1;

                _f56f3_(ref x, ref y, ref no);

                _f5836_();

                SetMarked(true);
                InsertPoint(no + 1, x, y, MARKED);

                Dsd.SaveUndoCopy();
            }
            else if (Dsd.GetMode() == 4 && Dsd.GetSingleLine() == null && (no == 0 && GetStartPort() == null || no == _f56e8_() - 1 && GetEndPort() == null))
            {
                // Reached in mode 4 with no line in progress and a press on a free first or last
                // point: that point is marked and this line becomes the line in progress, with the
                // flag telling which end it is.
                result = 1;

                int attributes = 0;
                _f5835_(ref attributes, MARKED, true);

                if (no == 0)
                {
                    SetPointAttributes(0, attributes);
                    Dsd.SetSingleLine(this, false);
                }
                else
                {
                    SetPointAttributes(_f56e8_() - 1, attributes);
                    Dsd.SetSingleLine(this, true);
                }
            }
            else if (Dsd.GetMode() == 4 & foundpoint && Dsd.GetSingleLine() == null && (no != 0 || GetStartPort() == null) && (no != _f56e8_() - 1 || GetEndPort() == null))
            {
                // In mode 4, a press on a segment with no line in progress starts a branch: a
                // connector is added to this line at the pressed spot, and a new line is started
                // from it.
                result = 1;
                DsdLineConnector conn1 = new DsdLineConnector();
                conn1.SetX(x - conn1.GetWidth() / 2);
                conn1.SetY(y - conn1.GetHeight() / 2);
                conn1.SetConnectedWithStartPoint(true);
                conn1.UpdatePrimitives();

                _f581a_(conn1);

                double xs = 0.0;
                double ys = 0.0;
                double pnx = 0.0;
                double pny = 0.0;
                int segmentNo = 0;
                int attributes2 = 0;
                double relPos = 0.5;

                // The same snap and relPos formula as InsertPoint fix the connector to a segment,
                // so _f55f0_() keeps it on the line later; relPos stays 0.5 for a zero-length
                // segment.
                _f56f3_(ref x, ref y, ref segmentNo);
                _f56e9_(segmentNo, ref xs, ref ys, ref attributes2);
                _f56e9_(segmentNo + 1, ref pnx, ref pny, ref attributes2);
                if (Math.Abs(xs - pnx) > 1e-6)
                {
                    relPos = (x - pnx) / (xs - pnx);
                }
                else if (Math.Abs(ys - pny) > 1e-6)
                {
                    relPos = (y - pny) / (ys - pny);
                }

                conn1.SetConnectionPointNo(segmentNo);
                conn1.SetConnectionRelPos(relPos);

                // The new line is built with its default objects and becomes the line in progress,
                // passed with true, the same flag the free-end branch uses for a line's last
                // point.
                DsdSignalLine line2 = new DsdSignalLine(true);
                Dsd.GetCurrent()._f581b_(line2, 0);

                Dsd.SetSingleLine(line2, true);

                conn1._f5678_(line2);

                _f5836_();
                line2.SetMarked(true);

                // The press point is passed through _f5825_ toward the new line before becoming
                // its first point, marked MARKED.
                _f5825_(ref x, ref y, line2);
                line2._f56e4_(x, y, MARKED);
                line2._f56de_(conn1);

                Dsd.SaveUndoCopy();
            }
            else if (Dsd.GetMode() == 4 & foundpoint && Dsd.GetSingleLine() != null && Dsd.GetSingleLine() != this && (no != 0 || GetStartPort() == null) && (no != _f56e8_() - 1 || GetEndPort() == null))
            {
                // In mode 4, a press on a segment while another line is in progress ends that line
                // here: a connector on this line becomes its end port, its last point is added at
                // the press, and _f56dc_ finishes it.
                result = 1;
                DsdLineConnector conn2 = new DsdLineConnector();
                conn2.SetX(x - conn2.GetWidth() / 2);
                conn2.SetY(y - conn2.GetHeight() / 2);
                conn2.SetConnectedWithStartPoint(false);
                conn2.UpdatePrimitives();

                _f581a_(conn2);


                double xs = 0.0;
                double ys = 0.0;
                double pnx = 0.0;
                double pny = 0.0;
                int segmentNo = 0;
                int attributes2 = 0;
                double relPos = 0.5;

                _f56f3_(ref x, ref y, ref segmentNo);
                _f56e9_(segmentNo, ref xs, ref ys, ref attributes2);
                _f56e9_(segmentNo + 1, ref pnx, ref pny, ref attributes2);
                if (Math.Abs(xs - pnx) > 1e-6)
                {
                    relPos = (x - pnx) / (xs - pnx);
                }
                else if (Math.Abs(ys - pny) > 1e-6)
                {
                    relPos = (y - pny) / (ys - pny);
                }

                conn2.SetConnectionPointNo(segmentNo);
                conn2.SetConnectionRelPos(relPos);

                DsdSignalLine line2 = Dsd.GetSingleLine();

                conn2._f5678_(line2);

                _f5825_(ref x, ref y, line2);

                line2._f56e4_(x, y, 0);
                line2._f56e0_(conn2);

                line2._f56dc_();

                _f5836_();

                Dsd.SaveUndoCopy();
            }

            return result;
        }

        /// <summary>
        /// onMouseUp
        /// </summary>
        /// <returns>1, wenn Ereignis optisch dargestellt werden soll, sonst 0</returns>
        public override int OnMouseUp(double x, double y)
        {
            // A release does its own work only when the base handler returns 0 and the release
            // hits this line.
            int result = base.OnMouseUp(x, y);

            if (result != 0)
            {
                return result;
            }

            if (result == 0 && !_f5814_(x, y))
            {
                return 0;
            }

            GraphicObject._f5832_(out var poGB, out _, out _);

            // A release on this line in mode 4, when _f5832_ reports a DiagramSignal and a line is
            // in progress, routes that line from the signal's connection point to the release spot
            // with four points and then ends it on a new connector here.
            if (poGB is DiagramSignal && Dsd.GetSingleLine() != null)
            {
                if (SnapToSegment(ref x, ref y, 5) && Dsd.GetMode() == 4)
                {
                    _f5831_(null, -1, -1);

                    result = 1;

                    DiagramSignal conn = poGB as DiagramSignal;

                    DsdSignalLine line = Dsd.GetSingleLine();

                    double connX = conn.GetXConn();
                    double connY = conn.GetYConn();

                    conn._f5825_(ref connX, ref connY, this);

                    double startX = x;
                    double startY = y;
                    double endX = connX;

                    // The bend sits half the horizontal gap above the release point, truncated;
                    // both signs give endY = startY − |connX − startX| / 2. Example: start (100,
                    // 200) and signal (40, 100) give endY 170, which is not below 100, so the
                    // route is (40, 100), (40, 135), (40, 170), (100, 200).
                    double endY = startY + (int)(((connX < startX ? 0.5 : -0.5) * (connX - startX)));

                    double centerX, centerY;

                    // When the bend's y is smaller than the signal's, midpoints are used instead.
                    // Example: start (100, 200) and signal (40, 190) give endY 170 < 190, so the
                    // mid is (70, 195), the centre (70, 192.5) and the bend (70, 197.5).
                    if (endY < connY)
                    {
                        double midX = (connX + startX) / 2;
                        double midY = (connY + startY) / 2;

                        centerX = midX;
                        endX = midX;
                        centerY = (connY + midY) / 2;
                        endY = (startY + midY) / 2;
                    }
                    else
                    {
                        centerY = (connY + endY) / 2;
                        centerX = connX;
                    }

                    // Points are appended in route order, from the signal's point to the release
                    // spot, each passed through _f5825_ toward the line in progress.
                    _f5825_(ref connX, ref connY, line);
                    line._f56e4_(connX, connY, 0);

                    _f5825_(ref centerX, ref centerY, line);
                    line._f56e4_(centerX, centerY, 0);

                    _f5825_(ref endX, ref endY, line);
                    line._f56e4_(endX, endY, 0);

                    _f5825_(ref startX, ref startY, line);
                    line._f56e4_(startX, startY, 0);



                    // The closing connector is built as in OnMouseDown's ending branch, at the
                    // release spot that SnapToSegment already moved onto this line.
                    DsdLineConnector conn2 = new DsdLineConnector();
                    conn2.SetX(x - conn2.GetWidth() / 2);
                    conn2.SetY(y - conn2.GetHeight() / 2);
                    conn2.SetConnectedWithStartPoint(false);
                    conn2.UpdatePrimitives();

                    _f581a_(conn2);

                    double xs = 0.0;
                    double ys = 0.0;
                    double pnx = 0.0;
                    double pny = 0.0;
                    int segmentNo = 0;
                    int attributes2 = 0;
                    double relPos = 0.5;

                    _f56f3_(ref x, ref y, ref segmentNo);
                    _f56e9_(segmentNo, ref xs, ref ys, ref attributes2);
                    _f56e9_(segmentNo + 1, ref pnx, ref pny, ref attributes2);
                    if (Math.Abs(xs - pnx) > 1e-6)
                    {
                        relPos = (x - pnx) / (xs - pnx);
                    }
                    else if (Math.Abs(ys - pny) > 1e-6)
                    {
                        relPos = (y - pny) / (ys - pny);
                    }

                    conn2.SetConnectionPointNo(segmentNo);
                    conn2.SetConnectionRelPos(relPos);

                    conn2._f5678_(line);
                    line._f56e0_(conn2);

                    // Finishing clears the single-line slot, and with the default flag it also
                    // places the end arrow and the description.
                    line._f56dc_();

                    _f5836_();

                    Dsd.SaveUndoCopy();
                }
            }

            return result;
        }

        /// <summary>
        /// onMouseDoubleClick
        /// </summary>
        /// <returns>1, wenn Ereignis optisch dargestellt werden soll, sonst 0</returns>
        public override int OnMouseDoubleClick(double x, double y)
        {
            // Only mode 0 opens the settings dialog.
            if (Dsd.GetMode() != 0)
            {
                return 0;
            }

            int result = base.OnMouseDoubleClick(x, y);

            if (result != 0)
            {
                return result;
            }

            if (!_f5814_(x, y))
            {
                return 0;
            }

            // The point search uses radius 10 and runs before the snap moves (x, y).
            int no = FindPointNear(x, y, 10); // does (x/y) hit a point?

            if (SnapToSegment(ref x, ref y, 5)) // does (x/y) hit line?
            {
                // A double-click on a segment, other than on an end tied to a port, opens the
                // dialog with the current settings.
                if ((no != 0 || GetStartPort() == null) && (no != _f56e8_() - 1 || GetEndPort() == null))
                {
                    // open parameter form
                    bool arrowAtStartP = GetArrowAtStart();
                    bool arrowAtEndP = GetArrowAtEnd();
                    bool showDescriptionP = GetShowDescription();
                    bool showAdditionalDescriptionP = GetShowAdditionalDescription();
                    Color color = _f56cd_();
                    DashStyle lineStyle = StringToLineStyle();

                    // Settings are applied only on OK, followed by _f55f0_() and an undo copy; the
                    // handler reports 1 either way.
                    using (_c32b_ f = new _c32b_(arrowAtStartP, arrowAtEndP, showDescriptionP, showAdditionalDescriptionP, color, lineStyle, Dsd.openHelp))
                    {
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            SetArrowAtStart(f._f57c1_);
                            SetArrowAtEnd(f._f57c2_);
                            SetShowDescription(f.ShowDescription);
                            SetShowAdditionalDescription(f._f57c3_);
                            SetColor(f.LineColor);
                            SetLineStyle(f.LineStyle);

                            _f55f0_();

                            Dsd.SaveUndoCopy();
                        }
                    }

                    result = 1;
                }
            }

            return result;
        }

        /// <summary>
        /// onMouseMove
        /// </summary>
        /// <returns>1, wenn Ereignis optisch dargestellt werden soll, sonst 0</returns>
        public override int OnMouseMove(double x, double y)
        {
            // Draws drag feedback and sets the cursor; anything the base handler takes ends
            // processing.
            int result = base.OnMouseMove(x, y);

            if (result != 0)
            {
                return result;
            }


            double px = 0.0;
            double py = 0.0;

            GraphicObject._f5832_(out var poGB, out double downX, out double downY);

            // A drag from a DiagramSignal whose _f2d63_() is this line's start port redraws the
            // line.
            if (poGB is DiagramSignal && (poGB as DiagramSignal) != null)
            {
                if (GetStartPort() != null && GetStartPort() == ((DiagramSignal)poGB)._f2d63_())
                {
                    UpdatePrimitives();
                }
            }

            int no;

            // A mode 0 drag that began on this line: the press position, passed through
            // _f5823_()._f5825_ toward this line, picks the point being dragged.
            if (poGB == this && Dsd.GetMode() == 0)
            {
                px = downX;
                py = downY;

                _f5823_()._f5825_(ref px, ref py, this);

                no = FindPointNear(px, py, 5); // do (px/py) hit a point?

                if (no >= 0)
                {
                    if ((no != 0 || GetStartPort() == null) && (no != _f56e8_() - 1 || GetEndPort() == null))
                    {
                        GraphicObject.ClearObjectGroup();
                        result = 1;

                        int attributes = 0;

                        // While moving, the point is straightened against its neighbours before
                        // the preview is drawn.
                        if (GraphicObject.IsMoving())
                        {
                            SnapOrthogonal(ref x, ref y, no);
                        }

                        // The preview goes through _f584e_() with coordinates passed through
                        // _f5825_ toward Dsd.GetCurrent(): dotted links to each neighbour and an 8
                        // × 8 box at the pointer.
                        _f5825_(ref x, ref y, Dsd.GetCurrent());

                        if (no > 0)
                        {
                            _f56e9_(no - 1, ref px, ref py, ref attributes);

                            _f5825_(ref px, ref py, Dsd.GetCurrent());

                            GraphicObject._f584e_().AddLine(px, py, x, y, DashStyle.Dot, Color.Black, 1);
                        }

                        if (no + 1 < _f56e8_())
                        {
                            _f56e9_(no + 1, ref px, ref py, ref attributes);

                            _f5825_(ref px, ref py, Dsd.GetCurrent());

                            GraphicObject._f584e_().AddLine(px, py, x, y, DashStyle.Dot, Color.Black, 1);
                        }

                        double d = 4;

                        GraphicObject._f584e_()._f36e2_(x - d, y - d, x + d, y + d, DashStyle.Solid, Color.Black, Color.FromArgb(255, 255, 255), 1);
                    }
                }
            }

            if (result == 0 && !_f5814_(x, y))
            {
                return 0;
            }

            DsdSignalLine lineOld2 = Dsd.GetSingleLine(out var isNextPoint);

            bool foundpoint = SnapToSegment(ref x, ref y, 5); // do (x/y) hit line?

            // A mode 4 drag over a segment shows only a box where a point would be inserted.
            if (Dsd.GetMode() == 4 & foundpoint && GraphicObject.IsDragging())
            {
                result = 1;

                double d = 4;

                GraphicObject.ClearObjectGroup();

                _f5825_(ref x, ref y, Dsd.GetCurrent());

                GraphicObject._f584e_()._f36e2_(x - d, y - d, x + d, y + d, DashStyle.Solid, Color.Black, Color.FromArgb(255, 255, 255), 1);
            }
            else if (foundpoint && Dsd.GetMode() == 4 && Dsd.GetSingleLine() != this)
            {
                // Hovering in mode 4 over a line other than the one in progress, with no object or
                // a DsdNode from _f5832_, switches to cursor mode 7 and previews the join.
                if (poGB == null || poGB is DsdNode)
                {
                    result = 1;

                    GraphicObject.ClearObjectGroup();

                    Dsd.SetCursorMode(7);

                    no = 0;

                    px = x;
                    py = y;

                    // The preview ends at the nearest spot on this line, passed through _f5825_
                    // toward Dsd.GetCurrent().
                    _f56f3_(ref px, ref py, ref no);
                    _f5825_(ref px, ref py, Dsd.GetCurrent());

                    if (poGB != null && poGB is DiagramSignal && poGB as DiagramSignal != null)
                    {
                        DiagramSignal line = poGB as DiagramSignal;

                        double endX = px;

                        double endY = py;

                        px = line.GetXConn();
                        py = line.GetYConn();
                        line._f5825_(ref px, ref py, Dsd.GetCurrent());

                        double bendX = px;
                        // Same three-link route as OnMouseUp, except that the half-gap offset is
                        // not truncated here.
                        double bendY = endY + (px < endX ? 0.5 : -0.5) * (px - endX);
                        double centerX;
                        double centerY;

                        if (bendY < py)
                        {
                            double midX = (px + endX) / 2;
                            double midY = (py + endY) / 2;

                            centerX = midX;
                            bendX = midX;

                            centerY = (py + midY) / 2;
                            bendY = (endY + midY) / 2;
                        }
                        else
                        {
                            centerY = (py + bendY) / 2;
                            centerX = px;
                        }

                        GraphicObject._f584e_().AddLine(px, py, centerX, centerY, DashStyle.Dot, Color.Black, 1);
                        GraphicObject._f584e_().AddLine(centerX, centerY, bendX, bendY, DashStyle.Dot, Color.Black, 1);
                        GraphicObject._f584e_().AddLine(bendX, bendY, endX, endY, DashStyle.Dot, Color.Black, 1);
                    }
                    else if (lineOld2 != null)
                    {
                        double startX = 0.0;
                        double startY = 0.0;
                        int attributes = 0;

                        // Otherwise a single dotted line is drawn to the nearest spot here,
                        // starting from the in-progress line's last point when isNextPoint is true
                        // and from its first point otherwise.
                        lineOld2._f56e9_(isNextPoint ? lineOld2._f56e8_() - 1 : 0, ref startX, ref startY, ref attributes);
                        lineOld2._f5825_(ref startX, ref startY, Dsd.GetCurrent());

                        GraphicObject._f584e_().AddLine(startX, startY, px, py, DashStyle.Dot, Color.Black, 1);
                    }
                }
            }
            else if (poGB == null && foundpoint && Dsd.GetMode() == 0)
            {
                // In mode 0 with no object from _f5832_, hovering over a segment sets cursor mode
                // 0.
                result = 1;
                Dsd.SetCursorMode(0);
            }

            return result;
        }

        /// <summary>
        /// onDeleteKey
        /// </summary>
        /// <returns>1, wenn Ereignis optisch dargestellt werden soll, sonst 0</returns>
        public override int OnDeleteKey()
        {
            // Delete on a marked line: with SELECTED set, the MARKED point is removed while more
            // than two points exist, and otherwise the whole line goes; without SELECTED the line
            // is deleted. An undo copy follows each change, and the base result is returned.
            int result = base.OnDeleteKey();

            if (result != 0)
            {
                return result;
            }

            if (IsMarked())
            {
                if (_f5834_(SELECTED))
                {
                    if (_f56e8_() > 2)
                    {
                        int no = FindMarkedPoint();

                        // If no point carries MARKED, nothing is removed.
                        if (no > -1)
                        {
                            RemovePoint(no);
                            Dsd.SaveUndoCopy();
                        }
                    }
                    else
                    {
                        Delete_GObject();
                        Dsd.SaveUndoCopy();
                    }
                }
                else
                {
                    Delete_GObject();
                    Dsd.SaveUndoCopy();
                }
            }

            return result;
        }

        /// <summary>
        /// reads the parameters of the object from file
        /// </summary>
        /// <returns>true, if successful, else false</returns>
        public override bool _f5615_(string[] lines, ref int pos, Dictionary<int, GraphicObject> objectOfId)
        {
            // Reads a fixed sequence of key and value lines after the base part. Each key must
            // come in this order, and a different key or a missing value returns false at that
            // point, leaving the fields read so far set.
            if (!_f5849_(lines, ref pos, objectOfId))
            {
                return false;
            }

            string line = GraphicObject._f5844_(lines, ref pos);

            string value;

            if (line == "arrowAtStartP" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                // Any non-zero number counts as true.
                int num = GraphicObject._f550d_(value, 1);
                arrowAtStartP = num != 0;
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "arrowAtStartPointNo" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                arrowAtStartPointNo = GraphicObject._f550d_(value, 1);
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "arrowAtStartRelPos" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                arrowAtStartRelPos = GraphicObject._f5855_(value, 1);
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "arrowAtEndP" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                int num = GraphicObject._f550d_(value, 1);
                arrowAtEndP = num != 0;
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "arrowAtEndPointNo" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                arrowAtEndPointNo = GraphicObject._f550d_(value, 1);
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "arrowAtEndRelPos" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                arrowAtEndRelPos = GraphicObject._f5855_(value, 1);
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "showDescriptionP" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                int num = GraphicObject._f550d_(value, 1);
                showDescriptionP = num != 0;
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "descriptionPointNo" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                descriptionPointNo = GraphicObject._f550d_(value, 1);
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "descriptionRelPos" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                descriptionRelPos = GraphicObject._f5855_(value, 1);
            }
            else
            {
                return false;
            }

            // connections

            line = GraphicObject._f5844_(lines, ref pos);

            // A positive id creates a DsdLineConnector holding only that id; zero or a negative id
            // leaves connection1 as it was.
            if (line == "connection1" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                int connectionId1 = GraphicObject._f550d_(value, 1);

                if (connectionId1 > 0)
                {
                    connection1 = new DsdLineConnector();
                    connection1.id = connectionId1;
                }
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "connection2" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                int connectionId2 = GraphicObject._f550d_(value, 1);

                if (connectionId2 > 0)
                {
                    connection2 = new DsdLineConnector();
                    connection2.id = connectionId2;
                }
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "pointList" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                // A non-zero flag starts an empty point list that the array below fills; a zero
                // flag leaves pointList as it was and skips the array if the list is null.
                if (GraphicObject._f550d_(value, 1) != 0)
                {
                    pointList = new List<object>();
                }
            }
            else
            {
                return false;
            }

            line = GraphicObject._f5844_(lines, ref pos);

            if (line == "color" && (value = GraphicObject._f5844_(lines, ref pos)) != null)
            {
                int litColor = GraphicObject._f550d_(value, 1);

                // The colour is read as an integer and mapped by ConvertLegacyColor, unlike Read,
                // which uses Color.FromArgb.
                color = GraphicObject.ConvertLegacyColor(litColor);
            }
            else
            {
                return false;
            }

            if (pointList != null)
            {
                line = GraphicObject._f5844_(lines, ref pos);

                // A missing array key also sets id to −1 before returning false.
                if (line == null || line != "pointListArray")
                {
                    id = -1;
                    return false;
                }

                byte[] pointlist = GraphicObject.ReadByteArray(lines, ref pos);

                if (pointlist == null || pointlist.Length % sizeof(double) * 3 != 0)
                {
                    return false;
                }

                int index = 0;

                // Each point is a 24-byte record: x as a double, y as a double, and the attributes
                // as an int in the first 4 bytes of an 8-byte slot, hence the step of
                // sizeof(double) after ToInt32. Example: 2 points take 48 bytes.
                while (index < pointlist.Length)
                {
                    double xs = BitConverter.ToDouble(pointlist, index);
                    index += sizeof(double);
                    pointList.Add(xs);

                    xs = BitConverter.ToDouble(pointlist, index);
                    index += sizeof(double);
                    pointList.Add(xs);

                    int attributes = BitConverter.ToInt32(pointlist, index);
                    index += sizeof(double);
                    pointList.Add(attributes);
                }
            }

            return true;
        }
        /// <summary>
        /// Loads the line from an XML element. Flags go through their setters, so the arrowheads
        /// and textboxes get matching NO_INTERACTION states, and a flag is true only when its text
        /// is "true" in any letter case. The point list gets point-count entries of (0.0, 0.0, 0),
        /// which _f5717_ fills through StorePoint. Returns 0 on every path.
        /// </summary>
        public int Read(XElement node)
        {
            base.Read(node);

            //
            // connections are created in the main program
            //

            id = GraphicObject._f550d_(node.Attribute("id")?.Value, -1);

            string value = node.Attribute("color")?.Value;
            if (!string.IsNullOrWhiteSpace(value))
            {
                int litColor = GraphicObject._f550d_(value, color.ToArgb());
                color = Color.FromArgb(litColor);
            }
            descriptionPointNo = GraphicObject._f550d_(node.Attribute("description-point")?.Value, 0);
            descriptionRelPos = GraphicObject._f5855_(node.Attribute("description-rel-pos")?.Value, 0.5);
            value = node.Attribute("show-description")?.Value;
            // SetShowDescription runs before SetShowAdditionalDescription, because hiding the
            // description afterwards would clear the additional flag.
            SetShowDescription(!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true");
            value = node.Attribute("show-additional-description")?.Value;
            SetShowAdditionalDescription(!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true");

            value = node.Attribute("show-start-arrow")?.Value;
            SetArrowAtStart(!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true");
            arrowAtStartPointNo = GraphicObject._f550d_(node.Attribute("start-arrow-point")?.Value, 0);
            arrowAtStartRelPos = GraphicObject._f5855_(node.Attribute("start-arrow-rel-pos")?.Value, 0d);

            value = node.Attribute("show-end-arrow")?.Value;
            SetArrowAtEnd(!string.IsNullOrWhiteSpace(value) && value.ToLower() == "true");
            arrowAtEndPointNo = GraphicObject._f550d_(node.Attribute("end-arrow-point")?.Value, 0);
            arrowAtEndRelPos = GraphicObject._f5855_(node.Attribute("end-arrow-rel-pos")?.Value, 0d);
            value = node.Attribute("dash-style")?.Value;
            if (!string.IsNullOrWhiteSpace(value))
            {
                SetLineStyle(GraphicObject.DashStyleFromString(value));
            }

            int pointCount = GraphicObject._f550d_(node.Attribute("point-count")?.Value, 0);
            pointList = new List<object>();
            for (int i = 0; i < pointCount; i++)
            {
                pointList.Add(0d);
                pointList.Add(0d);
                pointList.Add(0);
            }


            var children = node.Elements();
            // Without child elements, the textboxes keep their defaults.
            if (children == null || children.Count() < 1)
            {
                return 0;
            }

            XElement descriptionNode = null, additionalDescriptionNode = null;

            // The first child named textbox is the description; its last textbox child, if any, is
            // the additional description.
            foreach (var child in children)
            {
                if (child.Name == "textbox")
                {
                    descriptionNode = child;
                    break;
                }
            }

            children = descriptionNode?.Elements();
            if (children != null && children.Count() > 0)
            {
                foreach (var child in children)
                {
                    if (child.Name == "textbox")
                    {
                        additionalDescriptionNode = child;
                    }
                }
            }

            if (descriptionNode != null)
            {
                GetDescription()?.Read(descriptionNode);
            }

            if (additionalDescriptionNode != null)
            {
                GetAdditionalDescription()?.Read(additionalDescriptionNode);
            }

            return 0;
        }

        /// <summary>
        /// Writes the line's settings as attributes. Coordinates are not written here, only
        /// point-count, and _f5717_ fills the points on load. Arrowheads and textboxes are written
        /// as child elements only while shown, with the textboxes nested the way Read looks for
        /// them.
        /// </summary>
        public override void _f5610_(XElement node)
        {
            base._f5610_(node);

            node.Add(new XAttribute("id", id.ToString()));
            node.Add(new XAttribute("show-description", showDescriptionP ? true.ToString() : false.ToString()));
            node.Add(new XAttribute("show-additional-description", showAdditionalDescriptionP ? true.ToString() : false.ToString()));

            node.Add(new XAttribute("description-rel-pos", Double2String(descriptionRelPos)));
            node.Add(new XAttribute("description-point", descriptionPointNo.ToString()));

            node.Add(new XAttribute("show-start-arrow", arrowAtStartP ? true.ToString() : false.ToString()));
            node.Add(new XAttribute("start-arrow-rel-pos", Double2String(arrowAtStartRelPos)));
            node.Add(new XAttribute("start-arrow-point", arrowAtStartPointNo.ToString()));

            node.Add(new XAttribute("show-end-arrow", arrowAtEndP ? true.ToString() : false.ToString()));
            node.Add(new XAttribute("end-arrow-rel-pos", Double2String(arrowAtEndRelPos)));
            node.Add(new XAttribute("end-arrow-point", arrowAtEndPointNo.ToString()));

            node.Add(new XAttribute("color", color.ToArgb().ToString()));
            node.Add(new XAttribute("dash-style", GraphicObject.DashStyleToString(StringToLineStyle())));

            node.Add(new XAttribute("point-count", pointList == null ? "0" : _f56e8_().ToString()));

            // Both arrowheads use the element name arrow; the bool passed to their _f5610_ is true
            // for the start arrow and false for the end arrow.
            if (arrowAtStartP)
            {
                if (_f581f_(0) is DsdArrowhead sa)
                {
                    XElement arrow = new XElement("arrow");
                    node.Add(arrow);
                    sa._f5610_(arrow, true);
                }
            }

            if (arrowAtEndP)
            {
                if (_f581f_(1) is DsdArrowhead ea)
                {
                    XElement arrow = new XElement("arrow");
                    node.Add(arrow);
                    ea._f5610_(arrow, false);
                }
            }

            if (showDescriptionP)
            {
                if (_f581f_(2) is _c324_ gm)
                {
                    XElement textBox = new XElement("textbox");
                    node.Add(textBox);
                    gm._f5610_(textBox, false, true, false, false);

                    if (showAdditionalDescriptionP)
                    {
                        if (gm._f581f_(0) is _c324_ gp)
                        {
                            XElement textBox2 = new XElement("textbox");
                            textBox.Add(textBox2);
                            gp._f5610_(textBox2, false, false, true, false);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Maps a connection type name to its code. Any other name, including null, gives 15, which
        /// ConnectionTypeName writes back as "Or".
        /// </summary>
        public static int ConnectionTypeFromName(string str)
        {
            if (str == "And")
            {
                return 14;
            }
            else if (str == "And2")
            {
                return 24;
            }

            return 15;
        }

        /// <summary>
        /// Inverse of ConnectionTypeFromName for 14 and 24; every other code, 15 included, gives
        /// "Or", so an unknown code reads back as 15.
        /// </summary>
        public static string ConnectionTypeName(int type)
        {
            if (type == 14)
            {
                return "And";
            }
            else if (type == 24)
            {
                return "And2";
            }

            return "Or";
        }

        /// <summary>
        /// Applies one point element to a line already in objectOfId. With
        /// is-signal-line-connection set, it first adds a DsdLineConnector to the line named by
        /// connection-signal-line-id and ties that connector to the line named by signal-line-id as
        /// a start or end port. It then stores point points-index of that line in step coordinates,
        /// taken from a DiagramSignal's connection point or from x and y passed through _f5825_.
        /// Returns 0 on every path.
        /// </summary>
        public static int _f5717_(XElement node, Dsd dsd, GraphicObject pointsRefObject, ref int objectCount, Dictionary<int, GraphicObject> objectOfId, int version)
        {
            double xP = GraphicObject._f5855_(node.Attribute("x")?.Value, 0d);
            double yP = GraphicObject._f5855_(node.Attribute("y")?.Value, 0d);

            string value = node.Attribute("is-signal-connector")?.Value;
            bool isSignalConnector = !string.IsNullOrWhiteSpace(value) && value.ToLower() == "true";

            value = node.Attribute("is-signal-line-connection")?.Value;
            bool isSignalLineConnection = !string.IsNullOrWhiteSpace(value) && value.ToLower() == "true";
            int id = GraphicObject._f550d_(node.Attribute("signal-line-id")?.Value, -1);
            int no = GraphicObject._f550d_(node.Attribute("points-index")?.Value, -1);

            if (isSignalLineConnection)
            {
                int connectionLineId = GraphicObject._f550d_(node.Attribute("connection-signal-line-id")?.Value, -1);

                if (objectOfId.TryGetValue(connectionLineId, out var gb) && gb is DsdSignalLine sl)
                {
                    DsdLineConnector conn = new DsdLineConnector();
                    sl._f581a_(conn);
                    conn.SetConnectionType(ConnectionTypeFromName(node.Attribute("signal-line-connection-type")?.Value));
                    conn.SetConnectionPointNo(GraphicObject._f550d_(node.Attribute("previous-relative-point-number")?.Value, 0));
                    conn.SetConnectionRelPos(GraphicObject._f5855_(node.Attribute("relative-pos")?.Value, 0.5));

                    if (no >= 0)
                    {
                        if (objectOfId.TryGetValue(id, out gb) && gb is DsdSignalLine slMaster)
                        {
                            // Point 0 becomes the start port only while the line has none; any
                            // other point number, or point 0 when a start port already exists,
                            // makes the connector the end port.
                            if (no == 0 && slMaster.GetStartPort() == null)
                            {
                                conn._f5678_(slMaster);
                                conn.SetConnectedWithStartPoint(true);
                                slMaster._f56de_(conn);
                            }
                            else
                            {
                                conn._f5678_(slMaster);
                                conn.SetConnectedWithStartPoint(false);
                                slMaster._f56e0_(conn);
                            }
                        }
                    }
                }
            }

            // StorePoint ignores numbers outside the list, so Read must already have created
            // point-count entries.
            if (id >= 0 && objectOfId.TryGetValue(id, out var ga) && ga is DsdSignalLine slObject && no >= 0)
            {
                // A signal-connector point also makes the signal's _f2d63_() the line's start port
                // and ties it back to the line with _f5678_.
                if (isSignalConnector && pointsRefObject is DiagramSignal conSigEvent)
                {
                    xP = conSigEvent.GetXConn();
                    yP = conSigEvent.GetYConn();

                    conSigEvent._f5825_(ref xP, ref yP, dsd);

                    dsd.ToStepCoordinates(xP, yP, ref xP, ref yP);

                    slObject.StorePoint(no, xP, yP);
                    slObject._f56de_(conSigEvent._f2d63_());

                    conSigEvent._f2d63_()._f5678_(slObject);
                }
                else
                {
                    // Other points are given relative to pointsRefObject and passed through its
                    // _f5825_ toward dsd before conversion to step coordinates.
                    pointsRefObject._f5825_(ref xP, ref yP, dsd);

                    dsd.ToStepCoordinates(xP, yP, ref xP, ref yP);

                    slObject.StorePoint(no, xP, yP);
                }
            }

            return 0;
        }

        /// <summary>
        /// Adds one LinePoint per point, with coordinates passed through _f5825_ toward the parent,
        /// and collects child connectors whose _f5677_() is null. Nothing is added unless the
        /// parent is a Dsd; both lists are appended to, not cleared.
        /// </summary>
        public void AppendLinePoints(ref List<LinePoint> pointList, ref List<DsdLineConnector> connections)
        {
            if (!(GetSuper() is Dsd))
            {
                return;
            }

            double px = 0.0;
            double py = 0.0;

            int n = _f56e8_();
            int attributes = 0;

            for (int i = 0; i < n; i++)
            {
                _f56e9_(i, ref px, ref py, ref attributes);

                _f5825_(ref px, ref py, GetSuper());

                LinePoint point = new LinePoint(px, py, this, i);

                pointList.Add(point);

                // A one-point line gets both ports on the same LinePoint.
                if (connection1 != null)
                {
                    if (i == 0)
                    {
                        point.connection1 = connection1;
                    }
                }

                if (connection2 != null)
                {
                    if (i == n - 1)
                    {
                        point.connection2 = connection2;
                    }
                }
            }

            if (_f5818_() == null)
            {
                return;
            }

            foreach (var gb in _f5818_())
            {
                // Only DsdLineConnector children with a null _f5677_() are collected.
                if (gb is DsdLineConnector conn && conn._f5677_() == null)
                {
                    connections.Add(conn);
                }
            }
        }
    }
}
