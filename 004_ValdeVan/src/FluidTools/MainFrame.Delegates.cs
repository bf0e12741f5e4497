using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Data.OleDb;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.Win32;
using Microsoft.Identity.Client;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid;
using Softing;
using ValdeVan.Interfacing;
using ValdeVan.Interfacing.Time;
using ValdeVan.FluidTools;
using ValdeVan.FluidTools.XmlInterface;
using ValdeVan.Network;
using ValdeVan.Registry;
using ValdeVan.Teldevel.WkLicenseTool;
using ValdeVan.Teldevel.WkLicenseTool.CodeMeter;
using ValdeVan.Safenet.LM;
using ValdeVan.WebServices;
using ValdeVan.Common.Controls;
using FTConn;
using GalriVia;
using FluidTools.Properties;
using GlobalOptions_FluidDrawM = ValdeVan.FluidTools.Config.Base.Options;
using Options = GalriVia.Options;


namespace FluidTools {
	public partial class MainFrame : Form {
		public partial struct _sc_ {
			public string part_nr;
			public string _f1f25_;
			public string sym_name;
			public string ident1;
			public string ident2;
			public uint count;
			public bool _f1f26_;

			public string designation;
			public string description;

			public List<GalriVia.FTComponent.ComponentAttribute> attribs;
			public List<GalriVia.FTComponent.ComponentAttribute> _f1f2e_;
			public string _f1c96_;

			public List<_sc_> _f1f27_;
		}
		private enum UndoRedoAction {
			Undo,
			Redo
		}
		private enum _f1d62_ {
			CIRC,
			DXF,
			_e6a_,
			_e6b_,
			BITMAP,
			CT,
			_e6c_
		}
		private delegate bool AddProjectDelegate(string[] file_names, FTProject Project, FTTreeNode node, int insert_before, bool expand);
		private delegate void ButtonClick(object sender, EventArgs e);
		public delegate bool CheckForUpdateDelegate(bool auto_download, bool async, out bool update_available, out bool failed);
		public delegate void CheckForSymbolUpdateDelegate(bool auto_download);
		private delegate FTCircuit LoadFileDelegate(ref string file_name, out List<_sc_> items);
		private delegate uint Handle3DEvent_delegate(int i, int j, int k, int[] l);
		private delegate uint Init3D_delegate(IntPtr hwnd, uint app);
		public delegate void SetProgressBarValueDelegate(int val);
		public delegate Dictionary<string, string> ManageCustomDesignationsDelegateDelegate();
		private delegate void RefreshUserTemplateDirectorDelegate(string basePath, BackgroundWorker worker);
		private delegate string RetypePasswordDlgCallback(XMLInOut xml, string file_name);
		private delegate int[] WaitForGetLicenseInfoDelegate(GalriVia._c273_._f45f8_ lic, GalriVia._c273_._f45f9_ lic6, BackgroundWorker worker);
		private delegate string WaitForTeldevelDelegate(int timeout_seconds, string server, BackgroundWorker worker);
		private delegate int[] WaitForGetTeldevelInfoDelegate(GalriVia._c273_._f45f9_ lic, BackgroundWorker worker);
		public partial class UserOptions {
			/// <summary>
			/// Writes the current preferences under reg_path and into the global options store.
			/// Always returns true; registry and column-layout failures are swallowed, so callers
			/// cannot tell a partial save from a full one.
			/// </summary>
			public bool SaveOptions(string reg_path, string appVersion) {
				try {
					// The whole subtree is removed first so values no longer written do not
					// survive from an earlier save. The catch covers the case where the key does
					// not exist yet.
					Registry.CurrentUser.DeleteSubKeyTree(reg_path);
				} catch { };

				try {
					// The program language goes to the fixed options key, not to reg_path, so it
					// is written even when reg_path is a different location. Any registry failure
					// here is ignored and the rest of the save still runs.
					RegistryKey reg_key_tmp = Registry.CurrentUser.CreateSubKey(MainFrame.RegKeyOptions);
					if (reg_key_tmp != null) {
						reg_key_tmp.SetValue(RegStringLanguageProgram, SharedResources.language_program);
						reg_key_tmp.Close();
					}
				} catch { };

				Options._c1e9_.CustomDesignations.Value = custom_designations;
				Options._c1e9_.ShowLineJump.Value = _f2587_;
				// The key is only created and closed here; the column layouts inside the try go to
				// the options store, not to this key. If CreateSubKey returns null, all four
				// column-layout options keep their previous values.
				RegistryKey regKeynTmp = Registry.CurrentUser.CreateSubKey(reg_path);
				if (regKeynTmp != null) {
					try {
						if (_f2331_ != null) {
							// Column names are joined with tabs, so a name that itself contains a
							// tab would split into two on reading.
							Options._c1e9_.InsertBoxSearchColumns.Value = string.Join("\t", _f2331_);
						}

						// One dictionary is reused for all four tables and cleared between them.
						// Each option gets its own copy, so the Clear calls do not empty a value
						// already stored.
						Dictionary<string, string> dict = new Dictionary<string, string>();

						foreach (string key in _f232d_.Keys) {
							// Each entry is "width<TAB>index", for example 120 and 3 give
							// "120\t3". The second dictionary is looked up by the first one's
							// keys, so a key missing from it throws and ends the whole try; the
							// tables after that point are then not written.
							dict.Add(key, _f232d_[key] + "\t" + _f232e_[key]);
						}
						Options._c1e9_.InsertBoxListColumnHeaders.Value = new Dictionary<string, string>(dict);

						dict.Clear();
						foreach (string key in _f232f_.Keys) {
							dict.Add(key, _f232f_[key] + "\t" + _f2330_[key]);
						}
						Options._c1e9_.InsertBoxSelectionColumnHeaders.Value = new Dictionary<string, string>(dict);

						dict.Clear();
						foreach (string key in _f2336_.Keys) {
							dict.Add(key, _f2336_[key] + "\t" + _f2337_[key]);
						}
						Options._c1e9_.InsertBoxShoppingBasketColumnHeaders.Value = new Dictionary<string, string>(dict);

						dict.Clear();
						foreach (string key in insert_list_window_column_width.Keys) {
							dict.Add(key, insert_list_window_column_width[key] + "\t" + insert_list_window_column_index[key]);
						}
						Options._c1e9_.InsertBoxFileListColumnHeaders.Value = new Dictionary<string, string>(dict);
					} catch {
					};
					regKeynTmp.Close();
				}
				// Each toolbar position is stored as a Point built from a pair of fields,
				// presumably x and y.
				Options._c1e9_.ToolStripFileEdit.Value = new Point(_f2360_, _f2361_);
				Options._c1e9_.ToolStripAlignTransform.Value = new Point(_f2362_, _f2363_);
				Options._c1e9_.ToolStripView.Value = new Point(_f2364_, _f2365_);
				Options._c1e9_.ToolStripHelp.Value = new Point(_f2366_, _f2367_);
				Options._c1e9_.ToolStripDraw.Value = new Point(_f2368_, _f2369_);
				Options._c1e9_.ToolStripPenBrush.Value = new Point(_f236e_, _f236f_);
				Options._c1e9_.ToolStripSnap.Value = new Point(_f236c_, _f236d_);
				Options._c1e9_.ToolStripLayer.Value = new Point(_f25d5_, _f25d6_);
				Options._c1e9_.ToolStripDimension.Value = new Point(_f236a_, _f236b_);
				Options._c1e9_.ToolStripSimulate.Value = new Point(_f25d7_, _f25d8_);
				Options._c1e9_.ToolStripDiagnosis.Value = new Point(_f25d9_, _f25da_);
				Options._c1e9_.AutomaticUpdates.Value = _f2328_;
				Options._c1e9_.EnableAddOns.Value = _f25a9_;
				// The drawing-frame editor setting is only written when that feature check passes;
				// otherwise the stored value stays as it was.
				if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DrawingFrameEditor)) {
					Options._c1e9_.DrawingFrameEditor.Value = GalriVia.SharedResources._f3365_;
				}
				Options._c1e9_.ExportPDFLinks.Value = GalriVia.SharedResources.exportCrossReferenceLinks;
				Options._c1e9_.UnplacedObjects.Value = _f2591_;

				Options._c1e9_.DesignationFormatStringFluidic.Value._f59d5_ = _f22f5_;
				Options._c1e9_.DesignationFormatStringElectric.Value._f59d5_ = _f22f6_;
				Options._c1e9_.DesignationFormatStringUserDefined.Value._f59d5_ = _f22f7_;
				Options._c1e9_.AutoDesignationEnumeration.Value = _f10a7_;
				Options._c1e9_.AutoDesignationConsiderProject.Value = _f22f8_;
				Options._c1e9_.ReferenceFormatString.Value._f59d5_ = _f22f9_;
				Options._c1e9_.ReferenceSuppressInherited.Value = _f2585_;
				Options._c1e9_.FrameFluidicDesignationText.Value = _f404_;
				Options._c1e9_.FrameElectricDesignationText.Value = _f405_;
				Options._c1e9_.FrameUserDefinedDesignationText.Value = _f235a_;
				Options._c1e9_.FrameDesignationText.Value = _f235b_;
				Options._c1e9_.NumberBeforeComponent.Value = _f25d4_;
				Options._c1e9_.LanguageProgram.Value = language_program;
				Options._c1e9_.LanguageProductCatalogue.Value = _f22fb_;
				Options._c1e9_.LanguageCustom.Value = _f22fc_;
				Options._c1e9_.TranslationTable.Value = _f22fd_;
				Options._c1e9_.RenderMode.Value = _f22ff_;
				Options._c1e9_.ShowRulers.Value = _fe46_;
				Options._c1e9_.ShowPageSplitters.Value = _fe47_;
				Options._c1e9_.AutoLineDirection.Value = _f2581_;
				Options._c1e9_.ValveActPosCompat.Value = GalriVia.SharedResources._f3399_;
				Options._c1e9_.PasteStickToMouse.Value = _f22c7_;
				Options._c1e9_.ShowComponentTooltip.Value = _f258a_;
				Options._c1e9_.SmartTextMove.Value = _f2580_;
				Options._c1e9_.ProtectConnectorTexts.Value = _f257f_;
				Options._c1e9_.AutoReloadFile.Value = _f258c_;

				// dpi_scale is relative to 96 DPI, so a scale of 1.25 is stored as 120.
				Options._c1e9_.ScreenResolution.Value = dpi_scale * 96.0;
				Options._c1e9_.IDC.Value = SharedResources._f338b_;

				Options._c1e9_.AutoScaleMinSize.Value = _ff51_;
				Options._c1e9_.AutoScaleMode.Value = _f257c_;
				Options._c1e9_.CloseTextboxOnEnter.Value = _f257e_;
				// The stored pen width is the internal value divided by 6; an internal 12 is saved
				// as 2.0.
				Options._c1e9_.DefaultPenWidth.Value = GalriVia.SharedResources._f33a0_ / 6d;
				Options._c1e9_.DefaultFont.Value = SharedResources._f339e_;
				Options._c1e9_.OpenFilesMaximized.Value = _f25a7_;
				Options._c1e9_.ShowConnectorSnap.Value = _fef3_;
				Options._c1e9_.ShowPageBorders.Value = _fe44_;
				Options._c1e9_.SnapToGrid.Value = _f230a_;
				Options._c1e9_.GridWidth.Value = _f1198_;
				Options._c1e9_.ShowGrid.Value = _fe45_;
				// The grid style is saved as text. Any style other than Dot or Cross, including
				// values added later, is saved as "Line".
				if (_f2302_ == GalriVia._f229e_.Dot) {
					Options._c1e9_.GridStyle.Value = "Point";
				} else if (_f2302_ == GalriVia._f229e_.Cross) {
					Options._c1e9_.GridStyle.Value = "Cross";
				} else {
					Options._c1e9_.GridStyle.Value = "Line";
				}
				Options._c1e9_.GridUnit.Value = FTConvert.GetUnitLengthStr(_f2301_);
				// SnapToGrid was already set a few lines above with the same field, so this second
				// write changes nothing.
				Options._c1e9_.SnapToGrid.Value = _f230a_;
				Options._c1e9_.SnapToEndPoint.Value = _f230b_;
				Options._c1e9_.SnapToMidPoint.Value = _f230c_;
				Options._c1e9_.SnapToCenter.Value = _f230d_;
				Options._c1e9_.SnapToIntersection.Value = _f230e_;
				Options._c1e9_.SnapToConnector.Value = _f230f_;
				Options._c1e9_.FolderLocationCircuits.Value = _f231a_;
				Options._c1e9_.FolderLocationProjects.Value = _f231b_;
				Options._c1e9_.FolderLocationProjectTemplates.Value = _f25a0_;
				Options._c1e9_.FolderLocationLibraries.Value = _f231c_;
				Options._c1e9_.FolderLocationDrawingFrames.Value = _f231d_;
				Options._c1e9_.FolderLocationListsAndTables.Value = _f25a1_;
				Options._c1e9_.FolderLocationCustomDataBases.Value = _f231e_;
				Options._c1e9_.FolderLocationCustomTranslationTables.Value = _f231f_;
				Options._c1e9_.CompressFiles.Value = _f2320_;
				Options._c1e9_.CreateBackupFiles.Value = _f2321_;
				Options._c1e9_.VerifyFileWrite.Value = _f25a4_;
				Options._c1e9_.WriteLockFiles.Value = _f25a5_;
				Options._c1e9_.SaveNewProjectAsSingleFile.Value = _f2322_;
				Options._c1e9_.CreateFolderForNewProjects.Value = _f2323_;
				Options._c1e9_.AskFileNameForNewProjects.Value = _f2582_;
				Options._c1e9_.InheritFromGlobalOptions.Value = _f2586_;
				Options._c1e9_.SpecialPrinterPropsDialog.Value = special_printer_props_dialog;
				Options._c1e9_.EnableZalleviaOnlineServices.Value = _f25a6_;
				Options._c1e9_.WindowMaximized.Value = _f2326_;
				// The window rectangle is only stored while _f2327_ is false, so the last stored
				// bounds are kept otherwise. The same pattern is used for the insert,
				// shopping-basket and search boxes below.
				if (!_f2327_) {
					Options._c1e9_.Window.Value = new Rectangle(_f2324_, _f2325_);
				}
				Options._c1e9_.FuzzySearch.Value = _f147e_;
				Options._c1e9_.InsertBoxMaximized.Value = _f232b_;
				if (!_f232c_) {
					Options._c1e9_.InsertBox.Value = new Rectangle(_f2329_, _f232a_);
				}
				Options._c1e9_.InsertBoxShoppingBasketMaximized.Value = _f2334_;
				if (!_f2335_) {
					Options._c1e9_.InsertBoxShoppingBasket.Value = new Rectangle(_f2332_, _f2333_);
				}
				Options._c1e9_.SearchBoxMaximized.Value = _f233a_;
				if (!_f233b_) {
					Options._c1e9_.SearchBox.Value = new Rectangle(_f2338_, _f2339_);
				}
				Options._c1e9_.ComponentLibraryWindow.Value = new Rectangle(_f233e_, _f233f_);
				Options._c1e9_.ComponentLibraryTopMost.Value = _f25b7_;
				// Left is checked before right, so if both flags are set the panel is saved as
				// docked left. If neither is set it is saved as "None". The project tree and
				// object browser follow the same rule.
				if (_f233c_) {
					Options._c1e9_.ComponentLibraryDock.Value = "Left";
				} else if (_f233d_) {
					Options._c1e9_.ComponentLibraryDock.Value = "Right";
				} else {
					Options._c1e9_.ComponentLibraryDock.Value = "None";
				}
				Options._c1e9_.ComponentLibrarySymbolSize.Value = _f2340_;
				Options._c1e9_.ProjectTree.Value = new Rectangle(_f2343_, _f2344_);
				Options._c1e9_.ProjectTreeTopMost.Value = _f25b8_;
				if (_f2341_) {
					Options._c1e9_.ProjectTreeDock.Value = "Left";
				} else if (_f2342_) {
					Options._c1e9_.ProjectTreeDock.Value = "Right";
				} else {
					Options._c1e9_.ProjectTreeDock.Value = "None";
				}
				Options._c1e9_.ObjectBrowserTree.Value = new Rectangle(_f25bc_, _f25bd_);
				Options._c1e9_.ObjectBrowserTreeTopMost.Value = _f25bb_;
				if (_f25b9_) {
					Options._c1e9_.ObjectBrowserTreeDock.Value = "Left";
				} else if (_f25ba_) {
					Options._c1e9_.ObjectBrowserTreeDock.Value = "Right";
				} else {
					Options._c1e9_.ObjectBrowserTreeDock.Value = "None";
				}
				Options._c1e9_.LeftDockWidth.Value = _f2345_;
				Options._c1e9_.RightDockWidth.Value = _f2346_;
				Options._c1e9_.LeftDockActiveTab.Value = _f2347_;
				Options._c1e9_.RightDockActiveTab.Value = _f2348_;

				Options._c1e9_.ZoomKey.Value = _f2594_;
				Options._c1e9_.ReverseMouseWheelDirection.Value = _f2595_;

				Options._c1e9_.ShowInternalConnectorDesignation.Value = _f2596_;
				Options._c1e9_.IgnoreLinkLabelCase.Value = _f25cd_;
				Options._c1e9_.AutoInsertTypeString.Value = _f2357_;
				Options._c1e9_.SetTypeAttribAsIdentCode.Value = _f257b_;
				Options._c1e9_.AutoInsertMaxCount.Value = _f2359_;
				Options._c1e9_.InsertFluidDrawSymbolInsteadOfCatalogSymbol.Value = _f25ce_;
				Options._c1e9_.AutoInsertAttribute.Value = _f2358_;
				Options._c1e9_.ProductSubSet.Value = _f235f_;
				Options._c1e9_.PrinterMarginLeft.Value = _f2371_;
				Options._c1e9_.PrinterMarginTop.Value = _f2372_;
				Options._c1e9_.PrinterMarginRight.Value = _f2373_;
				Options._c1e9_.PrinterMarginBottom.Value = _f2374_;
				Options._c1e9_.PartsListExportHeader.Value = _f235c_;
				Options._c1e9_.PartsListExportQuotation.Value = _f235d_;
				// The delimiter is stored as its string form; a single character becomes a
				// one-character string.
				Options._c1e9_.PartsListExportDelimiter.Value = _f235e_.ToString();
				Options._c1e9_.ShowDimensionUnit.Value = _f2315_;
				Options._c1e9_.AutoDimensioning.Value = _f2318_;
				Options._c1e9_.DimensionUnit.Value = FTConvert.GetUnitLengthStr(_f2314_);
				Options._c1e9_.DimensionDecimals.Value = _f2316_;
				Options._c1e9_.DimensionDefaultLayer.Value = _f2319_;
				Options._c1e9_.DimensionScale.Value = _f2317_;
				Options._c1e9_.StrictConnections.Value = _fed2_;
				Options._c1e9_.EnableAutoConnect.Value = _f259e_;
				Options._c1e9_.AutoConnectPneumaticHorizontal.Value = _f2310_;
				Options._c1e9_.AutoConnectPneumaticVertical.Value = _f2311_;
				Options._c1e9_.AutoConnectElectricHorizontal.Value = _f2312_;
				Options._c1e9_.AutoConnectElectricVertical.Value = _f2313_;
				Options._c1e9_.AutoConnectHydraulicHorizontal.Value = _f2597_;
				Options._c1e9_.AutoConnectHydraulicVertical.Value = _f2598_;
				Options._c1e9_.AutoConnectDigitalHorizontal.Value = _f2599_;
				Options._c1e9_.AutoConnectDigitalVertical.Value = _f259a_;
				Options._c1e9_.AutoConnectGrafcetHorizontal.Value = _f259b_;
				Options._c1e9_.AutoConnectGrafcetVertical.Value = _f259c_;

				Options._c1e9_.PartsListFontSize.Value = _f2351_;
				Options._c1e9_.TerminalAssignmentDiagFontSize.Value = _f2352_;
				Options._c1e9_.CableMapFontSize.Value = _f2353_;
				Options._c1e9_.CableListFontSize.Value = _f2354_;
				Options._c1e9_.TubeListFontSize.Value = _f25be_;
				Options._c1e9_.WiringListFontSize.Value = _f25bf_;
				Options._c1e9_.ContactImageFontSize.Value = _f2355_;

				// For each entry, find the global option whose Ident matches the entry's name
				// without its first character, and copy the value across. Only options of type
				// _c35d_ are matched, and break stops at the first match. Substring(1) throws if
				// that name is empty, which would abort the save before the final options are
				// written.
				foreach (FTCircuit.DesignCheck tmp in _f1753_._f3289_) {
					foreach (GlobalOptions_FluidDrawM.IOption o in Options._c1e9_.All) {
						if ((o is GlobalOptions_FluidDrawM.BoolOption) && (o.Ident == tmp._f326c_.Substring(1))) {
							((GlobalOptions_FluidDrawM.BoolOption)o).Value = tmp._f326a_;
							break;
						}
					}
				}
				Options._c1e9_.EnableBackgroundCheck.Value = _f2300_;
				// The XML file is only written when this feature check passes. Otherwise the
				// values set above stay in memory only.
				if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6)) {
					GlobalOptionsHandling.SaveFTGlobalOptionsToXml(MainFrame.AppName, appVersion);
				}
				return true;
			}

			/// <summary>
			/// Holds one window's saved state. The -65535 position and size appear to mean that no
			/// value has been stored yet.
			/// </summary>
			public class _c105_ {
				public bool _f25af_ = true;
				public bool _f25b0_;
				public bool _f25b1_;
				public Point _f25b2_ = new Point(-65535, -65535);
				public Size _f25b3_ = new Size(-65535, -65535);
			}
		}

		/// <summary>
		/// A list entry for a project template file. ToString gives the file name only, so two
		/// templates with the same name in different folders look the same in a list.
		/// </summary>
		private class ProjectTemplates {
			public string _f106e_;
			public ProjectTemplates(string file) {
				_f106e_ = file;
			}
			public override string ToString() {
				return Path.GetFileName(_f106e_);
			}
		}
	}
}
