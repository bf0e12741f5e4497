/*
 * Builds a request from a mode and access data, then reads back a system entry through a
 * CodeMeterSession exchange. Callers call SetAccess, then SetSession if needed. TryGetSessionInfo
 * serializes the stored request, TryValidateResponse keeps the returned entry and its filtered
 * status, and GetState then exposes that entry.
 */
using CodeMeter.Managing;

namespace CodeMeter
{
	internal class AccessItem : CodeMeterSession
	{
		public AccessItem()
		{
			this.State = CommandCode.ReadData;
		}

		public void SetAccess(uint mode, CmAccess access)
		{
			// Only the bits of 19 survive from mode, and bit 268435456 is always set on top; mode
			// 255 becomes 19, then 268435475.
			this.Access.Mode = (mode & 19U);
			this.Access.Mode |= 268435456U;
			this.Access.Access = access;
		}

		public void SetSession(ushort session)
		{
			// Writes into the access object that SetAccess stored, so calling SetAccess afterwards
			// replaces it and loses this session.
			this.Access.Access.Session = session;
		}

		public HCMSysEntry GetState()
		{
			// A zero handle means no entry was obtained, so callers get null instead of an empty
			// entry.
			if (this.SysEntry.Entry.handle == 0U)
			{
				return null;
			}
			return this.SysEntry.Entry;
		}

		public override bool TryGetSessionInfo(out byte[] data)
		{
			AccessRequest request = new AccessRequest();
			this.SetState(ref request.Command, this.State);
			UIntHelper.Assign(ref request.Mode, this.Access.Mode);
			request.Access = this.Access.Access;
			data = Serializer.ToByteArray(request);
			return true;
		}

		public override bool TryValidateResponse(byte[] response)
		{
			// A reply too short to hold a SysEntryResponse is rejected before LastError or the
			// entry change.
			if (response.Length < Serializer.SizeOf(typeof(SysEntryResponse)))
			{
				return false;
			}
			SysEntryResponse entryResponse = (SysEntryResponse)Serializer.FromByteArray(typeof(SysEntryResponse), response);
			this.LastError = base.FilterError(entryResponse.Status);
			this.SysEntry.Entry = this.CopyEntry(entryResponse.Entry);
			return true;
		}

		protected AccessRequest Access = new AccessRequest();

		protected SysEntryResponse SysEntry = new SysEntryResponse();
	}
}
