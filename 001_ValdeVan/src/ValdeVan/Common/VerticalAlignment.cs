/*
 * Fixed set of three vertical alignments, each a private subclass that turns a span from topY to
 * bottomY and an item height into the item's top y. Each instance registers itself in a static
 * list through the private base constructor, and Parse matches names from that list, ignoring
 * case. The implicit conversions map alignments to their names and back.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.Common
{
    public abstract class VerticalAlignment
    {
        /// <summary>
        /// Must stay declared above the three instances, because static initializers run in text
        /// order and the constructors add to this list.
        /// </summary>
        private static List<VerticalAlignment> list = new List<VerticalAlignment>();

        public static readonly VerticalAlignment Top = new TopAlignment();
        public static readonly VerticalAlignment Middle = new Middled();
        public static readonly VerticalAlignment Bottom = new BottomAlignment();

        private string name;

        private VerticalAlignment(string name)
        {
            this.name = name;
            list.Add(this);
        }

        public abstract double CalcTopLeftY(double topY, double bottomY, double height);

        private class TopAlignment : VerticalAlignment
        {
            internal TopAlignment() : base("top") { }

            public override double CalcTopLeftY(double topX, double bottomY, double height)
            {
                return topX;
            }
        }

        private class Middled : VerticalAlignment
        {
            internal Middled() : base("middle") { }

            public override double CalcTopLeftY(double topY, double bottomY, double height)
            {
                // Example: topY 0, bottomY 50 and height 20 give 0 + (50 - 20) / 2 = 15.
                return topY + ((bottomY - topY - height) / 2.0);
            }
        }

        private class BottomAlignment : VerticalAlignment
        {
            internal BottomAlignment() : base("bottom") { }

            public override double CalcTopLeftY(double topY, double bottomY, double height)
            {
                return bottomY - height;
            }
        }

        public static VerticalAlignment Parse(String input)
        {
            foreach (VerticalAlignment vAlign in list)
            {
                if (string.Equals(input, vAlign.name, StringComparison.OrdinalIgnoreCase))
                    return vAlign;
            }
            // Unknown, null or empty input falls back to Top.
            return Top;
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
    }
}
