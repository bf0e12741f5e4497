/*
 * Sends an entry handle combined with flags, an option value and a data block, together with an
 * expected reply size taken from a shared catalog count. It then decodes a reply whose payload
 * follows a FasValueResponse header. If the reply reports BufferOverflow with a size larger than
 * the catalog count, the catalog entry and the expected length are both grown to that size, so a
 * repeated request asks for enough room. Calls go in this order: Prepare, TryGetSessionInfo,
 * TryValidateResponse, then TryReceive.
 */
using System;
using CodeMeter;

namespace CodeMeter;

internal class LicenseActivation : CodeMeterSession
{
	/// <summary>
	/// Offset holds the payload byte count and Length holds the expected reply size; Start and End
	/// hold the handle and the option.
	/// </summary>
	protected CodeMeterSession.SegmentRequestWithData SendState = new CodeMeterSession.SegmentRequestWithData();

	protected CodeMeterSession.FasValueResponseWithData ReceiveState = new CodeMeterSession.FasValueResponseWithData();

	public LicenseActivation()
	{
		State = CodeMeterSession.CommandCode.GetSerial;
	}

	public void Prepare(HCMSysEntry entry, CmActLicenseControlOption option, byte[] data, uint handleFlags)
	{
		SendState.Start = entry.handle;
		SendState.Start |= handleFlags;
		SendState.End = (uint)option;
		SendState.Offset = (uint)data.Length;
		// The expected reply size is the shared catalog count for this buffer kind, which
		// TryValidateResponse can raise.
		SendState.Length = (uint)ActivationClient.GetInstance().catalog.GetCount(ActivationClient.BufferTable.BufferKind.RawBlock126976);
		SendState.Data = new byte[data.Length];
		Array.Copy(data, 0, SendState.Data, 0, data.Length);
	}

	public bool TryReceive(out byte[] data)
	{
		// This relies on TryValidateResponse having already set Data.
		data = new byte[ReceiveState.Data.Length];
		Array.Copy(ReceiveState.Data, 0, data, 0, data.Length);
		// A zero Value fails; any other Value succeeds only if it is within the expected length.
		// For example, with Length 100, a Value of 40 returns true.
		if (ReceiveState.Value != 0)
		{
			return ReceiveState.Value <= SendState.Length;
		}
		return false;
	}

	public override bool TryGetSessionInfo(out byte[] packet)
	{
		CodeMeterSession.SegmentRequest request = new CodeMeterSession.SegmentRequest();
		SetState(ref request.Command, State);
		UIntHelper.Assign(ref request.Start, SendState.Start);
		UIntHelper.Assign(ref request.End, SendState.End);
		UIntHelper.Assign(ref request.Offset, SendState.Offset);
		UIntHelper.Assign(ref request.Length, SendState.Length);
		byte[] array = CodeMeter.Managing.Serializer.ToByteArray(request);
		// The packet is the serialized header followed by Offset bytes of payload.
		packet = new byte[array.Length + SendState.Offset];
		Array.Copy(array, 0, packet, 0, array.Length);
		Array.Copy(SendState.Data, 0, packet, array.Length, (int)SendState.Offset);
		return true;
	}

	public override bool TryValidateResponse(byte[] response)
	{
		// The reply must hold the header plus the full expected length, even when the Value it
		// reports is smaller.
		if (response.Length < CodeMeter.Managing.Serializer.SizeOf(typeof(CodeMeterSession.FasValueResponse)) + SendState.Length)
		{
			LastError = ErrorCodes2.DataTooShort;
			return false;
		}
		CodeMeterSession.FasValueResponse valueResponse = (CodeMeterSession.FasValueResponse)CodeMeter.Managing.Serializer.FromByteArray(typeof(CodeMeterSession.FasValueResponse), response);
		LastError = FilterError(valueResponse.Status);
		ReceiveState.Value = UIntHelper.Identity(valueResponse.Value);
		// In the overflow case TryReceive later yields an empty array, and because Length now
		// equals Value it returns true.
		if (LastError == ErrorCodes2.BufferOverflow && ReceiveState.Value > ActivationClient.GetInstance().catalog.GetCount(ActivationClient.BufferTable.BufferKind.RawBlock126976))
		{
			ActivationClient.GetInstance().catalog.SetCount(ActivationClient.BufferTable.BufferKind.RawBlock126976, (int)ReceiveState.Value);
			ActivationClient.GetInstance().catalog.ResizeData(ActivationClient.BufferTable.BufferKind.RawBlock126976, (int)ReceiveState.Value);
			SendState.Length = ReceiveState.Value;
			ReceiveState.Data = new byte[0];
			return true;
		}
		int headerSize = CodeMeter.Managing.Serializer.SizeOf(typeof(CodeMeterSession.FasValueResponse));
		// Value must fit in the bytes that follow the header.
		if (ReceiveState.Value > (long)response.Length - headerSize)
		{
			LastError = ErrorCodes2.DataTooShort;
			return false;
		}
		ReceiveState.Data = new byte[(int)ReceiveState.Value];
		Array.Copy(response, headerSize, ReceiveState.Data, 0, ReceiveState.Data.Length);
		return true;
	}
}
