/*
 * Indexes a login's product variants by variant name and answers license queries against them.
 * GetLicenseCountFor reports, for one variant, whether it holds any product licenses and how many
 * are free, capped by that variant's maximum. HasFreeLicenseFor searches every variant for one
 * product code with a free license.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Network.Rla
{
    public class RlaLicenses
    {
        private Dictionary<string, LicenseInfoResponse.ProductVariant> _availableLicenses;

        public RlaLicenses(List<LicenseInfoResponse.ProductVariant> productVariants)
        {
            _availableLicenses = new Dictionary<string, LicenseInfoResponse.ProductVariant>();
            
            if (productVariants != null && productVariants.Count > 0)
            {
                foreach (var productVariant in productVariants)
                {
                    if (productVariant != null && String.IsNullOrWhiteSpace(productVariant.Variant) == false)
                    {
                        // Null entries and blank names are skipped; a repeated variant name keeps
                        // the last entry.
                        _availableLicenses[productVariant.Variant] = productVariant;
                    }
                }
            }
        }

        public (bool hasProduct, int licenseCount) GetLicenseCountFor(string variant)
        {
            try
            {
                bool hasProductVariant = false;
                int licenseCount = 0;

                // A null variant makes TryGetValue throw, which the catch turns into (false, 0).
                if (_availableLicenses != null && _availableLicenses.TryGetValue(variant, out LicenseInfoResponse.ProductVariant entry))
                {
                    foreach (var productLicense in entry.ProductLicenses)
                    {
                        // Only licenses whose product code is non-blank and at least 8 characters
                        // count toward the result.
                        if (String.IsNullOrWhiteSpace(productLicense.ProductCode) == false &&
                            productLicense.ProductCode.Length >= 8)
                        {
                            hasProductVariant = true;
                            licenseCount += productLicense.Free;
                        }
                    }

                    // The sum is capped at the variant's MaxLics, for example free counts 3 and 4
                    // with MaxLics 5 give 5, not 7.
                    if (licenseCount > entry.MaxLics)
                        licenseCount = entry.MaxLics;
                }

                return (hasProductVariant, licenseCount);
            }
            catch (Exception)
            {
                // Ignore exception
            }

            return (false, 0);
        }

        public bool HasFreeLicenseFor(string rlaProductCode)
        {
            if (_availableLicenses == null || _availableLicenses.Count == 0)
                return false;

            try
            {
                foreach (var licenseVariant in _availableLicenses.Values)
                {
                    if (licenseVariant != null)
                    {
                        foreach (var productLicense in licenseVariant.ProductLicenses)
                        {
                            // The product code must match exactly and case-sensitively, and the
                            // first license with at least one free seat ends the search with true.
                            if (String.IsNullOrWhiteSpace(productLicense.ProductCode) == false &&
                                productLicense.ProductCode.Length >= 8 && productLicense.ProductCode.Equals(rlaProductCode) &&
                                productLicense.Free > 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Ignore exception
            }

            return false;
        }
    }
}
