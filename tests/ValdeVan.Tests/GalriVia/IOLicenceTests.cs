using GalriVia;
using Xunit;

namespace ValdeVan.Tests.GalriVia
{
    // The licence questions of SharedResources stay in force: without the licence runtime, or
    // when it refuses or fails, a feature is "not licensed" even where the edition has it.
    [Collection("SharedResources.LicenseRuntime")]
    public class IOLicenceTests
    {
        [Fact]
        public void FeaturesAreNotLicensedWithoutTheRuntimeOrWhenItRefuses()
        {
            var saved = SharedResources.LicenseRuntime;
            try
            {
                SharedResources.LicenseRuntime = null;
                Assert.False(SharedResources.checkLicense(SharedResources._f3363_.FluidDrawV7));
                Assert.False(SharedResources.GetLic(SharedResources._lic.FluidDrawV7));

                SharedResources.LicenseRuntime = f => false;
                Assert.False(SharedResources.HasModuleLicensed(SharedResources.Modules.ProductCatalog));

                SharedResources.LicenseRuntime = f => throw new System.InvalidOperationException();
                Assert.False(SharedResources.Allowed(SharedResources.LicensedFunctions.ProductCatalog));
            }
            finally
            {
                SharedResources.LicenseRuntime = saved;
            }
        }
    }
}
