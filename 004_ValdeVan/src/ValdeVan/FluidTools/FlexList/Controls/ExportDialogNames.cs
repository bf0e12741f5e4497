namespace ValdeVan.FluidTools.FlexList.Controls
{
    // Export options under the names the main window uses.
    public partial class FlexListExportDialog
    {
        public bool IncludeHeader { get { return ExportColumnHeader; } set { ExportColumnHeader = value; } }
        public bool QuoteStrings { get { return QuoteRelevantStrings; } set { QuoteRelevantStrings = value; } }
        public string Separator { get { return DelimiterString; } set { DelimiterString = value; } }
    }
}

namespace ValdeVan.FluidTools.Table.Controls
{
    public partial class ExportTableDialog
    {
        public bool IncludeHeader { get { return ExportHeader; } set { ExportHeader = value; } }
        public bool QuoteStrings { get { return ExportQuotationMarks; } set { ExportQuotationMarks = value; } }
        public string Separator { get { return Delimiter; } set { Delimiter = value; } }
    }
}

namespace ValdeVan.FluidTools.FlexList.Controls.StaticPosNo
{
    public partial class StaticPosNoDialog
    {
        public ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider Provider { get { return PosNoProvider; } }
        public bool InsertReportRequested { get { return InsertPosNoReport; } }
        public bool InsertReportEnabled { get { return EnableInsertPosNoReport; } set { EnableInsertPosNoReport = value; } }
    }
}
