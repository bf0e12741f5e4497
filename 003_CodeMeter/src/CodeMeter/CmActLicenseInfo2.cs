/*
 * Converts a license description to and from one fixed block of GetSize bytes. Set and Get walk
 * the same layout in the same order: box mask, a skipped word, serial number, firm code, status,
 * license options, and fixed-width UTF-8 product and plugin names. After those come a 20-byte name
 * hash, the telephone id, a 5-byte CmActId plus one skipped byte, a description count, a region of
 * 2000 description slots, a 128-byte product serial number and a 64-byte device id. Every field
 * sits at a fixed position, so strings are zero-padded or truncated to their width and the
 * description region always takes its full size.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CmActLicenseInfo2 : ICmGetSet
    {
        public ushort BoxMask;
        public uint SerialNumber;
        public uint FirmCode;
        public CmBoxStatus.Flags Status;
        public CmActLicenseInfo.LicenseOptionsFlags LicenseOptions;
        public string ProductName;
        public string PluginName;

        /// <summary>
        /// Fixed 20-byte buffer. The setter copies at most 20 bytes into it and leaves the rest
        /// unchanged.
        /// </summary>
        private readonly byte[] _NameHash = new byte[20];

        public byte[] NameHash
        {
            get
            {
                return _NameHash;
            }
            set
            {
                Array.Copy(value, 0, _NameHash, 0, Math.Min(value.Length, 20));
            }
        }

        public uint TelephoneId;
        public string CmActId;
        public CmActProductDescription[] ProductDescriptions = new CmActProductDescription[0];
        public string ProductSerialNumber;

        /// <summary>
        /// Fixed 64-byte buffer; the getter returns the live array that Set fills and Get writes
        /// out.
        /// </summary>
        private readonly byte[] _DeviceId = new byte[64];

        public byte[] DeviceId
        {
            get
            {
                return _DeviceId;
            }
            set
            {
                Array.Copy(value, 0, _DeviceId, 0, Math.Min(value.Length, 64));
            }
        }

        /// <summary>
        /// Input shorter than GetSize is ignored and the object keeps its current values.
        /// </summary>
        public void Set(byte[] b)
        {
            if ((b.Length < GetSize()))
                return;
            int offset = 0;
            BoxMask = BitConverter.ToUInt16(b, offset);
            offset += Serializer.SizeOfUShort;
            // Skips the two bytes after BoxMask without reading them; Get leaves those bytes zero.
            offset += Serializer.SizeOfUShort;
            SerialNumber = BitConverter.ToUInt32(b, offset);
            offset += Serializer.SizeOfUInt;
            FirmCode = BitConverter.ToUInt32(b, offset);
            offset += Serializer.SizeOfUInt;
            // Status and LicenseOptions are read as signed 32-bit values and then cast to their
            // enum types.
            Status = (CmBoxStatus.Flags)BitConverter.ToInt32(b, offset);
            offset += Serializer.SizeOfUInt;
            LicenseOptions = (CmActLicenseInfo.LicenseOptionsFlags)BitConverter.ToInt32(b, offset);
            offset += Serializer.SizeOfUInt;
            // Fields are zero-padded, so Trim('\0') strips the padding: "ABC" followed by 61 zero
            // bytes reads back as "ABC".
            ProductName = System.Text.Encoding.UTF8.GetString(b, offset, 64).Trim('\0');
            offset += 64;
            PluginName = System.Text.Encoding.UTF8.GetString(b, offset, 32).Trim('\0');
            offset += 32;
            Array.Copy(b, offset, _NameHash, 0, 20);
            offset += 20;
            TelephoneId = BitConverter.ToUInt32(b, offset);
            offset += Serializer.SizeOfUInt;
            // CmActId takes 5 bytes and is followed by one byte that is skipped.
            CmActId = System.Text.Encoding.UTF8.GetString(b, offset, 5).Trim('\0');
            offset += 5;
            offset += Serializer.SizeOfByte;
            // The stored count is capped at 2000, the number of slots, so a stored 2500 gives 2000
            // entries.
            ProductDescriptions = new CmActProductDescription[Math.Min((int)BitConverter.ToUInt16(b, offset), 2000)];
            offset += Serializer.SizeOfUShort;
            var desc = new CmActProductDescription();
            int descSize = desc.GetSize();
            int i = 0;
            while (i < ProductDescriptions.Length)
            {
                // Each description is parsed from its own slot, starting at offset plus i times
                // descSize.
                ProductDescriptions[i] = (CmActProductDescription)Serializer.FromByteArray(typeof(CmActProductDescription), b, offset + i * descSize);
                i += 1;
            }
            // Advances past all 2000 slots whatever the count, so the fields after the region stay
            // at fixed positions.
            offset += descSize * 2000;
            ProductSerialNumber = System.Text.Encoding.UTF8.GetString(b, offset, 128).Trim('\0');
            offset += 128;
            Array.Copy(b, offset, _DeviceId, 0, 64);
        }

        /// <summary>
        /// The new buffer is all zero, so string padding, skipped bytes and empty description slots
        /// come out as zeros.
        /// </summary>
        public byte[] Get()
        {
            int offset = 0;
            var b = new byte[GetSize()];
            Serializer.TryWriteUShort(BoxMask, b, ref offset);
            offset += Serializer.SizeOfUShort;
            Serializer.TryWriteUInt(SerialNumber, b, ref offset);
            Serializer.TryWriteUInt(FirmCode, b, ref offset);
            Serializer.TryWriteInt((int)Status, b, ref offset);
            Serializer.TryWriteInt((int)LicenseOptions, b, ref offset);
            // A name longer than 64 UTF-8 bytes is cut to 64; a shorter one leaves zeros that Set
            // trims off.
            Array.Copy(System.Text.Encoding.UTF8.GetBytes(ProductName), 0, b, offset, Math.Min(System.Text.Encoding.UTF8.GetByteCount(ProductName), 64));
            offset += 64;
            Array.Copy(System.Text.Encoding.UTF8.GetBytes(PluginName), 0, b, offset, Math.Min(System.Text.Encoding.UTF8.GetByteCount(PluginName), 32));
            offset += 32;
            Array.Copy(NameHash, 0, b, offset, Math.Min(NameHash.Length, 20));
            offset += 20;
            Serializer.TryWriteUInt(TelephoneId, b, ref offset);
            Array.Copy(System.Text.Encoding.UTF8.GetBytes(CmActId), 0, b, offset, Math.Min(System.Text.Encoding.UTF8.GetByteCount(CmActId), 5));
            offset += 5;
            offset += Serializer.SizeOfByte;
            // The count and the loop use the same cap of 2000, so the stored count matches the
            // slots that are filled.
            Serializer.TryWriteUShort((ushort)Math.Min(ProductDescriptions.Length, 2000), b, ref offset);
            int i = 0;
            while (i < Math.Min(ProductDescriptions.Length, 2000))
            {
                Array.Copy(ProductDescriptions[i].Get(), 0, b, offset + i * ProductDescriptions[i].GetSize(), ProductDescriptions[i].GetSize());
                i += 1;
            }
            // Skips the whole 2000-slot region, mirroring Set, so the serial number lands at its
            // fixed position.
            offset += new CmActProductDescription().GetSize() * 2000;
            Array.Copy(System.Text.Encoding.UTF8.GetBytes(ProductSerialNumber), 0, b, offset, Math.Min(System.Text.Encoding.UTF8.GetByteCount(ProductSerialNumber), 128));
            offset += 128;
            Serializer.TryWriteArray(_DeviceId, b, ref offset);
            return b;
        }

        /// <summary>
        /// This constant is used both for Set's length check and for the size of Get's buffer.
        /// </summary>
        public int GetSize()
        {
            return 16532;
        }
    }
}
