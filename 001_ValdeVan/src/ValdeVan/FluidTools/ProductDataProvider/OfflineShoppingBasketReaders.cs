using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.ProductDataProvider
{
    /// <summary>
    /// Stand-in for the reader of the old offline catalogue, which is no longer supported: it
    /// finds no baskets.
    /// </summary>
    public class OfflineShoppingBasketReader : IProductDataReader
    {
        public DateTime ValidFrom { get; set; }
        public DateTime ValidUntil { get; set; }
        // The period, and the name and creator of the baskets the cart dialog searches for.
        public DateTime _f6286_ { get { return ValidFrom; } set { ValidFrom = value; } }
        public DateTime _f6287_ { get { return ValidUntil; } set { ValidUntil = value; } }
        public string BasketName { get; set; }
        public string BasketCreator { get; set; }
        public string LastQueryDate { get; set; }
        public string LastAccount { get; set; }

        public ProductList[] Query(Control parent, BackgroundWorker backgroundWorker)
        {
            return new ProductList[0];
        }
    }

    /// <summary>
    /// The web access of the old online shop: the baskets of the account a token belongs to.
    /// </summary>
    internal interface IOnlineShopWebAccess
    {
        ProductList[] GetShoppingBaskets(string authenticationToken);
    }

    /// <summary>
    /// Stand-in for the web access of the old online shop, which no longer exists: the shop has
    /// no baskets for any token.
    /// </summary>
    internal class MockOnlineShopWebAccess : IOnlineShopWebAccess
    {
        public ProductList[] GetShoppingBaskets(string authenticationToken)
        {
            return new ProductList[0];
        }
    }

    /// <summary>
    /// Reads the baskets of the old online shop through its web access; the factory gives it the
    /// stand-in access, as the shop no longer exists.
    /// </summary>
    internal class OnlineShoppingBasketReader : IShoppingBasketReader
    {
        private readonly string m_AuthenticationToken;

        internal IOnlineShopWebAccess webAccess = new MockOnlineShopWebAccess();

        public OnlineShoppingBasketReader(string authenticationToken)
        {
            m_AuthenticationToken = authenticationToken;
        }

        public DateTime ValidFrom { get; set; }
        public DateTime ValidUntil { get; set; }
        public string LastQueryDate { get; set; }
        public string LastAccount { get; set; }
        public bool IsConnected { get; set; }

        public string Status
        {
            get { return IsConnected ? "connected" : "not connected"; }
        }

        public void Logout()
        {
            IsConnected = false;
        }

        public ProductList[] Query(Control parent, BackgroundWorker backgroundWorker)
        {
            ProductList[] baskets = webAccess.GetShoppingBaskets(m_AuthenticationToken) ?? new ProductList[0];
            IsConnected = true;
            LastQueryDate = DateTime.Now.ToString("s");
            return baskets;
        }
    }
}
