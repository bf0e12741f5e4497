/*
 * A start row and a row count for an export, both 0 by default.
 */
namespace ValdeVan.FluidTools.Table.Base
{
    public class ToCircExportParams
    {
        public int StartRow { get; set; }

        public int NumberOfExportedRows { get; set; }
 
        public ToCircExportParams()
        {
            this.StartRow = 0;
            this.NumberOfExportedRows = 0;
        }
    }
}
