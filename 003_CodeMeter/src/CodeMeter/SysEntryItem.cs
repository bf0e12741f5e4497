/*
 * Sends a system entry with extra flag bits and reads back a reply holding one value. SetSysEntry
 * must run first to fill the entry. TryGetSessionInfo then serializes it with the command, and
 * TryValidateResponse stores the value and filtered status that GetState reports as a boolean.
 */
using CodeMeter.Managing;

namespace CodeMeter
{
	internal class SysEntryItem : CodeMeterSession
	{
		public SysEntryItem()
		{
			this.State = CommandCode.WriteData;
		}

		public void SetSysEntry(HCMSysEntry entry, uint flags)
		{
			this.SysEntryState.Entry = entry.Clone();
			// The flags are OR-ed into the handle of the stored entry, so they only add bits.
			this.SysEntryState.Entry.handle |= flags;
		}

		public bool GetState()
		{
			// Any nonzero value counts as true; only 0 gives false.
			return this.ResultState.Value > 0U;
		}

		public override bool TryGetSessionInfo(out byte[] data)
		{
			SysEntryRequest request = new SysEntryRequest();
			this.SetState(ref request.Command, this.State);
			this.AssignEntry(ref request.Entry, this.SysEntryState.Entry);
			data = Serializer.ToByteArray(request);
			return true;
		}

		public override bool TryValidateResponse(byte[] response)
		{
			// A reply too short to hold a ValueResponse is rejected, and the previous value and
			// error are kept.
			if (response.Length < Serializer.SizeOf(typeof(ValueResponse)))
			{
				return false;
			}
			ValueResponse valueResponse = (ValueResponse)Serializer.FromByteArray(typeof(ValueResponse), response);
			this.LastError = this.FilterError(valueResponse.Status);
			this.ResultState.Value = UIntHelper.Identity(valueResponse.Value);
			return true;
		}

		protected SysEntryRequest SysEntryState = new SysEntryRequest();

		protected ValueResponse ResultState = new ValueResponse();
	}
}
