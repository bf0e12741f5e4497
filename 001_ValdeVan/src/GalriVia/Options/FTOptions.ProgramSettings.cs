using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.Options;

namespace GalriVia.Options
{
    // The settings the main program and its dialogs keep (the part of FTOptions they read and
    // write besides those in FTOptions.cs). Defaults are those of the main window's own settings
    // object where it has one; settings with no default in the source start at false, 0, empty
    // text, an empty rectangle or point, or Color.Empty, except a few numbers where 0 would not be
    // a usable setting, which start at a neutral value chosen here: dimension decimals 1, number
    // of decimals 2, DXF text scale and width ratio 1, ambient temperature 20 (°C), slow-motion
    // factor 1 and screen resolution 96 (dpi).
    public abstract partial class FTOptions
    {
        // Switches.
        public static readonly BoolOption AskFileNameForNewProjects = new BoolOption("AskFileNameForNewProjects", true);
        public static readonly BoolOption AutoConnectDigitalHorizontal = new BoolOption("AutoConnectDigitalHorizontal", false);
        /// <summary>"File > New" makes a single circuit file instead of a page of the project.</summary>
        public static readonly BoolOption EnableSingleCircFileCreation = new BoolOption("EnableSingleCircFileCreation", false);
        public static readonly BoolOption AutoConnectDigitalVertical = new BoolOption("AutoConnectDigitalVertical", true);
        public static readonly BoolOption AutoConnectElectricHorizontal = new BoolOption("AutoConnectElectricHorizontal", false);
        public static readonly BoolOption AutoConnectElectricVertical = new BoolOption("AutoConnectElectricVertical", true);
        public static readonly BoolOption AutoConnectGrafcetHorizontal = new BoolOption("AutoConnectGrafcetHorizontal", true);
        public static readonly BoolOption AutoConnectGrafcetVertical = new BoolOption("AutoConnectGrafcetVertical", true);
        public static readonly BoolOption AutoConnectHydraulicHorizontal = new BoolOption("AutoConnectHydraulicHorizontal", false);
        public static readonly BoolOption AutoConnectHydraulicVertical = new BoolOption("AutoConnectHydraulicVertical", true);
        public static readonly BoolOption AutoConnectPneumaticHorizontal = new BoolOption("AutoConnectPneumaticHorizontal", false);
        public static readonly BoolOption AutoConnectPneumaticVertical = new BoolOption("AutoConnectPneumaticVertical", true);
        public static readonly BoolOption AutoDesignationConsiderProject = new BoolOption("AutoDesignationConsiderProject", true);
        public static readonly BoolOption AutoDimensioning = new BoolOption("AutoDimensioning", true);
        public static readonly BoolOption AutoInsertTypeString = new BoolOption("AutoInsertTypeString", true);
        public static readonly BoolOption AutoLineDirection = new BoolOption("AutoLineDirection", false);
        public static readonly BoolOption AutoReloadFile = new BoolOption("AutoReloadFile", false);
        public static readonly BoolOption AutoScaleMode = new BoolOption("AutoScaleMode", true);
        public static readonly BoolOption CloseTextboxOnEnter = new BoolOption("CloseTextboxOnEnter", false);
        public static readonly BoolOption CompressFiles = new BoolOption("CompressFiles", true);
        public static readonly BoolOption CreateBackupFiles = new BoolOption("CreateBackupFiles", true);
        public static readonly BoolOption CreateFolderForNewProjects = new BoolOption("CreateFolderForNewProjects", false);
        public static readonly BoolOption DXFExportInsertBlockZScale = new BoolOption("DXFExportInsertBlockZScale", false);
        public static readonly BoolOption EnableAddOns = new BoolOption("EnableAddOns", false);
        public static readonly BoolOption EnableAutoConnect = new BoolOption("EnableAutoConnect", true);
        public static readonly BoolOption EnableBackgroundCheck = new BoolOption("EnableBackgroundCheck", true);
        public static readonly BoolOption EnableZalleviaOnlineServices = new BoolOption("EnableZalleviaOnlineServices", true);
        public static readonly BoolOption FrameDesignationText = new BoolOption("FrameDesignationText", FTConst.DesignationFlagD);
        public static readonly BoolOption FrameElectricDesignationText = new BoolOption("FrameElectricDesignationText", FTConst.DesignationFlagB);
        public static readonly BoolOption FrameFluidicDesignationText = new BoolOption("FrameFluidicDesignationText", FTConst.DesignationFlagA);
        public static readonly BoolOption FrameUserDefinedDesignationText = new BoolOption("FrameUserDefinedDesignationText", FTConst.DesignationFlagC);
        public static readonly BoolOption FuzzySearch = new BoolOption("FuzzySearch", true);
        public static readonly BoolOption IgnoreLinkLabelCase = new BoolOption("IgnoreLinkLabelCase", true);
        public static readonly BoolOption InheritFromGlobalOptions = new BoolOption("InheritFromGlobalOptions", false);
        public static readonly BoolOption InsertBoxMaximized = new BoolOption("InsertBoxMaximized", false);
        public static readonly BoolOption InsertBoxShoppingBasketMaximized = new BoolOption("InsertBoxShoppingBasketMaximized", false);
        public static readonly BoolOption InsertFluidDrawSymbolInsteadOfCatalogSymbol = new BoolOption("InsertFluidDrawSymbolInsteadOfCatalogSymbol", true);
        public static readonly BoolOption InsertLegacyValveTerminalSymbols = new BoolOption("InsertLegacyValveTerminalSymbols", false);
        public static readonly BoolOption ModelessDialogs = new BoolOption("ModelessDialogs", false);
        public static readonly BoolOption NumberBeforeComponent = new BoolOption("NumberBeforeComponent", false);
        public static readonly BoolOption OpenFilesMaximized = new BoolOption("OpenFilesMaximized", true);
        public static readonly BoolOption OptionAllowMultiAttributeTextLines = new BoolOption("OptionAllowMultiAttributeTextLines", false);
        public static readonly BoolOption OptionAllowMultipleAppInstances = new BoolOption("OptionAllowMultipleAppInstances", false);
        public static readonly BoolOption PartsListExportHeader = new BoolOption("PartsListExportHeader", true);
        public static readonly BoolOption PartsListExportQuotation = new BoolOption("PartsListExportQuotation", true);
        public static readonly BoolOption PasteStickToMouse = new BoolOption("PasteStickToMouse", true);
        public static readonly BoolOption ProtectConnectorTexts = new BoolOption("ProtectConnectorTexts", false);
        public static readonly BoolOption ReferenceSuppressInherited = new BoolOption("ReferenceSuppressInherited", FTConst.PageDesignationFlag);
        public static readonly BoolOption ReverseMouseWheelDirection = new BoolOption("ReverseMouseWheelDirection", false);
        public static readonly BoolOption SaveNewProjectAsSingleFile = new BoolOption("SaveNewProjectAsSingleFile", true);
        public static readonly BoolOption SearchBoxMaximized = new BoolOption("SearchBoxMaximized", false);
        public static readonly BoolOption SetTypeAttribAsIdentCode = new BoolOption("SetTypeAttribAsIdentCode", true);
        public static readonly BoolOption ShowComponentTooltip = new BoolOption("ShowComponentTooltip", true);
        public static readonly BoolOption ShowConnectorSnap = new BoolOption("ShowConnectorSnap", true);
        public static readonly BoolOption ShowDimensionUnit = new BoolOption("ShowDimensionUnit", true);
        public static readonly BoolOption ShowGrid = new BoolOption("ShowGrid", false);
        public static readonly BoolOption ShowInternalConnectorDesignation = new BoolOption("ShowInternalConnectorDesignation", false);
        public static readonly BoolOption ShowLineJump = new BoolOption("ShowLineJump", false);
        public static readonly BoolOption ShowPageBorders = new BoolOption("ShowPageBorders", true);
        public static readonly BoolOption ShowPageSplitters = new BoolOption("ShowPageSplitters", true);
        public static readonly BoolOption ShowRulers = new BoolOption("ShowRulers", true);
        public static readonly BoolOption SmartTextMove = new BoolOption("SmartTextMove", false);
        public static readonly BoolOption SnapToCenter = new BoolOption("SnapToCenter", false);
        public static readonly BoolOption SnapToConnector = new BoolOption("SnapToConnector", false);
        public static readonly BoolOption SnapToEndPoint = new BoolOption("SnapToEndPoint", false);
        public static readonly BoolOption SnapToGrid = new BoolOption("SnapToGrid", false);
        public static readonly BoolOption SnapToIntersection = new BoolOption("SnapToIntersection", false);
        public static readonly BoolOption SnapToMidPoint = new BoolOption("SnapToMidPoint", false);
        public static readonly BoolOption SpecialPrinterPropsDialog = new BoolOption("SpecialPrinterPropsDialog", true);
        public static readonly BoolOption SymbolType2DConstruction = new BoolOption("SymbolType2DConstruction", false);
        public static readonly BoolOption SymbolTypeCatalog = new BoolOption("SymbolTypeCatalog", false);
        public static readonly BoolOption SymbolTypeElectric = new BoolOption("SymbolTypeElectric", false);
        public static readonly BoolOption SymbolTypeFirstAvailable = new BoolOption("SymbolTypeFirstAvailable", false);
        public static readonly BoolOption SymbolTypePhoto = new BoolOption("SymbolTypePhoto", false);
        public static readonly BoolOption SymbolTypePneumatic = new BoolOption("SymbolTypePneumatic", false);
        public static readonly BoolOption UnplacedObjects = new BoolOption("UnplacedObjects", true);
        public static readonly BoolOption ValveActPosCompat = new BoolOption("ValveActPosCompat", false);
        public static readonly BoolOption VerifyFileWrite = new BoolOption("VerifyFileWrite", true);
        public static readonly BoolOption WriteLockFiles = new BoolOption("WriteLockFiles", true);
        public static readonly BoolOption AttributeSpecificValuesTextBuffer = new BoolOption("AttributeSpecificValuesTextBuffer", false);
        public static readonly BoolOption AutoDesignationEnumLinesConnectedComponentsV7 = new BoolOption("AutoDesignationEnumLinesConnectedComponentsV7", false);
        public static readonly BoolOption ClassicMenuStrip = new BoolOption("ClassicMenuStrip", false);
        public static readonly BoolOption CommonUndoStack = new BoolOption("CommonUndoStack", false);
        public static readonly BoolOption ComponentLibraryTopMost = new BoolOption("ComponentLibraryTopMost", false);
        public static readonly BoolOption ObjectBrowserTreeTopMost = new BoolOption("ObjectBrowserTreeTopMost", false);
        public static readonly BoolOption ProjectTreeTopMost = new BoolOption("ProjectTreeTopMost", false);
        public static readonly BoolOption DeleteZalleviaLogoWithinSymbols = new BoolOption("DeleteZalleviaLogoWithinSymbols", false);
        public static readonly BoolOption DrawingFrameEditor = new BoolOption("DrawingFrameEditor", false);
        public static readonly BoolOption EmbedImages = new BoolOption("EmbedImages", false);
        public static readonly BoolOption EnableLicenseLogFile = new BoolOption("EnableLicenseLogFile", false);
        public static readonly BoolOption EnableMultiThreadingRedraw = new BoolOption("EnableMultiThreadingRedraw", false);
        public static readonly BoolOption EnableOPCServer = new BoolOption("EnableOPCServer", false);
        public static readonly BoolOption EnableWarningToolTip = new BoolOption("EnableWarningToolTip", false);
        public static readonly BoolOption ExportPDFLinks = new BoolOption("ExportPDFLinks", false);
        public static readonly BoolOption HideZalleviaLogoWithinSymbols = new BoolOption("HideZalleviaLogoWithinSymbols", false);
        public static readonly BoolOption KeepCustomLibraryAttributeText = new BoolOption("KeepCustomLibraryAttributeText", false);
        public static readonly BoolOption KeepCustomLibraryTextSizes = new BoolOption("KeepCustomLibraryTextSizes", false);
        public static readonly BoolOption KeepLinesOnDeleteComponentV7 = new BoolOption("KeepLinesOnDeleteComponentV7", false);
        public static readonly BoolOption LegacyValveTerminalSymbolsWarning = new BoolOption("LegacyValveTerminalSymbolsWarning", false);
        public static readonly BoolOption LocalAttributeTextBuffer = new BoolOption("LocalAttributeTextBuffer", false);
        public static readonly BoolOption OpenCommonLibraryWarning = new BoolOption("OpenCommonLibraryWarning", false);
        public static readonly BoolOption OpenSinglePagesAsProject = new BoolOption("OpenSinglePagesAsProject", false);
        public static readonly BoolOption OptionAutoSaveProject = new BoolOption("OptionAutoSaveProject", false);
        public static readonly BoolOption RestorePropertiesOfDeletedLines = new BoolOption("RestorePropertiesOfDeletedLines", false);
        public static readonly BoolOption ShowDidaExplanations = new BoolOption("ShowDidaExplanations", false);
        public static readonly BoolOption ShowImportExportButtons = new BoolOption("ShowImportExportButtons", false);
        public static readonly BoolOption ShowObjectBrowserPreviewWindow = new BoolOption("ShowObjectBrowserPreviewWindow", false);
        public static readonly BoolOption ShowProjectTreePreviewWindow = new BoolOption("ShowProjectTreePreviewWindow", false);
        public static readonly BoolOption SimIdealLines = new BoolOption("SimIdealLines", false);
        public static readonly BoolOption UpdateLicenseAutomatically = new BoolOption("UpdateLicenseAutomatically", false);
        public static readonly BoolOption VerboseDesignationVariableFormat = new BoolOption("VerboseDesignationVariableFormat", false);
        public static readonly BoolOption WindowMaximized = new BoolOption("WindowMaximized", false);

        // Switches the main window's registry store and reader (004 MainFrame.RegistryStore.cs, MainFrame.cfa.cs)
        // keep in these settings for the V6 tool: simulation, sounds, the drawing check's warnings
        // and a few program switches. Nothing in the source gives their defaults, so they start off.
        public static readonly BoolOption ComponentLibraryShowAllSymbols = new BoolOption("ComponentLibraryShowAllSymbols", false);
        public static readonly BoolOption EnableDDEConnection = new BoolOption("EnableDDEConnection", false);
        public static readonly BoolOption EnableDefineConnectors = new BoolOption("EnableDefineConnectors", false);
        public static readonly BoolOption EnableSound = new BoolOption("EnableSound", false);
        public static readonly BoolOption ExpertMode = new BoolOption("ExpertMode", false);
        public static readonly BoolOption ForceFolderLocations = new BoolOption("ForceFolderLocations", false);
        public static readonly BoolOption HideDlgHelpButton = new BoolOption("HideDlgHelpButton", false);
        public static readonly BoolOption IgnoreValueRange = new BoolOption("IgnoreValueRange", false);
        public static readonly BoolOption MessageDrawingWarningAmbiguousLabelLinks = new BoolOption("MessageDrawingWarningAmbiguousLabelLinks", false);
        public static readonly BoolOption MessageDrawingWarningAmbiguousTerminalStripReferences = new BoolOption("MessageDrawingWarningAmbiguousTerminalStripReferences", false);
        public static readonly BoolOption MessageDrawingWarningCorrectedParameterSet = new BoolOption("MessageDrawingWarningCorrectedParameterSet", false);
        public static readonly BoolOption MessageDrawingWarningCyclicObjectReferences = new BoolOption("MessageDrawingWarningCyclicObjectReferences", false);
        public static readonly BoolOption MessageDrawingWarningDigitalLoops = new BoolOption("MessageDrawingWarningDigitalLoops", false);
        public static readonly BoolOption MessageDrawingWarningDigitalOutputsConnected = new BoolOption("MessageDrawingWarningDigitalOutputsConnected", false);
        public static readonly BoolOption MessageDrawingWarningDuplicatedCrossReferenceLabels = new BoolOption("MessageDrawingWarningDuplicatedCrossReferenceLabels", false);
        public static readonly BoolOption MessageDrawingWarningDuplicatedIdentificationLabels = new BoolOption("MessageDrawingWarningDuplicatedIdentificationLabels", false);
        public static readonly BoolOption MessageDrawingWarningGrafcetConnections = new BoolOption("MessageDrawingWarningGrafcetConnections", false);
        public static readonly BoolOption MessageDrawingWarningGrafcetSyntax = new BoolOption("MessageDrawingWarningGrafcetSyntax", false);
        public static readonly BoolOption MessageDrawingWarningIncompatibleConnections = new BoolOption("MessageDrawingWarningIncompatibleConnections", false);
        public static readonly BoolOption MessageDrawingWarningInvalidParameterSet = new BoolOption("MessageDrawingWarningInvalidParameterSet", false);
        public static readonly BoolOption MessageDrawingWarningLinesThroughConnectors = new BoolOption("MessageDrawingWarningLinesThroughConnectors", false);
        public static readonly BoolOption MessageDrawingWarningMissingTranslationTexts = new BoolOption("MessageDrawingWarningMissingTranslationTexts", false);
        public static readonly BoolOption MessageDrawingWarningObjectsOutsideDrawingArea = new BoolOption("MessageDrawingWarningObjectsOutsideDrawingArea", false);
        public static readonly BoolOption MessageDrawingWarningOpenDigitalConnectors = new BoolOption("MessageDrawingWarningOpenDigitalConnectors", false);
        public static readonly BoolOption MessageDrawingWarningOpenElectricConnectors = new BoolOption("MessageDrawingWarningOpenElectricConnectors", false);
        public static readonly BoolOption MessageDrawingWarningOpenHydraulicConnectors = new BoolOption("MessageDrawingWarningOpenHydraulicConnectors", false);
        public static readonly BoolOption MessageDrawingWarningOpenPneumaticConnectors = new BoolOption("MessageDrawingWarningOpenPneumaticConnectors", false);
        public static readonly BoolOption MessageDrawingWarningSuperimposedLines = new BoolOption("MessageDrawingWarningSuperimposedLines", false);
        public static readonly BoolOption MessageDrawingWarningSuperimposedObjects = new BoolOption("MessageDrawingWarningSuperimposedObjects", false);
        public static readonly BoolOption MessageDrawingWarningTranslatedNumbers = new BoolOption("MessageDrawingWarningTranslatedNumbers", false);
        public static readonly BoolOption MessageDrawingWarningUnassignedCables = new BoolOption("MessageDrawingWarningUnassignedCables", false);
        public static readonly BoolOption MessageDrawingWarningUnassignedTerminals = new BoolOption("MessageDrawingWarningUnassignedTerminals", false);
        public static readonly BoolOption MessageDrawingWarningUnresolvedObjectLinks = new BoolOption("MessageDrawingWarningUnresolvedObjectLinks", false);
        public static readonly BoolOption NoDiagramSamples = new BoolOption("NoDiagramSamples", false);
        public static readonly BoolOption ShowActuatedCloserAsOpener = new BoolOption("ShowActuatedCloserAsOpener", false);
        public static readonly BoolOption ShowDiagnosisToolStrip = new BoolOption("ShowDiagnosisToolStrip", false);
        public static readonly BoolOption Show_units = new BoolOption("Show_units", false);
        public static readonly BoolOption SimDebug = new BoolOption("SimDebug", false);
        public static readonly BoolOption SimElLineColorBasedOnPot = new BoolOption("SimElLineColorBasedOnPot", false);
        public static readonly BoolOption SimGrafcetEnableMonitoring = new BoolOption("SimGrafcetEnableMonitoring", false);
        public static readonly BoolOption SimGrafcetPauseOnActionFailed = new BoolOption("SimGrafcetPauseOnActionFailed", false);
        public static readonly BoolOption SimGrafcetSoundOnActionFailed = new BoolOption("SimGrafcetSoundOnActionFailed", false);
        public static readonly BoolOption SimShowFlowAnimation = new BoolOption("SimShowFlowAnimation", false);
        public static readonly BoolOption SimShowFlowDirection = new BoolOption("SimShowFlowDirection", false);
        public static readonly BoolOption SimSyncScreen = new BoolOption("SimSyncScreen", false);
        public static readonly BoolOption SoundBuzzer = new BoolOption("SoundBuzzer", false);
        public static readonly BoolOption SoundCylinder = new BoolOption("SoundCylinder", false);
        public static readonly BoolOption SoundRelay = new BoolOption("SoundRelay", false);
        public static readonly BoolOption SoundSwitch = new BoolOption("SoundSwitch", false);
        public static readonly BoolOption SoundValve = new BoolOption("SoundValve", false);

        // Numbers, counts, sizes (pixels) and indexes.
        public static readonly IntegerOption AutoInsertMaxCount = new IntegerOption("AutoInsertMaxCount", 10);
        public static readonly IntegerOption AutoScaleMinSize = new IntegerOption("AutoScaleMinSize", 15);
        public static readonly IntegerOption AutomaticUpdates = new IntegerOption("AutomaticUpdates", -1);
        /// <summary>Renaming a potential: 1 renames its other lines without asking, 0 asks.</summary>
        public static readonly IntegerOption AutomaticPotentialRenaming = new IntegerOption("AutomaticPotentialRenaming", 0);
        public static readonly IntegerOption DimensionDecimals = new IntegerOption("DimensionDecimals", 1);
        public static readonly IntegerOption DimensionDefaultLayer = new IntegerOption("DimensionDefaultLayer", -1);
        public static readonly IntegerOption DXFExportTextScale = new IntegerOption("DXFExportTextScale", 1);
        public static readonly IntegerOption DXFExportTextWidthRatio = new IntegerOption("DXFExportTextWidthRatio", 1);
        public static readonly IntegerOption IDC = new IntegerOption("IDC", 0);
        public static readonly IntegerOption PrinterMarginBottom = new IntegerOption("PrinterMarginBottom", 0);
        public static readonly IntegerOption PrinterMarginLeft = new IntegerOption("PrinterMarginLeft", 0);
        public static readonly IntegerOption PrinterMarginRight = new IntegerOption("PrinterMarginRight", 0);
        public static readonly IntegerOption PrinterMarginTop = new IntegerOption("PrinterMarginTop", 0);
        public static readonly IntegerOption ProductSubSet = new IntegerOption("ProductSubSet", 1);
        /// <summary>Region and units: 0 metric, 1 imperial (the values of ProgSettings.UnitSystem).</summary>
        public static readonly IntegerOption RegionAndUnits = new IntegerOption("RegionAndUnits", (int)ProgSettings.UnitSystem.Metric);
        public static readonly IntegerOption ComponentLibrarySelectedTab = new IntegerOption("ComponentLibrarySelectedTab", 0);
        public static readonly IntegerOption ComponentLibrarySymbolSize = new IntegerOption("ComponentLibrarySymbolSize", 64);
        public static readonly IntegerOption LeftDockActiveTab = new IntegerOption("LeftDockActiveTab", 0);
        public static readonly IntegerOption LeftDockWidth = new IntegerOption("LeftDockWidth", 290);
        public static readonly IntegerOption RightDockActiveTab = new IntegerOption("RightDockActiveTab", 1);
        public static readonly IntegerOption RightDockWidth = new IntegerOption("RightDockWidth", 180);
        public static readonly IntegerOption NumberOfDecimals = new IntegerOption("NumberOfDecimals", 2);
        public static readonly IntegerOption Show_D = new IntegerOption("Show_D", 0);
        public static readonly IntegerOption Show_F = new IntegerOption("Show_F", 0);
        public static readonly IntegerOption Show_I = new IntegerOption("Show_I", 0);
        public static readonly IntegerOption Show_O = new IntegerOption("Show_O", 0);
        public static readonly IntegerOption Show_U = new IntegerOption("Show_U", 0);
        public static readonly IntegerOption Show_a = new IntegerOption("Show_a", 0);
        public static readonly IntegerOption Show_p = new IntegerOption("Show_p", 0);
        public static readonly IntegerOption Show_q = new IntegerOption("Show_q", 0);
        public static readonly IntegerOption Show_v = new IntegerOption("Show_v", 0);
        public static readonly IntegerOption SimGrafcetMode = new IntegerOption("SimGrafcetMode", 0);
        public static readonly IntegerOption AutoSaveInterval = new IntegerOption("AutoSaveInterval", 0);
        public static readonly IntegerOption DefaultPeriodForShoppingBaskets = new IntegerOption("DefaultPeriodForShoppingBaskets", 0);
        public static readonly IntegerOption OPCUAServerPort = new IntegerOption("OPCUAServerPort", 0);
        public static readonly IntegerOption PartsListExportEncodingCodePage = new IntegerOption("PartsListExportEncodingCodePage", 0);

        // Font sizes, scales and other real values.
        public static readonly DoubleOption CableListFontSize = new DoubleOption("CableListFontSize", 8.0);
        public static readonly DoubleOption CableMapFontSize = new DoubleOption("CableMapFontSize", 8.0);
        public static readonly DoubleOption DefaultPenWidth = new DoubleOption("DefaultPenWidth", SharedResources.default_line_width / 6.0);
        public static readonly DoubleOption DimensionScale = new DoubleOption("DimensionScale", 1.0);
        public static readonly DoubleOption DXFExportTextInsertOffsetX = new DoubleOption("DXFExportTextInsertOffsetX", 0.0);
        public static readonly DoubleOption DXFExportTextInsertOffsetY = new DoubleOption("DXFExportTextInsertOffsetY", 0.0);
        public static readonly DoubleOption PartsListFontSize = new DoubleOption("PartsListFontSize", 8.0);
        public static readonly DoubleOption TerminalAssignmentDiagFontSize = new DoubleOption("TerminalAssignmentDiagFontSize", 8.0);
        public static readonly DoubleOption TubeListFontSize = new DoubleOption("TubeListFontSize", 8.0);
        public static readonly DoubleOption WiringListFontSize = new DoubleOption("WiringListFontSize", 8.0);
        public static readonly DoubleOption ScreenResolution = new DoubleOption("ScreenResolution", 96.0);
        public static readonly DoubleOption SimOutputInterval = new DoubleOption("SimOutputInterval", 0.0);
        public static readonly DoubleOption SimSlowMotionFactor = new DoubleOption("SimSlowMotionFactor", 1.0);
        public static readonly DoubleOption PhysicalEnvironmentAmbientTemp = new DoubleOption("PhysicalEnvironmentAmbientTemp", 20.0);
        public static readonly DoubleOption PhysicalFluidBulkModSim = new DoubleOption("PhysicalFluidBulkModSim", 0.0);
        // The fluid's other properties beside the bulk modulus (the options dialog shows the preset HLP22 while all seven
        // are at their defaults); like it, their default values are not in this source.
        public static readonly DoubleOption PhysicalFluidInitTemp = new DoubleOption("PhysicalFluidInitTemp", 0.0);
        public static readonly DoubleOption PhysicalFluidDensity40 = new DoubleOption("PhysicalFluidDensity40", 0.0);
        public static readonly DoubleOption PhysicalFluidKinVisco40 = new DoubleOption("PhysicalFluidKinVisco40", 0.0);
        public static readonly DoubleOption PhysicalFluidDensity100 = new DoubleOption("PhysicalFluidDensity100", 0.0);
        public static readonly DoubleOption PhysicalFluidKinVisco100 = new DoubleOption("PhysicalFluidKinVisco100", 0.0);
        public static readonly DoubleOption PhysicalFluidSpecHeat = new DoubleOption("PhysicalFluidSpecHeat", 0.0);

        // Texts: names, folders, languages, unit texts (as FTConvert writes them), delimiters.
        public static readonly StringOption AutoInsertAttribute = new StringOption("AutoInsertAttribute", FTConst.DKIIdentCode2);
        public static readonly StringOption DefaultFont = new StringOption("DefaultFont", SharedResources.default_font);
        public static readonly StringOption DimensionUnit = new StringOption("DimensionUnit", FTConvert.GetUnitLengthStr(FTUnitLength.Unit_mm));
        public static readonly StringOption DXFExportTextLayer = new StringOption("DXFExportTextLayer", "");
        public static readonly StringOption FolderLocationCircuits = new StringOption("FolderLocationCircuits", SharedResources.folder_circuits ?? "");
        public static readonly StringOption FolderLocationCustomDataBases = new StringOption("FolderLocationCustomDataBases", SharedResources.folder_custom_databases ?? "");
        public static readonly StringOption FolderLocationCustomTranslationTables = new StringOption("FolderLocationCustomTranslationTables", SharedResources.folder_custom_translation_tables ?? "");
        public static readonly StringOption FolderLocationDrawingFrames = new StringOption("FolderLocationDrawingFrames", SharedResources.folder_drawing_frames ?? "");
        public static readonly StringOption FolderLocationLibraries = new StringOption("FolderLocationLibraries", SharedResources.folder_libraries ?? "");
        public static readonly StringOption FolderLocationListsAndTables = new StringOption("FolderLocationListsAndTables", SharedResources.folder_lists_and_tables ?? "");
        public static readonly StringOption FolderLocationProjectTemplates = new StringOption("FolderLocationProjectTemplates", SharedResources.folder_project_templates ?? "");
        public static readonly StringOption FolderLocationProjects = new StringOption("FolderLocationProjects", SharedResources.folder_projects ?? "");
        public static readonly StringOption FolderLocationCustomProfiles = new StringOption("FolderLocationCustomProfiles", "");
        public static readonly StringOption FolderLocationDida = new StringOption("FolderLocationDida", "");
        public static readonly StringOption FolderLocationPresentations = new StringOption("FolderLocationPresentations", "");
        public static readonly StringOption InsertBoxSearchColumns = new StringOption("InsertBoxSearchColumns", string.Join("\t", new string[] { FTConst.DKIPartNumber, FTConst.DKIType, FTConst._f3fd1_ }));
        public static readonly StringOption LanguageCustom = new StringOption("LanguageCustom", "");
        public static readonly StringOption LanguageProductCatalogue = new StringOption("LanguageProductCatalogue", "DE");
        public static readonly StringOption LanguageProgram = new StringOption("LanguageProgram", "DE");
        public static readonly StringOption LineTokenDelimiter = new StringOption("LineTokenDelimiter", FTConst.ConcatChar.ToString());
        public static readonly StringOption PartsListExportDelimiter = new StringOption("PartsListExportDelimiter", ";");
        public static readonly StringOption ZoomKey = new StringOption("ZoomKey", FTConst.KeyControl);
        public static readonly StringOption ComponentLibraryDock = new StringOption("ComponentLibraryDock", "Left");
        public static readonly StringOption ObjectBrowserTreeDock = new StringOption("ObjectBrowserTreeDock", "Right");
        public static readonly StringOption ProjectTreeDock = new StringOption("ProjectTreeDock", "Right");
        public static readonly StringOption DDEServerName = new StringOption("DDEServerName", "");
        public static readonly StringOption Default_F_unit = new StringOption("Default_F_unit", FTConvert.GetUnitForceStr(FTUnitForce.Unit_N));
        public static readonly StringOption Default_I_unit = new StringOption("Default_I_unit", FTConvert.GetUnitCurrentStr(FTUnitCurrent.Unit_A));
        public static readonly StringOption Default_Per_unit = new StringOption("Default_Per_unit", FTConvert.GetUnitPercStr(FTUnitPerc.Unit_perc));
        public static readonly StringOption Default_U_unit = new StringOption("Default_U_unit", FTConvert.GetUnitVoltageStr(FTUnitVoltage.Unit_V));
        public static readonly StringOption Default_Vol_unit = new StringOption("Default_Vol_unit", FTConvert.GetUnitVolumeStr(FTUnitVolume.Unit_l));
        public static readonly StringOption Default_a_unit = new StringOption("Default_a_unit", FTConvert.GetUnitAccelerationStr(FTUnitAcceleration.Unit_m_s2));
        public static readonly StringOption Default_m_unit = new StringOption("Default_m_unit", FTConvert.GetUnitMassStr(FTUnitMass.Unit_kg));
        public static readonly StringOption Default_p_unit = new StringOption("Default_p_unit", FTConvert.GetUnitPressStr(FTUnitPress.Unit_bar));
        public static readonly StringOption Default_q_hyd_unit = new StringOption("Default_q_hyd_unit", FTConvert.GetUnitFlowStr(FTUnitFlow.Unit_l_min));
        public static readonly StringOption Default_q_pneu_unit = new StringOption("Default_q_pneu_unit", FTConvert.GetUnitFlowStr(FTUnitFlow.Unit_l_min));
        public static readonly StringOption Default_rpm_unit = new StringOption("Default_rpm_unit", FTConvert.GetUnitRotSpeedStr(FTUnitRotSpeed.Unit_1_min));
        public static readonly StringOption Default_v_unit = new StringOption("Default_v_unit", FTConvert.GetUnitVelocityStr(FTUnitVelocity.Unit_m_s));
        public static readonly StringOption DimensionAngleUnit = new StringOption("DimensionAngleUnit", FTConvert.GetUnitAngleStr(FTUnitAngle.Unit_deg));

        // Simulation colours of lines and Grafcet elements.
        public static readonly ColorOption SimGrafcetColorActionActive = new ColorOption("SimGrafcetColorActionActive", Color.Empty);
        public static readonly ColorOption SimGrafcetColorActionCondFalse = new ColorOption("SimGrafcetColorActionCondFalse", Color.Empty);
        public static readonly ColorOption SimGrafcetColorActionWaiting = new ColorOption("SimGrafcetColorActionWaiting", Color.Empty);
        public static readonly ColorOption SimGrafcetColorStepActive = new ColorOption("SimGrafcetColorStepActive", Color.Empty);
        public static readonly ColorOption SimGrafcetColorTransitionEnabled = new ColorOption("SimGrafcetColorTransitionEnabled", Color.Empty);
        public static readonly ColorOption SimLineColorDigiHi = new ColorOption("SimLineColorDigiHi", Color.Empty);
        public static readonly ColorOption SimLineColorDigiLo = new ColorOption("SimLineColorDigiLo", Color.Empty);
        public static readonly ColorOption SimLineColorElCurrent = new ColorOption("SimLineColorElCurrent", Color.Empty);
        public static readonly ColorOption SimLineColorElNoCurrent = new ColorOption("SimLineColorElNoCurrent", Color.Empty);
        public static readonly ColorOption SimLineColorHydNoPress = new ColorOption("SimLineColorHydNoPress", Color.Empty);
        public static readonly ColorOption SimLineColorHydPress = new ColorOption("SimLineColorHydPress", Color.Empty);
        public static readonly ColorOption SimLineColorHydVapor = new ColorOption("SimLineColorHydVapor", Color.Empty);
        public static readonly ColorOption SimLineColorPneuNoPress = new ColorOption("SimLineColorPneuNoPress", Color.Empty);
        public static readonly ColorOption SimLineColorPneuPress = new ColorOption("SimLineColorPneuPress", Color.Empty);
        public static readonly ColorOption SimLineColorPneuVacuum = new ColorOption("SimLineColorPneuVacuum", Color.Empty);

        // Window and dialog places; the open windows and the projects of the last session. Until one is stored they
        // hold the main window's own defaults (place 0,0, size 1000 x 700), and -65535 for "not stored" elsewhere.
        static readonly Rectangle NotStored = new Rectangle(-65535, -65535, -65535, -65535);
        public static readonly WindowStateListOption WindowLayout = new WindowStateListOption("WindowLayout");
        public static readonly StringOption ProjectList = new StringOption("ProjectList", "");
        public static readonly RectangleOption InsertBox = new RectangleOption("InsertBox", NotStored);
        public static readonly RectangleOption InsertBoxShoppingBasket = new RectangleOption("InsertBoxShoppingBasket", NotStored);
        public static readonly RectangleOption SearchBox = new RectangleOption("SearchBox", NotStored);
        public static readonly RectangleOption ComponentLibraryWindow = new RectangleOption("ComponentLibraryWindow", NotStored);
        public static readonly RectangleOption ObjectBrowserTree = new RectangleOption("ObjectBrowserTree", NotStored);
        public static readonly RectangleOption ProjectTree = new RectangleOption("ProjectTree", NotStored);
        public static readonly RectangleOption Window = new RectangleOption("Window", new Rectangle(0, 0, 1000, 700));
        public static readonly PointOption ToolStripAlignTransform = new PointOption("ToolStripAlignTransform", Point.Empty);
        public static readonly PointOption ToolStripDiagnosis = new PointOption("ToolStripDiagnosis", Point.Empty);
        public static readonly PointOption ToolStripDimension = new PointOption("ToolStripDimension", Point.Empty);
        public static readonly PointOption ToolStripDraw = new PointOption("ToolStripDraw", Point.Empty);
        public static readonly PointOption ToolStripFileEdit = new PointOption("ToolStripFileEdit", Point.Empty);
        public static readonly PointOption ToolStripHelp = new PointOption("ToolStripHelp", Point.Empty);
        public static readonly PointOption ToolStripLayer = new PointOption("ToolStripLayer", Point.Empty);
        public static readonly PointOption ToolStripPenBrush = new PointOption("ToolStripPenBrush", Point.Empty);
        public static readonly PointOption ToolStripSimulate = new PointOption("ToolStripSimulate", Point.Empty);
        public static readonly PointOption ToolStripSnap = new PointOption("ToolStripSnap", Point.Empty);
        public static readonly PointOption ToolStripView = new PointOption("ToolStripView", Point.Empty);

        // Tables of names: custom designations and the column headers of the insert box lists.
        public static readonly StringDictionaryOption CustomDesignations = new StringDictionaryOption("CustomDesignations");
        public static readonly StringDictionaryOption InsertBoxFileListColumnHeaders = new StringDictionaryOption("InsertBoxFileListColumnHeaders");
        public static readonly StringDictionaryOption InsertBoxListColumnHeaders = new StringDictionaryOption("InsertBoxListColumnHeaders");
        public static readonly StringDictionaryOption InsertBoxSelectionColumnHeaders = new StringDictionaryOption("InsertBoxSelectionColumnHeaders");
        public static readonly StringDictionaryOption InsertBoxShoppingBasketColumnHeaders = new StringDictionaryOption("InsertBoxShoppingBasketColumnHeaders");

        // Designation and reference formats; their defaults are the program's (as SharedResources starts with them).
        public static readonly DesignationFormatStringOption DesignationFormatStringElectric = new DesignationFormatStringOption("DesignationFormatStringElectric", FTConst.DefaultDesignationFormat);
        public static readonly DesignationFormatStringOption DesignationFormatStringFluidic = new DesignationFormatStringOption("DesignationFormatStringFluidic", FTConst.DesignationFormat);
        public static readonly DesignationFormatStringOption DesignationFormatStringUserDefined = new DesignationFormatStringOption("DesignationFormatStringUserDefined", FTConst.ProjectDesignationFormat);
        public static readonly DesignationFormatStringOption ReferenceFormatString = new DesignationFormatStringOption("ReferenceFormatString", FTConst.PageDesignationFormat);

        // Drawing layers and the automatic attribute display of new drawings.
        public static readonly DrawingLayersOption DrawingLayers = new DrawingLayersOption("DrawingLayers");
        public static readonly AutoAttribDisplayOption AutoAttribDisplay = new AutoAttribDisplayOption("AutoAttribDisplay");
        /// <summary>The unit system of new drawings (GalriVia.UnitSystem: metric MPa/bar, imperial US/UK, user defined).</summary>
        public static readonly EnumOption<GalriVia.UnitSystem> UnitSystem = new EnumOption<GalriVia.UnitSystem>("UnitSystem", default(GalriVia.UnitSystem));
        public static readonly EnumOption<ToolStripRenderMode> RenderMode = new EnumOption<ToolStripRenderMode>("RenderMode", ToolStripRenderMode.System);
    }
}
