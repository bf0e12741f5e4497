/*
 * Plain structs mirroring the Win32 POINT, RECT and WINDOWPOS layouts for the interop calls. RECT
 * adds location and size properties that keep its edges consistent.
 */
using System;

namespace GalriVia.OS;

public struct POINT
{
    public POINT( int x, int y )
    {
        this.x = x;
        this.y = y;
    }
    public POINT( System.Drawing.Point point )
    {
        x = point.X;
        y = point.Y;
    }
    public int x;
    public int y;
}

public struct RECT
{
    public uint left;
    public uint top;
    public uint right;
    public uint bottom;

    public POINT Location { 
        get { return new POINT((int)left, (int)top); }
        set {
            // Shifts right and bottom by the same delta as left and top, so the size is kept. For
            // example, left 10, right 50, new x 30: right -= 10-30 wraps in uint to 70, and Width
            // is still 40.
            right -= left - (uint)value.x;
            bottom -= top - (uint)value.y;
            left = (uint)value.x;
            top = (uint)value.y;
        }
    }

    /// <summary>
    /// Width and Height are derived from the edges; setting them moves only right or bottom.
    /// </summary>
    public uint Width { 
        get { return right - left; } 
        set { right = left + value; }
    }

    public uint Height { 
        get { return bottom - top; }
        set { bottom = top + value; }
    }

    public override string ToString()
    {
        return left + ":" + top + ":" + right + ":" + bottom;
    }
}

public struct WINDOWPOS
{
    public IntPtr hwnd;
    public IntPtr hwndInsertAfter;
    public int x;
    public int y;
    public int cx;
    public int cy;
    public uint flags;

    public override string ToString()
    {
        // flags is shown through the WindowPosFlags enum (SWP_*) so that named bits print.
        return x + ":" + y + ":" + cx + ":" + cy + ":" + (WindowPosFlags)flags;
    }
};
