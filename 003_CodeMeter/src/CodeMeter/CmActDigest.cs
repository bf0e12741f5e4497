/*
 * Serializes a PaPuCount value and an array of digests to and from a fixed 144-byte block.
 * PaPuCount sits in bytes 0-1 and the digest count in bytes 2-3, and the digests follow back to
 * back from byte 16, each CmActLicense.SHA256Length bytes long. The Digest property and Set both
 * replace the whole array rather than editing it in place. GetSize sizes both the input check in
 * Set and the buffer that Get builds.
 */
using System;

namespace CodeMeter
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CmActDigest : ICmGetSet
    {
        public ushort PaPuCount;
        /// <summary>
        /// Starts as an empty array and is only ever replaced by new arrays, so Get and the Digest
        /// getter never see null.
        /// </summary>
        private byte[][] _Digest;

        public byte[][] Digest
        {
            get
            {
                return _Digest;
            }
            set
            {
                SetDigest(value);
            }
        }

        public CmActDigest()
        {
            InitDigest();
        }

        private void InitDigest()
        {
            _Digest = new byte[0][];
        }

        /// <summary>
        /// Keeps at most the first four entries. Each is copied into a new zero-filled buffer of
        /// SHA256Length bytes, so shorter inputs are zero-padded and longer ones are cut; six
        /// entries in gives four.
        /// </summary>
        private void SetDigest(byte[][] NewDigest)
        {
            _Digest = new byte[Math.Min(4, NewDigest.Length)][];
            for (int i = 0; i <= _Digest.Length - 1; i++)
            {
                _Digest[i] = new byte[CmActLicense.SHA256Length];
                Array.Copy(NewDigest[i], 0, _Digest[i], 0, Math.Min(NewDigest[i].Length, CmActLicense.SHA256Length));
            }
        }

        /// <summary>
        /// Input shorter than 144 bytes is ignored and the current values are kept. Bytes 4-15 are
        /// never read.
        /// </summary>
        public void Set(byte[] b)
        {
            if (b.Length < GetSize())
                return;
            uint i = default;
            PaPuCount = BitConverter.ToUInt16(b, 0);
            uint l = BitConverter.ToUInt16(b, 2);
            _Digest = new byte[(int)l][];
            i = 0;
            while (i < l)
            {
                _Digest[(int)i] = new byte[CmActLicense.SHA256Length];
                Array.Copy(b, 16 + i * CmActLicense.SHA256Length, _Digest[(int)i], 0, CmActLicense.SHA256Length);
                i += 1u;
            }
        }

        /// <summary>
        /// Starts from a zeroed buffer, so bytes 4-15 and any unused digest slots stay zero.
        /// </summary>
        public byte[] Get()
        {
            var b = new byte[GetSize()];
            Array.Copy(BitConverter.GetBytes(PaPuCount), 0, b, 0, 2);
            Array.Copy(BitConverter.GetBytes((ushort)_Digest.Length), 0, b, 2, 2);
            for (int i = 0, loopTo = _Digest.Length - 1; i <= loopTo; i++)
                Array.Copy(_Digest[i], 0, b, 16 + i * CmActLicense.SHA256Length, CmActLicense.SHA256Length);
            return b;
        }

        public int GetSize()
        {
            return 144;
        }
    }
}
