using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CodeMeter
{
    /// <summary>
    /// Wire layout: 2-byte Id, Kind, Status, then a payload that the typed properties read as one
    /// record layout; nothing here records which layout the payload holds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    class Frame : ICmEnabling, ICmGetSet
    {
        /// <summary>
        /// The SizeConst only affects marshalling; the managed array starts empty and Set or a
        /// payload setter replaces it with an array of whatever length the message has.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        byte[] payload = new byte[0];

        public ushort Id;

        public byte Kind;

        public byte Status;


        /// <summary>
        /// Each getter parses a fresh copy from the current payload, so changing fields on the
        /// returned object does not touch this frame until it is assigned back.
        /// </summary>
        public PrefixedBytes Prefixed
        {
            get
            {
                return GetPrefixed();
            }
            set
            {
                this.SetPayload(value);
            }
        }

        public TimedText Text
        {
            get => GetText();
            set => this.SetPayload(value);
        }

        public TimedCode Coded
        {
            get => GetCoded();
            set => this.SetPayload(value);
        }

        public TimedTextEntry Stamped
        {
            get => GetStamped();
            set => this.SetPayload(value);
        }

        public Block2 Block
        {
            get => GetBlock();
            set => this.SetPayload(value);
        }


        private PrefixedBytes GetPrefixed()
        {
            var ret = new PrefixedBytes();

            ret.Set(payload);

            return ret;
        }

        private TimedText GetText()
        {
            var ret = new TimedText();

            ret.Set(payload);

            return ret;
        }

        private TimedCode GetCoded()
        {
            var ret = new TimedCode();

            ret.Set(payload);

            return ret;
        }

        private TimedTextEntry GetStamped()
        {
            var ret = new TimedTextEntry();

            ret.Set(payload);

            return ret;
        }

        private Block2 GetBlock()
        {
            var ret = new Block2();

            ret.Set(payload);

            return ret;
        }

        void SetPayload(ICmEnabling value)
        {
            payload = value.Get();
        }

        public Frame()
        {
        }

        /// <summary>
        /// Input shorter than 4 bytes is ignored and leaves every field as it was; a 4-byte input
        /// gives an empty payload.
        /// </summary>
        public void Set(byte[] Package)
        {
            if (Package.Length < 4)
                return;

            // BitConverter follows the machine's byte order, so on the usual little-endian host
            // {0x34, 0x12} reads as Id 0x1234.
            Id = BitConverter.ToUInt16(Package, 0);
            Kind = Package[2];
            Status = Package[3];
            payload = new byte[Package.Length - 4];

            // The payload is already sized to zero when exactly 4 bytes arrive, so there is
            // nothing left to copy.
            if (Package.Length <= 4)
                return;

            Array.Copy(Package, 4, payload, 0, payload.Length);
        }

        public byte[] Get()
        {
            // The size comes from the current payload, so Get always reproduces the header plus
            // whatever payload was last set or parsed.
            byte[] package = new byte[GetSize()];
            
            Array.Copy(BitConverter.GetBytes(Id),0, package, 0, 2);
            package[2] = Kind;
            package[3] = Status;
            Array.Copy(payload, 0, package, 4, payload.Length);
            
            return package;
        }

        public int GetSize()
        {
            return 4 + payload.Length;
        }

        /// <summary>
        /// Nested layout: a 2-byte Code followed by a payload read as one of the record types
        /// below.
        /// </summary>
        public class Block2 : ICmEnabling, ICmGetSet
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            byte[] payload = new byte[0];

            public ushort Code;

            public FlagByte Flag
            {
                get
                {
                    return GetFlag();
                }
                set
                {
                    this.SetPayload(value);
                }
            }

            public TimedLabel Labeled
            {
                get => GetLabeled();
                set => this.SetPayload(value);
            }

            public Stamp2 Stamp
            {
                get => GetStamp();
                set => this.SetPayload(value);
            }

            public TimedLabelEntry Entry
            {
                get => GetEntry();
                set => this.SetPayload(value);
            }


            private FlagByte GetFlag()
            {
                var ret = new FlagByte();

                ret.Set(payload);

                return ret;
            }

            private TimedLabel GetLabeled()
            {
                var ret = new TimedLabel();

                ret.Set(payload);

                return ret;
            }

            private Stamp2 GetStamp()
            {
                var ret = new Stamp2();

                ret.Set(payload);

                return ret;
            }

            private TimedLabelEntry GetEntry()
            {
                var ret = new TimedLabelEntry();

                ret.Set(payload);

                return ret;
            }

            void SetPayload(ICmEnabling value)
            {
                payload = value.Get();
            }

            public Block2()
            {
            }

            /// <summary>
            /// Fewer than 2 bytes leaves Code and payload unchanged; exactly 2 bytes gives an empty
            /// payload.
            /// </summary>
            public void Set(byte[] Data)
            {
                if (Data.Length < 2)
                    return;

                Code = BitConverter.ToUInt16(Data, 0);
                payload = new byte[Data.Length - 2];
                Array.Copy(Data, 2, payload, 0, payload.Length);
            }

            public byte[] Get()
            {
                byte[] package = new byte[GetSize()];

                Array.Copy(BitConverter.GetBytes(Code), 0, package, 0, 2);
                Array.Copy(payload, 0, package, 2, payload.Length);

                return package;
            }

            public int GetSize()
            {
                return 2 + payload.Length;
            }

            public class FlagByte : ICmEnabling, ICmGetSet
            {
                public byte Value;

                public FlagByte()
                {
                }

                /// <summary>
                /// An empty array leaves Value as it was; any bytes after the first are ignored.
                /// </summary>
                public void Set(byte[] Data)
                {
                    if (Data.Length < 1)
                        return;

                    Value = Data[0];
                }

                public byte[] Get()
                {
                    return new byte[] { Value };
                }

                public int GetSize()
                {
                    return 1;
                }
            }

            /// <summary>
            /// Layout: 4-byte time, byte count, 2-byte character count, the bytes, then UTF-16 text
            /// of 2 bytes per character.
            /// </summary>
            public class TimedLabel : ICmEnabling, ICmGetSet
            {
                public CmTime Time = new CmTime();
                public byte[] Bytes;
                public string Text;

                public TimedLabel()
                {

                }

                public void Set(byte[] Data)
                {
                    if (Data.Length < 7)
                        return;

                    Time.SetTime(BitConverter.ToUInt32(Data, 0));
                    // A 1-byte length caps Bytes at 255 entries.
                    Bytes = new byte[Data[4]];
                    ushort len = BitConverter.ToUInt16(Data, 5);

                    // Example: 3 bytes and 5 characters need 7 + 3 + 10 = 20 bytes. When shorter,
                    // Time and an empty, zero-filled Bytes have already been set while Text keeps
                    // its previous value.
                    if (Data.Length < (7 + Bytes.Length + (2 * len)))
                        return;

                    Array.Copy(Data, 7, Bytes, 0, Bytes.Length);
                    // The stored count is UTF-16 code units, so a character outside the basic
                    // plane counts as 2.
                    Text = Encoding.Unicode.GetString(Data, 7 + Bytes.Length, 2 * len);
                }

                public byte[] Get()
                {
                    byte[] package = new byte[GetSize()];

                    Array.Copy(BitConverter.GetBytes(Time.GetTime()), 0, package, 0, 4);
                    package[4] = (byte)Bytes.Length;
                    // Text.Length counts UTF-16 code units, matching the 2 bytes per unit written
                    // below; the cast keeps only the low 16 bits of the count.
                    Array.Copy(BitConverter.GetBytes((ushort)Text.Length), 0, package, 5, 2);
                    Array.Copy(Bytes, 0, package, 7, Bytes.Length);
                    Encoding.Unicode.GetBytes(Text, 0, Text.Length, package, 7 + Bytes.Length);

                    return package;
                }

                public int GetSize()
                {
                    // Both Bytes and Text must be set before Get or GetSize, since a fresh
                    // instance leaves them null.
                    return 7 + Bytes.Length + (2 * Text.Length);
                }
            }

            public class TimedLabelEntry : TimedLabel
            {
                public TimedLabelEntry()
                {

                }
            }

            public class Stamp2 : ICmEnabling, ICmGetSet
            {
                public CmTime Time = new CmTime();
                public ushort Index;

                public Stamp2()
                {

                }

                /// <summary>
                /// Fewer than 6 bytes leaves Time and Index unchanged; extra bytes are ignored.
                /// </summary>
                public void Set(byte[] Data)
                {
                    if (Data.Length < 6)
                        return;

                    Time.SetTime(BitConverter.ToUInt32(Data, 0));
                    Index = BitConverter.ToUInt16(Data, 4);
                }

                public byte[] Get()
                {
                    byte[] package = new byte[6];

                    Array.Copy(BitConverter.GetBytes(Time.GetTime()), 0, package, 0, 4);
                    Array.Copy(BitConverter.GetBytes(Index), 0, package, 4, 2);

                    return package;
                }

                public int GetSize()
                {
                    return 6;
                }
            }
        }

        public class PrefixedBytes : ICmEnabling, ICmGetSet
        {
            public byte[] Data;

            public PrefixedBytes()
            {
            }

            /// <summary>
            /// The first byte gives the data length, 0 to 255.
            /// </summary>
            public void Set(byte[] Package)
            {
                if (Package.Length < 1)
                    return;

                Data = new byte[Package[0]];

                // When the package is shorter than the prefix claims, Data stays zero-filled at
                // the claimed length instead of keeping its old value.
                if (Package.Length < (1 + Data.Length))
                    return;

                Array.Copy(Package, 1, Data, 0, Data.Length);
            }

            public byte[] Get()
            {
                byte[] package = new byte[GetSize()];

                package[0] = (byte)Data.Length;
                Array.Copy(Data, 0, package, 1, Data.Length);

                return package;
            }

            public int GetSize()
            {
                return 1 + Data.Length;
            }
        }

        /// <summary>
        /// Same layout and length rules as TimedLabel: time, byte count, character count, bytes,
        /// UTF-16 text.
        /// </summary>
        public class TimedText : ICmEnabling, ICmGetSet
        {
            public CmTime Time = new CmTime();
            public byte[] Bytes;
            public string Text;

            public TimedText()
            {

            }

            public void Set(byte[] Data)
            {
                if (Data.Length < 7)
                    return;

                Time.SetTime(BitConverter.ToUInt32(Data, 0));
                Bytes = new byte[Data[4]];
                ushort len = BitConverter.ToUInt16(Data, 5);

                // A short input leaves Time updated and Bytes zero-filled while Text keeps its
                // earlier value.
                if (Data.Length < (7 + Bytes.Length + (2 * len)))
                    return;

                Array.Copy(Data, 7, Bytes, 0, Bytes.Length);
                Text = Encoding.Unicode.GetString(Data, 7 + Bytes.Length, 2 * len);
            }

            public byte[] Get()
            {
                byte[] package = new byte[GetSize()];

                Array.Copy(BitConverter.GetBytes(Time.GetTime()), 0, package, 0, 4);
                package[4] = (byte)Bytes.Length;
                Array.Copy(BitConverter.GetBytes((ushort)Text.Length), 0, package, 5, 2);
                Array.Copy(Bytes, 0, package, 7, Bytes.Length);
                Encoding.Unicode.GetBytes(Text, 0, Text.Length, package, 7 + Bytes.Length);

                return package;
            }

            public int GetSize()
            {
                return 7 + Bytes.Length + (2 * Text.Length);
            }
        }

        public class TimedTextEntry : TimedText
        {
            public TimedTextEntry()
            {

            }
        }

        /// <summary>
        /// Layout: 4-byte time, 2-byte Index, 1-byte data length, then the data; a 3-byte Data
        /// gives a 10-byte record.
        /// </summary>
        public class TimedCode : ICmEnabling, ICmGetSet
        {
            public CmTime Time = new CmTime();
            public ushort Index;
            public byte[] Data;

            public TimedCode()
            {

            }

            public void Set(byte[] Package)
            {
                if (Package.Length < 7)
                    return;

                Time.SetTime(BitConverter.ToUInt32(Package, 0));
                Index = BitConverter.ToUInt16(Package, 4);
                Data = new byte[Package[6]];

                // A length byte that runs past the input leaves Data zero-filled at the claimed
                // size, while Time and Index are already updated.
                if (Package.Length < (7 + Data.Length))
                    return;

                Array.Copy(Package, 7, Data, 0, Data.Length);
            }

            public byte[] Get()
            {
                byte[] package = new byte[GetSize()];

                Array.Copy(BitConverter.GetBytes(Time.GetTime()), 0, package, 0, 4);
                Array.Copy(BitConverter.GetBytes(Index), 0, package, 4, 2);
                package[6] = (byte)Data.Length;
                Array.Copy(Data, 0, package, 7, Data.Length);

                return package;
            }

            public int GetSize()
            {
                return 7 + Data.Length;
            }
        }
    }
}
