// Stand-in for the licence runtime's .NET API (the runtime always refuses): the AES block cipher and the
// running CRC-32 that part 003's TimedBlockGuard builds on, written from its calls.
using System;
using System.Security.Cryptography;

namespace CodeMeter
{
    /// <summary>
    /// AES-128 in ECB or CBC mode on a byte range in place; the length is passed by ref and must be a
    /// multiple of 16. Each call starts from the key and IV as they are set.
    /// </summary>
    public class AesCipher
    {
        protected byte[] key = new byte[16];
        protected byte[] iv = new byte[16];

        public virtual bool EncryptEcb(byte[] data, int offset, ref uint length) { return Block(CipherMode.ECB, true, data, offset, length); }
        public virtual bool DecryptEcb(byte[] data, int offset, ref uint length) { return Block(CipherMode.ECB, false, data, offset, length); }
        public virtual bool EncryptCbc(byte[] data, int offset, ref uint length) { return Block(CipherMode.CBC, true, data, offset, length); }
        public virtual bool DecryptCbc(byte[] data, int offset, ref uint length) { return Block(CipherMode.CBC, false, data, offset, length); }
        // The stream modes are not part of this stand-in; they report failure.
        public virtual bool EncryptCfb(byte[] data, int offset, ref uint length) { return false; }
        public virtual bool DecryptCfb(byte[] data, int offset, ref uint length) { return false; }
        public virtual bool EncryptCtr(byte[] data, int offset, ref uint length) { return false; }
        public virtual bool DecryptCtr(byte[] data, int offset, ref uint length) { return false; }

        private Aes Create(CipherMode mode)
        {
            Aes aes = Aes.Create();
            aes.Mode = mode;
            aes.Padding = PaddingMode.None;
            aes.Key = key;
            aes.IV = iv;
            return aes;
        }

        private bool Block(CipherMode mode, bool encrypt, byte[] data, int offset, uint length)
        {
            if (data == null || length % 16 != 0 || offset + length > data.Length)
                return false;
            using (Aes aes = Create(mode))
            using (ICryptoTransform t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
            {
                if (length > 0)
                    t.TransformBlock(data, offset, (int)length, data, offset);
            }
            return true;
        }
    }

    /// <summary>
    /// Running CRC-32 (polynomial 0xEDB88320) over the buffers passed to Update.
    /// </summary>
    public class CryptBuffer
    {
        private static readonly uint[] table = BuildTable();
        private uint crc = 0xFFFFFFFFu;

        private static uint[] BuildTable()
        {
            uint[] t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }

        public void Update(byte[] data, int offset, uint length)
        {
            for (int i = 0; i < length; i++)
                crc = table[(crc ^ data[offset + i]) & 0xFF] ^ (crc >> 8);
        }

        public void Update(byte[] data, uint length)
        {
            Update(data, 0, length);
        }

        /// <summary>
        /// Replaces the four bytes with the CRC of everything passed so far.
        /// </summary>
        public void Finish(ref byte[] result)
        {
            result = BitConverter.GetBytes(~crc);
        }
    }
}
