/*
 * Accessor for 64-bit counter records, sized through the shared catalog as an element count times
 * the element size.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter;

internal class CounterAccessor : RecordAccessor
{
    public CounterAccessor()
    {
        Kind = ActivationClient.BufferTable.BufferKind.SerializedBlock49;
        ElementSize = Serializer.SizeOfULong;
    }

    public override int GetSize()
    {
        return ActivationClient.GetInstance().catalog.GetCount(Kind) * ElementSize;
    }

    public override void SetSize(int size)
    {
        ActivationClient.GetInstance().catalog.SetCount(Kind, size / ElementSize);
        ActivationClient.GetInstance().catalog.ResizeData(Kind, size / ElementSize * ElementSize);
    }

    /// <summary>
    /// Decodes the first eight bytes of response.Data as an unsigned 64-bit value and returns it
    /// boxed; shorter data makes BitConverter throw.
    /// </summary>
    public override object Read(CodeMeterSession.ExtendedResponseWithData response)
    {
        return BitConverter.ToUInt64(response.Data, 0);
    }
}
