/*
 * Reads variable-length lists of license records for a system entry from the CodeMeter session,
 * plus one fixed-size system status. Each list reader builds a LicenseInfoProvider2, sizes the
 * request from the record count stored in the shared catalog for its buffer kind, and calls
 * transport.Probe. When the session's last error is BufferOverflow, it takes the size the provider
 * reports, stores a new count and byte size in the catalog, and probes again. Counts grown in the
 * catalog stay there, so they set the starting size for the next read of the same kind. A failed
 * Probe yields null; otherwise the result is the provider's GetState object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Windows;
using CodeMeter;
using CodeMeter.Managing;
using Microsoft.Win32;
using CodemeterEnvironment;

namespace CodeMeter
{
	internal partial class ActivationClient : CodeMeterSession
	{
		/// <summary>
		/// Reads CmLtHistory records into the RawBlock1000 catalog buffer, growing that buffer
		/// until a Probe no longer reports BufferOverflow; returns null if the final Probe fails.
		/// </summary>
		private object ReadLicenseHistory(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			// Only the stored data is cleared here; the request size on the next line still uses
			// the count the catalog currently holds for this kind.
			catalog.ClearData(BufferTable.BufferKind.RawBlock1000);
			// The size passed is in bytes: the record size times the catalog count, so a count of
			// zero asks for an empty list.
			info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmLtHistory)) * catalog.GetCount(BufferTable.BufferKind.RawBlock1000), selector);
			// This error is read before any Probe in this method, so the first pass resizes only
			// if the session's last error is already BufferOverflow.
			ErrorCodes2 error = this.GetLastError();
			bool received;
			while (true)
			{
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					// Count is the reported byte size divided by the record size, with integer
					// division. Say a record is 24 bytes and GetDataSize returns 250: the count
					// becomes 10, dropping the 10 leftover bytes.
					catalog.SetCount(BufferTable.BufferKind.RawBlock1000, (int)((long)((ulong)info.GetDataSize()) / (long)Serializer.SizeOf(typeof(CmLtHistory))));
					// The buffer is sized to the full reported byte count, which can be larger
					// than count times record size when the division had a remainder.
					catalog.ResizeData(BufferTable.BufferKind.RawBlock1000, (int)info.GetDataSize());
					info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmLtHistory)) * catalog.GetCount(BufferTable.BufferKind.RawBlock1000), selector);
				}
				// The request length is one SysEntryInfoRequest. The reply length is one
				// ExtendedResponse plus room for every record plus 4 more bytes; with 24-byte
				// records and a count of 10 that is ExtendedResponse plus 244.
				received = this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmLtHistory)) * catalog.GetCount(BufferTable.BufferKind.RawBlock1000) + 4));
				// The loop has no retry limit. It ends only when a Probe leaves a last error other
				// than BufferOverflow, and each overflow resizes from the newly reported size.
				if (!this.GetLastError().Equals(ErrorCodes2.BufferOverflow))
				{
					break;
				}
				error = this.GetLastError();
			}
			// The result of the last Probe decides the outcome; an earlier overflow that was
			// resolved does not make this fail.
			if (!received)
			{
				return null;
			}
			return info.GetState();
		}

		/// <summary>
		/// Reads a single CmSystemStatus with one Probe and no resize loop, returning null if that
		/// Probe fails.
		/// </summary>
		private object ReadSystemStatus(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			// Unlike the list readers, no catalog count is involved; -1 is passed as the size
			// argument.
			info.ConfigureEntry(entry, (uint)option, -1, selector);
			// The reply length is fixed at one ExtendedResponse, one CmSystemStatus and 4 more
			// bytes.
			if (!this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmSystemStatus)) + 4)))
			{
				return null;
			}
			return info.GetState();
		}

		/// <summary>
		/// Same grow-and-retry read as ReadLicenseHistory, using CmBorrowItem records in the
		/// BorrowItem catalog buffer.
		/// </summary>
		private object ReadBorrowItems(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			// All sizes below come from CmBorrowItem, so the catalog count for BorrowItem is kept
			// as a number of borrow records.
			catalog.ClearData(BufferTable.BufferKind.BorrowItem);
			info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmBorrowItem)) * catalog.GetCount(BufferTable.BufferKind.BorrowItem), selector);
			ErrorCodes2 error = this.GetLastError();
			bool received;
			while (true)
			{
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					catalog.SetCount(BufferTable.BufferKind.BorrowItem, (int)((long)((ulong)info.GetDataSize()) / (long)Serializer.SizeOf(typeof(CmBorrowItem))));
					catalog.ResizeData(BufferTable.BufferKind.BorrowItem, (int)info.GetDataSize());
					info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmBorrowItem)) * catalog.GetCount(BufferTable.BufferKind.BorrowItem), selector);
				}
				received = this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmBorrowItem)) * catalog.GetCount(BufferTable.BufferKind.BorrowItem) + 4));
				if (!this.GetLastError().Equals(ErrorCodes2.BufferOverflow))
				{
					break;
				}
				error = this.GetLastError();
			}
			if (!received)
			{
				return null;
			}
			return info.GetState();
		}

		/// <summary>
		/// Same grow-and-retry read, for NetInfoUserRecord entries stored under the ItemTypeD
		/// buffer kind.
		/// </summary>
		private object ReadNetInfoUsers(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			catalog.ClearData(BufferTable.BufferKind.ItemTypeD);
			info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(NetInfoUserRecord)) * catalog.GetCount(BufferTable.BufferKind.ItemTypeD), selector);
			ErrorCodes2 error = this.GetLastError();
			bool received;
			while (true)
			{
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					// The count here is derived with NetInfoUserRecord's size, the same size the
					// request and reply use.
					catalog.SetCount(BufferTable.BufferKind.ItemTypeD, (int)((long)((ulong)info.GetDataSize()) / (long)Serializer.SizeOf(typeof(NetInfoUserRecord))));
					// Resizing follows the count update so that both describe the reply size just
					// reported.
					catalog.ResizeData(BufferTable.BufferKind.ItemTypeD, (int)info.GetDataSize());
					info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(NetInfoUserRecord)) * catalog.GetCount(BufferTable.BufferKind.ItemTypeD), selector);
				}
				received = this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(NetInfoUserRecord)) * catalog.GetCount(BufferTable.BufferKind.ItemTypeD) + 4));
				if (!this.GetLastError().Equals(ErrorCodes2.BufferOverflow))
				{
					break;
				}
				error = this.GetLastError();
			}
			if (!received)
			{
				return null;
			}
			return info.GetState();
		}

		/// <summary>
		/// Same grow-and-retry read, for CmNetInfoCluster records in the NetInfoCluster catalog
		/// buffer; returns null when the final Probe fails.
		/// </summary>
		private object ReadNetInfoClusters(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			catalog.ClearData(BufferTable.BufferKind.NetInfoCluster);
			info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmNetInfoCluster)) * catalog.GetCount(BufferTable.BufferKind.NetInfoCluster), selector);
			ErrorCodes2 error = this.GetLastError();
			bool received;
			while (true)
			{
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					catalog.SetCount(BufferTable.BufferKind.NetInfoCluster, (int)((long)((ulong)info.GetDataSize()) / (long)Serializer.SizeOf(typeof(CmNetInfoCluster))));
					catalog.ResizeData(BufferTable.BufferKind.NetInfoCluster, (int)info.GetDataSize());
					info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmNetInfoCluster)) * catalog.GetCount(BufferTable.BufferKind.NetInfoCluster), selector);
				}
				received = this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmNetInfoCluster)) * catalog.GetCount(BufferTable.BufferKind.NetInfoCluster) + 4));
				if (!this.GetLastError().Equals(ErrorCodes2.BufferOverflow))
				{
					break;
				}
				error = this.GetLastError();
			}
			if (!received)
			{
				return null;
			}
			return info.GetState();
		}

		/// <summary>
		/// Same grow-and-retry read, for CmEnableContext records in the EnableContext catalog
		/// buffer.
		/// </summary>
		private object ReadEnableContexts(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			catalog.ClearData(BufferTable.BufferKind.EnableContext);
			info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEnableContext)) * catalog.GetCount(BufferTable.BufferKind.EnableContext), selector);
			ErrorCodes2 error = this.GetLastError();
			bool received;
			while (true)
			{
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					catalog.SetCount(BufferTable.BufferKind.EnableContext, (int)((long)((ulong)info.GetDataSize()) / (long)Serializer.SizeOf(typeof(CmEnableContext))));
					catalog.ResizeData(BufferTable.BufferKind.EnableContext, (int)info.GetDataSize());
					info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEnableContext)) * catalog.GetCount(BufferTable.BufferKind.EnableContext), selector);
				}
				received = this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmEnableContext)) * catalog.GetCount(BufferTable.BufferKind.EnableContext) + 4));
				if (!this.GetLastError().Equals(ErrorCodes2.BufferOverflow))
				{
					break;
				}
				error = this.GetLastError();
			}
			if (!received)
			{
				return null;
			}
			return info.GetState();
		}

		/// <summary>
		/// Reads CmEnablingEnableLookupEntry records using the EnablingLookupEntryAlt buffer kind,
		/// with the same overflow-driven resize loop.
		/// </summary>
		private object ReadEnablingLookupEntries(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			// This reader and ReadEnablingLookupEntriesSecondary use one record type but keep
			// separate catalog counts, so growing one does not change the starting size of the
			// other.
			catalog.ClearData(BufferTable.BufferKind.EnablingLookupEntryAlt);
			info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry)) * catalog.GetCount(BufferTable.BufferKind.EnablingLookupEntryAlt), selector);
			ErrorCodes2 error = this.GetLastError();
			bool received;
			while (true)
			{
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					catalog.SetCount(BufferTable.BufferKind.EnablingLookupEntryAlt, (int)((long)((ulong)info.GetDataSize()) / (long)Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry))));
					catalog.ResizeData(BufferTable.BufferKind.EnablingLookupEntryAlt, (int)info.GetDataSize());
					info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry)) * catalog.GetCount(BufferTable.BufferKind.EnablingLookupEntryAlt), selector);
				}
				received = this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry)) * catalog.GetCount(BufferTable.BufferKind.EnablingLookupEntryAlt) + 4));
				if (!this.GetLastError().Equals(ErrorCodes2.BufferOverflow))
				{
					break;
				}
				error = this.GetLastError();
			}
			if (!received)
			{
				return null;
			}
			return info.GetState();
		}

		/// <summary>
		/// Same loop for CmEnablingEnableLookupEntry records, kept under the EnablingLookupEntry
		/// buffer kind.
		/// </summary>
		private object ReadEnablingLookupEntriesSecondary(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			catalog.ClearData(BufferTable.BufferKind.EnablingLookupEntry);
			info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry)) * catalog.GetCount(BufferTable.BufferKind.EnablingLookupEntry), selector);
			ErrorCodes2 error = this.GetLastError();
			bool received;
			while (true)
			{
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					catalog.SetCount(BufferTable.BufferKind.EnablingLookupEntry, (int)((long)((ulong)info.GetDataSize()) / (long)Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry))));
					catalog.ResizeData(BufferTable.BufferKind.EnablingLookupEntry, (int)info.GetDataSize());
					info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry)) * catalog.GetCount(BufferTable.BufferKind.EnablingLookupEntry), selector);
				}
				received = this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry)) * catalog.GetCount(BufferTable.BufferKind.EnablingLookupEntry) + 4));
				if (!this.GetLastError().Equals(ErrorCodes2.BufferOverflow))
				{
					break;
				}
				error = this.GetLastError();
			}
			if (!received)
			{
				return null;
			}
			return info.GetState();
		}

		/// <summary>
		/// Reads CmEntryData records into the catalog buffer of kind EnablingBlockItemList, with
		/// the same grow-and-retry loop.
		/// </summary>
		private object ReadEntryData2(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			// Sizes here are in CmEntryData units, so the count stored for EnablingBlockItemList
			// after an overflow is a number of CmEntryData records.
			catalog.ClearData(BufferTable.BufferKind.EnablingBlockItemList);
			info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEntryData)) * catalog.GetCount(BufferTable.BufferKind.EnablingBlockItemList), selector);
			ErrorCodes2 error = this.GetLastError();
			bool received;
			while (true)
			{
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					catalog.SetCount(BufferTable.BufferKind.EnablingBlockItemList, (int)((long)((ulong)info.GetDataSize()) / (long)Serializer.SizeOf(typeof(CmEntryData))));
					catalog.ResizeData(BufferTable.BufferKind.EnablingBlockItemList, (int)info.GetDataSize());
					info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEntryData)) * catalog.GetCount(BufferTable.BufferKind.EnablingBlockItemList), selector);
				}
				received = this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmEntryData)) * catalog.GetCount(BufferTable.BufferKind.EnablingBlockItemList) + 4));
				if (!this.GetLastError().Equals(ErrorCodes2.BufferOverflow))
				{
					break;
				}
				error = this.GetLastError();
			}
			if (!received)
			{
				return null;
			}
			return info.GetState();
		}

		/// <summary>
		/// Same CmEntryData read as ReadEntryData2, but its count and data live under EntryDataAlt,
		/// so the two readers grow independently.
		/// </summary>
		private object ReadEntryDataSecondary(HCMSysEntry entry, CmGetInfoOption option, uint selector)
		{
			LicenseInfoProvider2 info = new LicenseInfoProvider2();
			catalog.ClearData(BufferTable.BufferKind.EntryDataAlt);
			info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEntryData)) * catalog.GetCount(BufferTable.BufferKind.EntryDataAlt), selector);
			ErrorCodes2 error = this.GetLastError();
			bool received;
			while (true)
			{
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					catalog.SetCount(BufferTable.BufferKind.EntryDataAlt, (int)((long)((ulong)info.GetDataSize()) / (long)Serializer.SizeOf(typeof(CmEntryData))));
					catalog.ResizeData(BufferTable.BufferKind.EntryDataAlt, (int)info.GetDataSize());
					info.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEntryData)) * catalog.GetCount(BufferTable.BufferKind.EntryDataAlt), selector);
				}
				// As in every list reader, the reply length is recomputed from the catalog count
				// on each pass, so it reflects any resize done just above.
				received = this.transport.Probe(info, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((int)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmEntryData)) * catalog.GetCount(BufferTable.BufferKind.EntryDataAlt) + 4));
				if (!this.GetLastError().Equals(ErrorCodes2.BufferOverflow))
				{
					break;
				}
				error = this.GetLastError();
			}
			if (!received)
			{
				return null;
			}
			return info.GetState();
		}
	}
}
