/*
 * Queries the runtime behind this session for system information, raw data blocks, attached boxes
 * and the license entries stored on them. Most public methods check the entry handle, build a
 * request object from a cloned entry and the thread handle returned by handles.GetTHandle, and
 * pass it to transport.Probe with maximum request and reply sizes. Then they read the result back
 * from that same object. Failures go through ReportError and show up as 0, false, null or an empty
 * array, so callers need GetLastError to tell an empty result from an error.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Serializer = CodeMeter.Managing.Serializer;

namespace CodeMeter
{
    internal partial class ActivationClient : CodeMeterSession
    {
        #region Methods

        /// <summary>
        /// Returns the reply length reported by the transfer. This can be larger than the number of
        /// bytes copied into response.
        /// </summary>
        public int GetSystemInfo(HCMSysEntry entry, int command, byte[] request, byte[] response)
        {
            // A null response becomes an empty local buffer, so function 128 then fails with
            // BufferOverflow and any other reply copies nothing.
            if (response == null)
            {
                response = new byte[0];
            }

            if (request == null || request.Length == 0)
            {
                this.ReportError(ErrorCodes2.InvalidParameter);
                return 0;
            }

            // Only the low 16 bits choose the function. The full command is still what gets sent
            // in PrepareTransfer.
            int function = command & 65535;

            // The unsigned casts cover the ranges 64 to 73 and 80 to 82 inclusive. For example,
            // function 63 gives (uint)(-1), which is far above 9, so it goes on.
            if ((uint)(function - 64) <= 9u || (uint)(function - 80) <= 2u)
            {
                this.ReportError(ErrorCodes2.FunctionNotImplemented);
                return 0;
            }

            // Function 128 is answered locally from this assembly's own version, with no entry
            // check and no round trip. It writes four ushorts and returns 1.
            if (function == 128)
            {
                if (response.Length < Serializer.SizeOf(typeof(CmVersion)))
                {
                    this.ReportError(ErrorCodes2.BufferOverflow);
                    return 0;
                }

                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                int num = 0;
                Serializer.TryWriteUShort((ushort)version.Major, response, ref num);
                Serializer.TryWriteUShort((ushort)version.Minor, response, ref num);
                Serializer.TryWriteUShort((ushort)version.Build, response, ref num);
                Serializer.TryWriteUShort((ushort)version.Revision, response, ref num);
                return 1;
            }

            if (!this.IsValidEntry(entry))
            {
                return 0;
            }

            DataTransfer transfer = new DataTransfer();
            uint threadHandle = handles.GetTHandle(entry);
            transfer.PrepareTransfer(entry, (uint)command, request, (uint)request.Length, (uint)response.Length, threadHandle);

            // Each size limit is the fixed segment header plus the caller's buffer length plus 4
            // bytes.
            if (!this.transport.Probe(transfer, (uint)(Serializer.SizeOf(typeof(CodeMeterSession.FasSegmentRequest)) + request.Length + 4), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.FasSegmentResponse)) + response.Length + 4)))
            {
                return 0;
            }

            uint receivedLength = 0u;
            byte[] received;

            if (transfer.TryReceiveChunk(out received, out receivedLength))
            {
                // Copies at most response.Length bytes, so a longer reply is cut short.
                Array.Copy(received, 0, response, 0, Math.Min(received.Length, response.Length));
            }

            return (int)receivedLength;
        }

        public bool TryReadData(HCMSysEntry entry, byte[] data, uint length, out byte[] result)
        {
            // The out value is set first, so every early return leaves result as an empty array
            // rather than null.
            result = new byte[0];

            if (!this.IsValidEntry(entry))
            {
                return false;
            }

            if (data == null)
            {
                this.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }

            // Caps the requested length at the data actually supplied. For example, 50 requested
            // with a 10-byte array sends 10 bytes. The long casts keep the comparison from
            // wrapping.
            length = (uint)Math.Min((long)data.Length, (long)length);
            BlockStore store = new BlockStore();
            uint threadHandle = handles.GetTHandle(entry);
            // The constant 126976 is passed here as the reply capacity, and the probe below
            // reserves the same amount for the response.
            store.Prepare(entry.Clone(), data, length, 126976u, threadHandle);

            if (!this.transport.Probe(store, (uint)Serializer.SizeOf(typeof(CodeMeterSession.ReserveRequest)) + length + 4u, (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ReserveResponse)) + 126976 + 4)))
            {
                return false;
            }

            return store.ReadBlock(out result);
        }

        /// <summary>
        /// Converts each CmBoxEntry2 one to one into the older CmBoxEntry form. Errors arrive as an
        /// empty array, so check GetLastError.
        /// </summary>
        public CmBoxEntry[] GetBoxEntries(HCMSysEntry entry, CmGetBoxContentsOption option, uint firmCode, CmBoxInfo box)
        {
            CmBoxEntry2[] array = this.ReadBoxContents2(entry, option, firmCode, box);

            if (array == null)
            {
                return null;
            }

            CmBoxEntry[] result = new CmBoxEntry[array.Length];

            for (int num = 0; num < array.Length; num++)
            {
                result[num] = new CmBoxEntry(array[num]);
            }

            return result;
        }

        public CmBoxEntry2[] GetBoxEntriesDirect(HCMSysEntry entry, CmGetBoxContentsOption option, uint firmCode, CmBoxInfo box)
        {
            return this.ReadBoxContents2(entry, option, firmCode, box);
        }

        /// <summary>
        /// Clears the last error first, so that what GetLastError returns afterwards comes only
        /// from this call.
        /// </summary>
        public CmBoxEntry2[] ReadBoxContents2(HCMSysEntry entry, CmGetBoxContentsOption option, uint firmCode, CmBoxInfo box)
        {
            this.ReportError(ErrorCodes2.NoError);
            List<CmBoxEntry2> list = new List<CmBoxEntry2>();

            // The box check comes before the entry check, so a null box with the Box flag reports
            // InvalidParameter even if the entry is also null.
            if ((option & CmGetBoxContentsOption.Box) != 0 && box == null)
            {
                this.ReportError(ErrorCodes2.InvalidParameter);
                return new CmBoxEntry2[0];
            }

            if (entry == null)
            {
                this.ReportError(ErrorCodes2.InvalidHandle);
                return new CmBoxEntry2[0];
            }

            // Without the Box flag the caller's box is ignored, and every box on all ports is read
            // in turn.
            if ((option & CmGetBoxContentsOption.Box) == 0)
            {
                CmBoxInfo[] array = this.GetBoxes(entry, CmGetBoxesOption.AllPorts);

                if (array == null || array.Length == 0)
                {
                    this.ReportError(ErrorCodes2.BoxNotFound);
                    return new CmBoxEntry2[0];
                }

                using (ByteBuffer buffer = new ByteBuffer(0))
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        // Stops at the first box that fails. Entries from the boxes read before it
                        // are still returned.
                        if (!this.ProcessBoxContents(entry, option, firmCode, buffer, array[i], list))
                        {
                            break;
                        }
                    }

                    // When entries were collected, a leftover EntryNotFound is cleared, so a
                    // partial match counts as success.
                    if (list.Count > 0 && this.GetLastError() == ErrorCodes2.EntryNotFound)
                    {
                        this.ReportError(ErrorCodes2.NoError);
                    }

                    return list.ToArray();
                }
            }

            using (ByteBuffer buffer = new ByteBuffer(0))
            {
                // With a single box, a failure discards everything and returns an empty array.
                if (!this.ProcessBoxContents(entry, option, firmCode, buffer, box, list))
                {
                    return new CmBoxEntry2[0];
                }

                return list.ToArray();
            }
        }

        /// <summary>
        /// Appends the parsed entries of one box to entries. The shared buffer only holds this
        /// box's raw bytes while parsing.
        /// </summary>
        private bool ProcessBoxContents(HCMSysEntry entry, CmGetBoxContentsOption option, uint firmCode, ByteBuffer buffer, CmBoxInfo box, List<CmBoxEntry2> entries)
        {
            if (entries == null)
            {
                return false;
            }

            // The flag is true when the version reported for the entry is below 6.10.1920. It is
            // passed straight to the parser.
            bool result = this.GetVersion(entry) < new Version(6, 10, 1920);
            buffer.Data = this.ReadBoxContents(entry, option, firmCode, box);

            // A box with no content is not an error: nothing is added and the caller moves on to
            // the next box.
            if (buffer.Data.Length == 0)
            {
                return true;
            }

            try
            {
                List<CmBoxEntry2> parsed;
                List<CmEntryData> entryData;
                List<CmEnablingEnableBlockItemList> list;
                List<CmEnablingEnableLookupEntry> list2;

                // Parsing finishes before AddRange, so a box that throws part way through adds no
                // entries.
                LicenseEntryParser.ParseAllEntries(buffer.Data, 0, out parsed, out entryData, out list, out list2, result, true, false);

                if ((option & CmGetBoxContentsOption.UseLocalTime) != 0)
                {
                    for (int num = 0; num < parsed.Count; num++)
                    {
                        // A zero time means the field is unset, and it is left at zero rather than
                        // converted. Each field is edited in place through ref on the list's
                        // elements.
                        if (parsed[num].ActivationTime.GetTime() != 0u)
                        {
                            this.ConvertToLocalTime(ref parsed[num].ActivationTime);
                        }

                        if (parsed[num].ExpirationTime.GetTime() != 0u)
                        {
                            this.ConvertToLocalTime(ref parsed[num].ExpirationTime);
                        }

                        if (parsed[num].FirmPreciseTime != 0u)
                        {
                            // FirmPreciseTime is a plain uint, so it goes through ConvertTimeValue
                            // instead of ConvertToLocalTime.
                            this.ConvertTimeValue(ref parsed[num].FirmPreciseTime);
                        }

                        if (parsed[num].MaintenancePeriodStart.GetTime() != 0u)
                        {
                            this.ConvertToLocalTime(ref parsed[num].MaintenancePeriodStart);
                        }

                        if (parsed[num].MaintenancePeriodEnd.GetTime() != 0u)
                        {
                            this.ConvertToLocalTime(ref parsed[num].MaintenancePeriodEnd);
                        }

                        if (parsed[num].UsagePeriodStartTime.GetTime() != 0u)
                        {
                            this.ConvertToLocalTime(ref parsed[num].UsagePeriodStartTime);
                        }
                    }
                }

                entries.AddRange(parsed);
            }
            catch (CodeMeterException ex)
            {
                this.ReportError(ex.GetErrorCode());
                return false;
            }

            return true;
        }

        public CmBoxInfo[] GetBoxes(HCMSysEntry entry, CmGetBoxesOption option)
        {
            if (!this.IsValidEntry(entry))
            {
                return null;
            }

            CmBoxInfo[] result;

            // The lock on BufferTable.SyncRoot makes concurrent box queries wait for each other
            // around the store and probe.
            lock (BufferTable.SyncRoot)
            {
                BoxInfoStore store = new BoxInfoStore();
                uint threadHandle = handles.GetTHandle(entry);
                store.Prepare(entry.Clone(), (uint)option, threadHandle);

                bool probed;

                do
                {
                    // Reply room is one CmBoxInfo more than the catalog's current BoxInfo count.
                    // For example, a count of 3 allows 4 records. It is recomputed on every pass.
                    probed = this.transport.Probe(store, (uint)Serializer.SizeOf(typeof(CodeMeterSession.QueryRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.QueryResponse)) + Serializer.SizeOf(typeof(CmBoxInfo)) * (this.catalog.GetCount(BufferTable.BufferKind.BoxInfo) + 1)));
                }
                while (probed && this.GetLastError().Equals(ErrorCodes2.BufferOverflow));

                // A failed probe yields null, not an empty array.
                result = probed ? store.GetState() : null;
            }

            return result;
        }

        #endregion

        #region Properties

        [SpecialName]
        public static uint GetMaxEntryCount()
        {
            // Integer division of the fixed 85000-byte budget by the serialized size of one
            // LicenseItemE. For example, a 100-byte item would allow 850 entries.
            return (uint)(85000 / Serializer.SizeOf(typeof(LicenseItemE)));
        }

        #endregion
    }
}
