/*
 * Answers info queries about a license entry. GetInfo picks a reader by the command bits of the
 * option. Each reader builds a LicenseInfoProvider2 request, sends it through transport.Probe with
 * a request size and a reply size, and returns provider.GetState() on success or null on failure.
 * The whole dispatch runs while holding BufferTable.SyncRoot, so the list readers that clear and
 * resize catalog buffers do not overlap with other callers that take the same lock. After the lock
 * is released, ConvertTimes rewrites time fields in the result when the caller set UseLocalTime.
 */
using CodeMeter.Managing;
using System.Threading;

namespace CodeMeter
{
    internal partial class ActivationClient : CodeMeterSession
    {
        /// <summary>
        /// A command code built by casting an integer, so the switch in GetInfo can route it to
        /// QueryStruct&lt;BoxInfoCache&gt; like the named options.
        /// </summary>
        private const CmGetInfoOption BoxInfoCacheOption = (CmGetInfoOption)33;

        /// <summary>
        /// Returns a boxed struct, an array or another object, depending on the command. Returns
        /// null when the entry is null (except for Version) or when the query fails.
        /// </summary>
        public object GetInfo(HCMSysEntry entry, CmGetInfoOption option)
        {
            // A Version query without an entry is answered locally from the assembly version and
            // needs no handle. A Version query with an entry goes through the switch and reads a
            // CmVersion from that entry.
            if (CmGetInfoOption.Version == option && entry == null)
            {
                return this.GetAssemblyVersion();
            }
            // Every other command needs an entry to map to a handle, so a null entry is reported
            // as BadHandle and yields null.
            if (entry == null)
            {
                this.ReportError(ErrorCodes2.BadHandle);
                return null;
            }

            object syncRoot = BufferTable.SyncRoot;
            // This is the Monitor.Enter(ref lockTaken) pattern. The finally block releases the
            // lock only if it was actually acquired, so an exception thrown inside a reader still
            // frees the lock.
            bool lockTaken = default(bool);
            object result = null;
            try
            {
                Monitor.Enter(syncRoot, ref lockTaken);
                new LicenseInfoProvider2();
                // Maps the entry object to the numeric handle that every reader passes into
                // ConfigureEntry.
                uint handle = handles.GetTHandle(entry);
                // Masking with CmdMask strips flag bits such as UseLocalTime so they do not change
                // which case is chosen. The unmasked option is still passed to each reader, so the
                // flags travel with the request.
                switch (option & CmGetInfoOption.CmdMask)
                {
                    case CmGetInfoOption.BoxControl:
                        result = this.QueryStruct<CmBoxControl>(entry, option, handle);
                        break;
                    case CmGetInfoOption.BoxInfo:
                        result = this.QueryStruct<CmBoxInfo>(entry, option, handle);
                        break;
                    case CmGetInfoOption.BoxSecurity:
                        result = this.QueryStruct<CmBoxSecurity>(entry, option, handle);
                        break;
                    case CmGetInfoOption.BoxTime:
                        result = this.QueryStruct<CmBoxTime>(entry, option, handle);
                        break;
                    case CmGetInfoOption.EntryData:
                        result = this.ReadEntryData(entry, option, handle);
                        break;
                    case CmGetInfoOption.EntryInfo:
                        result = this.QueryStruct<EntryDataRecord>(entry, option, handle);
                        break;
                    case CmGetInfoOption.InternalEntryInfo:
                        result = this.ReadInternalEntries(entry, option, handle);
                        break;
                    case CmGetInfoOption.MemInfo:
                        result = this.QueryStruct<CmMemInfo>(entry, option, handle);
                        break;
                    // SignedList has no fixed struct size and shares the generic reader with the
                    // default case.
                    case CmGetInfoOption.SignedList:
                        result = this.QueryDefault(entry, option, handle);
                        break;
                    case CmGetInfoOption.SignedTime:
                        result = this.QueryStruct<CmSignedTime>(entry, option, handle);
                        break;
                    case CmGetInfoOption.System:
                        result = this.QueryStruct<LicenseItemF>(entry, option, handle);
                        break;
                    case CmGetInfoOption.Version:
                        result = this.QueryStruct<CmVersion>(entry, option, handle);
                        break;
                    case CmGetInfoOption.EnableBlockItems:
                        result = this.ReadEntryData2(entry, option, handle);
                        break;
                    case CmGetInfoOption.EnableLookupItemsFi:
                        result = this.ReadEnablingLookupEntriesSecondary(entry, option, handle);
                        break;
                    case CmGetInfoOption.EnableLookupItemsPi:
                        result = this.ReadEnablingLookupEntries(entry, option, handle);
                        break;
                    case CmGetInfoOption.ChipInfo:
                        result = this.QueryStruct<CmChipInfo>(entry, option, handle);
                        break;
                    case CmGetInfoOption.BoxStatus:
                        result = this.ReadFixedInfo(entry, option, handle);
                        break;
                    case CmGetInfoOption.UsbChipInfo:
                        result = this.QueryStruct<EnableInfoRecord>(entry, option, handle);
                        break;
                    case CmGetInfoOption.NetInfoCluster:
                        result = this.ReadNetInfoClusters(entry, option, handle);
                        break;
                    case CmGetInfoOption.NetInfoUser:
                        result = this.ReadNetInfoUsers(entry, option, handle);
                        break;
                    case CmGetInfoOption.Credential:
                        result = this.QueryStruct<CredentialData>(entry, option, handle);
                        break;
                    case CmGetInfoOption.SecurityVersion:
                        result = this.QueryStruct<CmSecurityVersion>(entry, option, handle);
                        break;
                    case CmGetInfoOption.NetInfoUserExt:
                        result = this.ReadNetUsers(entry, option, handle);
                        break;
                    case CmGetInfoOption.MemInfo2:
                        result = this.QueryStruct<CmMemInfo2>(entry, option, handle);
                        break;
                    case CmGetInfoOption.CmActLicenseInfo:
                        result = this.QueryStruct<ActLicenseData>(entry, option, handle);
                        break;
                    case CmGetInfoOption.CmActErrorInfo:
                        result = this.QueryStruct<ActErrorData>(entry, option, handle);
                        break;
                    case CmGetInfoOption.CmActVersion:
                        result = this.QueryStruct<CmVersion>(entry, option, handle);
                        break;
                    case BoxInfoCacheOption:
                        result = this.QueryStruct<BoxInfoCache>(entry, option, handle);
                        break;
                    case CmGetInfoOption.CmBorrowClient:
                        result = this.QueryStruct<BorrowClientData>(entry, option, handle);
                        break;
                    case CmGetInfoOption.CmBorrowData:
                        result = this.QueryStruct<BorrowDataInfo>(entry, option, handle);
                        break;
                    case CmGetInfoOption.CmBorrowItems:
                        result = this.ReadBorrowItems(entry, option, handle);
                        break;
                    case CmGetInfoOption.EntryInfo2:
                        result = this.QueryStruct<BoxInfoRecord>(entry, option, handle);
                        break;
                    case CmGetInfoOption.EnableInfo:
                        result = this.ReadEnableContexts(entry, option, handle);
                        break;
                    case CmGetInfoOption.CmActLicenseInfo2:
                        result = this.QueryStruct<CmActLicenseInfo2>(entry, option, handle);
                        break;
                    case CmGetInfoOption.SystemStatus:
                        result = this.ReadSystemStatus(entry, option, handle);
                        break;
                    case CmGetInfoOption.Communication:
                        result = this.QueryStruct<ChipInfoRecord>(entry, option, handle);
                        break;
                    case CmGetInfoOption.LtHistory:
                        result = this.ReadLicenseHistory(entry, option, handle);
                        break;
                    case CmGetInfoOption.LtTransferOptions:
                        result = this.QueryTransferOptions(entry, option, handle);
                        break;
                    case CmGetInfoOption.ListAllPi:
                        result = this.QueryPiList(entry, option, handle);
                        break;
                    case CmGetInfoOption.NamedUser:
                        result = this.QueryNamedUsers(entry, option, handle);
                        break;
                    case CmGetInfoOption.PiText:
                        result = this.ReadEntryDataSecondary(entry, option, handle);
                        break;
                    case CmGetInfoOption.ResetTime:
                        result = this.ReadFixedInfoWithOffset(entry, option, handle);
                        break;
                    case CmGetInfoOption.CloudLicenseInfo:
                        result = this.QueryStruct<CmCloudLicenseInfo>(entry, option, handle);
                        break;
                    // Any command not listed here is sent through QueryDefault, so a new command
                    // still gets a large fixed-size reply budget instead of failing in the switch.
                    default:
                        result = this.QueryDefault(entry, option, handle);
                        break;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
            // Runs after the lock is released and changes the result object in place before it is
            // returned.
            this.ConvertTimes(option, result);
            return result;
        }

        /// <summary>
        /// Does nothing when info is null or the UseLocalTime flag is absent. Otherwise it converts
        /// time fields for BoxTime, EntryInfo, EntryInfo2 and ListAllPi results only; results for
        /// every other command are left unchanged.
        /// </summary>
        private void ConvertTimes(CmGetInfoOption option, object info)
        {
            CmGetInfoOption command = default(CmGetInfoOption);
            CmPiEntryBase[] array = default(CmPiEntryBase[]);
            int num = default(int);
            if (info == null)
            {
                return;
            }
            if ((option & CmGetInfoOption.UseLocalTime) == 0)
            {
                return;
            }
            // Dispatches on the masked command, matching the case that GetInfo used to choose the
            // reader, so each cast below expects the object type that reader produced.
            command = (option & CmGetInfoOption.CmdMask);
            switch (command)
            {
                case CmGetInfoOption.BoxTime:
                    // Each field is passed by ref into the boxed struct, so the conversion updates
                    // the object that GetInfo returns.
                    this.ConvertToLocalTime(ref ((CmBoxTime)info).CertifiedTime);
                    this.ConvertToLocalTime(ref ((CmBoxTime)info).BoxTime);
                    this.ConvertToLocalTime(ref ((CmBoxTime)info).SystemTime);
                    break;
                case CmGetInfoOption.EntryInfo:
                    this.ConvertToLocalTime(ref ((CmBoxEntry)info).ExpirationTime);
                    this.ConvertToLocalTime(ref ((CmBoxEntry)info).ActivationTime);
                    this.ConvertToLocalTime(ref ((CmBoxEntry)info).FirmPreciseTime);
                    break;
                case CmGetInfoOption.EntryInfo2:
                    this.ConvertToLocalTime(ref ((CmBoxEntry2)info).ExpirationTime);
                    this.ConvertToLocalTime(ref ((CmBoxEntry2)info).ActivationTime);
                    this.ConvertToLocalTime(ref ((CmBoxEntry2)info).UsagePeriodStartTime);
                    this.ConvertToLocalTime(ref ((CmBoxEntry2)info).FirmPreciseTime);
                    break;
                // The ListAllPi result is an array of entries. Each element carries five counters
                // of seconds since 2000-01-01, and each counter is converted with
                // ConvertTimeValue.
                case CmGetInfoOption.ListAllPi:
                    array = (CmPiEntryBase[])info;
                    // An empty list has nothing to convert and returns at once.
                    if (array.Length == 0)
                    {
                        return;
                    }
                    while (num < array.Length)
                    {
                        this.ConvertTimeValue(ref array[num].ActivationTimeSecondsSince01_01_2000);
                        this.ConvertTimeValue(ref array[num].ExpirationTimeSecondsSince01_01_2000);
                        this.ConvertTimeValue(ref array[num].MaintenancePeriodEndSecondsSince01_01_2000);
                        this.ConvertTimeValue(ref array[num].MaintenancePeriodStartSecondsSince01_01_2000);
                        this.ConvertTimeValue(ref array[num].UsagePeriodStartTimeSecondsSince01_01_2000);
                        num++;
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes -1 instead of a struct size to ConfigureEntry. The reply size is the
        /// ExtendedResponse header plus 61440 bytes (60 × 1024) plus 4, a fixed budget for replies
        /// whose length is not known in advance.
        /// </summary>
        private object QueryDefault(HCMSysEntry entry, CmGetInfoOption option, uint handle)
        {
            LicenseInfoProvider2 provider = new LicenseInfoProvider2();
            provider.ConfigureEntry(entry, (uint)option, -1, handle);
            if (this.transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + 61440 + 4)))
            {
                return provider.GetState();
            }
            return null;
        }

        /// <summary>
        /// Sizes both the expected data and the reply from T. The reply is the ExtendedResponse
        /// header plus SizeOf(T) plus the same 4 extra bytes used by the other readers. For
        /// example, a T of 48 bytes gives a reply size of the header size plus 52.
        /// </summary>
        private object QueryStruct<T>(HCMSysEntry entry, CmGetInfoOption option, uint handle)
        {
            LicenseInfoProvider2 provider = new LicenseInfoProvider2();
            provider.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(T)), handle);
            if (this.transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(T)) + 4)))
            {
                return provider.GetState();
            }
            return null;
        }

        /// <summary>
        /// Reads a variable-length list into the catalog's ItemTypeP buffer, growing the buffer and
        /// retrying while the last error is BufferOverflow.
        /// </summary>
        private object QueryPiList(HCMSysEntry entry, CmGetInfoOption option, uint handle)
        {
            LicenseInfoProvider2 provider = new LicenseInfoProvider2();
            // Clears old list data before the first request, so the first ConfigureEntry is sized
            // from the buffer's current count.
            this.catalog.ClearData(BufferTable.BufferKind.ItemTypeP);
            provider.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(LicenseItemN)) * this.catalog.GetCount(BufferTable.BufferKind.ItemTypeP), handle);
            // This error is read before any Probe call, so the first pass through the loop resizes
            // only if ConfigureEntry or an earlier call already left BufferOverflow.
            ErrorCodes2 error = this.GetLastError();
            bool flag;
            while (true)
            {
                if (error.Equals((object)ErrorCodes2.BufferOverflow))
                {
                    // Takes the new item count from the size reported by the provider, using
                    // integer division. For example, a reported 120 bytes with 40-byte items gives
                    // a count of 3 and a buffer of 120 bytes, and the next request asks for 3 × 40
                    // bytes.
                    this.catalog.SetCount(BufferTable.BufferKind.ItemTypeP, (int)((long)provider.GetDataSize() / Serializer.SizeOf(typeof(LicenseItemN))));
                    this.catalog.ResizeData(BufferTable.BufferKind.ItemTypeP, (int)provider.GetDataSize());
                    provider.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(LicenseItemN)) * this.catalog.GetCount(BufferTable.BufferKind.ItemTypeP), handle);
                }
                // The reply size grows with the current item count: header plus count × item size
                // plus 4.
                flag = this.transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(LicenseItemN)) * this.catalog.GetCount(BufferTable.BufferKind.ItemTypeP) + 4));
                error = this.GetLastError();
                // Any result other than BufferOverflow ends the loop, whether Probe succeeded or
                // failed for another reason. Only success, as shown by flag, produces a result.
                if (!error.Equals((object)ErrorCodes2.BufferOverflow))
                {
                    break;
                }
                error = this.GetLastError();
            }
            if (!flag)
            {
                return null;
            }
            return provider.GetState();
        }

        /// <summary>
        /// Same grow-and-retry scheme as QueryPiList, but it uses the ItemTypeO buffer and
        /// LicenseItemM as the item size.
        /// </summary>
        private object QueryNamedUsers(HCMSysEntry entry, CmGetInfoOption option, uint handle)
        {
            LicenseInfoProvider2 provider = new LicenseInfoProvider2();
            // Clears earlier named-user data so the first request is sized from the buffer's
            // current count.
            this.catalog.ClearData(BufferTable.BufferKind.ItemTypeO);
            provider.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(LicenseItemM)) * this.catalog.GetCount(BufferTable.BufferKind.ItemTypeO), handle);
            ErrorCodes2 error = this.GetLastError();
            bool flag;
            while (true)
            {
                if (error.Equals((object)ErrorCodes2.BufferOverflow))
                {
                    // Recomputes the item count as reported size divided by item size (integer
                    // division), then resizes the buffer to the full reported byte count before
                    // reconfiguring the request.
                    this.catalog.SetCount(BufferTable.BufferKind.ItemTypeO, (int)((long)provider.GetDataSize() / Serializer.SizeOf(typeof(LicenseItemM))));
                    this.catalog.ResizeData(BufferTable.BufferKind.ItemTypeO, (int)provider.GetDataSize());
                    provider.ConfigureEntry(entry, (uint)option, Serializer.SizeOf(typeof(LicenseItemM)) * this.catalog.GetCount(BufferTable.BufferKind.ItemTypeO), handle);
                }
                // The reply size is header plus count × LicenseItemM size plus 4. It is recomputed
                // on every pass because the count may have just grown.
                flag = this.transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(LicenseItemM)) * this.catalog.GetCount(BufferTable.BufferKind.ItemTypeO) + 4));
                error = this.GetLastError();
                // Stops retrying unless the reply overflowed again. A failure with any other error
                // returns null below.
                if (!error.Equals((object)ErrorCodes2.BufferOverflow))
                {
                    break;
                }
                error = this.GetLastError();
            }
            if (!flag)
            {
                return null;
            }
            return provider.GetState();
        }

        /// <summary>
        /// Like QueryDefault, it passes -1 as the data size, but its reply budget holds only one
        /// LookupItem after the header and the 4 extra bytes.
        /// </summary>
        private object QueryTransferOptions(HCMSysEntry entry, CmGetInfoOption option, uint handle)
        {
            LicenseInfoProvider2 provider = new LicenseInfoProvider2();
            provider.ConfigureEntry(entry, (uint)option, -1, handle);
            if (this.transport.Probe(provider, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SysEntryInfoRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ExtendedResponse)) + Serializer.SizeOf(typeof(LookupItem)) + 4)))
            {
                return provider.GetState();
            }
            return null;
        }
    }
}
