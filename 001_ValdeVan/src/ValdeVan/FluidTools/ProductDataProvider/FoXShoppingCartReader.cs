using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ValdeVan.FluidTools.Network;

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

        /// <summary>The signed-in account's user name; nobody signs in here.</summary>
        public string UserName { get; private set; }

        /// <summary>The head data (name, date, creator) of the account's carts that match the query; the shop can't be reached here.</summary>
        public Task<ApiResult<ProductList[]>> QueryHeadData(IWin32Window owner, CartSearchCriteria query, bool resetLogin, CancellationToken cancellationToken)
        {
            return Task.FromResult(ApiResult<ProductList[]>.CreateErrorResult(NoSignIn));
        }

        /// <summary>One cart with its positions (products); the shop can't be reached here.</summary>
        public Task<ApiResult<ProductList>> QueryPositionData(IWin32Window owner, string cartId, bool resetLogin, CancellationToken cancellationToken)
        {
            return Task.FromResult(ApiResult<ProductList>.CreateErrorResult(NoSignIn));
        }

        /// <summary>Signs the account out and forgets its tokens.</summary>
        public Task Logout()
        {
            UserName = null;
            return Task.FromResult(true);
        }

        private const string NoSignIn = "The online shop's sign-in service is not available.";
    }

    /// <summary>What the carts are searched by: the period they were made in and their name.</summary>
    public class CartSearchCriteria
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Name { get; set; }
    }
}
