/*
 * Internal enum of dithering choices: none, ordered, and Floyd-Steinberg error diffusion.
 */
namespace BitMiracle.LibJpeg
{
    internal enum DitherMode
    {
        None,
        Ordered,
        FloydSteinberg
    }
}
