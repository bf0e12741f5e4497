/*
 * Plain data holder for a license's box, product and vendor details, together with the
 * ActivationMethod and LicenseOptionsFlags enums that it and other classes share. The constructor
 * sets each string to empty and ProductDescriptions to an empty array. PluginName is a view of the
 * obsolete VendorRegExpression field.
 */
using System;
namespace CodeMeter
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CmActLicenseInfo
    {
        public ushort BoxMask;
        public uint SerialNumber;
        public uint FirmCode;
        /// <summary>
        /// Kept as a raw uint; no conversion or flag type is applied to it here.
        /// </summary>
        public uint Status;
        public LicenseOptionsFlags LicenseOptions;
        public ActivationMethod PreferredActivationMethod;
        public string ProductName;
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
        [Obsolete("This member will be removed from future Versions.Use member 'PluginName' instead.", false)]
        public string VendorRegExpression;
        public uint ProductIdMinor;
        public string ProductIdMajor;
        public CmActProductDescription[] ProductDescriptions;
        public string ProductSerialNumber;

        public CmActLicenseInfo()
        {
            ProductName = "";
            ProductNameExt = "";
            VendorName = "";
            VendorPhone = "";
            VendorEMail = "";
            VendorWebPortal = "";
            VendorWebService = "";
            @PluginName = "";
            ProductIdMajor = "";
            ProductDescriptions = new CmActProductDescription[0];
            ProductSerialNumber = "";
        }

        /// <summary>
        /// Represents the plugin name.
        /// </summary>
        public string @PluginName
        {
            // Reads and writes VendorRegExpression, so both names always hold the same value.
            get
            {
                return VendorRegExpression;
            }
            set
            {
                VendorRegExpression = value;
            }
        }

        /// <summary>
        /// Invalid is 0, which is the value a new ActivationMethod field holds before it is
        /// assigned.
        /// </summary>
        public enum ActivationMethod
        {
            Invalid = 0,
            Phone = 1,
            Email = 2,
            Portal = 3,
            Service = 4,
            File = 5
        }

        /// <summary>
        /// Has only one named bit, AllowVM with value 1. The type is not marked [Flags], so test
        /// for it with a bitwise AND.
        /// </summary>
        public enum LicenseOptionsFlags
        {
            AllowVM = 1
        }
    }
}
