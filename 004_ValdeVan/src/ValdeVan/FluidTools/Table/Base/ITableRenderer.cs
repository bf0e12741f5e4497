namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// A visitor of a table's objects (ITableVisitor) under the name the table renderers use.
    /// </summary>
    public interface ITableRenderer : ITableVisitor
    {
    }
}
