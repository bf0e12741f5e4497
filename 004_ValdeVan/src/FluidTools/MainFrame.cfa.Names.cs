using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
	public partial class MainFrame
	{
		/// <summary>
		/// Resolves a folder location setting to the folder it names (the options reader's name for ResolveUserDir).
		/// </summary>
		private static string ResolveFolderLocation(string path) { return ResolveUserDir(path); }

		public partial class UserOptions
		{
			// The options reader (the constructor, MainFrame.UserSettingsRead.cs) sets the settings under these names; SaveOptions
			// (MainFrame.Delegates.cs) writes the same settings back from the fields named on the right.
			private bool askFileNameForNewProjects { get { return _f2582_; } set { _f2582_ = value; } }
			private bool autoConnectDigitalHorizontal { get { return _f2599_; } set { _f2599_ = value; } }
			private bool autoConnectDigitalVertical { get { return _f259a_; } set { _f259a_ = value; } }
			private bool autoConnectElectricHorizontal { get { return _f2312_; } set { _f2312_ = value; } }
			private bool autoConnectElectricVertical { get { return _f2313_; } set { _f2313_ = value; } }
			private bool autoConnectGrafcetHorizontal { get { return _f259b_; } set { _f259b_ = value; } }
			private bool autoConnectGrafcetVertical { get { return _f259c_; } set { _f259c_ = value; } }
			private bool autoConnectHydraulicHorizontal { get { return _f2597_; } set { _f2597_ = value; } }
			private bool autoConnectHydraulicVertical { get { return _f2598_; } set { _f2598_ = value; } }
			private bool autoConnectPneumaticHorizontal { get { return _f2310_; } set { _f2310_ = value; } }
			private bool autoConnectPneumaticVertical { get { return _f2311_; } set { _f2311_ = value; } }
			private bool autoDesignationConsiderProject { get { return _f22f8_; } set { _f22f8_ = value; } }
			private bool autoDesignationEnumeration { get { return _f10a7_; } set { _f10a7_ = value; } }
			private bool autoDimensioning { get { return _f2318_; } set { _f2318_ = value; } }
			private string autoInsertAttribute { get { return _f2358_; } set { _f2358_ = value; } }
			private int autoInsertMaxCount { get { return _f2359_; } set { _f2359_ = value; } }
			private bool autoLineDirection { get { return _f2581_; } set { _f2581_ = value; } }
			private bool autoReloadFile { get { return _f258c_; } set { _f258c_ = value; } }
			private int autoScaleMinSize { get { return _ff51_; } set { _ff51_ = value; } }
			private bool autoScaleMode { get { return _f257c_; } set { _f257c_ = value; } }
			private BackgroundWorker backgroundWorker { get { return _f25e8_; } set { _f25e8_ = value; } }
			private double cableListFontSize { get { return _f2354_; } set { _f2354_ = value; } }
			private double cableMapFontSize { get { return _f2353_; } set { _f2353_ = value; } }
			private bool closeTextboxOnEnter { get { return _f257e_; } set { _f257e_ = value; } }
			private bool compressFiles { get { return _f2320_; } set { _f2320_ = value; } }
			private double contactImageFontSize { get { return _f2355_; } set { _f2355_ = value; } }
			private bool createBackupFiles { get { return _f2321_; } set { _f2321_ = value; } }
			private bool createFolderForNewProjects { get { return _f2323_; } set { _f2323_ = value; } }
			private double defaultPenWidth { get { return _f22ec_; } set { _f22ec_ = value; } }
			private string defaultTextFont { get { return _f22ef_; } set { _f22ef_ = value; } }
			private double defaultTextFontSize { get { return _f2356_; } set { _f2356_ = value; } }
			private string designationFormatStringElectric { get { return _f22f6_; } set { _f22f6_ = value; } }
			private string designationFormatStringFluidic { get { return _f22f5_; } set { _f22f5_ = value; } }
			private string designationFormatStringUserDefined { get { return _f22f7_; } set { _f22f7_ = value; } }
			private int dimensionDecimals { get { return _f2316_; } set { _f2316_ = value; } }
			private int dimensionDefaultLayer { get { return _f2319_; } set { _f2319_ = value; } }
			private double dimensionScale { get { return _f2317_; } set { _f2317_ = value; } }
			private bool enableAddOns { get { return _f25a9_; } set { _f25a9_ = value; } }
			private bool enableAutoConnect { get { return _f259e_; } set { _f259e_ = value; } }
			private bool enableBackgroundCheck { get { return _f2300_; } set { _f2300_ = value; } }
			private bool enableZalleviaOnlineServices { get { return _f25a6_; } set { _f25a6_ = value; } }
			private string folderCircuits { get { return _f231a_; } set { _f231a_ = value; } }
			private string folderCustomDataBases { get { return _f231e_; } set { _f231e_ = value; } }
			private string folderCustomTranslationTables { get { return _f231f_; } set { _f231f_ = value; } }
			private string folderDrawingFrames { get { return _f231d_; } set { _f231d_ = value; } }
			private string folderLibraries { get { return _f231c_; } set { _f231c_ = value; } }
			private string folderListsAndTables { get { return _f25a1_; } set { _f25a1_ = value; } }
			private string folderProjectTemplates { get { return _f25a0_; } set { _f25a0_ = value; } }
			private string folderProjects { get { return _f231b_; } set { _f231b_ = value; } }
			private bool frameDesignationText { get { return _f235b_; } set { _f235b_ = value; } }
			private bool frameElectricDesignationText { get { return _f405_; } set { _f405_ = value; } }
			private bool frameFluidicDesignationText { get { return _f404_; } set { _f404_ = value; } }
			private bool frameUserDefinedDesignationText { get { return _f235a_; } set { _f235a_ = value; } }
			private bool fuzzySearch { get { return _f147e_; } set { _f147e_ = value; } }
			private GalriVia.LDataType gridStyle { get { return _f2302_; } set { _f2302_ = value; } }
			private double gridWidth { get { return _f1198_; } set { _f1198_ = value; } }
			private bool ignoreLinkLabelCase { get { return _f25cd_; } set { _f25cd_ = value; } }
			private bool inheritFromGlobalOptions { get { return _f2586_; } set { _f2586_ = value; } }
			private Dictionary<string, int> insertBoxListColumnIndex { get { return _f232e_; } set { _f232e_ = value; } }
			private Dictionary<string, int> insertBoxListColumnWidth { get { return _f232d_; } set { _f232d_ = value; } }
			private Point insertBoxLocation { get { return _f2329_; } set { _f2329_ = value; } }
			private bool insertBoxMaximized { get { return _f232b_; } set { _f232b_ = value; } }
			private Dictionary<string, int> insertBoxSelectionColumnIndex { get { return _f2330_; } set { _f2330_ = value; } }
			private Dictionary<string, int> insertBoxSelectionColumnWidth { get { return _f232f_; } set { _f232f_ = value; } }
			private Dictionary<string, int> insertBoxShoppingBasketColumnIndex { get { return _f2337_; } set { _f2337_ = value; } }
			private Dictionary<string, int> insertBoxShoppingBasketColumnWidth { get { return _f2336_; } set { _f2336_ = value; } }
			private Point insertBoxShoppingBasketLocation { get { return _f2332_; } set { _f2332_ = value; } }
			private bool insertBoxShoppingBasketMaximized { get { return _f2334_; } set { _f2334_ = value; } }
			private Size insertBoxShoppingBasketSize { get { return _f2333_; } set { _f2333_ = value; } }
			private Size insertBoxSize { get { return _f232a_; } set { _f232a_ = value; } }
			private bool insertFluidDrawSymbolInsteadOfCatalogSymbol { get { return _f25ce_; } set { _f25ce_ = value; } }
			private string languageCustom { get { return _f22fc_; } set { _f22fc_ = value; } }
			private string languageProductCatalogue { get { return _f22fb_; } set { _f22fb_ = value; } }
			private GalriVia.FTCircuit.DrawingLayerSet layerSettings { get { return _f2584_; } set { _f2584_ = value; } }
			private bool numberBeforeComponent { get { return _f25d4_; } set { _f25d4_ = value; } }
			private bool openFilesMaximized { get { return _f25a7_; } set { _f25a7_ = value; } }
			private char partsListExportDelimiter { get { return _f235e_; } set { _f235e_ = value; } }
			private bool partsListExportHeader { get { return _f235c_; } set { _f235c_ = value; } }
			private bool partsListExportQuotation { get { return _f235d_; } set { _f235d_ = value; } }
			private double partsListFontSize { get { return _f2351_; } set { _f2351_ = value; } }
			private bool pasteStickToMouse { get { return _f22c7_; } set { _f22c7_ = value; } }
			private int printerMarginBottom { get { return _f2374_; } set { _f2374_ = value; } }
			private int printerMarginLeft { get { return _f2371_; } set { _f2371_ = value; } }
			private int printerMarginRight { get { return _f2373_; } set { _f2373_ = value; } }
			private int printerMarginTop { get { return _f2372_; } set { _f2372_ = value; } }
			private int productSubSet { get { return _f235f_; } set { _f235f_ = value; } }
			private bool protectConnectorTexts { get { return _f257f_; } set { _f257f_ = value; } }
			private string referenceFormatString { get { return _f22f9_; } set { _f22f9_ = value; } }
			private bool referenceSuppressInherited { get { return _f2585_; } set { _f2585_ = value; } }
			private ToolStripRenderMode renderMode { get { return _f22ff_; } set { _f22ff_ = value; } }
			private bool reverseMouseWheelDirection { get { return _f2595_; } set { _f2595_ = value; } }
			private bool saveNewProjectAsSingleFile { get { return _f2322_; } set { _f2322_ = value; } }
			private Point searchBoxLocation { get { return _f2338_; } set { _f2338_ = value; } }
			private bool searchBoxMaximized { get { return _f233a_; } set { _f233a_ = value; } }
			private Size searchBoxSize { get { return _f2339_; } set { _f2339_ = value; } }
			private bool showComponentTooltip { get { return _f258a_; } set { _f258a_ = value; } }
			private bool showConnectorSnap { get { return _fef3_; } set { _fef3_ = value; } }
			private bool showDimensionUnit { get { return _f2315_; } set { _f2315_ = value; } }
			private bool showGrid { get { return _fe45_; } set { _fe45_ = value; } }
			private bool showInternalConnectorDesignation { get { return _f2596_; } set { _f2596_ = value; } }
			private bool showLineJump { get { return _f2587_; } set { _f2587_ = value; } }
			private bool showPageBorders { get { return _fe44_; } set { _fe44_ = value; } }
			private bool showPageSplitters { get { return _fe47_; } set { _fe47_ = value; } }
			private bool showRulers { get { return _fe46_; } set { _fe46_ = value; } }
			private bool smartTextMove { get { return _f2580_; } set { _f2580_ = value; } }
			private bool snapToCenter { get { return _f230d_; } set { _f230d_ = value; } }
			private bool snapToConnector { get { return _f230f_; } set { _f230f_ = value; } }
			private bool snapToEndPoint { get { return _f230b_; } set { _f230b_ = value; } }
			private bool snapToGrid { get { return _f230a_; } set { _f230a_ = value; } }
			private bool snapToIntersection { get { return _f230e_; } set { _f230e_ = value; } }
			private bool snapToMidPoint { get { return _f230c_; } set { _f230c_ = value; } }
			private bool strictConnections { get { return _fed2_; } set { _fed2_ = value; } }
			private GalriVia.FTCircuit.DesignCheckSettings supplyConfigurations { get { return _f1753_; } set { _f1753_ = value; } }
			private double terminalAssignmentDiagFontSize { get { return _f2352_; } set { _f2352_ = value; } }
			private int toolStripAlignTransform_pos_x { get { return _f2362_; } set { _f2362_ = value; } }
			private int toolStripAlignTransform_pos_y { get { return _f2363_; } set { _f2363_ = value; } }
			private int toolStripDiagnosis_pos_x { get { return _f25d9_; } set { _f25d9_ = value; } }
			private int toolStripDiagnosis_pos_y { get { return _f25da_; } set { _f25da_ = value; } }
			private int toolStripDimension_pos_x { get { return _f236a_; } set { _f236a_ = value; } }
			private int toolStripDimension_pos_y { get { return _f236b_; } set { _f236b_ = value; } }
			private int toolStripDraw_pos_x { get { return _f2368_; } set { _f2368_ = value; } }
			private int toolStripDraw_pos_y { get { return _f2369_; } set { _f2369_ = value; } }
			private int toolStripFileEdit_pos_x { get { return _f2360_; } set { _f2360_ = value; } }
			private int toolStripFileEdit_pos_y { get { return _f2361_; } set { _f2361_ = value; } }
			private int toolStripHelp_pos_x { get { return _f2366_; } set { _f2366_ = value; } }
			private int toolStripHelp_pos_y { get { return _f2367_; } set { _f2367_ = value; } }
			private int toolStripLayer_pos_x { get { return _f25d5_; } set { _f25d5_ = value; } }
			private int toolStripLayer_pos_y { get { return _f25d6_; } set { _f25d6_ = value; } }
			private int toolStripPenBrush_pos_x { get { return _f236e_; } set { _f236e_ = value; } }
			private int toolStripPenBrush_pos_y { get { return _f236f_; } set { _f236f_ = value; } }
			private int toolStripSimulate_pos_x { get { return _f25d7_; } set { _f25d7_ = value; } }
			private int toolStripSimulate_pos_y { get { return _f25d8_; } set { _f25d8_ = value; } }
			private int toolStripSnap_pos_x { get { return _f236c_; } set { _f236c_ = value; } }
			private int toolStripSnap_pos_y { get { return _f236d_; } set { _f236d_ = value; } }
			private int toolStripView_pos_x { get { return _f2364_; } set { _f2364_ = value; } }
			private int toolStripView_pos_y { get { return _f2365_; } set { _f2365_ = value; } }
			private string translationTable { get { return _f22fd_; } set { _f22fd_ = value; } }
			private double tubeListFontSize { get { return _f25be_; } set { _f25be_ = value; } }
			private bool unplacedObjects { get { return _f2591_; } set { _f2591_ = value; } }
			private double wiringListFontSize { get { return _f25bf_; } set { _f25bf_ = value; } }
			private bool writeLockFiles { get { return _f25a5_; } set { _f25a5_ = value; } }
			private string zoomKey { get { return _f2594_; } set { _f2594_ = value; } }

			// The reader's names for the template-tree refresh (MainFrame.cfa.cs).
			private void StartBackgroundWork() { CreateTemplateTrees(); }
			private int GetRegValue(Microsoft.Win32.RegistryKey regKey, string RegString, int default_value) { return _f25dd_(regKey, RegString, default_value); }
			private string GetRegValueString(Microsoft.Win32.RegistryKey regKey, string RegString, string default_value) { return _f25de_(regKey, RegString, default_value); }
			private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e) { ExtendedTreesWorker_DoWork(sender, e); }
			private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) { ExtendedTreesWorker_RunWorkerCompleted(sender, e); }
		}
	}
}
namespace FluidTools
{
	public partial class MainFrame
	{
		/// <summary>
		/// The part selection dialog (FormDkiSelect, opened with the main window's options) reads and writes its window
		/// geometry under these names: the insert box settings.
		/// </summary>
		public partial class UserOptions
		{
			public bool WindowMaximized { get { return _f232b_; } set { _f232b_ = value; } }
			public bool WindowMinimized { get { return _f232c_; } set { _f232c_ = value; } }
			public System.Drawing.Point WindowLocation { get { return _f2329_; } set { _f2329_ = value; } }
			public System.Drawing.Size WindowSize { get { return _f232a_; } set { _f232a_ = value; } }
			// The floating tool windows' places (MainFrame.ChildWindowsAndZoom.cs, DetachChildForm), as MainFrame.SidePanelButtons.cs stores them:
			// the library window (_f233e_/_f233f_), the project window (_f2343_/_f2344_), the object browser (_f25bc_/_f25bd_).
			// The main window's own place (MainFrame.RecentFiles.cs InitFormSizeLocation), as the start reads it (MainFrame.FormLoad.cs).
			public bool RegMainFrameMax { get { return _f2326_; } set { _f2326_ = value; } }
			public System.Drawing.Point RegMainFrameLocation { get { return _f2324_; } set { _f2324_ = value; } }
			public System.Drawing.Size RegMainFrameSize { get { return _f2325_; } set { _f2325_ = value; } }
			public System.Drawing.Point left_child_loc { get { return _f233e_; } set { _f233e_ = value; } }
			public System.Drawing.Size left_child_size { get { return _f233f_; } set { _f233f_ = value; } }
			public System.Drawing.Point right_child_loc { get { return _f2343_; } set { _f2343_ = value; } }
			public System.Drawing.Size right_child_size { get { return _f2344_; } set { _f2344_ = value; } }
			public System.Drawing.Point sensors_child_loc { get { return _f25bc_; } set { _f25bc_ = value; } }
			public System.Drawing.Size sensors_child_size { get { return _f25bd_; } set { _f25bd_ = value; } }
		}

		/// <summary>
		/// The part selection dialog's names for a part's alternatives, its further attributes and its database key.
		/// </summary>
		public partial struct _sc_
		{
			public List<_sc_> cluster_items { get { return _f1f27_; } set { _f1f27_ = value; } }
			public List<GalriVia.FTComponent.ComponentAttribute> additional_attribs { get { return _f1f2e_; } set { _f1f2e_ = value; } }
			public string db_name { get { return _f1c96_; } set { _f1c96_ = value; } }
		}
	}
}
