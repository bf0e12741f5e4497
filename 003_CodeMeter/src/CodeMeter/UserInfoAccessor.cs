/*
 * Accessor for per-user license entries, stored as serialized LicenseItemE records in the shared
 * catalog.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter;

internal class UserInfoAccessor : RecordAccessor
{
    public UserInfoAccessor()
    {
        Kind = ActivationClient.BufferTable.BufferKind.ItemTypeE;
        ElementSize = Serializer.SizeOf(typeof(LicenseItemE));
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
    /// The entry count comes from the response's Value divided by the element size, but the bytes
    /// are read from the catalog buffer for Kind, not from response.Data. Only the first
    /// GetMaxEntryCount entries are decoded. For example, a Value covering 3 elements with a
    /// maximum of 2 returns a 3-slot array whose last slot keeps its default.
    /// </summary>
    public override object Read(CodeMeterSession.ExtendedResponseWithData response)
    {
        CmNetInfoUserExt[] array = new CmNetInfoUserExt[((CodeMeterSession.ExtendedResponse)response).Value / ElementSize];
        for (int i = 0; i < Math.Min(array.Length, ActivationClient.GetMaxEntryCount()); i++)
        {
            array[i] = ((LicenseItemE)Serializer.FromByteArray(typeof(LicenseItemE), ActivationClient.GetInstance().catalog.GetData(Kind), i * ElementSize)).ToNetInfoUserExt();
        }

        return array;
    }
}
