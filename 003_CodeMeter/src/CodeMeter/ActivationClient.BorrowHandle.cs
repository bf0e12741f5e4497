/*
 * Borrows, releases and validates a license through the manager. Each public method reads borrow
 * client and borrow data info from the current entry, builds a CmAccess2 request and acquires an
 * entry with it. Borrowing and releasing then derive a 16-byte key with EncryptRequest, use it to
 * AES-encrypt an enable-block update in WriteEnableBlock, and program a BoxIdentity item. Both of
 * them replace the shared entry field along the way. The int-returning methods give 0 on success
 * and otherwise a nonzero code, mostly the manager's last error.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace CodeMeter
{
	internal partial class ActivationClient : CodeMeterSession
	{
		internal partial class BorrowHandle : IDisposable
		{
			private const CmAccess.Option ServerBorrowAccess = (CmAccess.Option)0x00400100;
			private const CmBaseCrypt.Option DirectCryptControl = (CmBaseCrypt.Option)0x03000002;
			private const CmEnablingWriteUpdate.Option EnableBlockUpdate = (CmEnablingWriteUpdate.Option)9;
			private const GlobalProgrammingOption BoxIdentityProgramming = (GlobalProgrammingOption)95;
			private const GlobalProgrammingOption EnablingUpdateProgramming = (GlobalProgrammingOption)11;

			/// <summary>
			/// Borrows the license described by the current entry's borrow client and borrow data.
			/// The order matters: the borrowed entry must be acquired before EncryptRequest can
			/// derive the key from it, and the enable block is written before the new box info is
			/// read for the identity. A maxLifeTime of 0 leaves the duration uncapped by the caller
			/// and skips setting the runtime version.
			/// </summary>
			public int BorrowLicense(uint maxLifeTime)
			{
				int result = 0;
				CmBorrowClient client = (CmBorrowClient)manager.GetInfo(Entry(), CmGetInfoOption.CmBorrowClient);
				if (client == null)
				{
					return (int)manager.GetLastError();
				}

				CmBorrowData borrowData = (CmBorrowData)manager.GetInfo(Entry(), CmGetInfoOption.CmBorrowData);
				if (borrowData == null)
				{
					return (int)manager.GetLastError();
				}

				// Proceeds only if bit 0 or bit 8 of Status is set. With Status 0x100 the check
				// passes; with Status 0x2 it reports the error and returns 227.
				if ((borrowData.Status & 1u) != 1u && (borrowData.Status & 256u) != 256u)
				{
					manager.ReportError(ErrorCodes2.BorrowLicenseIsEnabled);
					return 227;
				}

				CmAccess2 access = new CmAccess2();
				access.Ctrl = CmAccess.Option.BorrowAccess;
				access.FirmCode = client.FirmCode;
				access.ProductCode = client.ProductCode;
				access.Borrow = borrowData;
				access.Credential.MaxLifeTime = maxLifeTime;
				if (maxLifeTime > 0u)
				{
					access.UsedRuntimeVersion = (uint)Api.CmSetVersion(5, 20, 0);
				}

				// A nonempty label becomes the request's server name. A label longer than 128
				// characters is refused with 105, but only when the client has a server name.
				if (Label() != null && Label().Length > 0)
				{
					if (client.ServerName != null && Label().Length > 128)
					{
						return 105;
					}
					access.Servername = Label();
				}

				// Replaces the shared entry with the newly acquired borrow entry, which the
				// following info, key and enable-block steps use.
				entry = manager.AcquireEntry(CmAccessOption.LocalLan, access);
				if (entry == null)
				{
					return (int)manager.GetLastError();
				}

				CmSystem system = (CmSystem)manager.GetInfo(entry, CmGetInfoOption.System);
				if (system == null)
				{
					return (int)manager.GetLastError();
				}

				CmBoxInfo boxInfo = (CmBoxInfo)manager.GetInfo(Entry(), CmGetInfoOption.BoxInfo);
				if (boxInfo == null)
				{
					return (int)manager.GetLastError();
				}

				// EncryptRequest fills this 16-byte buffer with the key that WriteEnableBlock then
				// uses for AES.
				byte[] key = new byte[16];
				result = EncryptRequest(entry, access.FirmCode, access.ProductCode, borrowData.FirmCode, borrowData.ProductCode, borrowData.FeatureMap, boxInfo.BoxMask, boxInfo.SerialNumber, key);
				if (result != 0)
				{
					return result;
				}

				// Comes back as uint.MaxValue when no matching borrow item exists.
				uint duration = GetCheckoutDuration(entry, maxLifeTime);
				result = WriteEnableBlock(true, (int)client.EnableBlock, key, duration);
				if (result != 0)
				{
					return result;
				}

				CmBoxInfo borrowedBoxInfo = (CmBoxInfo)manager.GetInfo(entry, CmGetInfoOption.BoxInfo);
				if (borrowedBoxInfo == null)
				{
					return (int)manager.GetLastError();
				}

				BoxIdentity identity = new BoxIdentity();
				identity.BoxMask = borrowedBoxInfo.BoxMask;
				identity.SerialNumber = borrowedBoxInfo.SerialNumber;

				// The host name written into the identity is the local computer name when the
				// server name is missing, empty, "localhost" or longer than 128 characters, and
				// the server name otherwise. nameOffset starts at 0, so the name is written from
				// the start of HostName.
				int nameOffset = 0;
				if (client.ServerName == null
					|| client.ServerName == string.Empty
					|| client.ServerName == "localhost"
					|| client.ServerName.Length > 128)
				{
					Managing.Serializer.TryWriteString(system.ComputerName, identity.HostName, ref nameOffset, system.ComputerName.Length);
				}
				else
				{
					Managing.Serializer.TryWriteString(client.ServerName, identity.HostName, ref nameOffset, client.ServerName.Length);
				}

				byte[] response;
				if (!manager.ProgramItem(Entry(), BoxIdentityProgramming, ((ICmGetSet)identity).Get(), out response))
				{
					return (int)manager.GetLastError();
				}
				return 0;
			}

			/// <summary>
			/// Returns a borrowed license. It acquires an entry on the server box recorded in the
			/// borrow client, programs an empty BoxIdentity, and disables the enable block with a
			/// key derived as in borrowing. It then acquires and at once releases a BorrowRelease
			/// entry built from the current borrow data.
			/// </summary>
			public int ReleaseBorrow()
			{
				int result = 0;
				CmBorrowClient client = (CmBorrowClient)manager.GetInfo(Entry(), CmGetInfoOption.CmBorrowClient);
				if (client == null)
				{
					return (int)manager.GetLastError();
				}

				CmAccess2 access = new CmAccess2();
				access.Ctrl = ServerBorrowAccess;
				access.FirmCode = client.FirmCode;
				access.ProductCode = client.ProductCode;
				access.BoxMask = client.ServerBoxMask;
				access.SerialNumber = client.ServerBoxSerial;
				access.Servername = client.ServerName;
				entry = manager.AcquireEntry(CmAccessOption.LocalLan, access);
				if (entry == null)
				{
					return (int)manager.GetLastError();
				}

				CmBoxInfo boxInfo = (CmBoxInfo)manager.GetInfo(Entry(), CmGetInfoOption.BoxInfo);
				if (boxInfo == null)
				{
					return (int)manager.GetLastError();
				}

				// The identity is programmed with its default content, unlike BorrowLicense, which
				// fills in box mask, serial and host name.
				BoxIdentity identity = new BoxIdentity();
				byte[] response;
				if (!manager.ProgramItem(Entry(), BoxIdentityProgramming, ((ICmGetSet)identity).Get(), out response))
				{
					return (int)manager.GetLastError();
				}

				CmBoxEntry boxEntry = (CmBoxEntry)manager.GetInfo(Entry(), CmGetInfoOption.EntryInfo);
				if (boxEntry == null)
				{
					return (int)manager.GetLastError();
				}

				byte[] key = new byte[16];
				result = EncryptRequest(entry, access.FirmCode, access.ProductCode, boxEntry.FirmCode, boxEntry.ProductCode, boxEntry.FeatureMap, boxInfo.BoxMask, boxInfo.SerialNumber, key);
				if (result != 0)
				{
					return result;
				}

				// Disabling passes uint.MaxValue as the duration, but WriteEnableBlock ignores the
				// duration when enable is false and sets the disable time to uint.MaxValue itself.
				result = WriteEnableBlock(false, (int)client.EnableBlock, key, uint.MaxValue);
				if (result != 0)
				{
					return result;
				}

				CmBorrowData borrowData = (CmBorrowData)manager.GetInfo(Entry(), CmGetInfoOption.CmBorrowData);
				if (borrowData == null)
				{
					return (int)manager.GetLastError();
				}

				// The same request object is reused with only Ctrl and Borrow changed, so firm
				// code, product code, box mask, serial and server name stay those of the server
				// box.
				access.Ctrl = CmAccess.Option.BorrowRelease;
				access.Borrow = borrowData;
				// The current entry is released before it is replaced, and only when it has a
				// positive handle.
				if (entry != null && entry.handle > 0u)
				{
					manager.ReleaseEntry(entry);
				}

				entry = manager.AcquireEntry(CmAccessOption.LocalLan, access);
				if (entry == null)
				{
					return (int)manager.GetLastError();
				}

				// The release entry is needed only for the acquire call itself and is released
				// right away; result is still 0 at this point.
				manager.ReleaseEntry(entry);
				return result;
			}

			/// <summary>
			/// Checks a borrow by acquiring a BorrowValidate entry from the current borrow client
			/// and borrow data; a successful acquire alone gives 0. The acquired entry stays in a
			/// local, so the shared entry is left unchanged.
			/// </summary>
			public int ValidateBorrow()
			{
				CmBorrowClient client = (CmBorrowClient)manager.GetInfo(Entry(), CmGetInfoOption.CmBorrowClient);
				if (client == null)
				{
					return (int)manager.GetLastError();
				}

				CmBorrowData borrowData = (CmBorrowData)manager.GetInfo(Entry(), CmGetInfoOption.CmBorrowData);
				if (borrowData == null)
				{
					return (int)manager.GetLastError();
				}

				CmAccess2 access = new CmAccess2();
				access.Ctrl = CmAccess.Option.BorrowValidate;
				access.FirmCode = client.FirmCode;
				access.ProductCode = client.ProductCode;
				access.Borrow = borrowData;
				HCMSysEntry validationEntry = manager.AcquireEntry(CmAccessOption.LocalLan, access);
				if (validationEntry == null)
				{
					return (int)manager.GetLastError();
				}
				return 0;
			}

			/// <summary>
			/// Finds the first borrow item on borrowEntry whose firm and product code match the
			/// current entry info and whose feature map contains every bit of the entry's map; for
			/// example, entry map 0x5 matches item map 0x7 but not 0x4. Its checkout duration is
			/// capped by a nonzero maxDuration: item 120 with max 60 gives 60, and with max 0 gives
			/// 120. Missing info, no items or no match give uint.MaxValue.
			/// </summary>
			protected uint GetCheckoutDuration(HCMSysEntry borrowEntry, uint maxDuration)
			{
				CmBoxEntry boxEntry = (CmBoxEntry)manager.GetInfo(Entry(), CmGetInfoOption.EntryInfo);
				if (boxEntry == null)
				{
					return uint.MaxValue;
				}

				CmBorrowItem[] items = (CmBorrowItem[])manager.GetInfo(borrowEntry, CmGetInfoOption.CmBorrowItems);
				if (items == null || items.Length == 0)
				{
					return uint.MaxValue;
				}

				for (int i = 0; i < items.Length; i++)
				{
					if (items[i].FirmCode == boxEntry.FirmCode
						&& items[i].ProductCode == boxEntry.ProductCode
						&& (boxEntry.FeatureMap & items[i].FeatureMap) == boxEntry.FeatureMap)
					{
						if (maxDuration <= 0u)
						{
							return items[i].CheckoutDuration;
						}
						return Math.Min(items[i].CheckoutDuration, maxDuration);
					}
				}
				return uint.MaxValue;
			}

			/// <summary>
			/// Builds a time-pin enabling update for the given enable block and appends the app
			/// context read from the entry. It encrypts everything after the first byte with
			/// AES-CBC under key and programs the result, using the firm update counter of the
			/// first internal entry info.
			/// </summary>
			protected int WriteEnableBlock(bool enable, int enableBlockIndex, byte[] key, uint durationMinutes)
			{
				int result = 0;
				CmInternalEntryInfo[] entryInfos = (CmInternalEntryInfo[])manager.GetInfo(Entry(), CmGetInfoOption.InternalEntryInfo);
				if (entryInfos == null || entryInfos.Length == 0)
				{
					return (int)manager.GetLastError();
				}

				CmInternalEntryInfo entryInfo = entryInfos[0];
				CmEnablingWriteUpdate update = new CmEnablingWriteUpdate();
				update.EnableBlockIndex = (byte)enableBlockIndex;
				update.Ctrl = EnableBlockUpdate;
				update.FirmUpdateCounter = entryInfo.FirmUpdateCounter;
				update.EnableBlockItem.Index = (byte)enableBlockIndex;
				update.EnableBlockItem.Option = enable
					? CmEnablingEnableBlockItem.OptionList.Enabled
					: CmEnablingEnableBlockItem.OptionList.Disabled;
				update.EnableBlockItem.Type = CmEnablingEnableBlockItem.TypeList.TimePin;

				CmTime disableTime = new CmTime();
				CmEnablingTimePin timePin = new CmEnablingTimePin();
				if (enable)
				{
					// The disable time counts seconds since 2000-01-01 plus the duration converted
					// from minutes; for 60 minutes it lies 3600 seconds after now.
					TimeSpan sinceEpoch = DateTime.UtcNow.Subtract(new DateTime(2000, 1, 1, 0, 0, 0));
					disableTime.SetTime((uint)sinceEpoch.TotalSeconds + durationMinutes * 60u);
				}
				else
				{
					disableTime.SetTime(uint.MaxValue);
				}
				timePin.DisableTime = disableTime;
				timePin.Text = "";
				timePin.EnableAccessCode = new byte[0];
				update.EnableBlockItem.TimePin = timePin;

				// The length is summed from the fixed part sizes 7, 4 and 7 plus the 16-byte app
				// context, giving 34.
				byte[] appContext = new byte[16];
				uint length = 7u;
				length += 4u;
				length += 7u;
				length += (uint)appContext.Length;

				CmEnablingAppContext context = new CmEnablingAppContext();
				// ReadEnabling replaces appContext with the context read from the entry; the
				// assert below expects it to be 16 bytes.
				if (!manager.ReadEnabling(Entry(), context, out appContext, (uint)appContext.Length))
				{
					return (int)manager.GetLastError();
				}

				// Rounds 34 up to whole 16-byte AES blocks: 3 blocks give 48 encrypted bytes, and
				// one leading byte makes a total length of 49.
				uint blockCount = length / 16u;
				if (length % 16u != 0u)
				{
					blockCount++;
				}
				uint encryptedLength = 16u * blockCount;
				Trace.Assert(encryptedLength % 16u == 0u);
				length = encryptedLength + 1u;
				Trace.Assert(appContext.Length == 16);

				// Data is 49 bytes, with the serialized update at the start and the app context in
				// its last 16 bytes, from offset 33.
				byte[] data = new byte[length - 16u + (uint)appContext.Length];
				Array.Copy(update.Get(), 0, data, 0, update.GetSize());
				Array.Copy(appContext, 0, data, (int)length - 16, appContext.Length);
				update.Set(data);

				// The 48 bytes after the first byte are copied into an 80-byte buffer, encrypted
				// in CBC mode and copied back, so byte 0 stays plain.
				uint bufferLength = 80u;
				byte[] buffer = new byte[bufferLength];
				Array.Copy(data, 1, buffer, 0, (int)encryptedLength);
				AesCipher cipher = new AesCipher();
				cipher.SetKey(key);
				cipher.EncryptCbc(buffer, 0, ref bufferLength);
				Array.Copy(buffer, 0, data, 1, (int)encryptedLength);

				byte[] response;
				if (!manager.ProgramItem(Entry(), EnablingUpdateProgramming, data, out response))
				{
					return (int)manager.GetLastError();
				}
				return result;
			}

			/// <summary>
			/// Derives a 16-byte value. The IDs are packed into 26 bytes in this order: five uints,
			/// a ushort box mask and a uint serial. These bytes are hashed with SHA-256, the hash
			/// goes through direct encryption on borrowEntry, and its first 16 bytes are copied to
			/// output. Changing the field order or sizes changes the derived key, and a Process
			/// result of 0 counts as failure.
			/// </summary>
			protected int EncryptRequest(HCMSysEntry borrowEntry, uint firmCode, uint productCode, uint itemFirmCode, uint itemProductCode, uint featureMap, ushort boxMask, uint serialNumber, byte[] output)
			{
				int result = 0;
				byte[] request = new byte[26];
				int offset = 0;
				Managing.Serializer.TryWriteUInt(firmCode, request, ref offset);
				Managing.Serializer.TryWriteUInt(productCode, request, ref offset);
				Managing.Serializer.TryWriteUInt(itemFirmCode, request, ref offset);
				Managing.Serializer.TryWriteUInt(itemProductCode, request, ref offset);
				Managing.Serializer.TryWriteUInt(featureMap, request, ref offset);
				Managing.Serializer.TryWriteUShort(boxMask, request, ref offset);
				Managing.Serializer.TryWriteUInt(serialNumber, request, ref offset);

				byte[] hash;
				manager.ComputeSha256(request, out hash);

				CmCrypt crypt = new CmCrypt();
				crypt.BaseCrypt.Ctrl = DirectCryptControl;
				crypt.BaseCrypt.KeyExtType = 137u;
				if (manager.Process(borrowEntry, CmCryptOption.DirectEncryption, crypt, hash, 0, 16u) == 0)
				{
					return (int)manager.GetLastError();
				}

				Array.Copy(hash, 0, output, 0, 16);
				return result;
			}
		}

		internal partial class BufferTable
		{
			protected Hashtable Buffers;
			internal static readonly object SyncRoot;

			/// <summary>
			/// Each new table runs InitializeBuffers before the constructor returns.
			/// </summary>
			public BufferTable()
			{
				InitializeBuffers();
			}
		}
	}
}
