/*
 * Builds one request that carries a copy of an entry, an offset, a payload and a requested read
 * length, and then decodes the reply into a count and a data buffer. Calls go in this order:
 * PrepareTransfer fills SendState, TryGetSessionInfo serializes SendState, TryValidateResponse
 * fills ReceiveState from the reply, and TryReceiveChunk hands the received bytes back.
 */
using System;
using CodeMeter;

namespace CodeMeter;

internal class DataTransfer : CodeMeterSession
{
	/// <summary>
	/// The Flags field of this object holds the requested read length rather than flag bits.
	/// </summary>
	protected CodeMeterSession.FasSegmentRequestWithData SendState = new CodeMeterSession.FasSegmentRequestWithData();

	protected CodeMeterSession.FasSegmentResponseWithData ReceiveState = new CodeMeterSession.FasSegmentResponseWithData();

	public DataTransfer()
	{
		State = CodeMeterSession.CommandCode.GetVersion;
	}

	~DataTransfer()
	{
	}

	public void PrepareTransfer(HCMSysEntry entry, uint offset, byte[] data, uint length, uint readLength, uint handleFlags)
	{
		SendState.Entry = entry.Clone();
		// The handleFlags bits are OR-ed into the cloned entry's handle, so the request carries
		// both.
		SendState.Entry.handle |= handleFlags;
		SendState.Offset = offset;
		SendState.Length = length;
		SendState.Flags = readLength;
		// With a length of zero no payload buffer is allocated, and Data keeps whatever it held
		// before.
		if (SendState.Length != 0)
		{
			SendState.Data = new byte[(int)SendState.Length];
			Array.Copy(data, 0, SendState.Data, 0, (int)SendState.Length);
		}
	}

	public bool TryReceiveChunk(out byte[] data, out uint length)
	{
		// The output is always sized to the requested read length, and any bytes not in the reply
		// stay zero. For example, a request for 16 bytes that receives 10 copies 10 and returns
		// false, because 10 is not 16.
		data = new byte[(int)SendState.Flags];
		if (SendState.Flags > 0u && ReceiveState.Data != null)
		{
			Array.Copy(ReceiveState.Data, 0, data, 0, Math.Min((int)SendState.Flags, ReceiveState.Data.Length));
		}
		length = ReceiveState.Value;
		return ReceiveState.Value == SendState.Flags;
	}

	public override bool TryGetSessionInfo(out byte[] packet)
	{
		CodeMeterSession.FasSegmentRequest request = new CodeMeterSession.FasSegmentRequest();
		SetState(ref request.Command, State);
		AssignEntry(ref request.Entry, SendState.Entry);
		UIntHelper.Assign(ref request.Offset, SendState.Offset);
		UIntHelper.Assign(ref request.Length, SendState.Length);
		UIntHelper.Assign(ref request.Flags, SendState.Flags);
		byte[] array = CodeMeter.Managing.Serializer.ToByteArray(request);
		// The packet is the serialized header followed by Length payload bytes.
		packet = new byte[array.Length + SendState.Length];
		Array.Copy(array, 0, packet, 0, array.Length);
		Array.Copy(SendState.Data, 0, packet, array.Length, (int)SendState.Length);
		return true;
	}

	public override bool TryValidateResponse(byte[] response)
	{
		if (response.Length < CodeMeter.Managing.Serializer.SizeOf(typeof(CodeMeterSession.FasSegmentResponse)))
		{
			return false;
		}
		CodeMeterSession.FasSegmentResponse segmentResponse = (CodeMeterSession.FasSegmentResponse)CodeMeter.Managing.Serializer.FromByteArray(typeof(CodeMeterSession.FasSegmentResponse), response);
		LastError = FilterError(segmentResponse.Status);
		ReceiveState.Value = UIntHelper.Identity(segmentResponse.Value);
		if (ReceiveState.Value > 0u)
		{
			// Value must fit in the bytes after offset 8, so a 20-byte reply allows a Value of at
			// most 12.
			if (ReceiveState.Value > (long)response.Length - 8)
			{
				ReceiveState.Data = null;
				return false;
			}
			ReceiveState.Data = new byte[(int)ReceiveState.Value];
			Array.Copy(response, 8, ReceiveState.Data, 0, (int)ReceiveState.Value);
			return true;
		}
		// A zero Value still returns true; the reply status is reported only through LastError.
		ReceiveState.Data = null;
		return true;
	}
}
