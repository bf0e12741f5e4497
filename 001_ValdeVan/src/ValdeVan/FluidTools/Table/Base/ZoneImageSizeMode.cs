using System;
using System.Collections.Generic;
using System.Drawing;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// How a cell's background image is fitted into the cell: at its own size, stretched to the
    /// cell, or zoomed to fit while keeping its proportions. Written to files by name.
    /// </summary>
    public abstract class ZoneImageSizeMode
    {
        private static readonly List<ZoneImageSizeMode> Values = new List<ZoneImageSizeMode>();

        public static readonly ZoneImageSizeMode Normal = new NormalMode();
        public static readonly ZoneImageSizeMode Stretch = new StretchMode();
        public static readonly ZoneImageSizeMode Zoom = new ZoomMode();

        private readonly string name;

        private ZoneImageSizeMode(string name)
        {
            this.name = name;
            Values.Add(this);
        }

        /// <summary>
        /// The size the image is drawn at within maxSize.
        /// </summary>
        public abstract Size CalculateImageSize(Size originalSize, Size maxSize);

        /// <summary>
        /// Matches the name ignoring case; unknown text gives Zoom.
        /// </summary>
        public static ZoneImageSizeMode Parse(string input)
        {
            foreach (ZoneImageSizeMode mode in Values)
            {
                if (string.Equals(input, mode.name, StringComparison.OrdinalIgnoreCase))
                {
                    return mode;
                }
            }
            return Zoom;
        }

        public override string ToString()
        {
            return name;
        }

        public static explicit operator string(ZoneImageSizeMode mode)
        {
            return mode.ToString();
        }

        public static explicit operator ZoneImageSizeMode(string input)
        {
            return Parse(input);
        }

        private class NormalMode : ZoneImageSizeMode
        {
            internal NormalMode() : base("normal") { }

            public override Size CalculateImageSize(Size originalSize, Size maxSize)
            {
                return new Size(Math.Min(originalSize.Width, maxSize.Width), Math.Min(originalSize.Height, maxSize.Height));
            }
        }

        private class StretchMode : ZoneImageSizeMode
        {
            internal StretchMode() : base("stretch") { }

            public override Size CalculateImageSize(Size originalSize, Size maxSize)
            {
                return maxSize;
            }
        }

        private class ZoomMode : ZoneImageSizeMode
        {
            internal ZoomMode() : base("zoom") { }

            /// <summary>
            /// E.g. a 200 x 100 image in a 100 x 100 cell is drawn 100 x 50.
            /// </summary>
            public override Size CalculateImageSize(Size originalSize, Size maxSize)
            {
                if (originalSize.Width <= 0 || originalSize.Height <= 0)
                {
                    return Size.Empty;
                }
                double factor = Math.Min((double)maxSize.Width / originalSize.Width, (double)maxSize.Height / originalSize.Height);
                return new Size(Math.Max(1, (int)Math.Round(originalSize.Width * factor)), Math.Max(1, (int)Math.Round(originalSize.Height * factor)));
            }
        }
    }
}
