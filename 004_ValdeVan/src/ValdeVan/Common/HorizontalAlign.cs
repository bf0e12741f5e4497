using System;

namespace ValdeVan.Common
{
    /// <summary>
    /// Horizontal placement as the drawing frame and table files store it: "left", "center" or
    /// "right". Converts to and from that text, so it can be switched on and saved as it is.
    /// </summary>
    public sealed class HorizontalAlign
    {
        public const string Left = "left";
        public const string Center = "center";
        public const string Right = "right";

        private readonly string value;

        private HorizontalAlign(string value)
        {
            // Unknown text reads as left, like HorizontalAlignment.Parse.
            if (string.Equals(value, Center, StringComparison.OrdinalIgnoreCase)) this.value = Center;
            else if (string.Equals(value, Right, StringComparison.OrdinalIgnoreCase)) this.value = Right;
            else this.value = Left;
        }

        public static implicit operator string(HorizontalAlign align) { return align == null ? null : align.value; }

        public static implicit operator HorizontalAlign(string text) { return text == null ? null : new HorizontalAlign(text); }

        public static implicit operator HorizontalAlignment(HorizontalAlign align) { return align == null ? null : HorizontalAlignment.Parse(align.value); }

        public double CalcTopLeftX(double leftX, double rightX, double width) { return ((HorizontalAlignment)this).CalcTopLeftX(leftX, rightX, width); }

        public override bool Equals(object obj) { return obj is HorizontalAlign other && other.value == value; }

        public override int GetHashCode() { return value.GetHashCode(); }

        public override string ToString() { return value; }
    }

    /// <summary>
    /// Vertical placement as the drawing frame and table files store it: "top", "middle" or
    /// "bottom".
    /// </summary>
    public sealed class VerticalAlign
    {
        public const string Top = "top";
        public const string Middle = "middle";
        public const string Bottom = "bottom";

        private readonly string value;

        private VerticalAlign(string value)
        {
            // Unknown text reads as top, like VerticalAlignment.Parse.
            if (string.Equals(value, Middle, StringComparison.OrdinalIgnoreCase)) this.value = Middle;
            else if (string.Equals(value, Bottom, StringComparison.OrdinalIgnoreCase)) this.value = Bottom;
            else this.value = Top;
        }

        public static implicit operator string(VerticalAlign align) { return align == null ? null : align.value; }

        public static implicit operator VerticalAlign(string text) { return text == null ? null : new VerticalAlign(text); }

        public static implicit operator VerticalAlignment(VerticalAlign align) { return align == null ? null : VerticalAlignment.Parse(align.value); }

        public double CalcTopLeftY(double topY, double bottomY, double height) { return ((VerticalAlignment)this).CalcTopLeftY(topY, bottomY, height); }

        public override bool Equals(object obj) { return obj is VerticalAlign other && other.value == value; }

        public override int GetHashCode() { return value.GetHashCode(); }

        public override string ToString() { return value; }
    }
}
