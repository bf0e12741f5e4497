/*
 * Interop types for native calls: a joystick state record with fixed inline buffers for buttons,
 * POV values, a 260-element name and the four parts of a GUID, plus intersection result codes and
 * a two-state status.
 */
using System.Runtime.InteropServices;

namespace GalriVia
{
    /// <summary>
    /// Sequential layout keeps the declared field order, so the struct can be copied to or from
    /// native memory as one block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct JoystickInfo
    {
        public int valid;

        public fixed byte buttons[128];

        public int x;

        public int y;

        public int z;

        public int rx;

        public int ry;

        public int rz;

        public fixed uint pov[4];

        public uint axisCount;

        public uint buttonCount;

        public uint povCount;

        public uint flags;

        public fixed ushort friendlyName[260];

        public uint guid1;

        public ushort guid2;

        public ushort guid3;

        public fixed byte guid4[8];

        public uint deviceType;

        public int playerIndex;
    }

    public enum IntersectionResult
    {
        OK,
        InvalidArguments,
        ExceptionOccurred,
        UnlimitedIntersections
    }

    /// <summary>
    /// Failed is 0 and Succeeded is 1, so a zero-initialized status reads as Failed.
    /// </summary>
    internal enum CapiStatus
    {
        Failed,
        Succeeded
    }
}
