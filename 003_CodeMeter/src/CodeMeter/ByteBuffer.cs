/*
 * Holds a byte array that is zeroed before Resize replaces it and again on Dispose. Dispose keeps
 * the array, so Data stays usable but all zeros.
 */
using System;

namespace CodeMeter;

internal class ByteBuffer : IDisposable
{
    public byte[] Data;

    public ByteBuffer(int size)
    {
        Data = new byte[size];
    }

    public void Resize(int size)
    {
        Clear();
        Data = new byte[size];
    }

    private void Clear()
    {
        if (Data != null)
        {
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i] = 0;
            }
        }
    }

    public void Dispose()
    {
        Clear();
    }
}
