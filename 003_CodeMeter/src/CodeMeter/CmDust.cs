/*
 * Wraps the inherited AES-CBC cipher so that its key and IV depend on the current second, and each
 * plaintext carries its own length and a CryptBuffer checksum. EncryptCbc checksums the data, then
 * calls SyncClock to derive a fresh key from the clock. It then writes the length and checksum
 * into a padded trailer and hands the block to the base. DecryptCbc derives the key from the
 * current second, then steps the clock back one second at a time until the trailer's checksum
 * matches. XorMixTable is a separate 256-entry byte lookup.
 */
using System;

namespace CodeMeter
{
    internal class TimedBlockGuard : AesCipher
    {
        private static readonly DateTime epoch;
        /// <summary>
        /// Seconds value that keys are derived from; SyncClock sets it and DecryptCbc lowers it on
        /// each rejected attempt.
        /// </summary>
        private uint clock;

        public TimedBlockGuard()
        {
            clock = 0;
        }

        static TimedBlockGuard()
        {
            epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        }

        private static Int64 SecondsSinceEpoch()
        {
            return (Int64)((DateTime.UtcNow - epoch).TotalSeconds);
        }

        protected void DeriveKeys()
        {
            // The product is computed in uint arithmetic, so it wraps modulo 2^32 before the
            // division; clocks 2018 and 2019 both give 2000 (2018000 / 1009 and 2019000 / 1009),
            // so neighbouring seconds can share a key.
            byte[] i = Managing.Serializer.ToByteArray(1000 * clock / 1009);
            var c = System.Security.Cryptography.SHA1.Create();
            byte[] hash = c.ComputeHash(i);
            // SHA-1 yields 20 bytes: the key takes bytes 0 to 15 and the IV bytes 4 to 19 (160 / 8
            // - 16 = 4), so the two overlap.
            Array.Copy(hash, 0, key, 0, 16);
            Array.Copy(hash, (int)c.HashSize / 8 - 16, iv, 0, 16);
        }

        protected void SyncClock()
        {
            // On embedded targets the clock counts seconds since system start rather than Unix
            // seconds, so both sides need the same source for keys to agree.
            if (LicenseEnvironment.Detect() == LicenseEnvironment.EnvironmentKind.Embedded)
            {
                clock = (uint)Environment.TickCount / 1000;
            }
            else
            {
                clock = (uint)SecondsSinceEpoch();
            }
            DeriveKeys();
        }

        public override bool EncryptCbc(byte[] A_0, int A_1, ref uint A_2)
        {
            // The checksum covers the caller's A_2 bytes, is seeded with 0 and is read back as a
            // uint.
            uint t = 0;
            var e = new CryptBuffer();
            e.Update(A_0, A_1, A_2);
            byte[] i = Managing.Serializer.ToByteArray(t);
            e.Finish(ref i);
            t = (uint) Managing.Serializer.FromByteArray(typeof (uint), i);
            SyncClock();
            uint u = A_2;
            // Reserves two uint slots and rounds up to a multiple of 16; with a four-byte uint, 20
            // bytes become (20 + 8 + 31) & ~15 = 48, and the buffer must already hold that many.
            A_2 += (uint) (2*Managing.Serializer.SizeOf(typeof (uint)) + 31);
            A_2 &= ~0x0Fu;
            i = Managing.Serializer.ToByteArray(t);
            // The checksum fills the last slot of the padded block and the original length the
            // slot before it; DecryptCbc reads both from these positions.
            Array.Copy(i, 0, A_0, A_1 + A_2 - Managing.Serializer.SizeOf(typeof (uint)),
                Managing.Serializer.SizeOf(typeof (uint)));

            Array.Copy(Managing.Serializer.ToByteArray(u), 0, A_0,
                A_1 + A_2 - 2*Managing.Serializer.SizeOf(typeof (uint)), Managing.Serializer.SizeOf(typeof (uint)));

            return base.EncryptCbc(A_0, A_1, ref A_2);
        }

        public override bool DecryptCbc(byte[] A_0, int A_1, ref uint A_2)
        {
            byte[] z = null;

            uint length = A_2;
            // Copy of the ciphertext, used to restore A_0 before each retry because every attempt
            // overwrites it.
            var newArray = new byte[A_2];
            Array.Copy(A_0, A_1, newArray, 0, (int) A_2);

            uint u1 = 0;
            uint u2 = 1;
            uint u = A_2;
            SyncClock();

            // Five tries accept data encrypted at the current second or up to four seconds
            // earlier.
            for (int i = 0; i < 5; i++)
            {
                if (base.DecryptCbc(A_0, A_1, ref A_2))
                {
                    z = new byte[Managing.Serializer.SizeOfUInt];
                    Array.Copy(A_0, (int) A_2 - 2*Managing.Serializer.SizeOfUInt, z, 0, Managing.Serializer.SizeOfUInt);
                    u = UIntHelper.Identity(BitConverter.ToUInt32(z, 0));

                    // A length that would run into the trailer is rejected before it is used.
                    if (u <= A_0.Length - 2*Managing.Serializer.SizeOfUInt)
                    {
                        Array.Copy(A_0, (int) A_2 - Managing.Serializer.SizeOfUInt, z, 0, Managing.Serializer.SizeOfUInt);
                        u2 = BitConverter.ToUInt32(z, 0);

                        // Recomputes the checksum over the first u recovered bytes and compares it
                        // with the stored one.
                        var f = new CryptBuffer();
                        f.Update(A_0, u);
                        byte[] buf = Managing.Serializer.ToByteArray(u1);
                        f.Finish(ref buf);
                        u1 = BitConverter.ToUInt32(buf, 0);

                        if (u2 == u1)
                        {
                            A_2 = u;
                            return true;
                        }
                    }

                    // Moves one second back and rekeys for the next attempt.
                    clock--;
                    DeriveKeys();
                }

                // Restores the original length and ciphertext so the next try starts from the same
                // input.
                A_2 = length;
                Array.Copy(newArray, A_0, (int) length);
            }

            // On failure A_2 holds the last length read, or the input length if no attempt
            // decrypted.
            A_2 = u;
            return false;
        }

        /// <summary>
        /// ECB, CFB and CTR are refused: each of these overrides returns false without touching the
        /// buffer.
        /// </summary>
        public override bool EncryptEcb(byte[] A_0, int A_1, ref uint A_2)
        {
            return false;
        }

        public override bool DecryptEcb(byte[] A_0, int A_1, ref uint A_2)
        {
            return false;
        }

        public override bool EncryptCfb(byte[] A_0, int A_1, ref uint A_2)
        {
            return false;
        }

        public override bool DecryptCfb(byte[] A_0, int A_1, ref uint A_2)
        {
            return false;
        }

        public override bool EncryptCtr(byte[] A_0, int A_1, ref uint A_2)
        {
            return false;
        }

        public override bool DecryptCtr(byte[] A_0, int A_1, ref uint A_2)
        {
            return false;
        }
    }

    internal static class XorMixTable
    {
        private static readonly byte[] table;

        public static byte MixByte(byte A_0, byte A_1)
        {
            // Indexes the table with the XOR of the two bytes, which always falls within its 256
            // entries.
            return table[A_0 ^ A_1];
        }

        static XorMixTable()
        {
            table = new byte[]
            {
                0x00, 0x85, 0x8F, 0x0A, 0x9B, 0x1E, 0x14, 0x91, 0xB3, 0x36, 0x3C, 0xB9, 0x28, 0xAD, 0xA7, 0x22,
                0xE3, 0x66, 0x6C, 0xE9, 0x78, 0xFD, 0xF7, 0x72, 0x50, 0xD5, 0xDF, 0x5A, 0xCB, 0x4E, 0x44, 0xC1, // 0x01
                0x43, 0xC6, 0xCC, 0x49, 0xD8, 0x5D, 0x57, 0xD2, 0xF0, 0x75, 0x7F, 0xFA, 0x6B, 0xEE, 0xE4, 0x61, // 0x02
                0xA0, 0x25, 0x2F, 0xAA, 0x3B, 0xBE, 0xB4, 0x31, 0x13, 0x96, 0x9C, 0x19, 0x88, 0x0D, 0x07, 0x82, // 0x03
                0x86, 0x03, 0x09, 0x8C, 0x1D, 0x98, 0x92, 0x17, 0x35, 0xB0, 0xBA, 0x3F, 0xAE, 0x2B, 0x21, 0xA4, // 0x04
                0x65, 0xE0, 0xEA, 0x6F, 0xFE, 0x7B, 0x71, 0xF4, 0xD6, 0x53, 0x59, 0xDC, 0x4D, 0xC8, 0xC2, 0x47, // 0x05
                0xC5, 0x40, 0x4A, 0xCF, 0x5E, 0xDB, 0xD1, 0x54, 0x76, 0xF3, 0xF9, 0x7C, 0xED, 0x68, 0x62, 0xE7, // 0x06
                0x26, 0xA3, 0xA9, 0x2C, 0xBD, 0x38, 0x32, 0xB7, 0x95, 0x10, 0x1A, 0x9F, 0x0E, 0x8B, 0x81, 0x04, // 0x07
                0x89, 0x0C, 0x06, 0x83, 0x12, 0x97, 0x9D, 0x18, 0x3A, 0xBF, 0xB5, 0x30, 0xA1, 0x24, 0x2E, 0xAB, // 0x08
                0x6A, 0xEF, 0xE5, 0x60, 0xF1, 0x74, 0x7E, 0xFB, 0xD9, 0x5C, 0x56, 0xD3, 0x42, 0xC7, 0xCD, 0x48, // 0x09
                0xCA, 0x4F, 0x45, 0xC0, 0x51, 0xD4, 0xDE, 0x5B, 0x79, 0xFC, 0xF6, 0x73, 0xE2, 0x67, 0x6D, 0xE8, // 0x0A
                0x29, 0xAC, 0xA6, 0x23, 0xB2, 0x37, 0x3D, 0xB8, 0x9A, 0x1F, 0x15, 0x90, 0x01, 0x84, 0x8E, 0x0B, // 0x0B
                0x0F, 0x8A, 0x80, 0x05, 0x94, 0x11, 0x1B, 0x9E, 0xBC, 0x39, 0x33, 0xB6, 0x27, 0xA2, 0xA8, 0x2D, // 0x0C
                0xEC, 0x69, 0x63, 0xE6, 0x77, 0xF2, 0xF8, 0x7D, 0x5F, 0xDA, 0xD0, 0x55, 0xC4, 0x41, 0x4B, 0xCE, // 0x0D
                0x4C, 0xC9, 0xC3, 0x46, 0xD7, 0x52, 0x58, 0xDD, 0xFF, 0x7A, 0x70, 0xF5, 0x64, 0xE1, 0xEB, 0x6E, // 0x0E
                0xAF, 0x2A, 0x20, 0xA5, 0x34, 0xB1, 0xBB, 0x3E, 0x1C, 0x99, 0x93, 0x16, 0x87, 0x02, 0x08, 0x8D // 0x0F
            };
        }
    }
}
