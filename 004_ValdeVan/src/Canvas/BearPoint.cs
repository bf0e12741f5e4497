namespace Canvas
{
    /// <summary>
    /// A point of a curve on the canvas, in real (axis) units. The user selects and drags it;
    /// a fixed point cannot be deleted.
    /// </summary>
    public class BearPoint
    {
        public BearPoint(double x, double y)
        {
            X = x;
            Y = y;
            IsVisible = true;
        }

        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>
        /// Position when the current drag started.
        /// </summary>
        public double StartX { get; set; }

        public double StartY { get; set; }

        public bool IsFixed { get; set; }

        public bool IsSelected { get; set; }

        public bool IsVisible { get; set; }
    }
}
