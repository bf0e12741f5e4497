/*
 * A typesafe enumeration of the vertical alignments top, middle and bottom. Each value is a nested
 * subclass that computes where a box of a given height starts inside the span from topY to
 * bottomY. The private constructor registers each instance in a static list, which Parse searches
 * case-insensitively by name. The implicit conversions to and from string go through that name and
 * through Parse.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.Common
{
    public abstract class VerticalAlignment
    {
        /// <summary>
        /// This list must be declared before Top, Middle and Bottom: static initializers run in
        /// textual order, and their constructors add to it.
        /// </summary>
        private static List<VerticalAlignment> Values = new List<VerticalAlignment>();

        public static readonly VerticalAlignment Top = new AlignedTop();
        public static readonly VerticalAlignment Middle = new AlignedMiddle();
        public static readonly VerticalAlignment Bottom = new AlignedBottom();

        /// <summary>
        /// Returns the upper border y-value(in Pixels) for the smaller of the two passed controls.
        /// </summary>
        public abstract double CalcTopLeftY(double topY, double bottomY, double height);

        public static VerticalAlignment Parse(string input)
        {
            foreach (VerticalAlignment v in Values)
            {
                if (String.Equals(input, v.name, StringComparison.OrdinalIgnoreCase))
                {
                    return v;
                }
            }

            // Unknown or null input falls back to Top instead of failing.
            return Top;
        }

        /// <summary>
        /// The name of the vertival alignment.
        /// </summary>
        private string name;

        private VerticalAlignment(string name)
        {
            this.name = name;
            Values.Add(this);
        }

        public override string ToString()
        {
            return name;
        }

        public static implicit operator string(VerticalAlignment alignment)
        {
            return alignment.ToString();
        }
        public static implicit operator VerticalAlignment(string input)
        {
            return Parse(input);
        }


        class AlignedTop : VerticalAlignment
        {
            internal AlignedTop() : base("top") { }
            public override double CalcTopLeftY(double topX, double bottomY, double height)
            {
                return topX;
            }
        }

        class AlignedMiddle : VerticalAlignment
        {
            internal AlignedMiddle() : base("middle") { }
            public override double CalcTopLeftY(double topY, double bottomY, double height)
            {
                // Example: topY 0, bottomY 100 and height 20 give 0 + (100 - 0 - 20) / 2 = 40.
                return topY + (bottomY - topY - height) / 2;
            }
        }

        class AlignedBottom : VerticalAlignment
        {
            internal AlignedBottom() : base("bottom") { }
            public override double CalcTopLeftY(double topY, double bottomY, double height)
            {
                // The same numbers give 80. A height larger than the span puts the start above
                // topY.
                return bottomY - height;
            }
        }
    }
}
