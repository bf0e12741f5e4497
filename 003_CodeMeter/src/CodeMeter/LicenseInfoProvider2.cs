/*
 * Builds a get-info request for one system entry, sends it through the session base class, and
 * turns the reply's payload into typed objects. ConfigureEntry must run first: it stores the
 * entry, the info option (Answer) and the flags in entryState. TryGetSessionInfo copies those into
 * each outgoing request, and GetState later reuses Answer to pick the matching decoder.
 * TryValidateResponse fills infoBuffer with the payload that follows an 8-byte header, and
 * GetDataSize and GetState both read that shared buffer. DecodeInfo maps each option to a
 * fixed-size struct, an array of records, raw bytes or text, and returns null when too little data
 * arrived.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CodeMeter.Managing;

namespace CodeMeter {

	internal class LicenseInfoProvider2 : CodeMeterSession {
		/// <summary>
		/// Holds the settings from ConfigureEntry; its Command field is not set here, because
		/// TryGetSessionInfo takes the command from State instead.
		/// </summary>
		protected SysEntryInfoRequest entryState = new SysEntryInfoRequest();
		/// <summary>
		/// Value is the payload length actually kept after clamping, and Data holds the copied
		/// bytes, or null when the payload was empty.
		/// </summary>
		protected ExtendedResponseWithData infoBuffer = new ExtendedResponseWithData();

		public LicenseInfoProvider2()  {
			// The command code is fixed at construction and copied into every request that
			// TryGetSessionInfo builds.
			State = CommandCode.CreateFile;
		}

		public void ConfigureEntry(HCMSysEntry entry, uint answer, int flags, uint handleFlags) {
			// Works on the value returned by Clone, so the OR below is applied to that value and
			// not to the argument itself.
			entryState.Entry = entry.Clone();
			entryState.Entry.handle |= handleFlags;
			entryState.Answer = answer;
			// A negative flags value selects a default that depends on answer: 4 when answer is
			// 16, otherwise 61440. For example, flags -1 with answer 16 stores 4. Non-negative
			// flags are cast and stored unchanged.
			if (flags < 0) {
				entryState.Flags = (uint)((answer == 16u) ? 4 : 61440);
				return;
			}
			entryState.Flags = (uint)flags;
		}

		public object GetState() {
			// Answer doubles as the info option, so the decoder chosen here matches the option
			// that was sent; call this only after TryValidateResponse has filled infoBuffer for
			// that request.
			return DecodeInfo((CmGetInfoOption)entryState.Answer, infoBuffer);
		}

		/// <summary>
		///    Gets the size of the received information data
		/// </summary>
		/// <returns></returns>
		public uint GetDataSize() {
			// Reports the count after clamping to the bytes actually received, which may be
			// smaller than the length the reply claimed.
			return infoBuffer.Value;
		}

		/// <inheritdoc />
		public override bool TryGetSessionInfo(out byte[] data) {
			// A fresh request is built rather than serializing entryState, so State supplies the
			// command and entryState stays as configured for repeated calls.
			SysEntryInfoRequest request = new SysEntryInfoRequest();
			SetState(ref request.Command, State);
			AssignEntry(ref request.Entry, entryState.Entry);
			UIntHelper.Assign(ref request.Answer, entryState.Answer);
			UIntHelper.Assign(ref request.Flags, entryState.Flags);
			data = Serializer.ToByteArray(request);
			return true;
		}

		/// <inheritdoc />
		public override bool TryValidateResponse(byte[] data) {
			// A reply shorter than the header struct is rejected before LastError or infoBuffer
			// are touched, so the previous payload stays in place.
			if (data.Length < Serializer.SizeOf(typeof(ExtendedResponse))) {
				return false;
			}
			ExtendedResponse response = (ExtendedResponse)Serializer.FromByteArray(typeof(ExtendedResponse), data);
			// A failing status is recorded but does not make validation fail; the method still
			// returns true, so callers must check LastError.
			LastError = FilterError(response.Status);
			// The payload starts after an 8-byte header, and the claimed length is clamped to the
			// bytes present. For example, a 20-byte reply claiming 100 gives received 12, so Value
			// becomes 12 and bytes 8 to 19 are copied; an 8-byte reply gives 0.
			long received = Math.Max(0L, (long)data.Length - 8L);
			infoBuffer.Value = (uint)Math.Min((long)UIntHelper.Identity(response.Value), received);
			// Cleared first so that an empty reply does not leave the previous call's payload
			// behind.
			infoBuffer.Data = null;
			if (infoBuffer.Value > 0) {
				infoBuffer.Data = new byte[infoBuffer.Value];
				Array.Copy(data, 8, infoBuffer.Data, 0, (int)infoBuffer.Value);
			}
			return true;
		}

		public static object DecodeInfo(CmGetInfoOption option, ExtendedResponseWithData response) {
			int size;
			byte[] item;
			// Only the bits in CmdMask choose the decoder; any other bits in the option are
			// ignored here.
			switch (option & CmGetInfoOption.CmdMask) {
				// Fixed-size cases return null when the payload is shorter than the struct;
				// otherwise they deserialize from the start of Data and ignore any extra bytes.
				case CmGetInfoOption.BoxControl:
				size = Serializer.SizeOf(typeof(CmBoxControl));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmBoxControl), response.Data);

				case CmGetInfoOption.BoxInfo:
				size = Serializer.SizeOf(typeof(CmBoxInfo));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmBoxInfo), response.Data);

				case CmGetInfoOption.BoxSecurity:
				size = Serializer.SizeOf(typeof(CmBoxSecurity));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmBoxSecurity), response.Data);

				case CmGetInfoOption.BoxTime:
				size = Serializer.SizeOf(typeof(CmBoxTime));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmBoxTime), response.Data);

				// Array cases take the count as Value / size with integer division, so a trailing
				// partial record is dropped and an empty payload yields an empty array, not null.
				// For example, Value 70 with size 32 gives 2 records from bytes 0 to 63. The item
				// buffer is reused, with each record copied into it before parsing.
				case CmGetInfoOption.EntryData: {
					size = Serializer.SizeOf(typeof(CmEntryData));
					CmEntryData[] entries = new CmEntryData[response.Value / size];
					item = new byte[size];
					for (int i = 0; i < entries.Length; i++) {
						Array.Copy(response.Data, i * size, item, 0, size);
						entries[i] = new CmEntryData();
						entries[i].Set(item);
					}
					return entries;
				}

				case CmGetInfoOption.EntryInfo:
				size = Serializer.SizeOf(typeof(EntryDataRecord));
				if (response.Value < size) {
					return null;
				}
				return ((EntryDataRecord)Serializer.FromByteArray(typeof(EntryDataRecord), response.Data)).ToEntryInfo();

				case CmGetInfoOption.InternalEntryInfo: {
					size = Serializer.SizeOf(typeof(CmInternalEntryInfo));
					CmInternalEntryInfo[] entries = new CmInternalEntryInfo[response.Value / size];
					item = new byte[size];
					for (int i = 0; i < entries.Length; i++) {
						Array.Copy(response.Data, i * size, item, 0, size);
						entries[i] = (CmInternalEntryInfo)Serializer.FromByteArray(typeof(CmInternalEntryInfo), item);
					}
					return entries;
				}

				case CmGetInfoOption.MemInfo:
				size = Serializer.SizeOf(typeof(CmMemInfo));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmMemInfo), response.Data);

				// Returns the raw payload bytes unparsed, or null when nothing was received.
				case CmGetInfoOption.SignedList:
				if (response.Value == 0u) {
					return null;
				}
				return response.Data;

				case CmGetInfoOption.SignedTime:
				size = Serializer.SizeOf(typeof(CmSignedTime));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmSignedTime), response.Data);

				case CmGetInfoOption.System:
				size = Serializer.SizeOf(typeof(LicenseItemF));
				if (response.Value < size) {
					return null;
				}
				return ((LicenseItemF)Serializer.FromByteArray(typeof(LicenseItemF), response.Data)).ToSystem();

				case CmGetInfoOption.Version:
				size = Serializer.SizeOf(typeof(CmVersion));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmVersion), response.Data);

				// Records here vary in length: each one parses from the rest of Data starting at
				// offset, and offset advances by that record's own GetSize until it reaches or
				// passes Value.
				case CmGetInfoOption.EnableBlockItems: {
					List<CmEnablingEnableBlockItemList> blockItems = new List<CmEnablingEnableBlockItemList>();
					int offset = 0;
					while (offset < response.Value) {
						CmEnablingEnableBlockItemList blockItem = new CmEnablingEnableBlockItemList();
						byte[] rest = new byte[response.Data.Length - offset];
						Array.Copy(response.Data, offset, rest, 0, rest.Length);
						blockItem.Set(rest);
						blockItems.Add(blockItem);
						offset += blockItem.GetSize();
					}
					return blockItems.ToArray();
				}

				// Both lookup options share one record layout, and FromByteArray reads each record
				// at its offset directly, so no scratch copy is needed.
				case CmGetInfoOption.EnableLookupItemsFi:
				case CmGetInfoOption.EnableLookupItemsPi: {
					size = Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry));
					CmEnablingEnableLookupEntry[] lookupEntries = new CmEnablingEnableLookupEntry[response.Value / size];
					for (int i = 0; i < lookupEntries.Length; i++) {
						lookupEntries[i] = (CmEnablingEnableLookupEntry)Serializer.FromByteArray(typeof(CmEnablingEnableLookupEntry), response.Data, i * size);
					}
					return lookupEntries;
				}

				case CmGetInfoOption.ChipInfo:
				size = Serializer.SizeOf(typeof(CmChipInfo));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmChipInfo), response.Data);

				case CmGetInfoOption.BoxStatus:
				// Reads the first 4 bytes as a UInt32 in the platform's byte order and casts the
				// result to the status flags.
				if (response.Value < 4u) {
					return null;
				}
				return new CmBoxStatus() { Status = (CmBoxStatus.Flags)BitConverter.ToUInt32(response.Data, 0) };

				case CmGetInfoOption.UsbChipInfo:
				size = Serializer.SizeOf(typeof(EnableInfoRecord));
				if (response.Value < size) {
					return null;
				}
				return ((EnableInfoRecord)Serializer.FromByteArray(typeof(EnableInfoRecord), response.Data)).ToUsbChipInfo();

				case CmGetInfoOption.NetInfoCluster: {
					size = Serializer.SizeOf(typeof(CmNetInfoCluster));
					CmNetInfoCluster[] clusters = new CmNetInfoCluster[response.Value / size];
					item = new byte[size];
					for (int i = 0; i < clusters.Length; i++) {
						Array.Copy(response.Data, i * size, item, 0, size);
						clusters[i] = (CmNetInfoCluster)Serializer.FromByteArray(typeof(CmNetInfoCluster), item);
					}
					return clusters;
				}

				case CmGetInfoOption.NetInfoUser: {
					size = Serializer.SizeOf(typeof(NetInfoUserRecord));
					CmNetInfoUser[] users = new CmNetInfoUser[response.Value / size];
					item = new byte[size];
					for (int i = 0; i < users.Length; i++) {
						Array.Copy(response.Data, i * size, item, 0, size);
						users[i] = ((NetInfoUserRecord)Serializer.FromByteArray(typeof(NetInfoUserRecord), item)).ToNetInfoUser();
					}
					return users;
				}

				case CmGetInfoOption.Credential:
				size = Serializer.SizeOf(typeof(CredentialData));
				if (response.Value < size) {
					return null;
				}
				return ((CredentialData)Serializer.FromByteArray(typeof(CredentialData), response.Data)).ToCredential();

				case CmGetInfoOption.SecurityVersion:
				size = Serializer.SizeOf(typeof(CmSecurityVersion));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmSecurityVersion), response.Data);

				case CmGetInfoOption.NetInfoUserExt: {
					size = Serializer.SizeOf(typeof(LicenseItemE));
					CmNetInfoUserExt[] users = new CmNetInfoUserExt[response.Value / size];
					item = new byte[size];
					// The loop stops at the smaller of the record count and
					// ActivationClient.GetMaxEntryCount(). Slots past that limit stay null, while
					// the array keeps the full count as its length.
					for (int i = 0; i < Math.Min((long)users.Length, (long)ActivationClient.GetMaxEntryCount()); i++) {
						Array.Copy(response.Data, i * size, item, 0, size);
						users[i] = ((LicenseItemE)Serializer.FromByteArray(typeof(LicenseItemE), item)).ToNetInfoUserExt();
					}
					return users;
				}

				case CmGetInfoOption.MemInfo2:
				size = Serializer.SizeOf(typeof(CmMemInfo2));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmMemInfo2), response.Data);

				case CmGetInfoOption.CmActLicenseInfo:
				size = Serializer.SizeOf(typeof(ActLicenseData));
				if (response.Value < size) {
					return null;
				}
				return ((ActLicenseData)Serializer.FromByteArray(typeof(ActLicenseData), response.Data)).ToActLicenseInfo();

				case CmGetInfoOption.CmActErrorInfo:
				size = Serializer.SizeOf(typeof(ActErrorData));
				if (response.Value < size) {
					return null;
				}
				return ((ActErrorData)Serializer.FromByteArray(typeof(ActErrorData), response.Data)).ToActErrorInfo();

				case CmGetInfoOption.CmActVersion:
				size = Serializer.SizeOf(typeof(CmVersion));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmVersion), response.Data);

				// Matched by the raw value 33 because the enum has no named member for it; this
				// case decodes a BoxInfoCache.
				case (CmGetInfoOption)33:
				size = Serializer.SizeOf(typeof(BoxInfoCache));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(BoxInfoCache), response.Data);

				case CmGetInfoOption.CmBorrowClient:
				size = Serializer.SizeOf(typeof(BorrowClientData));
				if (response.Value < size) {
					return null;
				}
				return ((BorrowClientData)Serializer.FromByteArray(typeof(BorrowClientData), response.Data)).ToBorrowClient();

				case CmGetInfoOption.CmBorrowData:
				size = Serializer.SizeOf(typeof(BorrowDataInfo));
				if (response.Value < size) {
					return null;
				}
				return ((BorrowDataInfo)Serializer.FromByteArray(typeof(BorrowDataInfo), response.Data)).ToBorrowData();

				case CmGetInfoOption.CmBorrowItems: {
					size = Serializer.SizeOf(typeof(CmBorrowItem));
					CmBorrowItem[] borrowItems = new CmBorrowItem[response.Value / size];
					item = new byte[size];
					for (int i = 0; i < borrowItems.Length; i++) {
						Array.Copy(response.Data, i * size, item, 0, size);
						borrowItems[i] = (CmBorrowItem)Serializer.FromByteArray(typeof(CmBorrowItem), item);
					}
					return borrowItems;
				}

				case CmGetInfoOption.EntryInfo2:
				size = Serializer.SizeOf(typeof(BoxInfoRecord));
				if (response.Value < size) {
					return null;
				}
				return ((BoxInfoRecord)Serializer.FromByteArray(typeof(BoxInfoRecord), response.Data)).ToEntryInfo2();

				// Like the lookup entries, each context is read at its offset without a scratch
				// copy.
				case CmGetInfoOption.EnableInfo: {
					size = Serializer.SizeOf(typeof(CmEnableContext));
					CmEnableContext[] contexts = new CmEnableContext[response.Value / size];
					for (int i = 0; i < contexts.Length; i++) {
						contexts[i] = (CmEnableContext)Serializer.FromByteArray(typeof(CmEnableContext), response.Data, i * size);
					}
					return contexts;
				}

				case CmGetInfoOption.CmActLicenseInfo2:
				size = Serializer.SizeOf(typeof(CmActLicenseInfo2));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmActLicenseInfo2), response.Data);

				case CmGetInfoOption.SystemStatus:
				size = Serializer.SizeOf(typeof(CmSystemStatus));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmSystemStatus), response.Data);

				case CmGetInfoOption.Communication:
				size = Serializer.SizeOf(typeof(ChipInfoRecord));
				if (response.Value < size) {
					return null;
				}
				return ((ChipInfoRecord)Serializer.FromByteArray(typeof(ChipInfoRecord), response.Data)).ToCommunication();

				case CmGetInfoOption.LtHistory: {
					size = Serializer.SizeOf(typeof(CmLtHistory));
					CmLtHistory[] history = new CmLtHistory[response.Value / size];
					item = new byte[size];
					for (int i = 0; i < history.Length; i++) {
						Array.Copy(response.Data, i * size, item, 0, size);
						history[i] = (CmLtHistory)Serializer.FromByteArray(typeof(CmLtHistory), item);
					}
					return history;
				}

				case CmGetInfoOption.LtTransferOptions:
				size = Serializer.SizeOf(typeof(LookupItem));
				if (response.Value < size) {
					return null;
				}
				return ((LookupItem)Serializer.FromByteArray(typeof(LookupItem), response.Data)).ToTransferOptions();

				case CmGetInfoOption.ListAllPi: {
					size = Serializer.SizeOf(typeof(LicenseItemN));
					CmPiEntryBase[] piEntries = new CmPiEntryBase[response.Value / size];
					item = new byte[size];
					for (int i = 0; i < piEntries.Length; i++) {
						Array.Copy(response.Data, i * size, item, 0, size);
						piEntries[i] = ((LicenseItemN)Serializer.FromByteArray(typeof(LicenseItemN), item)).ToPiEntry();
					}
					return piEntries;
				}

				case CmGetInfoOption.NamedUser: {
					size = Serializer.SizeOf(typeof(LicenseItemM));
					CmNamedUser[] namedUsers = new CmNamedUser[response.Value / size];
					item = new byte[size];
					for (int i = 0; i < namedUsers.Length; i++) {
						Array.Copy(response.Data, i * size, item, 0, size);
						namedUsers[i] = ((LicenseItemM)Serializer.FromByteArray(typeof(LicenseItemM), item)).ToNamedUser();
					}
					return namedUsers;
				}

				// Unlike the other cases, this one checks Data's length rather than Value and
				// returns an empty string instead of null. Only the first CmEntryData in the
				// payload is used.
				case CmGetInfoOption.PiText: {
					size = Serializer.SizeOf(typeof(CmEntryData));
					item = new byte[size];
					if (response.Data == null || response.Data.Length < size) {
						return string.Empty;
					}
					Array.Copy(response.Data, 0, item, 0, size);
					CmEntryData text = new CmEntryData();
					text.Set(item);
					// DataLen counts UTF-16 units, so the byte length is DataLen times
					// SizeOfUShort, clamped to Data's length. For example, DataLen 5 reads 10
					// bytes and yields 5 characters.
					if (text.DataLen < Serializer.SizeOfUShort || text.Data == null) {
						return string.Empty;
					}
					return Encoding.Unicode.GetString(text.Data, 0, (int)Math.Min((long)text.DataLen * (long)Serializer.SizeOfUShort, (long)text.Data.Length));
				}

				case CmGetInfoOption.ResetTime:
				// When the payload is too short, this returns a boxed int 0; otherwise it returns
				// a boxed ulong read from the first 8 bytes, so callers see different runtime
				// types.
				if (response.Value < Serializer.SizeOfULong) {
					return 0;
				}
				return BitConverter.ToUInt64(response.Data, 0);

				case CmGetInfoOption.CloudLicenseInfo:
				size = Serializer.SizeOf(typeof(CmCloudLicenseInfo));
				if (response.Value < size) {
					return null;
				}
				return Serializer.FromByteArray(typeof(CmCloudLicenseInfo), response.Data);

				// Unknown options return null, the same result as a too-short payload, so a null
				// alone does not tell the two cases apart.
				default:
				return null;
			}
		}
	}
}
