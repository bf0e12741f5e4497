using System.Collections.Generic;
namespace ValdeVan.FluidTools.FlexList.Base.StaticPosNo
{
    /// <summary>
    /// Defines the Shape of an Item in a Table so that the XML is standardardized
    /// This is a Base-Class and shouldn't be used to declare a Shape.
    /// </summary>
    /// <summary>
    /// The program names this frame style FrameShape; the position numbers call it FrameStyle and
    /// DataSheetEntryFrame.
    /// </summary>
    public class FrameShape
    {
        #region Constructor

        /// <summary>
        /// Private, so the nested shape classes define the only instances. Each adds itself to
        /// m_All, which Parse searches.
        /// </summary>
        private FrameShape(string name)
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
        public static FrameShape Parse(string input)
        {
            // Case-insensitive match on the XML name, such as "rounded-rect". Unknown input or
            // null gives None.
            foreach (FrameShape shape in m_All)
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
        public static implicit operator string(FrameShape shape)
        {
            // Converting a null Shape throws, because ToString is called on the reference.
            return shape.ToString();
        }

        /// <summary>
        /// Declares a shape as a string
        /// </summary>
        /// <param name="input">The string to be declared</param>
        public static implicit operator FrameShape(string input)
        {
            return Parse(input);
        }

        #endregion
        
        #region Static Fields and Constants

        /// <summary>
        /// Declared before the shape instances, because static initialisers run in textual order
        /// and each constructor appends here.
        /// </summary>
        private static List<FrameShape> m_All = new List<FrameShape>();

        /// <summary>
        /// Shape: None
        /// Is used to draw no Shape around a Item in a Table
        /// </summary>
        public static readonly FrameShape None = new ShapeNone();

        /// <summary>
        /// Shape: Rectangle
        /// Is used to draw a Rectangular Shape arounnd an Item in a Table
        /// </summary>
        public static readonly FrameShape Rectangle = new ShapeRectangle();
        
        /// <summary>
        /// Shape: Rounded Rectangle
        /// Is used to draw a Rectangular Shape with rounded edges around an Item in a Table
        /// </summary>
        public static readonly FrameShape RoundedRectangle = new ShapeRoundedRectangle();

        /// <summary>
        /// Shape: Stadium
        /// Is used to draw a Stadium Shape around an Item in a Table. The Stadiums half-rounded shape in the middle 
        /// will be aligned according to the table coordinate system, which means, if the stadiums Height is greater than 
        /// it's width, the Stadion shape will be vertical, if the height is not greater than the width, it will draw a 
        /// horizontal Stadium. 
        /// </summary>
        public static readonly FrameShape Stadium = new ShapeStadium();

        /// <summary>
        /// Shape: Ellipse
        /// Is used to draw an ellipsoid Shape around an Item in a Table
        /// </summary>
        public static readonly FrameShape Ellipse = new ShapeEllipse();

        #endregion

        #region Fields

        private string _name;

        #endregion

        #region Nested Types

        /// <summary>
        /// Shape: None
        /// Is used to draw no Shape around a Item in a Table
        /// </summary>
        private class ShapeNone : FrameShape
        {
            internal ShapeNone() : base("none") { }
        }
        /// <summary>
        /// Shape: Rectangle
        /// Is used to draw a Rectangular Shape arounnd an Item in a Table
        /// </summary>
        private class ShapeRectangle : FrameShape
        {
            internal ShapeRectangle() : base("rect") { }
        }
        /// <summary>
        /// Shape: Rounded Rectangle
        /// Is used to draw a Rectangular Shape with rounded edges around an Item in a Table
        /// </summary>
        private class ShapeRoundedRectangle : FrameShape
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
        private class ShapeStadium : FrameShape
        {
            internal ShapeStadium() : base("stadium") { }
        }
        /// <summary>
        /// Shape: Ellipse
        /// Is used to draw an ellipsoid Shape around an Item in a Table
        /// </summary>
        private class ShapeEllipse : FrameShape
        {
            internal ShapeEllipse() : base("ellipse") { }
        }

        #endregion
    }
}
