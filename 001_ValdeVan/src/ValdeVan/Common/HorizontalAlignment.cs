/*
 * Fixed set of three horizontal alignments, each a private subclass that turns a span from leftX
 * to rightX and an item width into the item's left x. The private base constructor registers each
 * instance in a static list, which Parse searches by name, ignoring case. The implicit conversions
 * let alignments and their names be used interchangeably.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.Common
{
    public abstract class HorizontalAlignment
    {
        /// <summary>
        /// Must stay declared above the three instances: static initializers run in text order, and
        /// a list created later would still be null when their constructors add to it.
        /// </summary>
        private static List<HorizontalAlignment> list = new List<HorizontalAlignment>();

        public static readonly HorizontalAlignment Left = new LeftAlignment();
        public static readonly HorizontalAlignment Center = new Centered();
        public static readonly HorizontalAlignment Right = new RightAlignment();

        private string name;

        private HorizontalAlignment(string name)
        {
            this.name = name;
            list.Add(this);
        }

        public abstract double CalcTopLeftX(double leftX, double rightX, double width);

        private class LeftAlignment : HorizontalAlignment
        {
            internal LeftAlignment() : base("left") { }

            public override double CalcTopLeftX(double leftX, double rightX, double width)
            {
                return leftX;
            }
        }

        private class Centered : HorizontalAlignment
        {
            internal Centered() : base("center") { }

            public override double CalcTopLeftX(double leftX, double rightX, double width)
            {
                // Example: leftX 10, rightX 110 and width 30 give 10 + (100 - 30) / 2 = 45. A
                // width larger than the span gives a value left of leftX.
                return leftX + ((rightX - leftX - width) / 2.0);
            }
        }

        private class RightAlignment : HorizontalAlignment
        {
            internal RightAlignment() : base("right") { }

            public override double CalcTopLeftX(double leftX, double rightX, double width)
            {
                return rightX - width;
            }
        }

        public static HorizontalAlignment Parse(String input)
        {
            foreach (HorizontalAlignment hAlign in list)
            {
                if (string.Equals(input, hAlign.name, StringComparison.OrdinalIgnoreCase))
                    return hAlign;
            }
            // Unknown, null or empty input falls back to Left instead of failing.
            return Left;
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Converting a null alignment to string throws.
        /// </summary>
        public static implicit operator string(HorizontalAlignment alignment)
        {
            return alignment.ToString();
        }

        public static implicit operator HorizontalAlignment(string input)
        {
            return Parse(input);
        }
    }
}
