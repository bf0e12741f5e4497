using System;
using RuleHandler = FluidTools._c11b_;
#pragma warning disable CS0169
#pragma warning disable CS0414
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Security;

using GalriVia.EditorCommands;
using Softing;

namespace FluidTools
{
	public partial class MainFrame : System.Windows.Forms.Form
	{
		private const bool DEBUG_OPEN_BACKGROUND = false;

		/// <summary>
		/// The array is created elsewhere, so it stays null until then. Indexing it before that
		/// throws NullReferenceException.
		/// </summary>
		private BackgroundWorker[] worker;

		/// <summary>
		/// This is the application name used as the settings section. Every RegString value below
		/// is stored under it, so renaming it leaves all saved user settings behind.
		/// </summary>
		public const string FluidDrawAppSetting = "FluidDraw";
		public const string AppName = "FluidDraw Professional";
		private bool mList;

		/// <summary>
		/// Each X/Y pair stores the saved position of one tool strip. Only the string value matters
		/// for lookup. Renaming the constant is harmless, but changing the text means stored
		/// positions are no longer found and the strip falls back to its default place.
		/// </summary>
		internal const string RegStringToolStripFileEditX = "ToolStripFileEditX";
		internal const string RegStringToolStripFileEditY = "ToolStripFileEditY";
		/// <summary>
		/// The lower-case start of this value differs from the other tool strip keys. Registry
		/// value names are compared without regard to case, so keep it as it is rather than
		/// matching it to the rest.
		/// </summary>
		internal const string RegStringtoolStripAlignTransformX = "toolStripAlignTransformX";
		internal const string RegStringtoolStripAlignTransformY = "toolStripAlignTransformY";
		internal const string RegStringToolStripViewX = "ToolStripViewX";
		internal const string RegStringToolStripViewY = "ToolStripViewY";
		internal const string RegStringToolStripHelpX = "ToolStripHelpX";
		internal const string RegStringToolStripHelpY = "ToolStripHelpY";
		internal const string RegStringToolStripDrawX = "ToolStripDrawX";
		internal const string RegStringToolStripDrawY = "ToolStripDrawY";
		internal const string RegStringToolStripPenBrushX = "ToolStripPenBrushX";
		internal const string RegStringToolStripPenBrushY = "ToolStripPenBrushY";
		
		internal const string RegStringToolStripSimulateX = "ToolStripSimulateX";
		internal const string RegStringToolStripSimulateY = "ToolStripSimulateY";
    
		internal const string RegStringToolStripDiagnosisX = "ToolStripDiagnosisX";
    internal const string RegStringToolStripDiagnosisY = "ToolStripDiagnosisY";
    
		internal const string RegStringToolStripSnapX = "ToolStripSnapX";
		internal const string RegStringToolStripSnapY = "ToolStripSnapY";
		
		internal const string RegStringToolStripLayerX = "ToolStripLayerX";
		internal const string RegStringToolStripLayerY = "ToolStripLayerY";
		
		internal const string RegStringToolStripDimensionX = "ToolStripDimensionX";
		internal const string RegStringToolStripDimensionY = "ToolStripDimensionY";
    
		/// <summary>
		/// The constants from here on are value names of persisted options. Several hold related
		/// groups, such as the four folder locations or the sound switches. Changing any string
		/// value turns that option back to its default for every existing installation.
		/// </summary>
		internal const string RegStringAutomaticUpdates			= "AutomaticUpdates";
		internal const string RegStringEnableAddOns				= "EnableAddOns";
		internal const string RegStringUnplacedObjects			= "UnplacedObjects";
		internal const string RegStringSetTypeAttribAsIdentCode	= "SetTypeAttribAsIdentCode";
		internal const string RegStringDrawingFrameEditor		= "DrawingFrameEditor";
		internal const string RegStringExportPDFLinks			= "ExportPDFLinks";
    
		/// <summary>
		/// When this option is set, folder locations are taken from the settings instead of being
		/// chosen per user. The code that reads it decides how; this is only the key.
		/// </summary>
		internal const string RegStringForceFolderLocations			= "ForceFolderLocations";
		/// <summary>
		/// The designation format strings come in one key per domain: fluidic, electric and
		/// user-defined. A new domain needs its own key here.
		/// </summary>
		internal const string RegStringDesignationFormatStringFluidic	= "DesignationFormatStringFluidic";
		internal const string RegStringDesignationFormatStringElectric	= "DesignationFormatStringElectric";
		internal const string RegStringDesignationFormatStringUserDefined = "DesignationFormatStringUserDefined";
		internal const string RegStringAutoDesignationEnumeration		= "AutoDesignationEnumeration";
		internal const string RegStringAutoDesignationConsiderProject = "AutoDesignationConsiderProject";  
		internal const string RegStringReferenceFormatString = "ReferenceFormatString";
		internal const string RegStringReferenceSuppressInherited = "ReferenceSuppressInherited";

		/// <summary>
		/// The frame designation texts follow the same per-domain split as the format strings
		/// above, plus one general key.
		/// </summary>
		internal const string RegStringFrameFluidicDesignationText			= "FrameFluidicDesignationText";
		internal const string RegStringFrameElectricDesignationText			= "FrameElectricDesignationText";
		internal const string RegStringFrameUserDefinedDesignationText		= "FrameUserDefinedDesignationText";
		internal const string RegStringFrameDesignationText				= "FrameDesignationText";
		/// <summary>
		/// Program, parts list and product catalogue languages are stored separately, so each can
		/// differ from the others.
		/// </summary>
		internal const string RegStringLanguageProgram						= "LanguageProgram";
		internal const string RegStringLanguagePartsList					= "LanguagePartsList";
		internal const string RegStringLanguageProductCatalogue			= "LanguageProductCatalogue";
		internal const string RegStringLanguageCustom 						= "LanguageCustom";
		internal const string RegStringTranslationTable						= "TranslationTable";
		internal const string RegStringDataBase					= "DataBase";

		internal const string RegStringRenderMode				= "RenderMode";
		internal const string RegStringShowRulers				= "ShowRulers";
		internal const string RegStringShowPageSplitters		= "ShowPageSplitters";
		internal const string RegStringShowConnectorSnap		= "ShowConnectorSnap";
		internal const string RegStringPasteStickToMouse		= "PasteStickToMouse";
		internal const string RegStringShowComponentTooltip		= "ShowComponentTooltip";
		internal const string RegStringSmartTextMove			= "SmartTextMove";
		internal const string RegStringProtectConnectorTexts	= "ProtectConnectorTexts";
		internal const string RegStringAutoReloadFile			= "AutoReloadFile";
		internal const string RegStringAutoLineDirection		= "AutoLineDirection";
		internal const string RegStringValveActPosCompat		= "ValveActPosCompat";
		/// <summary>
		/// Screen resolution and the two auto-scale keys are read together when drawings are
		/// scaled. Their stored formats must stay compatible with the code that parses them.
		/// </summary>
		internal const string RegStringScreenResolution			= "ScreenResolution";
		internal const string RegStringAutoScaleMinSize			= "AutoScaleMinSize";
		internal const string RegStringAutoScaleMode			= "AutoScaleMode";
		internal const string RegStringCloseTextboxOnEnter		= "CloseTextboxOnEnter";
		internal const string RegStringIDC						= "IDC";
		internal const string RegStringExpertMode				= "ExpertMode";
		internal const string RegStringEnableSound				= "EnableSound";
		internal const string RegStringSoundBuzzer				= "SoundBuzzer";
		internal const string RegStringSoundCylinder			= "SoundCylinder";
		internal const string RegStringSoundRelay				= "SoundRelay";
		internal const string RegStringSoundSwitch				= "SoundSwitch";
		internal const string RegStringSoundValve				= "SoundValve";
		/// <summary>
		/// The DDE switch and the server name belong together. The name is only relevant when the
		/// switch is on.
		/// </summary>
		internal const string RegStringEnableDDEConnection		= "EnableDDEConnection";
		internal const string RegStringDDEServerName			= "DDEServerName";
		internal const string RegStringShowPageBorders			= "ShowPageBorders";
		/// <summary>
		/// Snap-to-grid, grid width, style and unit are separate keys. A stored width only has
		/// meaning together with the stored unit.
		/// </summary>
		internal const string RegStringSnapToGrid				= "SnapToGrid";
		internal const string RegStringGridWidth				= "GridWidth";
		internal const string RegStringShowGrid					= "ShowGrid";
		internal const string RegStringGridStyle				= "GridStyle";
		internal const string RegStringGridUnit					= "GridUnit";
		internal const string RegStringSnapToEndPoint			= "SnapToEndPoint";
		internal const string RegStringSnapToMidPoint			= "SnapToMidPoint";
		internal const string RegStringSnapToCenter				= "SnapToCenter";
		internal const string RegStringSnapToIntersection		= "SnapToIntersection";
		internal const string RegStringSnapToConnector			= "SnapToConnector";
		/// <summary>
		/// Each folder-location key holds one path. Empty or missing values are for the reading
		/// code to handle; nothing here supplies a default.
		/// </summary>
		internal const string RegStringFolderLocationCircuits	= "FolderLocationCircuits";
		internal const string RegStringFolderLocationProjects	= "FolderLocationProjects";
		internal const string RegStringFolderLocationProjectTemplates	= "FolderLocationProjectTemplates";
		internal const string RegStringFolderLocationLibraries	= "FolderLocationLibraries";
		internal const string RegStringFolderLocationDrawingFrames	= "FolderLocationDrawingFrames";
		internal const string RegStringFolderLocationListsAndTables	= "FolderLocationListsAndTables";
		internal const string RegStringFolderLocationCustomDataBases	= "FolderLocationCustomDataBases";
		internal const string RegStringFolderLocationCustomTranslationTables	= "FolderLocationCustomTranslationTables";
		internal const string RegStringFolderLocationPresentations	= "FolderLocationPresentations";
		internal const string RegStringFolderLocationDida		= "FolderLocationDida";		
		internal const string RegStringCompressFiles			= "CompressFiles";
		internal const string RegStringCreateBackupFiles		= "CreateBackupFiles";
		internal const string RegStringWriteLockFiles			= "WriteLockFiles";
		internal const string RegStringSaveNewProjectAsSingleFile = "SaveNewProjectAsSingleFile";
		internal const string RegStringCreateFolderForNewProjects = "CreateFolderForNewProjects";
		internal const string RegStringInheritFromGlobalOptions	= "InheritFromGlobalOptions";
    internal const string RegStringEnableZalleviaOnlineServices = "EnableZalleviaOnlineServices";
		internal const string RegStringSpecialPrinterPropsDialog = "SpecialPrinterPropsDialog";
		/// <summary>
		/// When WindowMaximized is set, the X/Y/width/height keys keep the restored bounds rather
		/// than the maximised ones.
		/// </summary>
		internal const string RegStringWindowMaximized			= "WindowMaximized";
		internal const string RegStringWindowX					= "WindowX";
		internal const string RegStringWindowY					= "WindowY";
		internal const string RegStringWindowWidth				= "WindowWidth";
		internal const string RegStringWindowHeight				= "WindowHeight";
		internal const string RegStringFuzzySearch				= "FuzzySearch";
		/// <summary>
		/// Insert box, shopping basket insert box and search box each keep their own maximised flag
		/// and bounds, so they can be placed independently.
		/// </summary>
		internal const string RegStringInsertBoxMaximized		= "InsertBoxMaximized";
		internal const string RegStringInsertBoxX				= "InsertBoxX";
		internal const string RegStringInsertBoxY				= "InsertBoxY";
		internal const string RegStringInsertBoxWidth			= "InsertBoxWidth";
		internal const string RegStringInsertBoxHeight	 		= "InsertBoxHeight";
		internal const string RegStringInsertBoxShoppingBasketMaximized = "InsertBoxShoppingBasketMaximized";
		internal const string RegStringInsertBoxShoppingBasketX	= "InsertBoxShoppingBasketX";
		internal const string RegStringInsertBoxShoppingBasketY	= "InsertBoxShoppingBasketY";
		internal const string RegStringInsertBoxShoppingBasketWidth	= "InsertBoxShoppingBasketWidth";
		internal const string RegStringInsertBoxShoppingBasketHeight = "InsertBoxShoppingBasketHeight";

		internal const string RegStringSearchBoxMaximized						= "SearchBoxMaximized";
		internal const string RegStringSearchBoxX										= "SearchBoxX";
		internal const string RegStringSearchBoxY										= "SearchBoxY";
		internal const string RegStringSearchBoxWidth								= "SearchBoxWidth";
		internal const string RegStringSearchBoxHeight							= "SearchBoxHeight";

		/// <summary>
		/// The component library window stores both floating bounds and a dock state. The dock key
		/// decides which of them applies.
		/// </summary>
		internal const string RegStringComponentLibraryX		= "ComponentLibraryX";
		internal const string RegStringComponentLibraryY		= "ComponentLibraryY";
		internal const string RegStringComponentLibraryWidth	= "ComponentLibraryWidth";
		internal const string RegStringComponentLibraryHeight	= "ComponentLibraryHeight";
		internal const string RegStringComponentLibraryTopMost	= "ComponentLibraryTopMost";
		internal const string RegStringComponentLibraryDock		= "ComponentLibraryDock";
		internal const string RegStringComponentLibrarySymbolSize = "ComponentLibrarySymbolSize";
		internal const string RegStringProjectTreeX				= "ProjectTreeX";
		internal const string RegStringProjectTreeY				= "ProjectTreeY";
		internal const string RegStringProjectTreeWidth			= "ProjectTreeWidth";
		internal const string RegStringProjectTreeHeight		= "ProjectTreeHeight";
		internal const string RegStringProjectTreeDock			= "ProjectTreeDock";
		/// <summary>
		/// The dock widths and active tab indices are kept per side. A stored tab index can exceed
		/// the number of tabs now present, so the code that reads it has to bound it.
		/// </summary>
		internal const string RegStringLeftDockWidth			= "LeftDockWidth";
		internal const string RegStringRightDockWidth			= "RightDockWidth";
		internal const string RegStringLeftDockActiveTab		= "LeftDockActiveTab";
		internal const string RegStringRightDockActiveTab		= "RightDockActiveTab";

		internal const string RegStringAutoInsertTypeString			= "AutoInsertTypeString";
		internal const string RegStringReverseMouseWheelDirection	= "ReverseMouseWheelDirection";
		internal const string RegStringIgnoreLinkLabelCase			= "IgnoreLinkLabelCase";
		internal const string RegStringAutoInsertFontSize			= "AutoInsertFontSize";
		internal const string RegStringAutoInsertMaxCount			= "AutoInsertMaxCount";
		internal const string RegStringInsertFluidDrawSymbolInsteadOfCatalogSymbol = "InsertFluidDrawSymbolInsteadOfCatalogSymbol";
		internal const string RegStringAutoInsertAttribute			= "AutoInsertAttribute";
		internal const string RegStringProductSubSet				= "ProductSubSet";
		/// <summary>
		/// Printer margins are stored as four separate keys. The unit is fixed by the code that
		/// reads and writes them.
		/// </summary>
		internal const string RegStringPrinterMarginLeft			= "PrinterMarginLeft";
		internal const string RegStringPrinterMarginTop				= "PrinterMarginTop";
		internal const string RegStringPrinterMarginRight			= "PrinterMarginRight";
		internal const string RegStringPrinterMarginBottom			= "PrinterMarginBottom";
		/// <summary>
		/// Parts list export header, quotation and delimiter together define the text export
		/// format. Changing one alone changes how other programs parse the export.
		/// </summary>
		internal const string RegStringPartsListExportHeader		= "PartsListExportHeader";
		internal const string RegStringPartsListExportQuotation		= "PartsListExportQuotation";
		internal const string RegStringPartsListExportDelimiter		= "PartsListExportDelimiter";
		internal const string RegStringShowDimensionUnit			= "ShowDimensionUnit";
		internal const string RegStringAutoDimensioning				= "AutoDimensioning";
		internal const string RegStringDimensionUnit				= "DimensionUnit";
		internal const string RegStringDimensionDecimals			= "DimensionDecimals";
		internal const string RegStringDimensionDefaultLayer		= "DimensionDefaultLayer";
		internal const string RegStringDimensionFontSize			= "DimensionFontSize";
		internal const string RegStringDimensionScale				= "DimensionScale";
		internal const string RegStringStrictConnections			= "StrictConnections";
		internal const string RegStringEnableAutoConnect			= "EnableAutoConnect";
		/// <summary>
		/// Auto-connect keeps a horizontal and a vertical setting for each domain: pneumatic,
		/// electric, hydraulic, digital and GRAFCET. A new domain needs both keys.
		/// </summary>
		internal const string RegStringAutoConnectPneumaticHorizontal= "AutoConnectPneumaticHorizontal";
		internal const string RegStringAutoConnectPneumaticVertical	= "AutoConnectPneumaticVertical";
		internal const string RegStringAutoConnectElectricHorizontal= "AutoConnectElectricHorizontal";
		internal const string RegStringAutoConnectElectricVertical	= "AutoConnectElectricVertical";
		internal const string RegStringAutoConnectHydraulicHorizontal= "AutoConnectHydraulicHorizontal";
		internal const string RegStringAutoConnectHydraulicVertical	= "AutoConnectHydraulicVertical";
		internal const string RegStringAutoConnectDigitalHorizontal	= "AutoConnectDigitalHorizontal";
		internal const string RegStringAutoConnectDigitalVertical	 = "AutoConnectDigitalVertical";
		internal const string RegStringAutoConnectGrafcetHorizontal = "AutoConnectGrafcetHorizontal";
		internal const string RegStringAutoConnectGrafcetVertical = "AutoConnectGrafcetVertical";
		/// <summary>
		/// The font size keys are independent per object and list type. There is no shared fallback
		/// key.
		/// </summary>
		internal const string RegStringComponentIDFontSize			= "ComponentIDFontSize";
		internal const string RegStringLineIDFontSize				= "LineIDFontSize";
		internal const string RegStringConnectorIDFontSize			= "ConnectorIDFontSize";
		internal const string RegStringTerminalIDFontSize			= "TerminalIDFontSize";
		internal const string RegStringDefaultTextFontSize			= "DefaultTextFontSize";
		internal const string RegStringCrossReferenceFontSize		= "CrossReferenceFontSize";
		internal const string RegStringPartsListFontSize			= "PartsListFontSize";
		internal const string RegStringTerminalAssignmentDiagFontSize = "TerminalAssignmentDiagFontSize";
		internal const string RegStringCableMapFontSize				= "CableMapFontSize";
		internal const string RegStringCableListFontSize			= "CableListFontSize";
		internal const string RegStringTubeListFontSize				= "TubeListFontSize";
		internal const string RegStringWiringListFontSize			= "WiringListFontSize";
		internal const string RegStringContactImageFontSize			= "ContactImageFontSize";

		internal const string RegStringEnableBackgroundCheck		= "EnableBackgroundCheck";
		/// <summary>
		/// FileName, Folder, Project, Window, Layer, File and similar short names are used as value
		/// or subkey names inside larger structures, such as history entries. They are not
		/// top-level options, so their meaning depends on where they are written.
		/// </summary>
		internal const string RegStringFileName						= "FileName";
		internal const string RegStringFolder						= "Folder";

		internal const string RegStringSelectedTab					= "SelectedTab";
		internal const string RegStringShowAllSymbols				= "ShowAllSymbols";

		internal const string RegStringProject						= "Project";
		internal const string RegStringWindow						= "Window";
		internal const string RegStringLayer						= "Layer";
		internal const string RegStringServerPath					= "ServerPath";
		internal const string RegStringLogFile						= "LogFile";
		internal const string RegStringFile							= "File";
		internal const string RegStringZoomKey						= "ZoomKey";
		internal const string RegStringCreateSymbolFolder			= "CreateSymbolFolder";
		internal const string RegStringEnableDefineConnectors		= "EnableDefineConnectors";

		internal const string RegStringShowInternalConnectorDesignation = "ShowInternalConnectorDesignation";

		/// <summary>
		/// Unlike every other key, the stored text keeps the "RegString" prefix. Existing settings
		/// are saved under exactly that spelling, so dropping the prefix would lose them.
		/// </summary>
		internal const string RegStringVerifyFileWrite = "RegStringVerifyFileWrite";

		/// <summary>
		/// This is a registry path relative to a hive chosen by the caller, written as a verbatim
		/// string so each backslash stays single.
		/// </summary>
		internal const string RegKeyProxyCredentials = @"Software\Zallevia\Register";
		internal const string RegStringOpenFilesMaximized = @"OpenFilesMaximized";
		/// <summary>
		/// This is the same kind of relative path, written with escaped backslashes. Both forms
		/// produce single backslashes in the actual key name.
		/// </summary>
		internal const string RegKeyOnlineActivation = "SOFTWARE\\Zallevia AG & Co. KG\\FLUIDDRAWP6";
		/// <summary>
		/// These subkey names are appended under a settings key. Expanded and Hidden contain a
		/// backslash, so they address a second level below "Folders".
		/// </summary>
		internal const string SubKeyTab		= "Tab";
		internal const string SubKeyDb		= "Db";
		internal const string SubKeyTrans	= "Trans";
		internal const string SubKeyExpanded = "Folders\\Expanded";
		internal const string SubKeyHidden	 = "Folders\\Hidden";

		/// <summary>
		/// The base update endpoint without a query. The templates below add the query to the same
		/// script path, so a change of host or path must be made in all of them.
		/// </summary>
		internal const string ASUpdateCGIURL = @"https://www.vendor.example/www/cgi/fluiddraw/update6/get_fluiddraw6_update_info.pl";

		private bool mShowComplibWindow = true;

		/// <summary>
		/// The version history endpoint is separate from the update script.
		/// </summary>
		internal const string ASUpdateHistoryURL = @"https://www.vendor.example/www/cgi/get_version_history.pl";

		/// <summary>
		/// These are arguments passed to the Windows Installer. {0} receives the package path and
		/// is wrapped in quotes so a path with spaces stays one argument. Since this goes through
		/// String.Format, any literal brace added later must be doubled.
		/// </summary>
		internal const string CallMSIUpdate = @"/i ""{0}"" /qb REINSTALL=ALL REINSTALLMODE=vamus LAUNCH=1";

		/// <summary>
		/// This is a raw timer value, unsigned. Comparisons with signed values need an explicit
		/// cast.
		/// </summary>
		internal uint mSessionTimer;
		public bool mShowProjectWindowAfterInvalidation;
		private bool mClosing;

		/// <summary>
		/// URL of the config file on the server, depending on the app type
		/// </summary>
		internal const string ASUpdateURLTemplateHU = @"https://www.vendor.example/www/cgi/fluiddraw/update6/get_fluiddraw6_update_info.pl?lang=%LANG%&prod=H&version={0}.{1}.{2}.{3}&ct=%CT%&hc=%HC%&pi=%PI%&timestamp={4}";
		internal const string ASUpdateURLTemplate = @"https://www.vendor.example/www/cgi/fluiddraw/update6/get_fluiddraw6_update_info.pl?lang=%LANG%&prod=P&inc=1&version={0}.{1}.{2}.{3}&ct=%CT%&hc=%HC%&pi=%PI%&lic=%LIC%&timestamp={4}";

		/// <summary>
		/// Format string for the return value
		/// </summary>
		internal const string ASUpdateReturnTemplate = "{0}[\r\n]{1}[\r\n]{2}[\r\n]{3}[\r\n]{4}[\r\n]{5}[\r\n]{6}[\r\n]{7}[\r\n]{8}[\r\n]{9}";

		/// <summary>
		/// This caps the recent-files list. Entries past the tenth are not kept.
		/// </summary>
		internal const int MaxLRUItems = 10;
		/// <summary>
		/// This is the upper bound on files passed in from outside and queued for opening. More
		/// than 64 are not accepted into the list.
		/// </summary>
		internal const int MaxOpenPassedFilesItems = 64;

		/// <summary>
		/// The size, in pixels, of menu tooltip previews.
		/// </summary>
		internal const int ToolTipMenuPreviewSize = 160;

		internal const double MatchNominalVoltage = 12.0;

		private bool mKeySupport;
		public GalriVia.FTKB mKnowledgeBase;

		public Dictionary<string, GalriVia.SymbolSpec> FTSymbolSpecs;

		/// <summary>
		/// Shared by reference with the domain tools. Whoever replaces it must also update the
		/// consumers that hold the old instance.
		/// </summary>
		public TelriBex.DomainToolsManager mDomainTools;

		private bool mSuppressFluidicDesignationAlert;
		private bool IsOptionsActive;
		private System.Windows.Forms.ToolStripMenuItem menueNewObjects2;
		private System.Windows.Forms.ToolStripMenuItem menueNewObjects3;
		private System.Windows.Forms.ToolStripMenuItem menueNewObjects4;
		private System.Windows.Forms.ToolStripMenuItem menueNewObjects5;
		private System.Windows.Forms.ToolStripMenuItem menueNewObjects6;
		private ToolStripMenuItem menueNewObjects7;
		private ToolStripMenuItem menueNewObjects8;
		private SymbolServiceDataDownloader.SymbolServiceDataDownloader ss_downloader;
		private GalriVia.XMLInOut.Profile CurrentCustomProfile;

        /// <summary>
        /// A HashSet, so each channel name can appear only once. Adding a duplicate does nothing.
        /// </summary>
        private System.Collections.Generic.HashSet<string> _selectedChannelName;

		private RenlaRix.RibbonAndStatusBar RibbonBar;

		public bool mClosedDueToError;
		public bool mShowHelpDialog;

		/// <summary>
		/// This stays null while no project is loaded. Anything reading it must handle that.
		/// </summary>
		private GalriVia.FTProject	mProject;
		#region <<<<<<<<<<  private  >>>>>>>>>>
		/// <summary>
		/// This holds a command to run later. It is null or empty when nothing is pending.
		/// </summary>
		private string		mDelayExecute;

		private TortaTro.AlroVor	mAlroVor;

		/// <summary>
		/// Threads to start the updates in
		/// </summary>
		private GalriVia.UpdateThread mUpdateThread;
		/// <summary>
		/// The OPC server start runs on its own worker so the UI thread does not wait for it.
		/// </summary>
		private BackgroundWorker mWorkerOPCStart;
		private GalriVia.UpdateThread mBackgroundUpdateThread;
		private GalriVia.FTTimerHandle mTimerHandle1;
		private GalriVia.FTTimerHandle mTimerHandle2;
		private GalriVia.FTTimerHandle mTimerHandle3;
		private GalriVia.FTTimerHandle mTimerHandle4;
		private GalriVia.FTTimerHandle mTimerHandle5;
#if OTHER_VERSION // left out: fields of another version's types (no twin in this model)
		private UpdateProgressInfo mUpdateProgressInfo;
		private UpdateProgressToolWnd mUpdateProgressWnd;
#endif
		/// <summary>
		/// The progress value is a long. Writes from a worker thread and reads on the UI thread are
		/// not atomic on a 32-bit process unless they are synchronised.
		/// </summary>
		private long mProgressPct;
		private const bool CRASH_TEST = false;

		private bool mDragObjViaDoubleClick;
		private bool mCloseProfile;
		#endregion

#if OTHER_VERSION // left out: fields of another version's types (no twin in this model)
		public AppEvents Event;
		public GlobalSettings Globals;
		public HelpManager Help;
#endif
		/// <summary>
		/// These are counters, not flags. A value above zero means initialisation has run at least
		/// once.
		/// </summary>
		public int CommandInitialized = 0;
		public int InsertionInitialised = 0;
		public bool ExternalCommandInitialized;
		public bool RepairModeActive = false;
		public bool mShowRepairButton = true;
		/// <summary>
		/// RepairModeToChange and mRepairModeChanged record a pending switch of repair mode,
		/// separate from the current state in RepairModeActive.
		/// </summary>
		public bool RepairModeToChange = false;
		public bool mRepairModeEnabled;
		public bool mRepairModeChanged;
#if OTHER_VERSION // left out: fields of another version's types (no twin in this model)
		/// <summary>
		/// Created together with the form, so it is never null after construction, unlike most
		/// fields here.
		/// </summary>
		public SymbolLibraryLoader SymbolLoadLib = new SymbolLibraryLoader();
#endif
		public bool mhandShape = false;
		public bool mStrgKey = false;
		public bool mAltKey = false;
		private bool mShiftKey = false;
		public bool mNoObjInsert = false;
		public bool mPrefetchSessionRunning = false;
		private bool mBadGraphicCard = false;
		private bool mStartWithDidactics;
		private ToolStrip[] ToolWindowsChecked;
#if OTHER_VERSION // left out: fields of another version's types (no twin in this model)
		public MainFrame.PageSetupPresets PageSetupDlgPresets;
		public MainFrame.PrintDialogPresets PrintDlgPresets;
#endif
		public ManageDataBase.PrintPresets PrintPresetsObjectLists = new ManageDataBase.PrintPresets();
		public MainFrame.WindowLayout Windows;
		public string[] CmdParam;
		private bool mClosingError;
		private bool mClosingInProgress;
		/// <summary>
		/// This is the index, of the ribbonTab that would be active depending on the current active main window
		/// </summary>
		private int iDefaultRibbonPage = -1;
		/// <summary>
		/// Each long task has its own BackgroundWorker, because one worker cannot run two jobs at
		/// once. Calling RunWorkerAsync while it is busy throws InvalidOperationException.
		/// </summary>
		private BackgroundWorker CheckUpdateWorker;
		private BackgroundWorker OpenCircuitBackgroundWorker;
		private BackgroundWorker BWOpenWindows;
		private BackgroundWorker BWClearAll;
		private BackgroundWorker BWInvalid;
		private BackgroundWorker BWClose;
		/// <summary>
		/// A hash of the item being highlighted, used to tell whether the highlight target changed.
		/// </summary>
		private ulong mProjectHighlightHash;
		/// <summary>
		/// These are the delay, duration and fade lengths of the project highlight, in the units of
		/// the timer that drives it. The step, counter, start and end fields below track one
		/// running highlight.
		/// </summary>
		private const int ProjectHighlightDelay = 300;
		private const int ProjectHighlightDuration = 600;
		private const int ProjectHighlightFade = 600;
		private int mProjectHighlightStep;
		private int mProjectHighlightCount;
		private bool mProjectHighlightActive;
		private long mProjectHighlightStart;
		private long mProjectHighlightEnd;
#if OTHER_VERSION // left out: fields of another version's types (no twin in this model)
		private Softing._c301_ opcDA;
		public GalriVia.AdoDb.PathList[] HistoryList;
		private GalriVia.AdoDb.PathList[] FolderHistoryList;
#endif
		private RuleHandler rlaBuildInHandler;
		private MainFrame.RLA RlaBackground;
#if OTHER_VERSION // left out: fields of another version's types (no twin in this model)
		private GalriVia.ContentPropertyManager.ExportLocation LastDescriptionExportLocation;
#endif
		/// <summary>
		/// This switches the rule handler between background and inline mode at compile time. See
		/// the note on DEBUG_OPEN_BACKGROUND.
		/// </summary>
		private const bool USE_RLABACKGROUND = true;
		private BackgroundWorker OpenCircuitBackgroundWorkerSingle;
		/// <summary>
		/// This is the only worker here that is created at construction. The others are null until
		/// assigned.
		/// </summary>
		private BackgroundWorker DXFImportBackgroundWorker = new BackgroundWorker();
		private System.Drawing.Bitmap mDragImage;
		private System.Drawing.Point mDragImagePos;
		/// <summary>
		/// The lock object for mDragImage and mDragImagePos, which are read and written from more
		/// than one path. It must be assigned before the first lock statement, because locking on
		/// null throws ArgumentNullException.
		/// </summary>
		private object mDragImageLock;
		internal bool checkNoResponse = false;
		private string FileToLoad;
		private bool mHistoryLoaded;
		private bool HistoryOpenLoadTooltipColor = true;
		private List<string> HistoryFileFilters = new List<string>();
		private bool mHistoryFilterChanged;
		private int mProjectHighlightCtr;
		private long mProjectHighlightTime;
		private GalriVia.FTCircuit CurrentCircuitToDemo;
		public bool ExecuteStepAndStop = false;
		private string[] files;
		private int ProfileOverwrite;
		private bool CalledFromDragAndDrop = false;
		private bool OpenedWithCustomExtention;
		private bool mStartWithSubsystem;
		private BackgroundWorker OpenCircuitBackgroundWorkerMultiple;
		private GalriVia.FTProject mProjectToOpen;
		private BackgroundWorker CreateCOMMarketplaceToken;
		private System.Windows.Forms.ToolTip mHistoryToolTip;
		/// <summary>
		/// Page numbers in the document overview start at 1.
		/// </summary>
		private int DocumentOverview_CurrentPage = 1;
		private int pageCount;
#if OTHER_VERSION // left out: fields of another version's types (no twin in this model)
		private List<GalriVia.FTCircuit.CircuitMessage> mCircuitMessages;
		private CommandList commands;
#endif
		private GalriVia.FTCircuit mFTCircuitToUpload;
		private ValdeVan.Common.Controls.CancellableProgressDialog mProgressDialog;
		/// <summary>
		/// A CancellationToken is a struct. Its default value can never be cancelled until a real
		/// token from a source is assigned.
		/// </summary>
		private System.Threading.CancellationToken mCancellationToken;
		public int OpenedFiles;
		public int ActivatedFiles;
		private System.Windows.Forms.DataGridViewRow[] mSelectedRows;
		private BackgroundWorker mProfileWorker;
		private bool mSuppressRibbonUpdate;
		private int SelectedPageGlobel;
		private System.Windows.Forms.ToolStripComboBox mLayerComboBox;
		private bool OpenCircuitHidden;
		private RenlaRix.RibbonAndStatusBarCustomizationForm mRibbonCustomizationForm;
		private System.Threading.Thread mBrowserThread;
		private BrowserWindow.ChromiumWnd mBrowserWindow;
		private bool BrowserControlCallByTimer = false;
#if OTHER_VERSION // left out: fields of another version's types (no twin in this model)
		private FunctionDiagramGUI.FunctionDiagramEditor mFunctionDiagram;
#endif
		public GalriVia.FTUnitLength mStandardUnit;
		public bool mEnableFunctionNodeInsertion;
		public bool mEnableConnectLines;
		public bool mFirstDocumentOpen;
		public bool mWriteProtection;
		private bool mTriConBitmapsLoaded;
		private Dictionary<GalriVia.FTComponent.ComponentGraphics.TriConStyle, System.Drawing.Bitmap> tri_con_bitmaps_norm;
		private Dictionary<GalriVia.FTComponent.ComponentGraphics.TriConStyle, System.Drawing.Bitmap> tri_con_bitmaps_sel;
		/// <summary>
		/// The MSMQ path of a private queue on the local machine, where "." stands for this
		/// computer. The queue must exist, or be created, before a MessageQueue bound to it can
		/// send or receive.
		/// </summary>
		private const string MessageQueuePath = ".\\private$\\FLUIDDRAW";
		private System.Messaging.MessageQueue mMessageQueue;
		public bool mIsShuttingOff = false;
		/// <summary>
		/// The designer-managed container. Disposing the form disposes the components registered in
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Menue  Controls
		private System.Windows.Forms.OpenFileDialog openFileDialog;

		private System.Windows.Forms.ToolStripMenuItem MenuItemFile;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorFile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSaveFile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSaveFileAs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPrintFile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPagePreview;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem MenuItemQuit;
		private System.Windows.Forms.ToolStripMenuItem MenuItemEdit;
		private System.Windows.Forms.ToolStripMenuItem MenuItemUndo;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRedo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCut;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCopy;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSelectAll;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTools;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCustomize;
		private System.Windows.Forms.ToolStripMenuItem MenuItemOptions;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProfiles;
		private System.Windows.Forms.ToolStripMenuItem MenuItemNewProfile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSaveProfileAs;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLoadProfile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemEditProfile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemActivateProfileConfigurationMode;
		private System.Windows.Forms.ToolStripMenuItem MenuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem MenuItemHelpContents;
		private System.Windows.Forms.ToolStripMenuItem MenuItemVideoTutorials;
		private System.Windows.Forms.ToolStripMenuItem MenuItemHelpIndex;
		private System.Windows.Forms.ToolStripMenuItem MenuItemHelpSearch;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorHelp;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAbout;
		public System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelInfo1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelInfo2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSimulation;
		private System.Windows.Forms.ToolStripMenuItem MenuItemWindow;
		private System.Windows.Forms.ToolStripMenuItem MenuItemNewWindow;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSimStart;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSimStop;
		private System.Windows.Forms.ToolStripButton ToolStripButtonNew;
		private System.Windows.Forms.ToolStripButton ToolStripButtonOpen;
		private System.Windows.Forms.ToolStripButton ToolStripButtonSave;
		private System.Windows.Forms.ToolStripButton ToolStripButtonPrint;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton ToolStripButtonCopy;
		private System.Windows.Forms.ToolStripButton ToolStripButtonPaste;
		private System.Windows.Forms.ToolStripButton ToolStripButtonZoomIn;
		private System.Windows.Forms.ToolStripButton ToolStripButtonZoomOut;
		private System.Windows.Forms.ToolStripButton ToolStripButtonStop;
		private System.Windows.Forms.ToolStripButton ToolStripButtonExecute;
		private System.Windows.Forms.ToolStripButton ToolStripButtonPause;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripButton ToolStripButtonHelp;
		private System.Windows.Forms.ToolStrip toolStripFileEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripSplitButton ToolStripSplitButtonUndo;
		private System.Windows.Forms.ToolStripSplitButton ToolStripSplitButtonRedo;
		private System.Windows.Forms.ToolStripButton ToolStripButtonCut;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSimPause;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSimReset;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripButton ToolStripButtonStateChange;
		private System.Windows.Forms.ToolStripButton ToolStripButtonRewind;
		private System.Windows.Forms.ToolStripButton ToolStripButtonForward;
		private System.Windows.Forms.ToolStripButton ToolStripButtonStep;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;

		private System.Windows.Forms.ToolStripButton ToolStripButtonAlignRight;
		private System.Windows.Forms.ToolStripButton ToolStripButtonAlignLeft;
		private System.Windows.Forms.ToolStripButton ToolStripButtonAlignHCenter;
		private System.Windows.Forms.ToolStripButton ToolStripButtonAlignTop;
		private System.Windows.Forms.ToolStripButton ToolStripButtonAlignVCenter;
		private System.Windows.Forms.ToolStripButton ToolStripButtonAlignBottom;
		private System.Windows.Forms.ToolStrip toolStripAlignTransform;
		private System.Windows.Forms.ToolStripButton ToolStripButtonGroup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAlign1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAlign2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAlign3;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabControl tabControl1;
		public System.Windows.Forms.Panel panelDocuments;
		private System.Windows.Forms.Button buttonClosePanel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDelete;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProject;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProjectAddPage;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProjectRemovePage;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProjectProps;
		private System.Windows.Forms.ToolStripMenuItem MenuItemView;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewProject;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewToolbars;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewStatusBar;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCircuitProps;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCircuitSize;
		private System.Windows.Forms.ToolStripButton ToolStripButtonLastView;
		private System.Windows.Forms.ToolStripButton ToolStripButtonFitToWindow;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorView;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorGroup;
		private System.Windows.Forms.ToolStripMenuItem MenuItemGroup;
		private System.Windows.Forms.ToolStripMenuItem MenuItemUngroup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAlign;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAlign;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAlignLeft;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAlignHCenter;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAlignRight;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAlignV;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAlignTop;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAlignVCenter;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAlignBottom;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTransform;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProperties;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorTransform1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorTransform2;
		private System.Windows.Forms.ToolStripButton ToolStripButtonHMirror;
		private System.Windows.Forms.ToolStripButton ToolStripButtonVMirror;
		private System.Windows.Forms.ToolStripButton ToolStripButtonRotate;
		private System.Windows.Forms.ToolStripButton ToolStripButtonEnableRotate;
		private System.Windows.Forms.ToolStripButton ToolStripButtonEnableScale;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorTransform3;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewPartsList;
		private System.Windows.Forms.PrintPreviewDialog printPreview;
		private System.Drawing.Printing.PrintDocument printDocument;
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPageSetup;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewNoZoom;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewZoomIn;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewZoomOut;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewFitToWindow;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewPreviousView;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorZoom;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPaperSize;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPaperSizeA0;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPaperSizeA1;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPaperSizeA2;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPaperSizeA3;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPaperSizeA4;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPaperSizeUser;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPartsListProps;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorPartsList;
		private System.Windows.Forms.ToolStripMenuItem MenuItemExportPartsList;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRotate;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRotate90;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRotate180;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRotate270;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.ToolStrip toolStripView;
		private System.Windows.Forms.ToolStripButton ToolStripButtonViewProject;
		private System.Windows.Forms.ToolStrip toolStripHelp;
		private System.Windows.Forms.ToolStrip toolStripDraw;
		private System.Windows.Forms.ToolStrip toolStripSimulate;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewCompLib;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorWindow;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCascadeWindows;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTileHorizontal;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTileVertical;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertObjects;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertFromCatalogue;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertFromFile;
		public System.Windows.Forms.Panel panelPageDivider;
		private System.Windows.Forms.Button buttonPageDivider;
		private System.Windows.Forms.ToolStrip toolStripPenBrush;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorPen1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorPen2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorPen3;
		private System.Windows.Forms.ToolStripButton ToolStripButtonLineAttributes;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorCheck1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorCheck2;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCheckDrawing;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCircuitLanguage;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCircuitDrawingLayers;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCircuitDrawingFrame;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorImport;
		private System.Windows.Forms.ToolStripMenuItem MenuItemImportDXF;
		private System.Windows.Forms.ToolStripMenuItem MenuItemExportCircuit;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDraw;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawLine;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawConductionLine;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDraw;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawRectangle;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawCircle;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawEllipse;
		private System.Windows.Forms.ToolStrip toolStripDrawing;
		private System.Windows.Forms.ToolStripButton ToolStripButtonSelect;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawLine;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawRectangle;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawCircle;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawEllipse;
		private System.Windows.Forms.ToolStrip toolStripLineAttributes;
		private System.Windows.Forms.ToolStripDropDownButton toolStripPenStyle;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPenStyleSolid;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPenStyleDash;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPenStyleDot;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPenStyleDashDot;
		private System.Windows.Forms.ToolStripDropDownButton toolStripPenWidth;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPenWidthDefault;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorPen;
		private System.Windows.Forms.ToolStripDropDownButton toolStripPenColor;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorZoomButtons;
		private System.Windows.Forms.ToolStripButton ToolStripButtonNoZoom;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewCircuitDiagram;
		private System.Windows.Forms.ToolStripDropDownButton toolStripLineEnd;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEndNone;
		private System.Windows.Forms.ToolStripDropDownButton toolStripLineStart;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineStart1;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineStart2;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineStart3;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineStart4;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineStart5;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineStart6;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineStart7;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineStart8;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineStart9;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd1;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd2;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd3;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd4;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd5;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd6;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd7;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd8;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd9;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLineEnd10;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorEditMode1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorEditMode2;
		private System.Windows.Forms.ToolStripButton toolStripButtonEditMode;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDrawText;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawText;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawImage;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawText;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawImage;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorOptions;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRestoreDefaults;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLanguage;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorCheck;
		private System.Windows.Forms.ToolStripButton ToolStripButtonCheck;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorViewOptions;
		private System.Windows.Forms.ToolStripMenuItem MenuItemShowPageBorders;
		private System.Windows.Forms.ToolStripMenuItem MenuItemShowGrid;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorGrid1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorGrid2;
		private System.Windows.Forms.ToolStripButton ToolStripButtonViewGrid;
		private System.Windows.Forms.ToolStripButton ToolStripButtonViewPageBorders;
		private System.Windows.Forms.ToolStripMenuItem MenuItemFindProduct;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAddLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRemoveActiveLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemNewLibrary;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRenameActiveLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemEditLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSaveLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSortLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAddExistingSymbolFolder;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.ToolStripButton ToolStripButtonZoomRect;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewZoomRect;
		private System.Windows.Forms.ToolStripMenuItem MenuItemMirror;
		private System.Windows.Forms.ToolStripMenuItem MenuItemMirrorHorizontally;
		private System.Windows.Forms.ToolStripMenuItem MenuItemMirrorVertically;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTransformOptions;
		private System.Windows.Forms.ToolStripMenuItem MenuItemEnableScale;
		private System.Windows.Forms.ToolStripMenuItem MenuItemEnableRotate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorLayer1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorLayer2;
		public System.Windows.Forms.ToolStripComboBox toolStripComboBoxLayer;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLayers;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorLayer3;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLayerSettings;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorLayer4;
		private System.Windows.Forms.ToolStrip toolStripDimension;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDimH;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDimV;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDimD;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDimA;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDimF;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDimension;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDimension;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDimH;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDimV;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDimD;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDimA;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDimF;
		private System.Windows.Forms.ToolStrip toolStripSnap;
		private System.Windows.Forms.ToolStripButton toolStripButtonSnapGrid;
		private System.Windows.Forms.ToolStripButton toolStripButtonSnapEndPoint;
		private System.Windows.Forms.ToolStripButton toolStripButtonSnapCenter;
		private System.Windows.Forms.ToolStripButton toolStripButtonSnapMidPoint;
		private System.Windows.Forms.ToolStripButton toolStripButtonSnapIntersection;
		private System.Windows.Forms.ToolStripButton toolStripButtonSnapConnector;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawPartsList;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawFlexList;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorPolyLine;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawPolyLine;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawPolyLine;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLicense;
		private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonCodeMeter;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCodeMeterInfo;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCodeMeterUpdate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorCodeMeter;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawTerm;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawSingleTerminal;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawMultipleTerminals;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorTerminals;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawTerms;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorLists;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawPartsList;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawContactImage;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorTerminalDiagram;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawTerminalAssignmentDiagram;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawListOrTable;
		private System.Windows.Forms.ToolStripMenuItem MenuItemShowRulers;
		private System.Windows.Forms.ToolStripMenuItem MenuItemShowPageDividers;
		private System.Windows.Forms.ToolStripButton ToolStripButtonViewRulers;
		private System.Windows.Forms.ToolStripButton ToolStripButtonViewPageDividers;
		private System.Windows.Forms.ToolStripMenuItem MenuItemShowConnectorSnap;
		private System.Windows.Forms.ToolStripMenuItem MenuItemShowComponentTooltip;
		public System.Windows.Forms.ToolStripButton ToolStripButtonShowProjectWindow;
		public System.Windows.Forms.ToolStripButton ToolStripButtonShowCompLibWindow;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTranslationTable;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCustomDatabase;
		private System.Windows.Forms.ToolStripMenuItem MenuItemEditPolyline;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProtectConnectorTexts;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageCrossReferences;
		private System.Windows.Forms.ToolStripButton ToolStripButtonEditPolyLine;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDisplaySwitchingElementsTable;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorCable;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawCable;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawCable;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelProgress;

		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawCableList;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawTubeList;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorInsert;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertFromCustomDB;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawCableMap;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorCableMap;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDisplay;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonDisplay;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorConnectorDescriptions;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDisplayConnectorDescriptions;
		
		private System.Windows.Forms.ToolStripMenuItem MenuItemDisplayConnectorDescriptionsAll;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDisplayConnectorDescriptionsIndividual;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDisplayConnectorDescriptionsNone;
		private System.Windows.Forms.ToolStripMenuItem MenuItemOpen;
		private System.Windows.Forms.ToolStripMenuItem MenuItemOpenFile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemOpenProject;
		private System.Windows.Forms.ToolStripMenuItem MenuItemOpenRecent;
		private System.Windows.Forms.ToolStripMenuItem MenuItemNew;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProjectNew;
		private System.Windows.Forms.ToolStripMenuItem MenuItemNewPage;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCloseFile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCloseProject;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSaveAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorSave;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRecentFiles;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRecentProjects;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorProjectFiles;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAddFile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRemoveFile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAddFolder;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorComponentLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSaveProjectAsComponentLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSaveAsTemplate;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDisplayTerminalDirections;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTerminalDirectionsAll;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTerminalDirectionsIndividual;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTerminalDirectionsNone;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageTerminals;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageCables;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageFixedPosNo;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCheckForUpdates;
		private System.Windows.Forms.ToolStripMenuItem MenuItemVersionHistory;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripButton ToolStripButtonConnectAutomatically;
		private System.Windows.Forms.ToolStripMenuItem MenuItemConnectAutomatically;
		private System.Windows.Forms.ToolStripMenuItem MenuItemConnectContacts;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawWiringList;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCreateCrossReference;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDisconnectContacts;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTutorial;
		private System.Windows.Forms.ToolStripMenuItem MenuItemComponentLibrary;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidacticsMaterial;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPresentation;
		private System.Windows.Forms.ToolStripMenuItem MenuItemExtPresentation;
		private System.Windows.Forms.ToolStripMenuItem MenuItemExpertMode;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDidactics;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics1;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics2;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics3;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics4;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics5;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics6;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics7;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics8;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics9;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics10;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDidactics11;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorSampleCircuits;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSampleCircuits;
		private System.Windows.Forms.ToolStripMenuItem MenuItemComponentDescription;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorGrafcet1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorGrafcet2;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewGrafcet;
		private System.Windows.Forms.ToolStripMenuItem MenuItemGrafcetDesignationIfAvailable;
		private System.Windows.Forms.ToolStripMenuItem MenuItemGrafcetAlwaysFormula;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorRenumber;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRenumberDesignations;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRenumberProjectPages;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRenumberPageDesignations;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorObjectBrowser;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewWindows;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorToolWindows;
		public System.Windows.Forms.ToolStripButton ToolStripButtonShowObjectBrowser;
		public System.Windows.Forms.ToolStripButton ToolStripButtonShowOverview;
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewObjectBrowser;
		private System.Windows.Forms.ToolStrip toolStripLayer;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxProfiles;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawStaticTable;
		private System.Windows.Forms.ToolStripButton ToolStripButtonDrawStaticTable;
		private System.Windows.Forms.ToolStrip toolStripDiagnosis;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxFailureConfig;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDiagnosis1;
		private System.Windows.Forms.ToolStripButton ToolStripButtonVoltageMeter;
		private System.Windows.Forms.ToolStripButton ToolStripButtonCurrentMeter;
		private System.Windows.Forms.ToolStripButton ToolStripButtonPressureMeter;
		private System.Windows.Forms.ToolStripButton ToolStripButtonFlowMeter;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDiagnosis2;
		private System.Windows.Forms.ToolStripButton toolStripButtonRepair;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDiagnosis;
		private System.Windows.Forms.ToolStripMenuItem MenuItemShowDiagnosisToolStrip;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorMeters;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertVirtualVoltageMeter;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertVirtualCurrentMeter;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertVirtualPressureMeter;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertVirtualFlowMeter;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorRepair;
		private System.Windows.Forms.ToolStripMenuItem MenuItemActivateRepairMode;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorFailureConfig;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageFailureConfig;
		private System.Windows.Forms.ToolStripMenuItem MenuItemFailureConfigurations;
		private System.Windows.Forms.ToolStripButton ToolStripButtonUniversalMeter;

		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertVirtualUniversalMeter;
		private System.Windows.Forms.ToolStripLabel toolStripLabelFailureConfig;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorOPC1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorOPC2;
  
		private System.Windows.Forms.ToolStripMenuItem MenuItemOPC;
		private System.Windows.Forms.ToolStripMenuItem MenuItemOPCEnableServer;
		private System.Windows.Forms.ToolStripMenuItem MenuItemOPCSettings;
		private System.Windows.Forms.ToolStripButton ToolStripButtonOPC;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageTerminalAssignments;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageVirtualObjects;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageProjectTemplates;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorManage1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorManage2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorManage3;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageLicenses;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLicenseInfo;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCustomizeRibbon;
		#endregion

		#region  RenlaRix Strings
		/// <summary>
		/// Each constant is the name of a ribbon element and must match the name used in the ribbon
		/// definition exactly, including spelling quirks such as "Projekt", "Elektric", "Aligment",
		/// "Cabel", "Mulitple" and "Formular". Correcting the spelling here alone breaks the
		/// lookup.
		/// </summary>
		private const string ribbonPageGroupClose = "ribbonPageGroupClose";
		private const string ribbonPageGroupSettings = "ribbonPageGroupSettings";
		private const string ribbonPageGroupOptions = "ribbonPageGroupOptions";
		private const string ribbonPageGroupProfiles = "ribbonPageGroupProfiles";
		private const string ribbonPageGroupVersion = "ribbonPageGroupVersion";
		private const string ribbonPageGroupHelp = "ribbonPageGroupHelp";
		private const string ribbonPageGroupLibraryAdd = "ribbonPageGroupLibraryAdd";
		private const string ribbonPageGroupLibraryActive = "ribbonPageGroupLibraryActive";
		private const string ribbonPageGroupLibraryDesignation = "ribbonPageGroupLibraryDesignation";
		private const string ribbonPageGroupPageDrawing = "ribbonPageGroupPageDrawing";
		private const string ribbonPageGroupPageManage = "ribbonPageGroupPageManage";
		private const string ribbonPageGroupViewOptions = "ribbonPageGroupViewOptions";
		private const string ribbonPageGroupViewWindows = "ribbonPageGroupViewWindows";
		private const string ribbonPageGroupProjectPages = "ribbonPageGroupProjectPages";
		private const string ribbonPageGroupProjektManage = "ribbonPageGroupProjektManage";
		private const string ribbonPageGroupViewHelpLine = "ribbonPageGroupViewHelpLine";
		private const string ribbonPageGroupViewConnectorDescription = "ribbonPageGroupViewConnectorDescription";
		private const string ribbonPageGroupViewTerminalDirection = "ribbonPageGroupViewTerminalDirection";
		private const string ribbonPageGroupViewGrafcetOptions = "ribbonPageGroupViewGrafcetOptions";
		private const string ribbonPageEditProperties = "ribbonPageEditProperties";
		private const string ribbonPageElectricalContact = "ribbonPageElectricalContact";
		private const string barCheckItemConnectConnectorsAutomatically = "barCheckItemConnectConnectorsAutomatically";
		private const string ribbonPageGroupSnap = "ribbonPageGroupSnap";
		private const string ribbonPageSelection = "ribbonPageSelection";
		private const string ribbonGroupSelectionGeneral = "ribbonGroupSelectionGeneral";
		private const string ribbonGroupSelectionTypes = "ribbonGroupSelectionTypes";
		private const string ribbonPageGroupPageProperties = "ribbonPageGroupPageProperties";
		private const string ribbonPageGroupProjectProperties = "ribbonPageGroupProjectProperties";
		private const string barCheckItemNewDesignationStandard = "barCheckItemNewDesignationStandard";
		private const string ribbonButtonInsertConnectionLine = "ribbonButtonInsertConnectionLine";
		private const string barButtonItemInsertPotential = "barButtonItemInsertPotential";
		private const string barButtonItemDefineConnector = "barButtonItemDefineConnector";
		private const string barButtonItemInsertTable = "barButtonItemInsertTable";
		private const string barButtonItemInsertReport = "barButtonItemInsertReport";
		private const string ribbonPageGroupPageNumbering = "ribbonPageGroupPageNumbering";
		private const string ribbonPageGroupProjectNumbering = "ribbonPageGroupProjectNumbering";
		private const string ribbonPageGroupInsertGeneral = "ribbonPageGroupInsertGeneral";
		private const string ribbonPageGroupInsertDrawing = "ribbonPageGroupInsertDrawing";
		private const string ribbonPageGroupInsertSymbol = "ribbonPageGroupInsertSymbol";
		private const string ribbonPageGroupInsertExtern = "ribbonPageGroupInsertExtern";
		private const string ribbonPageGroupInsertLink = "ribbonPageGroupInsertLink";
		private const string ribbonPageGroupInsertElektric = "ribbonPageGroupInsertElektric";
		private const string ribbonPageGroupInsertList = "ribbonPageGroupInsertList";
		private const string ribbonPageGroupClipboard = "ribbonPageGroupClipboard";
		private const string ribbonPageGroupSelection = "ribbonPageGroupSelection";
		private const string ribbonPageGroupGrouping = "ribbonPageGroupGrouping";
		private const string ribbonPageGroupRotate = "ribbonPageGroupRotate";
		private const string ribbonPageGroupMirror = "ribbonPageGroupMirror";
		private const string ribbonPageGroupAligment = "ribbonPageGroupAligment";
		private const string ribbonPageGroupZoom = "ribbonPageGroupZoom";
		private const string ribbonPageGroupDrawingLayers = "ribbonPageGroupDrawingLayers";
		private const string ribbonPageGroupDrawingLayersSelection = "ribbonPageGroupDrawingLayersSelection";
		private const string ribbonPageGroupFileFiles = "ribbonPageGroupFileFiles";
		private const string ribbonPageGroupFilePrint = "ribbonPageGroupFilePrint";
		private const string ribbonPageGroupFileImExport = "ribbonPageGroupFileImExport";
		private const string ribbonGroupExit = "ribbonGroupExit";
		private const string barButtonGroupAlignmentH = "barButtonGroupAlignmentH";
		private const string barButtonGroupAlignVertical = "barButtonGroupAlignVertical";
		private const string ribbonButtonManageTemplates = "ribbonButtonManageTemplates";
		private const string barCheckItemConnectorDescriptionNone = "barCheckItemConnectorDescriptionNone";
		private const string barCheckItemConnectorDescriptionSelected = "barCheckItemConnectorDescriptionSelected";
		private const string barCheckItemConnectorDescriptionAll = "barCheckItemConnectorDescriptionAll";
		private const string barCheckItemTerminalDirectionNone = "barCheckItemTerminalDirectionNone";
		private const string barCheckItemTerminalDirectionSelected = "barCheckItemTerminalDirectionSelected";
		private const string barCheckItemTerminalDirectionAll = "barCheckItemTerminalDirectionAll";
		private const string barCheckItemShowContactorOverview = "barCheckItemShowContactorOverview";
		private const string barButtonItemPageDrawingLevels = "barButtonItemPageDrawingLevels";
		private const string barButtonItemPageLanguage = "barButtonItemPageLanguage";
		private const string barButtonItemPageRenumberDesignations = "barButtonItemPageRenumberDesignations";
		private const string barButtonItemProjectDrawingFrame = "barButtonItemProjectDrawingFrame";
		private const string barButtonItemProjectDrawingLevels = "barButtonItemProjectDrawingLevels";
		private const string barButtonItemProjectLanguage = "barButtonItemProjectLanguage";
		private const string barButtonItemGrafcetSingleElementOptions = "barButtonItemGrafcetSingleElementOptions";
		private const string barButtonItemGrafcetDesignationIfAvailable = "barButtonItemGrafcetDesignationIfAvailable";
		private const string barButtonItemGrafcetAlwaysFormular = "barButtonItemGrafcetAlwaysFormular";
		private const string barCheckItemProtectConnectorDesignations = "barCheckItemProtectConnectorDesignations";
		private const string ribbonCheckSelectionSelectAll = "ribbonCheckSelectionSelectAll";
		private const string ribbonCheckSelectionOnlyDrawingLayer = "ribbonCheckSelectionOnlyDrawingLayer";
		private const string ribbonCheckSelectLinesByRubberband = "ribbonCheckSelectLinesByRubberband";
		private const string ribbonCheckSelectionMainComponents = "ribbonCheckSelectionMainComponents";
		private const string ribbonCheckSelectionSubSymbols = "ribbonCheckSelectionSubSymbols";
		private const string ribbonCheckSelectionConnectionLines = "ribbonCheckSelectionConnectionLines";
		private const string ribbonCheckSelectionConnectors = "ribbonCheckSelectionConnectors";
		private const string ribbonCheckSelectionComponentDesignations = "ribbonCheckSelectionComponentDesignations";
		private const string ribbonCheckSelectionLineDesignations = "ribbonCheckSelectionLineDesignations";
		private const string ribbonCheckSelectionTextObjects = "ribbonCheckSelectionTextObjects";
		private const string ribbonCheckSelectionAttributes = "ribbonCheckSelectionAttributes";
		private const string ribbonCheckSelectionsTerminals = "ribbonCheckSelectionsTerminals";
		private const string ribbonCheckSelectionsCables = "ribbonCheckSelectionsCables";
		private const string ribbonCheckSelectionsLines = "ribbonCheckSelectionsLines";
		private const string ribbonCheckSelectionsRectangles = "ribbonCheckSelectionsRectangles";
		private const string ribbonCheckSelectionEllipsis = "ribbonCheckSelectionEllipsis";
		private const string ribbonCheckSelectionPolylines = "ribbonCheckSelectionPolylines";
		private const string ribbonCheckSelectionBitmaps = "ribbonCheckSelectionBitmaps";
		private const string ribbonCheckSelectionConnectorDesignations = "ribbonCheckSelectionConnectorDesignations";
		private const string ribbonCheckSelectionCableDesignations = "ribbonCheckSelectionCableDesignations";
		private const string ribbonCheckSelectionTablesAndReports = "ribbonCheckSelectionTablesAndReports";
		private const string ribbonPageGroupLicenses = "ribbonPageGroupLicenses";
		private const string barButtonItemManageLicenses = "barButtonItemManageLicenses";
		private const string barButtonItemLicenseInfo = "barButtonItemLicenseInfo";
		private const string ribbonPageGroupMeasuring = "ribbonPageGroupMeasuring";
		private const string barButtonItemDeleteConnector = "barButtonItemDeleteConnector";
		private const string barButtonItemOpen = "barButtonItemOpen";
		private const string barButtonItemFileNewProjectPage = "barButtonItemFileNewProjectPage";
		private const string barButtonItemFileCloseFile = "barButtonItemFileCloseFile";
		private const string barButtonItemFileCloseProject = "barButtonItemFileCloseProject";
		private const string barButtonItemFilePrintPageSetup = "barButtonItemFilePrintPageSetup";
		private const string barButtonItemPrint = "barButtonItemPrint";
		private const string barButtonItemFilePrintPreview = "barButtonItemFilePrintPreview";
		private const string barButtonItemSaveAsSymbolLibrary = "barButtonItemSaveAsSymbolLibrary";
		private const string barButtonItemSaveAll = "barButtonItemSaveAll";
		private const string barButtonItemImportDXF = "barButtonItemImportDXF";
		private const string barButtonItemFileExport = "barButtonItemFileExport";
		private const string barButtonItemExit = "barButtonItemExit";
		private const string barSubItemNew = "barSubItemNew";
		private const string barButtonItemNew = "barButtonItemNew";
		private const string ribbonButtonFileNewPage = "ribbonButtonFileNewPage";
		private const string ribbonButtonFileNewProject = "ribbonButtonFileNewProject";
		private const string ribbonButtonFileNewProjectTemplate = "ribbonButtonFileNewProjectTemplate";
		/// <summary>
		/// The info and zoom edit items live in the status bar part of the ribbon control. Their
		/// names share one namespace with the ribbon items.
		/// </summary>
		private const string barEditItemInfo1 = "barEditItemInfo1";
		private const string barEditItemInfo2 = "barEditItemInfo2";
		private const string barEditItemZoomText = "barEditItemZoomText";
		private const string barEditItemZoomBar = "barEditItemZoomBar";
		private const string barButtonItemObjectProperties = "barButtonItemObjectProperties";
		private const string recentButtonItemOpenBrowse = "recentButtonItemOpenBrowse";
		private const string recentButtonItemOpenProject = "recentButtonItemOpenProject";
		private const string recentButtonItemOpenProjectTemplate = "recentButtonItemOpenProjectTemplate";
		private const string recentButtonItemNewCreate = "recentButtonItemNewCreate";
		private const string recentButtonItemPrint = "recentButtonItemPrint";
		private const string barButtonItemUndo = "barButtonItemUndo";
		private const string popupbarButtonItemUndo = "popupbarButtonItemUndo";
		private const string barButtonItemRedo = "barButtonItemRedo";
		private const string popupbarButtonItemRedo = "popupbarButtonItemRedo";
		private const string barButtonItemPaste = "barButtonItemPaste";
		private const string barButtonItemCopy = "barButtonItemCopy";
		private const string barButtonItemCut = "barButtonItemCut";
		private const string barButtonItemEditMode = "barButtonItemEditMode";
		private const string barButtonItemSelectAll = "barButtonItemSelectAll";
		private const string barButtonItemDelete = "barButtonItemDelete";
		private const string barButtonItemCreateGroup = "barButtonItemCreateGroup";
		private const string barButtonItemCreateMacro = "barButtonItemCreateMacro";
		private const string barButtonItemCreateCrossReference = "barButtonItemCreateCrossReference";
		private const string barButtonItemConnectContacts = "barButtonItemConnectContacts";
		private const string barButtonItemUnconnectContacts = "barButtonItemUnconnectContacts";
		private const string barButtonItemDeleteGroupMacro = "barButtonItemDeleteGroupMacro";
		private const string barButtonItemZoomIn = "barButtonItemZoomIn";
		private const string barButtonItemZoomOut = "barButtonItemZoomOut";
		private const string barButtonItemZoom100 = "barButtonItemZoom100";
		private const string barButtonItemZoomShowAll = "barButtonItemZoomShowAll";
		private const string barButtonItemZoomArea = "barButtonItemZoomArea";
		private const string barButtonItemZoomLastView = "barButtonItemZoomLastView";
		private const string barButtonItemSettings = "barButtonItemSettings";
		private const string barButtonItemSaveProfile = "barButtonItemSaveProfile";
		private const string barButtonItemLoadProfile = "barButtonItemLoadProfile";
		private const string barButtonItemNewProfile = "barButtonItemNewProfile";
		private const string barButtonItemSaveProfileAs = "barButtonItemSaveProfileAs";
		private const string barButtonItemEditProfile = "barButtonItemEditProfile";
		private const string barButtonItemCustomProductDatabase = "barButtonItemCustomProductDatabase";
		private const string barButtonItemTranslationTables = "barButtonItemTranslationTables";
		private const string barButtonItemReturnToDefaultSettings = "barButtonItemReturnToDefaultSettings";
		private const string barButtonItemInsertSymbol = "barButtonItemInsertSymbol";
		private const string barButtonItemInsertText = "barButtonItemInsertText";
		private const string barButtonItemInsertPicture = "barButtonItemInsertPicture";
		private const string barButtonItemInsertFromZalleviaCatalogue = "barButtonItemInsertFromZalleviaCatalogue";
		private const string barButtonItemInsertFromCart = "barButtonItemInsertFromCart";
		private const string barButtonItemInsertFromZalleviaCartOnline = "barButtonItemInsertFromZalleviaCartOnline";
		private const string barButtonItemInsertFromZalleviaCartOffline = "barButtonItemInsertFromZalleviaCartOffline";
		private const string barSubItemInsertFromCart = "barSubItemInsertFromCart";
		private const string barButtonItemInsertFromFile = "barButtonItemInsertFromFile";
		private const string barButtonItemInsertFromUserDatabase = "barButtonItemInsertFromUserDatabase";
		private const string barButtonItemInsertTerminal = "barButtonItemInsertTerminal";
		private const string ribbonButtonInsertMulitpleTerminals = "ribbonButtonInsertMulitpleTerminals";
		private const string barButtonItemInsertCable = "barButtonItemInsertCable";
		private const string barButtonItemInsertTerminalDiagram = "barButtonItemInsertTerminalDiagram";
		private const string barButtonItemInsertPartsList = "barButtonItemInsertPartsList";
		private const string barButtonItemInsertCabelDiagram = "barButtonItemInsertCabelDiagram";
		private const string barButtonItemInsertCableList = "barButtonItemInsertCableList";
		private const string barButtonItemInsertWiringList = "barButtonItemInsertWiringList";
		private const string barButtonItemInsertTubeList = "barButtonItemInsertTubeList";
		private const string barButtonItemDrawRectangle = "barButtonItemDrawRectangle";
		private const string barButtonItemDrawPolyline = "barButtonItemDrawPolyline";
		private const string barButtonItemDrawLine = "barButtonItemDrawLine";
		private const string barButtonItemDrawEllipse = "barButtonItemDrawEllipse";
		private const string barButtonItemDrawCircle = "barButtonItemDrawCircle";
		private const string barButtonItemMeasuringHorizontal = "barButtonItemMeasuringHorizontal";
		private const string barButtonItemMeasuringVertical = "barButtonItemMeasuringVertical";
		private const string barButtonItemMeasuringAngle = "barButtonItemMeasuringAngle";
		private const string barButtonItemMeasuringFlag = "barButtonItemMeasuringFlag";
		private const string barButtonItemMeasuringAligned = "barButtonItemMeasuringAligned";
		private const string barCheckItemAllowScale = "barCheckItemAllowScale";
		private const string barCheckItemAllowRotation = "barCheckItemAllowRotation";
		private const string barCheckItemEditPolyLine = "barCheckItemEditPolyLine";
		private const string barCheckItemEditList = "barCheckItemEditList";
		private const string barButtonItemRotate = "barButtonItemRotate";
		private const string barButtonItemRotateRight = "barButtonItemRotateRight";
		private const string barButtonItemMirrorVertical = "barButtonItemMirrorVertical";
		private const string barButtonItemMirrorHorizontal = "barButtonItemMirrorHorizontal";
		private const string barButtonItemAlignRight = "barButtonItemAlignRight";
		private const string barButtonItemAlignHCenter = "barButtonItemAlignHCenter";
		private const string barButtonItemAlignLeft = "barButtonItemAlignLeft";
		private const string barButtonItemAlignBottom = "barButtonItemAlignBottom";
		private const string barButtonItemAlignVCenter = "barButtonItemAlignVCenter";
		private const string barButtonItemAlignTop = "barButtonItemAlignTop";
		private const string barCheckItemSnapToGrid = "barCheckItemSnapToGrid";
		private const string barCheckItemApplyDefaultLineAttribs = "barCheckItemApplyDefaultLineAttribs";
		private const string barButtonItemSetLineAttributesAsDefault = "barButtonItemSetLineAttributesAsDefault";
		private const string barCheckItemSnapToConnector = "barCheckItemSnapToConnector";
		private const string barCheckItemSnapToEndpoint = "barCheckItemSnapToEndpoint";
		private const string barCheckItemSnapToCrossingPoint = "barCheckItemSnapToCrossingPoint";
		private const string barCheckItemSnapToMiddlepoint = "barCheckItemSnapToMiddlepoint";
		private const string barCheckItemSnapToLineMiddle = "barCheckItemSnapToLineMiddle";
		private const string barButtonItemProjectAddWindow = "barButtonItemProjectAddWindow";
		private const string barButtonItemProjectRemoveWindow = "barButtonItemProjectRemoveWindow";
		private const string barButtonItemProjectManageVirtualObjects = "barButtonItemProjectManageVirtualObjects";
		private const string barButtonItemProjectManageFixedPosNo = "barButtonItemProjectManageFixedPosNo";
		private const string barButtonItemProjectManageTerminalStrips = "barButtonItemProjectManageTerminalStrips";
		private const string barButtonItemProjectManageCable = "barButtonItemProjectManageCable";
		private const string barButtonItemProjectManageCrossReferences = "barButtonItemProjectManageCrossReferences";
		private const string barButtonItemCloseActiveLibrary = "barButtonItemCloseActiveLibrary";
		private const string barButtonItemCreateNewLibrary = "barButtonItemCreateNewLibrary";
		private const string barButtonItemAddExistingLibrary = "barButtonItemAddExistingLibrary";
		private const string barButtonItemAddSymbolFolder = "barButtonItemAddSymbolFolder";
		private const string barButtonItemSortLibraryByAlphabet = "barButtonItemSortLibraryByAlphabet";
		private const string barButtonItemRenameLibrary = "barButtonItemRenameLibrary";
		private const string barButtonItemEditLibrary = "barButtonItemEditLibrary";
		private const string barButtonItemUnlockLibrary = "barButtonItemUnlockLibrary";
		private const string barButtonItemSaveLibrary = "barButtonItemSaveLibrary";
		private const string barCheckItemShowSiteBorders = "barCheckItemShowSiteBorders";
		private const string barCheckItemShowGrid = "barCheckItemShowGrid";
		private const string barCheckItemShowRulers = "barCheckItemShowRulers";
		private const string barCheckItemShowPageDividers = "barCheckItemShowPageDividers";
		private const string barButtonItemNewWindow = "barButtonItemNewWindow";
		private const string barButtonItemOverviewWindow = "barButtonItemOverviewWindow";
		private const string barButtonItemWindowsOverlapping = "barButtonItemWindowsOverlapping";
		private const string barButtonItemWindowsVertical = "barButtonItemWindowsVertical";
		private const string barButtonItemWindowsHorizontal = "barButtonItemWindowsHorizontal";
		private const string barButtonItemWindowsCloseAll = "barButtonItemWindowsCloseAll";
		private const string barButtonItemHelpContent = "barButtonItemHelpContent";
		private const string barButtonItemHelpVideoTutorials = "barButtonItemHelpVideoTutorials";
		private const string barButtonItemHelpIndex = "barButtonItemHelpIndex";
		private const string barButtonItemHelpSearch = "barButtonItemHelpSearch";
		private const string barButtonItemHelpSearchForUpdates = "barButtonItemHelpSearchForUpdates";
		private const string barButtonItemHelpVersionHistory = "barButtonItemHelpVersionHistory";
		private const string barButtonItemHelpInfo = "barButtonItemHelpInfo";
		private const string recentButtonItemSave = "recentButtonItemSave";
		private const string recentButtonItemSaveAll = "recentButtonItemSaveAll";
		private const string recentButtonItemSaveAs = "recentButtonItemSaveAs";
		private const string barButtonItemSave = "barButtonItemSave";
		private const string barButtonItemSaveAs = "barButtonItemSaveAs";
		private const string barButtonItemPageCheckCircuit = "barButtonItemPageCheckCircuit";
		private const string barButtonItemPageCircuitSize = "barButtonItemPageCircuitSize";
		private const string barButtonItemPageDrawingFrame = "barButtonItemPageDrawingFrame";
		private const string barButtonItemPageManageCabel = "barButtonItemPageManageCabel";
		private const string barButtonItemPageManageTerminalLists = "barButtonItemPageManageTerminalLists";
		private const string barButtonItemPageProperties = "barButtonItemPageProperties";
		private const string barButtonItemProjectRenumberPages = "barButtonItemProjectRenumberPages";
		private const string barButtonItemProjectRenumberDesignations = "barButtonItemProjectRenumberDesignations";
		private const string barButtonItemProjectProperties = "barButtonItemProjectProperties";
		private const string barCheckItemManageReferenceDesignation = "barCheckItemManageReferenceDesignation";
		private const string recentButtonItemOpenRecentOpen = "recentButtonItemOpenRecentOpen";
		private const string recentItemOpenRecentFilesEntry = "recentItemOpenRecentFilesEntry";
		private const string recentItemNewProjectEntry = "recentItemNewProjectEntry";
		private const string recentItemFolder = "recentItemFolder";
		private const string recentItemNewFolder = "recentItemNewFolder";
		private const string recentButtonItemNewCreateNewProject = "recentButtonItemNewCreateNewProject";
		private const string recentButtonItemNewFolder = "recentButtonItemNewFolder";
		/// <summary>
		/// These are name prefixes for generated undo and redo list entries.
		/// </summary>
		private const string undoEntry = "undoEntry";
		private const string redoEntry = "redoEntry";
		private const string ribbonPagePage = "ribbonPagePage";
		private const string ribbonPageInsert = "ribbonPageInsert";
		private const string ribbonPageLibrary = "ribbonPageLibrary";
		private const string ribbonPageProject = "ribbonPageProject";
		private const string ribbonPageHelp = "ribbonPageHelp";
		private const string ribbonPageEdit = "ribbonPageEdit";
		private const string ribbonPageView = "ribbonPageView";
		private const string barCheckItemShowComplibWindow = "barCheckItemShowComplibWindow";
		private const string barCheckItemShowProjectWindow = "barCheckItemShowProjectWindow";
		private const string barCheckItemShowObjBrowserWindow = "barCheckItemShowObjBrowserWindow";
		private const string ribbonPageManagement = "ribbonPageManagement";
		private const string ribbonPageStart = "ribbonPageStart";
		private const string ribbonPageFile = "ribbonPageFile";
		private const string barEditItemDrawingLayers = "barEditItemDrawingLayers";
		private const string barEditItemProfiles = "barEditItemProfiles";
		private const string barEditItemFailureConfigurations = "barEditItemFailureConfigurations";
		private const string barEditItemWindows = "barEditItemWindows";
		private const string barSubItemWindows = "barSubItemWindows";
		private const string barEditItemLineColor = "barEditItemLineColor";
		private const string barEditItemLineStyle = "barEditItemLineStyle";
		private const string barEditItemLineWidth = "barEditItemLineWidth";
		private const string barEditItemLineStart = "barEditItemLineStart";
		private const string barEditItemLineEnd = "barEditItemLineEnd";
		private const string barEditItemTriCon = "barEditItemTriCon";
		private const string ribbonPageWindow = "ribbonPageWindow";
		private const string ribbonPageGroupToolWindows = "ribbonPageGroupToolWindows";
		private const string ribbonPageSimulation = "ribbonPageSimulation";
		private const string ribbonGroupExecute = "ribbonGroupExecute";
		private const string barButtonItemSimulationStop = "barButtonItemSimulationStop";
		private const string barButtonItemSimulationStart = "barButtonItemSimulationStart";
		private const string barButtonItemSimulationPause = "barButtonItemSimulationPause";
		private const string barButtonItemSimulationReset = "barButtonItemSimulationReset";
		private const string barButtonItemSimulationRewind = "barButtonItemSimulationRewind";
		private const string barButtonItemSimulationSingleStep = "barButtonItemSimulationSingleStep";
		private const string barButtonItemSimulationUntilStateChanged = "barButtonItemSimulationUntilStateChanged";
		private const string barButtonItemSimulationForward = "barButtonItemSimulationForward";
		private const string ribbonGroupVirtualMeter = "ribbonGroupVirtualMeter";
		private const string barButtonItemVirtualMeterX = "barButtonItemVirtualMeterX";
		private const string barButtonItemVirtualMeterU = "barButtonItemVirtualMeterU";
		private const string barButtonItemVirtualMeterI = "barButtonItemVirtualMeterI";
		private const string barButtonItemVirtualMeterP = "barButtonItemVirtualMeterP";
		private const string barButtonItemVirtualMeterQ = "barButtonItemVirtualMeterQ";
		private const string ribbonGroupRepairMode = "ribbonGroupRepairMode";
		private const string ribbonCheckRepairMode = "ribbonCheckRepairMode";
		private const string ribbonGroupFailureConfig = "ribbonGroupFailureConfig";
		private const string barButtonItemManageFailureConfig = "barButtonItemManageFailureConfig";
		private const string ribbonGroupOPC = "ribbonGroupOPC";
		private const string ribbonCheckOPCEnableServer = "ribbonCheckOPCEnableServer";
		private const string ribbonPageDidactics = "ribbonPageDidactics";
		private const string ribbonPageGroupDidactics = "ribbonPageGroupDidactics";
		private const string barButtonItemCompDescr = "barButtonItemCompDescr";
		private const string barButtonItemDidaP = "barButtonItemDidaP";
		private const string barButtonItemDidaH = "barButtonItemDidaH";
		private const string barButtonItemDidaE = "barButtonItemDidaE";
		private const string ribbonGroupMessage = "ribbonGroupMessage";
		private const string barButtonItemStartChat = "barButtonItemStartChat";
		private const string barButtonItemSendCurrentPage = "barButtonItemSendCurrentPage";
		private const string barButtonItemMessages = "barButtonItemMessages";
		private const string barButtonItemChatProperties = "barButtonItemChatProperties";
		private const string ribbonButtonManualP = "ribbonButtonManualP";
		private const string ribbonButtonCompLibP = "ribbonButtonCompLibP";
		private const string ribbonButtonDidaP = "ribbonButtonDidaP";
		private const string ribbonGroupSampleCircuits = "ribbonGroupSampleCircuits";
		private const string barButtonItemDidaSampleCircuits = "barButtonItemDidaSampleCircuits";
		/// <summary>
		/// The missing "D" is part of the stored name. Keep it identical to the ribbon definition.
		/// </summary>
		private const string barButtonItemidacticsMaterial = "barButtonItemidacticsMaterial";
		private const string barButtonItemDidaPresentation = "barButtonItemDidaPresentation";
		private const string barButtonItemDidaExtendedPresentation = "barButtonItemDidaExtendedPresentation";
		private const string ribbonCheckNewReferenceDesignation = "ribbonCheckNewReferenceDesignation";
		private const string ribbonGroupPresentation = "ribbonGroupPresentation";
		private const string barButtonItemPresentationReset = "barButtonItemPresentationReset";
		private const string barButtonItemPresentationBack = "barButtonItemPresentationBack";
		private const string barButtonItemPresentationForward = "barButtonItemPresentationForward";
		private const string ribbonCheckActivateProfileConfigurationMode = "ribbonCheckActivateProfileConfigurationMode";
		private const string barButtonItemCustomizeRibbon = "barButtonItemCustomizeRibbon";
		#endregion

		private bool HistoryInsert;

		#region  Windows API functions  
        /// <summary>
        /// Cdecl matches the native export. Without CharSet, strings are marshalled as ANSI, so
        /// characters outside the current code page are lost. The DLL is loaded on the first call,
        /// and a missing DLL shows up as DllNotFoundException only then.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ad_wise.dll", EntryPoint = "Activate", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern int Activate(string key, string reg_section);

        /// <summary>
        /// The 32-bit and 64-bit builds of the 3D device library have their own entry points.
        /// Calling the one that does not match the process bitness throws BadImageFormatException,
        /// so the caller has to choose based on IntPtr.Size.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("3dcon32.dll", EntryPoint = "Init3D", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern uint Init3D_32(IntPtr hwnd, uint app);

        /// <summary>
        /// The int array is passed as a pointer to its first element. The native side gets no
        /// length, so the caller must supply an array at least as large as the library writes.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("3dcon32.dll", EntryPoint = "Handle3DEvent", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern uint Handle3DEvent_32(int i, int j, int k, int[] l);

        [System.Runtime.InteropServices.DllImport("3dcon64.dll", EntryPoint = "Init3D", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern uint Init3D_64(IntPtr hwnd, uint app);

        /// <summary>
        /// This must be kept in step with Handle3DEvent_32. Both declarations need the same
        /// parameters.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("3dcon64.dll", EntryPoint = "Handle3DEvent", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern uint Handle3DEvent_64(int i, int j, int k, int[] l);

        /// <summary>
        /// GetForegroundWindow can return IntPtr.Zero, for example while focus is changing. Compare
        /// against the form's Handle, not against Zero.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern IntPtr GetForegroundWindow();
		#endregion
	}
}
