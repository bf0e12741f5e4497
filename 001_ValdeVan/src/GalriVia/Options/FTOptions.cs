using ValdeVan.FluidTools.Config.Base.Options;

namespace GalriVia.Options
{
    /// <summary>
    /// The program's settings (FTOptions): one static option per setting, named by its field name,
    /// which is also the key it is stored under. All enumerates them for loading and saving.
    /// </summary>
    public abstract partial class FTOptions
    {
        private static OptionsCollection all;

        /// <summary>
        /// All options of the class. Made on first use, after every option field (in all parts of
        /// the class) is set, so none is missing from it.
        /// </summary>
        public static OptionsCollection All
        {
            get
            {
                if (all == null)
                    all = new OptionsCollection(new AllOptions());
                return all;
            }
        }

        public static readonly BoolOption AddQuotationMarkForFreeInput = new BoolOption("AddQuotationMarkForFreeInput", false);
        public static readonly BoolOption AutoDesignationEnumLinesV7 = new BoolOption("AutoDesignationEnumLinesV7", false);
        public static readonly BoolOption AutoDesignationEnumPneumaticDistributors = new BoolOption("AutoDesignationEnumPneumaticDistributors", false);
        public static readonly BoolOption AutoDesignationEnumeration = new BoolOption("AutoDesignationEnumeration", false);
        public static readonly BoolOption DisplayLinesInPartsListsV7 = new BoolOption("DisplayLinesInPartsListsV7", false);
        public static readonly BoolOption DisplayLinesInTubeListsV7 = new BoolOption("DisplayLinesInTubeListsV7", false);
        public static readonly BoolOption DisplayLinesInWiringListsV7 = new BoolOption("DisplayLinesInWiringListsV7", false);
        public static readonly BoolOption EnableSymbolService = new BoolOption("EnableSymbolService", false);
        public static readonly BoolOption ExportPDFBookmarks = new BoolOption("ExportPDFBookmarks", false);
        public static readonly BoolOption ReferenceDesignationEN81346_2 = new BoolOption("ReferenceDesignationEN81346_2", false);
        public static readonly BoolOption SaveImageSourcePath = new BoolOption("SaveImageSourcePath", false);
        public static readonly BoolOption SkipSubObjectsForAutoLineDesignation = new BoolOption("SkipSubObjectsForAutoLineDesignation", false);
        public static readonly BoolOption StrictConnections = new BoolOption("StrictConnections", false);

        // Text fonts; a size is a text height in drawing units, a style a System.Drawing.FontStyle.
        public static readonly StringOption AutoInsertFont = new StringOption("AutoInsertFont", "Arial");
        public static readonly DoubleOption AutoInsertFontSize = new DoubleOption("AutoInsertFontSize", 10.0);
        public static readonly IntegerOption AutoInsertFontStyle = new IntegerOption("AutoInsertFontStyle", 0);
        public static readonly StringOption CableIDFont = new StringOption("CableIDFont", "Arial");
        public static readonly DoubleOption CableIDFontSize = new DoubleOption("CableIDFontSize", 10.0);
        public static readonly IntegerOption CableIDFontStyle = new IntegerOption("CableIDFontStyle", 0);
        public static readonly StringOption ComponentIDFont = new StringOption("ComponentIDFont", "Arial");
        public static readonly DoubleOption ComponentIDFontSize = new DoubleOption("ComponentIDFontSize", 10.0);
        public static readonly IntegerOption ComponentIDFontStyle = new IntegerOption("ComponentIDFontStyle", 0);
        public static readonly StringOption ConnectorIDFont = new StringOption("ConnectorIDFont", "Arial");
        public static readonly DoubleOption ConnectorIDFontSize = new DoubleOption("ConnectorIDFontSize", 10.0);
        public static readonly IntegerOption ConnectorIDFontStyle = new IntegerOption("ConnectorIDFontStyle", 0);
        public static readonly StringOption CrossReferenceFont = new StringOption("CrossReferenceFont", "Arial");
        public static readonly DoubleOption CrossReferenceFontSize = new DoubleOption("CrossReferenceFontSize", 10.0);
        public static readonly IntegerOption CrossReferenceFontStyle = new IntegerOption("CrossReferenceFontStyle", 0);
        public static readonly StringOption DefaultTextFont = new StringOption("DefaultTextFont", "Arial");
        public static readonly DoubleOption DefaultTextFontSize = new DoubleOption("DefaultTextFontSize", 10.0);
        public static readonly IntegerOption DefaultTextFontStyle = new IntegerOption("DefaultTextFontStyle", 0);
        public static readonly StringOption DimensionFont = new StringOption("DimensionFont", "Arial");
        public static readonly DoubleOption DimensionFontSize = new DoubleOption("DimensionFontSize", 10.0);
        public static readonly IntegerOption DimensionFontStyle = new IntegerOption("DimensionFontStyle", 0);
        public static readonly StringOption LineIDFont = new StringOption("LineIDFont", "Arial");
        public static readonly DoubleOption LineIDFontSize = new DoubleOption("LineIDFontSize", 10.0);
        public static readonly IntegerOption LineIDFontStyle = new IntegerOption("LineIDFontStyle", 0);
        public static readonly StringOption TerminalIDFont = new StringOption("TerminalIDFont", "Arial");
        public static readonly DoubleOption TerminalIDFontSize = new DoubleOption("TerminalIDFontSize", 10.0);
        public static readonly IntegerOption TerminalIDFontStyle = new IntegerOption("TerminalIDFontStyle", 0);
        public static readonly DoubleOption ContactImageFontSize = new DoubleOption("ContactImageFontSize", 10.0);

        // Designation letters of new objects; empty means the built-in letter of the object type.
        public static readonly StringOption DefaultCableDesignation = new StringOption("DefaultCableDesignation");
        public static readonly StringOption DefaultCableDesignationUS = new StringOption("DefaultCableDesignationUS");
        public static readonly StringOption DefaultElectricLineDesignation = new StringOption("DefaultElectricLineDesignation");
        public static readonly StringOption DefaultElectricLineDesignationUS = new StringOption("DefaultElectricLineDesignationUS");
        public static readonly StringOption DefaultHydraulicLineDesignation = new StringOption("DefaultHydraulicLineDesignation");
        public static readonly StringOption DefaultHydraulicLineDesignationUS = new StringOption("DefaultHydraulicLineDesignationUS");
        public static readonly StringOption DefaultPneumaticDistributorDesignation = new StringOption("DefaultPneumaticDistributorDesignation");
        public static readonly StringOption DefaultPneumaticDistributorDesignationUS = new StringOption("DefaultPneumaticDistributorDesignationUS");
        public static readonly StringOption DefaultPneumaticLineDesignation = new StringOption("DefaultPneumaticLineDesignation");
        public static readonly StringOption DefaultPneumaticLineDesignationUS = new StringOption("DefaultPneumaticLineDesignationUS");
        public static readonly StringOption DefaultSymbolGroupDesignation = new StringOption("DefaultSymbolGroupDesignation");
        public static readonly StringOption DefaultSymbolGroupDesignationUS = new StringOption("DefaultSymbolGroupDesignationUS");
        public static readonly StringOption DefaultTerminalStripDesignation = new StringOption("DefaultTerminalStripDesignation");
        public static readonly StringOption DefaultTerminalStripDesignationUS = new StringOption("DefaultTerminalStripDesignationUS");

        public static readonly StringOption LastSelectedDataBase = new StringOption("LastSelectedDataBase");
        public static readonly StringOption LastSelectedTranslationTable = new StringOption("LastSelectedTranslationTable");
        public static readonly StringOption TranslationTable = new StringOption("TranslationTable");
        public static readonly DatabaseStateListOption DataBases = new DatabaseStateListOption("DataBases");
        public static readonly TranslationTableStateListOption TranslationTables = new TranslationTableStateListOption("TranslationTables");

        /// <summary>Grid: style text as FTConvert.GetLDataType reads it, width, and the length unit text.</summary>
        public static readonly StringOption GridStyle = new StringOption("GridStyle", "Line");
        public static readonly DoubleOption GridWidth = new DoubleOption("GridWidth", 10.0);
        public static readonly StringOption GridUnit = new StringOption("GridUnit", FTConvert.GetUnitLengthStr(FTUnitLength.Unit_mm));
    }
}
