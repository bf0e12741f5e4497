/*
 * Internal enum naming the slow integer, fast integer and floating-point DCT choices.
 */
using BitMiracle.LibJpeg.Classic;


namespace BitMiracle.LibJpeg
{
    internal enum DCTMethod
    {
        IntegerSlow,
        IntegerFast,
        Float
    }
}
