using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using CodeMeter.Managing;

namespace CodeMeter
{
    /// <summary>
    /// This class provides all fields as described in the License Transfer File (CmAct*File). This class
    /// allows to set and retrieve these fields to Marshal classes in simple operations. It is based on the ICmGetSet interface.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Size = 17256)]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class LicenseRecord : ICmGetSet
    {
        /// <summary>Contains various options to control the behaviour of the runtime environment.</summary>
        public CmActLicenseData.Option ControlOption;
        /// <summary>Reserved.</summary>
        public ushort BoxMask;
        /// <summary>Heuristic parameter to control the behaviour of a CmContainer supporting Smart Binding.</summary>
        public byte SmartBindHeuristic;
        /// <summary>Heuristic parameter to control the behaviour of a CmContainer supporting Smart Binding.</summary>
        public byte SmartBindRedundancyLevel;
        /// <summary>The UID of the CmDongle which allows further control on a licensee's end.</summary>
        public uint SerialNumber;
        /// <summary>The firmware code specifies the type of firmware used in the CmDongle.</summary>
        public uint FirmCode;
        /// <summary>The binding flags define the policy in which environment the license can be activated.</summary>
        public uint BindingFlags;
        /// <summary>The license requires at least this number of binding flag checks.</summary>
        public uint NumberOfRequiredBindingFlags;
        /// <summary>Used internally to store the license options in a compact bit field.</summary>
        private CmActLicenseInfo.LicenseOptionsFlags LicenseOptions;
        /// <summary>The generation counter is increased whenever the recipient of the license transfer file makes
        /// any alterations (removal of firm items or counters) to the CmDongle.</summary>
        public uint Generation;
        /// <summary>Whenever the CmDongle was transferred between two environments, this field is increased by one.</summary>
        public uint ReplacesGeneration;
        /// <summary>The Symmetric Phone Key received from the licensor to encrypt the transfer file.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SymKeyPhone = new byte[16];
        /// <summary>Additional key from the licensor used to verify the transfer file.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] LicensorPubKey = new byte[64];
        /// <summary>Additional key from the licensor used to verify the activation data.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] SigLicensorPubKey = new byte[64];
        /// <summary>The name of the licensors product.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] ProductName = new byte[64];
        /// <summary>The product ID used to search for a software license on a CmDongle.</summary>
        public uint ProductIdMinor;
        /// <summary>The product ID used to search for a software license on a CmDongle.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] ProductIdMajor = new byte[5];
        /// <summary>Reserved.</summary>
        private byte Reserved;
        /// <summary>Reserved.</summary>
        private ushort Unknown1;
        /// <summary>The activation method preferred by the licensor. The activation library will request the CmDongle to
        /// support this activation method.</summary>
        private CmActLicenseInfo.ActivationMethod PreferredActivationMethod;
        /// <summary>The license can carry additional information about the licensors product.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] ProductNameExt = new byte[128];
        /// <summary>The name of the exporting licensor.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] VendorName = new byte[128];
        /// <summary>The phone number of the licensor.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] VendorPhone = new byte[128];
        /// <summary>The email address of the licensor.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] VendorEMail = new byte[128];
        /// <summary>The URL of the Licensor's web-portal.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] VendorWebPortal = new byte[128];
        /// <summary>The URL of the Licensor's web service.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] VendorWebService = new byte[128];
        /// <summary>The plugin to be used with this license.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] PluginName = new byte[32];
        /// <summary>A timestamp when the license was issued. The runtime environment can check against a global time
        /// to check for license duration expiration.</summary>
        public uint CertifiedTime;
        /// <summary>Reserved.</summary>
        public byte[] TrailingData = new byte[88];
        /// <summary>The license requires at least this version of the runtime.</summary>
        public UInt16 MinRequiredRuntimeVer;
        /// <summary>The license requires at least this sub-version of the runtime.</summary>
        public UInt16 MinRequiredRuntimeSubVer;
        /// <summary>The count of CmActProductDescriptions that are part of this license.</summary>
        public UInt16 ProductDescriptionCount;
        /// <summary>Format version of the structure.</summary>
        private UInt16 Version;

        /// <summary>
        /// Up to 2000 serialized product descriptions of 8 bytes each.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2000 * 8)]
        public byte[] ProductDescriptions = new byte[2000 * 8];

        /// <summary>Encrypted Symmetric Keys</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] BoxTemplateKey = new byte[16];
        /// <summary>Encrypted Symmetric Keys</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SymKeyBoxMemory = new byte[16];
        /// <summary>Encrypted Symmetric Keys</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SymKeyDynData = new byte[16];

        /// <summary>
        /// The count of used Platform Options.
        /// </summary>
        public UInt32 PermittedPlatformCount;
        /// <summary>
        /// A set of permitted platform options.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public CmSystem.Option[] PermittedPlatforms = new CmSystem.Option[10];
        /// <summary>Reserved for alignment</summary>
        private UInt32 Pad;

        /// <summary>
        /// Constructor
        /// </summary>
        public LicenseRecord()
        {
        }

        /// <summary>
        /// This constructor initializes the objects fields with data of an instance of class <see cref="CmActLicenseData" />.
        /// </summary>
        /// <param name="template">The template to fill the instance.</param>
        public LicenseRecord(CmActLicenseData template)
        {
            // The template must not be null, and its arrays and strings must be filled as LoadFrom
            // requires.
            this.LoadFrom(template);
        }

        /// <summary>
        /// Sets the object's fields to the fields of a <see cref="CmActLicenseData" /> object.
        /// </summary>
        /// <param name="template">The template to fill the instance.</param>
        public void LoadFrom(CmActLicenseData template)
        {
            // Every array field is freshly allocated at its fixed size, so later Set calls can
            // copy into it in place.
            ControlOption = template.Ctrl;
            BoxMask = template.BoxMask;
            SmartBindHeuristic = template.SmartBindHeuristic;
            SmartBindRedundancyLevel = template.SmartBindRedundancyLevel;
            SerialNumber = template.SerialNumber;
            FirmCode = template.FirmCode;
            BindingFlags = template.BindingFlags;
            NumberOfRequiredBindingFlags = template.NumberOfRequiredBindingFlags;
            LicenseOptions = template.LicenseOptions;
            Generation = template.Generation;
            ReplacesGeneration = template.ReplacesGeneration;
            SymKeyPhone = new byte[16];
            // Each key array in the template must hold at least 16, 64 or 64 bytes respectively; a
            // shorter array makes Array.Copy throw.
            Array.Copy(template.SymKeyPhone, 0, SymKeyPhone, 0, 16);
            LicensorPubKey = new byte[64];
            Array.Copy(template.LicensorPubKey, 0, LicensorPubKey, 0, 64);
            SigLicensorPubKey = new byte[64];
            Array.Copy(template.SigLicensorPubKey, 0, SigLicensorPubKey, 0, 64);
            // GetBytes throws on a null string, so every text field of the template must be
            // non-null. Text longer than the slot is cut at the slot size in bytes, for example 64
            // for ProductName. Shorter text is padded with zero bytes, which ToLicenseData trims
            // away again.
            var name = System.Text.Encoding.UTF8.GetBytes(template.ProductName);
            ProductName = new byte[64];
            Array.Copy(name, 0, ProductName, 0, Math.Min(name.Length, 64));
            ProductIdMinor = template.ProductIdMinor;
            // ProductIdMajor fits in 5 bytes. Anything past the fifth byte is dropped.
            name = EncodingHelper.GetBytes(template.ProductIdMajor, EncodingHelper.EncodingKind.Ascii);
            ProductIdMajor = new byte[5];
            Array.Copy(name, 0, ProductIdMajor, 0, Math.Min(name.Length, 5));
            PreferredActivationMethod = template.PreferredActivationMethod;
            name = System.Text.Encoding.UTF8.GetBytes(template.ProductNameExt);
            ProductNameExt = new byte[128];
            Array.Copy(name, 0, ProductNameExt, 0, Math.Min(name.Length, 128));
            name = System.Text.Encoding.UTF8.GetBytes(template.VendorName);
            VendorName = new byte[128];
            Array.Copy(name, 0, VendorName, 0, Math.Min(name.Length, 128));
            name = System.Text.Encoding.UTF8.GetBytes(template.VendorPhone);
            VendorPhone = new byte[128];
            Array.Copy(name, 0, VendorPhone, 0, Math.Min(name.Length, 128));
            name = System.Text.Encoding.UTF8.GetBytes(template.VendorEMail);
            VendorEMail = new byte[128];
            Array.Copy(name, 0, VendorEMail, 0, Math.Min(name.Length, 128));
            name = System.Text.Encoding.UTF8.GetBytes(template.VendorWebPortal);
            VendorWebPortal = new byte[128];
            Array.Copy(name, 0, VendorWebPortal, 0, Math.Min(name.Length, 128));
            name = System.Text.Encoding.UTF8.GetBytes(template.VendorWebService);
            VendorWebService = new byte[128];
            Array.Copy(name, 0, VendorWebService, 0, Math.Min(name.Length, 128));
            name = System.Text.Encoding.UTF8.GetBytes(template.PluginName);
            PluginName = new byte[32];
            Array.Copy(name, 0, PluginName, 0, Math.Min(name.Length, 32));
            CertifiedTime = template.CertifiedTime;
            MinRequiredRuntimeVer = template.MinRequiredRuntimeVer;
            MinRequiredRuntimeSubVer = template.MinRequiredRuntimeSubVer;
            // At most 2000 descriptions fit into the 16000-byte area. For example, a template with
            // 2500 descriptions is stored with a count of 2000, and the last 500 are lost.
            ProductDescriptionCount = (UInt16)Math.Min(2000, template.ProductDescriptions.Length);
            ProductDescriptions = new byte[2000 * 8];
            for (int i = 0; i < Math.Min(2000, template.ProductDescriptions.Length); ++i)
            {
                // Each description is expected to serialize to at least 8 bytes. Only the first 8
                // are stored, at offset 8 * i.
                Array.Copy(Serializer.ToByteArray(template.ProductDescriptions[i]), 0, ProductDescriptions, 8 * i, 8);
            }

            BoxTemplateKey = new byte[16];
            System.Array.Copy(template.BoxTemplateKey, 0, BoxTemplateKey, 0, 16);
            SymKeyBoxMemory = new byte[16];
            System.Array.Copy(template.SymKeyBoxMemory, 0, SymKeyBoxMemory, 0, 16);
            SymKeyDynData = new byte[16];
            System.Array.Copy(template.SymKeyDynData, 0, SymKeyDynData, 0, 16);

            // At most ten platforms are kept. The count is stored so that ToLicenseData can
            // restore the exact length, and the unused slots stay at the default value.
            PermittedPlatformCount = (UInt32)Math.Min(template.PermittedPlatforms.Length, 10);
            PermittedPlatforms = new CmSystem.Option[10];
            System.Array.Copy(template.PermittedPlatforms, 0, PermittedPlatforms, 0, (int)PermittedPlatformCount);
        }

        /// <summary>
        /// Returns a filled <see cref="CmActLicenseData" /> object.
        /// </summary>
        /// <returns>A filled <see cref="CmActLicenseData" /> object.</returns>
        public CmActLicenseData ToLicenseData()
        {
            CmActLicenseData res = new CmActLicenseData();
            res.Ctrl = ControlOption;
            res.BoxMask = BoxMask;
            res.SmartBindHeuristic = SmartBindHeuristic;
            res.SmartBindRedundancyLevel = SmartBindRedundancyLevel;
            res.SerialNumber = SerialNumber;
            res.FirmCode = FirmCode;
            res.BindingFlags = BindingFlags;
            res.NumberOfRequiredBindingFlags = NumberOfRequiredBindingFlags;
            res.LicenseOptions = LicenseOptions;
            res.Generation = Generation;
            res.ReplacesGeneration = ReplacesGeneration;
            // The arrays are handed over by reference, not copied, so changing them through the
            // result also changes this record until LoadFrom or the constructor replaces them.
            res.SymKeyPhone = SymKeyPhone;
            res.LicensorPubKey = LicensorPubKey;
            res.SigLicensorPubKey = SigLicensorPubKey;
            // The whole fixed slot is decoded, and the zero padding is then trimmed. A name that
            // itself ends in zero characters would lose them.
            res.ProductName = System.Text.Encoding.UTF8.GetString(ProductName, 0, ProductName.Length);
            res.ProductName = res.ProductName.Trim(new char[] { '\0' });
            res.ProductIdMinor = ProductIdMinor;
            // ProductIdMajor is read back as ASCII, matching the encoding used in LoadFrom.
            res.ProductIdMajor = EncodingHelper.GetString(ProductIdMajor, 0, ProductIdMajor.Length, EncodingHelper.EncodingKind.Ascii);
            res.ProductIdMajor = res.ProductIdMajor.Trim(new char[] { '\0' });
            res.PreferredActivationMethod = PreferredActivationMethod;
            res.ProductNameExt = System.Text.Encoding.UTF8.GetString(ProductNameExt, 0, ProductNameExt.Length);
            res.ProductNameExt = res.ProductNameExt.Trim(new char[] { '\0' });
            res.VendorName = System.Text.Encoding.UTF8.GetString(VendorName, 0, VendorName.Length);
            res.VendorName = res.VendorName.Trim(new char[] { '\0' });
            res.VendorPhone = System.Text.Encoding.UTF8.GetString(VendorPhone, 0, VendorPhone.Length);
            res.VendorPhone = res.VendorPhone.Trim(new char[] { '\0' });
            res.VendorEMail = System.Text.Encoding.UTF8.GetString(VendorEMail, 0, VendorEMail.Length);
            res.VendorEMail = res.VendorEMail.Trim(new char[] { '\0' });
            res.VendorWebPortal = System.Text.Encoding.UTF8.GetString(VendorWebPortal, 0, VendorWebPortal.Length);
            res.VendorWebPortal = res.VendorWebPortal.Trim(new char[] { '\0' });
            res.VendorWebService = System.Text.Encoding.UTF8.GetString(VendorWebService, 0, VendorWebService.Length);
            res.VendorWebService = res.VendorWebService.Trim(new char[] { '\0' });
            res.PluginName = System.Text.Encoding.UTF8.GetString(PluginName, 0, PluginName.Length);
            res.PluginName = res.PluginName.Trim(new char[] { '\0' });
            res.CertifiedTime = CertifiedTime;
            res.MinRequiredRuntimeVer = MinRequiredRuntimeVer;
            res.MinRequiredRuntimeSubVer = MinRequiredRuntimeSubVer;
            // The stored count is clamped to the space available. A value read from a block, for
            // example 65535, then yields at most 2000 descriptions instead of reading past the
            // array.
            int descriptionCount = Math.Min((int)ProductDescriptionCount, ProductDescriptions.Length / 8);
            res.ProductDescriptions = new CmActProductDescription[descriptionCount];
            for (int i = 0; i < descriptionCount; ++i)
            {
                res.ProductDescriptions[i] = (CmActProductDescription)Serializer.FromByteArray(typeof(CmActProductDescription), ProductDescriptions, 8 * i);
            }
            res.BoxTemplateKey = BoxTemplateKey;
            res.SymKeyBoxMemory = SymKeyBoxMemory;
            res.SymKeyDynData = SymKeyDynData;
            // The platform count is clamped in the same way, so a count above ten read from a
            // block gives ten entries.
            int platformCount = (int)Math.Min(PermittedPlatformCount, (UInt32)PermittedPlatforms.Length);
            res.PermittedPlatforms = new CmSystem.Option[platformCount];
            Array.Copy(PermittedPlatforms, 0, res.PermittedPlatforms, 0, platformCount);

            return res;
        }

        /// <summary>
        /// Fills the object's fields with the provided data.
        /// </summary>
        /// <param name="data">The byte array containing the fields to be parsed.</param>
        void ICmGetSet.Set(byte[] data)
        {
            int i = 0;
            int next_pos = 0;

            // A block shorter than the fixed record size is ignored without an error, so every
            // field keeps its previous value. The caller cannot tell that nothing was read.
            if (data.Length < this.GetSize())
            {
                return;
            }

            // The read order and widths here must match Get exactly, field for field. With 4-byte
            // ints and 2-byte ushorts the offsets work out as follows: the keys start at 36,
            // ProductIdMajor at 248, the vendor strings at 260, the product descriptions at 1160,
            // and the platform list at 17212. The 4-byte pad then ends the record at 17256.
            next_pos = 0;
            ControlOption = (CmActLicenseData.Option)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfInt;
            BoxMask = BitConverter.ToUInt16(data, next_pos);
            next_pos += Serializer.SizeOfUShort;
            SmartBindHeuristic = data[next_pos];
            next_pos += 1;
            SmartBindRedundancyLevel = data[next_pos];
            next_pos += 1;
            SerialNumber = (UInt32)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            FirmCode = (UInt32)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            BindingFlags = (UInt32)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            NumberOfRequiredBindingFlags = (UInt32)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            LicenseOptions = (CmActLicenseInfo.LicenseOptionsFlags)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            Generation = (UInt32)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            ReplacesGeneration = (UInt32)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            // These copies fill the arrays that already exist, so each field must already hold an
            // array of its full fixed size. The constructors and LoadFrom guarantee this.
            Array.Copy(data, next_pos, SymKeyPhone, 0, 16);
            next_pos += 16;
            Array.Copy(data, next_pos, LicensorPubKey, 0, 64);
            next_pos += 64;
            Array.Copy(data, next_pos, SigLicensorPubKey, 0, 64);
            next_pos += 64;
            Array.Copy(data, next_pos, ProductName, 0, 64);
            next_pos += 64;
            ProductIdMinor = (UInt32)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            Array.Copy(data, next_pos, ProductIdMajor, 0, 5);
            next_pos += 5;
            // Reserved and Unknown1 are kept only so that the original bytes are written back
            // unchanged by Get.
            Reserved = data[next_pos];
            next_pos += Serializer.SizeOfByte;
            Unknown1 = BitConverter.ToUInt16(data, next_pos);
            next_pos += Serializer.SizeOfUShort;
            PreferredActivationMethod = (CmActLicenseInfo.ActivationMethod)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfInt;
            Array.Copy(data, next_pos, ProductNameExt, 0, 128);
            next_pos += 128;
            Array.Copy(data, next_pos, VendorName, 0, 128);
            next_pos += 128;
            Array.Copy(data, next_pos, VendorPhone, 0, 128);
            next_pos += 128;
            Array.Copy(data, next_pos, VendorEMail, 0, 128);
            next_pos += 128;
            Array.Copy(data, next_pos, VendorWebPortal, 0, 128);
            next_pos += 128;
            Array.Copy(data, next_pos, VendorWebService, 0, 128);
            next_pos += 128;
            Array.Copy(data, next_pos, PluginName, 0, 32);
            next_pos += 32;
            CertifiedTime = (UInt32)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            // The 88 trailing bytes are carried through as they are, so a round trip through Set
            // and Get preserves them.
            Array.Copy(data, next_pos, TrailingData, 0, TrailingData.Length);
            next_pos += TrailingData.Length;
            MinRequiredRuntimeVer = BitConverter.ToUInt16(data, next_pos);
            next_pos += Serializer.SizeOfUShort;
            MinRequiredRuntimeSubVer = BitConverter.ToUInt16(data, next_pos);
            next_pos += Serializer.SizeOfUShort;
            ProductDescriptionCount = BitConverter.ToUInt16(data, next_pos);
            next_pos += Serializer.SizeOfUShort;
            Version = BitConverter.ToUInt16(data, next_pos);
            next_pos += Serializer.SizeOfUShort;
            // All 2000 slots of 8 bytes are read, whatever ProductDescriptionCount says. The count
            // is applied only in ToLicenseData.
            Array.Copy(data, next_pos, ProductDescriptions, 0, 16000);
            next_pos += 16000;
            Array.Copy(data, next_pos, BoxTemplateKey, 0, 16);
            next_pos += 16;
            Array.Copy(data, next_pos, SymKeyBoxMemory, 0, 16);
            next_pos += 16;
            Array.Copy(data, next_pos, SymKeyDynData, 0, 16);
            next_pos += 16;
            PermittedPlatformCount = (UInt32)BitConverter.ToInt32(data, next_pos);
            next_pos += Serializer.SizeOfUInt;
            // All ten platform slots are read; PermittedPlatformCount decides how many of them are
            // used.
            for (i = 0; i < 10; ++i)
            {
                PermittedPlatforms[i] = (CmSystem.Option)BitConverter.ToInt32(data, next_pos);
                next_pos += Serializer.SizeOfInt;
            }
            Pad = (UInt32)BitConverter.ToUInt32(data, next_pos);

            return;
        }

        /// <summary>
        /// Returns a byte array containing the serialized object's fields.
        /// </summary>
        /// <returns>A byte array containing the serialized object's fields.</returns>
        byte[] ICmGetSet.Get()
        {
            byte[] res;
            int i = 0;
            int next_pos = 0;

            // The buffer always has the full record size. Anything the writes below do not reach
            // stays zero.
            res = new byte[GetSize()];
            next_pos = 0;
            // The write order and widths must mirror Set. Moving or resizing a field here shifts
            // every offset after it in the block.
            Serializer.TryWriteInt((int)ControlOption, res, ref next_pos);
            Serializer.TryWriteUShort((ushort)BoxMask, res, ref next_pos);
            Serializer.TryWriteByte((byte)SmartBindHeuristic, res, ref next_pos);
            Serializer.TryWriteByte((byte)SmartBindRedundancyLevel, res, ref next_pos);
            Serializer.TryWriteUInt((System.UInt32)SerialNumber, res, ref next_pos);
            Serializer.TryWriteUInt((System.UInt32)FirmCode, res, ref next_pos);
            Serializer.TryWriteUInt((System.UInt32)BindingFlags, res, ref next_pos);
            Serializer.TryWriteUInt((System.UInt32)NumberOfRequiredBindingFlags, res, ref next_pos);
            Serializer.TryWriteInt((int)LicenseOptions, res, ref next_pos);
            Serializer.TryWriteUInt((System.UInt32)Generation, res, ref next_pos);
            Serializer.TryWriteUInt((System.UInt32)ReplacesGeneration, res, ref next_pos);
            Serializer.TryWriteArray((Array)SymKeyPhone, res, ref next_pos);
            Serializer.TryWriteArray((Array)LicensorPubKey, res, ref next_pos);
            Serializer.TryWriteArray((Array)SigLicensorPubKey, res, ref next_pos);
            Serializer.TryWriteArray((Array)ProductName, res, ref next_pos);
            Serializer.TryWriteUInt((uint)ProductIdMinor, res, ref next_pos);
            Serializer.TryWriteArray((Array)ProductIdMajor, res, ref next_pos);
            Serializer.TryWriteByte((byte)Reserved, res, ref next_pos);
            Serializer.TryWriteUShort((ushort)Unknown1, res, ref next_pos);
            Serializer.TryWriteInt((int)PreferredActivationMethod, res, ref next_pos);
            Serializer.TryWriteArray((Array)ProductNameExt, res, ref next_pos);
            Serializer.TryWriteArray((Array)VendorName, res, ref next_pos);
            Serializer.TryWriteArray((Array)VendorPhone, res, ref next_pos);
            Serializer.TryWriteArray((Array)VendorEMail, res, ref next_pos);
            Serializer.TryWriteArray((Array)VendorWebPortal, res, ref next_pos);
            Serializer.TryWriteArray((Array)VendorWebService, res, ref next_pos);
            Serializer.TryWriteArray((Array)PluginName, res, ref next_pos);
            Serializer.TryWriteUInt((uint)CertifiedTime, res, ref next_pos);
            Serializer.TryWriteArray((Array)TrailingData, res, ref next_pos);
            Serializer.TryWriteUShort((ushort)MinRequiredRuntimeVer, res, ref next_pos);
            Serializer.TryWriteUShort((ushort)MinRequiredRuntimeSubVer, res, ref next_pos);
            Serializer.TryWriteUShort((ushort)ProductDescriptionCount, res, ref next_pos);
            Serializer.TryWriteUShort((ushort)Version, res, ref next_pos);
            // The whole 16000-byte description area is written, including unused slots, so the
            // record size never changes.
            Serializer.TryWriteArray((Array)ProductDescriptions, res, ref next_pos);
            Serializer.TryWriteArray((Array)BoxTemplateKey, res, ref next_pos);
            Serializer.TryWriteArray((Array)SymKeyBoxMemory, res, ref next_pos);
            Serializer.TryWriteArray((Array)SymKeyDynData, res, ref next_pos);
            Serializer.TryWriteUInt((UInt32)PermittedPlatformCount, res, ref next_pos);
            // All ten platform slots are written, unused ones included, to keep the layout fixed.
            for (i = 0; i < 10; ++i)
            {
                Serializer.TryWriteInt((int)PermittedPlatforms[i], res, ref next_pos);
            }
            Serializer.TryWriteUInt((uint)Pad, res, ref next_pos);

            return res;
        }

        /// <summary>
        /// Returns the length of this object's serialized fields' length in bytes.
        /// </summary>
        /// <returns>The length of this object's serialized fields' length in bytes.</returns>
        public int GetSize()
        {
            // Fixed record size in bytes. It must stay equal to the Size in StructLayout and to
            // the total that Set and Get walk through.
            return 17256;
        }
    }
}
