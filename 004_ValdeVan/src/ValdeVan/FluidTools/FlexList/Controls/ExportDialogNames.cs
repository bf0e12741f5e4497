namespace ValdeVan.FluidTools.FlexList.Controls
{
    // Export options under the names the main window uses.
    public partial class FlexListExportDialog
    {
        public bool _f611b_ { get { return ExportColumnHeader; } set { ExportColumnHeader = value; } }
        public bool _f611c_ { get { return QuoteRelevantStrings; } set { QuoteRelevantStrings = value; } }
        public string _f611d_ { get { return DelimiterString; } set { DelimiterString = value; } }
    }
}

namespace ValdeVan.FluidTools.Table.Controls
{
    public partial class ExportTableDialog
    {
        public bool _f611b_ { get { return ExportHeader; } set { ExportHeader = value; } }
        public bool _f611c_ { get { return ExportQuotationMarks; } set { ExportQuotationMarks = value; } }
        public string _f611d_ { get { return Delimiter; } set { Delimiter = value; } }
    }
}

namespace ValdeVan.FluidTools.FlexList.Controls.StaticPosNo
{
    public partial class StaticPosNoDialog
    {
        public ValdeVan.FluidTools.FlexList.Base.StaticPosNo.StaticPosNoProvider _f61bc_ { get { return PosNoProvider; } }
        public bool _f6223_ { get { return InsertPosNoReport; } }
        public bool _f6224_ { get { return EnableInsertPosNoReport; } set { EnableInsertPosNoReport = value; } }
    }
}
