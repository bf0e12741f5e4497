/*
 * Queries a local or network licensing runtime through `transport.Probe`, which is given a request
 * object plus request and response buffer sizes computed from serialized struct sizes.
 * `GetServers` also keeps server-list state in `names`, `retryCount` and `awaitingFirstServer`
 * between calls. A call with `SingleFirst` fetches the list and returns its first name, and later
 * calls with `Single` return the remaining names one at a time. `GetVersion` reads version info,
 * while `TryReserve`, `TryCreateProductItem` and `BuildProgrammingData` each send one request for
 * a cloned entry and its handle.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using CodeMeter.Managing;
using CodeMeter.Platform.CmCommon;

#endregion

namespace CodeMeter
{
	internal partial class ActivationClient : CodeMeterSession
	{
		public string[] GetServers(CmGetServersOption option, out int count)
		{
			count = 0;
			// The caller's flags are kept because `option` is rewritten below, and the branch
			// taken at the end still depends on `SingleFirst`.
			CmGetServersOption requested = option;

			if ((requested & CmGetServersOption.SingleFirst) != 0)
			{
				// `SingleFirst` is served by requesting the full list, with only the listed
				// modifier flags carried over from the request.
				option = CmGetServersOption.List;
				if ((requested & CmGetServersOption.Name) == CmGetServersOption.Name)
				{
					option |= CmGetServersOption.Name;
				}
				else if ((requested & CmGetServersOption.List) == 0)
				{
					option |= CmGetServersOption.List;
				}
				if ((requested & CmGetServersOption.AllServers) == CmGetServersOption.AllServers)
				{
					option |= CmGetServersOption.AllServers;
				}
				if ((requested & CmGetServersOption.RemoteServersOnly) == CmGetServersOption.RemoteServersOnly)
				{
					option |= CmGetServersOption.RemoteServersOnly;
				}
				if ((requested & CmGetServersOption.IpAddressIPv6Mapped) == CmGetServersOption.IpAddressIPv6Mapped)
				{
					option |= CmGetServersOption.IpAddressIPv6Mapped;
				}
				if ((requested & CmGetServersOption.IncludeCmWanServers) == CmGetServersOption.IncludeCmWanServers)
				{
					option |= CmGetServersOption.IncludeCmWanServers;
				}
				// This resets any earlier iteration, so a new `SingleFirst` call always starts
				// from the top of a fresh list.
				names = new string[0];
				retryCount = 0;
				awaitingFirstServer = true;
			}
			else if ((requested & CmGetServersOption.Single) != 0)
			{
				// This hands out the next cached name. For example, with names [A, B],
				// `SingleFirst` returns A and sets `retryCount` to 1; `Single` then returns B, and
				// `retryCount` reaches 2, which clears the cache.
				if (names != null && names.Length != 0)
				{
					awaitingFirstServer = false;
					if (retryCount >= names.Length)
					{
						ReportError(ErrorCodes2.ServerNotFound);
						return new string[0];
					}
					count = 1;
					string[] next = new string[] { names[retryCount] };
					retryCount++;
					if (retryCount >= names.Length)
					{
						names = new string[0];
						retryCount = 0;
					}
					return next;
				}
				// No names are cached. The first such call after a `SingleFirst` reports
				// `ServerNotFound`, and later calls report `InvalidParameter`.
				if (awaitingFirstServer)
				{
					awaitingFirstServer = false;
					ReportError(ErrorCodes2.ServerNotFound);
				}
				else
				{
					ReportError(ErrorCodes2.InvalidParameter);
				}
				return new string[0];
			}

			lock (BufferTable.SyncRoot)
			{
				LabelListProvider provider = new LabelListProvider();
				bool found;
				// The probe is repeated for as long as the last error is `BufferOverflow`; any
				// other result ends the loop.
				do
				{
					provider.SetRecordFlags((uint)option);
					found = transport.Probe(provider,
						(uint)Serializer.SizeOf(typeof(CodeMeterSession.PairRequest)),
						(uint)(Serializer.SizeOf(typeof(CodeMeterSession.PairResponse)) + catalog.GetCount(BufferTable.BufferKind.RawBlock120) + 4));
				}
				while (ErrorCodes2.BufferOverflow.Equals(GetLastError()));

				if (!found)
				{
					return new string[0];
				}
				// Without `SingleFirst`, the whole split list is returned and the iteration state
				// is left untouched.
				if ((requested & CmGetServersOption.SingleFirst) == 0)
				{
					return provider.SplitNames(out count);
				}

				names = provider.SplitNames(out count);
				if (names.Length == 0)
				{
					ReportError(ErrorCodes2.ServerNotFound);
					return new string[0];
				}
				retryCount = 0;
				string[] first = new string[] { names[retryCount] };
				retryCount++;
				// A list with one name is cleared at once, so the next `Single` call finds no
				// names and reports `ServerNotFound`.
				if (retryCount >= names.Length)
				{
					names = new string[0];
					retryCount = 0;
				}
				return first;
			}
		}

		public Version GetVersion(HCMSysEntry entry)
		{
			// With a null entry, the method returns the version of the assembly that defines this
			// object's runtime type, not one reported by the runtime.
			if (entry == null)
			{
				return GetType().Assembly.GetName().Version;
			}
			if (!IsValidEntry(entry))
			{
				return null;
			}
			object info = GetInfo(entry, CmGetInfoOption.Version);
			if (info == null || !(info is CmVersion))
			{
				return null;
			}
			CmVersion version = (CmVersion)info;
			// The four `CmVersion` fields map in order to major, minor, build and revision.
			return new Version((int)version.Version, (int)version.SubVersion, (int)version.Build, (int)version.Count);
		}

		public bool TryReserve(HCMSysEntry entry, uint flags, out CmReserveFi reservation)
		{
			reservation = null;
			if (!IsValidEntry(entry))
			{
				return false;
			}
			ReserveCache cache = new ReserveCache();
			uint handle = handles.GetTHandle(entry);
			// The entry is cloned before it goes into the cache, so the request does not hold the
			// caller's instance.
			cache.SetEntryHandles(entry.Clone(), flags, handle);
			if (!transport.Probe(cache,
				(uint)Serializer.SizeOf(typeof(CodeMeterSession.ListRequest)),
				(uint)Serializer.SizeOf(typeof(CodeMeterSession.ListResponse))))
			{
				return false;
			}
			return cache.TryGetReservation(out reservation);
		}

		public bool TryCreateProductItem(HCMSysEntry entry, CmCreateProductItemOptionOption option, object item)
		{
			if (!IsValidEntry(entry))
			{
				return false;
			}
			PioCache cache = new PioCache();
			uint handle = handles.GetTHandle(entry);
			cache.SetPioRequest(entry.Clone(), (uint)option, item, handle);
			int requestSize = Serializer.SizeOf(typeof(CodeMeterSession.FileRequest)) + 4;
			// Text items are sized by the `PioCreateWrapper` struct rather than by the item
			// itself, and the request size adds 4 bytes to the `FileRequest` size.
			int itemSize = item is CmCreatePioText
				? Serializer.SizeOf(typeof(PioCreateWrapper))
				: Serializer.SizeOf(item);
			if (!transport.Probe(cache, (uint)(requestSize + itemSize), (uint)Serializer.SizeOf(typeof(CodeMeterSession.FileResponse))))
			{
				return false;
			}
			return cache.GetState();
		}

		public byte[] BuildProgrammingData(HCMSysEntry entry, GlobalProgrammingOption option, ref CmCreateItem createItem, object data)
		{
			if (!IsValidEntry(entry))
			{
				return null;
			}
			if (createItem == null || data == null)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return null;
			}

			FirmwareCache cache = new FirmwareCache();
			uint handle = handles.GetTHandle(entry);

			int size;
			// Only the two enabling-write types size the response buffer from the data itself;
			// every other type uses the fixed capacity of 61440 bytes.
			if (data is CmEnablingWriteAttachDetach || data is CmEnablingWriteDelete)
			{
				size = Serializer.SizeOf(data);
			}
			else
			{
				size = 61440;
			}
			uint responseSize = (uint)size;
			cache.SetFirmwareRequest(entry.Clone(), (uint)(short)option, createItem, data, responseSize, handle);

			int requestSize;
			// The request payload size follows the concrete data type, and any unlisted type falls
			// back to the size of the data object.
			if (data is CmProgramAddFirmItem)
			{
				requestSize = Serializer.SizeOf(typeof(AddFirmItemRequest));
			}
			else if (data is CmProgramUpdateFirmItem)
			{
				requestSize = Serializer.SizeOf(typeof(ItemMetadata));
			}
			else if (data is CmProgramBoxPassword)
			{
				requestSize = Serializer.SizeOf(typeof(ProgramHeader));
			}
			else if (data is CmActLicenseData)
			{
				requestSize = Serializer.SizeOf(typeof(LicenseRecord));
			}
			else
			{
				requestSize = Serializer.SizeOf(data);
			}

			if (!transport.Probe(cache,
				(uint)(Serializer.SizeOf(typeof(CodeMeterSession.CreateItemRequest)) + requestSize + 4),
				(uint)Serializer.SizeOf(typeof(CodeMeterSession.CreateItemResponse)) + responseSize + 4u))
			{
				return null;
			}
			// `createItem` is replaced with the item produced by the cache, which is why it is
			// passed by `ref`.
			return cache.GetFirmwareBytes(out createItem);
		}
	}
}
