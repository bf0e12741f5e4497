/*
 * Declares the main form's nested data types and enums, the delegate signatures its methods are
 * called through, and the code that saves user options. SaveOptions first deletes the registry
 * subtree at reg_path, then writes the program language under MainFrame.RegKeyOptions. It then
 * copies the form's option fields into the Options.FTOptions entries. Last, it writes the global
 * options to XML, but only when a SharedResources feature check passes. The column layouts are
 * stored as tab-joined pairs built from two dictionaries that share the same keys, and the
 * design-check flags are matched to boolean options by identifier.
 */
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
			/// <summary>
			/// A part record. Because it is a struct, default(_sc_) leaves every string and list
			/// field null, so readers must check the lists before they enumerate them.
			/// </summary>
			public string part_nr;
			public string _f1f25_;
			public string sym_name;
			public string ident1;
			public string ident2;
			/// <summary>
			/// count is unsigned, so a count can never be negative; subtracting past zero wraps
			/// around to a very large value instead of going below zero.
			/// </summary>
			public uint count;
			public bool _f1f26_;

			public string designation;
			public string description;

			public List<GalriVia.FTComponent.ComponentAttribute> attribs;
			public List<GalriVia.FTComponent.ComponentAttribute> _f1f2e_;
			public string _f1c96_;

			/// <summary>
			/// Holds child records of the same struct type, so records can nest. Items in the list
			/// are struct values: changing an element read out of the list changes only a copy
			/// unless it is written back by index.
			/// </summary>
			public List<_sc_> _f1f27_;
		}
		/// <summary>
		/// Without explicit values, the members of this enum and of the next one take underlying
		/// values 0, 1, 2 and so on, in the order they are declared.
		/// </summary>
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
		/// <summary>
		/// The delegate types below fix the signatures that methods must match to be called through
		/// a delegate. A callee receives each argument exactly as typed here.
		/// </summary>
		private delegate bool AddProjectDelegate(string[] file_names, FTProject Project, FTTreeNode node, int insert_before, bool expand);
		private delegate void ButtonClick(object sender, EventArgs e);
		/// <summary>
		/// The method returns a bool and must also assign both out flags on every return path, so a
		/// caller always gets a definite available or failed state.
		/// </summary>
		public delegate bool CheckForUpdateDelegate(bool auto_download, bool async, out bool update_available, out bool failed);
		public delegate void CheckForSymbolUpdateDelegate(bool auto_download);
		/// <summary>
		/// file_name is passed by ref, so the callee can replace the caller's path. The parsed
		/// items come back through the out list together with the returned circuit.
		/// </summary>
		private delegate FTCircuit LoadFileDelegate(ref string file_name, out List<_sc_> items);
		private delegate uint Handle3DEvent_delegate(int i, int j, int k, int[] l);
		/// <summary>
		/// Takes a native window handle as an IntPtr and returns an unsigned status value.
		/// </summary>
		private delegate uint Init3D_delegate(IntPtr hwnd, uint app);
		public delegate void SetProgressBarValueDelegate(int val);
		public delegate Dictionary<string, string> ManageCustomDesignationsDelegateDelegate();
		private delegate void RefreshUserTemplateDirectorDelegate(string basePath, BackgroundWorker worker);
		private delegate string RetypePasswordDlgCallback(XMLInOut xml, string file_name);
		/// <summary>
		/// This delegate and the next two take the BackgroundWorker that runs the wait, so the
		/// callee can report progress or check for cancellation on that worker.
		/// </summary>
		private delegate int[] WaitForGetLicenseInfoDelegate(GalriVia._c273_._f45f8_ lic, GalriVia._c273_._f45f9_ lic6, BackgroundWorker worker);
		private delegate string WaitForTeldevelDelegate(int timeout_seconds, string server, BackgroundWorker worker);
		private delegate int[] WaitForGetTeldevelInfoDelegate(GalriVia._c273_._f45f9_ lic, BackgroundWorker worker);
		public partial class UserOptions {
			/// <summary>
			/// Always returns true when it finishes. Only the registry delete, the language write
			/// and the column-header block swallow their own exceptions. An exception anywhere
			/// else, including in the later option assignments, propagates to the caller.
			/// </summary>
			public bool SaveOptions(string reg_path, string appVersion) {
				try {
					// DeleteSubKeyTree throws when the key does not exist. The empty catch lets a
					// first save, with nothing stored yet, continue.
					Registry.CurrentUser.DeleteSubKeyTree(reg_path);
				} catch { };

				try {
					// Writes the language value on its own, under RegKeyOptions, independently of
					// reg_path. A failure here is swallowed and does not stop the rest of the
					// save.
					RegistryKey reg_key_tmp = Registry.CurrentUser.CreateSubKey(MainFrame.RegKeyOptions);
					if (reg_key_tmp != null) {
						reg_key_tmp.SetValue(RegStringLanguageProgram, SharedResources.language_program);
						reg_key_tmp.Close();
					}
				} catch { };

				Options.FTOptions.CustomDesignations.Value = custom_designations;
				Options.FTOptions.ShowLineJump.Value = _f2587_;
				// CreateSubKey opens the key or creates it again after the delete above. If it
				// returns null, the whole column-header block is skipped. The handle is closed
				// after that block.
				RegistryKey regKeynTmp = Registry.CurrentUser.CreateSubKey(reg_path);
				if (regKeynTmp != null) {
					try {
						if (_f2331_ != null) {
							// The search column names are stored as one tab-separated string, so
							// ["Name","Type"] is stored as "Name\tType". A null list leaves the
							// stored value unchanged.
							Options.FTOptions.InsertBoxSearchColumns.Value = string.Join("\t", _f2331_);
						}

						// Each pair is stored as the value from the first dictionary, a tab, then
						// the value from the second dictionary for the same key. For example,
						// width 120 and index 2 under the key "Part" give "Part" → "120\t2". Each
						// option receives a new copy of dict, so the Clear calls below do not
						// empty values that were already stored. A key missing from the second
						// dictionary throws KeyNotFoundException. The catch then skips all
						// remaining header sets.
						Dictionary<string, string> dict = new Dictionary<string, string>();

						foreach (string key in _f232d_.Keys) {
							dict.Add(key, _f232d_[key] + "\t" + _f232e_[key]);
						}
						Options.FTOptions.InsertBoxListColumnHeaders.Value = new Dictionary<string, string>(dict);

						dict.Clear();
						foreach (string key in _f232f_.Keys) {
							dict.Add(key, _f232f_[key] + "\t" + _f2330_[key]);
						}
						Options.FTOptions.InsertBoxSelectionColumnHeaders.Value = new Dictionary<string, string>(dict);

						dict.Clear();
						foreach (string key in _f2336_.Keys) {
							dict.Add(key, _f2336_[key] + "\t" + _f2337_[key]);
						}
						Options.FTOptions.InsertBoxShoppingBasketColumnHeaders.Value = new Dictionary<string, string>(dict);

						dict.Clear();
						foreach (string key in insert_list_window_column_width.Keys) {
							dict.Add(key, insert_list_window_column_width[key] + "\t" + insert_list_window_column_index[key]);
						}
						Options.FTOptions.InsertBoxFileListColumnHeaders.Value = new Dictionary<string, string>(dict);
					} catch {
					};
					regKeynTmp.Close();
				}
				// Each toolbar's saved location is rebuilt as a Point from a separate pair of x
				// and y fields.
				Options.FTOptions.ToolStripFileEdit.Value = new Point(_f2360_, _f2361_);
				Options.FTOptions.ToolStripAlignTransform.Value = new Point(_f2362_, _f2363_);
				Options.FTOptions.ToolStripView.Value = new Point(_f2364_, _f2365_);
				Options.FTOptions.ToolStripHelp.Value = new Point(_f2366_, _f2367_);
				Options.FTOptions.ToolStripDraw.Value = new Point(_f2368_, _f2369_);
				Options.FTOptions.ToolStripPenBrush.Value = new Point(_f236e_, _f236f_);
				Options.FTOptions.ToolStripSnap.Value = new Point(_f236c_, _f236d_);
				Options.FTOptions.ToolStripLayer.Value = new Point(_f25d5_, _f25d6_);
				Options.FTOptions.ToolStripDimension.Value = new Point(_f236a_, _f236b_);
				Options.FTOptions.ToolStripSimulate.Value = new Point(_f25d7_, _f25d8_);
				Options.FTOptions.ToolStripDiagnosis.Value = new Point(_f25d9_, _f25da_);
				Options.FTOptions.AutomaticUpdates.Value = _f2328_;
				Options.FTOptions.EnableAddOns.Value = _f25a9_;
				// The drawing-frame editor setting is written only when this feature check returns
				// true. Otherwise the option keeps its earlier value.
				if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DrawingFrameEditor)) {
					Options.FTOptions.DrawingFrameEditor.Value = GalriVia.SharedResources._f3365_;
				}
				Options.FTOptions.ExportPDFLinks.Value = GalriVia.SharedResources.exportCrossReferenceLinks;
				Options.FTOptions.UnplacedObjects.Value = _f2591_;

				Options.FTOptions.DesignationFormatStringFluidic.Value.Format = _f22f5_;
				Options.FTOptions.DesignationFormatStringElectric.Value.Format = _f22f6_;
				Options.FTOptions.DesignationFormatStringUserDefined.Value.Format = _f22f7_;
				Options.FTOptions.AutoDesignationEnumeration.Value = _f10a7_;
				Options.FTOptions.AutoDesignationConsiderProject.Value = _f22f8_;
				Options.FTOptions.ReferenceFormatString.Value.Format = _f22f9_;
				Options.FTOptions.ReferenceSuppressInherited.Value = _f2585_;
				Options.FTOptions.FrameFluidicDesignationText.Value = _f404_;
				Options.FTOptions.FrameElectricDesignationText.Value = _f405_;
				Options.FTOptions.FrameUserDefinedDesignationText.Value = _f235a_;
				Options.FTOptions.FrameDesignationText.Value = _f235b_;
				Options.FTOptions.NumberBeforeComponent.Value = _f25d4_;
				Options.FTOptions.LanguageProgram.Value = language_program;
				Options.FTOptions.LanguageProductCatalogue.Value = _f22fb_;
				Options.FTOptions.LanguageCustom.Value = _f22fc_;
				Options.FTOptions.TranslationTable.Value = _f22fd_;
				Options.FTOptions.RenderMode.Value = _f22ff_;
				Options.FTOptions.ShowRulers.Value = _fe46_;
				Options.FTOptions.ShowPageSplitters.Value = _fe47_;
				Options.FTOptions.AutoLineDirection.Value = _f2581_;
				Options.FTOptions.ValveActPosCompat.Value = GalriVia.SharedResources._f3399_;
				Options.FTOptions.PasteStickToMouse.Value = _f22c7_;
				Options.FTOptions.ShowComponentTooltip.Value = _f258a_;
				Options.FTOptions.SmartTextMove.Value = _f2580_;
				Options.FTOptions.ProtectConnectorTexts.Value = _f257f_;
				Options.FTOptions.AutoReloadFile.Value = _f258c_;

				// The scale factor is stored as a DPI value. A dpi_scale of 1.25 gives 1.25 × 96 =
				// 120.
				Options.FTOptions.ScreenResolution.Value = dpi_scale * 96.0;
				Options.FTOptions.IDC.Value = SharedResources._f338b_;

				Options.FTOptions.AutoScaleMinSize.Value = _ff51_;
				Options.FTOptions.AutoScaleMode.Value = _f257c_;
				Options.FTOptions.CloseTextboxOnEnter.Value = _f257e_;
				// The shared default line width is divided by 6 before it is stored. A width of 3
				// is saved as 0.5.
				Options.FTOptions.DefaultPenWidth.Value = GalriVia.SharedResources.default_line_width / 6d;
				Options.FTOptions.DefaultFont.Value = SharedResources.default_font;
				Options.FTOptions.OpenFilesMaximized.Value = _f25a7_;
				Options.FTOptions.ShowConnectorSnap.Value = _fef3_;
				Options.FTOptions.ShowPageBorders.Value = _fe44_;
				Options.FTOptions.SnapToGrid.Value = _f230a_;
				Options.FTOptions.GridWidth.Value = _f1198_;
				Options.FTOptions.ShowGrid.Value = _fe45_;
				// Maps the grid data type to its stored name: Dot becomes "Point", Cross becomes
				// "Cross", and any other value becomes "Line".
				if (_f2302_ == GalriVia.LDataType.Dot) {
					Options.FTOptions.GridStyle.Value = "Point";
				} else if (_f2302_ == GalriVia.LDataType.Cross) {
					Options.FTOptions.GridStyle.Value = "Cross";
				} else {
					Options.FTOptions.GridStyle.Value = "Line";
				}
				// The length unit is stored as its string form from FTConvert, not as the enum
				// value. DimensionUnit below is stored the same way.
				Options.FTOptions.GridUnit.Value = FTConvert.GetUnitLengthStr(_f2301_);
				Options.FTOptions.SnapToGrid.Value = _f230a_;
				Options.FTOptions.SnapToEndPoint.Value = _f230b_;
				Options.FTOptions.SnapToMidPoint.Value = _f230c_;
				Options.FTOptions.SnapToCenter.Value = _f230d_;
				Options.FTOptions.SnapToIntersection.Value = _f230e_;
				Options.FTOptions.SnapToConnector.Value = _f230f_;
				Options.FTOptions.FolderLocationCircuits.Value = _f231a_;
				Options.FTOptions.FolderLocationProjects.Value = _f231b_;
				Options.FTOptions.FolderLocationProjectTemplates.Value = _f25a0_;
				Options.FTOptions.FolderLocationLibraries.Value = _f231c_;
				Options.FTOptions.FolderLocationDrawingFrames.Value = _f231d_;
				Options.FTOptions.FolderLocationListsAndTables.Value = _f25a1_;
				Options.FTOptions.FolderLocationCustomDataBases.Value = _f231e_;
				Options.FTOptions.FolderLocationCustomTranslationTables.Value = _f231f_;
				Options.FTOptions.CompressFiles.Value = _f2320_;
				Options.FTOptions.CreateBackupFiles.Value = _f2321_;
				Options.FTOptions.VerifyFileWrite.Value = _f25a4_;
				Options.FTOptions.WriteLockFiles.Value = _f25a5_;
				Options.FTOptions.SaveNewProjectAsSingleFile.Value = _f2322_;
				Options.FTOptions.CreateFolderForNewProjects.Value = _f2323_;
				Options.FTOptions.AskFileNameForNewProjects.Value = _f2582_;
				Options.FTOptions.InheritFromGlobalOptions.Value = _f2586_;
				Options.FTOptions.SpecialPrinterPropsDialog.Value = special_printer_props_dialog;
				Options.FTOptions.EnableZalleviaOnlineServices.Value = _f25a6_;
				Options.FTOptions.WindowMaximized.Value = _f2326_;
				// The window rectangle is rebuilt from a stored location and size. It is written
				// only when this flag is false; when the flag is true, the previous rectangle is
				// kept.
				if (!_f2327_) {
					Options.FTOptions.Window.Value = new Rectangle(_f2324_, _f2325_);
				}
				Options.FTOptions.FuzzySearch.Value = _f147e_;
				Options.FTOptions.InsertBoxMaximized.Value = _f232b_;
				if (!_f232c_) {
					Options.FTOptions.InsertBox.Value = new Rectangle(_f2329_, _f232a_);
				}
				Options.FTOptions.InsertBoxShoppingBasketMaximized.Value = _f2334_;
				if (!_f2335_) {
					Options.FTOptions.InsertBoxShoppingBasket.Value = new Rectangle(_f2332_, _f2333_);
				}
				Options.FTOptions.SearchBoxMaximized.Value = _f233a_;
				if (!_f233b_) {
					Options.FTOptions.SearchBox.Value = new Rectangle(_f2338_, _f2339_);
				}
				Options.FTOptions.ComponentLibraryWindow.Value = new Rectangle(_f233e_, _f233f_);
				Options.FTOptions.ComponentLibraryTopMost.Value = _f25b7_;
				// If both the left and the right flags are set, "Left" wins because it is tested
				// first. The project tree and the object browser below use the same precedence.
				if (_f233c_) {
					Options.FTOptions.ComponentLibraryDock.Value = "Left";
				} else if (_f233d_) {
					Options.FTOptions.ComponentLibraryDock.Value = "Right";
				} else {
					Options.FTOptions.ComponentLibraryDock.Value = "None";
				}
				Options.FTOptions.ComponentLibrarySymbolSize.Value = _f2340_;
				Options.FTOptions.ProjectTree.Value = new Rectangle(_f2343_, _f2344_);
				Options.FTOptions.ProjectTreeTopMost.Value = _f25b8_;
				if (_f2341_) {
					Options.FTOptions.ProjectTreeDock.Value = "Left";
				} else if (_f2342_) {
					Options.FTOptions.ProjectTreeDock.Value = "Right";
				} else {
					Options.FTOptions.ProjectTreeDock.Value = "None";
				}
				Options.FTOptions.ObjectBrowserTree.Value = new Rectangle(_f25bc_, _f25bd_);
				Options.FTOptions.ObjectBrowserTreeTopMost.Value = _f25bb_;
				if (_f25b9_) {
					Options.FTOptions.ObjectBrowserTreeDock.Value = "Left";
				} else if (_f25ba_) {
					Options.FTOptions.ObjectBrowserTreeDock.Value = "Right";
				} else {
					Options.FTOptions.ObjectBrowserTreeDock.Value = "None";
				}
				Options.FTOptions.LeftDockWidth.Value = _f2345_;
				Options.FTOptions.RightDockWidth.Value = _f2346_;
				Options.FTOptions.LeftDockActiveTab.Value = _f2347_;
				Options.FTOptions.RightDockActiveTab.Value = _f2348_;

				Options.FTOptions.ZoomKey.Value = _f2594_;
				Options.FTOptions.ReverseMouseWheelDirection.Value = _f2595_;

				Options.FTOptions.ShowInternalConnectorDesignation.Value = _f2596_;
				Options.FTOptions.IgnoreLinkLabelCase.Value = _f25cd_;
				Options.FTOptions.AutoInsertTypeString.Value = _f2357_;
				Options.FTOptions.SetTypeAttribAsIdentCode.Value = _f257b_;
				Options.FTOptions.AutoInsertMaxCount.Value = _f2359_;
				Options.FTOptions.InsertFluidDrawSymbolInsteadOfCatalogSymbol.Value = _f25ce_;
				Options.FTOptions.AutoInsertAttribute.Value = _f2358_;
				Options.FTOptions.ProductSubSet.Value = _f235f_;
				Options.FTOptions.PrinterMarginLeft.Value = _f2371_;
				Options.FTOptions.PrinterMarginTop.Value = _f2372_;
				Options.FTOptions.PrinterMarginRight.Value = _f2373_;
				Options.FTOptions.PrinterMarginBottom.Value = _f2374_;
				Options.FTOptions.PartsListExportHeader.Value = _f235c_;
				Options.FTOptions.PartsListExportQuotation.Value = _f235d_;
				// The delimiter is converted with ToString. A tab character is therefore stored as
				// a one-character string.
				Options.FTOptions.PartsListExportDelimiter.Value = _f235e_.ToString();
				Options.FTOptions.ShowDimensionUnit.Value = _f2315_;
				Options.FTOptions.AutoDimensioning.Value = _f2318_;
				Options.FTOptions.DimensionUnit.Value = FTConvert.GetUnitLengthStr(_f2314_);
				Options.FTOptions.DimensionDecimals.Value = _f2316_;
				Options.FTOptions.DimensionDefaultLayer.Value = _f2319_;
				Options.FTOptions.DimensionScale.Value = _f2317_;
				Options.FTOptions.StrictConnections.Value = _fed2_;
				Options.FTOptions.EnableAutoConnect.Value = _f259e_;
				Options.FTOptions.AutoConnectPneumaticHorizontal.Value = _f2310_;
				Options.FTOptions.AutoConnectPneumaticVertical.Value = _f2311_;
				Options.FTOptions.AutoConnectElectricHorizontal.Value = _f2312_;
				Options.FTOptions.AutoConnectElectricVertical.Value = _f2313_;
				Options.FTOptions.AutoConnectHydraulicHorizontal.Value = _f2597_;
				Options.FTOptions.AutoConnectHydraulicVertical.Value = _f2598_;
				Options.FTOptions.AutoConnectDigitalHorizontal.Value = _f2599_;
				Options.FTOptions.AutoConnectDigitalVertical.Value = _f259a_;
				Options.FTOptions.AutoConnectGrafcetHorizontal.Value = _f259b_;
				Options.FTOptions.AutoConnectGrafcetVertical.Value = _f259c_;

				Options.FTOptions.PartsListFontSize.Value = _f2351_;
				Options.FTOptions.TerminalAssignmentDiagFontSize.Value = _f2352_;
				Options.FTOptions.CableMapFontSize.Value = _f2353_;
				Options.FTOptions.CableListFontSize.Value = _f2354_;
				Options.FTOptions.TubeListFontSize.Value = _f25be_;
				Options.FTOptions.WiringListFontSize.Value = _f25bf_;
				Options.FTOptions.ContactImageFontSize.Value = _f2355_;

				// For each design check, the loop finds the first BoolOption whose Ident equals
				// the check's text with its first character removed, and copies the enabled flag
				// to it. For example, text "xAbc" matches Ident "Abc". A check with no matching
				// option changes nothing, and break stops the search at the first match.
				// Substring(1) needs text to be at least one character long. An empty text throws
				// here, outside any try.
				foreach (FTCircuit.DesignCheck tmp in _f1753_._f3289_) {
					foreach (GlobalOptions_FluidDrawM.IOption o in Options.FTOptions.All) {
						if ((o is GlobalOptions_FluidDrawM.BoolOption) && (o.Ident == tmp.text.Substring(1))) {
							((GlobalOptions_FluidDrawM.BoolOption)o).Value = tmp.enabled;
							break;
						}
					}
				}
				Options.FTOptions.EnableBackgroundCheck.Value = _f2300_;
				// Writing to XML happens only behind this feature check. Otherwise the values
				// assigned above are left in Options.FTOptions without being written to XML here.
				if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6)) {
					GlobalOptionsHandling.SaveFTGlobalOptionsToXml(MainFrame.AppName, appVersion);
				}
				return true;
			}

			/// <summary>
			/// A small settings holder. The first flag starts true, the other two start false, and
			/// both the point and the size start at -65535 in each coordinate unless they are
			/// assigned.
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
		/// Wraps a template file path. ToString returns only the file name, so a path ending in
		/// "Templates\Basic.ftp" is shown as "Basic.ftp", while the full path stays available in
		/// the field.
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
