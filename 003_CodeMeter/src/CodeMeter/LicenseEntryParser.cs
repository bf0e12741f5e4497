/*
 * Decodes a binary license stream into box entry records, entry data blocks, enabling block items
 * and lookup entries. ParseAllEntries walks the buffer one record at a time. Each record is a
 * fixed header and a list of ushort values, then either a short header (ParseHeader) or block
 * items plus lookup entries, then a run of entries that ParseEntryDataWithOptions reads until a
 * zero product item reference. Inside an entry, each tag byte's low four bits pick the field kind,
 * its top three bits carry a dependency value, and GetEntrySize moves the offset past the tag. All
 * parsers share one ref offset, so they must be called in stream order, and malformed content
 * raises CodeMeterException with WrongContent.
 */
using System;
using System.Collections.Generic;

namespace CodeMeter
{
    /// <summary>
    /// Holds only static helpers; the public constructor keeps no state, so every call depends only
    /// on the buffer and offset passed in.
    /// </summary>
    internal class LicenseEntryParser
    {
        private const uint SubTypeFirst = 1u;
        private const uint SubTypeSecond = 2u;
        private const uint SubTypeThird = 3u;
        private const uint SubTypeFourth = 4u;
        private const uint SubTypeFifth = 5u;
        /// <summary>
        /// Sub-type numbers read from the byte after a tag-6 entry; ApplyTransferEntry matches the
        /// same values (1–5 and 17–22) as literals.
        /// </summary>
        private const uint TransferLicense = 17u;
        private const uint TransferBox = 18u;
        private const uint TransferBorrowExpiration = 19u;
        private const uint TransferReserved = 20u;
        private const uint TransferLicenseQuantity = 21u;
        private const uint TransferStatusCode = 22u;
        /// <summary>
        /// Firm codes from this value upward count as enabling in IsEnablingFirmCode; the upper
        /// bound equals uint.MaxValue, so every uint at or above the minimum passes.
        /// </summary>
        private const uint MinEnablingFirmCode = 6000000u;
        private const uint MaxEnablingFirmCode = 4294967295u;
        private const uint FlagModule = 1u;
        private const uint FlagProtected = 2u;
        /// <summary>
        /// SetPios and Ctrl bit recorded for tag-8 entries in ParseEntryDataWithOptions.
        /// </summary>
        private const uint HiddenDataControl = 128u;
        /// <summary>
        /// Option bits as tested in ParseOptionalFields: bit 1 marks an item inside a module and
        /// bit 2 marks a product item.
        /// </summary>
        private const uint OptionModule = 1u;
        private const uint OptionProductItem = 2u;

        public LicenseEntryParser()
        {
        }

        /// <summary>
        /// Uses the non-extended layout, in which a tag-8 entry is always four bytes long.
        /// </summary>
        public static uint GetEntrySize(byte[] data, int offset)
        {
            return GetEntrySize(data, offset, false);
        }

        /// <summary>
        /// Returns the byte length of the tag-led entry at offset, worked out from the tag's low
        /// nibble and, for variable kinds, a ushort length inside the entry. Returns 0 when offset
        /// is past the end. Tag 224 is a one-byte filler. ParseEntryDataWithOptions adds this value
        /// to its offset after each entry, so a wrong size desynchronises every later read.
        /// </summary>
        public static uint GetEntrySize(byte[] data, int offset, bool extended)
        {
            if (offset >= data.Length)
            {
                return 0u;
            }

            byte tag = data[offset];
            if (tag == 224)
            {
                return 1u;
            }

            uint size = 0u;
            ushort length;
            // Low nibble picks the layout. Kind 1 gives size 0, and ParseEntryDataWithOptions
            // throws on that kind before it asks for a size.
            switch (tag & 15)
            {
                case 0:
                    size = 1u;
                    break;
                case 1:
                    break;
                // The length here counts two-byte units: a length of 5 gives 3 + 10 = 13 bytes
                // (tag, ushort length, payload).
                case 2:
                    length = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 1);
                    size = 3u + 2u * length;
                    break;
                case 3:
                case 5:
                    length = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 1);
                    size = 3u + length;
                    break;
                // These kinds carry a sub-type byte after the tag, so their length ushort sits at
                // offset+2. For example, a length of 12 gives 4 + 12 = 16 bytes.
                case 4:
                case 6:
                case 13:
                    length = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 2);
                    size = 4u + length;
                    break;
                case 7:
                    size = 4u;
                    break;
                case 8:
                    // In the extended layout the length sits at offset+4 and the size is 6 +
                    // length. For example, a length of 10 gives 16 bytes.
                    if (extended)
                    {
                        length = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 4);
                        size = 10u + length - 4u;
                    }
                    else
                    {
                        size = 4u;
                    }

                    break;
                // Tag byte plus two uints: the usage-period start and period read in
                // ParseEntryDataWithOptions.
                case 9:
                    size = 9u;
                    break;
                // Kinds 10–12, 14 and 15 are the tag byte plus one uint value, five bytes in all.
                default:
                    size = 5u;
                    break;
            }

            return size;
        }

        /// <summary>
        /// Reads enabling block items for as long as the ushort at offset has its high bit (0x8000)
        /// set. It then steps past the two-byte terminator and returns how many items were read.
        /// blockItems is empty when the first ushort already lacks the high bit or fewer than two
        /// bytes remain.
        /// </summary>
        public static uint ParseBlockItems(byte[] data, ref int offset, out CmEnablingEnableBlockItemList[] blockItems)
        {
            blockItems = new CmEnablingEnableBlockItemList[0];
            List<CmEnablingEnableBlockItemList> list = new List<CmEnablingEnableBlockItemList>();
            while (offset <= data.Length - 2 && ((ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset) & 32768) != 0)
            {
                Frame frame = (Frame)Managing.Serializer.FromByteArray(typeof(Frame), data, offset);
                CmEnablingEnableBlockItemList cmEnablingEnableBlockItemList = new CmEnablingEnableBlockItemList();
                // The frame's Id, Kind and Status fields are mapped onto the item's option, index
                // and type; Status also selects which enable-type layout gets filled in below.
                cmEnablingEnableBlockItemList.Option = (CmEnablingEnableBlockItem.OptionList)(short)frame.Id;
                cmEnablingEnableBlockItemList.Index = frame.Kind;
                cmEnablingEnableBlockItemList.Type = (CmEnablingEnableBlockItem.TypeList)frame.Status;
                byte type = frame.Status;
                // Status 0 is a simple PIN, 16 or 48 is a time PIN, and 32 is a smart card; any
                // other value aborts the whole parse with WrongContent.
                if (type == 0)
                {
                    CmEnablingSimplePinList simplePin = cmEnablingEnableBlockItemList.EnableType.SimplePin;
                    simplePin.EnableAccessCodeLen = frame.Block().ᜁ().aqe;
                    cmEnablingEnableBlockItemList.EnableType.SimplePin = simplePin;
                }
                else if (type == 16 || type == 48)
                {
                    CmEnablingTimePinList timePin = cmEnablingEnableBlockItemList.EnableType.TimePin;
                    timePin.DisableTime = new CmTime(frame.Block().ᜁ().aqf);
                    timePin.EnableAccessCodeLen = (byte)frame.Block().ᜁ().aqg.Length;
                    // Text is read straight from the buffer at offset+13 as UTF-16, two bytes per
                    // character, so a 6-character field spans 12 bytes.
                    timePin.Text = System.Text.Encoding.Unicode.GetString(data, offset + 13, frame.Block().ᜁ().aqh.Length * 2);
                    cmEnablingEnableBlockItemList.EnableType.TimePin = timePin;
                }
                else if (type == 32)
                {
                    CmEnablingSmartCardList smartCard = cmEnablingEnableBlockItemList.EnableType.SmartCard;
                    smartCard.DisableTime = new CmTime(frame.Block().ᜁ().aqi);
                    smartCard.Identity = frame.Block().ᜁ().aqj;
                    cmEnablingEnableBlockItemList.EnableType.SmartCard = smartCard;
                }
                else
                {
                    throw new CodeMeterException(ErrorCodes2.WrongContent);
                }

                // Each item takes a four-byte frame head plus the block length the frame reports.
                offset += 4 + (int)frame.Block().alt;
                list.Add(cmEnablingEnableBlockItemList);
            }

            // Consumes the terminator ushort, the one whose high bit was clear. This also runs
            // when the loop ended because fewer than two bytes were left.
            offset += Managing.Serializer.SizeOf(typeof(ushort));
            blockItems = new CmEnablingEnableBlockItemList[list.Count];
            list.CopyTo(blockItems);
            return (uint)list.Count;
        }

        /// <summary>
        /// Same termination rule as ParseBlockItems, but every entry has the fixed size of
        /// LookupHeader, so the offset moves by that size each time. The trailing ushort terminator
        /// is consumed as well.
        /// </summary>
        public static uint ParseLookupEntries(byte[] data, ref int offset, out CmEnablingEnableLookupEntry[] lookupEntries)
        {
            lookupEntries = new CmEnablingEnableLookupEntry[0];
            List<CmEnablingEnableLookupEntry> list = new List<CmEnablingEnableLookupEntry>();
            while (offset <= data.Length - 2 && ((ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset) & 32768) != 0)
            {
                LookupHeader header = (LookupHeader)Managing.Serializer.FromByteArray(typeof(LookupHeader), data, offset);
                CmEnablingEnableLookupEntry cmEnablingEnableLookupEntry = new CmEnablingEnableLookupEntry();

                cmEnablingEnableLookupEntry.Option = (CmEnablingEnableLookupEntry.OptionList)(short)header.ᜀ;
                cmEnablingEnableLookupEntry.EnableBlockIndex = header.ir;
                cmEnablingEnableLookupEntry.EnableLevel = (CmEnablingEnableLookupEntry.EnableLevelList)header.ᜁ;
                cmEnablingEnableLookupEntry.DisableLevel = (CmEnablingEnableLookupEntry.EnableLevelList)header.ᜂ;

                offset += Managing.Serializer.SizeOf(typeof(LookupHeader));
                list.Add(cmEnablingEnableLookupEntry);
            }

            offset += Managing.Serializer.SizeOf(typeof(ushort));
            lookupEntries = new CmEnablingEnableLookupEntry[list.Count];
            list.CopyTo(lookupEntries);
            return (uint)list.Count;
        }

        /// <summary>
        /// Always reads lookup entries instead of optional fields and uses the non-extended entry
        /// sizes.
        /// </summary>
        public static bool ParseEntryData(byte[] data, ref int offset, ref CmBoxEntry2 boxEntry, out CmEntryData[] entryData, out CmEnablingEnableLookupEntry[] lookupEntries)
        {
            return ParseEntryDataWithOptions(data, ref offset, ref boxEntry, out entryData, out lookupEntries, true, false);
        }

        /// <summary>
        /// Parses one product item at offset into boxEntry and returns its raw data entries. A
        /// leading zero ushort means no further product item: it is consumed and false is returned.
        /// Otherwise the product item reference is stored, then lookup entries or optional fields
        /// are read, then tagged entries until a tag whose low nibble is 0 (but not 224). That tag
        /// is consumed and true is returned.
        /// </summary>
        public static bool ParseEntryDataWithOptions(byte[] data, ref int offset, ref CmBoxEntry2 boxEntry, out CmEntryData[] entryData, out CmEnablingEnableLookupEntry[] lookupEntries, bool readLookupEntries, bool extendedSizes)
        {
            entryData = new CmEntryData[0];
            lookupEntries = new CmEnablingEnableLookupEntry[0];
            List<CmEntryData> list = new List<CmEntryData>();
            ushort productItemRef = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset);
            if (productItemRef == 0)
            {
                offset += Managing.Serializer.SizeOfUShort;
                return false;
            }

            boxEntry.ProductItemRef = productItemRef;
            offset += Managing.Serializer.SizeOfUShort;
            // Lookup entries come next when the box entry's firm code is outside the enabling
            // range or the caller forces them; otherwise the slot holds the option word and fields
            // that ParseOptionalFields reads.
            if (!IsEnablingFirmCode(boxEntry.FirmCode) || readLookupEntries)
            {
                ParseLookupEntries(data, ref offset, out lookupEntries);
            }
            else
            {
                ParseOptionalFields(data, ref offset, ref boxEntry);
            }

            // Reads a product code from the uint after the first tag byte and sets bit 1 before
            // any tag is examined; a later tag-15 entry overwrites the same field and bit.
            boxEntry.ProductCode = (uint)Managing.Serializer.FromByteArray(typeof(uint), data, offset + 1);
            boxEntry.SetPios |= 1u;
            boxEntry.TransferStatus = CmBoxEntry2.Status.Enabled;

            // Every pass appends a CmEntryData, including passes for value-only tags (6, 10–15)
            // and the 224 filler, which leave it at its defaults. entryData therefore has one
            // element per entry, not per data block.
            while (true)
            {
                byte tag = data[offset];
                // The top three bits of the tag are the dependency, turned into flags by
                // EntryDecoder.MapFlags for both the data block and the box-level fields.
                byte dependency = (byte)(tag & 0xE0);
                CmEntryData cmEntryData = new CmEntryData();
                if (tag != 224)
                {
                    switch (tag & 15)
                    {
                        case 0:
                            offset += 1;
                            entryData = new CmEntryData[list.Count];
                            list.CopyTo(entryData);
                            return true;
                        case 1:
                            // Kind 1 has no defined layout here and stops the parse.
                            throw new CodeMeterException(ErrorCodes2.WrongContent);
                        case 2:
                            boxEntry.SetPios |= 1024u;
                            cmEntryData.Ctrl = 1024u;
                            cmEntryData.DataLen = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 1);
                            // Checks the source range and the capacity of the Data buffer before
                            // the copy, so an oversized length throws WrongContent instead of an
                            // array exception. Note that GetEntrySize advances 3 + 2*length for
                            // this kind while length bytes are copied: with length 4, 4 bytes are
                            // copied and the offset moves 11.
                            EnsureCopyRange(data, offset + 3, (uint)cmEntryData.DataLen, cmEntryData.Data);
                            Array.Copy(data, offset + 3, cmEntryData.Data, 0, (int)cmEntryData.DataLen);
                            cmEntryData.Dependency = EntryDecoder.MapFlags(dependency);
                            break;
                        case 3:
                            boxEntry.SetPios |= 512u;
                            cmEntryData.Ctrl = 512u;
                            cmEntryData.DataLen = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 1);
                            EnsureCopyRange(data, offset + 3, (uint)cmEntryData.DataLen, cmEntryData.Data);
                            Array.Copy(data, offset + 3, cmEntryData.Data, 0, (int)cmEntryData.DataLen);
                            cmEntryData.Dependency = EntryDecoder.MapFlags(dependency);
                            break;
                        case 4:
                            boxEntry.SetPios |= 64u;
                            // Box-level fields for the sub-type are applied first. Ctrl then keeps
                            // the sub-type in bits 16–23: sub-type 134 gives 64 | (134 << 16) =
                            // 0x860040.
                            ApplyExtendedEntry(data, offset, ref boxEntry, dependency);
                            cmEntryData.Ctrl = 64u;
                            cmEntryData.Ctrl |= (uint)data[offset + 1] << 16;
                            cmEntryData.DataLen = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 2);
                            EnsureCopyRange(data, offset + 4, (uint)cmEntryData.DataLen, cmEntryData.Data);
                            Array.Copy(data, offset + 4, cmEntryData.Data, 0, (int)cmEntryData.DataLen);
                            cmEntryData.Dependency = EntryDecoder.MapFlags(dependency);
                            // Sub-type 128 payloads are handed on to EntryDecoder.ParseEntry for
                            // further decoding; the decoded flag it sets is not read here.
                            if (data[offset + 1] == 128)
                            {
                                bool decoded = false;
                                EntryDecoder.ParseEntry(cmEntryData, ref decoded);
                            }

                            break;
                        case 5:
                            boxEntry.SetPios |= 32u;
                            cmEntryData.Ctrl = 32u;
                            cmEntryData.DataLen = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 1);
                            EnsureCopyRange(data, offset + 3, (uint)cmEntryData.DataLen, cmEntryData.Data);
                            Array.Copy(data, offset + 3, cmEntryData.Data, 0, (int)cmEntryData.DataLen);
                            cmEntryData.Dependency = EntryDecoder.MapFlags(dependency);
                            break;
                        case 6:
                            ApplyTransferEntry(data, offset, ref boxEntry, dependency);
                            break;
                        // Kinds 7 and 8 record only the control bits and the length word; no
                        // payload is copied into Data.
                        case 7:
                            boxEntry.SetPios |= 256u;
                            cmEntryData.Ctrl = 256u;
                            cmEntryData.Ctrl |= (uint)data[offset + 1] << 16;
                            cmEntryData.DataLen = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 2);
                            cmEntryData.Dependency = EntryDecoder.MapFlags(dependency);
                            break;
                        case 8:
                            boxEntry.SetPios |= HiddenDataControl;
                            cmEntryData.Ctrl = HiddenDataControl;
                            cmEntryData.Ctrl |= (uint)data[offset + 1] << 16;
                            cmEntryData.DataLen = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 2);
                            cmEntryData.Dependency = EntryDecoder.MapFlags(dependency);
                            break;
                        case 9:
                            {
                                boxEntry.SetPios |= 2048u;
                                cmEntryData.Ctrl = 2048u;
                                // The usage period is rebuilt from the start uint at offset+1 and
                                // the period uint at offset+5, serialized into Data, and also
                                // stored on the box entry with its own dependency.
                                cmEntryData.DataLen = (uint)Managing.Serializer.SizeOf(typeof(CmUsagePeriod));
                                CmUsagePeriod cmUsagePeriod = new CmUsagePeriod();
                                cmUsagePeriod.StartTime.SetTime((uint)Managing.Serializer.FromByteArray(typeof(uint), data, offset + 1));
                                cmUsagePeriod.Period = (uint)Managing.Serializer.FromByteArray(typeof(uint), data, offset + 5);
                                Array.Copy(Managing.Serializer.ToByteArray(cmUsagePeriod), cmEntryData.Data, (int)cmEntryData.DataLen);
                                cmEntryData.Dependency = EntryDecoder.MapFlags(dependency);
                                boxEntry.DependencyUP = EntryDecoder.MapFlags(dependency);
                                boxEntry.UsagePeriodLifeTime = cmUsagePeriod.Period;
                                boxEntry.UsagePeriodStartTime = cmUsagePeriod.StartTime;
                                break;
                            }

                        // Kinds 10, 11, 12, 14 and 15 each set one box-level value, a SetPios bit
                        // and a matching dependency, and produce no data block.
                        case 10:
                            boxEntry.ExpirationTime.SetTime((uint)Managing.Serializer.FromByteArray(typeof(uint), data, offset + 1));
                            boxEntry.SetPios |= 4u;
                            boxEntry.DependencyET = EntryDecoder.MapFlags(dependency);
                            break;
                        case 11:
                            boxEntry.ActivationTime.SetTime((uint)Managing.Serializer.FromByteArray(typeof(uint), data, offset + 1));
                            boxEntry.SetPios |= 8u;
                            boxEntry.DependencyAT = EntryDecoder.MapFlags(dependency);
                            break;
                        case 12:
                            boxEntry.UnitCounter = (uint)Managing.Serializer.FromByteArray(typeof(uint), data, offset + 1);
                            boxEntry.SetPios |= 16u;
                            boxEntry.DependencyUC = EntryDecoder.MapFlags(dependency);
                            break;
                        case 13:
                            {
                                // The sub-type byte picks the payload: 128 holds two uints at +4
                                // and +8 for the maintenance period, and 129 holds a ushort at +4
                                // for the maximum encryption rate. Any other sub-type throws.
                                byte subType = data[offset + 1];
                                if (subType == 128)
                                {
                                    boxEntry.SetPios |= 65536u;
                                    boxEntry.DependencyMP = EntryDecoder.MapFlags(dependency);
                                    boxEntry.MaintenancePeriodStart = new CmTime(BitConverter.ToUInt32(data, offset + 4));
                                    boxEntry.MaintenancePeriodEnd = new CmTime(BitConverter.ToUInt32(data, offset + 8));
                                }
                                else if (subType == 129)
                                {
                                    boxEntry.SetPios |= 268435456u;
                                    boxEntry.MaxEncryptionRate = BitConverter.ToUInt16(data, offset + 4);
                                }
                                else
                                {
                                    throw new CodeMeterException(ErrorCodes2.WrongContent);
                                }

                                break;
                            }

                        case 14:
                            boxEntry.FeatureMap = (uint)Managing.Serializer.FromByteArray(typeof(uint), data, offset + 1);
                            boxEntry.SetPios |= 2u;
                            boxEntry.DependencyFM = EntryDecoder.MapFlags(dependency);
                            break;
                        case 15:
                            boxEntry.ProductCode = (uint)Managing.Serializer.FromByteArray(typeof(uint), data, offset + 1);
                            boxEntry.SetPios |= 1u;
                            boxEntry.DependencyPC = EntryDecoder.MapFlags(dependency);
                            break;
                    }
                }

                // Advances by the size worked out from the same tag, so each entry kind handled
                // above must agree with GetEntrySize on its length.
                offset += (int)GetEntrySize(data, offset, extendedSizes);
                list.Add(cmEntryData);
            }
        }

        /// <summary>
        /// Throws WrongContent unless start is non-negative, target exists, length fits in target,
        /// and start + length stays within data. The sum is taken as long so a large start cannot
        /// wrap. For example, with a 100-byte buffer, start 95 and length 10 gives 105 and throws.
        /// </summary>
        private static void EnsureCopyRange(byte[] data, int start, uint length, Array target)
        {
            if (start < 0 || target == null || length > (uint)target.Length || (long)start + length > data.Length)
            {
                throw new CodeMeterException(ErrorCodes2.WrongContent);
            }
        }

        /// <summary>
        /// Applies a tag-6 transfer entry to boxEntry according to its sub-type byte. No data block
        /// is produced; the caller adds an empty CmEntryData.
        /// </summary>
        private static void ApplyTransferEntry(byte[] data, int offset, ref CmBoxEntry2 boxEntry, byte dependency)
        {
            uint subType = data[offset + 1];
            // Unsigned wrap turns this into a 1–5 range test: sub-type 0 gives 0xFFFFFFFF, fails,
            // and then reaches the switch default and throws.
            if (subType - 1u <= 4u)
            {
                boxEntry.SetPios |= 2097152u;
                return;
            }

            switch (subType)
            {
                case 17:
                    boxEntry.SetPios |= 8388608u;
                    break;
                case 18:
                    {
                        boxEntry.SetPios |= 16777216u;
                        boxEntry.TransferBoxMask = BitConverter.ToUInt16(data, offset + 4);
                        boxEntry.TransferSerialNumber = BitConverter.ToUInt32(data, offset + 6);
                        // The copy length comes from the existing TransferId array, and the bytes
                        // are taken from offset+10, after the ushort mask and the uint serial
                        // number.
                        byte[] array = new byte[boxEntry.TransferId.Length];
                        Array.Copy(data, offset + 10, array, 0, array.Length);
                        boxEntry.TransferId = array;
                        break;
                    }

                case 19:
                    boxEntry.SetPios |= 1048576u;
                    boxEntry.TransferBorrowExpirationTime.SetTime(BitConverter.ToUInt32(data, offset + 4));
                    break;
                case 21:
                    boxEntry.SetPios |= 4096u;
                    boxEntry.DependencyLQ = EntryDecoder.MapFlags(dependency);
                    // Quantity, flags and tag are three consecutive uints starting at offset+5,
                    // one byte later than the other sub-types' payloads.
                    boxEntry.LicenseQuantity = BitConverter.ToUInt32(data, offset + 5);
                    boxEntry.LicenseQuantityFlags = (CmBoxEntry2.LQFlags)BitConverter.ToUInt32(data, offset + 9);
                    boxEntry.LicenseTag = BitConverter.ToUInt32(data, offset + 13);
                    break;
                case 22:
                    boxEntry.SetPios |= 67108864u;
                    boxEntry.TransferStatus = (CmBoxEntry2.Status)BitConverter.ToUInt32(data, offset + 4);
                    break;
                // Sub-type 20 and every value not listed end the parse with WrongContent.
                default:
                    throw new CodeMeterException(ErrorCodes2.WrongContent);
            }
        }

        /// <summary>
        /// Applies tag-4 sub-types to box-level fields. Most only set a SetPios bit; a few read a
        /// payload that starts at offset+4, after the tag, the sub-type byte and the ushort length.
        /// Unknown sub-types set bit 64, which the caller has already set.
        /// </summary>
        private static void ApplyExtendedEntry(byte[] data, int offset, ref CmBoxEntry2 boxEntry, byte dependency)
        {
            uint subType = data[offset + 1];
            switch (subType)
            {
                case 128u:
                    {
                        string text = "cmnw";
                        byte[] array = new byte[4] { 99, 109, 108, 1 };
                        // Continues only when the four bytes at offset+4 read as ASCII "cmnw" or
                        // equal the uint formed from the fixed four-byte array; otherwise the
                        // entry changes nothing.
                        if (!text.Equals(EncodingHelper.GetString(data, offset + 4, 4, EncodingHelper.EncodingKind.Ascii))
                            && BitConverter.ToUInt32(array, 0) != BitConverter.ToUInt32(data, offset + 4))
                        {
                            return;
                        }

                        ushort length = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 2);
                        // The payload length picks the quantity width: 6 gives a ushort quantity
                        // at +8, and 16 gives a uint quantity plus uint flags at +12. Any other
                        // length leaves the license quantity untouched.
                        if (length == 6)
                        {
                            boxEntry.SetPios |= 4096u;
                            boxEntry.DependencyLQ = EntryDecoder.MapFlags(dependency);
                            boxEntry.LicenseQuantity = BitConverter.ToUInt16(data, offset + 4 + 4);
                        }
                        else if (length == 16)
                        {
                            boxEntry.SetPios |= 4096u;
                            boxEntry.DependencyLQ = EntryDecoder.MapFlags(dependency);
                            boxEntry.LicenseQuantity = BitConverter.ToUInt32(data, offset + 4 + 4);
                            boxEntry.LicenseQuantityFlags = (CmBoxEntry2.LQFlags)BitConverter.ToUInt32(data, offset + 4 + 8);
                        }

                        return;
                    }

                case 129u:
                    boxEntry.SetPios |= 64u;
                    return;
                case 130u:
                    // Sets the bit only when a firm code or product code is present; the product
                    // code was already pre-read near the start of ParseEntryDataWithOptions.
                    if (boxEntry.FirmCode != 0u || boxEntry.ProductCode != 0u)
                    {
                        boxEntry.SetPios |= 8192u;
                    }

                    return;
                case 131u:
                case 133u:
                    return;
                case 132u:
                    boxEntry.SetPios |= 16384u;
                    return;
                case 134u:
                    boxEntry.SetPios |= 131072u;
                    // The linger time follows four more payload bytes, at offset+8.
                    boxEntry.LingerTime = BitConverter.ToUInt32(data, offset + 4 + 4);
                    boxEntry.DependencyLT = EntryDecoder.MapFlags(dependency);
                    return;
                case 135u:
                    {
                        ushort length = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 2);
                        // Accepts only payload lengths 8 or 16 that begin with the ASCII marker
                        // "cmrv"; anything else is ignored silently.
                        if (length != 8 && length != 16)
                        {
                            return;
                        }

                        if (!"cmrv".Equals(EncodingHelper.GetString(data, offset + 4, 4, EncodingHelper.EncodingKind.Ascii)))
                        {
                            return;
                        }

                        boxEntry.SetPios |= 262144u;
                        // Version comes from major byte +8, minor byte +9 and build ushort +10.
                        // For example, bytes 7, 10 and build 3000 give 7.10.3000.
                        boxEntry.MinimumRuntimeVersion = new Version(data[offset + 4 + 4], data[offset + 4 + 5], BitConverter.ToUInt16(data, offset + 4 + 6));
                        boxEntry.DependencyMV = EntryDecoder.MapFlags(dependency);
                        return;
                    }

                case 144u:
                    boxEntry.SetPios |= 134217728u;
                    return;
                case 250u:
                    boxEntry.SetPios |= 32768u;
                    return;
                default:
                    boxEntry.SetPios |= 64u;
                    return;
            }
        }

        /// <summary>
        /// Parses every record from offset into flat output lists; offset is a local copy, so the
        /// caller's position does not change. forceEnabling routes every record through block items
        /// and lookup entries and is also passed on as readLookupEntries. readAll false stops after
        /// the first record. extendedFormat skips 18 more lead bytes and selects the extended entry
        /// sizes.
        /// </summary>
        public static void ParseAllEntries(byte[] data, int offset, out List<CmBoxEntry2> boxEntries, out List<CmEntryData> entryData, out List<CmEnablingEnableBlockItemList> blockItems, out List<CmEnablingEnableLookupEntry> lookupEntries, bool forceEnabling, bool readAll = true, bool extendedFormat = false)
        {
            entryData = new List<CmEntryData>();
            boxEntries = new List<CmBoxEntry2>();
            blockItems = new List<CmEnablingEnableBlockItemList>();
            lookupEntries = new List<CmEnablingEnableLookupEntry>();
            offset += 2;
            if (extendedFormat)
            {
                offset += 18;
            }

            while (true)
            {
                object value = Managing.Serializer.FromByteArray(typeof(ushort), data, offset);
                // A null read or a zero ushort ends the record list; the terminator is consumed
                // before returning.
                if (value == null || (ushort)value == 0)
                {
                    offset += Managing.Serializer.SizeOf(typeof(ushort));
                    return;
                }

                RawEntryHeader header = (RawEntryHeader)Managing.Serializer.FromByteArray(typeof(RawEntryHeader), data, offset);
                BoxInfoRecord boxInfo = new BoxInfoRecord();
                boxInfo.ᜁ = header.iu;
                // Only the bits with values 1 and 4 are copied here, and 32768 is added back when
                // the header has it set.
                boxInfo.tu = header.ᜁ & 5u;
                if ((header.ᜁ & 32768) != 0)
                {
                    boxInfo.tu |= 32768u;
                }

                boxInfo.tv = header.iw;
                boxInfo.ᜂ = header.iv;
                boxInfo.ᜃ = header.ᜂ;
                offset += Managing.Serializer.SizeOf(typeof(RawEntryHeader));
                // The ushort count is checked against both the destination array and the remaining
                // bytes before any are read, so a bad count throws WrongContent instead of
                // overrunning.
                if (header.ᜃ > boxInfo.tx.Length || (long)offset + 2L * header.ᜃ > data.Length)
                {
                    throw new CodeMeterException(ErrorCodes2.WrongContent);
                }

                for (int i = 0; i < header.ᜃ; i++)
                {
                    boxInfo.tx[i] = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, offset + 2 * i);
                }

                offset += Managing.Serializer.SizeOf(typeof(ushort)) * header.ᜃ;
                // Records with an enabling firm code and without the 0x8000 header flag carry the
                // short fixed header, unless the caller forces enabling parsing. All other records
                // carry block items and then lookup entries.
                if (IsEnablingFirmCode(header.iu) && !HasExtendedFlag(header) && !forceEnabling)
                {
                    ParseHeader(data, ref offset, ref boxInfo);
                }
                else
                {
                    CmEnablingEnableBlockItemList[] parsedBlockItems;
                    ParseBlockItems(data, ref offset, out parsedBlockItems);
                    blockItems.AddRange(parsedBlockItems);
                    CmEnablingEnableLookupEntry[] parsedLookupEntries;
                    ParseLookupEntries(data, ref offset, out parsedLookupEntries);
                    lookupEntries.AddRange(parsedLookupEntries);
                }

                // moduleRef and modulePios remember the last entry that is not a module member, so
                // later members inherit its reference and bits.
                uint count = 0u;
                ushort moduleRef = 0;
                uint modulePios = 0u;
                while (true)
                {
                    CmBoxEntry2 cmBoxEntry = new CmBoxEntry2(boxInfo.att());
                    CmEntryData[] parsedEntryData;
                    CmEnablingEnableLookupEntry[] parsedEntryLookups;
                    if (!ParseEntryDataWithOptions(data, ref offset, ref cmBoxEntry, out parsedEntryData, out parsedEntryLookups, forceEnabling, extendedFormat))
                    {
                        // A record that ends before any product item still contributes one box
                        // entry, so every record appears in boxEntries.
                        if (count == 0u)
                        {
                            boxEntries.Add(cmBoxEntry);
                        }

                        break;
                    }

                    lookupEntries.AddRange(parsedEntryLookups);
                    entryData.AddRange(parsedEntryData);
                    cmBoxEntry.SetNativePios = cmBoxEntry.SetPios;
                    cmBoxEntry.SetEffectivePios = cmBoxEntry.SetPios;
                    // Bit 524288 comes from ParseOptionalFields when the option word marks a
                    // module member. Non-members become the current module; members keep their own
                    // native bits and OR in the module's bits. For example, a module with 0x41 and
                    // a member with 0x80001 gives effective 0x80041.
                    if ((cmBoxEntry.SetPios & 524288u) == 0u)
                    {
                        moduleRef = cmBoxEntry.ProductItemRef;
                        modulePios = cmBoxEntry.SetPios;
                    }
                    else
                    {
                        cmBoxEntry.SetEffectivePios |= modulePios;
                    }

                    cmBoxEntry.ModuleRef = moduleRef;
                    boxEntries.Add(cmBoxEntry);
                    count++;
                }

                if (!readAll)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// True for 6000000 up to uint.MaxValue inclusive; smaller firm codes are not enabling.
        /// </summary>
        private static bool IsEnablingFirmCode(uint firmCode)
        {
            if (firmCode < MinEnablingFirmCode)
            {
                return false;
            }

            return firmCode <= MaxEnablingFirmCode;
        }

        /// <summary>
        /// Steps past two ushorts, reads a ushort whose bit 0 adds 16384 to the record, then reads
        /// a uint into the record and skips 20 further bytes. That is 30 bytes in all, and offset
        /// is written only once, at the end.
        /// </summary>
        protected static void ParseHeader(byte[] data, ref int offset, ref BoxInfoRecord boxInfo)
        {
            int num = offset + Managing.Serializer.SizeOfUShort;
            num += Managing.Serializer.SizeOfUShort;
            ushort num2 = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, num);
            if ((num2 & 1) == 1)
            {
                boxInfo.tu |= 16384u;
            }

            num += Managing.Serializer.SizeOfUShort;
            boxInfo.ᜄ = (uint)Managing.Serializer.FromByteArray(typeof(uint), data, num);
            num += Managing.Serializer.SizeOfUInt;
            num += 20;
            offset = num;
        }

        /// <summary>
        /// Skips a ushort and reads the option word. When bit 0 is set the entry is a module member
        /// (bit 524288) and two more bytes are skipped, 6 bytes in all. Otherwise bit 1 may add
        /// 33554432, and a 10-byte product item id follows, 14 bytes in all. Bit 0x80 adds 4194304
        /// in either case.
        /// </summary>
        protected static void ParseOptionalFields(byte[] data, ref int offset, ref CmBoxEntry2 boxEntry)
        {
            int num = offset + Managing.Serializer.SizeOfUShort;
            ushort num2 = (ushort)Managing.Serializer.FromByteArray(typeof(ushort), data, num);
            num += Managing.Serializer.SizeOfUShort;
            if ((num2 & 1) == 1)
            {
                boxEntry.SetPios |= 524288u;
                num += Managing.Serializer.SizeOfUShort;
            }
            else
            {
                if ((num2 & 2) == 2)
                {
                    boxEntry.SetPios |= 33554432u;
                }

                byte[] array = new byte[10];
                Array.Copy(data, num, array, 0, 10);
                boxEntry.ProductItemId = array;
                num += 10;
            }

            if ((num2 & 0x80) == 128)
            {
                boxEntry.SetPios |= 4194304u;
            }

            offset = num;
        }

        /// <summary>
        /// True only when bit 0x8000 of the header flag word is set; ParseAllEntries then skips the
        /// short-header path.
        /// </summary>
        protected static bool HasExtendedFlag(RawEntryHeader header)
        {
            return 32768 == (header.ᜁ & 0x8000);
        }

        /// <summary>
        /// Mirrors the tag-4 sub-type numbers that ApplyExtendedEntry switches on as literals.
        /// Pairs that share a value (128 twice, 131 twice) are aliases of one code.
        /// </summary>
        internal enum EntryTypeCode : uint
        {
            WrapperEntry = 128u,
            WrapperEntryAlt = 128u,
            ContentEntry = 129u,
            ContentEntryLength = 130u,
            ContentEntryRaw = 131u,
            ExtendedEntry = 131u,
            ExtendedEntryTwo = 132u,
            ExtendedEntryThree = 133u,
            ExtendedEntryFour = 134u,
            ExtendedEntryFive = 135u,
            ExtendedEntrySix = 144u,
            TrailerEntry = 250u,
        }
    }
}
