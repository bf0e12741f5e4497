using System;

namespace FluidTools
{
	partial class MainFrame
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Creates the main window's menus, tool strips, status bar, side panels and components and attaches their handlers.
		/// The menu texts are translation keys; TranslateMainFrame replaces them with the program language.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.MenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemView = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInsertObjects = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDraw = new System.Windows.Forms.ToolStripMenuItem();
			this._f21cf_ = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemProject = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSimulation = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDiagnosis = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemWindow = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemNew = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCloseFile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCloseProject = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorFile = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemSaveFile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSaveFileAs = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSaveAll = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSaveAsTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSaveProjectAsComponentLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorImport = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemImportDXF = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemExportCircuit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemPageSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPrintFile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPagePreview = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorSave = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRecentProjects = new System.Windows.Forms.ToolStripMenuItem();
			this._f2255_ = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemQuit = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemProjectNew = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemNewPage = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemNewPopup = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemNewProjectTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemOpenFile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemOpenProject = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemOpenRecent = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorGroup = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemGroup = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemUngroup = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCreateMacro = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemEditList = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorAlign = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemAlign = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRotate = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemMirror = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTransform = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorTransform1 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemEditPolyline = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemConnectAutomatically = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemConnectContacts = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDisconnectContacts = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCreateCrossReference = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDefineAndDeleteConnector = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawConnector = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDeleteConnector = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemEditDiagramComponent = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorTransform2 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemAlignHCenter = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemAlignRight = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorAlignV = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemAlignTop = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemAlignVCenter = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemAlignBottom = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRotate90 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRotate180 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRotate270 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRotateRight = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemMirrorHorizontally = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemMirrorVertically = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTransformOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemEnableScale = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemEnableRotate = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewNoZoom = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewZoomRect = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewFitToWindow = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewPreviousView = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorZoom = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemViewCircuitDiagram = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewPartsList = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewGrafcet = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorViewOptions = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemShowGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemShowPageBorders = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemShowRulers = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemShowPageDividers = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemShowConnectorSnap = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemShowComponentTooltip = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemProtectConnectorTexts = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDisplayConnectorDescriptions = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDisplayTerminalDirections = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDisplaySwitchingElementsTable = new System.Windows.Forms.ToolStripMenuItem();
			this._f21ce_ = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorLayer3 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemLayers = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorToolWindows = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemViewWindows = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewToolbars = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewStatusBar = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemGrafcetDesignationIfAvailable = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemGrafcetAlwaysFormula = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemGrafcetSingleElementOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDisplayConnectorDescriptionsAll = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDisplayConnectorDescriptionsIndividual = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDisplayConnectorDescriptionsNone = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTerminalDirectionsAll = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTerminalDirectionsIndividual = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTerminalDirectionsNone = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLayerSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewProject = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewCompLib = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemViewObjectBrowser = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemOverviewWindow = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInsertFromCatalogue = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInsertFromFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorInsert = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemInsertFromCustomDB = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemFindProduct = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInsertFromZalleviaCartOnline = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInsertFromZalleviaCartOffline = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawSymbol = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawLine = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawConductionLine = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawPolyLine = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorDraw = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemDrawRectangle = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawCircle = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawEllipse = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorDrawText = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemDrawText = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawImage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorTerminals = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemDrawTerm = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawTerms = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorCable = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemDrawCable = new System.Windows.Forms.ToolStripMenuItem();
			this._f225e_ = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorLists = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemDrawPartsList = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawFlexList = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawStaticTable = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawContactImage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorTerminalDiagram = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemDrawTerminalAssignmentDiagram = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawCableList = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawTubeList = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDrawWiringList = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorCableMap = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemDrawCableMap = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorDimension = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemDimension = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDimH = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDimV = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDimD = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDimA = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDimF = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCircuitProps = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCircuitSize = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPaperSize = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCircuitLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCircuitDrawingLayers = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCircuitDrawingFrame = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorCheck = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemCheckDrawing = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorPartsList = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemPartsListProps = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemExportPartsList = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRenumberPageDesignations = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPageManageCables = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemManageTerminalLists = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPaperSizeA0 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPaperSizeA1 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPaperSizeA2 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPaperSizeA3 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPaperSizeA4 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPaperSizeUser = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemProjectAddPage = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemProjectRemovePage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorProjectFiles = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemAddFile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRemoveFile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemAddFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemManageTerminals = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemManageTerminalAssignments = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemManageCables = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemManageFixedPosNo = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemManageCrossReferences = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemManageVirtualObjects = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemManageProjectTemplates = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorRenumber = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemRenumberDesignations = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRenumberProjectPages = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorManage1 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemProjectDrawingFrame = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemProjectDrawingLevels = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemProjectLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this._f2275_ = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSecondaryRefDesignations = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemNewDESIGStandard = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemProjectProps = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemAddLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemNewLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemRemoveActiveLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorLibrary = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemRenameActiveLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemEditLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSetCurrentLibNotEditable = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSaveLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSortLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorComponentLibrary = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemAddExistingSymbolFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSimStart = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSimPause = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSimStop = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSimReset = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorOPC1 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemOPC = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemOPCEnableServer = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemOPCSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemShowDiagnosisToolStrip = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorMeters = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemInsertVirtualVoltageMeter = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInsertVirtualCurrentMeter = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInsertVirtualPressureMeter = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInsertVirtualFlowMeter = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInsertVirtualUniversalMeter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorRepair = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemActivateRepairMode = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorFailureConfig = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemManageFailureConfig = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemFailureConfigurations = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTutorial = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemComponentLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidacticsMaterial = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemPresentation = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemExtPresentation = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorDidactics = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemDidactics1 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics2 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics3 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics4 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics5 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics6 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics7 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics8 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics9 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics10 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemDidactics11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorSampleCircuits = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemSampleCircuits = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemComponentDescription = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCustomize = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCustomizeRibbon = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemProfiles = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorOptions = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemRestoreDefaults = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTranslationTable = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCustomDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemExpertMode = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemNewProfile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemSaveProfileAs = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLoadProfile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemEditProfile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemActivateProfileConfigurationMode = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemNewWindow = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorWindow = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemCascadeWindows = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTileHorizontal = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemTileVertical = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCloseAllWindows = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemHelpContents = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemVideoTutorials = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemHelpIndex = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemHelpSearch = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorHelp = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemVersionHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemLicense = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemManageLicenses = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLicenseInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripFileEdit = new System.Windows.Forms.ToolStrip();
			this.ToolStripButtonNew = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonSave = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonCut = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripSplitButtonUndo = new System.Windows.Forms.ToolStripSplitButton();
			this.ToolStripSplitButtonRedo = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripSeparatorCheck1 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonCheck = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorCheck2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripAlignTransform = new System.Windows.Forms.ToolStrip();
			this.ToolStripButtonAlignLeft = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonAlignHCenter = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonAlignRight = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorAlign1 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonAlignTop = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonAlignVCenter = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonAlignBottom = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorAlign2 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonGroup = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorAlign3 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonHMirror = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonVMirror = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonRotate = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorTransform3 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonEnableRotate = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonEnableScale = new System.Windows.Forms.ToolStripButton();
			this.toolStripView = new System.Windows.Forms.ToolStrip();
			this.ToolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonNoZoom = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonZoomRect = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonFitToWindow = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonLastView = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorZoomButtons = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonViewGrid = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonViewPageBorders = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorGrid1 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonViewRulers = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonViewPageDividers = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorGrid2 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonShowProjectWindow = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonShowCompLibWindow = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonShowObjectBrowser = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonShowOverview = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorDisplay = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDropDownButtonDisplay = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripHelp = new System.Windows.Forms.ToolStrip();
			this.ToolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
			this.toolStripDraw = new System.Windows.Forms.ToolStrip();
			this.ToolStripButtonSelect = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorEditMode1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonEditMode = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorEditMode2 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonDrawLine = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawPolyLine = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonEditPolyLine = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorPolyLine = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonDrawRectangle = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawCircle = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawEllipse = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawText = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawImage = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawSingleTerminal = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawMultipleTerminals = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawCable = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawPartsList = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawListOrTable = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDrawStaticTable = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonConnectAutomatically = new System.Windows.Forms.ToolStripButton();
			this.toolStripSimulate = new System.Windows.Forms.ToolStrip();
			this.ToolStripButtonStop = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonExecute = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonPause = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonRewind = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonStep = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonStateChange = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonForward = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripPenBrush = new System.Windows.Forms.ToolStrip();
			this.toolStripPenColor = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparatorPen1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripPenStyle = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripPenWidth = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparatorPen2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLineStart = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripLineEnd = new System.Windows.Forms.ToolStripDropDownButton();
			this._f224e_ = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparatorPen3 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonLineAttributes = new System.Windows.Forms.ToolStripButton();
			this.toolStripDimension = new System.Windows.Forms.ToolStrip();
			this.ToolStripButtonDimH = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDimV = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDimD = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDimA = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonDimF = new System.Windows.Forms.ToolStripButton();
			this.toolStripSnap = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonSnapGrid = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonSnapEndPoint = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonSnapCenter = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonSnapMidPoint = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonSnapIntersection = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonSnapConnector = new System.Windows.Forms.ToolStripButton();
			this.toolStripLayer = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparatorLayer1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripComboBoxLayer = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparatorLayer2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripComboBoxProfiles = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparatorLayer4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDiagnosis = new System.Windows.Forms.ToolStrip();
			this.toolStripLabelFailureConfig = new System.Windows.Forms.ToolStripLabel();
			this.toolStripComboBoxFailureConfig = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparatorDiagnosis1 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonVoltageMeter = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonCurrentMeter = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonPressureMeter = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonFlowMeter = new System.Windows.Forms.ToolStripButton();
			this.ToolStripButtonUniversalMeter = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorDiagnosis2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonRepair = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparatorOPC2 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButtonOPC = new System.Windows.Forms.ToolStripButton();
			this.toolStripLeft = new System.Windows.Forms.ToolStrip();
			this.LeftLibraryButton = new System.Windows.Forms.ToolStripButton();
			this._f21c7_ = new System.Windows.Forms.ToolStripSeparator();
			this.LeftCircuitButton = new System.Windows.Forms.ToolStripButton();
			this._f21c9_ = new System.Windows.Forms.ToolStripSeparator();
			this._f2279_ = new System.Windows.Forms.ToolStripButton();
			this._f21f8_ = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripRight = new System.Windows.Forms.ToolStrip();
			this.RightLibraryButton = new System.Windows.Forms.ToolStripButton();
			this._f21f7_ = new System.Windows.Forms.ToolStripSeparator();
			this.RightCircuitButton = new System.Windows.Forms.ToolStripButton();
			this._f21fa_ = new System.Windows.Forms.ToolStripSeparator();
			this.RightRlaButton = new System.Windows.Forms.ToolStripButton();
			this._f21fb_ = new System.Windows.Forms.ToolStripSeparator();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelInfo1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelInfo2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelProgress = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabelUpdate = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBarUpdate = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripCmbBoxSelPct = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSplitButtonCodeMeter = new System.Windows.Forms.ToolStripSplitButton();
			this.MenuItemCodeMeterInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemCodeMeterUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorCodeMeter = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemPenStyleSolid = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPenStyleDash = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPenStyleDot = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPenStyleDashDot = new System.Windows.Forms.ToolStripMenuItem();
			this._f220b_ = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineStart1 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineStart2 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineStart3 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineStart4 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineStart5 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineStart6 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineStart7 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineStart8 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineStart9 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEndNone = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEnd1 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEnd2 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEnd3 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEnd4 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEnd5 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEnd6 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEnd7 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEnd8 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemLineEnd9 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemPenWidthDefault = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.menueNewObjects2 = new System.Windows.Forms.ToolStripMenuItem();
			this.menueNewObjects3 = new System.Windows.Forms.ToolStripMenuItem();
			this.menueNewObjects4 = new System.Windows.Forms.ToolStripMenuItem();
			this.menueNewObjects5 = new System.Windows.Forms.ToolStripMenuItem();
			this.menueNewObjects6 = new System.Windows.Forms.ToolStripMenuItem();
			this.menueNewObjects7 = new System.Windows.Forms.ToolStripMenuItem();
			this.menueNewObjects8 = new System.Windows.Forms.ToolStripMenuItem();
			this.mHistoryToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.panelDocuments = new System.Windows.Forms.Panel();
			this.buttonClosePanel = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.toolStripSeparatorView = new System.Windows.Forms.ToolStripSeparator();
			this.printPreview = new System.Windows.Forms.PrintPreviewDialog();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.ToolStripButtonViewProject = new System.Windows.Forms.ToolStripButton();
			this.panelPageDivider = new System.Windows.Forms.Panel();
			this.buttonPageDivider = new System.Windows.Forms.Button();
			this.toolStripDrawing = new System.Windows.Forms.ToolStrip();
			this.toolStripLineAttributes = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparatorPen = new System.Windows.Forms.ToolStripSeparator();
			this.MenuItemLineEnd10 = new System.Windows.Forms.ToolStripMenuItem();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorConnectorDescriptions = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparatorGrafcet1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparatorGrafcet2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparatorObjectBrowser = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparatorManage2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparatorManage3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolTipProjectTab = new System.Windows.Forms.ToolTip(this.components);
			this._f11ef_ = new System.Windows.Forms.ToolTip(this.components);
			this._f8fc_ = new System.Windows.Forms.Timer(this.components);
			this._f1b66_ = new System.Windows.Forms.Timer(this.components);
			this._f1b67_ = new System.Windows.Forms.Timer(this.components);
			this._f1b68_ = new System.Windows.Forms.Timer(this.components);
			this._f1b69_ = new System.Windows.Forms.Timer(this.components);
			this._f21c1_ = new System.ComponentModel.BackgroundWorker();
			this._f21c2_ = new System.ComponentModel.BackgroundWorker();
			this._f21bf_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f226c_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f21f2_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2298_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f21f3_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2223_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f223a_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2221_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f223f_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2240_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2241_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f223e_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f222f_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2242_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f223c_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f223d_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f225f_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2225_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f21fc_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f21fd_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f21fe_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f21ff_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2247_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2274_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2277_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2278_ = new System.Windows.Forms.ToolStripMenuItem();
			this._f2291_ = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripButtonEditList = new System.Windows.Forms.ToolStripButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.toolStripFileEdit.SuspendLayout();
			this.toolStripAlignTransform.SuspendLayout();
			this.toolStripView.SuspendLayout();
			this.toolStripHelp.SuspendLayout();
			this.toolStripDraw.SuspendLayout();
			this.toolStripSimulate.SuspendLayout();
			this.toolStripPenBrush.SuspendLayout();
			this.toolStripDimension.SuspendLayout();
			this.toolStripSnap.SuspendLayout();
			this.toolStripLayer.SuspendLayout();
			this.toolStripDiagnosis.SuspendLayout();
			this.toolStripLeft.SuspendLayout();
			this.toolStripRight.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.panelDocuments.SuspendLayout();
			this.panelPageDivider.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemFile,
			this.MenuItemEdit,
			this.MenuItemView,
			this.MenuItemInsertObjects,
			this.MenuItemDraw,
			this._f21cf_,
			this.MenuItemProject,
			this.MenuItemLibrary,
			this.MenuItemSimulation,
			this.MenuItemDiagnosis,
			this.MenuItemDidactics,
			this.MenuItemTools,
			this.MenuItemWindow,
			this.MenuItemHelp});
			this.menuStrip1.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuStrip1.Name = "menuStrip1";
			// 
			// MenuItemFile
			// 
			this.MenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemNew,
			this.MenuItemOpen,
			this.MenuItemCloseFile,
			this.MenuItemCloseProject,
			this.toolStripSeparatorFile,
			this.MenuItemSaveFile,
			this.MenuItemSaveFileAs,
			this.MenuItemSaveAll,
			this.MenuItemSaveAsTemplate,
			this.MenuItemSaveProjectAsComponentLibrary,
			this.toolStripSeparatorImport,
			this.MenuItemImportDXF,
			this.MenuItemExportCircuit,
			this.toolStripSeparator1,
			this.MenuItemPageSetup,
			this.MenuItemPrintFile,
			this.MenuItemPagePreview,
			this.toolStripSeparatorSave,
			this.MenuItemRecentFiles,
			this.MenuItemRecentProjects,
			this._f2255_,
			this.toolStripSeparator2,
			this.MenuItemQuit});
			this.MenuItemFile.Name = "MenuItemFile";
			this.MenuItemFile.Text = "~MenuItemFile";
			// 
			// MenuItemEdit
			// 
			this.MenuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemUndo,
			this.MenuItemRedo,
			this.toolStripSeparator3,
			this.MenuItemCut,
			this.MenuItemCopy,
			this.MenuItemPaste,
			this.MenuItemDelete,
			this.toolStripSeparator4,
			this.MenuItemSelectAll,
			this.toolStripSeparatorGroup,
			this.MenuItemGroup,
			this.MenuItemUngroup,
			this.MenuItemCreateMacro,
			this.MenuItemEditList,
			this.toolStripSeparatorAlign,
			this.MenuItemAlign,
			this.MenuItemRotate,
			this.MenuItemMirror,
			this.MenuItemTransform,
			this.toolStripSeparatorTransform1,
			this.MenuItemEditPolyline,
			this.MenuItemConnectAutomatically,
			this.MenuItemConnectContacts,
			this.MenuItemDisconnectContacts,
			this.MenuItemCreateCrossReference,
			this.MenuItemDefineAndDeleteConnector,
			this.MenuItemDrawConnector,
			this.MenuItemDeleteConnector,
			this.MenuItemEditDiagramComponent,
			this.toolStripSeparatorTransform2,
			this.MenuItemProperties});
			this.MenuItemEdit.Name = "MenuItemEdit";
			this.MenuItemEdit.Text = "~MenuItemEdit";
			// 
			// MenuItemView
			// 
			this.MenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemViewNoZoom,
			this.MenuItemViewZoomIn,
			this.MenuItemViewZoomOut,
			this.MenuItemViewZoomRect,
			this.MenuItemViewFitToWindow,
			this.MenuItemViewPreviousView,
			this.toolStripSeparatorZoom,
			this.MenuItemViewCircuitDiagram,
			this.MenuItemViewPartsList,
			this.MenuItemViewGrafcet,
			this.toolStripSeparatorViewOptions,
			this.MenuItemShowGrid,
			this.MenuItemShowPageBorders,
			this.MenuItemShowRulers,
			this.MenuItemShowPageDividers,
			this.MenuItemShowConnectorSnap,
			this.MenuItemShowComponentTooltip,
			this.MenuItemProtectConnectorTexts,
			this.MenuItemDisplayConnectorDescriptions,
			this.MenuItemDisplayTerminalDirections,
			this.MenuItemDisplaySwitchingElementsTable,
			this._f21ce_,
			this.toolStripSeparatorLayer3,
			this.MenuItemLayers,
			this.toolStripSeparatorToolWindows,
			this.MenuItemViewWindows,
			this.MenuItemViewToolbars,
			this.MenuItemViewStatusBar});
			this.MenuItemView.Name = "MenuItemView";
			this.MenuItemView.Text = "~MenuItemView";
			// 
			// MenuItemInsertObjects
			// 
			this.MenuItemInsertObjects.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemInsertFromCatalogue,
			this.MenuItemInsertFromFile,
			this.toolStripSeparatorInsert,
			this.MenuItemInsertFromCustomDB,
			this.MenuItemFindProduct,
			this.MenuItemInsertFromZalleviaCartOnline,
			this.MenuItemInsertFromZalleviaCartOffline,
			this.MenuItemDrawSymbol});
			this.MenuItemInsertObjects.Name = "MenuItemInsertObjects";
			this.MenuItemInsertObjects.Text = "~MenuItemInsertObjects";
			// 
			// MenuItemDraw
			// 
			this.MenuItemDraw.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemDrawLine,
			this.MenuItemDrawConductionLine,
			this.MenuItemDrawPolyLine,
			this.toolStripSeparatorDraw,
			this.MenuItemDrawRectangle,
			this.MenuItemDrawCircle,
			this.MenuItemDrawEllipse,
			this.toolStripSeparatorDrawText,
			this.MenuItemDrawText,
			this.MenuItemDrawImage,
			this.toolStripSeparatorTerminals,
			this.MenuItemDrawTerm,
			this.MenuItemDrawTerms,
			this.toolStripSeparatorCable,
			this.MenuItemDrawCable,
			this._f225e_,
			this.toolStripSeparatorLists,
			this.MenuItemDrawPartsList,
			this.MenuItemDrawFlexList,
			this.MenuItemDrawStaticTable,
			this.MenuItemDrawContactImage,
			this.toolStripSeparatorTerminalDiagram,
			this.MenuItemDrawTerminalAssignmentDiagram,
			this.MenuItemDrawCableList,
			this.MenuItemDrawTubeList,
			this.MenuItemDrawWiringList,
			this.toolStripSeparatorCableMap,
			this.MenuItemDrawCableMap,
			this.toolStripSeparatorDimension,
			this.MenuItemDimension});
			this.MenuItemDraw.Name = "MenuItemDraw";
			this.MenuItemDraw.Text = "~MenuItemDraw";
			// 
			// _f21cf_
			// 
			this._f21cf_.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemCircuitProps,
			this.MenuItemCircuitSize,
			this.MenuItemPaperSize,
			this.MenuItemCircuitLanguage,
			this.MenuItemCircuitDrawingLayers,
			this.MenuItemCircuitDrawingFrame,
			this.toolStripSeparatorCheck,
			this.MenuItemCheckDrawing,
			this.toolStripSeparatorPartsList,
			this.MenuItemPartsListProps,
			this.MenuItemExportPartsList,
			this.MenuItemRenumberPageDesignations,
			this.MenuItemPageManageCables,
			this.MenuItemManageTerminalLists});
			this._f21cf_.Name = "_f21cf_";
			// 
			// MenuItemProject
			// 
			this.MenuItemProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemProjectAddPage,
			this.MenuItemProjectRemovePage,
			this.toolStripSeparatorProjectFiles,
			this.MenuItemAddFile,
			this.MenuItemRemoveFile,
			this.MenuItemAddFolder,
			this.toolStripSeparator9,
			this.MenuItemManageTerminals,
			this.MenuItemManageTerminalAssignments,
			this.MenuItemManageCables,
			this.MenuItemManageFixedPosNo,
			this.MenuItemManageCrossReferences,
			this.MenuItemManageVirtualObjects,
			this.MenuItemManageProjectTemplates,
			this.toolStripSeparatorRenumber,
			this.MenuItemRenumberDesignations,
			this.MenuItemRenumberProjectPages,
			this.toolStripSeparatorManage1,
			this.MenuItemProjectDrawingFrame,
			this.MenuItemProjectDrawingLevels,
			this.MenuItemProjectLanguage,
			this._f2275_,
			this.MenuItemSecondaryRefDesignations,
			this.MenuItemNewDESIGStandard,
			this.MenuItemProjectProps});
			this.MenuItemProject.Name = "MenuItemProject";
			this.MenuItemProject.Text = "~MenuItemProject";
			// 
			// MenuItemLibrary
			// 
			this.MenuItemLibrary.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemAddLibrary,
			this.MenuItemNewLibrary,
			this.MenuItemRemoveActiveLibrary,
			this.toolStripSeparatorLibrary,
			this.MenuItemRenameActiveLibrary,
			this.MenuItemEditLibrary,
			this.MenuItemSetCurrentLibNotEditable,
			this.MenuItemSaveLibrary,
			this.MenuItemSortLibrary,
			this.toolStripSeparatorComponentLibrary,
			this.MenuItemAddExistingSymbolFolder});
			this.MenuItemLibrary.Name = "MenuItemLibrary";
			this.MenuItemLibrary.Text = "~MenuItemLibrary";
			// 
			// MenuItemSimulation
			// 
			this.MenuItemSimulation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemSimStart,
			this.MenuItemSimPause,
			this.MenuItemSimStop,
			this.MenuItemSimReset,
			this.toolStripSeparatorOPC1,
			this.MenuItemOPC});
			this.MenuItemSimulation.Name = "MenuItemSimulation";
			this.MenuItemSimulation.Text = "~MenuItemSimulation";
			// 
			// MenuItemDiagnosis
			// 
			this.MenuItemDiagnosis.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemShowDiagnosisToolStrip,
			this.toolStripSeparatorMeters,
			this.MenuItemInsertVirtualVoltageMeter,
			this.MenuItemInsertVirtualCurrentMeter,
			this.MenuItemInsertVirtualPressureMeter,
			this.MenuItemInsertVirtualFlowMeter,
			this.MenuItemInsertVirtualUniversalMeter,
			this.toolStripSeparatorRepair,
			this.MenuItemActivateRepairMode,
			this.toolStripSeparatorFailureConfig,
			this.MenuItemManageFailureConfig,
			this.MenuItemFailureConfigurations});
			this.MenuItemDiagnosis.Name = "MenuItemDiagnosis";
			this.MenuItemDiagnosis.Text = "~MenuItemDiagnosis";
			// 
			// MenuItemDidactics
			// 
			this.MenuItemDidactics.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemTutorial,
			this.MenuItemComponentLibrary,
			this.MenuItemDidacticsMaterial,
			this.toolStripSeparator5,
			this.MenuItemPresentation,
			this.MenuItemExtPresentation,
			this.toolStripSeparatorDidactics,
			this.MenuItemDidactics1,
			this.MenuItemDidactics2,
			this.MenuItemDidactics3,
			this.MenuItemDidactics4,
			this.MenuItemDidactics5,
			this.MenuItemDidactics6,
			this.MenuItemDidactics7,
			this.MenuItemDidactics8,
			this.MenuItemDidactics9,
			this.MenuItemDidactics10,
			this.MenuItemDidactics11,
			this.toolStripSeparatorSampleCircuits,
			this.MenuItemSampleCircuits,
			this.MenuItemComponentDescription});
			this.MenuItemDidactics.Name = "MenuItemDidactics";
			this.MenuItemDidactics.Text = "~MenuItemDidactics";
			// 
			// MenuItemTools
			// 
			this.MenuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemOptions,
			this.MenuItemCustomize,
			this.MenuItemCustomizeRibbon,
			this.MenuItemProfiles,
			this.toolStripSeparatorOptions,
			this.MenuItemRestoreDefaults,
			this.MenuItemLanguage,
			this.MenuItemTranslationTable,
			this.MenuItemCustomDatabase,
			this.toolStripSeparator11,
			this.MenuItemExpertMode});
			this.MenuItemTools.Name = "MenuItemTools";
			this.MenuItemTools.Text = "~MenuItemTools";
			// 
			// MenuItemWindow
			// 
			this.MenuItemWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemNewWindow,
			this.toolStripSeparatorWindow,
			this.MenuItemCascadeWindows,
			this.MenuItemTileHorizontal,
			this.MenuItemTileVertical,
			this.MenuItemCloseAllWindows,
			this.toolStripSeparator7});
			this.MenuItemWindow.Name = "MenuItemWindow";
			this.MenuItemWindow.Text = "~MenuItemWindow";
			// 
			// MenuItemHelp
			// 
			this.MenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemHelpContents,
			this.MenuItemVideoTutorials,
			this.MenuItemHelpIndex,
			this.MenuItemHelpSearch,
			this.toolStripSeparatorHelp,
			this.MenuItemCheckForUpdates,
			this.MenuItemVersionHistory,
			this.toolStripSeparator10,
			this.MenuItemLicense,
			this.MenuItemAbout});
			this.MenuItemHelp.Name = "MenuItemHelp";
			this.MenuItemHelp.Text = "~MenuItemHelp";
			// 
			// MenuItemNew
			// 
			this.MenuItemNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemProjectNew,
			this.MenuItemNewPage,
			this.MenuItemNewPopup,
			this.MenuItemNewProjectTemplate});
			this.MenuItemNew.Name = "MenuItemNew";
			this.MenuItemNew.Text = "~MenuItemNew";
			// 
			// MenuItemOpen
			// 
			this.MenuItemOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemOpenFile,
			this.MenuItemOpenProject,
			this.MenuItemOpenRecent});
			this.MenuItemOpen.Name = "MenuItemOpen";
			this.MenuItemOpen.Text = "~MenuItemOpen";
			// 
			// MenuItemCloseFile
			// 
			this.MenuItemCloseFile.Name = "MenuItemCloseFile";
			this.MenuItemCloseFile.Text = "~MenuItemCloseFile";
			this.MenuItemCloseFile.Click += new System.EventHandler(this.MenuItemCloseFile_Click);
			// 
			// MenuItemCloseProject
			// 
			this.MenuItemCloseProject.Name = "MenuItemCloseProject";
			this.MenuItemCloseProject.Text = "~MenuItemCloseProject";
			this.MenuItemCloseProject.Click += new System.EventHandler(this.MenuItemCloseProject_Click);
			// 
			// toolStripSeparatorFile
			// 
			this.toolStripSeparatorFile.Name = "toolStripSeparatorFile";
			// 
			// MenuItemSaveFile
			// 
			this.MenuItemSaveFile.Name = "MenuItemSaveFile";
			this.MenuItemSaveFile.Text = "~MenuItemSaveFile";
			this.MenuItemSaveFile.Click += new System.EventHandler(this._f1d4c_);
			// 
			// MenuItemSaveFileAs
			// 
			this.MenuItemSaveFileAs.Name = "MenuItemSaveFileAs";
			this.MenuItemSaveFileAs.Text = "~MenuItemSaveFileAs";
			this.MenuItemSaveFileAs.Click += new System.EventHandler(this.MenuItemSaveFileAs_Click);
			// 
			// MenuItemSaveAll
			// 
			this.MenuItemSaveAll.Name = "MenuItemSaveAll";
			this.MenuItemSaveAll.Text = "~MenuItemSaveAll";
			this.MenuItemSaveAll.Click += new System.EventHandler(this.TabCircuitFormed);
			// 
			// MenuItemSaveAsTemplate
			// 
			this.MenuItemSaveAsTemplate.Name = "MenuItemSaveAsTemplate";
			this.MenuItemSaveAsTemplate.Text = "~MenuItemSaveAsTemplate";
			// 
			// MenuItemSaveProjectAsComponentLibrary
			// 
			this.MenuItemSaveProjectAsComponentLibrary.Name = "MenuItemSaveProjectAsComponentLibrary";
			this.MenuItemSaveProjectAsComponentLibrary.Text = "~MenuItemSaveProjectAsComponentLibrary";
			this.MenuItemSaveProjectAsComponentLibrary.Click += new System.EventHandler(this.SaveProjectAsLibrary);
			// 
			// toolStripSeparatorImport
			// 
			this.toolStripSeparatorImport.Name = "toolStripSeparatorImport";
			// 
			// MenuItemImportDXF
			// 
			this.MenuItemImportDXF.Name = "MenuItemImportDXF";
			this.MenuItemImportDXF.Text = "~MenuItemImportDXF";
			this.MenuItemImportDXF.Click += new System.EventHandler(this.MenuItemImportDXF_Click);
			// 
			// MenuItemExportCircuit
			// 
			this.MenuItemExportCircuit.Name = "MenuItemExportCircuit";
			this.MenuItemExportCircuit.Text = "~MenuItemExportCircuit";
			this.MenuItemExportCircuit.Click += new System.EventHandler(this.MenuItemExportCircuit_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// MenuItemPageSetup
			// 
			this.MenuItemPageSetup.Name = "MenuItemPageSetup";
			this.MenuItemPageSetup.Text = "~MenuItemPageSetup";
			this.MenuItemPageSetup.Click += new System.EventHandler(this.MenuItemPageSetup_Click);
			// 
			// MenuItemPrintFile
			// 
			this.MenuItemPrintFile.Name = "MenuItemPrintFile";
			this.MenuItemPrintFile.Text = "~MenuItemPrintFile";
			this.MenuItemPrintFile.Click += new System.EventHandler(this.MenuItemPrintFile_Click);
			// 
			// MenuItemPagePreview
			// 
			this.MenuItemPagePreview.Name = "MenuItemPagePreview";
			this.MenuItemPagePreview.Text = "~MenuItemPagePreview";
			this.MenuItemPagePreview.Click += new System.EventHandler(this._f1e59_);
			// 
			// toolStripSeparatorSave
			// 
			this.toolStripSeparatorSave.Name = "toolStripSeparatorSave";
			// 
			// MenuItemRecentFiles
			// 
			this.MenuItemRecentFiles.Name = "MenuItemRecentFiles";
			this.MenuItemRecentFiles.Text = "~MenuItemRecentFiles";
			// 
			// MenuItemRecentProjects
			// 
			this.MenuItemRecentProjects.Name = "MenuItemRecentProjects";
			this.MenuItemRecentProjects.Text = "~MenuItemRecentProjects";
			// 
			// _f2255_
			// 
			this._f2255_.Name = "_f2255_";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// MenuItemQuit
			// 
			this.MenuItemQuit.Name = "MenuItemQuit";
			this.MenuItemQuit.Text = "~MenuItemQuit";
			this.MenuItemQuit.Click += new System.EventHandler(this.MenuItemQuit_Click);
			// 
			// MenuItemProjectNew
			// 
			this.MenuItemProjectNew.Name = "MenuItemProjectNew";
			this.MenuItemProjectNew.Text = "~MenuItemProjectNew";
			this.MenuItemProjectNew.Click += new System.EventHandler(this.NewProject_Click);
			// 
			// MenuItemNewPage
			// 
			this.MenuItemNewPage.Name = "MenuItemNewPage";
			this.MenuItemNewPage.Text = "~MenuItemNewPage";
			this.MenuItemNewPage.Click += new System.EventHandler(this.CreateCircuit_Click);
			// 
			// MenuItemNewPopup
			// 
			this.MenuItemNewPopup.Name = "MenuItemNewPopup";
			this.MenuItemNewPopup.Text = "~MenuItemNewPopup";
			this.MenuItemNewPopup.Click += new System.EventHandler(this.MenuItemProjectNew_Click);
			// 
			// MenuItemNewProjectTemplate
			// 
			this.MenuItemNewProjectTemplate.Name = "MenuItemNewProjectTemplate";
			this.MenuItemNewProjectTemplate.Text = "~MenuItemNewProjectTemplate";
			this.MenuItemNewProjectTemplate.Click += new System.EventHandler(this.MenuItemNewProjectTemplate_Click);
			// 
			// MenuItemOpenFile
			// 
			this.MenuItemOpenFile.Name = "MenuItemOpenFile";
			this.MenuItemOpenFile.Text = "~MenuItemOpenFile";
			this.MenuItemOpenFile.Click += new System.EventHandler(this.OpenFile_Click);
			// 
			// MenuItemOpenProject
			// 
			this.MenuItemOpenProject.Name = "MenuItemOpenProject";
			this.MenuItemOpenProject.Text = "~MenuItemOpenProject";
			this.MenuItemOpenProject.Click += new System.EventHandler(this.MenuItemOpenProject_Click);
			// 
			// MenuItemOpenRecent
			// 
			this.MenuItemOpenRecent.Name = "MenuItemOpenRecent";
			this.MenuItemOpenRecent.Text = "~MenuItemOpenRecent";
			// 
			// MenuItemUndo
			// 
			this.MenuItemUndo.Name = "MenuItemUndo";
			this.MenuItemUndo.Text = "~MenuItemUndo";
			this.MenuItemUndo.Click += new System.EventHandler(this.MenuItemProjectUndo_Click);
			// 
			// MenuItemRedo
			// 
			this.MenuItemRedo.Name = "MenuItemRedo";
			this.MenuItemRedo.Text = "~MenuItemRedo";
			this.MenuItemRedo.Click += new System.EventHandler(this.MenuItemProjectRedo_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			// 
			// MenuItemCut
			// 
			this.MenuItemCut.Name = "MenuItemCut";
			this.MenuItemCut.Text = "~MenuItemCut";
			this.MenuItemCut.Click += new System.EventHandler(this.MenuItemCut_Click);
			// 
			// MenuItemCopy
			// 
			this.MenuItemCopy.Name = "MenuItemCopy";
			this.MenuItemCopy.Text = "~MenuItemCopy";
			this.MenuItemCopy.Click += new System.EventHandler(this.MenuItemCopy_Click);
			// 
			// MenuItemPaste
			// 
			this.MenuItemPaste.Name = "MenuItemPaste";
			this.MenuItemPaste.Text = "~MenuItemPaste";
			this.MenuItemPaste.Click += new System.EventHandler(this.MenuItemPaste_Click);
			// 
			// MenuItemDelete
			// 
			this.MenuItemDelete.Name = "MenuItemDelete";
			this.MenuItemDelete.Text = "~MenuItemDelete";
			this.MenuItemDelete.Click += new System.EventHandler(this.MenuItemDelete_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// MenuItemSelectAll
			// 
			this.MenuItemSelectAll.Name = "MenuItemSelectAll";
			this.MenuItemSelectAll.Text = "~MenuItemSelectAll";
			this.MenuItemSelectAll.Click += new System.EventHandler(this.MenuItemSelectAll_Click);
			// 
			// toolStripSeparatorGroup
			// 
			this.toolStripSeparatorGroup.Name = "toolStripSeparatorGroup";
			// 
			// MenuItemGroup
			// 
			this.MenuItemGroup.Name = "MenuItemGroup";
			this.MenuItemGroup.Text = "~MenuItemGroup";
			this.MenuItemGroup.Click += new System.EventHandler(this.MenuItemGroup_Click);
			// 
			// MenuItemUngroup
			// 
			this.MenuItemUngroup.Name = "MenuItemUngroup";
			this.MenuItemUngroup.Text = "~MenuItemUngroup";
			this.MenuItemUngroup.Click += new System.EventHandler(this.MenuItemUngroup_Click);
			// 
			// MenuItemCreateMacro
			// 
			this.MenuItemCreateMacro.Name = "MenuItemCreateMacro";
			this.MenuItemCreateMacro.Text = "~MenuItemCreateMacro";
			this.MenuItemCreateMacro.Click += new System.EventHandler(this.MenuItemCreateMacro_Click);
			// 
			// MenuItemEditList
			// 
			this.MenuItemEditList.Name = "MenuItemEditList";
			this.MenuItemEditList.Text = "~MenuItemEditList";
			this.MenuItemEditList.Click += new System.EventHandler(this.MenuItemEditList_Click);
			// 
			// toolStripSeparatorAlign
			// 
			this.toolStripSeparatorAlign.Name = "toolStripSeparatorAlign";
			// 
			// MenuItemAlign
			// 
			this.MenuItemAlign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemAlignLeft,
			this.MenuItemAlignHCenter,
			this.MenuItemAlignRight,
			this.toolStripSeparatorAlignV,
			this.MenuItemAlignTop,
			this.MenuItemAlignVCenter,
			this.MenuItemAlignBottom});
			this.MenuItemAlign.Name = "MenuItemAlign";
			this.MenuItemAlign.Text = "~MenuItemAlign";
			// 
			// MenuItemRotate
			// 
			this.MenuItemRotate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemRotate90,
			this.MenuItemRotate180,
			this.MenuItemRotate270,
			this.MenuItemRotateRight});
			this.MenuItemRotate.Name = "MenuItemRotate";
			this.MenuItemRotate.Text = "~MenuItemRotate";
			this.MenuItemRotate.Click += new System.EventHandler(this._f1e81_);
			// 
			// MenuItemMirror
			// 
			this.MenuItemMirror.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemMirrorHorizontally,
			this.MenuItemMirrorVertically});
			this.MenuItemMirror.Name = "MenuItemMirror";
			this.MenuItemMirror.Text = "~MenuItemMirror";
			// 
			// MenuItemTransform
			// 
			this.MenuItemTransform.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemTransformOptions});
			this.MenuItemTransform.Name = "MenuItemTransform";
			this.MenuItemTransform.Text = "~MenuItemTransform";
			// 
			// toolStripSeparatorTransform1
			// 
			this.toolStripSeparatorTransform1.Name = "toolStripSeparatorTransform1";
			// 
			// MenuItemEditPolyline
			// 
			this.MenuItemEditPolyline.Name = "MenuItemEditPolyline";
			this.MenuItemEditPolyline.Text = "~MenuItemEditPolyline";
			this.MenuItemEditPolyline.Click += new System.EventHandler(this.MenuItemEditPolyline_Click);
			// 
			// MenuItemConnectAutomatically
			// 
			this.MenuItemConnectAutomatically.Name = "MenuItemConnectAutomatically";
			this.MenuItemConnectAutomatically.Text = "~MenuItemConnectAutomatically";
			this.MenuItemConnectAutomatically.Click += new System.EventHandler(this.MenuItemConnectAutomatically_Click);
			// 
			// MenuItemConnectContacts
			// 
			this.MenuItemConnectContacts.Name = "MenuItemConnectContacts";
			this.MenuItemConnectContacts.Text = "~MenuItemConnectContacts";
			// 
			// MenuItemDisconnectContacts
			// 
			this.MenuItemDisconnectContacts.Name = "MenuItemDisconnectContacts";
			this.MenuItemDisconnectContacts.Text = "~MenuItemDisconnectContacts";
			// 
			// MenuItemCreateCrossReference
			// 
			this.MenuItemCreateCrossReference.Name = "MenuItemCreateCrossReference";
			this.MenuItemCreateCrossReference.Text = "~MenuItemCreateCrossReference";
			this.MenuItemCreateCrossReference.Click += new System.EventHandler(this.MenuItemCreateCrossReference_Click);
			// 
			// MenuItemDefineAndDeleteConnector
			// 
			this.MenuItemDefineAndDeleteConnector.Name = "MenuItemDefineAndDeleteConnector";
			this.MenuItemDefineAndDeleteConnector.Text = "~MenuItemDefineAndDeleteConnector";
			this.MenuItemDefineAndDeleteConnector.Click += new System.EventHandler(this._f1fee_);
			// 
			// MenuItemDrawConnector
			// 
			this.MenuItemDrawConnector.Name = "MenuItemDrawConnector";
			this.MenuItemDrawConnector.Text = "~MenuItemDrawConnector";
			this.MenuItemDrawConnector.Click += new System.EventHandler(this._f1fee_);
			// 
			// MenuItemDeleteConnector
			// 
			this.MenuItemDeleteConnector.Name = "MenuItemDeleteConnector";
			this.MenuItemDeleteConnector.Text = "~MenuItemDeleteConnector";
			this.MenuItemDeleteConnector.Click += new System.EventHandler(this.MenuItemDeleteConnector_Click);
			// 
			// MenuItemEditDiagramComponent
			// 
			this.MenuItemEditDiagramComponent.Name = "MenuItemEditDiagramComponent";
			this.MenuItemEditDiagramComponent.Text = "~MenuItemEditDiagramComponent";
			this.MenuItemEditDiagramComponent.Click += new System.EventHandler(this.MenuItemEditDiagramComponent_Click);
			// 
			// toolStripSeparatorTransform2
			// 
			this.toolStripSeparatorTransform2.Name = "toolStripSeparatorTransform2";
			// 
			// MenuItemProperties
			// 
			this.MenuItemProperties.Name = "MenuItemProperties";
			this.MenuItemProperties.Text = "~MenuItemProperties";
			this.MenuItemProperties.Click += new System.EventHandler(this.MenuItemProperties_Click);
			// 
			// MenuItemAlignLeft
			// 
			this.MenuItemAlignLeft.Name = "MenuItemAlignLeft";
			this.MenuItemAlignLeft.Text = "~MenuItemAlignLeft";
			this.MenuItemAlignLeft.Click += new System.EventHandler(this.MenuItemAlignLeft_Click);
			// 
			// MenuItemAlignHCenter
			// 
			this.MenuItemAlignHCenter.Name = "MenuItemAlignHCenter";
			this.MenuItemAlignHCenter.Text = "~MenuItemAlignHCenter";
			this.MenuItemAlignHCenter.Click += new System.EventHandler(this.MenuItemAlignHCenter_Click);
			// 
			// MenuItemAlignRight
			// 
			this.MenuItemAlignRight.Name = "MenuItemAlignRight";
			this.MenuItemAlignRight.Text = "~MenuItemAlignRight";
			this.MenuItemAlignRight.Click += new System.EventHandler(this.MenuItemAlignRight_Click);
			// 
			// toolStripSeparatorAlignV
			// 
			this.toolStripSeparatorAlignV.Name = "toolStripSeparatorAlignV";
			// 
			// MenuItemAlignTop
			// 
			this.MenuItemAlignTop.Name = "MenuItemAlignTop";
			this.MenuItemAlignTop.Text = "~MenuItemAlignTop";
			this.MenuItemAlignTop.Click += new System.EventHandler(this.MenuItemAlignTop_Click);
			// 
			// MenuItemAlignVCenter
			// 
			this.MenuItemAlignVCenter.Name = "MenuItemAlignVCenter";
			this.MenuItemAlignVCenter.Text = "~MenuItemAlignVCenter";
			this.MenuItemAlignVCenter.Click += new System.EventHandler(this.MenuItemAlignVCenter_Click);
			// 
			// MenuItemAlignBottom
			// 
			this.MenuItemAlignBottom.Name = "MenuItemAlignBottom";
			this.MenuItemAlignBottom.Text = "~MenuItemAlignBottom";
			this.MenuItemAlignBottom.Click += new System.EventHandler(this.MenuItemAlignBottom_Click);
			// 
			// MenuItemRotate90
			// 
			this.MenuItemRotate90.Name = "MenuItemRotate90";
			this.MenuItemRotate90.Text = "~MenuItemRotate90";
			this.MenuItemRotate90.Click += new System.EventHandler(this._f1e81_);
			// 
			// MenuItemRotate180
			// 
			this.MenuItemRotate180.Name = "MenuItemRotate180";
			this.MenuItemRotate180.Text = "~MenuItemRotate180";
			this.MenuItemRotate180.Click += new System.EventHandler(this.MenuItemRotate180_Click);
			// 
			// MenuItemRotate270
			// 
			this.MenuItemRotate270.Name = "MenuItemRotate270";
			this.MenuItemRotate270.Text = "~MenuItemRotate270";
			this.MenuItemRotate270.Click += new System.EventHandler(this._f1e83_);
			// 
			// MenuItemRotateRight
			// 
			this.MenuItemRotateRight.Name = "MenuItemRotateRight";
			this.MenuItemRotateRight.Text = "~MenuItemRotateRight";
			this.MenuItemRotateRight.Click += new System.EventHandler(this._f1e83_);
			// 
			// MenuItemMirrorHorizontally
			// 
			this.MenuItemMirrorHorizontally.Name = "MenuItemMirrorHorizontally";
			this.MenuItemMirrorHorizontally.Text = "~MenuItemMirrorHorizontally";
			this.MenuItemMirrorHorizontally.Click += new System.EventHandler(this.MenuItemMirrorHorizontally_Click);
			// 
			// MenuItemMirrorVertically
			// 
			this.MenuItemMirrorVertically.Name = "MenuItemMirrorVertically";
			this.MenuItemMirrorVertically.Text = "~MenuItemMirrorVertically";
			this.MenuItemMirrorVertically.Click += new System.EventHandler(this.MenuItemMirrorVertically_Click);
			// 
			// MenuItemTransformOptions
			// 
			this.MenuItemTransformOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemEnableScale,
			this.MenuItemEnableRotate});
			this.MenuItemTransformOptions.Name = "MenuItemTransformOptions";
			this.MenuItemTransformOptions.Text = "~MenuItemTransformOptions";
			// 
			// MenuItemEnableScale
			// 
			this.MenuItemEnableScale.Name = "MenuItemEnableScale";
			this.MenuItemEnableScale.Text = "~MenuItemEnableScale";
			this.MenuItemEnableScale.Click += new System.EventHandler(this.MenuItemEnableScale_Click);
			// 
			// MenuItemEnableRotate
			// 
			this.MenuItemEnableRotate.Name = "MenuItemEnableRotate";
			this.MenuItemEnableRotate.Text = "~MenuItemEnableRotate";
			this.MenuItemEnableRotate.Click += new System.EventHandler(this.MenuItemEnableRotate_Click);
			// 
			// MenuItemViewNoZoom
			// 
			this.MenuItemViewNoZoom.Name = "MenuItemViewNoZoom";
			this.MenuItemViewNoZoom.Text = "~MenuItemViewNoZoom";
			this.MenuItemViewNoZoom.Click += new System.EventHandler(this.MenuItemViewNoZoom_Click);
			// 
			// MenuItemViewZoomIn
			// 
			this.MenuItemViewZoomIn.Name = "MenuItemViewZoomIn";
			this.MenuItemViewZoomIn.Text = "~MenuItemViewZoomIn";
			this.MenuItemViewZoomIn.Click += new System.EventHandler(this.MenuItemViewZoomIn_Click);
			// 
			// MenuItemViewZoomOut
			// 
			this.MenuItemViewZoomOut.Name = "MenuItemViewZoomOut";
			this.MenuItemViewZoomOut.Text = "~MenuItemViewZoomOut";
			this.MenuItemViewZoomOut.Click += new System.EventHandler(this.MenuItemViewZoomOut_Click);
			// 
			// MenuItemViewZoomRect
			// 
			this.MenuItemViewZoomRect.Name = "MenuItemViewZoomRect";
			this.MenuItemViewZoomRect.Text = "~MenuItemViewZoomRect";
			this.MenuItemViewZoomRect.Click += new System.EventHandler(this.MenuItemViewZoomRect_Click);
			// 
			// MenuItemViewFitToWindow
			// 
			this.MenuItemViewFitToWindow.Name = "MenuItemViewFitToWindow";
			this.MenuItemViewFitToWindow.Text = "~MenuItemViewFitToWindow";
			this.MenuItemViewFitToWindow.Click += new System.EventHandler(this.MenuItemViewZoomAll_Click);
			// 
			// MenuItemViewPreviousView
			// 
			this.MenuItemViewPreviousView.Name = "MenuItemViewPreviousView";
			this.MenuItemViewPreviousView.Text = "~MenuItemViewPreviousView";
			this.MenuItemViewPreviousView.Click += new System.EventHandler(this.MenuItemViewPreviousView_Click);
			// 
			// toolStripSeparatorZoom
			// 
			this.toolStripSeparatorZoom.Name = "toolStripSeparatorZoom";
			// 
			// MenuItemViewCircuitDiagram
			// 
			this.MenuItemViewCircuitDiagram.Name = "MenuItemViewCircuitDiagram";
			this.MenuItemViewCircuitDiagram.Text = "~MenuItemViewCircuitDiagram";
			this.MenuItemViewCircuitDiagram.Click += new System.EventHandler(this.MenuItemViewCircuitDiagram_Click);
			// 
			// MenuItemViewPartsList
			// 
			this.MenuItemViewPartsList.Name = "MenuItemViewPartsList";
			this.MenuItemViewPartsList.Text = "~MenuItemViewPartsList";
			this.MenuItemViewPartsList.Click += new System.EventHandler(this.MenuItemViewPartsList_Click);
			// 
			// MenuItemViewGrafcet
			// 
			this.MenuItemViewGrafcet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemGrafcetDesignationIfAvailable,
			this.MenuItemGrafcetAlwaysFormula,
			this.MenuItemGrafcetSingleElementOptions});
			this.MenuItemViewGrafcet.Name = "MenuItemViewGrafcet";
			this.MenuItemViewGrafcet.Text = "~MenuItemViewGrafcet";
			// 
			// toolStripSeparatorViewOptions
			// 
			this.toolStripSeparatorViewOptions.Name = "toolStripSeparatorViewOptions";
			// 
			// MenuItemShowGrid
			// 
			this.MenuItemShowGrid.Name = "MenuItemShowGrid";
			this.MenuItemShowGrid.Text = "~MenuItemShowGrid";
			this.MenuItemShowGrid.Click += new System.EventHandler(this.MenuItemShowGrid_Click);
			// 
			// MenuItemShowPageBorders
			// 
			this.MenuItemShowPageBorders.Name = "MenuItemShowPageBorders";
			this.MenuItemShowPageBorders.Text = "~MenuItemShowPageBorders";
			this.MenuItemShowPageBorders.Click += new System.EventHandler(this.MenuItemShowPageBorders_Click);
			// 
			// MenuItemShowRulers
			// 
			this.MenuItemShowRulers.Name = "MenuItemShowRulers";
			this.MenuItemShowRulers.Text = "~MenuItemShowRulers";
			this.MenuItemShowRulers.Click += new System.EventHandler(this.MenuItemShowRulers_Click);
			// 
			// MenuItemShowPageDividers
			// 
			this.MenuItemShowPageDividers.Name = "MenuItemShowPageDividers";
			this.MenuItemShowPageDividers.Text = "~MenuItemShowPageDividers";
			this.MenuItemShowPageDividers.Click += new System.EventHandler(this.MenuItemShowPageDividers_Click);
			// 
			// MenuItemShowConnectorSnap
			// 
			this.MenuItemShowConnectorSnap.Name = "MenuItemShowConnectorSnap";
			this.MenuItemShowConnectorSnap.Text = "~MenuItemShowConnectorSnap";
			// 
			// MenuItemShowComponentTooltip
			// 
			this.MenuItemShowComponentTooltip.Name = "MenuItemShowComponentTooltip";
			this.MenuItemShowComponentTooltip.Text = "~MenuItemShowComponentTooltip";
			// 
			// MenuItemProtectConnectorTexts
			// 
			this.MenuItemProtectConnectorTexts.Name = "MenuItemProtectConnectorTexts";
			this.MenuItemProtectConnectorTexts.Text = "~MenuItemProtectConnectorTexts";
			this.MenuItemProtectConnectorTexts.Click += new System.EventHandler(this.MenuItemProtectConnectorTexts_Click);
			// 
			// MenuItemDisplayConnectorDescriptions
			// 
			this.MenuItemDisplayConnectorDescriptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemDisplayConnectorDescriptionsAll,
			this.MenuItemDisplayConnectorDescriptionsIndividual,
			this.MenuItemDisplayConnectorDescriptionsNone});
			this.MenuItemDisplayConnectorDescriptions.Name = "MenuItemDisplayConnectorDescriptions";
			this.MenuItemDisplayConnectorDescriptions.Text = "~MenuItemDisplayConnectorDescriptions";
			// 
			// MenuItemDisplayTerminalDirections
			// 
			this.MenuItemDisplayTerminalDirections.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemTerminalDirectionsAll,
			this.MenuItemTerminalDirectionsIndividual,
			this.MenuItemTerminalDirectionsNone});
			this.MenuItemDisplayTerminalDirections.Name = "MenuItemDisplayTerminalDirections";
			this.MenuItemDisplayTerminalDirections.Text = "~MenuItemDisplayTerminalDirections";
			// 
			// MenuItemDisplaySwitchingElementsTable
			// 
			this.MenuItemDisplaySwitchingElementsTable.Name = "MenuItemDisplaySwitchingElementsTable";
			this.MenuItemDisplaySwitchingElementsTable.Text = "~MenuItemDisplaySwitchingElementsTable";
			this.MenuItemDisplaySwitchingElementsTable.Click += new System.EventHandler(this.MenuItemDisplaySwitchingElementsTable_Click);
			// 
			// _f21ce_
			// 
			this._f21ce_.Name = "_f21ce_";
			// 
			// toolStripSeparatorLayer3
			// 
			this.toolStripSeparatorLayer3.Name = "toolStripSeparatorLayer3";
			// 
			// MenuItemLayers
			// 
			this.MenuItemLayers.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemLayerSettings});
			this.MenuItemLayers.Name = "MenuItemLayers";
			this.MenuItemLayers.Text = "~MenuItemLayers";
			// 
			// toolStripSeparatorToolWindows
			// 
			this.toolStripSeparatorToolWindows.Name = "toolStripSeparatorToolWindows";
			// 
			// MenuItemViewWindows
			// 
			this.MenuItemViewWindows.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemViewProject,
			this.MenuItemViewCompLib,
			this.MenuItemViewObjectBrowser,
			this.MenuItemOverviewWindow});
			this.MenuItemViewWindows.Name = "MenuItemViewWindows";
			this.MenuItemViewWindows.Text = "~MenuItemViewWindows";
			// 
			// MenuItemViewToolbars
			// 
			this.MenuItemViewToolbars.Name = "MenuItemViewToolbars";
			this.MenuItemViewToolbars.Text = "~MenuItemViewToolbars";
			// 
			// MenuItemViewStatusBar
			// 
			this.MenuItemViewStatusBar.Name = "MenuItemViewStatusBar";
			this.MenuItemViewStatusBar.Text = "~MenuItemViewStatusBar";
			// 
			// MenuItemGrafcetDesignationIfAvailable
			// 
			this.MenuItemGrafcetDesignationIfAvailable.Name = "MenuItemGrafcetDesignationIfAvailable";
			this.MenuItemGrafcetDesignationIfAvailable.Text = "~MenuItemGrafcetDesignationIfAvailable";
			this.MenuItemGrafcetDesignationIfAvailable.Click += new System.EventHandler(this.MenuItemGrafcetDesignationIfAvailable_Click);
			// 
			// MenuItemGrafcetAlwaysFormula
			// 
			this.MenuItemGrafcetAlwaysFormula.Name = "MenuItemGrafcetAlwaysFormula";
			this.MenuItemGrafcetAlwaysFormula.Text = "~MenuItemGrafcetAlwaysFormula";
			this.MenuItemGrafcetAlwaysFormula.Click += new System.EventHandler(this.MenuItemGrafcetAlwaysFormula_Click);
			// 
			// MenuItemGrafcetSingleElementOptions
			// 
			this.MenuItemGrafcetSingleElementOptions.Name = "MenuItemGrafcetSingleElementOptions";
			this.MenuItemGrafcetSingleElementOptions.Text = "~MenuItemGrafcetSingleElementOptions";
			this.MenuItemGrafcetSingleElementOptions.Click += new System.EventHandler(this.MenuItemGrafcetSingleElementOptions_Click);
			// 
			// MenuItemDisplayConnectorDescriptionsAll
			// 
			this.MenuItemDisplayConnectorDescriptionsAll.Name = "MenuItemDisplayConnectorDescriptionsAll";
			this.MenuItemDisplayConnectorDescriptionsAll.Text = "~MenuItemDisplayConnectorDescriptionsAll";
			this.MenuItemDisplayConnectorDescriptionsAll.Click += new System.EventHandler(this._f20c6_);
			// 
			// MenuItemDisplayConnectorDescriptionsIndividual
			// 
			this.MenuItemDisplayConnectorDescriptionsIndividual.Name = "MenuItemDisplayConnectorDescriptionsIndividual";
			this.MenuItemDisplayConnectorDescriptionsIndividual.Text = "~MenuItemDisplayConnectorDescriptionsIndividual";
			this.MenuItemDisplayConnectorDescriptionsIndividual.Click += new System.EventHandler(this._f20c6_);
			// 
			// MenuItemDisplayConnectorDescriptionsNone
			// 
			this.MenuItemDisplayConnectorDescriptionsNone.Name = "MenuItemDisplayConnectorDescriptionsNone";
			this.MenuItemDisplayConnectorDescriptionsNone.Text = "~MenuItemDisplayConnectorDescriptionsNone";
			this.MenuItemDisplayConnectorDescriptionsNone.Click += new System.EventHandler(this._f20c6_);
			// 
			// MenuItemTerminalDirectionsAll
			// 
			this.MenuItemTerminalDirectionsAll.Name = "MenuItemTerminalDirectionsAll";
			this.MenuItemTerminalDirectionsAll.Text = "~MenuItemTerminalDirectionsAll";
			this.MenuItemTerminalDirectionsAll.Click += new System.EventHandler(this._f20c5_);
			// 
			// MenuItemTerminalDirectionsIndividual
			// 
			this.MenuItemTerminalDirectionsIndividual.Name = "MenuItemTerminalDirectionsIndividual";
			this.MenuItemTerminalDirectionsIndividual.Text = "~MenuItemTerminalDirectionsIndividual";
			this.MenuItemTerminalDirectionsIndividual.Click += new System.EventHandler(this._f20c5_);
			// 
			// MenuItemTerminalDirectionsNone
			// 
			this.MenuItemTerminalDirectionsNone.Name = "MenuItemTerminalDirectionsNone";
			this.MenuItemTerminalDirectionsNone.Text = "~MenuItemTerminalDirectionsNone";
			this.MenuItemTerminalDirectionsNone.Click += new System.EventHandler(this._f20c5_);
			// 
			// MenuItemLayerSettings
			// 
			this.MenuItemLayerSettings.Name = "MenuItemLayerSettings";
			this.MenuItemLayerSettings.Text = "~MenuItemLayerSettings";
			// 
			// MenuItemViewProject
			// 
			this.MenuItemViewProject.Name = "MenuItemViewProject";
			this.MenuItemViewProject.Text = "~MenuItemViewProject";
			this.MenuItemViewProject.Click += new System.EventHandler(this.ToggleProjectView_Click);
			// 
			// MenuItemViewCompLib
			// 
			this.MenuItemViewCompLib.Name = "MenuItemViewCompLib";
			this.MenuItemViewCompLib.Text = "~MenuItemViewCompLib";
			this.MenuItemViewCompLib.Click += new System.EventHandler(this.MenuItemViewCompLib_Click);
			// 
			// MenuItemViewObjectBrowser
			// 
			this.MenuItemViewObjectBrowser.Name = "MenuItemViewObjectBrowser";
			this.MenuItemViewObjectBrowser.Text = "~MenuItemViewObjectBrowser";
			this.MenuItemViewObjectBrowser.Click += new System.EventHandler(this.MenuItemViewObjectBrowser_Click);
			// 
			// MenuItemOverviewWindow
			// 
			this.MenuItemOverviewWindow.Name = "MenuItemOverviewWindow";
			this.MenuItemOverviewWindow.Text = "~MenuItemOverviewWindow";
			this.MenuItemOverviewWindow.Click += new System.EventHandler(this.MenuItemOverviewWindow_Click);
			// 
			// MenuItemInsertFromCatalogue
			// 
			this.MenuItemInsertFromCatalogue.Name = "MenuItemInsertFromCatalogue";
			this.MenuItemInsertFromCatalogue.Text = "~MenuItemInsertFromCatalogue";
			this.MenuItemInsertFromCatalogue.Click += new System.EventHandler(this.MenuItemInsertFromCatalogue_Click);
			// 
			// MenuItemInsertFromFile
			// 
			this.MenuItemInsertFromFile.Name = "MenuItemInsertFromFile";
			this.MenuItemInsertFromFile.Text = "~MenuItemInsertFromFile";
			this.MenuItemInsertFromFile.Click += new System.EventHandler(this.ImportProductCatalog_Click);
			// 
			// toolStripSeparatorInsert
			// 
			this.toolStripSeparatorInsert.Name = "toolStripSeparatorInsert";
			// 
			// MenuItemInsertFromCustomDB
			// 
			this.MenuItemInsertFromCustomDB.Name = "MenuItemInsertFromCustomDB";
			this.MenuItemInsertFromCustomDB.Text = "~MenuItemInsertFromCustomDB";
			// 
			// MenuItemFindProduct
			// 
			this.MenuItemFindProduct.Name = "MenuItemFindProduct";
			this.MenuItemFindProduct.Text = "~MenuItemFindProduct";
			this.MenuItemFindProduct.Click += new System.EventHandler(this.MenuItemFindProduct_Click);
			// 
			// MenuItemInsertFromZalleviaCartOnline
			// 
			this.MenuItemInsertFromZalleviaCartOnline.Name = "MenuItemInsertFromZalleviaCartOnline";
			this.MenuItemInsertFromZalleviaCartOnline.Text = "~MenuItemInsertFromZalleviaCartOnline";
			this.MenuItemInsertFromZalleviaCartOnline.Click += new System.EventHandler(this.OnFirstOptionClick);
			// 
			// MenuItemInsertFromZalleviaCartOffline
			// 
			this.MenuItemInsertFromZalleviaCartOffline.Name = "MenuItemInsertFromZalleviaCartOffline";
			this.MenuItemInsertFromZalleviaCartOffline.Text = "~MenuItemInsertFromZalleviaCartOffline";
			this.MenuItemInsertFromZalleviaCartOffline.Click += new System.EventHandler(this.OnSecondOptionClick);
			// 
			// MenuItemDrawSymbol
			// 
			this.MenuItemDrawSymbol.Name = "MenuItemDrawSymbol";
			this.MenuItemDrawSymbol.Text = "~MenuItemDrawSymbol";
			this.MenuItemDrawSymbol.Click += new System.EventHandler(this.MenuItemDrawSymbol_Click);
			// 
			// MenuItemDrawLine
			// 
			this.MenuItemDrawLine.Name = "MenuItemDrawLine";
			this.MenuItemDrawLine.Text = "~MenuItemDrawLine";
			this.MenuItemDrawLine.Click += new System.EventHandler(this.MenuItemDrawLine_Click);
			// 
			// MenuItemDrawConductionLine
			// 
			this.MenuItemDrawConductionLine.Name = "MenuItemDrawConductionLine";
			this.MenuItemDrawConductionLine.Text = "~MenuItemDrawConductionLine";
			this.MenuItemDrawConductionLine.Click += new System.EventHandler(this.MenuItemDrawConductionLine_Click);
			// 
			// MenuItemDrawPolyLine
			// 
			this.MenuItemDrawPolyLine.Name = "MenuItemDrawPolyLine";
			this.MenuItemDrawPolyLine.Text = "~MenuItemDrawPolyLine";
			this.MenuItemDrawPolyLine.Click += new System.EventHandler(this.MenuItemDrawPolyLine_Click);
			// 
			// toolStripSeparatorDraw
			// 
			this.toolStripSeparatorDraw.Name = "toolStripSeparatorDraw";
			// 
			// MenuItemDrawRectangle
			// 
			this.MenuItemDrawRectangle.Name = "MenuItemDrawRectangle";
			this.MenuItemDrawRectangle.Text = "~MenuItemDrawRectangle";
			this.MenuItemDrawRectangle.Click += new System.EventHandler(this.MenuItemDrawRectangle_Click);
			// 
			// MenuItemDrawCircle
			// 
			this.MenuItemDrawCircle.Name = "MenuItemDrawCircle";
			this.MenuItemDrawCircle.Text = "~MenuItemDrawCircle";
			this.MenuItemDrawCircle.Click += new System.EventHandler(this.MenuItemDrawCircle_Click);
			// 
			// MenuItemDrawEllipse
			// 
			this.MenuItemDrawEllipse.Name = "MenuItemDrawEllipse";
			this.MenuItemDrawEllipse.Text = "~MenuItemDrawEllipse";
			this.MenuItemDrawEllipse.Click += new System.EventHandler(this.MenuItemDrawEllipse_Click);
			// 
			// toolStripSeparatorDrawText
			// 
			this.toolStripSeparatorDrawText.Name = "toolStripSeparatorDrawText";
			// 
			// MenuItemDrawText
			// 
			this.MenuItemDrawText.Name = "MenuItemDrawText";
			this.MenuItemDrawText.Text = "~MenuItemDrawText";
			this.MenuItemDrawText.Click += new System.EventHandler(this.MenuItemDrawText_Click);
			// 
			// MenuItemDrawImage
			// 
			this.MenuItemDrawImage.Name = "MenuItemDrawImage";
			this.MenuItemDrawImage.Text = "~MenuItemDrawImage";
			this.MenuItemDrawImage.Click += new System.EventHandler(this.MenuItemDrawImage_Click);
			// 
			// toolStripSeparatorTerminals
			// 
			this.toolStripSeparatorTerminals.Name = "toolStripSeparatorTerminals";
			// 
			// MenuItemDrawTerm
			// 
			this.MenuItemDrawTerm.Name = "MenuItemDrawTerm";
			this.MenuItemDrawTerm.Text = "~MenuItemDrawTerm";
			this.MenuItemDrawTerm.Click += new System.EventHandler(this.MenuItemDrawTerm_Click);
			// 
			// MenuItemDrawTerms
			// 
			this.MenuItemDrawTerms.Name = "MenuItemDrawTerms";
			this.MenuItemDrawTerms.Text = "~MenuItemDrawTerms";
			this.MenuItemDrawTerms.Click += new System.EventHandler(this.MenuItemDrawTerms_Click);
			// 
			// toolStripSeparatorCable
			// 
			this.toolStripSeparatorCable.Name = "toolStripSeparatorCable";
			// 
			// MenuItemDrawCable
			// 
			this.MenuItemDrawCable.Name = "MenuItemDrawCable";
			this.MenuItemDrawCable.Text = "~MenuItemDrawCable";
			this.MenuItemDrawCable.Click += new System.EventHandler(this.MenuItemDrawCable_Click);
			// 
			// _f225e_
			// 
			this._f225e_.Name = "_f225e_";
			this._f225e_.Click += new System.EventHandler(this._f20c8_);
			// 
			// toolStripSeparatorLists
			// 
			this.toolStripSeparatorLists.Name = "toolStripSeparatorLists";
			// 
			// MenuItemDrawPartsList
			// 
			this.MenuItemDrawPartsList.Name = "MenuItemDrawPartsList";
			this.MenuItemDrawPartsList.Text = "~MenuItemDrawPartsList";
			// 
			// MenuItemDrawFlexList
			// 
			this.MenuItemDrawFlexList.Name = "MenuItemDrawFlexList";
			this.MenuItemDrawFlexList.Text = "~MenuItemDrawFlexList";
			this.MenuItemDrawFlexList.Click += new System.EventHandler(this.MenuItemDrawFlexList_Click);
			// 
			// MenuItemDrawStaticTable
			// 
			this.MenuItemDrawStaticTable.Name = "MenuItemDrawStaticTable";
			this.MenuItemDrawStaticTable.Text = "~MenuItemDrawStaticTable";
			this.MenuItemDrawStaticTable.Click += new System.EventHandler(this.OnDrawStaticTableClick);
			// 
			// MenuItemDrawContactImage
			// 
			this.MenuItemDrawContactImage.Name = "MenuItemDrawContactImage";
			this.MenuItemDrawContactImage.Text = "~MenuItemDrawContactImage";
			// 
			// toolStripSeparatorTerminalDiagram
			// 
			this.toolStripSeparatorTerminalDiagram.Name = "toolStripSeparatorTerminalDiagram";
			// 
			// MenuItemDrawTerminalAssignmentDiagram
			// 
			this.MenuItemDrawTerminalAssignmentDiagram.Name = "MenuItemDrawTerminalAssignmentDiagram";
			this.MenuItemDrawTerminalAssignmentDiagram.Text = "~MenuItemDrawTerminalAssignmentDiagram";
			this.MenuItemDrawTerminalAssignmentDiagram.Click += new System.EventHandler(this.MenuItemDrawTerminalAssignmentDiagram_Click);
			// 
			// MenuItemDrawCableList
			// 
			this.MenuItemDrawCableList.Name = "MenuItemDrawCableList";
			this.MenuItemDrawCableList.Text = "~MenuItemDrawCableList";
			this.MenuItemDrawCableList.Click += new System.EventHandler(this.MenuItemDrawCableList_Click);
			// 
			// MenuItemDrawTubeList
			// 
			this.MenuItemDrawTubeList.Name = "MenuItemDrawTubeList";
			this.MenuItemDrawTubeList.Text = "~MenuItemDrawTubeList";
			this.MenuItemDrawTubeList.Click += new System.EventHandler(this.MenuItemDrawTubeList_Click);
			// 
			// MenuItemDrawWiringList
			// 
			this.MenuItemDrawWiringList.Name = "MenuItemDrawWiringList";
			this.MenuItemDrawWiringList.Text = "~MenuItemDrawWiringList";
			this.MenuItemDrawWiringList.Click += new System.EventHandler(this.MenuItemDrawWiringList_Click);
			// 
			// toolStripSeparatorCableMap
			// 
			this.toolStripSeparatorCableMap.Name = "toolStripSeparatorCableMap";
			// 
			// MenuItemDrawCableMap
			// 
			this.MenuItemDrawCableMap.Name = "MenuItemDrawCableMap";
			this.MenuItemDrawCableMap.Text = "~MenuItemDrawCableMap";
			this.MenuItemDrawCableMap.Click += new System.EventHandler(this.MenuItemDrawCableMap_Click);
			// 
			// toolStripSeparatorDimension
			// 
			this.toolStripSeparatorDimension.Name = "toolStripSeparatorDimension";
			// 
			// MenuItemDimension
			// 
			this.MenuItemDimension.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemDimH,
			this.MenuItemDimV,
			this.MenuItemDimD,
			this.MenuItemDimA,
			this.MenuItemDimF});
			this.MenuItemDimension.Name = "MenuItemDimension";
			this.MenuItemDimension.Text = "~MenuItemDimension";
			// 
			// MenuItemDimH
			// 
			this.MenuItemDimH.Name = "MenuItemDimH";
			this.MenuItemDimH.Text = "~MenuItemDimH";
			this.MenuItemDimH.Click += new System.EventHandler(this.MenuItemDimH_Click);
			// 
			// MenuItemDimV
			// 
			this.MenuItemDimV.Name = "MenuItemDimV";
			this.MenuItemDimV.Text = "~MenuItemDimV";
			this.MenuItemDimV.Click += new System.EventHandler(this.MenuItemDimV_Click);
			// 
			// MenuItemDimD
			// 
			this.MenuItemDimD.Name = "MenuItemDimD";
			this.MenuItemDimD.Text = "~MenuItemDimD";
			this.MenuItemDimD.Click += new System.EventHandler(this.MenuItemDimD_Click);
			// 
			// MenuItemDimA
			// 
			this.MenuItemDimA.Name = "MenuItemDimA";
			this.MenuItemDimA.Text = "~MenuItemDimA";
			this.MenuItemDimA.Click += new System.EventHandler(this.MenuItemDimA_Click);
			// 
			// MenuItemDimF
			// 
			this.MenuItemDimF.Name = "MenuItemDimF";
			this.MenuItemDimF.Text = "~MenuItemDimF";
			this.MenuItemDimF.Click += new System.EventHandler(this.MenuItemDimF_Click);
			// 
			// MenuItemCircuitProps
			// 
			this.MenuItemCircuitProps.Name = "MenuItemCircuitProps";
			this.MenuItemCircuitProps.Text = "~MenuItemCircuitProps";
			this.MenuItemCircuitProps.Click += new System.EventHandler(this.CircuitProps_Click);
			// 
			// MenuItemCircuitSize
			// 
			this.MenuItemCircuitSize.Name = "MenuItemCircuitSize";
			this.MenuItemCircuitSize.Text = "~MenuItemCircuitSize";
			this.MenuItemCircuitSize.Click += new System.EventHandler(this.CircuitPaperSize_Click);
			// 
			// MenuItemPaperSize
			// 
			this.MenuItemPaperSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemPaperSizeA0,
			this.MenuItemPaperSizeA1,
			this.MenuItemPaperSizeA2,
			this.MenuItemPaperSizeA3,
			this.MenuItemPaperSizeA4,
			this.MenuItemPaperSizeUser});
			this.MenuItemPaperSize.Name = "MenuItemPaperSize";
			this.MenuItemPaperSize.Text = "~MenuItemPaperSize";
			this.MenuItemPaperSize.Click += new System.EventHandler(this.CircuitPaperSize_Click);
			// 
			// MenuItemCircuitLanguage
			// 
			this.MenuItemCircuitLanguage.Name = "MenuItemCircuitLanguage";
			this.MenuItemCircuitLanguage.Text = "~MenuItemCircuitLanguage";
			this.MenuItemCircuitLanguage.Click += new System.EventHandler(this.CircuitLanguage_Click);
			// 
			// MenuItemCircuitDrawingLayers
			// 
			this.MenuItemCircuitDrawingLayers.Name = "MenuItemCircuitDrawingLayers";
			this.MenuItemCircuitDrawingLayers.Text = "~MenuItemCircuitDrawingLayers";
			this.MenuItemCircuitDrawingLayers.Click += new System.EventHandler(this._f1f76_);
			// 
			// MenuItemCircuitDrawingFrame
			// 
			this.MenuItemCircuitDrawingFrame.Name = "MenuItemCircuitDrawingFrame";
			this.MenuItemCircuitDrawingFrame.Text = "~MenuItemCircuitDrawingFrame";
			this.MenuItemCircuitDrawingFrame.Click += new System.EventHandler(this.CircuitDrawingFrame_Click);
			// 
			// toolStripSeparatorCheck
			// 
			this.toolStripSeparatorCheck.Name = "toolStripSeparatorCheck";
			// 
			// MenuItemCheckDrawing
			// 
			this.MenuItemCheckDrawing.Name = "MenuItemCheckDrawing";
			this.MenuItemCheckDrawing.Text = "~MenuItemCheckDrawing";
			this.MenuItemCheckDrawing.Click += new System.EventHandler(this.CheckDrawingMenu_Click);
			// 
			// toolStripSeparatorPartsList
			// 
			this.toolStripSeparatorPartsList.Name = "toolStripSeparatorPartsList";
			// 
			// MenuItemPartsListProps
			// 
			this.MenuItemPartsListProps.Name = "MenuItemPartsListProps";
			this.MenuItemPartsListProps.Text = "~MenuItemPartsListProps";
			this.MenuItemPartsListProps.Click += new System.EventHandler(this.MenuItemPartsListProps_Click);
			// 
			// MenuItemExportPartsList
			// 
			this.MenuItemExportPartsList.Name = "MenuItemExportPartsList";
			this.MenuItemExportPartsList.Text = "~MenuItemExportPartsList";
			// 
			// MenuItemRenumberPageDesignations
			// 
			this.MenuItemRenumberPageDesignations.Name = "MenuItemRenumberPageDesignations";
			this.MenuItemRenumberPageDesignations.Text = "~MenuItemRenumberPageDesignations";
			// 
			// MenuItemPageManageCables
			// 
			this.MenuItemPageManageCables.Name = "MenuItemPageManageCables";
			this.MenuItemPageManageCables.Text = "~MenuItemPageManageCables";
			this.MenuItemPageManageCables.Click += new System.EventHandler(this.MenuItemManageTerminalStrips_Click);
			// 
			// MenuItemManageTerminalLists
			// 
			this.MenuItemManageTerminalLists.Name = "MenuItemManageTerminalLists";
			this.MenuItemManageTerminalLists.Text = "~MenuItemManageTerminalLists";
			this.MenuItemManageTerminalLists.Click += new System.EventHandler(this.MenuItemManageTerminalStrips_Click);
			// 
			// MenuItemPaperSizeA0
			// 
			this.MenuItemPaperSizeA0.Name = "MenuItemPaperSizeA0";
			this.MenuItemPaperSizeA0.Text = "~MenuItemPaperSizeA0";
			// 
			// MenuItemPaperSizeA1
			// 
			this.MenuItemPaperSizeA1.Name = "MenuItemPaperSizeA1";
			this.MenuItemPaperSizeA1.Text = "~MenuItemPaperSizeA1";
			// 
			// MenuItemPaperSizeA2
			// 
			this.MenuItemPaperSizeA2.Name = "MenuItemPaperSizeA2";
			this.MenuItemPaperSizeA2.Text = "~MenuItemPaperSizeA2";
			// 
			// MenuItemPaperSizeA3
			// 
			this.MenuItemPaperSizeA3.Name = "MenuItemPaperSizeA3";
			this.MenuItemPaperSizeA3.Text = "~MenuItemPaperSizeA3";
			// 
			// MenuItemPaperSizeA4
			// 
			this.MenuItemPaperSizeA4.Name = "MenuItemPaperSizeA4";
			this.MenuItemPaperSizeA4.Text = "~MenuItemPaperSizeA4";
			// 
			// MenuItemPaperSizeUser
			// 
			this.MenuItemPaperSizeUser.Name = "MenuItemPaperSizeUser";
			this.MenuItemPaperSizeUser.Text = "~MenuItemPaperSizeUser";
			// 
			// MenuItemProjectAddPage
			// 
			this.MenuItemProjectAddPage.Name = "MenuItemProjectAddPage";
			this.MenuItemProjectAddPage.Text = "~MenuItemProjectAddPage";
			this.MenuItemProjectAddPage.Click += new System.EventHandler(this.AddActiveCircuitToProject_Click);
			// 
			// MenuItemProjectRemovePage
			// 
			this.MenuItemProjectRemovePage.Name = "MenuItemProjectRemovePage";
			this.MenuItemProjectRemovePage.Text = "~MenuItemProjectRemovePage";
			this.MenuItemProjectRemovePage.Click += new System.EventHandler(this.RemoveActiveCircuitFromProject_Click);
			// 
			// toolStripSeparatorProjectFiles
			// 
			this.toolStripSeparatorProjectFiles.Name = "toolStripSeparatorProjectFiles";
			// 
			// MenuItemAddFile
			// 
			this.MenuItemAddFile.Name = "MenuItemAddFile";
			this.MenuItemAddFile.Text = "~MenuItemAddFile";
			this.MenuItemAddFile.Click += new System.EventHandler(this.MenuItemAddFile_Click);
			// 
			// MenuItemRemoveFile
			// 
			this.MenuItemRemoveFile.Name = "MenuItemRemoveFile";
			this.MenuItemRemoveFile.Text = "~MenuItemRemoveFile";
			// 
			// MenuItemAddFolder
			// 
			this.MenuItemAddFolder.Name = "MenuItemAddFolder";
			this.MenuItemAddFolder.Text = "~MenuItemAddFolder";
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			// 
			// MenuItemManageTerminals
			// 
			this.MenuItemManageTerminals.Name = "MenuItemManageTerminals";
			this.MenuItemManageTerminals.Text = "~MenuItemManageTerminals";
			this.MenuItemManageTerminals.Click += new System.EventHandler(this.MenuItemManageTerminalStrips_Click);
			// 
			// MenuItemManageTerminalAssignments
			// 
			this.MenuItemManageTerminalAssignments.Name = "MenuItemManageTerminalAssignments";
			this.MenuItemManageTerminalAssignments.Text = "~MenuItemManageTerminalAssignments";
			// 
			// MenuItemManageCables
			// 
			this.MenuItemManageCables.Name = "MenuItemManageCables";
			this.MenuItemManageCables.Text = "~MenuItemManageCables";
			this.MenuItemManageCables.Click += new System.EventHandler(this.MenuItemManageTerminalStrips_Click);
			// 
			// MenuItemManageFixedPosNo
			// 
			this.MenuItemManageFixedPosNo.Name = "MenuItemManageFixedPosNo";
			this.MenuItemManageFixedPosNo.Text = "~MenuItemManageFixedPosNo";
			this.MenuItemManageFixedPosNo.Click += new System.EventHandler(this.MenuItemManageFixedPosNo_Click);
			// 
			// MenuItemManageCrossReferences
			// 
			this.MenuItemManageCrossReferences.Name = "MenuItemManageCrossReferences";
			this.MenuItemManageCrossReferences.Text = "~MenuItemManageCrossReferences";
			this.MenuItemManageCrossReferences.Click += new System.EventHandler(this.MenuItemManageCrossReferences_Click);
			// 
			// MenuItemManageVirtualObjects
			// 
			this.MenuItemManageVirtualObjects.Name = "MenuItemManageVirtualObjects";
			this.MenuItemManageVirtualObjects.Text = "~MenuItemManageVirtualObjects";
			this.MenuItemManageVirtualObjects.Click += new System.EventHandler(this.MenuItemManageTerminalStrips_Click);
			// 
			// MenuItemManageProjectTemplates
			// 
			this.MenuItemManageProjectTemplates.Name = "MenuItemManageProjectTemplates";
			this.MenuItemManageProjectTemplates.Text = "~MenuItemManageProjectTemplates";
			this.MenuItemManageProjectTemplates.Click += new System.EventHandler(this.OnManageTemplatesClick);
			// 
			// toolStripSeparatorRenumber
			// 
			this.toolStripSeparatorRenumber.Name = "toolStripSeparatorRenumber";
			// 
			// MenuItemRenumberDesignations
			// 
			this.MenuItemRenumberDesignations.Name = "MenuItemRenumberDesignations";
			this.MenuItemRenumberDesignations.Text = "~MenuItemRenumberDesignations";
			this.MenuItemRenumberDesignations.Click += new System.EventHandler(this.MenuItemRenumberDesignations_Click);
			// 
			// MenuItemRenumberProjectPages
			// 
			this.MenuItemRenumberProjectPages.Name = "MenuItemRenumberProjectPages";
			this.MenuItemRenumberProjectPages.Text = "~MenuItemRenumberProjectPages";
			this.MenuItemRenumberProjectPages.Click += new System.EventHandler(this.OnCircuitNumberingClick);
			// 
			// toolStripSeparatorManage1
			// 
			this.toolStripSeparatorManage1.Name = "toolStripSeparatorManage1";
			// 
			// MenuItemProjectDrawingFrame
			// 
			this.MenuItemProjectDrawingFrame.Name = "MenuItemProjectDrawingFrame";
			this.MenuItemProjectDrawingFrame.Text = "~MenuItemProjectDrawingFrame";
			this.MenuItemProjectDrawingFrame.Click += new System.EventHandler(this.ProjectDrawingFrame_Click);
			// 
			// MenuItemProjectDrawingLevels
			// 
			this.MenuItemProjectDrawingLevels.Name = "MenuItemProjectDrawingLevels";
			this.MenuItemProjectDrawingLevels.Text = "~MenuItemProjectDrawingLevels";
			this.MenuItemProjectDrawingLevels.Click += new System.EventHandler(this.ProjectDrawingLevels_Click);
			// 
			// MenuItemProjectLanguage
			// 
			this.MenuItemProjectLanguage.Name = "MenuItemProjectLanguage";
			this.MenuItemProjectLanguage.Text = "~MenuItemProjectLanguage";
			this.MenuItemProjectLanguage.Click += new System.EventHandler(this.ProjectLanguage_Click);
			// 
			// _f2275_
			// 
			this._f2275_.Name = "_f2275_";
			this._f2275_.Click += new System.EventHandler(this.MenuItemRenumberProjectDesignations_Click);
			// 
			// MenuItemSecondaryRefDesignations
			// 
			this.MenuItemSecondaryRefDesignations.Name = "MenuItemSecondaryRefDesignations";
			this.MenuItemSecondaryRefDesignations.Text = "~MenuItemSecondaryRefDesignations";
			this.MenuItemSecondaryRefDesignations.Click += new System.EventHandler(this._f20b5_);
			// 
			// MenuItemNewDESIGStandard
			// 
			this.MenuItemNewDESIGStandard.Name = "MenuItemNewDESIGStandard";
			this.MenuItemNewDESIGStandard.Text = "~MenuItemNewDESIGStandard";
			this.MenuItemNewDESIGStandard.Click += new System.EventHandler(this._f20b4_);
			// 
			// MenuItemProjectProps
			// 
			this.MenuItemProjectProps.Name = "MenuItemProjectProps";
			this.MenuItemProjectProps.Text = "~MenuItemProjectProps";
			this.MenuItemProjectProps.Click += new System.EventHandler(this.ProjectProperties_Click);
			// 
			// MenuItemAddLibrary
			// 
			this.MenuItemAddLibrary.Name = "MenuItemAddLibrary";
			this.MenuItemAddLibrary.Text = "~MenuItemAddLibrary";
			this.MenuItemAddLibrary.Click += new System.EventHandler(this.OpenLibraryClick);
			// 
			// MenuItemNewLibrary
			// 
			this.MenuItemNewLibrary.Name = "MenuItemNewLibrary";
			this.MenuItemNewLibrary.Text = "~MenuItemNewLibrary";
			this.MenuItemNewLibrary.Click += new System.EventHandler(this.NewLibrary_Click);
			// 
			// MenuItemRemoveActiveLibrary
			// 
			this.MenuItemRemoveActiveLibrary.Name = "MenuItemRemoveActiveLibrary";
			this.MenuItemRemoveActiveLibrary.Text = "~MenuItemRemoveActiveLibrary";
			this.MenuItemRemoveActiveLibrary.Click += new System.EventHandler(this.LibraryCommand2Click);
			// 
			// toolStripSeparatorLibrary
			// 
			this.toolStripSeparatorLibrary.Name = "toolStripSeparatorLibrary";
			// 
			// MenuItemRenameActiveLibrary
			// 
			this.MenuItemRenameActiveLibrary.Name = "MenuItemRenameActiveLibrary";
			this.MenuItemRenameActiveLibrary.Text = "~MenuItemRenameActiveLibrary";
			this.MenuItemRenameActiveLibrary.Click += new System.EventHandler(this.LibraryCommand1Click);
			// 
			// MenuItemEditLibrary
			// 
			this.MenuItemEditLibrary.Name = "MenuItemEditLibrary";
			this.MenuItemEditLibrary.Text = "~MenuItemEditLibrary";
			this.MenuItemEditLibrary.Click += new System.EventHandler(this.LibraryCommand4Click);
			// 
			// MenuItemSetCurrentLibNotEditable
			// 
			this.MenuItemSetCurrentLibNotEditable.Name = "MenuItemSetCurrentLibNotEditable";
			this.MenuItemSetCurrentLibNotEditable.Text = "~MenuItemSetCurrentLibNotEditable";
			this.MenuItemSetCurrentLibNotEditable.Click += new System.EventHandler(this.LibraryCommand5Click);
			// 
			// MenuItemSaveLibrary
			// 
			this.MenuItemSaveLibrary.Name = "MenuItemSaveLibrary";
			this.MenuItemSaveLibrary.Text = "~MenuItemSaveLibrary";
			this.MenuItemSaveLibrary.Click += new System.EventHandler(this.LibraryCommand6Click);
			// 
			// MenuItemSortLibrary
			// 
			this.MenuItemSortLibrary.Name = "MenuItemSortLibrary";
			this.MenuItemSortLibrary.Text = "~MenuItemSortLibrary";
			this.MenuItemSortLibrary.Click += new System.EventHandler(this.LibraryCommand3Click);
			// 
			// toolStripSeparatorComponentLibrary
			// 
			this.toolStripSeparatorComponentLibrary.Name = "toolStripSeparatorComponentLibrary";
			// 
			// MenuItemAddExistingSymbolFolder
			// 
			this.MenuItemAddExistingSymbolFolder.Name = "MenuItemAddExistingSymbolFolder";
			this.MenuItemAddExistingSymbolFolder.Text = "~MenuItemAddExistingSymbolFolder";
			this.MenuItemAddExistingSymbolFolder.Click += new System.EventHandler(this.AddLibraryFolderClick);
			// 
			// MenuItemSimStart
			// 
			this.MenuItemSimStart.Name = "MenuItemSimStart";
			this.MenuItemSimStart.Text = "~MenuItemSimStart";
			// 
			// MenuItemSimPause
			// 
			this.MenuItemSimPause.Name = "MenuItemSimPause";
			this.MenuItemSimPause.Text = "~MenuItemSimPause";
			// 
			// MenuItemSimStop
			// 
			this.MenuItemSimStop.Name = "MenuItemSimStop";
			this.MenuItemSimStop.Text = "~MenuItemSimStop";
			// 
			// MenuItemSimReset
			// 
			this.MenuItemSimReset.Name = "MenuItemSimReset";
			this.MenuItemSimReset.Text = "~MenuItemSimReset";
			// 
			// toolStripSeparatorOPC1
			// 
			this.toolStripSeparatorOPC1.Name = "toolStripSeparatorOPC1";
			// 
			// MenuItemOPC
			// 
			this.MenuItemOPC.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemOPCEnableServer,
			this.MenuItemOPCSettings});
			this.MenuItemOPC.Name = "MenuItemOPC";
			this.MenuItemOPC.Text = "~MenuItemOPC";
			// 
			// MenuItemOPCEnableServer
			// 
			this.MenuItemOPCEnableServer.Name = "MenuItemOPCEnableServer";
			this.MenuItemOPCEnableServer.Text = "~MenuItemOPCEnableServer";
			this.MenuItemOPCEnableServer.Click += new System.EventHandler(this.MenuItemOPCEnableServer_Click);
			// 
			// MenuItemOPCSettings
			// 
			this.MenuItemOPCSettings.Name = "MenuItemOPCSettings";
			this.MenuItemOPCSettings.Text = "~MenuItemOPCSettings";
			// 
			// MenuItemShowDiagnosisToolStrip
			// 
			this.MenuItemShowDiagnosisToolStrip.Name = "MenuItemShowDiagnosisToolStrip";
			this.MenuItemShowDiagnosisToolStrip.Text = "~MenuItemShowDiagnosisToolStrip";
			// 
			// toolStripSeparatorMeters
			// 
			this.toolStripSeparatorMeters.Name = "toolStripSeparatorMeters";
			// 
			// MenuItemInsertVirtualVoltageMeter
			// 
			this.MenuItemInsertVirtualVoltageMeter.Name = "MenuItemInsertVirtualVoltageMeter";
			this.MenuItemInsertVirtualVoltageMeter.Text = "~MenuItemInsertVirtualVoltageMeter";
			this.MenuItemInsertVirtualVoltageMeter.Click += new System.EventHandler(this.OnInsertVirtualVoltageMeterClick);
			// 
			// MenuItemInsertVirtualCurrentMeter
			// 
			this.MenuItemInsertVirtualCurrentMeter.Name = "MenuItemInsertVirtualCurrentMeter";
			this.MenuItemInsertVirtualCurrentMeter.Text = "~MenuItemInsertVirtualCurrentMeter";
			this.MenuItemInsertVirtualCurrentMeter.Click += new System.EventHandler(this.OnInsertVirtualCurrentMeterClick);
			// 
			// MenuItemInsertVirtualPressureMeter
			// 
			this.MenuItemInsertVirtualPressureMeter.Name = "MenuItemInsertVirtualPressureMeter";
			this.MenuItemInsertVirtualPressureMeter.Text = "~MenuItemInsertVirtualPressureMeter";
			this.MenuItemInsertVirtualPressureMeter.Click += new System.EventHandler(this.OnInsertVirtualPressureMeterClick);
			// 
			// MenuItemInsertVirtualFlowMeter
			// 
			this.MenuItemInsertVirtualFlowMeter.Name = "MenuItemInsertVirtualFlowMeter";
			this.MenuItemInsertVirtualFlowMeter.Text = "~MenuItemInsertVirtualFlowMeter";
			this.MenuItemInsertVirtualFlowMeter.Click += new System.EventHandler(this.OnInsertVirtualFlowMeterClick);
			// 
			// MenuItemInsertVirtualUniversalMeter
			// 
			this.MenuItemInsertVirtualUniversalMeter.Name = "MenuItemInsertVirtualUniversalMeter";
			this.MenuItemInsertVirtualUniversalMeter.Text = "~MenuItemInsertVirtualUniversalMeter";
			this.MenuItemInsertVirtualUniversalMeter.Click += new System.EventHandler(this.OnInsertVirtualUniversalMeterClick);
			// 
			// toolStripSeparatorRepair
			// 
			this.toolStripSeparatorRepair.Name = "toolStripSeparatorRepair";
			// 
			// MenuItemActivateRepairMode
			// 
			this.MenuItemActivateRepairMode.Name = "MenuItemActivateRepairMode";
			this.MenuItemActivateRepairMode.Text = "~MenuItemActivateRepairMode";
			this.MenuItemActivateRepairMode.Click += new System.EventHandler(this.OnActivateRepairModeClick);
			// 
			// toolStripSeparatorFailureConfig
			// 
			this.toolStripSeparatorFailureConfig.Name = "toolStripSeparatorFailureConfig";
			// 
			// MenuItemManageFailureConfig
			// 
			this.MenuItemManageFailureConfig.Name = "MenuItemManageFailureConfig";
			this.MenuItemManageFailureConfig.Text = "~MenuItemManageFailureConfig";
			// 
			// MenuItemFailureConfigurations
			// 
			this.MenuItemFailureConfigurations.Name = "MenuItemFailureConfigurations";
			this.MenuItemFailureConfigurations.Text = "~MenuItemFailureConfigurations";
			// 
			// MenuItemTutorial
			// 
			this.MenuItemTutorial.Name = "MenuItemTutorial";
			this.MenuItemTutorial.Text = "~MenuItemTutorial";
			// 
			// MenuItemComponentLibrary
			// 
			this.MenuItemComponentLibrary.Name = "MenuItemComponentLibrary";
			this.MenuItemComponentLibrary.Text = "~MenuItemComponentLibrary";
			// 
			// MenuItemDidacticsMaterial
			// 
			this.MenuItemDidacticsMaterial.Name = "MenuItemDidacticsMaterial";
			this.MenuItemDidacticsMaterial.Text = "~MenuItemDidacticsMaterial";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			// 
			// MenuItemPresentation
			// 
			this.MenuItemPresentation.Name = "MenuItemPresentation";
			this.MenuItemPresentation.Text = "~MenuItemPresentation";
			// 
			// MenuItemExtPresentation
			// 
			this.MenuItemExtPresentation.Name = "MenuItemExtPresentation";
			this.MenuItemExtPresentation.Text = "~MenuItemExtPresentation";
			// 
			// toolStripSeparatorDidactics
			// 
			this.toolStripSeparatorDidactics.Name = "toolStripSeparatorDidactics";
			// 
			// MenuItemDidactics1
			// 
			this.MenuItemDidactics1.Name = "MenuItemDidactics1";
			this.MenuItemDidactics1.Text = "~MenuItemDidactics1";
			// 
			// MenuItemDidactics2
			// 
			this.MenuItemDidactics2.Name = "MenuItemDidactics2";
			this.MenuItemDidactics2.Text = "~MenuItemDidactics2";
			// 
			// MenuItemDidactics3
			// 
			this.MenuItemDidactics3.Name = "MenuItemDidactics3";
			this.MenuItemDidactics3.Text = "~MenuItemDidactics3";
			// 
			// MenuItemDidactics4
			// 
			this.MenuItemDidactics4.Name = "MenuItemDidactics4";
			this.MenuItemDidactics4.Text = "~MenuItemDidactics4";
			// 
			// MenuItemDidactics5
			// 
			this.MenuItemDidactics5.Name = "MenuItemDidactics5";
			this.MenuItemDidactics5.Text = "~MenuItemDidactics5";
			// 
			// MenuItemDidactics6
			// 
			this.MenuItemDidactics6.Name = "MenuItemDidactics6";
			this.MenuItemDidactics6.Text = "~MenuItemDidactics6";
			// 
			// MenuItemDidactics7
			// 
			this.MenuItemDidactics7.Name = "MenuItemDidactics7";
			this.MenuItemDidactics7.Text = "~MenuItemDidactics7";
			// 
			// MenuItemDidactics8
			// 
			this.MenuItemDidactics8.Name = "MenuItemDidactics8";
			this.MenuItemDidactics8.Text = "~MenuItemDidactics8";
			// 
			// MenuItemDidactics9
			// 
			this.MenuItemDidactics9.Name = "MenuItemDidactics9";
			this.MenuItemDidactics9.Text = "~MenuItemDidactics9";
			// 
			// MenuItemDidactics10
			// 
			this.MenuItemDidactics10.Name = "MenuItemDidactics10";
			this.MenuItemDidactics10.Text = "~MenuItemDidactics10";
			// 
			// MenuItemDidactics11
			// 
			this.MenuItemDidactics11.Name = "MenuItemDidactics11";
			this.MenuItemDidactics11.Text = "~MenuItemDidactics11";
			// 
			// toolStripSeparatorSampleCircuits
			// 
			this.toolStripSeparatorSampleCircuits.Name = "toolStripSeparatorSampleCircuits";
			// 
			// MenuItemSampleCircuits
			// 
			this.MenuItemSampleCircuits.Name = "MenuItemSampleCircuits";
			this.MenuItemSampleCircuits.Text = "~MenuItemSampleCircuits";
			// 
			// MenuItemComponentDescription
			// 
			this.MenuItemComponentDescription.Name = "MenuItemComponentDescription";
			this.MenuItemComponentDescription.Text = "~MenuItemComponentDescription";
			// 
			// MenuItemOptions
			// 
			this.MenuItemOptions.Name = "MenuItemOptions";
			this.MenuItemOptions.Text = "~MenuItemOptions";
			this.MenuItemOptions.Click += new System.EventHandler(this._f1ed2_);
			// 
			// MenuItemCustomize
			// 
			this.MenuItemCustomize.Name = "MenuItemCustomize";
			this.MenuItemCustomize.Text = "~MenuItemCustomize";
			this.MenuItemCustomize.Click += new System.EventHandler(this.OptionsMenuItem_Click);
			// 
			// MenuItemCustomizeRibbon
			// 
			this.MenuItemCustomizeRibbon.Name = "MenuItemCustomizeRibbon";
			this.MenuItemCustomizeRibbon.Text = "~MenuItemCustomizeRibbon";
			// 
			// MenuItemProfiles
			// 
			this.MenuItemProfiles.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemNewProfile,
			this.MenuItemSaveProfileAs,
			this.MenuItemLoadProfile,
			this.MenuItemEditProfile,
			this.MenuItemActivateProfileConfigurationMode});
			this.MenuItemProfiles.Name = "MenuItemProfiles";
			this.MenuItemProfiles.Text = "~MenuItemProfiles";
			// 
			// toolStripSeparatorOptions
			// 
			this.toolStripSeparatorOptions.Name = "toolStripSeparatorOptions";
			// 
			// MenuItemRestoreDefaults
			// 
			this.MenuItemRestoreDefaults.Name = "MenuItemRestoreDefaults";
			this.MenuItemRestoreDefaults.Text = "~MenuItemRestoreDefaults";
			this.MenuItemRestoreDefaults.Click += new System.EventHandler(this.MenuItemRestoreDefaults_Click);
			// 
			// MenuItemLanguage
			// 
			this.MenuItemLanguage.Name = "MenuItemLanguage";
			this.MenuItemLanguage.Text = "~MenuItemLanguage";
			// 
			// MenuItemTranslationTable
			// 
			this.MenuItemTranslationTable.Name = "MenuItemTranslationTable";
			this.MenuItemTranslationTable.Text = "~MenuItemTranslationTable";
			this.MenuItemTranslationTable.Click += new System.EventHandler(this.MenuItemTranslationTable_Click);
			// 
			// MenuItemCustomDatabase
			// 
			this.MenuItemCustomDatabase.Name = "MenuItemCustomDatabase";
			this.MenuItemCustomDatabase.Text = "~MenuItemCustomDatabase";
			this.MenuItemCustomDatabase.Click += new System.EventHandler(this.MenuItemCustomDatabase_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			// 
			// MenuItemExpertMode
			// 
			this.MenuItemExpertMode.Name = "MenuItemExpertMode";
			this.MenuItemExpertMode.Text = "~MenuItemExpertMode";
			// 
			// MenuItemNewProfile
			// 
			this.MenuItemNewProfile.Name = "MenuItemNewProfile";
			this.MenuItemNewProfile.Text = "~MenuItemNewProfile";
			// 
			// MenuItemSaveProfileAs
			// 
			this.MenuItemSaveProfileAs.Name = "MenuItemSaveProfileAs";
			this.MenuItemSaveProfileAs.Text = "~MenuItemSaveProfileAs";
			// 
			// MenuItemLoadProfile
			// 
			this.MenuItemLoadProfile.Name = "MenuItemLoadProfile";
			this.MenuItemLoadProfile.Text = "~MenuItemLoadProfile";
			// 
			// MenuItemEditProfile
			// 
			this.MenuItemEditProfile.Name = "MenuItemEditProfile";
			this.MenuItemEditProfile.Text = "~MenuItemEditProfile";
			// 
			// MenuItemActivateProfileConfigurationMode
			// 
			this.MenuItemActivateProfileConfigurationMode.Name = "MenuItemActivateProfileConfigurationMode";
			this.MenuItemActivateProfileConfigurationMode.Text = "~MenuItemActivateProfileConfigurationMode";
			// 
			// MenuItemNewWindow
			// 
			this.MenuItemNewWindow.Name = "MenuItemNewWindow";
			this.MenuItemNewWindow.Text = "~MenuItemNewWindow";
			this.MenuItemNewWindow.Click += new System.EventHandler(this.toolStripNewWindowButton_Click);
			// 
			// toolStripSeparatorWindow
			// 
			this.toolStripSeparatorWindow.Name = "toolStripSeparatorWindow";
			// 
			// MenuItemCascadeWindows
			// 
			this.MenuItemCascadeWindows.Name = "MenuItemCascadeWindows";
			this.MenuItemCascadeWindows.Text = "~MenuItemCascadeWindows";
			this.MenuItemCascadeWindows.Click += new System.EventHandler(this.MenuItemWindowCascade_Click);
			// 
			// MenuItemTileHorizontal
			// 
			this.MenuItemTileHorizontal.Name = "MenuItemTileHorizontal";
			this.MenuItemTileHorizontal.Text = "~MenuItemTileHorizontal";
			this.MenuItemTileHorizontal.Click += new System.EventHandler(this.MenuItemWindowTileHorizontal_Click);
			// 
			// MenuItemTileVertical
			// 
			this.MenuItemTileVertical.Name = "MenuItemTileVertical";
			this.MenuItemTileVertical.Text = "~MenuItemTileVertical";
			this.MenuItemTileVertical.Click += new System.EventHandler(this.MenuItemWindowTileVertical_Click);
			// 
			// MenuItemCloseAllWindows
			// 
			this.MenuItemCloseAllWindows.Name = "MenuItemCloseAllWindows";
			this.MenuItemCloseAllWindows.Text = "~MenuItemCloseAllWindows";
			this.MenuItemCloseAllWindows.Click += new System.EventHandler(this.MenuItemCloseAllWindows_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			// 
			// MenuItemHelpContents
			// 
			this.MenuItemHelpContents.Name = "MenuItemHelpContents";
			this.MenuItemHelpContents.Text = "~MenuItemHelpContents";
			this.MenuItemHelpContents.Click += new System.EventHandler(this.OnHelpClick);
			// 
			// MenuItemVideoTutorials
			// 
			this.MenuItemVideoTutorials.Name = "MenuItemVideoTutorials";
			this.MenuItemVideoTutorials.Text = "~MenuItemVideoTutorials";
			// 
			// MenuItemHelpIndex
			// 
			this.MenuItemHelpIndex.Name = "MenuItemHelpIndex";
			this.MenuItemHelpIndex.Text = "~MenuItemHelpIndex";
			this.MenuItemHelpIndex.Click += new System.EventHandler(this.MenuItemHelpIndex_Click);
			// 
			// MenuItemHelpSearch
			// 
			this.MenuItemHelpSearch.Name = "MenuItemHelpSearch";
			this.MenuItemHelpSearch.Text = "~MenuItemHelpSearch";
			this.MenuItemHelpSearch.Click += new System.EventHandler(this.MenuItemHelpSearch_Click);
			// 
			// toolStripSeparatorHelp
			// 
			this.toolStripSeparatorHelp.Name = "toolStripSeparatorHelp";
			// 
			// MenuItemCheckForUpdates
			// 
			this.MenuItemCheckForUpdates.Name = "MenuItemCheckForUpdates";
			this.MenuItemCheckForUpdates.Text = "~MenuItemCheckForUpdates";
			this.MenuItemCheckForUpdates.Click += new System.EventHandler(this._f20d9_);
			// 
			// MenuItemVersionHistory
			// 
			this.MenuItemVersionHistory.Name = "MenuItemVersionHistory";
			this.MenuItemVersionHistory.Text = "~MenuItemVersionHistory";
			this.MenuItemVersionHistory.Click += new System.EventHandler(this.VersionHistory_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			// 
			// MenuItemLicense
			// 
			this.MenuItemLicense.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemManageLicenses,
			this.MenuItemLicenseInfo});
			this.MenuItemLicense.Name = "MenuItemLicense";
			this.MenuItemLicense.Text = "~MenuItemLicense";
			// 
			// MenuItemAbout
			// 
			this.MenuItemAbout.Name = "MenuItemAbout";
			this.MenuItemAbout.Text = "~MenuItemAbout";
			this.MenuItemAbout.Click += new System.EventHandler(this.MenuItemAbout_Click);
			// 
			// MenuItemManageLicenses
			// 
			this.MenuItemManageLicenses.Name = "MenuItemManageLicenses";
			this.MenuItemManageLicenses.Text = "~MenuItemManageLicenses";
			this.MenuItemManageLicenses.Click += new System.EventHandler(this.ActivationWizardMenu_Click);
			// 
			// MenuItemLicenseInfo
			// 
			this.MenuItemLicenseInfo.Name = "MenuItemLicenseInfo";
			this.MenuItemLicenseInfo.Text = "~MenuItemLicenseInfo";
			// 
			// toolStripFileEdit
			// 
			this.toolStripFileEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripButtonNew,
			this.ToolStripButtonOpen,
			this.ToolStripButtonSave,
			this.ToolStripButtonPrint,
			this.toolStripSeparator6,
			this.ToolStripButtonCut,
			this.ToolStripButtonCopy,
			this.ToolStripButtonPaste,
			this.toolStripSeparator12,
			this.ToolStripSplitButtonUndo,
			this.ToolStripSplitButtonRedo,
			this.toolStripSeparatorCheck1,
			this.ToolStripButtonCheck,
			this.toolStripSeparatorCheck2});
			this.toolStripFileEdit.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripFileEdit.Name = "toolStripFileEdit";
			// 
			// ToolStripButtonNew
			// 
			this.ToolStripButtonNew.Name = "ToolStripButtonNew";
			this.ToolStripButtonNew.Text = "~MenuItemNew";
			// 
			// ToolStripButtonOpen
			// 
			this.ToolStripButtonOpen.Name = "ToolStripButtonOpen";
			this.ToolStripButtonOpen.Text = "~MenuItemOpen";
			this.ToolStripButtonOpen.Click += new System.EventHandler(this.toolStripFileOpenButton_Click);
			// 
			// ToolStripButtonSave
			// 
			this.ToolStripButtonSave.Name = "ToolStripButtonSave";
			this.ToolStripButtonSave.Click += new System.EventHandler(this._f1d4c_);
			// 
			// ToolStripButtonPrint
			// 
			this.ToolStripButtonPrint.Name = "ToolStripButtonPrint";
			this.ToolStripButtonPrint.Click += new System.EventHandler(this.MenuItemPrintFile_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			// 
			// ToolStripButtonCut
			// 
			this.ToolStripButtonCut.Name = "ToolStripButtonCut";
			this.ToolStripButtonCut.Text = "~MenuItemCut";
			// 
			// ToolStripButtonCopy
			// 
			this.ToolStripButtonCopy.Name = "ToolStripButtonCopy";
			this.ToolStripButtonCopy.Text = "~MenuItemCopy";
			// 
			// ToolStripButtonPaste
			// 
			this.ToolStripButtonPaste.Name = "ToolStripButtonPaste";
			this.ToolStripButtonPaste.Text = "~MenuItemPaste";
			this.ToolStripButtonPaste.Click += new System.EventHandler(this.MenuItemPaste_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			// 
			// ToolStripSplitButtonUndo
			// 
			this.ToolStripSplitButtonUndo.Name = "ToolStripSplitButtonUndo";
			this.ToolStripSplitButtonUndo.ButtonClick += new System.EventHandler(this.MenuItemProjectUndo_Click);
			// 
			// ToolStripSplitButtonRedo
			// 
			this.ToolStripSplitButtonRedo.Name = "ToolStripSplitButtonRedo";
			this.ToolStripSplitButtonRedo.ButtonClick += new System.EventHandler(this.MenuItemProjectRedo_Click);
			// 
			// toolStripSeparatorCheck1
			// 
			this.toolStripSeparatorCheck1.Name = "toolStripSeparatorCheck1";
			// 
			// ToolStripButtonCheck
			// 
			this.ToolStripButtonCheck.Name = "ToolStripButtonCheck";
			this.ToolStripButtonCheck.Click += new System.EventHandler(this.CheckDrawingButton_Click);
			// 
			// toolStripSeparatorCheck2
			// 
			this.toolStripSeparatorCheck2.Name = "toolStripSeparatorCheck2";
			// 
			// toolStripAlignTransform
			// 
			this.toolStripAlignTransform.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripButtonAlignLeft,
			this.ToolStripButtonAlignHCenter,
			this.ToolStripButtonAlignRight,
			this.toolStripSeparatorAlign1,
			this.ToolStripButtonAlignTop,
			this.ToolStripButtonAlignVCenter,
			this.ToolStripButtonAlignBottom,
			this.toolStripSeparatorAlign2,
			this.ToolStripButtonGroup,
			this.toolStripSeparatorAlign3,
			this.ToolStripButtonHMirror,
			this.ToolStripButtonVMirror,
			this.ToolStripButtonRotate,
			this.toolStripSeparatorTransform3,
			this.ToolStripButtonEnableRotate,
			this.ToolStripButtonEnableScale});
			this.toolStripAlignTransform.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripAlignTransform.Name = "toolStripAlignTransform";
			// 
			// ToolStripButtonAlignLeft
			// 
			this.ToolStripButtonAlignLeft.Name = "ToolStripButtonAlignLeft";
			this.ToolStripButtonAlignLeft.Text = "~MenuItemAlignLeft";
			// 
			// ToolStripButtonAlignHCenter
			// 
			this.ToolStripButtonAlignHCenter.Name = "ToolStripButtonAlignHCenter";
			this.ToolStripButtonAlignHCenter.Text = "~MenuItemAlignHCenter";
			// 
			// ToolStripButtonAlignRight
			// 
			this.ToolStripButtonAlignRight.Name = "ToolStripButtonAlignRight";
			this.ToolStripButtonAlignRight.Text = "~MenuItemAlignRight";
			// 
			// toolStripSeparatorAlign1
			// 
			this.toolStripSeparatorAlign1.Name = "toolStripSeparatorAlign1";
			// 
			// ToolStripButtonAlignTop
			// 
			this.ToolStripButtonAlignTop.Name = "ToolStripButtonAlignTop";
			this.ToolStripButtonAlignTop.Text = "~MenuItemAlignTop";
			// 
			// ToolStripButtonAlignVCenter
			// 
			this.ToolStripButtonAlignVCenter.Name = "ToolStripButtonAlignVCenter";
			this.ToolStripButtonAlignVCenter.Text = "~MenuItemAlignVCenter";
			// 
			// ToolStripButtonAlignBottom
			// 
			this.ToolStripButtonAlignBottom.Name = "ToolStripButtonAlignBottom";
			this.ToolStripButtonAlignBottom.Text = "~MenuItemAlignBottom";
			// 
			// toolStripSeparatorAlign2
			// 
			this.toolStripSeparatorAlign2.Name = "toolStripSeparatorAlign2";
			// 
			// ToolStripButtonGroup
			// 
			this.ToolStripButtonGroup.Name = "ToolStripButtonGroup";
			this.ToolStripButtonGroup.Text = "~MenuItemGroup";
			// 
			// toolStripSeparatorAlign3
			// 
			this.toolStripSeparatorAlign3.Name = "toolStripSeparatorAlign3";
			// 
			// ToolStripButtonHMirror
			// 
			this.ToolStripButtonHMirror.Name = "ToolStripButtonHMirror";
			this.ToolStripButtonHMirror.Click += new System.EventHandler(this.ToolStripButtonHMirror_Click);
			// 
			// ToolStripButtonVMirror
			// 
			this.ToolStripButtonVMirror.Name = "ToolStripButtonVMirror";
			this.ToolStripButtonVMirror.Click += new System.EventHandler(this.ToolStripButtonVMirror_Click);
			// 
			// ToolStripButtonRotate
			// 
			this.ToolStripButtonRotate.Name = "ToolStripButtonRotate";
			this.ToolStripButtonRotate.Text = "~MenuItemRotate";
			this.ToolStripButtonRotate.Click += new System.EventHandler(this.ToolStripButtonRotate_Click);
			// 
			// toolStripSeparatorTransform3
			// 
			this.toolStripSeparatorTransform3.Name = "toolStripSeparatorTransform3";
			// 
			// ToolStripButtonEnableRotate
			// 
			this.ToolStripButtonEnableRotate.CheckOnClick = true;
			this.ToolStripButtonEnableRotate.Name = "ToolStripButtonEnableRotate";
			this.ToolStripButtonEnableRotate.Text = "~MenuItemEnableRotate";
			this.ToolStripButtonEnableRotate.Click += new System.EventHandler(this.ToolStripButtonEnableRotate_Click);
			// 
			// ToolStripButtonEnableScale
			// 
			this.ToolStripButtonEnableScale.CheckOnClick = true;
			this.ToolStripButtonEnableScale.Name = "ToolStripButtonEnableScale";
			this.ToolStripButtonEnableScale.Text = "~MenuItemEnableScale";
			this.ToolStripButtonEnableScale.Click += new System.EventHandler(this.ToolStripButtonEnableScale_Click);
			// 
			// toolStripView
			// 
			this.toolStripView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripButtonZoomIn,
			this.ToolStripButtonZoomOut,
			this.ToolStripButtonNoZoom,
			this.ToolStripButtonZoomRect,
			this.ToolStripButtonFitToWindow,
			this.ToolStripButtonLastView,
			this.toolStripSeparatorZoomButtons,
			this.ToolStripButtonViewGrid,
			this.ToolStripButtonViewPageBorders,
			this.toolStripSeparatorGrid1,
			this.ToolStripButtonViewRulers,
			this.ToolStripButtonViewPageDividers,
			this.toolStripSeparatorGrid2,
			this.ToolStripButtonShowProjectWindow,
			this.ToolStripButtonShowCompLibWindow,
			this.ToolStripButtonShowObjectBrowser,
			this.ToolStripButtonShowOverview,
			this.toolStripSeparatorDisplay,
			this.toolStripDropDownButtonDisplay});
			this.toolStripView.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripView.Name = "toolStripView";
			// 
			// ToolStripButtonZoomIn
			// 
			this.ToolStripButtonZoomIn.Name = "ToolStripButtonZoomIn";
			// 
			// ToolStripButtonZoomOut
			// 
			this.ToolStripButtonZoomOut.Name = "ToolStripButtonZoomOut";
			// 
			// ToolStripButtonNoZoom
			// 
			this.ToolStripButtonNoZoom.Name = "ToolStripButtonNoZoom";
			// 
			// ToolStripButtonZoomRect
			// 
			this.ToolStripButtonZoomRect.Name = "ToolStripButtonZoomRect";
			// 
			// ToolStripButtonFitToWindow
			// 
			this.ToolStripButtonFitToWindow.Name = "ToolStripButtonFitToWindow";
			// 
			// ToolStripButtonLastView
			// 
			this.ToolStripButtonLastView.Name = "ToolStripButtonLastView";
			// 
			// toolStripSeparatorZoomButtons
			// 
			this.toolStripSeparatorZoomButtons.Name = "toolStripSeparatorZoomButtons";
			// 
			// ToolStripButtonViewGrid
			// 
			this.ToolStripButtonViewGrid.CheckOnClick = true;
			this.ToolStripButtonViewGrid.Name = "ToolStripButtonViewGrid";
			// 
			// ToolStripButtonViewPageBorders
			// 
			this.ToolStripButtonViewPageBorders.CheckOnClick = true;
			this.ToolStripButtonViewPageBorders.Name = "ToolStripButtonViewPageBorders";
			// 
			// toolStripSeparatorGrid1
			// 
			this.toolStripSeparatorGrid1.Name = "toolStripSeparatorGrid1";
			// 
			// ToolStripButtonViewRulers
			// 
			this.ToolStripButtonViewRulers.CheckOnClick = true;
			this.ToolStripButtonViewRulers.Name = "ToolStripButtonViewRulers";
			// 
			// ToolStripButtonViewPageDividers
			// 
			this.ToolStripButtonViewPageDividers.CheckOnClick = true;
			this.ToolStripButtonViewPageDividers.Name = "ToolStripButtonViewPageDividers";
			// 
			// toolStripSeparatorGrid2
			// 
			this.toolStripSeparatorGrid2.Name = "toolStripSeparatorGrid2";
			// 
			// ToolStripButtonShowProjectWindow
			// 
			this.ToolStripButtonShowProjectWindow.Name = "ToolStripButtonShowProjectWindow";
			this.ToolStripButtonShowProjectWindow.Click += new System.EventHandler(this.ToggleProjectView_Click);
			// 
			// ToolStripButtonShowCompLibWindow
			// 
			this.ToolStripButtonShowCompLibWindow.Name = "ToolStripButtonShowCompLibWindow";
			this.ToolStripButtonShowCompLibWindow.Click += new System.EventHandler(this.MenuItemViewCompLib_Click);
			// 
			// ToolStripButtonShowObjectBrowser
			// 
			this.ToolStripButtonShowObjectBrowser.Name = "ToolStripButtonShowObjectBrowser";
			this.ToolStripButtonShowObjectBrowser.Click += new System.EventHandler(this.MenuItemViewObjectBrowser_Click);
			// 
			// ToolStripButtonShowOverview
			// 
			this.ToolStripButtonShowOverview.Name = "ToolStripButtonShowOverview";
			// 
			// toolStripSeparatorDisplay
			// 
			this.toolStripSeparatorDisplay.Name = "toolStripSeparatorDisplay";
			// 
			// toolStripDropDownButtonDisplay
			// 
			this.toolStripDropDownButtonDisplay.Name = "toolStripDropDownButtonDisplay";
			// 
			// toolStripHelp
			// 
			this.toolStripHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripButtonHelp});
			this.toolStripHelp.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripHelp.Name = "toolStripHelp";
			// 
			// ToolStripButtonHelp
			// 
			this.ToolStripButtonHelp.Name = "ToolStripButtonHelp";
			this.ToolStripButtonHelp.Text = "~MenuItemHelp";
			this.ToolStripButtonHelp.Click += new System.EventHandler(this.OnHelpClick);
			// 
			// toolStripDraw
			// 
			this.toolStripDraw.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripButtonSelect,
			this.toolStripSeparatorEditMode1,
			this.toolStripButtonEditMode,
			this.toolStripSeparatorEditMode2,
			this.ToolStripButtonDrawLine,
			this.ToolStripButtonDrawPolyLine,
			this.ToolStripButtonEditPolyLine,
			this.toolStripSeparatorPolyLine,
			this.ToolStripButtonDrawRectangle,
			this.ToolStripButtonDrawCircle,
			this.ToolStripButtonDrawEllipse,
			this.ToolStripButtonDrawText,
			this.ToolStripButtonDrawImage,
			this.ToolStripButtonDrawSingleTerminal,
			this.ToolStripButtonDrawMultipleTerminals,
			this.ToolStripButtonDrawCable,
			this.ToolStripButtonDrawPartsList,
			this.ToolStripButtonDrawListOrTable,
			this.ToolStripButtonDrawStaticTable,
			this.ToolStripButtonConnectAutomatically});
			this.toolStripDraw.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripDraw.Name = "toolStripDraw";
			// 
			// ToolStripButtonSelect
			// 
			this.ToolStripButtonSelect.Name = "ToolStripButtonSelect";
			this.ToolStripButtonSelect.Click += new System.EventHandler(this.ToolStripButtonSelect_Click);
			// 
			// toolStripSeparatorEditMode1
			// 
			this.toolStripSeparatorEditMode1.Name = "toolStripSeparatorEditMode1";
			// 
			// toolStripButtonEditMode
			// 
			this.toolStripButtonEditMode.Name = "toolStripButtonEditMode";
			// 
			// toolStripSeparatorEditMode2
			// 
			this.toolStripSeparatorEditMode2.Name = "toolStripSeparatorEditMode2";
			// 
			// ToolStripButtonDrawLine
			// 
			this.ToolStripButtonDrawLine.Name = "ToolStripButtonDrawLine";
			this.ToolStripButtonDrawLine.Text = "~MenuItemDrawLine";
			this.ToolStripButtonDrawLine.Click += new System.EventHandler(this.ToolStripButtonDrawLine_Click);
			// 
			// ToolStripButtonDrawPolyLine
			// 
			this.ToolStripButtonDrawPolyLine.Name = "ToolStripButtonDrawPolyLine";
			this.ToolStripButtonDrawPolyLine.Text = "~MenuItemDrawPolyLine";
			this.ToolStripButtonDrawPolyLine.Click += new System.EventHandler(this.ToolStripButtonDrawPolyLine_Click);
			// 
			// ToolStripButtonEditPolyLine
			// 
			this.ToolStripButtonEditPolyLine.CheckOnClick = true;
			this.ToolStripButtonEditPolyLine.Name = "ToolStripButtonEditPolyLine";
			this.ToolStripButtonEditPolyLine.Click += new System.EventHandler(this.ToolStripButtonEditPolyLine_Click);
			// 
			// toolStripSeparatorPolyLine
			// 
			this.toolStripSeparatorPolyLine.Name = "toolStripSeparatorPolyLine";
			// 
			// ToolStripButtonDrawRectangle
			// 
			this.ToolStripButtonDrawRectangle.Name = "ToolStripButtonDrawRectangle";
			this.ToolStripButtonDrawRectangle.Text = "~MenuItemDrawRectangle";
			this.ToolStripButtonDrawRectangle.Click += new System.EventHandler(this.ToolStripButtonDrawRectangle_Click);
			// 
			// ToolStripButtonDrawCircle
			// 
			this.ToolStripButtonDrawCircle.Name = "ToolStripButtonDrawCircle";
			this.ToolStripButtonDrawCircle.Text = "~MenuItemDrawCircle";
			this.ToolStripButtonDrawCircle.Click += new System.EventHandler(this.ToolStripButtonDrawCircle_Click);
			// 
			// ToolStripButtonDrawEllipse
			// 
			this.ToolStripButtonDrawEllipse.Name = "ToolStripButtonDrawEllipse";
			this.ToolStripButtonDrawEllipse.Text = "~MenuItemDrawEllipse";
			this.ToolStripButtonDrawEllipse.Click += new System.EventHandler(this.ToolStripButtonDrawEllipse_Click);
			// 
			// ToolStripButtonDrawText
			// 
			this.ToolStripButtonDrawText.Name = "ToolStripButtonDrawText";
			this.ToolStripButtonDrawText.Text = "~MenuItemDrawText";
			this.ToolStripButtonDrawText.Click += new System.EventHandler(this.ToolStripButtonDrawText_Click);
			// 
			// ToolStripButtonDrawImage
			// 
			this.ToolStripButtonDrawImage.Name = "ToolStripButtonDrawImage";
			this.ToolStripButtonDrawImage.Text = "~MenuItemDrawImage";
			this.ToolStripButtonDrawImage.Click += new System.EventHandler(this.ToolStripButtonDrawImage_Click);
			// 
			// ToolStripButtonDrawSingleTerminal
			// 
			this.ToolStripButtonDrawSingleTerminal.Name = "ToolStripButtonDrawSingleTerminal";
			this.ToolStripButtonDrawSingleTerminal.Click += new System.EventHandler(this.ToolStripButtonDrawSingleTerminal_Click);
			// 
			// ToolStripButtonDrawMultipleTerminals
			// 
			this.ToolStripButtonDrawMultipleTerminals.Name = "ToolStripButtonDrawMultipleTerminals";
			this.ToolStripButtonDrawMultipleTerminals.Click += new System.EventHandler(this.ToolStripButtonDrawMultipleTerminals_Click);
			// 
			// ToolStripButtonDrawCable
			// 
			this.ToolStripButtonDrawCable.Name = "ToolStripButtonDrawCable";
			this.ToolStripButtonDrawCable.Text = "~MenuItemDrawCable";
			this.ToolStripButtonDrawCable.Click += new System.EventHandler(this.ToolStripButtonDrawCable_Click);
			// 
			// ToolStripButtonDrawPartsList
			// 
			this.ToolStripButtonDrawPartsList.Name = "ToolStripButtonDrawPartsList";
			this.ToolStripButtonDrawPartsList.Text = "~MenuItemDrawPartsList";
			this.ToolStripButtonDrawPartsList.Click += new System.EventHandler(this.ToolStripButtonDrawPartsList_Click);
			// 
			// ToolStripButtonDrawListOrTable
			// 
			this.ToolStripButtonDrawListOrTable.Name = "ToolStripButtonDrawListOrTable";
			this.ToolStripButtonDrawListOrTable.Click += new System.EventHandler(this.ToolStripButtonDrawListOrTable_Click);
			// 
			// ToolStripButtonDrawStaticTable
			// 
			this.ToolStripButtonDrawStaticTable.Name = "ToolStripButtonDrawStaticTable";
			this.ToolStripButtonDrawStaticTable.Text = "~MenuItemDrawStaticTable";
			this.ToolStripButtonDrawStaticTable.Click += new System.EventHandler(this.OnDrawStaticTableButtonClick);
			// 
			// ToolStripButtonConnectAutomatically
			// 
			this.ToolStripButtonConnectAutomatically.CheckOnClick = true;
			this.ToolStripButtonConnectAutomatically.Name = "ToolStripButtonConnectAutomatically";
			this.ToolStripButtonConnectAutomatically.Text = "~MenuItemConnectAutomatically";
			this.ToolStripButtonConnectAutomatically.Click += new System.EventHandler(this.ToolStripButtonConnectAutomatically_Click);
			// 
			// toolStripSimulate
			// 
			this.toolStripSimulate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripButtonStop,
			this.ToolStripButtonExecute,
			this.ToolStripButtonPause,
			this.toolStripSeparator13,
			this.ToolStripButtonRewind,
			this.ToolStripButtonStep,
			this.ToolStripButtonStateChange,
			this.ToolStripButtonForward,
			this.toolStripSeparator14});
			this.toolStripSimulate.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripSimulate.Name = "toolStripSimulate";
			// 
			// ToolStripButtonStop
			// 
			this.ToolStripButtonStop.Name = "ToolStripButtonStop";
			// 
			// ToolStripButtonExecute
			// 
			this.ToolStripButtonExecute.Name = "ToolStripButtonExecute";
			// 
			// ToolStripButtonPause
			// 
			this.ToolStripButtonPause.Name = "ToolStripButtonPause";
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			// 
			// ToolStripButtonRewind
			// 
			this.ToolStripButtonRewind.Name = "ToolStripButtonRewind";
			// 
			// ToolStripButtonStep
			// 
			this.ToolStripButtonStep.Name = "ToolStripButtonStep";
			// 
			// ToolStripButtonStateChange
			// 
			this.ToolStripButtonStateChange.Name = "ToolStripButtonStateChange";
			// 
			// ToolStripButtonForward
			// 
			this.ToolStripButtonForward.Name = "ToolStripButtonForward";
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			// 
			// toolStripPenBrush
			// 
			this.toolStripPenBrush.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripPenColor,
			this.toolStripSeparatorPen1,
			this.toolStripPenStyle,
			this.toolStripPenWidth,
			this.toolStripSeparatorPen2,
			this.toolStripLineStart,
			this.toolStripLineEnd,
			this._f224e_,
			this.toolStripSeparatorPen3,
			this.ToolStripButtonLineAttributes});
			this.toolStripPenBrush.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripPenBrush.Name = "toolStripPenBrush";
			// 
			// toolStripPenColor
			// 
			this.toolStripPenColor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem3});
			this.toolStripPenColor.Name = "toolStripPenColor";
			this.toolStripPenColor.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripPenColor_Paint);
			this.toolStripPenColor.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripPenColor_DropDownItemClicked);
			this.toolStripPenColor.DropDownClosed += new System.EventHandler(this.toolStripPenColor_DropDownClosed);
			// 
			// toolStripSeparatorPen1
			// 
			this.toolStripSeparatorPen1.Name = "toolStripSeparatorPen1";
			// 
			// toolStripPenStyle
			// 
			this.toolStripPenStyle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemPenStyleSolid,
			this.MenuItemPenStyleDash,
			this.MenuItemPenStyleDot,
			this.MenuItemPenStyleDashDot});
			this.toolStripPenStyle.Name = "toolStripPenStyle";
			this.toolStripPenStyle.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripPenStyle_Paint);
			this.toolStripPenStyle.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripPenStyle_DropDownItemClicked);
			this.toolStripPenStyle.DropDownClosed += new System.EventHandler(this.toolStripPenStyle_DropDownClosed);
			// 
			// toolStripPenWidth
			// 
			this.toolStripPenWidth.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemPenWidthDefault});
			this.toolStripPenWidth.Name = "toolStripPenWidth";
			this.toolStripPenWidth.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripPenWidth_Paint);
			this.toolStripPenWidth.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripPenWidth_DropDownItemClicked);
			this.toolStripPenWidth.DropDownClosed += new System.EventHandler(this.toolStripPenWidth_DropDownClosed);
			// 
			// toolStripSeparatorPen2
			// 
			this.toolStripSeparatorPen2.Name = "toolStripSeparatorPen2";
			// 
			// toolStripLineStart
			// 
			this.toolStripLineStart.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._f220b_,
			this.MenuItemLineStart1,
			this.MenuItemLineStart2,
			this.MenuItemLineStart3,
			this.MenuItemLineStart4,
			this.MenuItemLineStart5,
			this.MenuItemLineStart6,
			this.MenuItemLineStart7,
			this.MenuItemLineStart8,
			this.MenuItemLineStart9});
			this.toolStripLineStart.Name = "toolStripLineStart";
			this.toolStripLineStart.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_Paint);
			this.toolStripLineStart.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripLineStart_ItemMenu_ItemClicked);
			this.toolStripLineStart.DropDownClosed += new System.EventHandler(this.toolStripLineStart_DropDownClosed);
			// 
			// toolStripLineEnd
			// 
			this.toolStripLineEnd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemLineEndNone,
			this.MenuItemLineEnd1,
			this.MenuItemLineEnd2,
			this.MenuItemLineEnd3,
			this.MenuItemLineEnd4,
			this.MenuItemLineEnd5,
			this.MenuItemLineEnd6,
			this.MenuItemLineEnd7,
			this.MenuItemLineEnd8,
			this.MenuItemLineEnd9});
			this.toolStripLineEnd.Name = "toolStripLineEnd";
			this.toolStripLineEnd.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_Paint);
			this.toolStripLineEnd.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripLineEnd_ItemMenu_ItemClicked);
			this.toolStripLineEnd.DropDownClosed += new System.EventHandler(this.toolStripLineEnd_DropDownClosed);
			// 
			// _f224e_
			// 
			this._f224e_.Name = "_f224e_";
			this._f224e_.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripTriConStyles_Paint);
			this._f224e_.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripTriConStyles_ItemMenu_ItemClicked);
			this._f224e_.DropDownClosed += new System.EventHandler(this.toolStripTriConStyles_DropDownClosed);
			// 
			// toolStripSeparatorPen3
			// 
			this.toolStripSeparatorPen3.Name = "toolStripSeparatorPen3";
			// 
			// ToolStripButtonLineAttributes
			// 
			this.ToolStripButtonLineAttributes.Name = "ToolStripButtonLineAttributes";
			// 
			// toolStripDimension
			// 
			this.toolStripDimension.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripButtonDimH,
			this.ToolStripButtonDimV,
			this.ToolStripButtonDimD,
			this.ToolStripButtonDimA,
			this.ToolStripButtonDimF});
			this.toolStripDimension.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripDimension.Name = "toolStripDimension";
			// 
			// ToolStripButtonDimH
			// 
			this.ToolStripButtonDimH.Name = "ToolStripButtonDimH";
			this.ToolStripButtonDimH.Text = "~MenuItemDimH";
			this.ToolStripButtonDimH.Click += new System.EventHandler(this.ToolStripButtonDimH_Click);
			// 
			// ToolStripButtonDimV
			// 
			this.ToolStripButtonDimV.Name = "ToolStripButtonDimV";
			this.ToolStripButtonDimV.Text = "~MenuItemDimV";
			this.ToolStripButtonDimV.Click += new System.EventHandler(this.ToolStripButtonDimV_Click);
			// 
			// ToolStripButtonDimD
			// 
			this.ToolStripButtonDimD.Name = "ToolStripButtonDimD";
			this.ToolStripButtonDimD.Text = "~MenuItemDimD";
			this.ToolStripButtonDimD.Click += new System.EventHandler(this.ToolStripButtonDimD_Click);
			// 
			// ToolStripButtonDimA
			// 
			this.ToolStripButtonDimA.Name = "ToolStripButtonDimA";
			this.ToolStripButtonDimA.Text = "~MenuItemDimA";
			this.ToolStripButtonDimA.Click += new System.EventHandler(this.ToolStripButtonDimA_Click);
			// 
			// ToolStripButtonDimF
			// 
			this.ToolStripButtonDimF.Name = "ToolStripButtonDimF";
			this.ToolStripButtonDimF.Text = "~MenuItemDimF";
			this.ToolStripButtonDimF.Click += new System.EventHandler(this.ToolStripButtonDimF_Click);
			// 
			// toolStripSnap
			// 
			this.toolStripSnap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButtonSnapGrid,
			this.toolStripButtonSnapEndPoint,
			this.toolStripButtonSnapCenter,
			this.toolStripButtonSnapMidPoint,
			this.toolStripButtonSnapIntersection,
			this.toolStripButtonSnapConnector});
			this.toolStripSnap.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripSnap.Name = "toolStripSnap";
			// 
			// toolStripButtonSnapGrid
			// 
			this.toolStripButtonSnapGrid.CheckOnClick = true;
			this.toolStripButtonSnapGrid.Name = "toolStripButtonSnapGrid";
			this.toolStripButtonSnapGrid.Click += new System.EventHandler(this.toolStripButtonSnap_Click);
			// 
			// toolStripButtonSnapEndPoint
			// 
			this.toolStripButtonSnapEndPoint.CheckOnClick = true;
			this.toolStripButtonSnapEndPoint.Name = "toolStripButtonSnapEndPoint";
			this.toolStripButtonSnapEndPoint.Click += new System.EventHandler(this.toolStripButtonSnap_Click);
			// 
			// toolStripButtonSnapCenter
			// 
			this.toolStripButtonSnapCenter.CheckOnClick = true;
			this.toolStripButtonSnapCenter.Name = "toolStripButtonSnapCenter";
			this.toolStripButtonSnapCenter.Click += new System.EventHandler(this.toolStripButtonSnap_Click);
			// 
			// toolStripButtonSnapMidPoint
			// 
			this.toolStripButtonSnapMidPoint.CheckOnClick = true;
			this.toolStripButtonSnapMidPoint.Name = "toolStripButtonSnapMidPoint";
			this.toolStripButtonSnapMidPoint.Click += new System.EventHandler(this.toolStripButtonSnap_Click);
			// 
			// toolStripButtonSnapIntersection
			// 
			this.toolStripButtonSnapIntersection.CheckOnClick = true;
			this.toolStripButtonSnapIntersection.Name = "toolStripButtonSnapIntersection";
			this.toolStripButtonSnapIntersection.Click += new System.EventHandler(this.toolStripButtonSnap_Click);
			// 
			// toolStripButtonSnapConnector
			// 
			this.toolStripButtonSnapConnector.CheckOnClick = true;
			this.toolStripButtonSnapConnector.Name = "toolStripButtonSnapConnector";
			this.toolStripButtonSnapConnector.Click += new System.EventHandler(this.toolStripButtonSnap_Click);
			// 
			// toolStripLayer
			// 
			this.toolStripLayer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripSeparatorLayer1,
			this.toolStripComboBoxLayer,
			this.toolStripSeparatorLayer2,
			this.toolStripComboBoxProfiles,
			this.toolStripSeparatorLayer4});
			this.toolStripLayer.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripLayer.Name = "toolStripLayer";
			// 
			// toolStripSeparatorLayer1
			// 
			this.toolStripSeparatorLayer1.Name = "toolStripSeparatorLayer1";
			// 
			// toolStripComboBoxLayer
			// 
			this.toolStripComboBoxLayer.Name = "toolStripComboBoxLayer";
			this.toolStripComboBoxLayer.SelectedIndexChanged += new System.EventHandler(this.OnLayerComboSelectedIndexChanged);
			// 
			// toolStripSeparatorLayer2
			// 
			this.toolStripSeparatorLayer2.Name = "toolStripSeparatorLayer2";
			// 
			// toolStripComboBoxProfiles
			// 
			this.toolStripComboBoxProfiles.Name = "toolStripComboBoxProfiles";
			// 
			// toolStripSeparatorLayer4
			// 
			this.toolStripSeparatorLayer4.Name = "toolStripSeparatorLayer4";
			// 
			// toolStripDiagnosis
			// 
			this.toolStripDiagnosis.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripLabelFailureConfig,
			this.toolStripComboBoxFailureConfig,
			this.toolStripSeparatorDiagnosis1,
			this.ToolStripButtonVoltageMeter,
			this.ToolStripButtonCurrentMeter,
			this.ToolStripButtonPressureMeter,
			this.ToolStripButtonFlowMeter,
			this.ToolStripButtonUniversalMeter,
			this.toolStripSeparatorDiagnosis2,
			this.toolStripButtonRepair,
			this.toolStripSeparatorOPC2,
			this.ToolStripButtonOPC});
			this.toolStripDiagnosis.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripDiagnosis.Name = "toolStripDiagnosis";
			// 
			// toolStripLabelFailureConfig
			// 
			this.toolStripLabelFailureConfig.Name = "toolStripLabelFailureConfig";
			// 
			// toolStripComboBoxFailureConfig
			// 
			this.toolStripComboBoxFailureConfig.Name = "toolStripComboBoxFailureConfig";
			// 
			// toolStripSeparatorDiagnosis1
			// 
			this.toolStripSeparatorDiagnosis1.Name = "toolStripSeparatorDiagnosis1";
			// 
			// ToolStripButtonVoltageMeter
			// 
			this.ToolStripButtonVoltageMeter.Name = "ToolStripButtonVoltageMeter";
			this.ToolStripButtonVoltageMeter.Click += new System.EventHandler(this.OnInsertVirtualVoltageMeterButtonClick);
			// 
			// ToolStripButtonCurrentMeter
			// 
			this.ToolStripButtonCurrentMeter.Name = "ToolStripButtonCurrentMeter";
			this.ToolStripButtonCurrentMeter.Click += new System.EventHandler(this.OnInsertVirtualCurrentMeterButtonClick);
			// 
			// ToolStripButtonPressureMeter
			// 
			this.ToolStripButtonPressureMeter.Name = "ToolStripButtonPressureMeter";
			this.ToolStripButtonPressureMeter.Click += new System.EventHandler(this.OnInsertVirtualPressureMeterButtonClick);
			// 
			// ToolStripButtonFlowMeter
			// 
			this.ToolStripButtonFlowMeter.Name = "ToolStripButtonFlowMeter";
			this.ToolStripButtonFlowMeter.Click += new System.EventHandler(this.OnInsertVirtualFlowMeterButtonClick);
			// 
			// ToolStripButtonUniversalMeter
			// 
			this.ToolStripButtonUniversalMeter.Name = "ToolStripButtonUniversalMeter";
			this.ToolStripButtonUniversalMeter.Click += new System.EventHandler(this.OnInsertVirtualUniversalMeterButtonClick);
			// 
			// toolStripSeparatorDiagnosis2
			// 
			this.toolStripSeparatorDiagnosis2.Name = "toolStripSeparatorDiagnosis2";
			// 
			// toolStripButtonRepair
			// 
			this.toolStripButtonRepair.Name = "toolStripButtonRepair";
			this.toolStripButtonRepair.Click += new System.EventHandler(this.OnActivateRepairModeButtonClick);
			// 
			// toolStripSeparatorOPC2
			// 
			this.toolStripSeparatorOPC2.Name = "toolStripSeparatorOPC2";
			// 
			// ToolStripButtonOPC
			// 
			this.ToolStripButtonOPC.Name = "ToolStripButtonOPC";
			this.ToolStripButtonOPC.Text = "~MenuItemOPC";
			// 
			// toolStripLeft
			// 
			this.toolStripLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.LeftLibraryButton,
			this._f21c7_,
			this.LeftCircuitButton,
			this._f21c9_,
			this._f2279_,
			this._f21f8_});
			this.toolStripLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolStripLeft.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolStripLeft.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
			this.toolStripLeft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripLeft.Name = "_f21c5_";
			// 
			// LeftLibraryButton
			// 
			this.LeftLibraryButton.CheckOnClick = true;
			this.LeftLibraryButton.Name = "_f21c6_";
			this.LeftLibraryButton.CheckedChanged += new System.EventHandler(this.LeftLibraryButton_CheckedChanged);
			this.LeftLibraryButton.MouseHover += new System.EventHandler(this.LeftLibraryButton_MouseHover);
			this.LeftLibraryButton.MouseLeave += new System.EventHandler(this.LeftLibraryButton_AttachHover);
			// 
			// _f21c7_
			// 
			this._f21c7_.Name = "_f21c7_";
			// 
			// LeftCircuitButton
			// 
			this.LeftCircuitButton.CheckOnClick = true;
			this.LeftCircuitButton.Name = "_f2246_";
			this.LeftCircuitButton.CheckedChanged += new System.EventHandler(this.LeftCircuitButton_CheckedChanged);
			this.LeftCircuitButton.MouseHover += new System.EventHandler(this.LeftCircuitButton_MouseHover);
			this.LeftCircuitButton.MouseLeave += new System.EventHandler(this.LeftCircuitButton_AttachHover);
			// 
			// _f21c9_
			// 
			this._f21c9_.Name = "_f21c9_";
			// 
			// _f2279_
			// 
			this._f2279_.CheckOnClick = true;
			this._f2279_.Name = "_f2279_";
			this._f2279_.CheckedChanged += new System.EventHandler(this.LeftRlaButton_CheckedChanged);
			this._f2279_.MouseHover += new System.EventHandler(this.LeftRlaButton_MouseHover);
			this._f2279_.MouseLeave += new System.EventHandler(this.LeftRlaButton_AttachHover);
			// 
			// _f21f8_
			// 
			this._f21f8_.Name = "_f21f8_";
			// 
			// toolStripRight
			// 
			this.toolStripRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.RightLibraryButton,
			this._f21f7_,
			this.RightCircuitButton,
			this._f21fa_,
			this.RightRlaButton,
			this._f21fb_});
			this.toolStripRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolStripRight.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolStripRight.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
			this.toolStripRight.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripRight.Name = "_f21f5_";
			// 
			// RightLibraryButton
			// 
			this.RightLibraryButton.CheckOnClick = true;
			this.RightLibraryButton.Name = "_f21f9_";
			this.RightLibraryButton.CheckedChanged += new System.EventHandler(this.RightLibraryButton_CheckedChanged);
			this.RightLibraryButton.MouseHover += new System.EventHandler(this.RightLibraryButton_MouseHover);
			this.RightLibraryButton.MouseLeave += new System.EventHandler(this.RightLibraryButton_AttachHover);
			// 
			// _f21f7_
			// 
			this._f21f7_.Name = "_f21f7_";
			// 
			// RightCircuitButton
			// 
			this.RightCircuitButton.CheckOnClick = true;
			this.RightCircuitButton.Name = "_f2245_";
			this.RightCircuitButton.CheckedChanged += new System.EventHandler(this.RightCircuitButton_CheckedChanged);
			this.RightCircuitButton.MouseHover += new System.EventHandler(this.RightCircuitButton_MouseHover);
			this.RightCircuitButton.MouseLeave += new System.EventHandler(this.RightCircuitButton_AttachHover);
			// 
			// _f21fa_
			// 
			this._f21fa_.Name = "_f21fa_";
			// 
			// RightRlaButton
			// 
			this.RightRlaButton.CheckOnClick = true;
			this.RightRlaButton.Name = "_f227a_";
			this.RightRlaButton.CheckedChanged += new System.EventHandler(this.RightRlaButton_CheckedChanged);
			this.RightRlaButton.MouseHover += new System.EventHandler(this.RightRlaButton_MouseHover);
			this.RightRlaButton.MouseLeave += new System.EventHandler(this.RightRlaButton_AttachHover);
			// 
			// _f21fb_
			// 
			this._f21fb_.Name = "_f21fb_";
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabelInfo1,
			this.toolStripStatusLabelInfo2,
			this.toolStripStatusLabelProgress,
			this.toolStripProgressBar,
			this.toolStripStatusLabelUpdate,
			this.toolStripProgressBarUpdate,
			this.toolStripCmbBoxSelPct,
			this.toolStripSplitButtonCodeMeter});
			this.statusStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.statusStrip1.Name = "statusStrip1";
			// 
			// toolStripStatusLabelInfo1
			// 
			this.toolStripStatusLabelInfo1.Name = "toolStripStatusLabelInfo1";
			// 
			// toolStripStatusLabelInfo2
			// 
			this.toolStripStatusLabelInfo2.Name = "toolStripStatusLabelInfo2";
			// 
			// toolStripStatusLabelProgress
			// 
			this.toolStripStatusLabelProgress.Name = "toolStripStatusLabelProgress";
			// 
			// toolStripProgressBar
			// 
			this.toolStripProgressBar.Name = "toolStripProgressBar";
			// 
			// toolStripStatusLabelUpdate
			// 
			this.toolStripStatusLabelUpdate.Name = "_f224a_";
			// 
			// toolStripProgressBarUpdate
			// 
			this.toolStripProgressBarUpdate.Name = "_f2249_";
			// 
			// toolStripCmbBoxSelPct
			// 
			this.toolStripCmbBoxSelPct.Items.AddRange(new object[] { "25%", "50%", "75%", "100%", "150%", "200%", "400%", "~TabOptionsZoom" });
			this.toolStripCmbBoxSelPct.Name = "_f2230_";
			this.toolStripCmbBoxSelPct.SelectedIndexChanged += new System.EventHandler(this.toolStripCmbBoxSelPct_SelectedIndexChanged);
			this.toolStripCmbBoxSelPct.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripCmbBoxSelPct_KeyPress);
			this.toolStripCmbBoxSelPct.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripCmbBoxSelPct_KeyDown);
			// 
			// toolStripSplitButtonCodeMeter
			// 
			this.toolStripSplitButtonCodeMeter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemCodeMeterInfo,
			this.MenuItemCodeMeterUpdate,
			this.toolStripSeparatorCodeMeter});
			this.toolStripSplitButtonCodeMeter.Name = "toolStripSplitButtonCodeMeter";
			// 
			// MenuItemCodeMeterInfo
			// 
			this.MenuItemCodeMeterInfo.Name = "MenuItemCodeMeterInfo";
			this.MenuItemCodeMeterInfo.Text = "~MenuItemCodeMeterInfo";
			// 
			// MenuItemCodeMeterUpdate
			// 
			this.MenuItemCodeMeterUpdate.Name = "MenuItemCodeMeterUpdate";
			this.MenuItemCodeMeterUpdate.Text = "~MenuItemCodeMeterUpdate";
			// 
			// toolStripSeparatorCodeMeter
			// 
			this.toolStripSeparatorCodeMeter.Name = "toolStripSeparatorCodeMeter";
			// 
			// MenuItemPenStyleSolid
			// 
			this.MenuItemPenStyleSolid.Name = "MenuItemPenStyleSolid";
			this.MenuItemPenStyleSolid.Text = "~MenuItemPenStyleSolid";
			this.MenuItemPenStyleSolid.Paint += new System.Windows.Forms.PaintEventHandler(this._f2046_);
			// 
			// MenuItemPenStyleDash
			// 
			this.MenuItemPenStyleDash.Name = "MenuItemPenStyleDash";
			this.MenuItemPenStyleDash.Text = "~MenuItemPenStyleDash";
			this.MenuItemPenStyleDash.Paint += new System.Windows.Forms.PaintEventHandler(this._f2046_);
			// 
			// MenuItemPenStyleDot
			// 
			this.MenuItemPenStyleDot.Name = "MenuItemPenStyleDot";
			this.MenuItemPenStyleDot.Text = "~MenuItemPenStyleDot";
			this.MenuItemPenStyleDot.Paint += new System.Windows.Forms.PaintEventHandler(this._f2046_);
			// 
			// MenuItemPenStyleDashDot
			// 
			this.MenuItemPenStyleDashDot.Name = "MenuItemPenStyleDashDot";
			this.MenuItemPenStyleDashDot.Text = "~MenuItemPenStyleDashDot";
			this.MenuItemPenStyleDashDot.Paint += new System.Windows.Forms.PaintEventHandler(this._f2046_);
			// 
			// _f220b_
			// 
			this._f220b_.Name = "_f220b_";
			this._f220b_.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineStart1
			// 
			this.MenuItemLineStart1.Name = "MenuItemLineStart1";
			this.MenuItemLineStart1.Text = "~MenuItemLineStart1";
			this.MenuItemLineStart1.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineStart2
			// 
			this.MenuItemLineStart2.Name = "MenuItemLineStart2";
			this.MenuItemLineStart2.Text = "~MenuItemLineStart2";
			this.MenuItemLineStart2.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineStart3
			// 
			this.MenuItemLineStart3.Name = "MenuItemLineStart3";
			this.MenuItemLineStart3.Text = "~MenuItemLineStart3";
			this.MenuItemLineStart3.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineStart4
			// 
			this.MenuItemLineStart4.Name = "MenuItemLineStart4";
			this.MenuItemLineStart4.Text = "~MenuItemLineStart4";
			this.MenuItemLineStart4.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineStart5
			// 
			this.MenuItemLineStart5.Name = "MenuItemLineStart5";
			this.MenuItemLineStart5.Text = "~MenuItemLineStart5";
			this.MenuItemLineStart5.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineStart6
			// 
			this.MenuItemLineStart6.Name = "MenuItemLineStart6";
			this.MenuItemLineStart6.Text = "~MenuItemLineStart6";
			this.MenuItemLineStart6.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineStart7
			// 
			this.MenuItemLineStart7.Name = "MenuItemLineStart7";
			this.MenuItemLineStart7.Text = "~MenuItemLineStart7";
			this.MenuItemLineStart7.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineStart8
			// 
			this.MenuItemLineStart8.Name = "MenuItemLineStart8";
			this.MenuItemLineStart8.Text = "~MenuItemLineStart8";
			this.MenuItemLineStart8.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineStart9
			// 
			this.MenuItemLineStart9.Name = "MenuItemLineStart9";
			this.MenuItemLineStart9.Text = "~MenuItemLineStart9";
			this.MenuItemLineStart9.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineStart_ItemMenu_Paint);
			// 
			// MenuItemLineEndNone
			// 
			this.MenuItemLineEndNone.Name = "MenuItemLineEndNone";
			this.MenuItemLineEndNone.Text = "~MenuItemLineEndNone";
			this.MenuItemLineEndNone.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemLineEnd1
			// 
			this.MenuItemLineEnd1.Name = "MenuItemLineEnd1";
			this.MenuItemLineEnd1.Text = "~MenuItemLineEnd1";
			this.MenuItemLineEnd1.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemLineEnd2
			// 
			this.MenuItemLineEnd2.Name = "MenuItemLineEnd2";
			this.MenuItemLineEnd2.Text = "~MenuItemLineEnd2";
			this.MenuItemLineEnd2.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemLineEnd3
			// 
			this.MenuItemLineEnd3.Name = "MenuItemLineEnd3";
			this.MenuItemLineEnd3.Text = "~MenuItemLineEnd3";
			this.MenuItemLineEnd3.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemLineEnd4
			// 
			this.MenuItemLineEnd4.Name = "MenuItemLineEnd4";
			this.MenuItemLineEnd4.Text = "~MenuItemLineEnd4";
			this.MenuItemLineEnd4.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemLineEnd5
			// 
			this.MenuItemLineEnd5.Name = "MenuItemLineEnd5";
			this.MenuItemLineEnd5.Text = "~MenuItemLineEnd5";
			this.MenuItemLineEnd5.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemLineEnd6
			// 
			this.MenuItemLineEnd6.Name = "MenuItemLineEnd6";
			this.MenuItemLineEnd6.Text = "~MenuItemLineEnd6";
			this.MenuItemLineEnd6.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemLineEnd7
			// 
			this.MenuItemLineEnd7.Name = "MenuItemLineEnd7";
			this.MenuItemLineEnd7.Text = "~MenuItemLineEnd7";
			this.MenuItemLineEnd7.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemLineEnd8
			// 
			this.MenuItemLineEnd8.Name = "MenuItemLineEnd8";
			this.MenuItemLineEnd8.Text = "~MenuItemLineEnd8";
			this.MenuItemLineEnd8.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemLineEnd9
			// 
			this.MenuItemLineEnd9.Name = "MenuItemLineEnd9";
			this.MenuItemLineEnd9.Text = "~MenuItemLineEnd9";
			this.MenuItemLineEnd9.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripLineEnd_ItemMenu_Paint);
			// 
			// MenuItemPenWidthDefault
			// 
			this.MenuItemPenWidthDefault.Name = "MenuItemPenWidthDefault";
			this.MenuItemPenWidthDefault.Text = "~MenuItemPenWidthDefault";
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			// 
			// menueNewObjects2
			// 
			this.menueNewObjects2.Name = "menueNewObjects2";
			// 
			// menueNewObjects3
			// 
			this.menueNewObjects3.Name = "menueNewObjects3";
			// 
			// menueNewObjects4
			// 
			this.menueNewObjects4.Name = "menueNewObjects4";
			// 
			// menueNewObjects5
			// 
			this.menueNewObjects5.Name = "menueNewObjects5";
			// 
			// menueNewObjects6
			// 
			this.menueNewObjects6.Name = "menueNewObjects6";
			// 
			// menueNewObjects7
			// 
			this.menueNewObjects7.Name = "menueNewObjects7";
			// 
			// menueNewObjects8
			// 
			this.menueNewObjects8.Name = "menueNewObjects8";
			// 
			// mHistoryToolTip
			// 
			// 
			// openFileDialog
			// 
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			// 
			// tabPage2
			// 
			this.tabPage2.Name = "tabPage2";
			// 
			// tabPage1
			// 
			this.tabPage1.Name = "tabPage1";
			// 
			// tabControl1
			// 
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControl1.Size = new System.Drawing.Size(1024, 22);
			this.tabControl1.ShowToolTips = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			this.tabControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabControl1_MouseMove);
			this.tabControl1.MouseHover += new System.EventHandler(this.tabControl1_MouseHover);
			this.tabControl1.MouseLeave += new System.EventHandler(this.tabControl1_MouseLeave);
			// 
			// panelDocuments
			// 
			this.panelDocuments.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelDocuments.Size = new System.Drawing.Size(250, 500);
			this.panelDocuments.Visible = false;
			this.panelDocuments.Name = "panelDocuments";
			this.panelDocuments.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.panelObjectTree_KeyPress);
			this.panelDocuments.Resize += new System.EventHandler(this.panelObjectTree_Resize);
			// 
			// buttonClosePanel
			// 
			this.buttonClosePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonClosePanel.Size = new System.Drawing.Size(4, 500);
			this.buttonClosePanel.Cursor = System.Windows.Forms.Cursors.VSplit;
			this.buttonClosePanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonClosePanel.Visible = false;
			this.buttonClosePanel.Name = "buttonClosePanel";
			this.buttonClosePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPanelClose_MouseDown);
			this.buttonClosePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnPanelClose_MouseMove);
			this.buttonClosePanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPanelClose_MouseUp);
			// 
			// saveFileDialog1
			// 
			// 
			// toolStripSeparatorView
			// 
			this.toolStripSeparatorView.Name = "toolStripSeparatorView";
			// 
			// printPreview
			// 
			// 
			// printDocument
			// 
			this.printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument_BeginPrint);
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
			// 
			// printDialog
			// 
			// 
			// pageSetupDialog
			// 
			// 
			// toolStripContainer1
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripDiagnosis);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripLayer);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripSnap);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripDimension);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripPenBrush);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripSimulate);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripDraw);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripHelp);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripView);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripAlignTransform);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripFileEdit);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolStripContainer1.Size = new System.Drawing.Size(1024, 50);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1024, 0);
			this.toolStripContainer1.LeftToolStripPanelVisible = false;
			this.toolStripContainer1.RightToolStripPanelVisible = false;
			this.toolStripContainer1.BottomToolStripPanelVisible = false;
			this.toolStripContainer1.Name = "toolStripContainer1";
			// 
			// ToolStripButtonViewProject
			// 
			this.ToolStripButtonViewProject.Name = "ToolStripButtonViewProject";
			this.ToolStripButtonViewProject.Text = "~MenuItemViewProject";
			// 
			// panelPageDivider
			// 
			this.panelPageDivider.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelPageDivider.Size = new System.Drawing.Size(250, 500);
			this.panelPageDivider.Visible = false;
			this.panelPageDivider.Name = "panelPageDivider";
			this.panelPageDivider.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.panelObjectTree_KeyPress);
			this.panelPageDivider.Resize += new System.EventHandler(this.panelObjectTree_Resize);
			// 
			// buttonPageDivider
			// 
			this.buttonPageDivider.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonPageDivider.Size = new System.Drawing.Size(4, 500);
			this.buttonPageDivider.Cursor = System.Windows.Forms.Cursors.VSplit;
			this.buttonPageDivider.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPageDivider.Visible = false;
			this.buttonPageDivider.Name = "buttonPageDivider";
			this.buttonPageDivider.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPanelClose_MouseDown);
			this.buttonPageDivider.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnPanelClose_MouseMove);
			this.buttonPageDivider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPanelClose_MouseUp);
			// 
			// toolStripDrawing
			// 
			this.toolStripDrawing.Name = "toolStripDrawing";
			// 
			// toolStripLineAttributes
			// 
			this.toolStripLineAttributes.Name = "toolStripLineAttributes";
			// 
			// toolStripSeparatorPen
			// 
			this.toolStripSeparatorPen.Name = "toolStripSeparatorPen";
			// 
			// MenuItemLineEnd10
			// 
			this.MenuItemLineEnd10.Name = "MenuItemLineEnd10";
			this.MenuItemLineEnd10.Text = "~MenuItemLineEnd10";
			// 
			// folderBrowserDialog
			// 
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			// 
			// toolStripSeparatorConnectorDescriptions
			// 
			this.toolStripSeparatorConnectorDescriptions.Name = "toolStripSeparatorConnectorDescriptions";
			// 
			// toolStripSeparatorGrafcet1
			// 
			this.toolStripSeparatorGrafcet1.Name = "toolStripSeparatorGrafcet1";
			// 
			// toolStripSeparatorGrafcet2
			// 
			this.toolStripSeparatorGrafcet2.Name = "toolStripSeparatorGrafcet2";
			// 
			// toolStripSeparatorObjectBrowser
			// 
			this.toolStripSeparatorObjectBrowser.Name = "toolStripSeparatorObjectBrowser";
			// 
			// toolStripSeparatorManage2
			// 
			this.toolStripSeparatorManage2.Name = "toolStripSeparatorManage2";
			// 
			// toolStripSeparatorManage3
			// 
			this.toolStripSeparatorManage3.Name = "toolStripSeparatorManage3";
			// 
			// toolTipProjectTab
			// 
			this.toolTipProjectTab.OwnerDraw = true;
			this.toolTipProjectTab.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipProjectTab_Draw);
			this.toolTipProjectTab.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipProjectTab_Popup);
			// 
			// _f11ef_
			// 
			this._f11ef_.OwnerDraw = true;
			this._f11ef_.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipMenuPreview_MenuDraw);
			this._f11ef_.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipMenuPreview_MenuPopup);
			// 
			// _f8fc_
			// 
			// 
			// _f1b66_
			// 
			// 
			// _f1b67_
			// 
			// 
			// _f1b68_
			// 
			// 
			// _f1b69_
			// 
			// 
			// _f21c1_
			// 
			this._f21c1_.WorkerSupportsCancellation = true;
			// 
			// _f21c2_
			// 
			this._f21c2_.WorkerSupportsCancellation = true;
			// 
			// _f21bf_
			// 
			this._f21bf_.Name = "_f21bf_";
			// 
			// _f226c_
			// 
			this._f226c_.Name = "_f226c_";
			// 
			// _f21f2_
			// 
			this._f21f2_.Name = "_f21f2_";
			// 
			// _f2298_
			// 
			this._f2298_.Name = "_f2298_";
			// 
			// _f21f3_
			// 
			this._f21f3_.Name = "_f21f3_";
			// 
			// _f2223_
			// 
			this._f2223_.Name = "_f2223_";
			// 
			// _f223a_
			// 
			this._f223a_.Name = "_f223a_";
			// 
			// _f2221_
			// 
			this._f2221_.Name = "_f2221_";
			// 
			// _f223f_
			// 
			this._f223f_.Name = "_f223f_";
			// 
			// _f2240_
			// 
			this._f2240_.Name = "_f2240_";
			// 
			// _f2241_
			// 
			this._f2241_.Name = "_f2241_";
			// 
			// _f223e_
			// 
			this._f223e_.Name = "_f223e_";
			// 
			// _f222f_
			// 
			this._f222f_.Name = "_f222f_";
			// 
			// _f2242_
			// 
			this._f2242_.Name = "_f2242_";
			// 
			// _f223c_
			// 
			this._f223c_.Name = "_f223c_";
			// 
			// _f223d_
			// 
			this._f223d_.Name = "_f223d_";
			// 
			// _f225f_
			// 
			this._f225f_.Name = "_f225f_";
			// 
			// _f2225_
			// 
			this._f2225_.Name = "_f2225_";
			// 
			// _f21fc_
			// 
			this._f21fc_.Name = "_f21fc_";
			// 
			// _f21fd_
			// 
			this._f21fd_.Name = "_f21fd_";
			// 
			// _f21fe_
			// 
			this._f21fe_.Name = "_f21fe_";
			// 
			// _f21ff_
			// 
			this._f21ff_.Name = "_f21ff_";
			// 
			// _f2247_
			// 
			this._f2247_.Name = "_f2247_";
			// 
			// _f2274_
			// 
			this._f2274_.Name = "_f2274_";
			// 
			// _f2277_
			// 
			this._f2277_.Name = "_f2277_";
			// 
			// _f2278_
			// 
			this._f2278_.Name = "_f2278_";
			// 
			// _f2291_
			// 
			this._f2291_.Name = "_f2291_";
			// 
			// toolStripButtonEditList
			// 
			this.toolStripButtonEditList.CheckOnClick = true;
			this.toolStripButtonEditList.Name = "_f2292_";
			this.toolStripButtonEditList.Click += new System.EventHandler(this.toolStripButtonEditList_Click);
			// 
			// MainFrame
			// 
			this.AllowDrop = true;
			this.ClientSize = new System.Drawing.Size(1024, 740);
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonClosePanel);
			this.Controls.Add(this.panelDocuments);
			this.Controls.Add(this.buttonPageDivider);
			this.Controls.Add(this.panelPageDivider);
			this.Controls.Add(this.toolStripLeft);
			this.Controls.Add(this.toolStripRight);
			this.Controls.Add(this.toolStripContainer1);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.statusStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainFrame";
			this.Text = "FluidDraw Professional";
			this.Load += new System.EventHandler(this._f1bcc_);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrame_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFrame_FormClosed);
			this.Activated += new System.EventHandler(this.MainFrame_Activated);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainFrame_KeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFrame_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainFrame_KeyUp);
			this.panelPageDivider.ResumeLayout(false);
			this.panelPageDivider.PerformLayout();
			this.panelDocuments.ResumeLayout(false);
			this.panelDocuments.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabControl1.PerformLayout();
			this.toolStripRight.ResumeLayout(false);
			this.toolStripRight.PerformLayout();
			this.toolStripLeft.ResumeLayout(false);
			this.toolStripLeft.PerformLayout();
			this.toolStripDiagnosis.ResumeLayout(false);
			this.toolStripDiagnosis.PerformLayout();
			this.toolStripLayer.ResumeLayout(false);
			this.toolStripLayer.PerformLayout();
			this.toolStripSnap.ResumeLayout(false);
			this.toolStripSnap.PerformLayout();
			this.toolStripDimension.ResumeLayout(false);
			this.toolStripDimension.PerformLayout();
			this.toolStripPenBrush.ResumeLayout(false);
			this.toolStripPenBrush.PerformLayout();
			this.toolStripSimulate.ResumeLayout(false);
			this.toolStripSimulate.PerformLayout();
			this.toolStripDraw.ResumeLayout(false);
			this.toolStripDraw.PerformLayout();
			this.toolStripHelp.ResumeLayout(false);
			this.toolStripHelp.PerformLayout();
			this.toolStripView.ResumeLayout(false);
			this.toolStripView.PerformLayout();
			this.toolStripAlignTransform.ResumeLayout(false);
			this.toolStripAlignTransform.PerformLayout();
			this.toolStripFileEdit.ResumeLayout(false);
			this.toolStripFileEdit.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		// Controls the pieces name that no other file declares.
		private System.Windows.Forms.ToolStripMenuItem _f21cf_;
		private System.Windows.Forms.ToolStripMenuItem _f21ce_;
		private System.Windows.Forms.ToolStripMenuItem _f2255_;
		private System.Windows.Forms.ToolStripDropDownButton _f224e_;
		private System.Windows.Forms.ToolStripMenuItem _f220b_;
		private System.Windows.Forms.ToolStrip toolStripLeft;
		private System.Windows.Forms.ToolStrip toolStripRight;
		private System.Windows.Forms.ToolStripButton LeftLibraryButton;
		private System.Windows.Forms.ToolStripButton LeftCircuitButton;
		public System.Windows.Forms.ToolStripButton _f2279_;
		private System.Windows.Forms.ToolStripButton RightLibraryButton;
		private System.Windows.Forms.ToolStripButton RightCircuitButton;
		public System.Windows.Forms.ToolStripButton RightRlaButton;
		private System.Windows.Forms.ToolStripSeparator _f21c7_;
		private System.Windows.Forms.ToolStripSeparator _f21c9_;
		private System.Windows.Forms.ToolStripSeparator _f21f8_;
		private System.Windows.Forms.ToolStripSeparator _f21f7_;
		private System.Windows.Forms.ToolStripSeparator _f21fa_;
		private System.Windows.Forms.ToolStripSeparator _f21fb_;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelUpdate;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarUpdate;
		private System.Windows.Forms.ToolStripComboBox toolStripCmbBoxSelPct;
		private System.Windows.Forms.ToolTip toolTipProjectTab;
		private System.Windows.Forms.ToolTip _f11ef_;
		private System.Windows.Forms.Timer _f8fc_;
		private System.Windows.Forms.Timer _f1b66_;
		private System.Windows.Forms.Timer _f1b67_;
		private System.Windows.Forms.Timer _f1b68_;
		private System.Windows.Forms.Timer _f1b69_;
		private System.ComponentModel.BackgroundWorker _f21c1_;
		private System.ComponentModel.BackgroundWorker _f21c2_;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCreateMacro;
		private System.Windows.Forms.ToolStripMenuItem MenuItemEditList;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDefineAndDeleteConnector;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawConnector;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDeleteConnector;
		private System.Windows.Forms.ToolStripMenuItem MenuItemEditDiagramComponent;
		private System.Windows.Forms.ToolStripMenuItem MenuItemRotateRight;
		private System.Windows.Forms.ToolStripMenuItem MenuItemGrafcetSingleElementOptions;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertFromZalleviaCartOnline;
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertFromZalleviaCartOffline;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDrawSymbol;
		private System.Windows.Forms.ToolStripMenuItem MenuItemOverviewWindow;
		private System.Windows.Forms.ToolStripMenuItem MenuItemPageManageCables;
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageTerminalLists;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProjectDrawingFrame;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProjectDrawingLevels;
		private System.Windows.Forms.ToolStripMenuItem MenuItemProjectLanguage;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSecondaryRefDesignations;
		private System.Windows.Forms.ToolStripMenuItem MenuItemNewDESIGStandard;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSetCurrentLibNotEditable;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCloseAllWindows;
		private System.Windows.Forms.ToolStripMenuItem MenuItemNewPopup;
		private System.Windows.Forms.ToolStripMenuItem MenuItemNewProjectTemplate;
		private System.Windows.Forms.ToolStripMenuItem _f225e_;
		private System.Windows.Forms.ToolStripMenuItem _f2275_;
		private System.Windows.Forms.ToolStripMenuItem _f1a44_;
		private System.Windows.Forms.ToolStripMenuItem _f1a45_;
		private System.Windows.Forms.ToolStripMenuItem _f1a46_;
		private System.Windows.Forms.ToolStripMenuItem _f1a47_;
		private System.Windows.Forms.ToolStripMenuItem _f1a4d_;
		private System.Windows.Forms.ToolStripMenuItem _f1a4e_;
		private System.Windows.Forms.ToolStripMenuItem _f1a4f_;
		private System.Windows.Forms.ToolStripItem _f21bf_;
		private System.Windows.Forms.ToolStripItem _f226c_;
		private System.Windows.Forms.ToolStripItem _f21f2_;
		private System.Windows.Forms.ToolStripItem _f2298_;
		private System.Windows.Forms.ToolStripItem _f21f3_;
		private System.Windows.Forms.ToolStripItem _f2223_;
		private System.Windows.Forms.ToolStripItem _f223a_;
		private System.Windows.Forms.ToolStripItem _f2221_;
		private System.Windows.Forms.ToolStripItem _f223f_;
		private System.Windows.Forms.ToolStripItem _f2240_;
		private System.Windows.Forms.ToolStripItem _f2241_;
		private System.Windows.Forms.ToolStripItem _f223e_;
		private System.Windows.Forms.ToolStripItem _f222f_;
		private System.Windows.Forms.ToolStripItem _f2242_;
		private System.Windows.Forms.ToolStripItem _f223c_;
		private System.Windows.Forms.ToolStripItem _f223d_;
		private System.Windows.Forms.ToolStripItem _f225f_;
		private System.Windows.Forms.ToolStripItem _f2225_;
		private System.Windows.Forms.ToolStripItem _f21fc_;
		private System.Windows.Forms.ToolStripItem _f21fd_;
		private System.Windows.Forms.ToolStripItem _f21fe_;
		private System.Windows.Forms.ToolStripItem _f21ff_;
		private System.Windows.Forms.ToolStripItem _f2247_;
		private System.Windows.Forms.ToolStripItem _f2274_;
		private System.Windows.Forms.ToolStripItem _f2277_;
		private System.Windows.Forms.ToolStripItem _f2278_;
		private System.Windows.Forms.ToolStripMenuItem _f2291_;
		private System.Windows.Forms.ToolStripButton toolStripButtonEditList;

		// Names the pieces use for controls that stand in MainFrame.cs under their designer name.
		public System.Windows.Forms.Panel _f3cd_ { get { return this.panelDocuments; } }
		public System.Windows.Forms.Panel _fd08_ { get { return this.panelPageDivider; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemAddExistingLib { get { return this.MenuItemAddLibrary; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemCreateCrossRef { get { return this.MenuItemCreateCrossReference; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemCreateNewLibrary { get { return this.MenuItemNewLibrary; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemCustomDB { get { return this.MenuItemCustomDatabase; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemGrafcetAlwaysFormular { get { return this.MenuItemGrafcetAlwaysFormula; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemHelpContent { get { return this.MenuItemHelpContents; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemInsertFromDatabase { get { return this.MenuItemInsertFromCatalogue; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemPotential { get { return this._f225e_; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemNewProjectPage { get { return this.MenuItemNewPage; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemSetDrawingFrame { get { return this.MenuItemCircuitDrawingFrame; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemPageDrawingLevels { get { return this.MenuItemCircuitDrawingLayers; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemAddWindow { get { return this.MenuItemProjectAddPage; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemRemoveWindow { get { return this.MenuItemProjectRemovePage; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageTerminalStrips { get { return this.MenuItemManageTerminals; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemRenumberProjectDesignations { get { return this._f2275_; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemSetCurrentLibEditable { get { return this.MenuItemEditLibrary; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemSaveCurrentLibrary { get { return this.MenuItemSaveLibrary; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemSortLibraryByAlphabet { get { return this.MenuItemSortLibrary; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemHorizontalWindows { get { return this.MenuItemTileHorizontal; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemVerticalWindows { get { return this.MenuItemTileVertical; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemViewZoomFull { get { return this.MenuItemViewFitToWindow; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemTermDirectionAll { get { return this.MenuItemTerminalDirectionsAll; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemTermDirectionNone { get { return this.MenuItemTerminalDirectionsNone; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemTermDirectionSelected { get { return this.MenuItemTerminalDirectionsIndividual; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemManageTemplates { get { return this.MenuItemManageProjectTemplates; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemSelectOnlyDrawingLayer { get { return this._f1a45_; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemSelectObjectsByRubberband { get { return this._f1a46_; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemSelection { get { return this._f1a44_; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemSelectionSelectAll { get { return this._f1a47_; } }
		private System.Windows.Forms.ToolStripMenuItem MenuItemActiveWindow { get { return this._f21cf_; } }
		private System.Windows.Forms.FolderBrowserDialog _fcbf_ { get { return this.folderBrowserDialog; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_None { get { return this.MenuItemLineEndNone; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_Arrow1 { get { return this.MenuItemLineEnd1; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_Arrow2 { get { return this.MenuItemLineEnd2; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_Arrow3 { get { return this.MenuItemLineEnd3; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_BlindPlug0 { get { return this.MenuItemLineEnd4; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_BlindPlug1 { get { return this.MenuItemLineEnd5; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_BlindPlug2 { get { return this.MenuItemLineEnd6; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_ArrowR1 { get { return this.MenuItemLineEnd7; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_ArrowR2 { get { return this.MenuItemLineEnd8; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineEnd_ArrowR3 { get { return this.MenuItemLineEnd9; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_None { get { return this._f220b_; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_Arrow1 { get { return this.MenuItemLineStart1; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_Arrow2 { get { return this.MenuItemLineStart2; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_Arrow3 { get { return this.MenuItemLineStart3; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_BlindPlug0 { get { return this.MenuItemLineStart4; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_BlindPlug1 { get { return this.MenuItemLineStart5; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_BlindPlug2 { get { return this.MenuItemLineStart6; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_ArrowR1 { get { return this.MenuItemLineStart7; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_ArrowR2 { get { return this.MenuItemLineStart8; } }
		private System.Windows.Forms.ToolStripMenuItem toolStripLineStart_ArrowR3 { get { return this.MenuItemLineStart9; } }
		private System.Windows.Forms.ToolStripDropDownButton toolStripTriConStyles { get { return this._f224e_; } }
	}
}
