namespace BitMiracle.LibJpeg
{
    /// <summary>
    /// The image color space.
    /// </summary>
    public enum Colorspace
    {
        /// <summary>
        /// Unknown colorspace.
        /// </summary>
        Unknown,

        /// <summary>
        /// Monochrome.
        /// </summary>
        Grayscale,

        /// <summary>
        /// Red/Green/Blue as specified by the CCIR 601 standard.
        /// </summary>
        RGB,

        /// <summary>
        /// Y/Cb/Cr (also known as YUV), the normal color space.
        /// </summary>
        YCbCr,

        /// <summary>
        /// Cyan/Magenta/Yellow/Black, the standard color space for printers
        /// (not supported).
        /// </summary>
        CMYK,

        /// <summary>
        /// Y/Cb/Cr/K, (not supported).
        /// </summary>
        YCCK
    }
}
