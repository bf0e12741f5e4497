/*
 * Handles license activation traffic for a session: building, unmasking and wrapping activation
 * file payloads, sending plain activation and license-update requests, and sorting raw entry blobs
 * into step kinds. ProcessActivation is the main path. It turns file-style text into a raw payload
 * when needed, sends it through transport.Probe, and for Request and CreateActivationStep3 wraps
 * the reply back into a text control file. The request methods and ProcessActivation (but not
 * SendActivationRequest) hold BufferTable.SyncRoot for the whole exchange, so calls that size
 * buffers from the shared catalog do not interleave. Payloads inside control files are masked word
 * by word with a seed stored in their TimeStamp entry, and the wrap and unwrap paths use the same
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using CodeMeter.Managing;

namespace CodeMeter
{
    internal partial class ActivationClient : CodeMeterSession
    {
        /// <summary>
        /// Returns false with A_3 empty when the entry is invalid or transport fails; otherwise A_3
        /// holds the raw reply, or for Request and CreateActivationStep3 the UTF-8 text of a new
        /// control file holding the masked reply.
        /// </summary>
        private bool ProcessActivation(HCMSysEntry A_0, CmActLicenseControlOption A_1, byte[] A_2, out byte[] A_3)
        {
            object obj;
            bool lockTaken;
            bool flag;
            uint num;
            ControlFile controlFile;
            EntryHeader requestHeader;
            EntryHeader updateHeader;
            bool flag2;
            byte[] array;
            ErrorCodes2 errorCodes;
            int num4;
            ulong num3;
            A_3 = new byte[0];
            if (!this.IsValidEntry(A_0))
            {
                return false;
            }
            if (A_2 == null)
            {
                A_2 = new byte[0];
            }
            // num sizes the outgoing request; on the file path it is replaced by the Size value
            // read from the file.
            num = (uint)A_2.Length;
            obj = BufferTable.SyncRoot;
            lockTaken = false;
            try
            {
                Monitor.Enter(obj, ref lockTaken);
                LicenseActivation activation = new LicenseActivation();
                uint tHandle = handles.GetTHandle(A_0);
                bool fromFile = false;
                // CreateActivationStep1 always treats input as file text; Register and the
                // GetFileInfo options do so only when the stripped input fails the
                // AreByteArraysEqual check against controlHeader, otherwise the bytes are sent as
                // given.
                if (CmActLicenseControlOption.CreateActivationStep1 == A_1)
                {
                    fromFile = true;
                }
                else if (CmActLicenseControlOption.Register == A_1 || CmActLicenseControlOption.GetFileInfo == A_1 || CmActLicenseControlOption.GetFileInfo2 == A_1)
                {
                    if (A_2.Length != 0)
                    {
                        A_2 = StripPaddingBytes(A_2);
                    }
                    if (!AreByteArraysEqual(controlHeader, A_2))
                    {
                        fromFile = true;
                    }
                }
                if (fromFile)
                {
                    // The header chosen here (request file for step 1, update file otherwise) is
                    // what the parsed text is read against.
                    requestHeader = new EntryHeader(EntryHeader.WriteAccess, "CodeMeterAct License Request File", ProductGuids.GetCtrlGuid6x1(), 1, 0);
                    updateHeader = new EntryHeader(EntryHeader.WriteAccess, "CodeMeterAct License Update File", ProductGuids.GetCtrlGuid7x1(), 1, 0);
                    controlFile = new ControlFile(HexTransportBase.Mode.Secondary);
                    if (CmActLicenseControlOption.CreateActivationStep1 == A_1)
                    {
                        controlFile.SetData(requestHeader);
                    }
                    else
                    {
                        controlFile.SetData(updateHeader);
                    }
                    string v = EncodingHelper.GetString(A_2, 0, A_2.Length, EncodingHelper.EncodingKind.Utf8);
                    // The Info section supplies TimeStamp, the unmasking seed, and Size, the
                    // request length; both must be read before the Data section is decoded.
                    controlFile.WriteEntry(v, ControlFile.FlagBit0);
                    controlFile.DeleteEntry("Info");
                    ulong num6 = controlFile.GetUInt("TimeStamp");
                    num = controlFile.GetUInt("Size");
                    controlFile.DeleteEntry("Data");
                    array = controlFile.DecodeBase64Content();
                    // Unmasks whole 4-byte words only: each word is XORed with the low 32 bits of
                    // the running seed, which then becomes seed*22807+19051 (unchecked ulong
                    // arithmetic wraps). With seed 10 the first word is XORed with 10 and the next
                    // seed is 247121. Any trailing 1 to 3 bytes are left as they are.
                    for (num4 = 0; num4 < array.Length / 4; num4++)
                    {
                        uint value = BitConverter.ToUInt32(array, 4 * num4) ^ (uint)num6;
                        num6 = num6 * 22807 + 19051;
                        Array.Copy(BitConverter.GetBytes(value), 0, array, 4 * num4, 4);
                    }
                    activation.Prepare(A_0.Clone(), A_1, array, tHandle);
                }
                else
                {
                    activation.Prepare(A_0.Clone(), A_1, A_2, tHandle);
                }
                // Repeats the identical Probe only while it succeeds yet GetLastError still
                // reports BufferOverflow; a failed Probe ends the loop and the method returns
                // false.
                do
                {
                    // Request size is the SegmentRequest struct plus 4 plus the payload length;
                    // reply capacity is FasValueResponse plus 4 plus the catalog count for
                    // RawBlock126976.
                    flag = transport.Probe(activation, (uint)(Serializer.SizeOf(typeof(CodeMeterSession.SegmentRequest)) + 4) + num, (uint)(Serializer.SizeOf(typeof(CodeMeterSession.FasValueResponse)) + 4 + catalog.GetCount(BufferTable.BufferKind.RawBlock126976)));
                    if (!flag)
                    {
                        break;
                    }
                    errorCodes = GetLastError();
                }
                while (errorCodes.Equals(ErrorCodes2.BufferOverflow));
                if (!flag)
                {
                    return false;
                }
                // All other options return the raw reply unchanged; only these two get the file
                // wrapping below.
                if (CmActLicenseControlOption.Request != A_1 && CmActLicenseControlOption.CreateActivationStep3 != A_1)
                {
                    return activation.TryReceive(out A_3);
                }
                requestHeader = new EntryHeader(EntryHeader.WriteAccess, "CodeMeterAct License Request File", ProductGuids.GetCtrlGuid6x1(), 1, 0);
                updateHeader = new EntryHeader(EntryHeader.WriteAccess, "CodeMeterAct License Update File", ProductGuids.GetCtrlGuid7x1(), 1, 0);
                controlFile = new ControlFile(HexTransportBase.Mode.Secondary);
                if (CmActLicenseControlOption.Request == A_1)
                {
                    controlFile.SetData(requestHeader);
                }
                else
                {
                    controlFile.SetData(updateHeader);
                }
                controlFile.WriteEntry("", ControlFile.FlagBit1);
                DateTime utcNow = DateTime.UtcNow;
                // Seed for masking the reply is whole seconds elapsed from 2000-01-01 to now in
                // UTC. It is written out as TimeStamp so the unmasking loop above can rebuild the
                // same sequence.
                num3 = (ulong)utcNow.Subtract(new DateTime(2000, 1, 1)).TotalSeconds;
                flag2 = activation.TryReceive(out A_3);
                if (!flag2)
                {
                    return flag2;
                }
                // Size records the reply length before masking; masking keeps the length, so it
                // also equals the length of the decoded Data section.
                string[] aFiles = new string[3]
                {
                    "CreationTime=" + DateTime.Now.ToString(),
                    "TimeStamp=" + num3.ToString(),
                    "Size=" + A_3.Length.ToString()
                };
                controlFile.DeleteEntry("Info");
                controlFile.WriteLines((IEnumerable<string>)aFiles);
                controlFile.DeleteEntry("Data");
                // Same word-wise mask as the unmasking loop, seeded from num3; since XOR undoes
                // itself, running it again with the stored TimeStamp restores the reply.
                for (num4 = 0; num4 < A_3.Length / 4; num4++)
                {
                    uint value2 = BitConverter.ToUInt32(A_3, 4 * num4) ^ (uint)num3;
                    num3 = num3 * 22807 + 19051;
                    Array.Copy(BitConverter.GetBytes(value2), 0, A_3, 4 * num4, 4);
                }
                controlFile.WriteBase64(A_3);
                controlFile.Complete();
                string content = controlFile.GetContent();
                // Output is the finished file text as UTF-8, replacing the raw reply bytes.
                A_3 = Encoding.UTF8.GetBytes(content);
                return true;
            }
            finally
            {
                // Releases the shared lock only if Monitor.Enter actually took it, including on
                // early returns inside the try.
                if (lockTaken)
                {
                    Monitor.Exit(obj);
                }
            }
        }

        /// <summary>
        /// Sends a request with an empty payload and no BufferTable lock; the outcome depends only
        /// on Probe and whether a secondary response can be read, and the response bytes are
        /// discarded.
        /// </summary>
        public bool SendActivationRequest(HCMSysEntry A_0, uint A_1)
        {
            SecondaryBinaryItem item;
            if (!this.IsValidEntry(A_0))
            {
                return false;
            }
            item = new SecondaryBinaryItem();
            byte[] A_2 = new byte[0];
            byte[] A_3 = new byte[0];
            item.SetSecondaryRequest(A_0, A_1, A_2, 0u, handles.GetTHandle(A_0));
            // Both buffer sizes add the zero payload lengths plus 4 to the ItemRange struct sizes.
            if (!transport.Probe(item, (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ItemRangeRequest)) + A_2.Length + 4), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ItemRangeResponse)) + A_3.Length + 4)))
            {
                return false;
            }
            return item.TryGetSecondaryResponse(out A_3, 0u);
        }

        /// <summary>
        /// Sends the text A_2 for entry A_0 with option A_1 and returns the reply text in A_3; A_3
        /// stays empty on any failure.
        /// </summary>
        public bool ExchangeLicenseUpdate(HCMSysEntry A_0, uint A_1, string A_2, out string A_3)
        {
            object obj;
            bool lockTaken;
            A_3 = "";
            if (!this.IsValidEntry(A_0))
            {
                return false;
            }
            // Null or empty input is reported as InvalidParameter before any lock or transport
            // work.
            if (string.IsNullOrEmpty(A_2))
            {
                this.ReportError(ErrorCodes2.InvalidParameter);
                return false;
            }
            obj = BufferTable.SyncRoot;
            lockTaken = false;
            try
            {
                Monitor.Enter(obj, ref lockTaken);
                StringDataItem item = new StringDataItem();
                uint tHandle = handles.GetTHandle(A_0);
                item.SetStringRequest(A_0, A_1, A_2, tHandle);
                bool flag = false;
                // Request size counts the UTF-8 byte length of A_2 plus one extra byte plus 4;
                // reply capacity uses the catalog count for RawBlock100.
                if (transport.Probe(item, (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ItemSegmentRequest)) + Encoding.UTF8.GetByteCount(A_2) + 1 + 4), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ItemSegmentResponse)) + catalog.GetCount(BufferTable.BufferKind.RawBlock100) + 4)))
                {
                    flag = item.TryGetString(out A_3);
                }
                return flag;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(obj);
                }
            }
        }

        /// <summary>
        /// Returns StepA for null input, input shorter than 28 bytes, unrecognised content or any
        /// parse exception.
        /// </summary>
        private EntryKind ClassifyEntry(byte[] A_0)
        {
            EntryKind result = EntryKind.StepA;
            if (A_0 == null)
            {
                return result;
            }
            if (A_0.Length < 28)
            {
                return result;
            }
            // Text-form entries are classified by which marker string they contain, checked in
            // this order with the first hit deciding; IndexOf > 0 ignores a marker at position 0.
            if (AreByteArraysEqual(controlFileKey, A_0))
            {
                string text = EncodingHelper.GetString(A_0, 0, A_0.Length, EncodingHelper.EncodingKind.Default).ToUpper();
                if (text.IndexOf("Guid={00070000-0000-1100-8005-0000C06B5161}") > 0)
                {
                    return EntryKind.StepB;
                }
                if (text.IndexOf("Guid={00040001-0000-1100-8002-0000C06B5161}") > 0)
                {
                    return EntryKind.StepC;
                }
                if (text.IndexOf("Guid={00020006-0000-1100-8005-0000C06B5161}") > 0)
                {
                    return EntryKind.StepD;
                }
                if (text.IndexOf("Guid={00020007-0000-1100-8005-0000C06B5161}") > 0)
                {
                    return EntryKind.StepE;
                }
                if (text.IndexOf("Guid={00020007-0001-1100-8005-0000C06B5161}") > 0)
                {
                    return EntryKind.StepH;
                }
                return result;
            }
            // Blobs matching neither controlFileKey nor controlHeader are StepJ only when they
            // match keyDataC.
            if (!AreByteArraysEqual(controlHeader, A_0))
            {
                if (AreByteArraysEqual(keyDataC, A_0))
                {
                    return EntryKind.StepJ;
                }
                return result;
            }
            try
            {
                MemoryStream memoryStream = new MemoryStream(A_0);
                try
                {
                    memoryStream.Seek(0L, SeekOrigin.Begin);
                    BinaryReader binaryReader = new BinaryReader(memoryStream);
                    try
                    {
                        // Fixed header: 4 skipped bytes, the record area start offset, 8 skipped
                        // bytes, the end offset, then 2 more skipped bytes.
                        binaryReader.ReadBytes(4);
                        int num = (int)binaryReader.ReadUInt32();
                        binaryReader.ReadBytes(8);
                        int num2 = (int)binaryReader.ReadUInt32();
                        binaryReader.ReadUInt16();
                        binaryReader.BaseStream.Seek(num, SeekOrigin.Begin);
                        int num3 = 0;
                        int position = 0;
                        Guid guid = Guid.Empty;
                        // Walks records of a 16-bit type and 16-bit length that includes the
                        // 4-byte record header, skipping every record that is not type 12.
                        while (binaryReader.BaseStream.Position < num2)
                        {
                            position = (int)binaryReader.BaseStream.Position;
                            short num4 = binaryReader.ReadInt16();
                            num3 = binaryReader.ReadUInt16();
                            if (num4 != 12)
                            {
                                binaryReader.BaseStream.Seek(position + num3, SeekOrigin.Begin);
                                continue;
                            }
                            // The first type-12 record decides the result; its body must be
                            // exactly 16 bytes for the Guid constructor, otherwise the exception
                            // is swallowed below and StepA is returned.
                            byte[] bytes = binaryReader.ReadBytes(num3 - 4);
                            guid = new Guid(bytes);
                            if (guid == AccessGuid)
                            {
                                return EntryKind.StepF;
                            }
                            if (guid == ProtocolGuid)
                            {
                                return EntryKind.StepG;
                            }
                            if (guid == StorageGuid)
                            {
                                return EntryKind.StepH;
                            }
                            if (guid == SessionGuid)
                            {
                                return EntryKind.StepI;
                            }
                            // An unknown GUID in the first type-12 record yields StepA without
                            // looking at later records.
                            return EntryKind.StepA;
                        }
                    }
                    finally
                    {
                        if (binaryReader != null)
                        {
                            ((IDisposable)binaryReader).Dispose();
                        }
                    }
                }
                finally
                {
                    if (memoryStream != null)
                    {
                        ((IDisposable)memoryStream).Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when no type-12 record lies before the end offset or when parsing threw.
            return EntryKind.StepA;
        }
    }
}
