using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System;
using System.Resources;

namespace FTools
{
    /// <summary>
    /// Box shape with its own select-and-drag handling; the other members it calls come from
    /// GraphicObject.
    /// </summary>
    public class BoxObject : GraphicObject
    {
        /// <summary>
        /// New boxes placed at x,y start at 100 by 100; the default constructor uses 1 by 1 at the
        /// origin.
        /// </summary>
        public BoxObject(double x, double y)
        {
            this.X = x;
            this.Y = y;
            this.Width = 100.0;
            this.Height = 100.0;
            RebuildPrimitives();
        }

        public BoxObject()
        {
            this.X = this.Y = 0.0;
            this.Width = 1.0;
            this.Height = 1.0;
            RebuildPrimitives();
        }

        public override void RebuildPrimitives()
        {
            RebuildPrimitives(0.0, 0.0);
            base.RebuildPrimitives();
        }

        /// <summary>
        /// Offsets let a drag preview be drawn shifted from X,Y without moving the box; only
        /// mouse-up commits the move.
        /// </summary>
        public void RebuildPrimitives(double xOffset, double yOffset)
        {
            _f6703_();
            // Gray fill when exactly one of two conditions holds: with GraphicObject._f66f7_ off,
            // selected or rubber-marked; with it on, the rubber mark toggles the selection, so
            // gray means selected XOR marked.
            if ((!GraphicObject._f66f7_ && (_f66f6_ || RubberMarked)) || (GraphicObject._f66f7_ && !_f66f6_ && RubberMarked) || (GraphicObject._f66f7_ && _f66f6_ && !RubberMarked))
                _f6705_(xOffset, yOffset, Width, Height, DashStyle.Solid, Color.Black, Color.Gray, 1);
            else
                _f6705_(xOffset, yOffset, Width, Height, DashStyle.Solid, Color.Black, Color.Transparent, 1);
        }

        public override int OnMouseDown_(MouseEventArgs args, ref bool consumed)
        {
            GraphicObject.Positions positions = getPositions(args.X, args.Y, 1.0);

            // Clicks outside the box leave it untouched and report no change.
            if ((positions & GraphicObject.Positions.Inside) == 0)
                return 0;

            int result = 0;

            // With GraphicObject._f673a_() true the click toggles selection; otherwise an unselected box
            // first calls _f6709_() and then becomes selected, and a selected box stays selected.
            if (GraphicObject._f673a_())
            {
                _f66f6_ = !_f66f6_;
                result = 1;
            }
            else
            {
                if (!_f66f6_)
                {
                    _f6709_();
                    _f66f6_ = true;
                    result = 1;
                }
            }

            // Drag start is recorded only for selected boxes, so unselected ones never move.
            if (_f66f6_)
                _f66fe_(args.X, args.Y, positions);

            // Any selection change rebuilds the shapes through _f6708_(), not just this box.
            if (result != 0)
                _f6708_().RebuildPrimitives();

            return result;
        }

        public override int OnMouseUp_(MouseEventArgs args, ref bool consumed)
        {
            double dragX;
            double dragY;
            GraphicObject.Positions dragPositions;
            GraphicObject draggedObject = getDraggedObject(out dragX, out dragY, out dragPositions);
            if (draggedObject != null)
            {
                // Moves of half a pixel or less count as a click and do not shift the box.
                if (_f66f6_ && (Math.Abs(args.X - dragX) > 0.5 ||
                        Math.Abs(args.Y - dragY) > 0.5))
                {
                    X += args.X - dragX;
                    Y += args.Y - dragY;
                    RebuildPrimitives();
                    return 1;
                }
            }
            else if (GraphicObject._f66f2_ == GraphicObject.Mode._e223_)
            {
                // Rubber-band release: with GraphicObject._f66f7_ on, a marked box flips its selection;
                // otherwise selection becomes exactly the mark.
                if (GraphicObject._f66f7_)
                {
                    if (RubberMarked)
                        _f66f6_ = !_f66f6_;
                }
                else
                    _f66f6_ = RubberMarked;
            }

            // The mark is cleared on every mouse-up, so it never carries into the next gesture.
            RubberMarked = false;
            return 0;
        }

        public override int OnMouseMove_(double x, double y, ref bool consumed)
        {
            int result = 0;

            double dragX, dragY;
            GraphicObject.Positions dragPositions;
            GraphicObject draggedObject = getDraggedObject(out dragX, out dragY, out dragPositions);
            if (draggedObject != null)
            {
                if (_f66f6_ && (Math.Abs(x - dragX) > 0.5 ||
                        Math.Abs(y - dragY) > 0.5))
                {
                    // Only the drawn outline follows the mouse; X and Y stay until mouse-up.
                    RebuildPrimitives(x - dragX, y - dragY);
                    return 1;
                }
            }
            else if (GraphicObject._f66f2_ == GraphicObject.Mode._e223_)
                result = _f6738_();

            return result;
        }
    }
}
