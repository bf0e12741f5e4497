/*
 * Reads application settings from a registry layout in which values are spread over branches such
 * as Default, Professional, ComponentLibrary and DataBase below one application key. A caller asks
 * GetRegistryValue for a setting by name; the override looks up which branch holds it, sometimes
 * under a different value name, and passes that pair to the base class's two-argument lookup. Two
 * settings are converted on the way out: a decimal separator and a unit-system name. Three Visit
 * overloads fill list-valued options (component library tabs, databases, translation tables) by
 * walking numbered subkeys. They reset the option's list before reading, and they discard any
 * exception, so a failed read leaves only the entries gathered up to that point.
 */
using System;
using Microsoft.Win32;
using ValdeVan.FluidTools.Config.Base.Options;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Config.Base.IO
{
	/// <summary>
	/// Overrides the single-setting lookup and three list visits; the two-argument
	/// GetRegistryValue, OpenSubKeyForReading and the registry path field it uses are not defined
	/// here.
	/// </summary>
	public class LegacyRegistrySettingsReader : RegistrySettingsReader
	{
		/// <summary>
		/// Hands the profile unchanged to the base reader and keeps no state of its own.
		/// </summary>
		protected internal LegacyRegistrySettingsReader(string applicationProfile) : base(applicationProfile)
		{
		}

		/// <summary>
		/// The application key the older layout's branches are below.
		/// </summary>
		private string applicationSubKey
		{
			// Every branch path below is built from this value, so the Default branch resolves to
			// this path followed by a backslash and "Default".
			get { return m_RegistryPathWithinHKCU; }
		}

		private static class RegistryValueNames
		{
			/// <summary>
			/// Mirrors the value name defined on RegistrySettingsIOBase, so tab, database and
			/// translation entries are all read under that one name.
			/// </summary>
			public static readonly string FileName = RegistrySettingsIOBase.FileName;
		}

		/// <summary>
		/// Maps a setting name to a branch path and value name and returns whatever the base lookup
		/// gives for that pair; names that no case matches are read directly from the application
		/// key. Two cases, SimOutputInterval and UnitSystem, transform the stored value before
		/// returning it.
		/// </summary>
		protected override object GetRegistryValue(string name)
		{
			// Most cases keep the requested name as the value name and choose only the branch. The
			// few that rename the value are ComponentLibrarySelectedTab and
			// ComponentLibraryShowAllSymbols, the four ComponentLibraryWindow settings,
			// LastSelectedDataBase and LastSelectedTranslationTable.
			switch(name)
			{
				//
				// Windows
				//
				case "ToolStripFileEditX":
				case "ToolStripFileEditY":
				case "ToolStripAlignTransformX":
				case "ToolStripAlignTransformY":
				case "ToolStripViewX":
				case "ToolStripViewY":
				case "ToolStripHelpX":
				case "ToolStripHelpY":
				case "ToolStripDrawX":
				case "ToolStripDrawY":
				case "ToolStripPenBrushX":
				case "ToolStripPenBrushY":
				case "ToolStripSnapX":
				case "ToolStripSnapY":
				case "ToolStripLayerX":
				case "ToolStripLayerY":
				case "ToolStripDimensionX":
				case "ToolStripDimensionY":
				case "ToolStripSimulateX":
				case "ToolStripSimulateY":
				case "ToolStripDiagnosisX":
				case "ToolStripDiagnosisY":
				case "FrameDesignationText":
				case "LanguageProgram":
				case "LanguageProductCatalogue":
				case "RenderMode":
				case "ValveActPosCompat":
				case "PasteStickToMouse":
				case "ShowComponentTooltip":
				case "SmartTextMove":
				case "ProtectConnectorTexts":
				case "AutoReloadFile":
				case "ScreenResolution":
				case "IDC":
				case "AutoScaleMinSize":
				case "AutoScaleMode":
				case "CloseTextboxOnEnter":
				case "EnableDefineConnectors":
				case "OldReferenceStandard":
				case "ShowDiagnosisToolStrip":
				case "ExpertMode":
				case "SimDebug":
				case "NoDiagramSamples":
				case "SimSlowMotionFactor":
				case "SimSyncScreen":
				{
					// The value is read under the same name the caller asked for; only the Default
					// branch is added to the path.
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Grafcet
				//
				case "GrafcetMode":
				case "GrafcetEnableMonitoring":
				case "GrafcetColorStepActive":
				case "GrafcetColorTransitionEnabled":
				case "GrafcetColorActionActive":
				case "GrafcetColorActionWaiting":
				case "GrafcetColorActionCondFalse":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Default
				//
				case "LineColorHydNoPress":
				case "LineColorHydPress":
				case "LineColorHydVapor":
				case "LineColorPneuNoPress":
				case "LineColorPneuPress":
				case "LineColorPneuVacuum":
				case "LineColorElNoCurrent":
				case "LineColorElCurrent":
				case "LineColorDigiLo":
				case "LineColorDigiHi":
				case "ElLineColorBasedOnPot":
				case "IdealLines":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Sounds
				//
				case "EnableSound":
				case "SoundBuzzer":
				case "SoundCylinder":
				case "SoundRelay":
				case "SoundSwitch":
				case "SoundValve":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Simulation
				//
				case "IgnoreValueRange":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// DDE
				//
				case "EnableDDEConnection":
				case "DDEServerName":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Physical environment
				//
				case "PhysicalEnvironmentAmbientTempValue":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "PhysicalEnvironmentAmbientTempUnit":
				case "PhysicalEnvironmentAtmosPressValue":
				case "PhysicalEnvironmentAtmosPressUnit":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Physical fluid
				//
				case "PhysicalFluidInitTempValue":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "PhysicalFluidInitTempUnit":
				case "PhysicalFluidDensity40Value":
				case "PhysicalFluidDensity40Unit":
				case "PhysicalFluidDensity100Value":
				case "PhysicalFluidDensity100Unit":
				case "PhysicalFluidKinVisco40Value":
				case "PhysicalFluidKinVisco40Unit":
				case "PhysicalFluidKinVisco100Value":
				case "PhysicalFluidKinVisco100Unit":
				case "PhysicalFluidSpecHeatValue":
				case "PhysicalFluidSpecHeatUnit":
				case "PhysicalFluidBulkModSimValue":
				case "PhysicalFluidBulkModSimUnit":
				case "ShowActuatedCloserAsOpener":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Miscellaneous
				//
				case "HideDlgHelpButton":
				case "ModelessDialogs":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Measuring Point Values
				//
				case "Show_F":
				case "Show_v":
				case "Show_a":
				case "Show_O":
				case "Show_q":
				case "Show_p":
				case "Show_U":
				case "Show_I":
				case "Show_D":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Default Units
				//
				case "Default_F_unit":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "Default_m_unit":
				case "Default_v_unit":
				case "Default_a_unit":
				case "Default_p_unit":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "Default_q_pneu_unit":
				case "Default_q_hyd_unit":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "Default_U_unit":
				case "Default_I_unit":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "Default_Vol_unit":
				case "Default_rpm_unit":
				case "Default_Per_unit":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Flow Display
				//
				case "ShowFlowDirection":
				case "ShowFlowAnimation":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Measuring Point Value Control
				//
				case "Show_units":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "NumberOfDecimals":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Miscellaneous UI
				//
				case "OpenFilesMaximized":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Drawing Area Options
				//
				case "ShowConnectorSnap":
				case "ShowPageBorders":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Grid Options
				//
				case "SnapToGrid":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "GridWidth":
				case "GridUnit":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "ShowGrid":
				case "GridStyle":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// File locations
				//
				case "FolderLocationCircuits":
				case "FolderLocationProjects":
				case "FolderLocationLibraries":
				case "FolderLocationDrawingFrames":
				case "FolderLocationListsAndTables":
				case "FolderLocationPresentations":
				case "FolderLocationDida":
				case "CompressFiles":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Saving
				//
				case "CreateBackupFiles":
				case "WriteLockFiles":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "SaveNewProjectAsSingleFile":
				case "CreateFolderForNewProjects":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "InheritFromGlobalOptions":
				case "SpecialPrinterPropsDialog":
				case "EnableZalleviaOnlineServices":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Main Window
				//
				case "WindowMaximized":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "WindowX":
				case "WindowY":
				case "WindowWidth":
				case "WindowHeight":
				case "FuzzySearch":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Insert Box
				//
				case "InsertBoxSearchColmn1":
				case "InsertBoxSearchColmn2":
				case "InsertBoxSearchColmn3":
				case "InsertBoxMaximized":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "InsertBoxX":
				case "InsertBoxY":
				case "InsertBoxWidth":
				case "InsertBoxHeight":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Insert Box Shopping Basket
				//
				case "InsertBoxShoppingBasketMaximized":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "InsertBoxShoppingBasketX":
				case "InsertBoxShoppingBasketY":
				case "InsertBoxShoppingBasketWidth":
				case "InsertBoxShoppingBasketHeight":
				case "SearchBoxMaximized":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Search Box
				//
				case "SearchBoxX":
				case "SearchBoxY":
				case "SearchBoxWidth":
				case "SearchBoxHeight":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Component Library
				//
				case "ComponentLibraryTopMost":
				case "ComponentLibraryDock":
				case "ComponentLibrarySymbolSize":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "ComponentLibrarySelectedTab":
				case "ComponentLibraryShowAllSymbols":
				{
					// Both settings are stored under their short names in the ComponentLibrary
					// branch. For example, ComponentLibrarySelectedTab reads the value SelectedTab
					// there, and ComponentLibraryShowAllSymbols reads ShowAllSymbols.
					return GetRegistryValue(applicationSubKey + @"\ComponentLibrary", name == "ComponentLibrarySelectedTab" ? "SelectedTab" : "ShowAllSymbols");
				}
				//
				// Component Library Window
				//
				case "ComponentLibraryWindowX":
				{
					// The window position and size are stored without the word Window:
					// ComponentLibraryWindowX reads ComponentLibraryX from Default, and the Y,
					// Width and Height cases below follow the same pattern.
					return GetRegistryValue(applicationSubKey + @"\Default", "ComponentLibraryX");
				}
				case "ComponentLibraryWindowY":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", "ComponentLibraryY");
				}
				case "ComponentLibraryWindowWidth":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", "ComponentLibraryWidth");
				}
				case "ComponentLibraryWindowHeight":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", "ComponentLibraryHeight");
				}
				//
				// Project Tree
				//
				case "ProjectTreeX":
				case "ProjectTreeY":
				case "ProjectTreeWidth":
				case "ProjectTreeHeight":
				case "ProjectTreeDock":
				case "LeftDockWidth":
				case "RightDockWidth":
				case "LeftDockActiveTab":
				case "RightDockActiveTab":
				case "ZoomKey":
				case "ReverseMouseWheelDirection":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// User Management
				//
				case "LastSelectedDataBase":
				{
					// The selected database is the value named DataBase inside the DataBase
					// branch. The same branch also holds the numbered Db and Trans subkeys walked
					// by the Visit overloads.
					return GetRegistryValue(applicationSubKey + @"\DataBase", "DataBase");
				}
				case "LastSelectedTranslationTable":
				{
					// Reads the TranslationTable value from the same DataBase branch as the last
					// selected database.
					return GetRegistryValue(applicationSubKey + @"\DataBase", "TranslationTable");
				}
				//
				// Auto Update
				//
				case "AutomaticUpdates":
				{
					// From here on some settings are read from the Professional branch instead of
					// Default; which branch applies is fixed per case.
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Add-Ons
				//
				case "EnableAddOns":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Miscellaneous Diagram Options
				//
				case "DrawingFrameEditor":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				case "ShowInternalConnectorDesignation":
				case "IgnoreLinkLabelCase":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Miscellaneous Component overwrites
				//
				case "AutoInsertFontSize":
				case "AutoInsertTypeString":
				case "SetTypeAttribAsIdentCode":
				case "AutoInsertMaxCount":
				case "InsertFluidDrawSymbolInsteadOfCatalogSymbol":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				case "UnplacedObjects":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Filter
				//
				case "AutoInsertAttribute":
				case "ProductSubSet":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Printing
				//
				case "PrinterMarginLeft":
				case "PrinterMarginTop":
				case "PrinterMarginRight":
				case "PrinterMarginBottom":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Parts List Export
				//
				case "PartsListExportHeader":
				case "PartsListExportQuotation":
				case "PartsListExportDelimiter":
				{
					return GetRegistryValue(applicationSubKey + @"\Default", name);
				}
				//
				// Designation formats, numbering and references
				//
				case "DesignationFormatStringFluidic":
				case "DesignationFormatStringElectric":
				case "DesignationFormatStringUserDefined":
				case "AutoDesignationEnumeration":
				case "AutoDesignationConsiderProject":
				case "ReferenceFormatString":
				case "ReferenceSuppressInherited":
				case "FrameFluidicDesignationText":
				case "FrameElectricDesignationText":
				case "FrameUserDefinedDesignationText":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Simulation output
				//
				case "SimOutputInterval":
				{
					object value = GetRegistryValue(applicationSubKey + @"\Default", name);
					// Turns the stored value into a string with every comma replaced by a period,
					// for example "0,25" becomes "0.25". A missing value stays null because of the
					// conditional access.
					return value?.ToString().Replace(',', '.');
				}
				//
				// Language
				//
				case "LanguageCustom":
				case "TranslationTable":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Screen
				//
				case "ShowRulers":
				case "ShowPageSplitters":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Drawing Area
				//
				case "AutoLineDirection":
				case "SnapToEndPoint":
				case "SnapToMidPoint":
				case "SnapToCenter":
				case "SnapToIntersection":
				case "SnapToConnector":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Unit System
				//
				case "UnitSystem":
				{
					// A stored value that is not a string becomes null through the as-cast,
					// matches no case and falls through to the default below. Matching values gain
					// a "UnitSystem" prefix, so "ImperialUK" becomes "UnitSystemImperialUK".
					switch(GetRegistryValue(applicationSubKey + @"\Default", name) as string)
					{
						case "MetricMPa":
						{
							return "UnitSystemMetricMPa";
						}
						case "MetricBar":
						{
							return "UnitSystemMetricBar";
						}
						case "ImperialUS":
						{
							return "UnitSystemImperialUS";
						}
						case "ImperialUK":
						{
							return "UnitSystemImperialUK";
						}
						case "UserDefined":
						{
							return "UnitSystemUserDefined";
						}
					}
					// Any missing, non-string or unrecognised unit system is reported as the
					// metric MPa system, so callers always get one of the five prefixed names.
					return "UnitSystemMetricMPa";
				}
				//
				// Database Paths
				//
				case "FolderLocationCustomDataBases":
				case "FolderLocationCustomTranslationTables":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Dimensioning
				//
				case "ShowDimensionUnit":
				case "AutoDimensioning":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				case "DimensionUnit":
				case "DimensionDecimals":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				case "DimensionDefaultLayer":
				case "DimensionScale":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Connections
				//
				case "StrictConnections":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				case "EnableAutoConnect":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				case "AutoConnectPneumaticHorizontal":
				case "AutoConnectPneumaticVertical":
				case "AutoConnectElectricHorizontal":
				case "AutoConnectElectricVertical":
				case "AutoConnectHydraulicHorizontal":
				case "AutoConnectHydraulicVertical":
				case "AutoConnectDigitalHorizontal":
				case "AutoConnectDigitalVertical":
				case "AutoConnectGrafcetHorizontal":
				case "AutoConnectGrafcetVertical":
				case "ComponentIDFontSize":
				case "LineIDFontSize":
				case "ConnectorIDFontSize":
				case "TerminalIDFontSize":
				case "DefaultTextFontSize":
				case "CrossReferenceFontSize":
				case "DimensionFontSize":
				case "PartsListFontSize":
				case "TerminalAssignmentDiagFontSize":
				case "CableMapFontSize":
				case "CableListFontSize":
				case "TubeListFontSize":
				case "WiringListFontSize":
				case "ContactImageFontSize":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// Background check conditions
				//
				case "MessageDrawingWarningDuplicatedIdentificationLabels":
				case "MessageDrawingWarningDuplicatedCrossReferenceLabels":
				case "MessageDrawingWarningUnresolvedObjectLinks":
				case "MessageDrawingWarningSuperimposedObjects":
				case "MessageDrawingWarningSuperimposedLines":
				case "MessageDrawingWarningLinesThroughConnectors":
				case "MessageDrawingWarningOpenPneumaticConnectors":
				case "MessageDrawingWarningOpenHydraulicConnectors":
				case "MessageDrawingWarningOpenElectricConnectors":
				case "MessageDrawingWarningOpenDigitalConnectors":
				case "MessageDrawingWarningObjectsOutsideDrawingArea":
				case "MessageDrawingWarningCyclicObjectReferences":
				case "MessageDrawingWarningIncompatibleConnections":
				case "MessageDrawingWarningAmbiguousTerminalStripReferences":
				case "MessageDrawingWarningUnassignedTerminals":
				case "MessageDrawingWarningUnassignedCables":
				case "MessageDrawingWarningMissingTranslationTexts":
				case "MessageDrawingWarningTranslatedNumbers":
				case "MessageDrawingWarningDigitalOutputsConnected":
				case "MessageDrawingWarningDigitalLoops":
				case "MessageDrawingWarningGrafcetConnections":
				case "MessageDrawingWarningGrafcetSyntax":
				case "MessageDrawingWarningInvalidParameterSet":
				case "MessageDrawingWarningCorrectedParameterSet":
				case "EnableBackgroundCheck":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
				//
				// PDF Export
				//
				case "ExportPDFLinks":
				{
					return GetRegistryValue(applicationSubKey + @"\Professional", name);
				}
			}
			// Names not listed above are read straight from the application key, with no branch
			// added.
			return GetRegistryValue(applicationSubKey, name);
		}

		/// <summary>
		/// Rebuilds the list of component library tab states from the subkey named by option.Ident.
		/// Each tab subkey supplies an optional file name and the expanded-folder names that become
		/// its filter.
		/// </summary>
		public override void Visit(ComponentLibraryStateListOption option)
		{
			try
			{
				// The list is emptied or created before anything is read, so stale entries from an
				// earlier visit never survive, even when the key is absent.
				if(option.Value == null)
				{
					option.Value = new List<ComponentLibraryState>();
				}
				else
				{
					option.Value.Clear();
				}
				// A missing subkey yields null here, and the option is then left with an empty
				// list.
				using(RegistryKey key = OpenSubKeyForReading(applicationSubKey, option.Ident))
				{
					if(key != null)
					{
						// Tabs are expected to be named Tab0 up to one less than the subkey count;
						// for example, three subkeys lead to Tab0, Tab1 and Tab2 being opened.
						for(int tabIndex = 0; tabIndex < key.SubKeyCount; tabIndex++)
						{
							ComponentLibraryState librState = new ComponentLibraryState();
							string tabIndexKeyName = @"Tab" + tabIndex;
							using(RegistryKey compLibKey = key.OpenSubKey(tabIndexKeyName, RegistryKeyPermissionCheck.ReadSubTree))
							{
								// The file name is optional; a tab without one is still added,
								// keeping the default file name of a new ComponentLibraryState.
								object fileName = compLibKey.GetValue(RegistryValueNames.FileName);
								if(fileName != null)
								{
									librState.FileName = fileName.ToString();
								}
								using(RegistryKey folders = compLibKey.OpenSubKey(@"Folders"))
								{
									if(folders != null)
									{
										using(RegistryKey folderExpanded = folders.OpenSubKey(@"Expanded"))
										{
											if(folderExpanded != null)
											{
												// Value names are numbered from 1 while the loop
												// counts from 0. For example, a ValueCount of 2
												// reads Folder1 and Folder2, and a missing name is
												// skipped.
												for(int folderIndex = 0; folderIndex < folderExpanded.ValueCount; folderIndex++)
												{
													object folderName = folderExpanded.GetValue(@"Folder" + (folderIndex + 1));
													if(folderName != null)
													{
														librState.Filter.Add(folderName.ToString());
													}
												}
											}
										}
									}
								}
								// Each opened tab adds exactly one state, so list positions follow
								// the Tab numbering.
								option.Value.Add(librState);
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Rebuilds the database list from the numbered Db subkeys of the DataBase branch, keeping
		/// only entries that have a file name.
		/// </summary>
		public override void Visit(DatabaseStateListOption option)
		{
			try
			{
				if(option.Value == null)
				{
					option.Value = new List<DatabaseState>();
				}
				else
				{
					option.Value.Clear();
				}
				// This branch also holds the Trans subkeys read by the translation-table visit, so
				// its subkey count includes those as well.
				using(RegistryKey key = OpenSubKeyForReading(applicationSubKey, @"DataBase"))
				{
					if(key != null)
					{
						// The loop bound counts every subkey, not just the Db ones. For example,
						// with Db0, Db1 and Trans0 present the count is 3, so Db0, Db1 and Db2 are
						// tried, and the absent Db2 is skipped by the null check below.
						for(int dbIndex = 0; dbIndex < key.SubKeyCount; dbIndex++)
						{
							string dbIndexKeyName = @"Db" + dbIndex;
							using(RegistryKey dbStateKey = key.OpenSubKey(dbIndexKeyName, RegistryKeyPermissionCheck.ReadSubTree))
							{
								// A Db index with no matching subkey opens as null and is passed
								// over without adding anything.
								if(dbStateKey != null)
								{
									object fileName = dbStateKey.GetValue(RegistryValueNames.FileName);
									// Entries without a file name are dropped, so the list can be
									// shorter than the number of Db subkeys.
									if(fileName != null)
									{
										DatabaseState dbState = new DatabaseState();
										dbState.FileName = fileName.ToString();
										option.Value.Add(dbState);
									}
								}
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Rebuilds the translation-table list from the numbered Trans subkeys of the same DataBase
		/// branch, in the same way the database visit reads the Db subkeys.
		/// </summary>
		public override void Visit(TranslationTableStateListOption option)
		{
			try
			{
				if(option.Value == null)
				{
					option.Value = new List<TranslationTableState>();
				}
				else
				{
					option.Value.Clear();
				}
				using(RegistryKey key = OpenSubKeyForReading(applicationSubKey, @"DataBase"))
				{
					if(key != null)
					{
						// As with the database visit, the bound counts Db subkeys too, so higher
						// Trans indices are tried and any missing ones are skipped.
						for(int transIndex = 0; transIndex < key.SubKeyCount; transIndex++)
						{
							string transIndexKeyName = @"Trans" + transIndex;
							using(RegistryKey transStateKey = key.OpenSubKey(transIndexKeyName, RegistryKeyPermissionCheck.ReadSubTree))
							{
								if(transStateKey != null)
								{
									object fileName = transStateKey.GetValue(RegistryValueNames.FileName);
									// Only subkeys that carry a file name produce a
									// TranslationTableState; others add nothing.
									if(fileName != null)
									{
										TranslationTableState transState = new TranslationTableState();
										transState.FileName = fileName.ToString();
										option.Value.Add(transState);
									}
								}
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}
	}
}
