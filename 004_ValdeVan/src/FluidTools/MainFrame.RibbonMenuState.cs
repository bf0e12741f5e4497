/*
 * Links the ribbon bar to the main form's older menu items and toolbar buttons, and keeps the
 * ribbon in step with them. CheckAndConvertPopupMenuItems fills the shared RibbonMenuMapping
 * table, keyed by ribbon element identifier, with the item or selection filter function that each
 * ribbon control stands for. That table must be filled before UpdateRibbonMenusCheckStateInTime is
 * useful, because that method walks the table while the ribbon is visible and passes each pair to
 * ToolbarUpdateButtonEnable. UpdateRibbonTileView_Handling rebuilds the window tile gallery from
 * the Window menu's entries, giving each drawing view a thumbnail and preselecting the current
 * view. Exceptions are swallowed throughout, so a failure leaves the ribbon running with partial
 * state instead of stopping the form.
 */
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Media;
using System.Linq; //need to add a reference to 'System.Core' (version 3.5.0.0 or higher) for this to work
using System.Net.Http;
using System.Security.Cryptography;
using System.Resources;

using GalriVia;
using TBN48;
using RenlaRix;
using Graph2d;
using OPCClient;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using System.Diagnostics.Eventing.Reader;
using CefSharp;


namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {

        #region alle Menu-Popups in den neuen Ribbon-Bar einsetzen
        /// <summary>
        /// Registers the ribbon controls, pages and quick access copies against the item whose
        /// state and action each one mirrors. It returns true once every assignment in the outer
        /// block has run. Each entry is written through the indexer under the ribbon identifier, so
        /// the table is the only link that the later update loop has between a ribbon control and
        /// its item.
        /// </summary>
        private bool CheckAndConvertPopupMenuItems()
        {
            try
            {
                // Plain ribbon buttons come first, and each one is paired with the menu item it
                // stands for.
                RibbonMenuMapping[barButtonItemAddExistingLibrary] = MenuItemAddExistingLib;
                RibbonMenuMapping[barButtonItemAddSymbolFolder] = MenuItemAddExistingSymbolFolder;
                RibbonMenuMapping[barButtonItemAlignBottom] = MenuItemAlignBottom;
                RibbonMenuMapping[barButtonItemAlignHCenter] = MenuItemAlignHCenter;
                RibbonMenuMapping[barButtonItemAlignLeft] = MenuItemAlignLeft;
                RibbonMenuMapping[barButtonItemAlignRight] = MenuItemAlignRight;
                RibbonMenuMapping[barButtonItemAlignTop] = MenuItemAlignTop;
                RibbonMenuMapping[barButtonItemAlignVCenter] = MenuItemAlignVCenter;
                RibbonMenuMapping[barButtonItemCloseActiveLibrary] = MenuItemRemoveActiveLibrary;
                RibbonMenuMapping[barButtonItemCopy] = MenuItemCopy;
                RibbonMenuMapping[barButtonItemCreateCrossReference] = MenuItemCreateCrossRef;
                RibbonMenuMapping[barButtonItemCreateGroup] = MenuItemGroup;
                RibbonMenuMapping[barButtonItemCreateMacro] = MenuItemCreateMacro;
                RibbonMenuMapping[barButtonItemCreateNewLibrary] = MenuItemCreateNewLibrary;
                RibbonMenuMapping[barButtonItemCustomProductDatabase] = MenuItemCustomDB;
                RibbonMenuMapping[barButtonItemCut] = MenuItemCut;
                RibbonMenuMapping[barButtonItemDefineConnector] = MenuItemDrawConnector;
                RibbonMenuMapping[barButtonItemDelete] = MenuItemDelete;
                RibbonMenuMapping[barButtonItemDeleteConnector] = MenuItemDeleteConnector;
                RibbonMenuMapping[barButtonItemDeleteGroupMacro] = MenuItemUngroup;
                RibbonMenuMapping[barButtonItemDrawCircle] = MenuItemDrawCircle;
                RibbonMenuMapping[barButtonItemDrawEllipse] = MenuItemDrawEllipse;
                RibbonMenuMapping[barButtonItemDrawLine] = MenuItemDrawLine;
                RibbonMenuMapping[barButtonItemDrawPolyline] = MenuItemDrawPolyLine;
                RibbonMenuMapping[barButtonItemDrawRectangle] = MenuItemDrawRectangle;
                // Some entries, such as the edit mode button here and the snap buttons further
                // down, map to toolbar buttons rather than menu items, so the table holds both
                // kinds of item.
                RibbonMenuMapping[barButtonItemEditMode] = toolStripButtonEditMode;
                RibbonMenuMapping[barButtonItemExit] = MenuItemQuit;
                RibbonMenuMapping[barButtonItemFileCloseFile] = MenuItemCloseFile;
                RibbonMenuMapping[barButtonItemFileCloseProject] = MenuItemCloseProject;
                RibbonMenuMapping[barButtonItemFileExport] = MenuItemExportCircuit;
                RibbonMenuMapping[barButtonItemFilePrintPageSetup] = MenuItemPageSetup;
                RibbonMenuMapping[barButtonItemFilePrintPreview] = MenuItemPagePreview;
                RibbonMenuMapping[barButtonItemGrafcetAlwaysFormular] = MenuItemGrafcetAlwaysFormular;
                RibbonMenuMapping[barButtonItemGrafcetDesignationIfAvailable] = MenuItemGrafcetDesignationIfAvailable;
                RibbonMenuMapping[barButtonItemGrafcetSingleElementOptions] = MenuItemGrafcetSingleElementOptions;
                RibbonMenuMapping[barButtonItemHelpContent] = MenuItemHelpContent;
                RibbonMenuMapping[barButtonItemHelpVideoTutorials] = MenuItemVideoTutorials;
                RibbonMenuMapping[barButtonItemHelpIndex] = MenuItemHelpIndex;
                RibbonMenuMapping[barButtonItemHelpInfo] = MenuItemAbout;
                RibbonMenuMapping[barButtonItemHelpSearch] = MenuItemHelpSearch;
                RibbonMenuMapping[barButtonItemHelpSearchForUpdates] = MenuItemCheckForUpdates;
                RibbonMenuMapping[barButtonItemHelpVersionHistory] = MenuItemVersionHistory;
                RibbonMenuMapping[barButtonItemImportDXF] = MenuItemImportDXF;
                RibbonMenuMapping[barButtonItemInsertCabelDiagram] = MenuItemDrawCableMap;
                RibbonMenuMapping[barButtonItemInsertCable] = MenuItemDrawCable;
                RibbonMenuMapping[barButtonItemInsertCableList] = MenuItemDrawCableList;
                // The offline and online cart buttons get their own menu items.
                RibbonMenuMapping[barButtonItemInsertFromZalleviaCartOffline] = MenuItemInsertFromZalleviaCartOffline;
                RibbonMenuMapping[barButtonItemInsertFromZalleviaCartOnline] = MenuItemInsertFromZalleviaCartOnline;
                // The cart button and the cart sub menu share the online cart menu item, so three
                // ribbon entries draw on one item.
                RibbonMenuMapping[barButtonItemInsertFromCart] = MenuItemInsertFromZalleviaCartOnline;
                RibbonMenuMapping[barSubItemInsertFromCart] = MenuItemInsertFromZalleviaCartOnline;
                RibbonMenuMapping[barButtonItemInsertFromZalleviaCatalogue] = MenuItemInsertFromDatabase;
                RibbonMenuMapping[barButtonItemInsertFromFile] = MenuItemInsertFromFile;
                RibbonMenuMapping[barButtonItemInsertFromUserDatabase] = MenuItemInsertFromCustomDB;
                RibbonMenuMapping[barButtonItemInsertPartsList] = MenuItemDrawFlexList;
                RibbonMenuMapping[barButtonItemInsertPicture] = MenuItemDrawImage;
                RibbonMenuMapping[barButtonItemInsertPotential] = MenuItemPotential;
                RibbonMenuMapping[barButtonItemInsertReport] = ToolStripButtonDrawListOrTable;
                RibbonMenuMapping[barButtonItemInsertSymbol] = MenuItemDrawSymbol;
                RibbonMenuMapping[barButtonItemInsertTable] = MenuItemDrawStaticTable;
                RibbonMenuMapping[barButtonItemInsertTerminal] = MenuItemDrawTerm;
                RibbonMenuMapping[barButtonItemInsertTerminalDiagram] = MenuItemDrawTerminalAssignmentDiagram;
                RibbonMenuMapping[barButtonItemInsertText] = MenuItemDrawText;
                RibbonMenuMapping[barButtonItemInsertTubeList] = MenuItemDrawTubeList;
                RibbonMenuMapping[barButtonItemInsertWiringList] = MenuItemDrawWiringList;
                RibbonMenuMapping[barButtonItemLicenseInfo] = MenuItemLicenseInfo;
                RibbonMenuMapping[barButtonItemManageLicenses] = MenuItemManageLicenses;
                RibbonMenuMapping[barButtonItemMeasuringAligned] = MenuItemDimD;
                RibbonMenuMapping[barButtonItemMeasuringAngle] = MenuItemDimA;
                RibbonMenuMapping[barButtonItemMeasuringFlag] = MenuItemDimF;
                RibbonMenuMapping[barButtonItemMeasuringHorizontal] = MenuItemDimH;
                RibbonMenuMapping[barButtonItemMeasuringVertical] = MenuItemDimV;
                RibbonMenuMapping[barButtonItemMirrorHorizontal] = MenuItemMirrorHorizontally;
                RibbonMenuMapping[barButtonItemMirrorVertical] = MenuItemMirrorVertically;
                RibbonMenuMapping[barButtonItemNewWindow] = MenuItemNewWindow;
                RibbonMenuMapping[barButtonItemObjectProperties] = MenuItemProperties;
                RibbonMenuMapping[barButtonItemOpen] = MenuItemOpenProject;
                RibbonMenuMapping[barButtonItemFileNewProjectPage] = MenuItemNewProjectPage;
                RibbonMenuMapping[barButtonItemOverviewWindow] = MenuItemOverviewWindow;
                RibbonMenuMapping[barButtonItemPageCheckCircuit] = MenuItemCheckDrawing;
                // Quick access toolbar copies are keyed by literal identifiers with a QAT suffix
                // instead of fields. They reuse the item of their ribbon counterpart, and the
                // literal has to match the identifier the ribbon uses, since the key is the only
                // link between the copy and its item.
                RibbonMenuMapping["barButtonItemPageCheckCircuitQAT"] = MenuItemCheckDrawing;
                RibbonMenuMapping[barButtonItemPageCircuitSize] = MenuItemPaperSize;
                RibbonMenuMapping[barButtonItemPageDrawingFrame] = MenuItemSetDrawingFrame;
                RibbonMenuMapping[barButtonItemPageDrawingLevels] = MenuItemPageDrawingLevels;
                RibbonMenuMapping[barButtonItemPageLanguage] = MenuItemCircuitLanguage;
                RibbonMenuMapping[barButtonItemPageManageCabel] = MenuItemPageManageCables;
                RibbonMenuMapping[barButtonItemPageManageTerminalLists] = MenuItemManageTerminalLists;
                RibbonMenuMapping[barButtonItemPageProperties] = MenuItemCircuitProps;
                RibbonMenuMapping[barButtonItemPageRenumberDesignations] = MenuItemRenumberDesignations;
                RibbonMenuMapping[barButtonItemPaste] = MenuItemPaste;
                RibbonMenuMapping[barButtonItemPrint] = MenuItemPrintFile;
                RibbonMenuMapping[barButtonItemProjectAddWindow] = MenuItemAddWindow;
                RibbonMenuMapping[barButtonItemProjectDrawingFrame] = MenuItemProjectDrawingFrame;
                RibbonMenuMapping[barButtonItemProjectDrawingLevels] = MenuItemProjectDrawingLevels;
                RibbonMenuMapping[barButtonItemProjectLanguage] = MenuItemProjectLanguage;
                RibbonMenuMapping[barButtonItemProjectManageCable] = MenuItemManageCables;
                RibbonMenuMapping[barButtonItemProjectManageCrossReferences] = MenuItemManageCrossReferences;
                RibbonMenuMapping[barButtonItemProjectManageTerminalStrips] = MenuItemManageTerminalStrips;
                RibbonMenuMapping[barButtonItemProjectManageVirtualObjects] = MenuItemManageVirtualObjects;
                // A nested try means that a failure in the usage right check, or in hiding the
                // element, skips only this one entry while the remaining controls are still mapped
                // and the method can still return true.
                try
                {

                    // If the fixed position number right is granted, the button is mapped like the
                    // others. If it is not, the button gets no entry and is hidden instead, so the
                    // update loop never visits it.
                    if (SharedResources.CheckUsageRight(SharedResources.UsageRight.FixedPosNumbers))
                    {
                        RibbonMenuMapping[barButtonItemProjectManageFixedPosNo] = MenuItemManageFixedPosNo;
                    }
                    else
                    {
                        // If MainRibbonBar does not exist yet, the button is neither mapped nor
                        // hidden.
                        if(MainRibbonBar != null)
                        {
                            RenlaRix.RibbonElement r = MainRibbonBar.GetRibbonElement(barButtonItemProjectManageFixedPosNo);
                            if (r != null) r.Visible = false;
                        }
                    }
                }
                catch
                {

                }

                // Mapping continues with the project, library and edit commands.
                RibbonMenuMapping[barButtonItemProjectProperties] = MenuItemProjectProps;
                RibbonMenuMapping[barButtonItemProjectRemoveWindow] = MenuItemRemoveWindow;
                RibbonMenuMapping[barButtonItemProjectRenumberDesignations] = MenuItemRenumberProjectDesignations;
                RibbonMenuMapping[barButtonItemProjectRenumberPages] = MenuItemRenumberProjectPages;
                RibbonMenuMapping[barButtonItemRedo] = MenuItemRedo;
                RibbonMenuMapping["barButtonItemRedoQAT"] = MenuItemRedo;
                RibbonMenuMapping[barButtonItemRenameLibrary] = MenuItemRenameActiveLibrary;
                RibbonMenuMapping[barButtonItemEditLibrary] = MenuItemSetCurrentLibEditable;
                RibbonMenuMapping[barButtonItemUnlockLibrary] = MenuItemSetCurrentLibNotEditable;
                RibbonMenuMapping[barButtonItemSaveLibrary] = MenuItemSaveCurrentLibrary;
                RibbonMenuMapping[barButtonItemReturnToDefaultSettings] = MenuItemRestoreDefaults;
                RibbonMenuMapping[barButtonItemRotate] = MenuItemRotate;
                RibbonMenuMapping[barButtonItemRotateRight] = MenuItemRotateRight;
                RibbonMenuMapping[barButtonItemSave] = MenuItemSaveFile;
                RibbonMenuMapping["barButtonItemSaveQAT"] = MenuItemSaveFile;
                RibbonMenuMapping[barButtonItemSaveAll] = MenuItemSaveAll;
                RibbonMenuMapping[barButtonItemSaveAs] = MenuItemSaveFileAs;
                RibbonMenuMapping[barButtonItemSaveAsSymbolLibrary] = MenuItemSaveProjectAsComponentLibrary;
                RibbonMenuMapping[barButtonItemSelectAll] = MenuItemSelectAll;
                RibbonMenuMapping[barButtonItemSettings] = MenuItemOptions;

                RibbonMenuMapping[barButtonItemSortLibraryByAlphabet] = MenuItemSortLibraryByAlphabet;
                RibbonMenuMapping[barButtonItemTranslationTables] = MenuItemTranslationTable;
                RibbonMenuMapping[barButtonItemUndo] = MenuItemUndo;
                RibbonMenuMapping["barButtonItemUndoQAT"] = MenuItemUndo;
                RibbonMenuMapping[barButtonItemWindowsCloseAll] = MenuItemCloseAllWindows;
                RibbonMenuMapping[barButtonItemWindowsHorizontal] = MenuItemHorizontalWindows;
                RibbonMenuMapping[barButtonItemWindowsOverlapping] = MenuItemCascadeWindows;
                RibbonMenuMapping[barButtonItemWindowsVertical] = MenuItemVerticalWindows;
                RibbonMenuMapping[barButtonItemZoom100] = MenuItemViewNoZoom;
                RibbonMenuMapping[barButtonItemZoomArea] = MenuItemViewZoomRect;
                RibbonMenuMapping[barButtonItemZoomIn] = MenuItemViewZoomIn;
                RibbonMenuMapping[barButtonItemZoomLastView] = MenuItemViewPreviousView;
                RibbonMenuMapping[barButtonItemZoomOut] = MenuItemViewZoomOut;
                RibbonMenuMapping[barButtonItemZoomShowAll] = MenuItemViewZoomFull;
                // Check items follow, mapped in the same way as plain buttons.
                RibbonMenuMapping[barCheckItemAllowRotation] = MenuItemEnableRotate;
                RibbonMenuMapping[barCheckItemAllowScale] = MenuItemEnableScale;
                RibbonMenuMapping[barCheckItemConnectConnectorsAutomatically] = MenuItemConnectAutomatically;
                RibbonMenuMapping["barCheckItemConnectConnectorsAutomaticallyQAT"] = MenuItemConnectAutomatically;
                RibbonMenuMapping[barCheckItemConnectorDescriptionAll] = MenuItemDisplayConnectorDescriptionsAll;
                RibbonMenuMapping[barCheckItemConnectorDescriptionNone] = MenuItemDisplayConnectorDescriptionsNone;
                RibbonMenuMapping[barCheckItemConnectorDescriptionSelected] = MenuItemDisplayConnectorDescriptionsIndividual;
                RibbonMenuMapping[barCheckItemEditList] = MenuItemEditList;
                RibbonMenuMapping[barCheckItemEditPolyLine] = MenuItemEditPolyline;
                RibbonMenuMapping[barCheckItemManageReferenceDesignation] = MenuItemSecondaryRefDesignations;
                RibbonMenuMapping[barCheckItemNewDesignationStandard] = MenuItemNewDESIGStandard;
                RibbonMenuMapping[barCheckItemProtectConnectorDesignations] = MenuItemProtectConnectorTexts;
                RibbonMenuMapping[barCheckItemShowContactorOverview] = MenuItemDisplaySwitchingElementsTable;
                RibbonMenuMapping[barCheckItemShowGrid] = MenuItemShowGrid;
                RibbonMenuMapping[barCheckItemShowPageDividers] = MenuItemShowPageDividers;
                RibbonMenuMapping[barCheckItemShowRulers] = MenuItemShowRulers;
                RibbonMenuMapping[barCheckItemShowSiteBorders] = MenuItemShowPageBorders;
                // The snap check items and the line attribute entries point to toolbar buttons,
                // not menu items.
                RibbonMenuMapping[barCheckItemSnapToConnector] = toolStripButtonSnapConnector;
                RibbonMenuMapping[barCheckItemSnapToCrossingPoint] = toolStripButtonSnapIntersection;
                RibbonMenuMapping[barCheckItemSnapToEndpoint] = toolStripButtonSnapEndPoint;
                RibbonMenuMapping[barCheckItemSnapToGrid] = toolStripButtonSnapGrid;
                RibbonMenuMapping[barCheckItemApplyDefaultLineAttribs] = toolStripButtonApplyDefaultLineAttribs;
                RibbonMenuMapping[barButtonItemSetLineAttributesAsDefault] = toolStripButtonSetThisLineAttributesAsDefault;
                RibbonMenuMapping[barCheckItemSnapToLineMiddle] = toolStripButtonSnapMidPoint;
                RibbonMenuMapping[barCheckItemSnapToMiddlepoint] = toolStripButtonSnapCenter;
                RibbonMenuMapping[barCheckItemTerminalDirectionAll] = MenuItemTermDirectionAll;
                RibbonMenuMapping[barCheckItemTerminalDirectionNone] = MenuItemTermDirectionNone;
                RibbonMenuMapping[barCheckItemTerminalDirectionSelected] = MenuItemTermDirectionSelected;
                // Entries with ribbonButton identifiers are mixed in here, and the general new
                // button goes to the New popup item.
                RibbonMenuMapping[ribbonButtonFileNewPage] = MenuItemNewPage;
                RibbonMenuMapping[barButtonItemNew] = MenuItemNewPopup;
                RibbonMenuMapping[ribbonButtonFileNewProject] = MenuItemProjectNew;
                RibbonMenuMapping[ribbonButtonFileNewProjectTemplate] = MenuItemNewProjectTemplate;
                RibbonMenuMapping[ribbonButtonInsertConnectionLine] = MenuItemDrawConductionLine;
                RibbonMenuMapping[ribbonButtonInsertMulitpleTerminals] = MenuItemDrawTerms;
                RibbonMenuMapping[ribbonButtonManageTemplates] = MenuItemManageTemplates;
                RibbonMenuMapping[ribbonCheckSelectionOnlyDrawingLayer] = MenuItemSelectOnlyDrawingLayer;
                RibbonMenuMapping[ribbonCheckSelectLinesByRubberband] = MenuItemSelectObjectsByRubberband;
                // Ribbon pages map to the top level menus, and both the edit page and the edit
                // properties page use MenuItemEdit.
                RibbonMenuMapping[ribbonPageEdit] = MenuItemEdit;

                RibbonMenuMapping[ribbonPageEditProperties] = MenuItemEdit;

                RibbonMenuMapping[ribbonPageFile] = MenuItemFile;
                RibbonMenuMapping[ribbonPageHelp] = MenuItemHelp;
                RibbonMenuMapping[ribbonPageInsert] = MenuItemInsertObjects;
                RibbonMenuMapping[ribbonPageLibrary] = MenuItemLibrary;
                RibbonMenuMapping[ribbonPagePage] = MenuItemActiveWindow;
                RibbonMenuMapping[ribbonPageProject] = MenuItemProject;
                RibbonMenuMapping[ribbonPageSelection] = MenuItemSelection;
                RibbonMenuMapping[ribbonPageView] = MenuItemView;

                // The check items that show or hide the library, project and object browser
                // windows.
                RibbonMenuMapping[barCheckItemShowComplibWindow] = MenuItemViewCompLib;
                RibbonMenuMapping[barCheckItemShowProjectWindow] = MenuItemViewProject;
                RibbonMenuMapping[barCheckItemShowObjBrowserWindow] = MenuItemViewObjectBrowser;

                RibbonMenuMapping[ribbonCheckSelectionSelectAll] = MenuItemSelectionSelectAll;
                // ribbonCheckSelectionOnlyDrawingLayer already received this same item above, so
                // this assignment writes the identical value again.
                RibbonMenuMapping[ribbonCheckSelectionOnlyDrawingLayer] = MenuItemSelectOnlyDrawingLayer;
                // Selection filter check boxes have no menu item. Each one gets the value that
                // GetSetSelectionCheckBoxPressedFunction returns for its
                // FTCircuit.SelectionFilterTypes member, so ToolbarUpdateButtonEnable receives
                // these values as well as menu and toolbar items.
                RibbonMenuMapping[ribbonCheckSelectionMainComponents] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.MainComponents);
                RibbonMenuMapping[ribbonCheckSelectionSubSymbols] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.SubComponents);
                RibbonMenuMapping[ribbonCheckSelectionConnectionLines] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.ConnectionLines);
                RibbonMenuMapping[ribbonCheckSelectionConnectors] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.Connectors);
                RibbonMenuMapping[ribbonCheckSelectionComponentDesignations] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.ComponentDesignations);
                RibbonMenuMapping[ribbonCheckSelectionLineDesignations] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.LineDesignations);
                RibbonMenuMapping[ribbonCheckSelectionTextObjects] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.TextBoxes);
                RibbonMenuMapping[ribbonCheckSelectionAttributes] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.AttributeLinks);
                RibbonMenuMapping[ribbonCheckSelectionsTerminals] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.Terminals);
                RibbonMenuMapping[ribbonCheckSelectionsCables] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.Cables);
                RibbonMenuMapping[ribbonCheckSelectionsLines] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.CADLines);
                RibbonMenuMapping[ribbonCheckSelectionsRectangles] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.CADRectangles);
                RibbonMenuMapping[ribbonCheckSelectionEllipsis] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.CADEllipses);
                RibbonMenuMapping[ribbonCheckSelectionPolylines] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.CADPolylines);
                RibbonMenuMapping[ribbonCheckSelectionBitmaps] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.Bitmaps);
                RibbonMenuMapping[ribbonCheckSelectionConnectorDesignations] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.ConnectorDesignations);
                RibbonMenuMapping[ribbonCheckSelectionCableDesignations] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.CableDesignations);
                RibbonMenuMapping[ribbonCheckSelectionTablesAndReports] = GetSetSelectionCheckBoxPressedFunction(FTCircuit.SelectionFilterTypes.TablesAndReports);
                // This is reached only if no exception escaped the outer block; an exception
                // caught in the fixed position number block does not prevent it.
                return true;
            }
            catch
            {
            }
            // Reached after any exception in the outer block. The assignments made before the
            // failure are not removed, so the table can be left partly filled while the caller
            // sees false.
            return false;
        }


        /// <summary>
        /// Refreshes each mapped ribbon control by calling ToolbarUpdateButtonEnable with the
        /// ribbon holder, the identifier key and its mapped value, in the table's key order. If
        /// CheckAndConvertPopupMenuItems has filled nothing, the loop runs zero times.
        /// </summary>
        public void UpdateRibbonMenusCheckStateInTime(RenlaRix.RibbonAndStatusBar r)
        {
            // The null checks come first, so r.Ribbon.Visible is read only when both r and its
            // Ribbon exist.
            if ((r == null) || (r.Ribbon == null) || (!r.Ribbon.Visible))
            {// nur wenn sichtbar, wird die Aktualisierung aufgerufen.
                // andernfalls lohnt der Aufwand nicht, die werden immer neu zusammengebaute, wenn das Menu
                // sichtbar wird.
                return;
            }
            // One try surrounds the whole loop, so the first exception ends the refresh and every
            // key after it keeps its previous state until the next call.
            try
            {
                foreach (string k in RibbonMenuMapping.Keys)
                {
                    // The key is passed along with its item so that the callee can locate the
                    // ribbon element in r.
                    ToolbarUpdateButtonEnable(r, k, RibbonMenuMapping[k]);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fills the window tile gallery when called with the identifier barEditItemWindows and
        /// ignores every other identifier. Each tile stands for a drawing view listed in the Window
        /// menu and carries a caption, an open command and a thumbnail. The tile of the view held
        /// in this._f1aca_ is selected, and the gallery is enabled only when at least one tile
        /// exists.
        /// </summary>
        private void UpdateRibbonTileView_Handling(object sender, string editIdent)
        {
            try
            {
                if (editIdent == barEditItemWindows)
                {
                    // Collects the tiles in the same order as the Window menu entries.
                    ListInformationContainer d = new ListInformationContainer();

                    // Stays -1 when none of the listed views is the current one, and
                    // SetTileViewIndex then receives -1.
                    int selectedIndex = -1;
                    // The null-conditional call returns null when MainRibbonBar is missing, and in
                    // that case nothing is filled, selected or enabled.
                    RenlaRix.RibbonElement e = MainRibbonBar?.GetRibbonElement(barEditItemWindows); if (e != null)
                    {
                        // y counts only the entries that became tiles, so it always equals the
                        // next tile's index. Separators and untagged entries do not advance it.
                        int y = 0;
                        // The thumbnail's edge length in pixels at normal scale; the same value is
                        // used for width and height.
                        int size = 92;
                        
                        // Scaling applies only above 1.05, so factors just over 1 keep 92. At 1.25
                        // the edge becomes 115, at 1.5 it becomes 138, and the int cast drops any
                        // fraction, so 1.3 gives 119.6, which becomes 119.
                        if (GalriVia.SharedResources.dpi_scale > 1.05)
                            size = (int)((double)size * GalriVia.SharedResources.dpi_scale);

                        // This try is separate, so an error in one entry still keeps the tiles
                        // gathered before it, and the gallery is filled and indexed with those.
                        try
                        {
                            foreach (System.Windows.Forms.ToolStripItem m in MenuItemWindow.DropDownItems)
                            {
                                // Only ToolStripMenuItem entries tagged with a DrawingView count,
                                // so separators and entries with other tags are skipped.
                                if ((m is System.Windows.Forms.ToolStripMenuItem) && (m.Tag is DrawingView))
                                {
                                    DrawingView x = (DrawingView)m.Tag;
                                    // Views whose _fdac_ is null get no tile, because both the ID
                                    // and the thumbnail are read from it.
                                    if (x._fdac_ != null)
                                    {
                                        // Views are compared by reference. Because the index is
                                        // taken before y increases, the first tile is 0.
                                        if (x == this._f1aca_) selectedIndex = y;

                                        // The entry's ToString, which for a ToolStripItem returns
                                        // its text when one is set, serves as both the caption and
                                        // the name in the open command. That command also carries
                                        // _fdac_.ID and _fdd4_. The thumbnail is a size by size
                                        // bitmap drawn at factor 1.0.
                                        ListInformationItem cmd = new ListInformationItem(m.ToString(), new OpenPassedFileTransfer(m.ToString(), x._fdac_.ID, x._fdd4_),
                                            null, x._fdac_.GetBitmap(null, size, size, 1.0, false), ListInformationItemType.None);
                                        d.Items.Add(cmd);
                                        y++;
                                    }
                                }
                            }
                        }
                        catch { }

                        // The gallery is filled before the index is set, so the index refers to
                        // the new tiles and not to the old ones.
                        MainRibbonBar.FillTileView(barEditItemWindows, d);
                        MainRibbonBar.SetTileViewIndex(barEditItemWindows, selectedIndex);
                        // The gallery element is enabled only when at least one tile was added, so
                        // with no qualifying views it is disabled.
                        e.Enabled = d.Items.Count > 0;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion alle Menu-Popups in den neuen Ribbon-Bar einsetzen
    }
}
