/*
 * Accessor for box-status records. Its size is kept in the shared ActivationClient catalog as an
 * element count for its buffer kind, and Read turns the first four bytes of a response into status
 * flags.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter;

internal class BoxStatusAccessor : RecordAccessor
{
    public BoxStatusAccessor()
    {
        Kind = ActivationClient.BufferTable.BufferKind.SerializedBlock1;
        ElementSize = Serializer.SizeOfUInt;
    }

    public override int GetSize()
    {
        return ActivationClient.GetInstance().catalog.GetCount(Kind) * ElementSize;
    }

    /// <summary>
    /// Rounds size down to whole elements: 10 bytes with an element size of 4 stores count 2 and
    /// resizes the data to 8 bytes.
    /// </summary>
    public override void SetSize(int size)
    {
        ActivationClient.GetInstance().catalog.SetCount(Kind, size / ElementSize);
        ActivationClient.GetInstance().catalog.ResizeData(Kind, size / ElementSize * ElementSize);
    }

    public override object Read(CodeMeterSession.ExtendedResponseWithData response)
    {
        CmBoxStatus cmBoxStatus = new CmBoxStatus();
        cmBoxStatus.Status = (CmBoxStatus.Flags)BitConverter.ToUInt32(response.Data, 0);
        return cmBoxStatus;
    }
}
