// Stand-in for the DevAge.Drawing and DevAge.ComponentModel namespaces that come with the grid
// library SourceGrid (served by no registry): cell borders, value-to-text conversion and value
// mappings, with only the members part 004 uses, written from those callers.
using System;
using System.Collections;
using System.Drawing;

namespace DevAge.Drawing
{
    /// <summary>One side of a border: colour and width in pixels.</summary>
    public struct BorderLine
    {
        public BorderLine(Color color, int width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; set; }
        public int Width { get; set; }
    }

    /// <summary>The four sides of a cell border.</summary>
    public struct RectangleBorder
    {
        public RectangleBorder(BorderLine all)
        {
            Top = Bottom = Left = Right = all;
        }

        public BorderLine Top { get; set; }
        public BorderLine Bottom { get; set; }
        public BorderLine Left { get; set; }
        public BorderLine Right { get; set; }

        /// <summary>A copy with every side of the given width.</summary>
        public RectangleBorder SetWidth(int width)
        {
            RectangleBorder b = this;
            b.Top = new BorderLine(Top.Color, width);
            b.Bottom = new BorderLine(Bottom.Color, width);
            b.Left = new BorderLine(Left.Color, width);
            b.Right = new BorderLine(Right.Color, width);
            return b;
        }

        internal void Draw(Graphics g, Rectangle r)
        {
            Line(g, Top, r.Left, r.Top, r.Right - 1, r.Top);
            Line(g, Bottom, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            Line(g, Left, r.Left, r.Top, r.Left, r.Bottom - 1);
            Line(g, Right, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
        }

        private static void Line(Graphics g, BorderLine line, int x1, int y1, int x2, int y2)
        {
            if (line.Width <= 0 || line.Color.IsEmpty)
                return;
            using (var pen = new Pen(line.Color, line.Width) { Alignment = System.Drawing.Drawing2D.PenAlignment.Inset })
                g.DrawLine(pen, x1, y1, x2, y2);
        }
    }
}

namespace DevAge.ComponentModel
{
    public enum ConvertingStatus { Converting, Completed, Error }

    /// <summary>A value being converted; a handler sets Value and marks the status Completed.</summary>
    public class ConvertingObjectEventArgs : EventArgs
    {
        public ConvertingObjectEventArgs(object value, Type destinationType)
        {
            Value = value;
            DestinationType = destinationType;
        }

        public object Value { get; set; }
        public Type DestinationType { get; }
        public ConvertingStatus ConvertingStatus { get; set; }
    }

    public delegate void ConvertingObjectEventHandler(object sender, ConvertingObjectEventArgs e);

    /// <summary>Holds a value type and its allowed values, and turns values into display text.</summary>
    public class Validator
    {
        public Type ValueType { get; set; } = typeof(string);
        public ICollection StandardValues { get; set; }
        public bool StandardValuesExclusive { get; set; }

        public event ConvertingObjectEventHandler ConvertingValueToDisplayString;

        /// <summary>The text for a value: a handler's result when one completes the conversion, else ToString.</summary>
        public string ValueToDisplayString(object value)
        {
            var e = new ConvertingObjectEventArgs(value, typeof(string));
            ConvertingValueToDisplayString?.Invoke(this, e);
            if (e.ConvertingStatus == ConvertingStatus.Completed)
                return e.Value?.ToString() ?? "";
            return value?.ToString() ?? "";
        }
    }

    /// <summary>Shows, for each value of ValueList, the string at the same index of DisplayStringList.</summary>
    public class ValueMapping
    {
        public IList ValueList { get; set; }
        public IList DisplayStringList { get; set; }
        public bool ThrowErrorIfNotFound { get; set; } = true;

        public void BindValidator(Validator validator)
        {
            validator.ConvertingValueToDisplayString += (sender, e) =>
            {
                int index = ValueList?.IndexOf(e.Value) ?? -1;
                if (index >= 0 && DisplayStringList != null && index < DisplayStringList.Count)
                {
                    e.Value = DisplayStringList[index];
                    e.ConvertingStatus = ConvertingStatus.Completed;
                }
                else if (ThrowErrorIfNotFound)
                    throw new ArgumentException("Value not found: " + e.Value);
                else
                {
                    e.Value = "";
                    e.ConvertingStatus = ConvertingStatus.Completed;
                }
            };
        }
    }
}
