namespace ValdeVan.FluidTools.ProductDataProvider
{
    /// <summary>
    /// Reads product lists (shopping baskets) that are valid for a period, such as those of a
    /// catalogue on this machine.
    /// </summary>
    public interface IProductDataReader : IVolatileDataSource
    {
    }

    /// <summary>
    /// Reads the shopping baskets of an online shop account, which has to be logged in.
    /// </summary>
    public interface IShoppingBasketReader : ISequentialDataSource
    {
    }
}
