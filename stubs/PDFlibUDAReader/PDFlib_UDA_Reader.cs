// Stand-in for the device-data reader PDFlib_UDA_Reader (an outside library that is not on this machine), with only the
// members FTObject.GetValueForPropertyString calls, written from that caller: the standard keywords of a user attribute are
// mapped to device-menu entries, and a reader opened for one device (language, part number, manufacturer, supplier) answers
// the value of an entry. The device database behind the real reader is not here, so every value read is null ("no value");
// the caller then falls back as it does for a device without data.
using System;
using System.Collections.Generic;

public class PDFlib_UDA_Reader
{
    public static class StandardDeviceIndex
    {
        /// <summary>The entries of the device menu; NA is "not a standard keyword".</summary>
        public enum DeviceMenuElementP
        {
            NA,
            Description,
            PartNumber,
            CustomPartNumber,
            Type,
            ProductName,
            Remark,
            Supplier,
            ArticleDesignation,
            PackagingUnit,
            Unit,
            IdentCode1,
            IdentCode2,
            Documents,
            DataSheet,
            Accessories,
            CAD,
            SpareParts
        }

        // The standard device keywords of the program's DKI attributes (the "~DKI..." keys of GalriVia.FTConst).
        static readonly Dictionary<string, DeviceMenuElementP> keywords = new Dictionary<string, DeviceMenuElementP>(StringComparer.OrdinalIgnoreCase)
        {
            { "~DKIDescription", DeviceMenuElementP.Description },
            { "~DKIPartNumber", DeviceMenuElementP.PartNumber },
            { "~DKICustomPartNumber", DeviceMenuElementP.CustomPartNumber },
            { "~DKIType", DeviceMenuElementP.Type },
            { "~DKIProductName", DeviceMenuElementP.ProductName },
            { "~DKIRemark", DeviceMenuElementP.Remark },
            { "~DKISupplier", DeviceMenuElementP.Supplier },
            { "~DKIArticleDesignation", DeviceMenuElementP.ArticleDesignation },
            { "~DKIPackagingUnit", DeviceMenuElementP.PackagingUnit },
            { "~DKIUnit", DeviceMenuElementP.Unit },
            { "~DKIIdentCode1", DeviceMenuElementP.IdentCode1 },
            { "~DKIIdentCode2", DeviceMenuElementP.IdentCode2 },
            { "~DKIWebDocuments", DeviceMenuElementP.Documents },
            { "~DKIWebDataSheet", DeviceMenuElementP.DataSheet },
            { "~DKIWebAccessories", DeviceMenuElementP.Accessories },
            { "~DKIWebCAD", DeviceMenuElementP.CAD },
            { "~DKIWebSpareParts", DeviceMenuElementP.SpareParts },
        };

        /// <summary>The device-menu entry of a standard keyword; NA for any other key.</summary>
        public static DeviceMenuElementP GetDvMenuEntryForStandardKeyword(string keyword)
        {
            DeviceMenuElementP e;
            return keyword != null && keywords.TryGetValue(keyword.Trim(), out e) ? e : DeviceMenuElementP.NA;
        }
    }

    readonly string lang, device_nr, manufacturer, supplier;

    public PDFlib_UDA_Reader(string lang, string device_nr, string manufacturer, string supplier)
    {
        this.lang = lang; this.device_nr = device_nr; this.manufacturer = manufacturer; this.supplier = supplier;
    }

    /// <summary>The value of the entry for this reader's device; null: no device database here, so no value.</summary>
    public string getUDAValue(StandardDeviceIndex.DeviceMenuElementP entry)
    {
        return null;
    }
}
