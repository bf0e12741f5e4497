/*
 * Holds the settings that describe one license: box and binding options, product and vendor
 * identity strings, runtime version limits, product descriptions, permitted platforms and several
 * key buffers. The constructor gives every string and array field a non-null empty value. Each key
 * buffer has a fixed size. Its getter returns the live array and its setter copies the supplied
 * bytes into it, so the field reference never changes. PluginName reads and writes the obsolete
 * VendorRegExpression field, so the two names share one value.
 */
using System;

namespace CodeMeter
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class CmActLicenseData
    {
        public CodeMeter.CmActLicenseData.@Option Ctrl;
        public ushort BoxMask;
        public byte SmartBindHeuristic;
        public byte SmartBindRedundancyLevel;
        public uint SerialNumber;
        public uint FirmCode;

        public uint BindingFlags;
        public uint NumberOfRequiredBindingFlags;

        public CmActLicenseInfo.LicenseOptionsFlags LicenseOptions;

        public uint Generation;
        public uint ReplacesGeneration;
        public string ProductName;
        public uint ProductIdMinor;
        public string ProductIdMajor;
        public CmActLicenseInfo.ActivationMethod PreferredActivationMethod;
        public string ProductNameExt;
        public string VendorName;
        public string VendorPhone;
        public string VendorEMail;
        public string VendorWebPortal;
        public string VendorWebService;

        /// <summary>
        /// Deprecated member.
        /// Use PluginName instead.
        /// </summary>
        [Obsolete("This member will be removed from future versions. Use member 'PluginName' instead.", false)]
        public string VendorRegExpression;
        public uint CertifiedTime;
        public ushort MinRequiredRuntimeVer;
        public ushort MinRequiredRuntimeSubVer;
        public CmActProductDescription[] ProductDescriptions = new CmActProductDescription[0];

        /// <summary>
        /// Fixed 16-byte buffer. Because the field is readonly, a caller holding the array returned
        /// by the getter sees later setter writes.
        /// </summary>
        private readonly byte[] _SymKeyPhone = new byte[16];

        public byte[] SymKeyPhone
        {
            get
            {
                return _SymKeyPhone;
            }
            set
            {
                // Copies only min(value.Length, 16) bytes and keeps the old contents of the rest.
                // Assigning 10 bytes leaves bytes 10-15 unchanged, and assigning 20 bytes keeps
                // just the first 16.
                Array.Copy(value, 0, _SymKeyPhone, 0, Math.Min(value.Length, _SymKeyPhone.Length));
            }
        }

        /// <summary>
        /// Fixed 64-byte buffer that follows the same partial-copy rule as the other key setters.
        /// </summary>
        private readonly byte[] _LicensorPubKey = new byte[64];

        public byte[] LicensorPubKey
        {
            get
            {
                return _LicensorPubKey;
            }
            set
            {
                Array.Copy(value, 0, _LicensorPubKey, 0, Math.Min(value.Length, _LicensorPubKey.Length));
            }
        }

        private readonly byte[] _SigLicensorPubKey = new byte[64];

        public byte[] SigLicensorPubKey
        {
            get
            {
                return _SigLicensorPubKey;
            }
            set
            {
                // Writes through the SigLicensorPubKey getter, which returns _SigLicensorPubKey
                // itself, so the copy lands in the same 64-byte buffer.
                Array.Copy(value, 0, SigLicensorPubKey, 0, Math.Min(value.Length, _SigLicensorPubKey.Length));
            }
        }

        /// <summary>
        /// Fixed 16-byte buffer; a shorter value overwrites only its own length.
        /// </summary>
        private readonly byte[] _BoxTemplateKey = new byte[16];

        public byte[] BoxTemplateKey
        {
            get
            {
                return _BoxTemplateKey;
            }
            set
            {
                Array.Copy(value, 0, _BoxTemplateKey, 0, Math.Min(value.Length, _BoxTemplateKey.Length));
            }
        }

        private readonly byte[] _SymKeyBoxMemory = new byte[16];

        public byte[] SymKeyBoxMemory
        {
            get
            {
                return _SymKeyBoxMemory;
            }
            set
            {
                Array.Copy(value, 0, _SymKeyBoxMemory, 0, Math.Min(value.Length, _SymKeyBoxMemory.Length));
            }
        }

        private readonly byte[] _SymKeyDynData = new byte[16];

        public byte[] SymKeyDynData
        {
            get
            {
                return _SymKeyDynData;
            }
            set
            {
                Array.Copy(value, 0, _SymKeyDynData, 0, Math.Min(value.Length, _SymKeyDynData.Length));
            }
        }

        public CmSystem.@Option[] PermittedPlatforms = new CmSystem.@Option[0];

        /// <summary>
        /// Leaves no string field null. ProductDescriptions and PermittedPlatforms are set to empty
        /// arrays here as well as at their declarations.
        /// </summary>
        public CmActLicenseData()
        {
            ProductName = "";
            ProductIdMajor = "";
            ProductNameExt = "";
            VendorName = "";
            VendorPhone = "";
            VendorEMail = "";
            VendorWebPortal = "";
            VendorWebService = "";
            @PluginName = "";
            ProductDescriptions = new CmActProductDescription[0];
            PermittedPlatforms = new CmSystem.@Option[0];
        }

        /// <summary>
        /// Represents the plugin name.
        /// </summary>
        public string PluginName
        {
            // Returns the value stored in VendorRegExpression. The constructor's assignment to
            // PluginName is what makes the obsolete field empty rather than null.
            get
            {
                return VendorRegExpression;
            }
            set
            {
                VendorRegExpression = value;
            }
        }
    }
}
