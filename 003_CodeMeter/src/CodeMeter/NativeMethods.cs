/*
 * Thin public wrappers over unmanaged heap allocation and a Windows module-path lookup. Only
 * AllocMemory and FreeMemory can be called, because the other three public methods are marked
 * obsolete with the error flag set, so any reference to them fails to compile.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CodeMeter;

[ComVisible(true)]
public static class NativeMethods
{
    private const string KernelLibrary = "kernel32.dll";

    [DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetModuleHandle")]
    private static extern IntPtr GetModuleHandle(IntPtr moduleName);

    [DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetModuleFileName", SetLastError = true)]
    private static extern int GetModuleFileName(IntPtr module, StringBuilder fileName, int size);

    public static IntPtr AllocMemory(int size)
    {
        return Marshal.AllocHGlobal(size);
    }

    /// <summary>
    /// A zero pointer is skipped, so it can be passed without reaching FreeHGlobal.
    /// </summary>
    public static void FreeMemory(IntPtr pointer)
    {
        if (!IntPtr.Zero.Equals(pointer))
        {
            Marshal.FreeHGlobal(pointer);
        }
    }

    [Obsolete("This method is obsolete and will be removed in a future version.", true)]
    public static IntPtr ReallocMemory(IntPtr pointer, int size)
    {
        return Marshal.ReAllocHGlobal(pointer, (IntPtr)size);
    }

    [Obsolete("This method is obsolete and will be removed in a future version.", true)]
    public static IntPtr AllocString(string text)
    {
        IntPtr intPtr = IntPtr.Zero;
        if (text == null)
        {
            return IntPtr.Zero;
        }

        int length = text.Length;
        // Reserves two bytes per char plus one extra char, so "abc" takes 8 bytes.
        intPtr = AllocMemory(2 * (1 + length));
        if (intPtr.Equals(IntPtr.Zero))
        {
            throw new OutOfMemoryException();
        }

        Marshal.Copy(text.ToCharArray(), 0, intPtr, text.Length);
        return intPtr;
    }

    [Obsolete("This method is obsolete and will be removed in a future version.", true)]
    public static string GetModuleFilePath()
    {
        StringBuilder stringBuilder = new StringBuilder(255);
        IntPtr moduleHandle = GetModuleHandle(IntPtr.Zero);
        // GetModuleHandle with a null name yields the handle of the process executable. A zero
        // handle or a zero result from GetModuleFileName both give an empty string, and a path
        // longer than the 255-char buffer is cut off.
        return moduleHandle == IntPtr.Zero ? string.Empty : (GetModuleFileName(moduleHandle, stringBuilder, stringBuilder.Capacity) == 0 ? string.Empty : stringBuilder.ToString());
    }
}
