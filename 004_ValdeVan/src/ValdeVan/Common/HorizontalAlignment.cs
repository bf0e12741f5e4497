using System;
using System.Collections.Generic;

namespace ValdeVan.Common
{
    ///<summary>
    ///Horizontal alignment inside of its Markup context. 
    ///</summary>
    public abstract class HorizontalAlignment
    {
        /// <summary>
        /// Must stay declared before Left, Center and Right. Static initializers run in textual
        /// order, and each base constructor adds itself here, so a later declaration would leave
        /// the list null during those calls.
        /// </summary>
        private static List<HorizontalAlignment> Values = new List<HorizontalAlignment>();

        ///<summary>
        ///Horizontally align to the Left side
        ///</summary>
        public static readonly HorizontalAlignment Left = new AlignedLeft();

        ///<summary>
        ///Center horizontally.
        ///</summary>
        public static readonly HorizontalAlignment Center = new Centered();
        
        ///<summary>
        ///Horizontally align to the Right side
        ///</summary>
        public static readonly HorizontalAlignment Right = new AlignedRight();

        ///<summary>
        ///Returns the Left border x-value(in Pixels) for the smaller of the two passed controls.
        ///</summary>
        public abstract double CalcTopLeftX(double leftX, double rightX, double width);

        /// <summary>
        /// Matching is by name, ignoring case. Null or unknown input falls back to Left, so the
        /// result is never null.
        /// </summary>
        public static HorizontalAlignment Parse(string input)
        {
            foreach(HorizontalAlignment v in Values)
            {
                if(String.Equals(input, v.name, StringComparison.OrdinalIgnoreCase))
                {
                    return v;
                }
            }

            return Left;
        }

        /// <summary>
        /// The name of the horizontal alignment.
        /// </summary>
        private string name;
        

        /// <summary>
        /// Private, so only the nested classes can derive and exactly three instances exist.
        /// </summary>
        private HorizontalAlignment(string name)
        {
            this.name = name;
            Values.Add(this);
        }

        public override string ToString()
        {
            return name;
        }

        public static implicit operator string(HorizontalAlignment alignment)
        {
            return alignment.ToString();
        }
        /// <summary>
        /// The conversion from a string never fails, because unknown text silently maps to Left.
        /// </summary>
        public static implicit operator HorizontalAlignment(string input)
        {
            return Parse(input);            
        }

        class AlignedLeft : HorizontalAlignment
        {
            public override double CalcTopLeftX(double leftX, double rightX, double width)
            {
                return leftX;
            }

            internal AlignedLeft() : base("left") { }
        }

        class Centered : HorizontalAlignment
        {
            public override double CalcTopLeftX(double leftX, double rightX, double width)
            {
                // Example: leftX 0, rightX 100, width 20 gives 40. A width wider than the span
                // gives a value below leftX.
                return leftX + (rightX - leftX - width) / 2;
            }
            internal Centered() : base("center") { }
        }

        class AlignedRight : HorizontalAlignment
        {
            public override double CalcTopLeftX(double leftX, double rightX, double width)
            {
                // Example: rightX 100, width 20 gives 80.
                return rightX - width;
            }
            internal AlignedRight() : base("right") { }
        }
    }
}
