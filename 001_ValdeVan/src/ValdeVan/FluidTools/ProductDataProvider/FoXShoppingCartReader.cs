using System;
using System.Threading.Tasks;

namespace ValdeVan.FluidTools.ProductDataProvider
{
    /// <summary>
    /// Stand-in for the reader of the online shop's shopping carts. The shop's sign-in service
    /// (token URL, client id, scopes) can't be had here, so no account is ever signed in.
    /// </summary>
    public class FoXShoppingCartReader
    {
        public Uri TokenUrl { get; private set; }
        public string ClientId { get; private set; }
        public string[] Scopes { get; private set; }

        public FoXShoppingCartReader(Uri tokenUrl, string clientId, string[] scopes)
        {
            TokenUrl = tokenUrl;
            ClientId = clientId;
            Scopes = scopes;
        }

        /// <summary>
        /// Prepares the cache of sign-in tokens; the stand-in keeps none.
        /// </summary>
        public Task SetupPersistentTokenCache()
        {
            return Task.FromResult(true);
        }
    }
}
