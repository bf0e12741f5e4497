/*
 * Builds a request holding a handle combined with flags, an option, a list of CmFas items
 * serialized as FasEntry records, and a data block. The header's Count field carries the largest
 * number of items the caller accepts. The reply is decoded into Value, Length and at most Count
 * records, which are converted back to CmFas. GetState computes the request size and ReadFlagByte
 * computes the largest reply size. Calls go in this order: PrepareUpdate, TryGetSessionInfo,
 * TryValidateResponse, then TryGetFiles or TryGetCount.
 */
using System;
using CodeMeter;

namespace CodeMeter;

internal class RemoteUpdateRequest : CodeMeterSession
{
	/// <summary>
	/// Start holds the handle and flags, End the option, Offset the data byte count, Length the
	/// entry count and Count the largest number of entries accepted back.
	/// </summary>
	protected CodeMeterSession.FasRequestWithData UpdateSendState = new CodeMeterSession.FasRequestWithData();

	/// <summary>
	/// Length is the entry total the reply reports, and FasItems holds the entries actually
	/// decoded.
	/// </summary>
	protected CodeMeterSession.FasResponseWithItems UpdateReceiveState = new CodeMeterSession.FasResponseWithItems();

	public RemoteUpdateRequest()
	{
		State = CodeMeterSession.CommandCode.ReadMemory;
	}

	public void PrepareUpdate(HCMSysEntry entry, CmExecuteRemoteUpdateOption option, byte[] data, CmFas[] files, uint maxCount, uint handleFlags)
	{
		// With a null entry Start keeps its previous value, and handleFlags is still OR-ed into
		// it.
		if (entry != null)
		{
			UpdateSendState.Start = entry.handle;
		}
		UpdateSendState.Start |= handleFlags;
		UpdateSendState.End = (uint)option;
		// Null data or files become empty arrays, so TryGetSessionInfo copies nothing for them.
		if (data != null)
		{
			UpdateSendState.Offset = (uint)data.Length;
			UpdateSendState.Data = new byte[data.Length];
			Array.Copy(data, 0, UpdateSendState.Data, 0, data.Length);
		}
		else
		{
			UpdateSendState.Offset = 0u;
			UpdateSendState.Data = new byte[0];
		}
		if (files != null)
		{
			UpdateSendState.Length = (uint)files.Length;
			UpdateSendState.app = new CmFas[files.Length];
			Array.Copy(files, 0, UpdateSendState.app, 0, files.Length);
		}
		else
		{
			UpdateSendState.Length = 0u;
			UpdateSendState.app = new CmFas[0];
		}
		UpdateSendState.Count = maxCount;
	}

	public bool TryGetFiles(out CmFas[] files)
	{
		// The result holds the smaller of the reported total and Count, so a reply reporting 5
		// entries with Count 3 yields 3.
		files = new CmFas[(int)Math.Min(UpdateReceiveState.Length, UpdateSendState.Count)];
		if (UpdateReceiveState.FasItems != null)
		{
			Array.Copy(UpdateReceiveState.FasItems, 0, files, 0, files.Length);
		}
		if (UpdateReceiveState.Value == 0)
		{
			return false;
		}
		return UpdateReceiveState.Value <= UpdateSendState.Count;
	}

	public bool TryGetCount(out uint count)
	{
		// The count can exceed maxCount, because it is the reply's full total.
		count = UpdateReceiveState.Length;
		return UpdateReceiveState.Value != 0;
	}

	public override bool TryGetSessionInfo(out byte[] packet)
	{
		CodeMeterSession.FasRequest request = new CodeMeterSession.FasRequest();
		SetState(ref request.Command, State);
		UIntHelper.Assign(ref request.Start, UpdateSendState.Start);
		UIntHelper.Assign(ref request.End, UpdateSendState.End);
		UIntHelper.Assign(ref request.Count, UpdateSendState.Count);
		UIntHelper.Assign(ref request.Length, UpdateSendState.Length);
		UIntHelper.Assign(ref request.Offset, UpdateSendState.Offset);
		byte[] array = CodeMeter.Managing.Serializer.ToByteArray(request);
		// The size is the header, plus Length records, plus Offset data bytes. For example, a
		// 20-byte header, two 16-byte records and 10 data bytes give 62.
		packet = new byte[array.Length + (long)UpdateSendState.Length * (long)CodeMeter.Managing.Serializer.SizeOf(typeof(FasEntry)) + UpdateSendState.Offset];
		Array.Copy(array, 0, packet, 0, array.Length);
		int position = array.Length;
		CmFas[] files = UpdateSendState.app;
		// The records are written in order straight after the header, and the data block follows
		// them, matching the size GetState computes.
		for (int i = 0; i < files.Length; i++)
		{
			byte[] entryBytes = CodeMeter.Managing.Serializer.ToByteArray(new FasEntry(files[i]));
			Array.Copy(entryBytes, 0, packet, position, entryBytes.Length);
			position += entryBytes.Length;
		}
		Array.Copy(UpdateSendState.Data, 0, packet, position, (int)UpdateSendState.Offset);
		return true;
	}

	public override bool TryValidateResponse(byte[] response)
	{
		// The reply must be large enough for the header plus Count full records, as ReadFlagByte
		// computes, even when fewer records are reported.
		if (response.Length < ReadFlagByte())
		{
			return false;
		}
		CodeMeterSession.FasResponse header = (CodeMeterSession.FasResponse)CodeMeter.Managing.Serializer.FromByteArray(typeof(CodeMeterSession.FasResponse), response);
		LastError = FilterError(header.Status);
		UpdateReceiveState.Value = UIntHelper.Identity(header.Value);
		UpdateReceiveState.Length = UIntHelper.Identity(header.Length);
		// Only the smaller of Count and the reported Length is decoded, so Count 4 with Length 2
		// decodes 2.
		UpdateReceiveState.FasItems = new CmFas[(int)Math.Min(UpdateSendState.Count, UpdateReceiveState.Length)];
		// The records begin right after the FasResponse header.
		int position = CodeMeter.Managing.Serializer.SizeOf(typeof(CodeMeterSession.FasResponse));
		for (int i = 0; i < UpdateReceiveState.FasItems.Length; i++)
		{
			FasEntry entry = new FasEntry();
			byte[] entryBytes = new byte[entry.GetSize()];
			Array.Copy(response, position, entryBytes, 0, entryBytes.Length);
			position += entryBytes.Length;
			// Each record is filled from its own slice of the reply and then converted to a CmFas
			// with aui.
			CodeMeter.Managing.Serializer.TryFillObject(entryBytes, entry);
			UpdateReceiveState.FasItems[i] = entry.aui();
		}
		return true;
	}

	public uint GetState()
	{
		// Returns the byte size of the packet that TryGetSessionInfo builds, truncated to uint.
		return (uint)(CodeMeter.Managing.Serializer.SizeOf(typeof(CodeMeterSession.FasRequest)) + UpdateSendState.Offset + (long)UpdateSendState.Length * CodeMeter.Managing.Serializer.SizeOf(typeof(FasEntry)));
	}

	public uint ReadFlagByte()
	{
		// Returns the largest reply size (the header plus Count records), which
		// TryValidateResponse uses as its minimum.
		return (uint)(CodeMeter.Managing.Serializer.SizeOf(typeof(CodeMeterSession.FasResponse)) + (long)UpdateSendState.Count * CodeMeter.Managing.Serializer.SizeOf(typeof(FasEntry)));
	}
}
