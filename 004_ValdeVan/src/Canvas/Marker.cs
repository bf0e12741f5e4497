/*
 * Holds a point's coordinates together with selection, visibility and fixed flags. It also formats
 * them as a debug string, marking selected points with a leading exclamation mark.
 */
namespace Canvas
{
    public class Marker
    {
        public double X;
        public double Y;
        public bool IsSelected;
        public bool IsVisible = true;
        public bool Fixed;
        public double OriginalX;
        public double OriginalY; 
        public Marker(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            string pre = "";
            if (IsSelected)
                pre += "! ";
            // Each flag that is set adds its word with a trailing space, e.g. a selected, fixed
            // marker at (1, 2) gives "! 1.00000000000000000, 2.00000000000000000 Selected Fixed ".
            return pre + X.ToString("0.00000000000000000") + ", " + Y.ToString("0.00000000000000000") + " " + (IsSelected ? "Selected " : "") + (IsVisible ? "" : "Invisible ") + (Fixed ? "Fixed " : "");
        }
    }
}
