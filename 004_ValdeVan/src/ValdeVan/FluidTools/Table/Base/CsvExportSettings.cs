namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// The CSV export options (CsvExportParams) under the name the export dialog uses.
    /// </summary>
    public class CsvExportSettings : CsvExportParams
    {
        /// <summary>
        /// Each field is put in double quotes (UseTextQualifier).
        /// </summary>
        public bool UseQuotationMarks { get { return UseTextQualifier; } set { UseTextQualifier = value; } }
    }
}
