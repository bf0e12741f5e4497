using System;

namespace GalriVia
{
    /// <summary>
    /// Pen style of a drawn line. The low byte (STY_BITMASK) is the pattern, numbered as the
    /// Windows pen styles that old drawing files store; STY_FLAT_END and STY_FLAT_JOIN are
    /// flags above it (see SharedResources.GetPen).
    /// </summary>
    [Flags]
    public enum LineStyle
    {
        NONE = 0,
        STY_STDLINE = 0,
        STY_SOLID = STY_STDLINE,
        STY_DASH = 1,
        STY_DOT = 2,
        STY_DASHDOT = 3,
        STY_NOLINE = 5,
        STY_XOR = 6,
        STY_STD_END_CORRECTION = 7,
        STY_DIAGONAL = 8,
        STY_NO_VALUE = 0xFF,
        STY_BITMASK = 0xFF,
        STY_FLAT_END = 0x100,
        STY_FLAT_JOIN = 0x200,
    }

    /// <summary>
    /// Decoration at the start or end of a line (arrows and blind plugs).
    /// </summary>
    public enum LineEndCap
    {
        CAP_NONE,
        _f36e6_ = CAP_NONE,
        CAP_ARROW1,
        CAP_ARROW1R,
        CAP_ARROW2,
        CAP_ARROW2R,
        CAP_ARROW3,
        CAP_ARROW3R,
        CAP_BLIND_PLUG0,
        CAP_BLIND_PLUG1,
        CAP_BLIND_PLUG2,
        CAP_NO_VALUE,
    }
}
