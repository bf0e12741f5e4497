using System;
using System.Drawing;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>Specifiers for stretch mode of cell images.</summary>
    public abstract class ScaleMode
    {
        /// <summary>image is drawn with correct aspect ratio into the cell.</summary>
        public static readonly ScaleMode Zoom = new ZoomMode();

        /// <summary>image is being stretched and/or compressed into cell's borders.</summary>
        public static readonly ScaleMode Stretch = new StretchMode();

        /// <summary>Name of the mode.</summary>
        private string _name;


        /// <summary>Constructor.</summary>
        private ScaleMode(string name)
        {
            _name = name;
        }

        /// <summary>Calculates the new image size.</summary>
        public abstract Size CalculateImageSize(Size originalImageSize, Size maxSize);

        /// <summary>Parses a string.</summary>
        /// <param name="input">string to parse</param>
        /// <returns>parsed enum</returns>
        public static ScaleMode Parse(string input)
        {
            // Any string other than "stretch" in any letter case, including null, falls back to
            // Zoom.
            if (string.Equals(input, Stretch._name, StringComparison.OrdinalIgnoreCase))
            {
                return Stretch;
            }

            return Zoom;
        }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// A null ScaleMode throws here.
        /// </summary>
        public static implicit operator string(ScaleMode alignment)
        {
            return alignment.ToString();
        }

        public static implicit operator ScaleMode(string input)
        {
            return Parse(input);
        }

        /// <summary>Zoom mode class.</summary>
        private class ZoomMode : ScaleMode
        {
            /// <summary>constructor.</summary>
            internal ZoomMode()
                : base("zoom")
            {
            }

            /// <summary>Calculates the new image size.</summary>
            public override Size CalculateImageSize(Size originalImageSize, Size maxSize)
            {
                Size newSize = maxSize;

                try
                {
                    // Uses the smaller factor so the image fits both bounds. A 200x100 image in
                    // 50x50 gives factor 0.25 and size 50x25.
                    double heightFactor = (double)maxSize.Height / originalImageSize.Height;
                    double widthFactor = (double)maxSize.Width / originalImageSize.Width;
                    double factor = Math.Min(heightFactor, widthFactor);

                    newSize.Width = (int)(originalImageSize.Width * factor);
                    // Truncation can give 0 for thin images, so each side is kept at least 1.
                    if(newSize.Width < 1) newSize.Width = 1;

                    newSize.Height = (int)(originalImageSize.Height * factor);
                    if(newSize.Height < 1) newSize.Height = 1;
                }
                catch(Exception)
                {
                }

                return newSize;
            }
        }

        /// <summary>Stretch mode class.</summary>
        private class StretchMode : ScaleMode
        {
            /// <summary>constructor.</summary>
            internal StretchMode()
                : base("stretch")
            {
            }

            /// <summary>Does nothing.</summary>
            public override Size CalculateImageSize(Size originalImageSize, Size maxSize)
            {
                return maxSize;
            }
        }
    }
}
