/*
 * Reads information about a container entry by configuring a LicenseInfoProvider2 request, sending
 * it through transport.Probe and returning the provider's decoded state, or null when Probe fails.
 * For variable-length results, the starting buffer size comes from the item count kept per
 * BufferKind in the shared catalog. On BufferOverflow the methods grow that count from the
 * provider's reported data size and retry. Net-user lists longer than GetMaxEntryCount() are then
 * fetched block by block. GetLicenseInfos uses a separate provider under a lock on
 * BufferTable.SyncRoot, and GetAssemblyVersion builds a CmVersion from the executing assembly's
 * metadata.
 */
using System;
using System.Reflection;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal partial class ActivationClient : CodeMeterSession
	{
		/// <summary>
		/// Retrieve internal entry information about a CmContainer.
		/// </summary>
		private object ReadInternalEntries(HCMSysEntry entry, CmGetInfoOption option, uint parameter)
		{
			bool ok;
			ErrorCodes2 error;

			LicenseInfoProvider2 provider = new LicenseInfoProvider2();
			// Stale data of this kind is cleared, but the stored count is kept, so a size learned
			// in an earlier call is reused as the starting buffer.
			catalog.ClearData(BufferTable.BufferKind.InternalEntryInfo);
			provider.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmInternalEntryInfo)) * catalog.GetCount(BufferTable.BufferKind.InternalEntryInfo), parameter);

			// Repeat requests until no BufferOverflow occurs.
			do
			{
				// At the top of each pass this checks the overflow reported by the previous Probe,
				// so the first pass sends the request with the stored count as it is.
				error = this.GetLastError();
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					// Save the calculated block length itself so that the next call doesn't take longer than necessary.
					catalog.SetCount(BufferTable.BufferKind.InternalEntryInfo, (int)((long)(ulong)provider.GetDataSize() / (long)Serializer.SizeOf(typeof(CmInternalEntryInfo))));
					// Remember transmission data.
					catalog.ResizeData(BufferTable.BufferKind.InternalEntryInfo, (int)provider.GetDataSize());

					// Repeat request with an increased block length.
					provider.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmInternalEntryInfo)) * catalog.GetCount(BufferTable.BufferKind.InternalEntryInfo), parameter);
				}
				// The response size is the ExtendedResponse header plus count entries plus one
				// trailing uint, so it grows only when the catalog count grows.
				ok = transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmInternalEntryInfo)) * catalog.GetCount(BufferTable.BufferKind.InternalEntryInfo) + sizeof(uint)));
				error = this.GetLastError();
			}
			while (error.Equals(ErrorCodes2.BufferOverflow));

			// ok comes from the last Probe only; earlier overflowing attempts do not affect the
			// result.
			if (!ok)
			{
				return null;
			}
			return provider.GetState();
		}

		/// <summary>
		/// Retrieve entry data of a CmContainer.
		/// </summary>
		private object ReadEntryData(HCMSysEntry entry, CmGetInfoOption option, uint parameter)
		{
			bool ok;
			ErrorCodes2 error;
			LicenseInfoProvider2 provider = new LicenseInfoProvider2();
			catalog.ClearData(BufferTable.BufferKind.EntryData);
			// Same sizing as ReadInternalEntries, but counted in CmEntryData units under its own
			// BufferKind, so the two caches never share a count.
			provider.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEntryData)) * catalog.GetCount(BufferTable.BufferKind.EntryData), parameter);

			// Repeat requests until no BufferOverflow occurs.
			do
			{
				// Reacts to the overflow left by the previous Probe; the loop exits on the first
				// pass that reports anything other than BufferOverflow.
				error = this.GetLastError();
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					// Save the calculated block length itself so that the next call doesn't take longer than necessary.
					catalog.SetCount(BufferTable.BufferKind.EntryData, (int)((long)(ulong)provider.GetDataSize() / (long)Serializer.SizeOf(typeof(CmEntryData))));
					// Remember transmission data.
					catalog.ResizeData(BufferTable.BufferKind.EntryData, (int)provider.GetDataSize());

					// Repeat request with an increased block length.
					provider.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(CmEntryData)) * catalog.GetCount(BufferTable.BufferKind.EntryData), parameter);
				}
				ok = transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(CmEntryData)) * catalog.GetCount(BufferTable.BufferKind.EntryData) + sizeof(uint)));
				error = this.GetLastError();
			}
			while (error.Equals(ErrorCodes2.BufferOverflow));

			if (!ok)
			{
				return null;
			}
			return provider.GetState();
		}


		private object ReadFixedInfo(HCMSysEntry entry, CmGetInfoOption option, uint parameter)
		{
			LicenseInfoProvider2 provider = new LicenseInfoProvider2();
			// The request carries no item buffer, because the reply has a fixed size.
			provider.ConfigureEntry(entry, (uint)option, -1, parameter);
			// The reply is expected to hold the header plus two uint fields.
			if (!transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + sizeof(uint) + sizeof(uint))))
			{
				return null;
			}
			return provider.GetState();
		}

		private object ReadFixedInfoWithOffset(HCMSysEntry entry, CmGetInfoOption option, uint parameter)
		{
			LicenseInfoProvider2 provider = new LicenseInfoProvider2();
			provider.ConfigureEntry(entry, (uint)option, -1, parameter);
			// Differs from ReadFixedInfo only in the reply layout: a ulong followed by a uint
			// after the header.
			if (!transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOfULong + sizeof(uint))))
			{
				return null;
			}
			return provider.GetState();
		}

		private object ReadNetUsers(HCMSysEntry entry, CmGetInfoOption option, uint parameter)
		{
			LicenseInfoProvider2 provider = new LicenseInfoProvider2();
			object result = null;

			int itemSize = Serializer.SizeOf(typeof(LicenseItemE));
			catalog.ClearData(BufferTable.BufferKind.ItemTypeE);
			provider.ConfigureEntry(entry, (uint)option, itemSize * catalog.GetCount(BufferTable.BufferKind.ItemTypeE), parameter);

			bool ok;
			// Repeat requests until no BufferOverflow occurs or the maximum entry count is reached.
			do
			{
				// The error is read through the ConnectionBase cast of transport here, while the
				// loop condition reads this.GetLastError().
				ErrorCodes2 error = ((ConnectionBase)transport).GetLastError();
				if (error.Equals(ErrorCodes2.BufferOverflow))
				{
					// Save the calculated value. So we don't have multiple calls.
					catalog.SetCount(BufferTable.BufferKind.ItemTypeE, (int)Math.Min((long)(ulong)provider.GetDataSize() / itemSize, (long)GetMaxEntryCount()));
					// Save transmission data.
					catalog.ResizeData(BufferTable.BufferKind.ItemTypeE, (int)provider.GetDataSize());

					// Repeat request with an increased block length.
					provider.ConfigureEntry(entry, (uint)option, itemSize * catalog.GetCount(BufferTable.BufferKind.ItemTypeE), parameter);
				}
				// Unlike the other readers, ok is not paired with a fresh error read in the body;
				// the loop condition re-reads the error itself.
				ok = transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + itemSize * catalog.GetCount(BufferTable.BufferKind.ItemTypeE) + sizeof(uint)));
			}
			while (ErrorCodes2.BufferOverflow.Equals(this.GetLastError()) && catalog.GetCount(BufferTable.BufferKind.ItemTypeE) < (long)(ulong)GetMaxEntryCount());

			if (!ok)
			{
				return null;
			}

			result = provider.GetState();
			// A null result or a list that fits in one block needs no paging and is returned
			// directly.
			if (result == null || ((CmNetInfoUserExt[])result).Length <= (long)(ulong)GetMaxEntryCount())
			{
				return result;
			}

			// The list is larger than one block: fetch the remaining blocks one by one.
			long total = ((CmNetInfoUserExt[])result).Length;
			// Blocks are GetMaxEntryCount() entries each, block 0 being the one already fetched;
			// with a block size of 100 and 250 entries, (250-1)/100 gives 2, so blocks 1 and 2 are
			// requested.
			int lastBlock = (int)((total - 1) / (long)(ulong)GetMaxEntryCount());
			for (int block = 1; block <= lastBlock; block++)
			{
				CmGetInfoOption blockOption = option;
				// The block number goes into the top byte of the option, since the mask keeps bits
				// 24 to 31. Block 2 ORs in 0x02000000 and leaves the low 24 bits of the original
				// option unchanged.
				blockOption = (CmGetInfoOption)((int)blockOption | ((block << 24) & -16777216));

				int requestSize;
				// Full blocks request GetMaxEntryCount() items. The last block requests only the
				// remainder: with 250 entries and a block size of 100, block 2 asks for 50 items.
				// With 200 entries, the remainder is 0 and block 1 asks for a full 100.
				if (block != lastBlock)
				{
					requestSize = (int)(itemSize * (long)(ulong)GetMaxEntryCount());
				}
				else if (total % (long)(ulong)GetMaxEntryCount() != 0L)
				{
					requestSize = (int)(total % (long)(ulong)GetMaxEntryCount() * itemSize);
				}
				else
				{
					requestSize = (int)(itemSize * (long)(ulong)GetMaxEntryCount());
				}

				provider.ConfigureEntry(entry, (uint)blockOption, requestSize, parameter);
				// The reply buffer is always sized for a full block plus header and the trailing 4
				// bytes, even when the request asks for fewer items.
				if (!transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)((long)(ulong)(uint)Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + itemSize * (long)(ulong)GetMaxEntryCount() + 4L)))
				{
					// If a later block fails, the array is returned as it stands, holding the
					// blocks copied so far.
					return result;
				}

				object part = provider.GetState();
				int copyCount;
				if (block != lastBlock)
				{
					// The copy length is bounded by the part's actual length, so a shorter reply
					// cannot read past the part array.
					copyCount = (int)Math.Min((long)GetMaxEntryCount(), (long)((CmNetInfoUserExt[])part).Length);
				}
				else if (total % (long)(ulong)GetMaxEntryCount() != 0L)
				{
					copyCount = (int)Math.Min(total % (long)(ulong)GetMaxEntryCount(), (long)((CmNetInfoUserExt[])part).Length);
				}
				else
				{
					copyCount = (int)Math.Min((long)GetMaxEntryCount(), (long)((CmNetInfoUserExt[])part).Length);
				}

				// Block n lands at index n times the block size; with a block size of 100, block 2
				// fills indices 200 onward.
				Array.Copy((CmNetInfoUserExt[])part, 0, (CmNetInfoUserExt[])result, (int)(block * (long)(ulong)GetMaxEntryCount()), copyCount);
			}

			return result;
		}

		private static CmVersion GetAssemblyVersion()
		{
			CmVersion cmVersion = default(CmVersion);
			AssemblyInformationalVersionAttribute[] attributes = null;
			string[] parts = null;
			System.Globalization.CultureInfo cultureInfo = null;

			cmVersion = new CmVersion();
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			Version version = executingAssembly.GetName().Version;
			// Version components are cast straight to ushort, so a Build or Revision of -1, as
			// System.Version reports for unset fields, becomes 65535.
			cmVersion.Version = (ushort)version.Major;
			cmVersion.SubVersion = (ushort)version.Minor;
			cmVersion.Build = (ushort)version.Build;
			cmVersion.Count = (ushort)version.Revision;
			attributes = (AssemblyInformationalVersionAttribute[])executingAssembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
			if (attributes.Length != 0)
			{
				// Only the last space-separated token of the informational version is treated as a
				// date.
				parts = attributes[0].InformationalVersion.Split(new char[] { ' ' });
				if (parts.Length != 0)
				{
					cultureInfo = new System.Globalization.CultureInfo("en-US");
					try
					{
						// The format needs a four-digit year, a three-letter English month
						// abbreviation and a two-digit day, parsed with en-US culture so month
						// names do not depend on the machine's locale.
						DateTime dateTime = DateTime.ParseExact(parts[parts.Length - 1], "yyyy-MMM-dd", (IFormatProvider)cultureInfo);
						cmVersion.Year = (ushort)dateTime.Year;
						cmVersion.Month = (ushort)dateTime.Month;
						cmVersion.Day = (ushort)dateTime.Day;
					}
					catch
					{
					}
				}
			}
			return cmVersion;
		}

		/// <summary>
		/// Retrieve the license information of a CmContainer.
		/// </summary>
		public CmLicenseInfo[] GetLicenseInfos(HCMSysEntry entry)
		{
			// An invalid entry yields null without taking the lock or contacting the transport.
			if (!this.IsValidEntry(entry))
			{
				return null;
			}

			CmLicenseInfo[] licenseInfos;
			// The lock spans the whole request and decode; returning from inside it still releases
			// the lock.
			lock (BufferTable.SyncRoot)
			{
				LicenseInfoProvider provider = new LicenseInfoProvider();
				// Get handle.
				uint tHandle = handles.GetTHandle(entry);
				// Repeat the request once if a BufferOverflow occurs.
				int attempt = 0;
				bool retry;
				do
				{
					// A fresh clone of the entry is set before every attempt, so a retry never
					// reuses a handle object from an earlier attempt.
					provider.SetEntryHandle(entry.Clone(), tHandle);
					attempt++;
					// The reply is sized for one more LicenseEntry than the stored ItemTypeC
					// count.
					if (!transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.BoxRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ValueResponse3)) + Serializer.SizeOf(typeof(LicenseEntry)) * (catalog.GetCount(BufferTable.BufferKind.ItemTypeC) + 1))))
					{
						return null;
					}
					// At most two requests are sent. The second goes out only if the first reports
					// BufferOverflow, and the result after the second is kept whatever its error.
					retry = attempt < 2 && ErrorCodes2.BufferOverflow == provider.LastError;
				}
				while (retry);
				licenseInfos = provider.GetState();
			}

			return licenseInfos;
		}
	}
}
