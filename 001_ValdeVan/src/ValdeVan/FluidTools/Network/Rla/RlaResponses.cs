using System.Collections.Generic;

namespace ValdeVan.FluidTools.Network.Rla
{
    /// <summary>
    /// The answer of the licence server's script, read from its JSON text. Status 0 is success;
    /// otherwise the messages say why the request was refused.
    /// </summary>
    public class RlaResponse
    {
        public int Status { get; set; }
        public string StatusMessage { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Answer to "Init": the session token and the secret the later requests are encrypted with.
    /// </summary>
    public class InitResponse : RlaResponse
    {
        public string Token { get; set; }
        public string Secret { get; set; }
    }

    /// <summary>
    /// Answer to "Info": the licences the credentials give access to, per product variant.
    /// </summary>
    public class LicenseInfoResponse : RlaResponse
    {
        public List<ProductVariant> ProductVariants { get; set; }

        public class ProductVariant
        {
            public string Variant { get; set; }
            public int MaxLics { get; set; }
            public List<ProductLicense> ProductLicenses { get; set; } = new List<ProductLicense>();
        }

        public class ProductLicense
        {
            public string ProductCode { get; set; }
            public int Free { get; set; }
        }
    }

    /// <summary>
    /// Answer to "Start": when the started session expires.
    /// </summary>
    public class StartResponse : RlaResponse
    {
        public uint SessionExpiration { get; set; }
    }

    /// <summary>
    /// Request "Update" with the encrypted licence index.
    /// </summary>
    public class UpdateRequest : EventRequest
    {
        public string Data { get; private set; }

        public UpdateRequest(string data) : base("Update")
        {
            Data = data;
        }
    }

    /// <summary>
    /// Answer to "Update": the encrypted index and licence data.
    /// </summary>
    public class UpdateResponse : RlaResponse
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// The list of licence servers downloaded first.
    /// </summary>
    public class JsonGetServersResponse
    {
        public Servers ServerList { get; set; }

        public class Servers
        {
            public List<string> License { get; set; }
        }
    }
}
