/*
 * Runs the options dialog and applies what it changed, and also handles form-close persistence,
 * product-catalog import and lookups in custom symbol databases. EditOptions snapshots the current
 * settings, shows the dialog, and on OK rebuilds the user options object. It then compares the old
 * and new values to decide which shared settings, circuits, projects, templates and views to
 * refresh, and saves the result. MainFrame_FormClosed writes window, tab and layout state, removes
 * temporary files, and can start a pending installer or a restart. FindCustomDbEntry and
 * RenameCustomSymbol read and write the .xmldb file that sits beside a .LIB library.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GalriVia;
using GalriVia.Controls;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.Templates;
using Microsoft.Win32;
using DkiDbStruct = GalriVia.XMLInOut.DkiDbStruct;
using Options = GalriVia.Options;

namespace FluidTools
{
	public partial class MainFrame : Form
	{
		/// <summary>
		/// Returns true only when the dialog closes with OK. On cancel nothing is applied beyond
		/// the steps taken before the dialog opens: the recovery file, SaveOptions and seeding the
		/// option values.
		/// </summary>
		public bool EditOptions(Form ParentDlg, ProgramOptionsDialog.OptionsTab startPage, IOption option)
		{
			// The recovery file is written before any option is touched.
			this.SaveRecoveryFile();
			// These snapshots must be taken before the dialog, because after OK each is compared
			// against the rebuilt _f1aa9_ or the shared values to choose which refresh to run.
			bool oldProjectOption = this._f1aa9_._f2320_;
			string oldFluidicFormat = SharedResources._f22f5_;
			string oldElectricFormat = SharedResources._f22f6_;
			string oldCommonFormat = SharedResources._f22f7_;
			bool oldFluidicFrameText = SharedResources._f404_;
			bool oldElectricFrameText = SharedResources._f405_;
			bool oldCommonFrameText = SharedResources._f235a_;
			string oldDesignationOption = SharedResources._f22f9_;
			bool oldDesignationFlag = SharedResources._f2585_;
			string oldLanguage = SharedResources.language_program;
			string oldProductDatabase = SharedResources._f3420_;
			string oldStandard = SharedResources._f3422_;
			string oldStandardPath = SharedResources._f3423_;
			FTCircuit.DrawingLayerSet oldCircuitSettings = SharedResources._f2584_.Clone();
			bool oldAutoUpdate = this._f1aa9_._f259e_;
			bool sameDesignations = false;
			// With Shift held, all four split designation fields are shown. Otherwise they are
			// hidden only when the fluidic, electric and common formats and frame texts all match;
			// in every other case their Visible flags are left as they are.
			if (ModifierKeys != Keys.Shift)
			{
				if (oldFluidicFormat == oldElectricFormat && oldElectricFormat == oldCommonFormat && oldFluidicFrameText == oldElectricFrameText && oldElectricFrameText == oldCommonFrameText)
				{
					Options.FTOptions.DesignationFormatStringFluidic.Visible = false;
					Options.FTOptions.DesignationFormatStringElectric.Visible = false;
					Options.FTOptions.FrameFluidicDesignationText.Visible = false;
					Options.FTOptions.FrameElectricDesignationText.Visible = false;
					// Set so that after OK the common values are copied into the hidden fluidic
					// and electric fields, keeping all three equal.
					sameDesignations = true;
				}
			}
			else
			{
				Options.FTOptions.DesignationFormatStringFluidic.Visible = true;
				Options.FTOptions.DesignationFormatStringElectric.Visible = true;
				Options.FTOptions.FrameFluidicDesignationText.Visible = true;
				Options.FTOptions.FrameElectricDesignationText.Visible = true;
			}
			ProgramOptionsDialog legacyOptions = new ProgramOptionsDialog(this._f1aa9_, new MainFrame.CheckForUpdateDelegate(this._f1a79_), new MainFrame.CheckForSymbolUpdateDelegate(this.StartSymbolDownloader), this._f1b7c_, this._f11f2_, this._f1ab3_._f1ab0_.ToArray(), startPage);
			legacyOptions.selectedTabIndex = this._f1ed1_;
			legacyOptions.productSubsetLocked = this.productSubsetLocked;
			DialogResult dialogResult = DialogResult.OK;
			bool oldToolbarOption = SharedResources._f1f1a_;
			this._f1aa9_.SaveOptions(MainFrame.RegKeyOptions, this._f1a2e_);
			// Seeds the dialog's folder options from each user template directory's path, falling
			// back to _f33e6_ when a kind has no user directory.
			Options.FTOptions.CustomDesignations.Value = this._f1aa9_.custom_designations;
			TemplateUserDirectory userTemplateDirectory = Options.SystemOptionsBase.DrawingFrames.Value.GetUserTemplateDirectory();
			Options.FTOptions.FolderLocationDrawingFrames.Value = ((userTemplateDirectory != null) ? userTemplateDirectory.Path : SharedResources._f33e6_);
			userTemplateDirectory = Options.SystemOptionsBase.ListTemplates.Value.GetUserTemplateDirectory();
			Options.FTOptions.FolderLocationListsAndTables.Value = ((userTemplateDirectory != null) ? userTemplateDirectory.Path : SharedResources._f33e6_);
			userTemplateDirectory = Options.SystemOptionsBase.ProjectTemplates.Value.GetUserTemplateDirectory();
			Options.FTOptions.FolderLocationProjectTemplates.Value = ((userTemplateDirectory != null) ? userTemplateDirectory.Path : SharedResources._f33e6_);
			// Both these snapshots and the later comparisons pass through _f1d06_, so the old and
			// new folder values are compared in the same form.
			string oldCircuitsFolder = this._f1d06_(Options.FTOptions.FolderLocationCircuits.Value);
			string oldProjectsFolder = this._f1d06_(Options.FTOptions.FolderLocationProjects.Value);
			string oldProjectTemplatesFolder = this._f1d06_(Options.FTOptions.FolderLocationProjectTemplates.Value);
			string oldLibrariesFolder = this._f1d06_(Options.FTOptions.FolderLocationLibraries.Value);
			string oldDrawingFramesFolder = this._f1d06_(Options.FTOptions.FolderLocationDrawingFrames.Value);
			string oldListsFolder = this._f1d06_(Options.FTOptions.FolderLocationListsAndTables.Value);
			try
			{
				// Builds a display name for each existing layer from 1 to 255. For example, layer
				// 3 with description "Text" becomes "3  Text", with two spaces. Any exception
				// stops the loop, and the names filled so far are kept.
				for (int i = 1; i < 256; i++)
				{
					if (Options.FTOptions.DrawingLayers.Value[i] != null)
					{
						Options.FTOptions.DimensionDefaultLayer.ValueNames[i] = i.ToString() + "  " + Options.FTOptions.DrawingLayers.Value[i].description;
					}
				}
			}
			catch
			{
			}
			// This result drives both OK blocks below.
			dialogResult = GlobalOptionsHandling.ShowOptionsDialog(ParentDlg, this._f1b7c_, this._f11f2_, this._f1ab3_, new MainFrame.CheckForUpdateDelegate(this._f1a79_), new MainFrame.CheckForSymbolUpdateDelegate(this.StartSymbolDownloader), new MainFrame.ManageCustomDesignationsDelegateDelegate(this.ManageCustomDesignations), option, MainFrame.AppName, this._f1a2e_, null, null);
			if (dialogResult == DialogResult.OK)
			{
				try
				{
					// Deleted lines are cleared in every circuit of every project; an exception
					// ends the loop and is ignored.
					foreach (FTProject ftproject in this.Projects)
					{
						foreach (FTCircuit ftcircuit in ftproject.GetAllCircuits())
						{
							ftcircuit.ClearDeletedLines();
						}
					}
				}
				catch
				{
				}
				this._f1aa9_.custom_designations = Options.FTOptions.CustomDesignations.Value;
				bool regionUnits = Options.FTOptions.RegionAndUnits.Value == 1;
				// RefreshUnits runs only when the region flag actually changes. If libraryWindow is
				// null, RefreshUnits returns early and UpdateOrganizerBehaviour is not called either.
				if (regionUnits != SharedResources._f346e_)
				{
					SharedResources._f346e_ = regionUnits;
					this.RefreshUnits();
				}
				else
				{
					this.UpdateOrganizerBehaviour();
				}
				try
				{
					// Mirrors the DXF export text settings into the current user's registry key.
					// CreateSubKey opens the key or creates it, and any failure is ignored.
					using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(MainFrame.DxfExportRegKey))
					{
						if (registryKey != null)
						{
							registryKey.SetValue("DXFTextLayer", Options.FTOptions.DXFExportTextLayer.Value);
							registryKey.SetValue("DXFTextScale", Options.FTOptions.DXFExportTextScale.Value);
							registryKey.SetValue("DXFTextWidthRatio", Options.FTOptions.DXFExportTextWidthRatio.Value);
							registryKey.SetValue("DXFTextInsertOffsetX", Options.FTOptions.DXFExportTextInsertOffsetX.Value);
							registryKey.SetValue("DXFTextInsertOffsetY", Options.FTOptions.DXFExportTextInsertOffsetY.Value);
							registryKey.SetValue("DXFInsertBlockZScale", Options.FTOptions.DXFExportInsertBlockZScale.Value);
						}
					}
				}
				catch
				{
				}
				GlobalOptionsHandling.SaveFTGlobalOptionsToXml(MainFrame.AppName, this._f1a2e_);
				// These drawing-style values are copied out because _f1aa9_ is replaced at 175;
				// writing them back into the new object keeps them from being lost in the rebuild.
				LineStyle lineStyle = this._f1aa9_._f22ed_;
				LineEndCap startCap = this._f1aa9_._f22f1_;
				LineEndCap endCap = this._f1aa9_._f22f2_;
				double lineWidth = this._f1aa9_._f22ec_;
				Color lineColor = this._f1aa9_._f22ee_;
				FTComponent.ComponentGraphics.TriConStyle triConStyle = this._f1aa9_._f22f3_;
				MainFrame.UserOptions._c105_ firstStyle = this._f1aa9_._f25b4_;
				MainFrame.UserOptions._c105_ secondStyle = this._f1aa9_._f25b5_;
				MainFrame.UserOptions._c105_ thirdStyle = this._f1aa9_._f25b6_;
				// Becomes true at the first folder that differs, after which the remaining checks
				// short-circuit. The result is passed to the UserOptions constructor.
				bool foldersChanged = false;
				if (!foldersChanged && oldCircuitsFolder != this._f1d06_(Options.FTOptions.FolderLocationCircuits.Value))
				{
					foldersChanged = true;
				}
				if (!foldersChanged && oldProjectsFolder != this._f1d06_(Options.FTOptions.FolderLocationProjects.Value))
				{
					foldersChanged = true;
				}
				if (!foldersChanged && oldProjectTemplatesFolder != this._f1d06_(Options.FTOptions.FolderLocationProjectTemplates.Value))
				{
					foldersChanged = true;
				}
				if (!foldersChanged && oldLibrariesFolder != this._f1d06_(Options.FTOptions.FolderLocationLibraries.Value))
				{
					foldersChanged = true;
				}
				if (!foldersChanged && oldDrawingFramesFolder != this._f1d06_(Options.FTOptions.FolderLocationDrawingFrames.Value))
				{
					foldersChanged = true;
				}
				if (!foldersChanged && oldListsFolder != this._f1d06_(Options.FTOptions.FolderLocationListsAndTables.Value))
				{
					foldersChanged = true;
				}
				this._f1aa9_ = new MainFrame.UserOptions(this, MainFrame.RegKeyOptions, foldersChanged);
				// Database options are rebuilt from the translation tables and databases chosen in
				// the dialog.
				this._f1ab3_ = new ManageDataBase.DataBaseOptions(Options.FTOptions.TranslationTables.Value, Options.FTOptions.DataBases.Value);
				this._f1aa9_._f22ed_ = lineStyle;
				this._f1aa9_._f22f1_ = startCap;
				this._f1aa9_._f22f2_ = endCap;
				this._f1aa9_._f22ec_ = lineWidth;
				this._f1aa9_._f22ee_ = lineColor;
				this._f1aa9_._f22f3_ = triConStyle;
				this._f1aa9_._f25b4_ = firstStyle;
				this._f1aa9_._f25b5_ = secondStyle;
				this._f1aa9_._f25b6_ = thirdStyle;
				SharedResources.ModelessDialogs = Options.FTOptions.ModelessDialogs.Value;
				// The ident-code cache is cleared only when the toolbar option changed and a
				// library window exists.
				if (oldToolbarOption != SharedResources._f1f1a_ && this.libraryWindow != null)
				{
					this.libraryWindow.ClearIdentCodeCache();
				}
			}
			if (dialogResult == DialogResult.OK)
			{
				bool templatesChanged = false;
				// For each of the three template kinds, the path is updated only when it differs
				// ignoring case, so "C:\Frames" against "c:\frames" counts as unchanged. Each
				// change reloads that kind, and any change saves the template options once.
				TemplateUserDirectory userTemplateDirectory2 = Options.SystemOptionsBase.DrawingFrames.Value.GetUserTemplateDirectory();
				if (userTemplateDirectory2 != null && !string.Equals(Options.FTOptions.FolderLocationDrawingFrames.Value, userTemplateDirectory2.Path, StringComparison.OrdinalIgnoreCase))
				{
					userTemplateDirectory2.Path = Options.FTOptions.FolderLocationDrawingFrames.Value;
					this.UpdateUserFrameTemplates();
					templatesChanged = true;
				}
				userTemplateDirectory2 = Options.SystemOptionsBase.ListTemplates.Value.GetUserTemplateDirectory();
				if (userTemplateDirectory2 != null && !string.Equals(Options.FTOptions.FolderLocationListsAndTables.Value, userTemplateDirectory2.Path, StringComparison.OrdinalIgnoreCase))
				{
					userTemplateDirectory2.Path = Options.FTOptions.FolderLocationListsAndTables.Value;
					this.UpdateUserListTemplates();
					templatesChanged = true;
				}
				userTemplateDirectory2 = Options.SystemOptionsBase.ProjectTemplates.Value.GetUserTemplateDirectory();
				if (userTemplateDirectory2 != null && !string.Equals(Options.FTOptions.FolderLocationProjectTemplates.Value, userTemplateDirectory2.Path, StringComparison.OrdinalIgnoreCase))
				{
					userTemplateDirectory2.Path = Options.FTOptions.FolderLocationProjectTemplates.Value;
					this.UpdateUserProjectTemplates();
					templatesChanged = true;
				}
				if (templatesChanged)
				{
					GlobalTemplateOptionsHandling.SaveFTGlobalTemplateOptionsToXml(MainFrame.AppName, this._f1a2e_);
				}
				// An empty cache for a new product database keeps entries from the old one from
				// being reused; the reload is started at 305.
				if (this._f1aa9_._f22fb_ != oldProductDatabase)
				{
					this._f229d_ = new Dictionary<string, List<DkiDbStruct>>();
				}
				if (sameDesignations)
				{
					this._f1aa9_._f22f5_ = (this._f1aa9_._f22f6_ = this._f1aa9_._f22f7_);
					this._f1aa9_._f404_ = (this._f1aa9_._f405_ = this._f1aa9_._f235a_);
				}
				// On any designation change, all eight values are pushed to SharedResources. Each
				// circuit whose designation format inherits and that has components is reformatted
				// once, even when several views show it, and so is every project's circuit tree.
				if (oldFluidicFormat != this._f1aa9_._f22f5_ || oldElectricFormat != this._f1aa9_._f22f6_ || oldCommonFormat != this._f1aa9_._f22f7_ || oldFluidicFrameText != this._f1aa9_._f404_ || oldElectricFrameText != this._f1aa9_._f405_ || oldCommonFrameText != this._f1aa9_._f235a_ || oldDesignationOption != this._f1aa9_._f22f9_ || oldDesignationFlag != this._f1aa9_._f2585_)
				{
					SharedResources._f22f5_ = this._f1aa9_._f22f5_;
					SharedResources._f22f6_ = this._f1aa9_._f22f6_;
					SharedResources._f22f7_ = this._f1aa9_._f22f7_;
					SharedResources._f404_ = this._f1aa9_._f404_;
					SharedResources._f405_ = this._f1aa9_._f405_;
					SharedResources._f235a_ = this._f1aa9_._f235a_;
					SharedResources._f22f9_ = this._f1aa9_._f22f9_;
					SharedResources._f2585_ = this._f1aa9_._f2585_;
					List<FTCircuit> list = new List<FTCircuit>();
					foreach (DrawingView document in this.DrawingViews)
					{
						if (!list.Contains(document._fdac_) && document._fdac_.designation_format.inherit && document._fdac_.Components.Count > 0)
						{
							list.Add(document._fdac_);
						}
					}
					if (list.Count > 0)
					{
						foreach (FTCircuit ftcircuit2 in list)
						{
							ftcircuit2._f2e3c_(this._f1456_(ftcircuit2));
						}
					}
					foreach (FTProject ftproject2 in this.Projects)
					{
						if (ftproject2 != null && ftproject2.circuit_tree != null)
						{
							ftproject2._f2e3c_(ftproject2.circuit_tree);
						}
					}
				}
				if (oldDesignationOption != this._f1aa9_._f22f9_)
				{
					SharedResources._f22f9_ = this._f1aa9_._f22f9_;
				}
				if (oldDesignationFlag != this._f1aa9_._f2585_)
				{
					SharedResources._f2585_ = this._f1aa9_._f2585_;
				}
				// Saved after the common-designation copy at 226, so that copy is persisted.
				this._f1aa9_.SaveOptions(MainFrame.RegKeyOptions, this._f1a2e_);
				// Every open circuit is marked changed, whichever option was edited.
				foreach (DrawingView document2 in this.DrawingViews)
				{
					document2._fdac_.SetChangedFlag();
				}
				foreach (FTProject ftproject3 in this.Projects)
				{
					// A project is flagged only when it has circuit_tree and the project option
					// actually changed.
					if (ftproject3.circuit_tree != null && this._f1aa9_._f2320_ != oldProjectOption)
					{
						ftproject3._f2f49_ = true;
					}
				}
				if (this._f1aa9_.language_program != oldLanguage)
				{
					SharedResources.language_program = this._f1aa9_.language_program;
					this.TranslateMainFrame();
					if (this.libraryWindow != null)
					{
						this.libraryWindow.TranslateTexts(this._f1aa9_.language_program);
						this.libraryWindow.LayoutLibrary();
					}
				}
				// The load for the new database runs on the background worker, and only when it is
				// not already cached and the worker is idle; while the worker is busy, no load
				// starts.
				if (this._f1aa9_._f22fb_ != oldProductDatabase)
				{
					SharedResources._f3420_ = this._f1aa9_._f22fb_;
					List<FTCircuit> list2 = new List<FTCircuit>();
					foreach (DrawingView document3 in this.DrawingViews)
					{
						if (!list2.Contains(document3._fdac_) && document3._fdac_._f22fb_ == null && document3._fdac_._f2efc_(this._f1456_(document3._fdac_)) == this._f1aa9_._f22fb_ && document3._fdac_.Components.Count > 0)
						{
							list2.Add(document3._fdac_);
						}
					}
					if (!this._f229d_.ContainsKey(this._f1aa9_._f22fb_) && !this._f1b33_.IsBusy)
					{
						this._f1b33_.RunWorkerAsync(this._f1aa9_._f22fb_);
					}
				}
				try
				{
					// The standard path is compared upper-cased, so a change of case alone does
					// not count, and null on both sides counts as equal. Any exception here is
					// ignored.
					if (this._f1aa9_._f22fc_ != oldStandard || ((this._f1aa9_._f22fd_ != null) ? this._f1aa9_._f22fd_.ToUpper() : null) != ((oldStandardPath != null) ? oldStandardPath.ToUpper() : null))
					{
						SharedResources._f3422_ = this._f1aa9_._f22fc_;
						SharedResources._f3423_ = this._f1aa9_._f22fd_;
						List<FTCircuit> list3 = new List<FTCircuit>();
						foreach (DrawingView document4 in this.DrawingViews)
						{
							if (!list3.Contains(document4._fdac_) && document4._fdac_._f22fc_ == null && document4._fdac_._f2efb_(this._f1456_(document4._fdac_)) == this._f1aa9_._f22fc_ && document4._fdac_.Components.Count > 0)
							{
								list3.Add(document4._fdac_);
							}
						}
					}
				}
				catch
				{
				}
				// When the circuit layer settings differ, highlighting is cleared and every view
				// is invalidated so it redraws with the new settings.
				if (!FTCompare.SymbolGraphPropsEqual(this._f1aa9_._f2584_, oldCircuitSettings, true, true))
				{
					SharedResources._f2584_ = this._f1aa9_._f2584_;
					try
					{
						foreach (DrawingView document5 in this.DrawingViews)
						{
							document5._fdac_.ClearHighlighting();
							this.InvalidateAllViews(document5._fdac_, false);
						}
					}
					catch
					{
					}
				}
				if (!this._f1aa9_._f2591_)
				{
					foreach (FTProject project in this.Projects)
					{
						this.RemoveExportedDeletedCircuits(project, true, true);
					}
				}
				// _f259e_ is forced false when all eight flags are false. Otherwise it is restored
				// to its pre-dialog value, since the UserOptions rebuilt at 175 would otherwise
				// carry whatever its constructor set. For example, if only _f2310_ is true, the
				// old setting is kept.
				if (!this._f1aa9_._f2312_ && !this._f1aa9_._f2313_ && !this._f1aa9_._f2310_ && !this._f1aa9_._f2311_ && !this._f1aa9_._f2597_ && !this._f1aa9_._f2598_ && !this._f1aa9_._f259b_ && !this._f1aa9_._f259c_)
				{
					this._f1aa9_._f259e_ = false;
				}
				else
				{
					this._f1aa9_._f259e_ = oldAutoUpdate;
				}
				// Ribbon, layer control and _f1aeb_ are refreshed last, after every option has
				// been applied.
				this.SetupRibbon();
				this.UpdateLayerControl();
				this._f1aeb_();
				return true;
			}
			return false;
		}

		private void RefreshUnits()
		{
			if (this.libraryWindow == null)
			{
				return;
			}
			// The library window's _f133f_ runs before UpdateOrganizerBehaviour.
			this.libraryWindow._f133f_();
			this.UpdateOrganizerBehaviour();
		}

		private void AttachFrame(MainFrame frame)
		{
		}

		private void OptionsMenuItem_Click(object sender, EventArgs e)
		{
			// _f1aeb_ runs only when the ribbon configuration reports a change.
			if (this.EditRibbonConfiguration(this, false))
			{
				this._f1aeb_();
			}
		}

		/// <summary>
		/// Restore default settings: the options the options dialog edits back to their defaults, written back as its OK
		/// writes them (the settings file, and the main window's settings read again from the options).
		/// </summary>
		private void MenuItemRestoreDefaults_Click(object sender, EventArgs e)
		{
			// Resetting first means the XML written next holds the defaults. The new UserOptions
			// is built with foldersChanged set to false.
			Options.FTOptions.All.Reset();
			GlobalOptionsHandling.SaveFTGlobalOptionsToXml(MainFrame.AppName, this._f1a2e_);
			this._f1aa9_ = new MainFrame.UserOptions(this, MainFrame.RegKeyOptions, false);
			this._f1aeb_();
		}

		/// <summary>
		/// Applies the user's render mode to the top panel, the menu, every tool strip and the
		/// status strip. Only System mode also resets the menu background to SystemColors.Control;
		/// other modes leave it unchanged.
		/// </summary>
		private void ApplyToolStripRenderMode()
		{
			ToolStripRenderMode renderMode = this._f1aa9_._f22ff_;
			this.toolStripContainer1.TopToolStripPanel.RenderMode = renderMode;
			this.menuStrip1.RenderMode = renderMode;
			if (renderMode == ToolStripRenderMode.System)
			{
				this.menuStrip1.BackColor = SystemColors.Control;
			}
			this.toolStripFileEdit.RenderMode = renderMode;
			this.toolStripDraw.RenderMode = renderMode;
			this.toolStripPenBrush.RenderMode = renderMode;
			this.toolStripAlignTransform.RenderMode = renderMode;
			this.toolStripView.RenderMode = renderMode;
			this.toolStripHelp.RenderMode = renderMode;
			this.toolStripSnap.RenderMode = renderMode;
			this.toolStripLayer.RenderMode = renderMode;
			this.toolStripDimension.RenderMode = renderMode;
			this.toolStripSimulate.RenderMode = renderMode;
			this.toolStripLeft.RenderMode = renderMode;
			this.toolStripRight.RenderMode = renderMode;
			this.statusStrip1.RenderMode = renderMode;
		}

		/// <summary>
		/// Everything is skipped when _f1aa5_ is set. Because this is async void, the handler
		/// returns to its caller at the await in finally if the disconnect has not finished by
		/// then.
		/// </summary>
		private async void MainFrame_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (!this._f1aa5_)
			{
				try
				{
					if (this._f1aa9_ != null)
					{
						// Stores location, size and both the maximized and minimized flags.
						this._f1aa9_._f2324_ = base.Location;
						this._f1aa9_._f2325_ = base.Size;
						this._f1aa9_._f2326_ = (base.WindowState == FormWindowState.Maximized);
						this._f1aa9_._f2327_ = (base.WindowState == FormWindowState.Minimized);
						this._f1aa9_._f2345_ = MainFrame._f1b6a_;
						this._f1aa9_._f2346_ = MainFrame._f1b6b_;
						// The stored mode is 0 or 1 from LeftCircuitButton; displayModeAltButton overrides
						// it with 2. The same scheme applies at 430.
						this._f1aa9_._f2347_ = (this.LeftCircuitButton.Checked ? 1 : 0);
						if (this.displayModeAltButton.Checked)
						{
							this._f1aa9_._f2347_ = 2;
						}
						// The right side uses the same scheme: 0 or 1 from RightCircuitButton, or
						// 2 when RightRlaButton is checked.
						this._f1aa9_._f2348_ = (this.RightCircuitButton.Checked ? 1 : 0);
						if (this.RightRlaButton.Checked)
						{
							this._f1aa9_._f2348_ = 2;
						}
						this._f1aa9_.SaveOptions(MainFrame.RegKeyOptions, this._f1a2e_);
					}
					// The tab list is cleared, then refilled with one entry per open project
					// holding its expanded and hidden folder paths. With no open projects, an
					// empty list is saved.
					if (this.libraryWindow != null && this._f1aae_ != null)
					{
						this._f1aae_.tabs.Clear();
						FTProject[] openProjects = this.libraryWindow._f1351_();
						if (openProjects != null && openProjects.Length != 0)
						{
							foreach (FTProject ftproject in openProjects)
							{
								MainFrame.TabSettings.TabFolderSettings item = new MainFrame.TabSettings.TabFolderSettings();
								item.file_name = ftproject.file_name;
								item.expanded = this.libraryWindow.GetOpenFolderPaths(ftproject);
								item.hidden = this.libraryWindow.GetHiddenPaths(ftproject);
								this._f1aae_.tabs.Add(item);
							}
						}
						this._f1aae_.SaveOptions(MainFrame.RegKeyCompLib, this.libraryWindow.GetSelectedLibrary(), this.libraryWindow._f12dc_);
					}
					try
					{
						// The window layout is written only when _f1aba_ exists, and any failure
						// is ignored.
						if (this._f1aba_ != null)
						{
							XMLInOut xmlinOut = new XMLInOut(this._f132f_)
							{
								creator_app = MainFrame.AppName,
								creator_version = this._f1a2e_
							};
							xmlinOut.WriteWindowLayout(MainFrame.WindowFileName, this._f1aba_.projects, this._f1aba_.windows, this._f1aa9_._f2320_);
						}
					}
					catch
					{
					}
					this.DeleteRecoveryFiles();
					this.DeleteTemporaryImportProjects();
					this.DeleteTempFiles();
					// The pending installer starts only when _f1aa6_ is set and the downloaded
					// file exists. If the drive root holds start.exe plus the expected folders and
					// program executable, start.exe runs with ACTION=UPDATESTICK. A file ending in
					// .msi (any case) goes through msiexec with CallMSIUpdate. Any other file is
					// run directly with no arguments.
					if (this._f1aa6_ && this._f1a73_ != null && this._f1a73_.Update != null)
					{
						try
						{
							if (File.Exists(this._f1a73_.Update._f4b4b_))
							{
								string pathRoot = Path.GetPathRoot(Application.ExecutablePath);
								string startExe = Path.Combine(pathRoot, "start.exe");
								string stickFolder = Path.Combine(pathRoot, "CM-Stick");
								string programFolder = Path.Combine(pathRoot, "FluidDrawP7");
								string programExe = Path.Combine(programFolder, "bin\\FluidDrawP7.exe");
								if (File.Exists(startExe) && Directory.Exists(stickFolder) && Directory.Exists(programFolder) && File.Exists(programExe))
								{
									this._f1a73_.StartInstallation(startExe, "ACTION=UPDATESTICK", true);
								}
								else if (this._f1a73_.Update._f4b4b_.ToLower().EndsWith(".msi"))
								{
									this._f1a73_.StartInstallation("msiexec.exe", string.Format(MainFrame.CallMSIUpdate, this._f1a73_.Update._f4b4b_), true);
								}
								else
								{
									this._f1a73_.StartInstallation(this._f1a73_.Update._f4b4b_, "", true);
								}
							}
						}
						catch
						{
						}
					}
					// Restarts with --restart, through _f1a73_ when present and otherwise through
					// Process.Start from the executable's own folder. In that case it pauses 1000
					// ms (one second) after the start, and failures are ignored.
					if (this._f1aa7_)
					{
						if (this._f1a73_ != null)
						{
							this._f1a73_.StartInstallation(Application.ExecutablePath, "--restart", false);
						}
						else
						{
							try
							{
								ProcessStartInfo processStartInfo = new ProcessStartInfo
								{
									FileName = Application.ExecutablePath
								};
								processStartInfo.WorkingDirectory = Path.GetDirectoryName(processStartInfo.FileName);
								processStartInfo.Arguments = "--restart";
								Process.Start(processStartInfo);
								Thread.Sleep(1000);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				finally
				{
					if (this.rlaBuildInHandler != null)
					{
						await this.rlaBuildInHandler._f27ec_.Disconnect();
					}
				}
			}
		}

		private void ImportProductCatalog_Click(object sender, EventArgs e)
		{
			// Import is allowed only when the ProductCatalog check passes and _f1aca_ exists.
			if (!SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
			{
				return;
			}
			if (this._f1aca_ == null)
			{
				return;
			}
			try
			{
				UIFileDialog openfiledialog = new UIFileDialog(new XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(this._f132f_)._f3c82_), false, "");
				openfiledialog.PreviewControl = OptionControlPosition.Bottom;
				openfiledialog._f3c7d_.InitialDirectory = this.GetInitialDirectory(".CSV");
				openfiledialog._f3c7d_.AddExtension = true;
				openfiledialog._f3c7d_.Filter = SharedResources.TransProg("~FileTypeCSV") + " (*.csv)|*.csv|" + SharedResources.TransProg("~FileTypeXML") + " (*.xml)|*.xml|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
				DialogResult dialogResult = openfiledialog.ShowDialog(this);
				// The file name is read before Dispose, so it is still available after the dialog
				// is released.
				string filename = openfiledialog._f3c7d_.FileName;
				openfiledialog.Dispose();
				if (dialogResult == DialogResult.OK)
				{
					this.SetInitialDirectory(filename);
					// A null or empty parse result shows the load-failure message instead of
					// inserting anything.
					List<MainFrame._sc_> list = this._f1f35_(filename);
					if (list != null && list.Count > 0)
					{
						// The last argument is true unless Shift is held. UpdateAfterPartsInserted
						// runs only when the insert returns true.
						if (this._f1f47_(list, this._f1aca_, true, true, (ModifierKeys & Keys.Shift) != Keys.Shift))
						{
							this.UpdateAfterPartsInserted();
						}
					}
					else
					{
						this._fd00_(filename + "\n" + SharedResources.TransProg("~MessageFailedToLoadFile"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns "" when the attribute is absent, rather than null.
		/// </summary>
		private static string GetAttributeValue(XmlNode item, string attrib)
		{
			if (item.Attributes[attrib] != null)
			{
				return item.Attributes[attrib].Value;
			}
			return "";
		}

		/// <summary>
		/// Looks in the .xmldb file beside the library, but only when lib_name itself ends in .LIB
		/// in any case. For example, "C:\libs\valves.lib" maps to "C:\libs\valves.xmldb", which
		/// maps back to "...valves.LIB"; that equals lib_name ignoring case, so the file is
		/// searched. "valves.sym" fails the check and gives null. The first match is returned, and
		/// any exception, including a null sym_name, gives null.
		/// </summary>
		public DkiDbStruct FindCustomDbEntry(string lib_name, string sym_name)
		{
			try
			{
				// Symbol names are matched in upper case, so the stored SymUpper must also be upper
				// case to match.
				sym_name = sym_name.ToUpper();
				string text = Path.ChangeExtension(lib_name, ".xmldb");
				if (File.Exists(text) && string.Compare(Path.ChangeExtension(text, ".LIB"), lib_name, true) == 0)
				{
					foreach (DkiDbStruct dkiDbStruct in LoadCustomDb(text, null))
					{
						if (dkiDbStruct.SymUpper == sym_name)
						{
							return dkiDbStruct;
						}
					}
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Uses the same .LIB check as FindCustomDbEntry. The XML is read while holding the lock on
		/// _f334c_, and every "~Products" row whose "~DKISymbolName" matches ignoring case gets
		/// new_sym_name exactly as passed. The file is rewritten with its schema only if at least
		/// one row changed. Every path returns null.
		/// </summary>
		public DkiDbStruct RenameCustomSymbol(string lib_name, string cur_sym_name, string new_sym_name)
		{
			try
			{
				cur_sym_name = cur_sym_name.ToUpper();
				string text = Path.ChangeExtension(lib_name, ".xmldb");
				if (File.Exists(text))
				{
					bool flag = false;
					if (string.Compare(Path.ChangeExtension(text, ".LIB"), lib_name, true) == 0)
					{
						DataSet dataSet = new DataSet();
						lock (SharedResources._f334c_)
						{
							dataSet.ReadXml(text, XmlReadMode.Auto);
						}
						DataTable dataTable = dataSet.Tables["~Products"];
						int index = dataSet.Tables["~Products"].Columns.IndexOf("~DKISymbolName");
						foreach (object obj in dataTable.Rows)
						{
							DataRow dataRow = (DataRow)obj;
							if (dataRow[index].ToString().ToUpper() == cur_sym_name)
							{
								dataRow[index] = new_sym_name;
								flag = true;
							}
						}
						if (flag)
						{
							dataSet.AcceptChanges();
							dataSet.WriteXml(text, XmlWriteMode.WriteSchema);
						}
					}
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>The left side bar's third tab button (the closing above stores its mode 2): _f2279_.</summary>
		public ToolStripButton displayModeAltButton { get { return _f2279_; } }
		/// <summary>
		/// Replaced with a new instance after each options OK and after restoring defaults; the
		/// close handler checks it for null before saving.
		/// </summary>
		public MainFrame.UserOptions _f1aa9_;
		/// <summary>
		/// Rebuilt after options OK and passed to the options dialog on the next edit.
		/// </summary>
		public ManageDataBase.DataBaseOptions _f1ab3_;
	}
}
