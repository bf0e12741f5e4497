/*
 * Builds the second form of the access request and reads back a system entry. SetAccess2 must come
 * first, because SetSessionAndType and SetVersion write into the wrapper it creates, and AddFlags
 * adds bits to the item id it prepares. TryGetSessionInfo serializes the request with the current
 * command. TryValidateResponse stores the returned entry and its filtered status for GetState.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal class AccessItemV2 : CodeMeterSession
	{
		public AccessItemV2()
		{
			this.State = CommandCode.ReadFlash;
		}

		public void SetAccess2(uint mode, CmAccess2 access)
		{
			// Same masking as the first form: mode 3 stays 3, then bit 268435456 makes it
			// 268435459.
			this.Access2.ItemId = (mode & 19U);
			this.Access2.ItemId |= 268435456U;
			// The new wrapper replaces any session, type or version set earlier, so those setters
			// must run after this call.
			this.Access2.ItemAccess = new AccessWrapper2(access);
		}

		public void SetSessionAndType(ushort session, byte type)
		{
			this.Access2.ItemAccess.sg.ᜁ = session;
			this.Access2.ItemAccess.sg.rv = type;
		}

		public void SetVersion(byte option, Version version)
		{
			this.Access2.ItemAccess.sg.ru = option;
			// The version is stored in the form that Api.CmSetVersion returns, not as the Version
			// object.
			this.Access2.ItemAccess.sg.ᜎ = Api.CmSetVersion(version);
		}

		public void AddFlags(uint flags)
		{
			// OR can only add bits, so the masked mode and the forced bit stay set.
			this.Access2.ItemId |= flags;
		}

		public HCMSysEntry GetState()
		{
			// A zero handle is reported as null, meaning no usable entry came back.
			if (this.SysEntry2.Entry.handle == 0U)
			{
				return null;
			}
			return this.SysEntry2.Entry;
		}

		public override bool TryGetSessionInfo(out byte[] data)
		{
			ItemAccessRequest request = new ItemAccessRequest();
			this.SetState(ref request.Command, this.State);
			UIntHelper.Assign(ref request.ItemId, this.Access2.ItemId);
			request.ItemAccess = this.Access2.ItemAccess;
			data = Serializer.ToByteArray(request);
			return true;
		}

		public override bool TryValidateResponse(byte[] response)
		{
			if (response.Length < Serializer.SizeOf(typeof(SysEntryResponse)))
			{
				// A reply shorter than a SysEntryResponse is rejected, and the previous entry and
				// error are kept.
				return false;
			}
			SysEntryResponse entryResponse = (SysEntryResponse)Serializer.FromByteArray(typeof(SysEntryResponse), response);
			this.LastError = base.FilterError(entryResponse.Status);
			this.SysEntry2.Entry = this.CopyEntry(entryResponse.Entry);
			return true;
		}

		protected ItemAccessRequest Access2 = new ItemAccessRequest();

		protected SysEntryResponse SysEntry2 = new SysEntryResponse();
	}
}
