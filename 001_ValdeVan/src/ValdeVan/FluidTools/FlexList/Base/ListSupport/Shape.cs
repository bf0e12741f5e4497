using System.Collections.Generic;
namespace ValdeVan.FluidTools.FlexList.Base.StaticPosNo
{
    /// <summary>
    /// Defines the Shape of an Item in a Table so that the XML is standardardized
    /// This is a Base-Class and shouldn't be used to declare a Shape.
    /// </summary>
    /// <summary>
    /// The program names this frame style _c3f7_; the position numbers call it FrameStyle and
    /// DataSheetEntryFrame.
    /// </summary>
    public class _c3f7_
    {
        #region Constructor

        /// <summary>
        /// Private, so the nested shape classes define the only instances. Each adds itself to
        /// m_All, which Parse searches.
        /// </summary>
        private _c3f7_(string name)
        {
            _name = name;
            m_All.Add(this);
        }

        #endregion

        #region Public

        /// <summary>
        /// Returns the according Shape for a String that defines a Shape
        /// </summary>
        /// <param name="input">the string that defines a shape</param>
        /// <returns>The Shape that was defined in the input string, None if nothing was defined in the input-string</returns>
        public static _c3f7_ Parse(string input)
        {
            // Case-insensitive match on the XML name, such as "rounded-rect". Unknown input or
            // null gives None.
            foreach (_c3f7_ shape in m_All)
            {
                if (string.Equals(input, shape._name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return shape;
                }
            }

            return None;
        }

        /// <summary>
        /// Returns the Shape as a string.
        /// </summary>
        /// <returns>The name of the Shape. (as defined in a string)</returns>
        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Returns the according string to a shape
        /// </summary>
        public static implicit operator string(_c3f7_ shape)
        {
            // Converting a null Shape throws, because ToString is called on the reference.
            return shape.ToString();
        }

        /// <summary>
        /// Declares a shape as a string
        /// </summary>
        /// <param name="input">The string to be declared</param>
        public static implicit operator _c3f7_(string input)
        {
            return Parse(input);
        }

        #endregion
        
        #region Static Fields and Constants

        /// <summary>
        /// Declared before the shape instances, because static initialisers run in textual order
        /// and each constructor appends here.
        /// </summary>
        private static List<_c3f7_> m_All = new List<_c3f7_>();

        /// <summary>
        /// Shape: None
        /// Is used to draw no Shape around a Item in a Table
        /// </summary>
        public static readonly _c3f7_ None = new ShapeNone();

        /// <summary>
        /// Shape: Rectangle
        /// Is used to draw a Rectangular Shape arounnd an Item in a Table
        /// </summary>
        public static readonly _c3f7_ Rectangle = new ShapeRectangle();
        
        /// <summary>
        /// Shape: Rounded Rectangle
        /// Is used to draw a Rectangular Shape with rounded edges around an Item in a Table
        /// </summary>
        public static readonly _c3f7_ RoundedRectangle = new ShapeRoundedRectangle();

        /// <summary>
        /// Shape: Stadium
        /// Is used to draw a Stadium Shape around an Item in a Table. The Stadiums half-rounded shape in the middle 
        /// will be aligned according to the table coordinate system, which means, if the stadiums Height is greater than 
        /// it's width, the Stadion shape will be vertical, if the height is not greater than the width, it will draw a 
        /// horizontal Stadium. 
        /// </summary>
        public static readonly _c3f7_ Stadium = new ShapeStadium();

        /// <summary>
        /// Shape: Ellipse
        /// Is used to draw an ellipsoid Shape around an Item in a Table
        /// </summary>
        public static readonly _c3f7_ Ellipse = new ShapeEllipse();

        #endregion

        #region Fields

        private string _name;

        #endregion

        #region Nested Types

        /// <summary>
        /// Shape: None
        /// Is used to draw no Shape around a Item in a Table
        /// </summary>
        private class ShapeNone : _c3f7_
        {
            internal ShapeNone() : base("none") { }
        }
        /// <summary>
        /// Shape: Rectangle
        /// Is used to draw a Rectangular Shape arounnd an Item in a Table
        /// </summary>
        private class ShapeRectangle : _c3f7_
        {
            internal ShapeRectangle() : base("rect") { }
        }
        /// <summary>
        /// Shape: Rounded Rectangle
        /// Is used to draw a Rectangular Shape with rounded edges around an Item in a Table
        /// </summary>
        private class ShapeRoundedRectangle : _c3f7_
        {
            internal ShapeRoundedRectangle() : base("rounded-rect") { }
        }
        /// <summary>
        /// Shape: Stadium
        /// Is used to draw a Stadium Shape around an Item in a Table. The Stadiums half-rounded shape in the middle 
        /// will be aligned according to the table coordinate system, which means, if the stadiums Height is greater than 
        /// it's width, the Stadion shape will be vertical, if the height is not greater than the width, it will draw a 
        /// horizontal Stadium. 
        /// </summary>
        private class ShapeStadium : _c3f7_
        {
            internal ShapeStadium() : base("stadium") { }
        }
        /// <summary>
        /// Shape: Ellipse
        /// Is used to draw an ellipsoid Shape around an Item in a Table
        /// </summary>
        private class ShapeEllipse : _c3f7_
        {
            internal ShapeEllipse() : base("ellipse") { }
        }

        #endregion
    }
}
