/*
 * Wraps borrow commands and license-transfer requests for one system entry, and derives session
 * values for the current Windows session. TryInvokeEntry and TryProcessLicenseRequest both check
 * the entry with IsValidEntry, report their outcome through ReportError, and return success as a
 * bool. GetSessionType caches its result in cachedSessionType. TrySerializeSession and
 * TryReadShortValue produce a checksum only when IsSessionAllowed returns false. The time helpers
 * turn CmTime values into local time, and StripPaddingBytes cuts leading bytes from a payload.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter
{
    internal partial class ActivationClient : CodeMeterSession {

        public bool TryInvokeEntry(HCMSysEntry entry, uint command, uint argument, string label) {
            BorrowHandle borrow;
            int result;
            if (!IsValidEntry(entry)) {
                return false;
            }
            // 105 is what gets reported for any command other than the three below. Only a result
            // of 0 makes the method return true.
            result = 105;
            borrow = new BorrowHandle(entry, label);
            if (command == 0x1000000) {
                // Only the low 24 bits of argument are passed on, so 0x12345678 becomes 0x345678.
                result = borrow.BorrowLicense(argument & 0xFFFFFF);
            } else if (command == 0x4000000) {
                result = borrow.ValidateBorrow();
            } else if (command == 0x2000000) {
                result = borrow.ReleaseBorrow();
            }
            ReportError((ErrorCodes2)result);
            return result == 0;
        }
        private byte GetSessionType() {
            string sessionName;
            int index;
            // Zero means nothing is cached yet. An empty or console session returns 0 without
            // caching, so those cases are worked out again on every call.
            if (cachedSessionType != 0) return cachedSessionType;
            byte sessionType = 0;
            try {
                sessionName = Environment.GetEnvironmentVariable("SESSIONNAME");
            } catch (Exception) { return 0; }
            if (sessionName == null || sessionName == "") {
                return 0;
            }
            if (sessionName.ToLower() == "console") {
                return 0;
            }
            // For names like "rdp-tcp#3", the number after the prefix plus one, taken modulo 256,
            // is mixed in, giving 4. If the suffix is not a number, the whole name is mixed byte
            // by byte instead.
            if (sessionName.Substring(0, Math.Min(sessionName.Length, 8)) == "rdp-tcp#") {
                try {
                    int number = Convert.ToInt32(sessionName.Substring(8));
                    number = number + 1;
                    number %= 0x100;
                    sessionType = XorMixTable.MixByte(sessionType, (byte)number);
                } catch (Exception) {
                    for (index = 0; index < sessionName.Length; index++) {
                        sessionType = XorMixTable.MixByte(sessionType, (byte)sessionName[index]);
                    }
                }
            } else {
                for (index = 0; index < sessionName.Length; index++) {
                    sessionType = XorMixTable.MixByte(sessionType, (byte)sessionName[index]);
                }
            }
            // A mix result of 0 is stored as 255. That keeps 0 free to mean "not cached" and "no
            // session".
            if (sessionType == 0) {
                sessionType = 255;
            }
            cachedSessionType = sessionType;
            return sessionType;
        }
        /// <summary>
        /// Writes the process's Windows session id at offset 0 of buffer. It returns false when
        /// IsSessionAllowed is true or when reading the id throws.
        /// </summary>
        private bool TrySerializeSession(byte[] buffer) {
            if (IsSessionAllowed()) {
                return false;
            }
            try {
                int sessionId = System.Diagnostics.Process.GetCurrentProcess().SessionId;
                int offset = 0;
                Serializer.TryWriteUInt(Convert.ToUInt32(sessionId), buffer, ref offset);
            } catch (Exception) {
                return false;
            }
            return true;
        }
        private bool TryReadShortValue(out ushort value) {
            byte[] buffer;
            value = 0;
            if (IsSessionAllowed()) {
                return false;
            }
            // The CRC16 covers all five bytes of this buffer, not only the serialized id.
            buffer = new byte[5];
            if (!TrySerializeSession(buffer)) {
                return false;
            }
            Crc16 crc = new Crc16();
            value = crc.ComputeCrc(buffer);
            return true;
        }
        private bool IsSessionAllowed() {
            // Only environment KindC depends on the service probe; every other kind counts as
            // allowed.
            if (LicenseEnvironment.GetKind() == LicenseEnvironment.EnvironmentKind.KindC) {
                return ServiceProbe.IsAvailable();
            }
            return true;
        }
        private CmTime ToLocalCmTime(CmTime time) {
            // The fields form a DateTime of unspecified kind, which ToLocalTime treats as UTC.
            // Out-of-range fields make the constructor throw.
            DateTime universal = new DateTime((int)time.Year, (int)time.Month, (int)time.Day, (int)time.Hours, (int)time.Minutes, (int)time.Seconds);
            DateTime local = universal.ToLocalTime();
            return new CmTime() { Year = (ushort)local.Year, Month = (ushort)local.Month, Day = (ushort)local.Day, Hours = (ushort)local.Hour, Minutes = (ushort)local.Minute, Seconds = (ushort)local.Second };
        }
        private void ConvertToLocalTime(ref CmTime time) {
            time = ToLocalCmTime(time);
        }
        private void ConvertTimeValue(ref uint value) {
            // Zero is passed through unchanged rather than converted.
            if (value == 0) {
                return;
            }
            CmTime time = new CmTime();
            time.SetTime(value);
            ConvertToLocalTime(ref time);
            value = time.GetTime();
        }
        private bool AreByteArraysEqual(byte[] first, byte[] second) {
            int index;
            int length;
            if (first == null || second == null) {
                return false;
            }
            // Only the common prefix is compared, so {1,2} and {1,2,3} count as equal.
            length = Math.Min(first.Length, second.Length);
            for (index = 0; index < length; index++) {
                if (first[index] != second[index]) {
                    return false;
                }
            }
            return true;
        }
        private static bool HasZipSignature(byte[] data, int offset) {
            // Matches the four bytes 0x50 0x4B 0x03 0x04 starting at offset, and needs at least
            // four bytes left.
            return data.Length - offset >= 0x4 && data[offset] == 0x50 && data[offset + 1] == 0x4B && data[offset + 2] == 3 && data[offset + 3] == 0x4;
        }

        internal byte[] StripPaddingBytes(byte[] data) {
            int offset;
            int length;
            if (data == null)
                return data;
            offset = 0;
            length = data.Length;
            // The literals 091 and 026 are decimal in C#. Leading bytes are skipped until one of
            // these bytes or a ZIP header is found; if none is found, the result is an empty
            // array.
            while (length > 0 && data[offset] != 091 && data[offset] != 026 && !HasZipSignature(data, offset)) {
                offset++;
                length--;
            }
            byte[] stripped = new byte[length];
            System.Array.Copy(data, offset, stripped, 0, length);
            return stripped;
        }
        public bool TryProcessLicenseRequest(HCMSysEntry entry, CmLtFlags flags, CmLtRequest request, byte[] data, out byte[] response) {
            LicenseRequestChannel channel;
            bool completed;
            int maskedFlags;
            response = new byte[0];
            // InvalidParameter is reported first, so every early return below leaves that error
            // set.
            ReportError(ErrorCodes2.InvalidParameter);
            if (!IsValidEntry(entry)) {
                return false;
            }
            if (request == null) {
                return false;
            }
            // After masking with 0x1007, only 0x1000 or values up to 4 pass. For example, 0x1003
            // is rejected, while 0x1002 masks to 0x0002 and is accepted.
            maskedFlags = 0x1007 & (int)flags;
            if (maskedFlags != 0x1000 && maskedFlags > 4) {
                return false;
            }
            // A Pull command must carry data, and every other command must carry none.
            if ((flags & CmLtFlags.CmdMask) == CmLtFlags.Pull) {
                if (data == null || data.Length == 0) {
                    return false;
                }
            } else if (data != null && data.Length != 0) {
                return false;
            }
            channel = new LicenseRequestChannel();
            completed = false;
            do {
                channel.Send(entry, flags, request, data, handles.GetTHandle(entry));
                lock (BufferTable.SyncRoot) {
                    int requestSize = Serializer.SizeOf(typeof(CodeMeterSession.FasBlockRequest)) + 4;
                    int dataLength = data != null ? data.Length : 0;
                    // The request size is the FasBlockRequest size plus 4 plus the data length.
                    // The response capacity is the FasBlockResponse size plus the current
                    // RawBlock5000 count.
                    completed = transport.Probe(channel, (uint)(requestSize + dataLength), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.FasBlockResponse)) + catalog.GetCount(BufferTable.BufferKind.RawBlock5000)));
                    // On an overflow error, the RawBlock5000 buffer is resized to the channel's
                    // reported state, and the loop sends the request again.
                    if (completed && (GetLastError() == ErrorCodes2.BufferOverflow || GetLastError() == ErrorCodes2.TransferBufferOverflow)) {
                        catalog.SetCount(BufferTable.BufferKind.RawBlock5000, (int)channel.GetState());
                        catalog.ResizeData(BufferTable.BufferKind.RawBlock5000, (int)channel.GetState());
                    }
                }
            } while (completed && (GetLastError() == ErrorCodes2.BufferOverflow || GetLastError() == ErrorCodes2.TransferBufferOverflow));
            if (!completed) {
                return false;
            }
            return channel.Receive(out response);
        }
    }
}
