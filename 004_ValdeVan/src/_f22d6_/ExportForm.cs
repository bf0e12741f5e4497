/*
 * Runs a modal export dialog that lets the user pick a file format, a target size and, for a
 * project, the circuits to export, and leaves the chosen options in the public exportParams. The
 * constructor loads saved settings from the registry and derives the output file name. The Load
 * handler pushes those values into the controls, fills the circuit check list and starts the first
 * preview. Text-changed handlers keep the scale, pixel and millimetre sizes in step through
 * GetValues. Previews render on a BackgroundWorker and are cached per circuit or per circuit set;
 * while rendering, layer visibility on the circuit objects is changed temporarily according to the
 * static layer mask in SharedResources.
 */
using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.FlexList.Adapter;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using System.ComponentModel;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace _f22d6_
{
	/// <summary>
	/// Summary description for ExportForm.
	/// </summary>
	public partial class ExportForm : Form
	{
		/// <summary>
		/// Set at the end of ExportForm_Load. Until then GetValues returns false, so the
		/// TextChanged events that fire while Load fills the text boxes neither parse nor recompute
		/// anything.
		/// </summary>
		private bool valuesLoaded;
		/// <summary>
		/// Wraps one rendered preview bitmap. The two caches below store these entries, and
		/// ClearPreviewCache disposes the bitmaps they hold.
		/// </summary>
		private struct PreviewCacheEntry {
			public Bitmap bitmap;
		};
	#region members
		/// <summary>
		/// Created only at the end of ExportForm_Load and set back to null in PrintForm_Closed.
		/// UpdatePreview returns at once while it is null, so preview requests made before and
		/// after that window are dropped.
		/// </summary>
		private BackgroundWorker previewWorker = null;
		/// <summary>default folder for saving exported image files</summary>
		public string defaultPath = null;
	/// <summary>
	/// Registry subkey under the current user that LoadSettings reads and SaveSettings writes; when
	/// it is null, LoadSettings leaves the defaults in exportParams.
	/// </summary>
	private string reg_key = null;
		/// <summary>application name (for message boxes)</summary>
	private string AppName;
		/// <summary>selected circuit for export as an image (when not exporting a project)</summary>
	private FTCircuit circ;
		/// <summary>id of the logo circuit box used to draw the exported circuit</summary>
	private long circuitLogoBoxId;
	/// <summary>
	/// Project whose circuit tree fills the check list. Its print_collection is rebuilt from the
	/// checked items, and its _fc83_ flag is written back on OK.
	/// </summary>
	public FTProject prj;
		/// <summary>count only printed pages in case of a project</summary>
		public bool onlyCountPrinted;
	/// <summary>
	/// Single-circuit previews, keyed by circuit ID XOR logo box id; for example, ID 5 with box 3
	/// gives key 6. Both caches are cleared together once either one holds more than 200 entries.
	/// </summary>
	private System.Collections.Generic.Dictionary<long, PreviewCacheEntry> preview_cache = new System.Collections.Generic.Dictionary<long, PreviewCacheEntry>();
	/// <summary>
	/// Overview previews, keyed by the IDs of the printed circuits joined with dots. IDs 4 and 9 in
	/// that order give "4.9.", so the same circuits in another order get a separate entry.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, PreviewCacheEntry> preview_cache2 = new System.Collections.Generic.Dictionary<string, PreviewCacheEntry>();

		/// <summary>export parameters</summary>
		public VeldeVio.GraphicsExporter.ExportParams exportParams = new VeldeVio.GraphicsExporter.ExportParams();
	#endregion
	#region constructors
		/// <summary>
		/// This constructor is used for most format types
		/// </summary>
		public ExportForm(string reg_key, int ref_w, int ref_h, FTCircuit circuit, long circuit_logo_box_id, FTProject project, string applicationName, bool only_count_printed)
		{
			InitializeComponent();

			// The unit suffixes are appended after translation, so they go onto the translated
			// radio texts.
			GalriVia.SharedResources.TranslateControls(this);
		GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, helpRequestedEventHandler);

			radioButton_checkMillimeter.Text += " (mm)";
			radioButton_checkPixel.Text += " (" + GalriVia.SharedResources.TransProg("~ImagePixel") + ")";

			this.reg_key = reg_key;
			// Settings load before the file name is built, so the stored DefaultPath is already
			// known below.
			LoadSettings();
			exportParams.referenceWidth = ref_w;
			exportParams.referenceHeight = ref_h;
			try {
				// The file name comes from the circuit when one is given, otherwise from the
				// project. Any failure here, such as both being null, is swallowed and leaves
				// exportParams.filename unchanged.
				exportParams.filename = System.IO.Path.GetFullPath((circuit != null) ? circuit.file_name : project.file_name);
				// When the saved folder still exists, only the file name part is kept and moved
				// into it; DialogOK_Click replaces the extension later.
				if (defaultPath != null && Directory.Exists(defaultPath))
					exportParams.filename = Path.Combine(defaultPath, Path.GetFileName(exportParams.filename));
			} catch {}
			circ = circuit;
			circuitLogoBoxId = circuit_logo_box_id;
			prj = project;
			AppName = applicationName;
			onlyCountPrinted = only_count_printed;
		}
	#endregion

		/// <summary>
		/// Format permissions. All four start true, and ExportForm_Load clears them together, which
		/// hides the PDF, WMF, DXF and SVG choices.
		/// </summary>
		private bool allowPdf = true;
		private bool allowWmf = true;
		private bool allowDxf = true;
		private bool allowSvg = true;

	#region General methods
		private void ExportForm_Load(object sender, EventArgs e)
	{
		// The four formats are withdrawn when SharedResources._f2da9_ is set, or when the single
		// circuit or any circuit in the project tree has its own _f2da9_ set. The first hit in the
		// tree ends the search.
		if (SharedResources._f2da9_)
		this.allowPdf = this.allowWmf = this.allowDxf = this.allowSvg = false;
		else
		{
		if ((prj != null) && (prj.circuit_tree != null)) {
			foreach (FTCircuit cur in prj.circuit_tree)
		if (cur._f2da9_)
		{
		this.allowPdf = this.allowWmf = this.allowDxf = this.allowSvg = false;
		break;
		}
	}
		if ((circ != null) && (circ._f2da9_))
		this.allowPdf = this.allowWmf = this.allowDxf = this.allowSvg = false;
		}

			// Restores the saved format. If the saved format is one of the hidden ones, no radio
			// button ends up checked and GetSelectedFormat falls back to PNG.
			radioButton_bmp.Checked = exportParams.format == "BMP";
			radioButton_gif.Checked = exportParams.format == "GIF";
			radioButton_png.Checked = exportParams.format == "PNG";
			radioButton_tif.Checked = exportParams.format == "TIF";
			radioButton_jpg.Checked = exportParams.format == "JPG";
			radioButton_svg.Checked = this.allowSvg && exportParams.format == "SVG";
			if (this.allowWmf)
			radioButton_wmf.Checked = exportParams.format == "WMF";
			else 
		this.radioButton_wmf.Visible = false;

		if (this.allowDxf)
		this.radioButton_dxf.Checked = exportParams.format == "DXF";
		else
		this.radioButton_dxf.Visible = false;

		if (this.allowSvg)
		this.radioButton_svg.Checked = exportParams.format == "SVG";
		else
		this.radioButton_svg.Visible = false;

			checkBox_encodeUnicode.Checked =exportParams.encodeUnicodeCharacters;
			checkBox_multiPageTiff.Checked = exportParams.createMultiPageTiff;

			// The printed-pages option starts from the constructor argument, and GetValues copies
			// it back into onlyCountPrinted.
			checkBox_onlyPrintedPages.Checked = onlyCountPrinted;

			if (this.allowPdf) {
			radioButton_pdf.Checked = exportParams.format == "PDF";
			checkBox_crossReferenceLinks.Checked = exportParams.exportCrossReferenceLinks;
			checkBoxLinkColor.Checked = exportParams.overrideLinkColor;
			buttonLinkColor.color = exportParams.linkColor;
		} else {
		radioButton_pdf.Visible = false;
		groupBox_PdfLinkOptions.Visible = false;
		checkBox_crossReferenceLinks.Visible = false;
		buttonLinkColor.Visible = false;
		}
		
			// Transparency applies only to PNG and the grid to every format but DXF;
			// UpdateControlStates applies the same rules when the format changes later.
			if (exportParams.format == "PNG")
			{
				checkBox_transparentBackground.Enabled = true;
				checkBox_transparentBackground.Checked = exportParams.transparentBackground;
			}
			else
				checkBox_transparentBackground.Enabled = false;

			if (exportParams.format != "DXF")
			{
				checkBox_drawGrid.Enabled = true;
				checkBox_drawGrid.Checked = exportParams.printGrid;
			}
			else
				checkBox_drawGrid.Enabled = false;

			exportParams.RecalculateSizes();

			radioButton_setPercent.Checked = exportParams.setScalePercent;
			radioButton_checkPixel.Checked = exportParams.setAbsPixel;
			radioButton_checkMillimeter.Checked = exportParams.setAbsMillimeter;
			// Writing these boxes fires their TextChanged handlers, which do nothing yet because
			// valuesLoaded is still false.
			textbox_Scale.Text = exportParams.scale.ToString();
			textbox_fPixelWidth.Text = exportParams.absPixelWidth.ToString();
			textbox_fPixelHeight.Text = exportParams.absPixelHeight.ToString();
			textbox_fMillimeterWidth.Text = exportParams.absMillimeterWidth.ToString();
			textbox_fMillimeterHeight.Text = exportParams.absMillimeterHeight.ToString();
			textBoxResolution.Text = exportParams.res.ToString();
			
			checkbox_overviewPage.Checked = exportParams.printOverviewPage;
			// Maps the stored bit depth to a list index by thresholds: 24 → 0, 16 → 1, 8 → 2, 4 →
			// 3, and 1 or less → 4. A value such as 12 lands on index 1, and the combo box handler
			// then stores 16.
			if (exportParams.colorDepth > 16) this.combobox_colorDepth.SelectedIndex = 0;
			else if (exportParams.colorDepth > 8) this.combobox_colorDepth.SelectedIndex = 1;
			else if (exportParams.colorDepth > 4) this.combobox_colorDepth.SelectedIndex = 2;
			else if (exportParams.colorDepth > 1) this.combobox_colorDepth.SelectedIndex = 3;
			else this.combobox_colorDepth.SelectedIndex = 4;

			valuesLoaded = true;

			bool exportProject = false;
			if ((prj != null) && (prj.circuit_tree != null))
			{
				// The project's _fc83_ flag decides whether the project box starts checked when a
				// single circuit is also given; DialogOK_Click writes it back.
				exportProject = prj._fc83_;
				// Makes sure print_collection exists before the list is filled, sized for all
				// circuits of the tree. Circuits with _f2daf_ or _f2db1_ set are left out, and the
				// rest start checked when they are already in the print collection.
				if (prj.print_collection == null)
					prj.print_collection = new List<FTCircuit.CircuitModuleItem>(
					prj.circuit_tree.AllCircuits.Count);
				foreach (FTCircuit cur in prj.circuit_tree)
				{
					if (!cur._f2daf_ && !cur._f2db1_)
						this.checklist_maincircuits.Items.Add(new FTCircuit.CircuitModuleItem(
							cur, null), prj.print_collection != null && this.IsInPrintCollection(
							prj.print_collection, cur, -1));
				}
			} else {
				checkBox_exportProject.Enabled = false;
			}

			// With a single circuit, the stored project flag decides the mode; without one,
			// project export is forced on and locked. Setting Checked here can fire
			// checkBox_exportProject_CheckedChanged, whose UpdatePreview call does nothing because
			// the worker does not exist yet.
			if (circ != null) {
				checklist_maincircuits.Enabled = exportProject;
				checkBox_exportProject.Checked = exportProject;
			} else if (checkBox_exportProject.Enabled) {
				checkBox_exportProject.Checked = true;
				checkBox_exportProject.Enabled = false;
			}

			// The selection buttons and the printed-pages option follow the project box, as in
			// checkBox_exportProject_CheckedChanged.
			this.buttonSelectAll.Enabled = checkBox_exportProject.Checked;
			this.buttonInvertSelection.Enabled = checkBox_exportProject.Checked;
			this.checkBox_onlyPrintedPages.Enabled = checkBox_exportProject.Checked;

			// The worker is created only after every control is set, so previews requested by the
			// change events above are ignored. Cancellation support is what lets UpdatePreview
			// stop a running render and start again.
			previewWorker = new BackgroundWorker();
			previewWorker.WorkerSupportsCancellation = true;
			previewWorker.DoWork += new DoWorkEventHandler(previewWorker_DoWork);
			previewWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
				previewWorker_RunWorkerCompleted);

			// Called here for its effect on the hidden-layers label; the returned entries are
			// discarded.
			this.CollectLayers();

			UpdateControlStates();
			UpdatePreview();
		}

		/// <summary>
		/// Requests a new preview. If a render is running, it only asks for cancellation and
		/// returns; when that run ends as cancelled, its completed handler calls this again with
		/// delete_image false. A false delete_image keeps the current picture visible until the new
		/// one arrives.
		/// </summary>
		private void UpdatePreview(bool delete_image = true)
		{
			try
			{
				if (this.previewWorker == null) return;

				if (delete_image) pictureBox_resultingImage.Image = null;
				
				if (this.previewWorker.IsBusy)
				{
					this.previewWorker.CancelAsync();
					return;
				}	
				// The checked items are copied on the UI thread so that the worker does not read
				// the list control.
				List<FTCircuit.CircuitModuleItem> print_items = new System.Collections.Generic.List<FTCircuit.CircuitModuleItem>(this.checklist_maincircuits.CheckedItems.Count);
				foreach (FTCircuit.CircuitModuleItem cur in checklist_maincircuits.CheckedItems)
					print_items.Add(cur);

				// The tiled overview is requested only in project mode when the overview option is
				// both enabled and checked, and UpdateControlStates enables that option only for
				// PDF.
				this.previewWorker.RunWorkerAsync(new PreviewArgs() { width = this.pictureBox_resultingImage.Width, height = this.pictureBox_resultingImage.Height, print_items = print_items,
					selected_item = (FTCircuit.CircuitModuleItem)this.checklist_maincircuits.SelectedItem, overview = this.checkBox_exportProject.Checked && this.checkbox_overviewPage.Enabled && this.checkbox_overviewPage.Checked, export_project = this.checkBox_exportProject.Checked });
			}
			catch { }
		}

		/// <summary>
		/// Runs on the worker thread and returns the preview bitmap. It returns null when
		/// cancelled, when there is nothing to render, or on any exception. An overview request
		/// tiles every page of the print items onto one sheet; otherwise one circuit is rendered at
		/// the requested size. Every bitmap it returns is also stored in one of the caches.
		/// </summary>
		private Bitmap UpdatePreview(int width, int height, List<FTCircuit.CircuitModuleItem> print_items, FTCircuit.CircuitModuleItem selected_item, bool overview, bool export_project, BackgroundWorker worker)
		{
			// Both caches are dropped together once either grows beyond 200 entries.
			if (preview_cache.Count > 200 || preview_cache2.Count > 200) ClearPreviewCache();
			
			try 
			{
				if (worker.CancellationPending) return null;

				// Starts at one per print item, and the loop below adds each circuit's _f2e03_()
				// value. That gives the tile count, because the page loop draws _f2e03_() + 1
				// tiles per circuit.
				int non_unique_circs = print_items.Count;

				if (overview && non_unique_circs > 0)
				{
					StringBuilder sb = new StringBuilder();
					foreach (FTCircuit.CircuitModuleItem cur in print_items)
					{
						sb.Append(cur.circ.ID.ToString() + ".");
						non_unique_circs += cur.circ._f2e03_();
					}

					string cache_id = sb.ToString();

					FTCircuit first = print_items[0].circ;
					// The sheet takes the aspect ratio of the first circuit, with width and height
					// swapped when landscape is set. For example, a 300 x 230 box and a 420 x 297
					// page give f = min(0.714, 0.774) and a sheet of 300 x 212.
					SizeD old_d = (first._f26b1_.landscape) ? new SizeD(first._f26b1_.HeightPx, first._f26b1_.WidthPx) : new SizeD(first._f26b1_.WidthPx, first._f26b1_.HeightPx);
					double f1 = width / old_d.Width, f2 = height / old_d.Height;
					double f = Math.Min(f1, f2);
					width = (int)(old_d.Width * f);
					height = (int)(old_d.Height * f);

					// Reuses a cached sheet when it is at most 8 pixels smaller in each direction;
					// for example, a cached 292 x 205 sheet serves a 300 x 212 request.
					if (preview_cache2.ContainsKey(cache_id))
					{
						var bm_ = preview_cache2[cache_id].bitmap;
						if (bm_.Width >= width - 8 && bm_.Height >= height - 8)
							return bm_;
					}

					// Finds the smallest square grid that holds every tile. For 6 tiles, 6/1 and
					// 6/4 are above 1 but 6/9 is not, so coll = 3 and the grid is 3 x 3.
					int coll = 1;
					for (; (double)non_unique_circs / (double)(coll * coll) > 1.0; ++coll) { }

					// For example, a sheet 300 wide with coll 3 gives cells 100 pixels wide.
					int width_per_page = width / coll;
					int height_per_page = height / coll;
					int x = 0, y = 0;
					Bitmap overview_bitmap = new Bitmap(width, height);
					using (Graphics g = Graphics.FromImage(overview_bitmap))
					{
						g.Clear(Color.White);

						foreach (FTCircuit.CircuitModuleItem cur in print_items)
						{
							FTCircuit circ = cur.circ;
							// Each tile keeps its own circuit's aspect ratio, fitted into one grid
							// cell.
							SizeD new_d = (circ._f26b1_.landscape) ? new SizeD(circ._f26b1_.HeightPx, circ._f26b1_.WidthPx) : new SizeD(circ._f26b1_.WidthPx, circ._f26b1_.HeightPx);
							f1 = width_per_page / new_d.Width;
							f2 = height_per_page / new_d.Height;
							f = Math.Min(f1, f2);
							int page_width = (int)(new_d.Width * f);
							int page_height = (int)(new_d.Height * f);
							// Layer visibility is applied per circuit and restored after its
							// pages, on the cancel path as well.
							bool[] page_layer_states = ApplyLayerVisibility(circ);
							// _fc94_ is saved, stepped from 0 through _f2e03_() by the page loop,
							// and then put back, so the circuit is left as found.
							// RunGenerationSteps runs on each circuit before its pages are drawn.
							int old_current_page = circ._fc94_;
							circ._fc94_ = 0;
							bool changed;
							FTCircuit.RunGenerationSteps(circ.Components, circ, prj, null, out changed, null, null, null, 8.0, null, new FlexListAdapterFactory());

							while (circ._fc94_ <= circ._f2e03_()) // Iterate through pages of the circuit
							{
								// On cancellation the circuit state is restored and the partly
								// drawn sheet is disposed. The null result makes DoWork mark the
								// run as cancelled.
								if (worker.CancellationPending)
								{
									circ._fc94_ = old_current_page;
									RestoreLayerVisibility(circ, page_layer_states);
									g.Dispose();
									overview_bitmap.Dispose();
									return null;
								}

								// A page that fails to render leaves its cell white instead of
								// aborting the sheet.
								Bitmap page_bitmap = null;
								try
								{
									page_bitmap = circ.GetBitmap(g, page_width, page_height, cur._fc96_, // ID for circuit
																						0, false, 24, true, prj, worker);
								}
								catch
								{
									page_bitmap = null;
								}

								if (page_bitmap != null)
								{
									g.DrawImage(page_bitmap, x, y);
									page_bitmap.Dispose();
								}

								// Moves one cell right and wraps when the next cell would pass the
								// right edge. With width 300 and cells of 100, tiles land at x =
								// 0, 100 and 200; then x is 300, 300 + 99 > 300, and the next tile
								// starts a new row.
								x += width_per_page;
								if (x + width_per_page - 1 > width)
								{
									x = 0;
									y += height_per_page;
								}

								circ._fc94_++;
							}
							circ._fc94_ = old_current_page;

							RestoreLayerVisibility(circ, page_layer_states);
						}
					}

					if (overview_bitmap == null)
						overview_bitmap = new Bitmap(width, height);

					if (overview_bitmap != null) {
						// The finished sheet is cached even when some of its tiles failed.
						preview_cache2[cache_id] = new PreviewCacheEntry() { bitmap = overview_bitmap };
					}
					return overview_bitmap;
				}

			// Single-circuit path. In project mode, the circuit and its logo box come from the
			// selected list item; with no selection there is nothing to render and null is
			// returned.
			FTCircuit circuit = this.circ;
			long circuit_logo_box_id = this.circuitLogoBoxId;

			if (export_project)
			{
				if (selected_item != null)
				{
					var item = selected_item;
					circuit = item.circ;
					circuit_logo_box_id = item._fc96_;
				}
				else
					circuit = null;
			}

			if (circuit == null) return null;

			long indextag = circuit.ID ^ circuit_logo_box_id;

			// Uses the same 8-pixel tolerance as the overview cache.
			if(preview_cache.ContainsKey(indextag))
			{
				var bm_ = preview_cache[indextag].bitmap;
				if (bm_.Width >= width - 8 && bm_.Height >= height - 8)
					return bm_;
			}

			 // Layers are hidden according to the shared mask only for the duration of GetBitmap
			 // and are restored right after.
			 bool[] layer_states = ApplyLayerVisibility(circuit);

				Bitmap bitmap = null;

				try {
					bitmap = circuit.GetBitmap(null, width, height, circuit_logo_box_id, 0, false, 24, true, prj, worker);
				} catch {
					bitmap = null; }

				// A failed render that was not cancelled yields a blank bitmap, which is cached
				// like a real one. A cancelled render stays null, so DoWork reports the run as
				// cancelled.
				if (bitmap == null && !worker.CancellationPending)
				bitmap = new Bitmap(width, height);

			 RestoreLayerVisibility(circuit, layer_states);

			 if (bitmap != null) {
				preview_cache[indextag] = new PreviewCacheEntry() { bitmap = bitmap };
			 }
			 return bitmap;
			}
			catch { } 
			
			return null;
		}

		/// <summary>
		/// Any exception becomes a null result that is not marked as cancelled, so the completed
		/// handler ignores it and the picture box keeps what it showed.
		/// </summary>
		private void previewWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker bw = sender as BackgroundWorker;
			try
			{
				PreviewArgs args = (PreviewArgs)e.Argument;
				e.Result = UpdatePreview(args.width, args.height, args.print_items, args.selected_item, args.overview, args.export_project, bw);
				// A null result caused by a pending cancellation is reported as cancelled. The
				// completed handler then starts a new render.
				if (e.Result == null && bw.CancellationPending) e.Cancel = true;
			}
			catch 
			{
				e.Result = null;
			}
		}

		/// <summary>
		/// Runs on the UI thread. A cancelled run starts the pending request again, a null result
		/// leaves the current image in place, and a failed cast or assignment clears the picture.
		/// </summary>
		private void previewWorker_RunWorkerCompleted(
			object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				if (e.Cancelled) // new async job
				{
					UpdatePreview(false);
					return;
				}
				Bitmap arg_result = (Bitmap)e.Result;
				if (arg_result != null) pictureBox_resultingImage.Image = arg_result;
			}
			catch
			{
				pictureBox_resultingImage.Image = null;
			}
		}

		/// <summary>
		/// Writes the saved flags back to each existing layer. It does nothing when the saved
		/// states or the shared mask are null, which matches ApplyLayerVisibility returning null
		/// when there is no mask.
		/// </summary>
		private static void RestoreLayerVisibility(FTCircuit circ, bool[] layer_states)
		{
			try
			{
				if (layer_states != null && SharedResources._f3391_ != null)
				for (int a = 0; a < 256; a++)
					if (circ.DrawingLayers.Layers[a] != null)
						circ.DrawingLayers.Layers[a].visible = layer_states[a];
			} catch { }
		}
		/// <summary>
		/// With a shared mask, records each layer's visibility (true for a missing layer), then
		/// hides the layers the mask excludes and shows the existing layers it includes. A missing
		/// layer that must be hidden gets a new layer created for it; on restore it becomes
		/// visible, because its recorded state was true. Returns the recorded states, or null when
		/// there is no mask or on error. The changes apply to the circuit object itself, so each
		/// call needs a matching RestoreLayerVisibility.
		/// </summary>
		private static bool[] ApplyLayerVisibility(FTCircuit circ)
		{
			try
			{
				bool[] layer_states;
				if (SharedResources._f3391_ != null)
				{
					layer_states = new bool[256];
					for (int a = 0; a < 256; a++)
					{
						layer_states[a] = true;
						if (circ.DrawingLayers.Layers[a] != null)
							layer_states[a] = circ.DrawingLayers.Layers[a].visible;

						if (!SharedResources._f3391_[a])
						{
							if (circ.DrawingLayers.Layers[a] == null)
								circ.DrawingLayers.Layers[a] = new FTCircuit.DrawingLayer();
							circ.DrawingLayers.Layers[a].visible = false;
						}
						else
						{
							if (circ.DrawingLayers.Layers[a] != null)
								circ.DrawingLayers.Layers[a].visible = true;
						}
					}
					return layer_states;
				}
				return null;
			}
			catch { }
			return null;
		}

		/// <summary>
		/// OK is enabled for project export with at least one circuit in the print collection, or
		/// for single export with a circuit. Any exception skips the remaining updates.
		/// </summary>
		private void UpdateControlStates()
		{
			try {
			if (
				(this.checkBox_exportProject.Checked && prj.print_collection.Count > 0)
				||
				(!this.checkBox_exportProject.Checked && circ != null)
				) ButtonOK.Enabled = true;
			else
				ButtonOK.Enabled = false;

			// Link options are for PDF only, and the overview page additionally needs project
			// export.
			if (radioButton_pdf.Checked)
			{
				groupBox_PdfLinkOptions.Enabled = true;
				checkBox_crossReferenceLinks.Enabled = true;
				buttonLinkColor.Enabled = true;
				checkbox_overviewPage.Enabled = this.checkBox_exportProject.Checked;
			}
			else
			{
				groupBox_PdfLinkOptions.Enabled = false;
				checkBox_crossReferenceLinks.Enabled = false;
				buttonLinkColor.Enabled = false;
				checkbox_overviewPage.Enabled = false;
			}

			if (radioButton_png.Checked)
				checkBox_transparentBackground.Enabled = true;
			else
				checkBox_transparentBackground.Enabled = false;

			if (radioButton_dxf.Checked)
				checkBox_drawGrid.Enabled = false;
			else
				checkBox_drawGrid.Enabled = true;

			// Multi-page TIFF is enabled only with TIF selected and project export checked.
			if (radioButton_tif.Checked)
				checkBox_multiPageTiff.Enabled = this.checkBox_exportProject.Checked; else
				checkBox_multiPageTiff.Enabled = false;
			
				} catch { }
		}

		// get the currently selected file format in a canonical form (string)
		string GetSelectedFormat()
		{
			// Falls back to PNG when no enabled button is checked; buttons of withdrawn formats
			// are ignored even when checked.
			string fmt = "PNG";
			if (radioButton_bmp.Checked)
				fmt = "BMP";
			else if (radioButton_gif.Checked)
				fmt = "GIF";
			else if (radioButton_png.Checked)
				fmt = "PNG";
			else if (radioButton_tif.Checked)
				fmt = "TIF";
			else if (radioButton_jpg.Checked)
				fmt = "JPG";
			else if (this.allowWmf && radioButton_wmf.Checked)
				fmt = "WMF";
			else if (this.allowDxf && this.radioButton_dxf.Checked)
				fmt = "DXF";
			else if (this.allowPdf && this.radioButton_pdf.Checked)
				fmt = "PDF";
			else if (this.allowSvg && this.radioButton_svg.Checked)
				fmt = "SVG";

			return fmt;
		}

		/// <summary>
		/// RegistryKey.SetValue stores Int32 values as DWORDs and other objects such as bools as
		/// strings, and LoadSettings reads them back in those forms. The link colour is saved as
		/// its ARGB int. The value names, including the spelling SetAbsMillimiter, must match those
		/// in LoadSettings. An exception stops the remaining writes, but the key is still closed.
		/// </summary>
		private void SaveSettings()
		{
			RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(reg_key);
			if (key != null) {
				try {
					key.SetValue("Scale", exportParams.scale);
					key.SetValue("AbsPixelWidth", exportParams.absPixelWidth);
					key.SetValue("AbsPixelHeight", exportParams.absPixelHeight);
					key.SetValue("AbsMillimeterWidth", exportParams.absMillimeterWidth);
					key.SetValue("AbsMillimeterHeight", exportParams.absMillimeterHeight);
					key.SetValue("SetScalePercent", exportParams.setScalePercent);
					key.SetValue("SetAbsPixel", exportParams.setAbsPixel);
					key.SetValue("SetAbsMillimiter", exportParams.setAbsMillimeter);
					key.SetValue("MaintainAspectRatio", exportParams.aspect);
					key.SetValue("Resolution", exportParams.res);
					key.SetValue("FileFormat", exportParams.format);
					key.SetValue("ColorDepth", exportParams.colorDepth);
					key.SetValue("ExportCrossReferenceLinks", exportParams.exportCrossReferenceLinks);
					key.SetValue("TransparentBackground", exportParams.transparentBackground);
					key.SetValue("PrintGrid", exportParams.printGrid);					
					key.SetValue("OverrideLinkColor", exportParams.overrideLinkColor);
					key.SetValue("LinkColor", exportParams.linkColor.ToArgb());
					key.SetValue("EncodeUnicodeCharacters", exportParams.encodeUnicodeCharacters);
					key.SetValue("PrintOverviewPage", exportParams.printOverviewPage);
					key.SetValue("CreateMultiPageTiff", exportParams.createMultiPageTiff);			
				} catch { }
				key.Close();
			}
		}

		/// <summary>
		/// Each value falls back to the current field value when it is missing. Numbers are read
		/// back with an int cast and flags are parsed from strings, so a value stored in another
		/// form throws. Because one try covers all reads, the values after such a failure keep
		/// their defaults.
		/// </summary>
		private void LoadSettings()
		{
			if (reg_key != null) 
			{
				RegistryKey key = GalriVia.RegistryHelper.OpenSubKey(reg_key);
				if (key != null) 
				{
					try {
						exportParams.scale = (int)key.GetValue("Scale", exportParams.scale);
						exportParams.absPixelWidth = (int)key.GetValue("AbsPixelWidth", exportParams.absPixelWidth);
						exportParams.absPixelHeight = (int)key.GetValue("AbsPixelHeight", exportParams.absPixelHeight);
						exportParams.absMillimeterWidth = (int)key.GetValue("AbsMillimeterWidth", exportParams.absMillimeterWidth);
						exportParams.absMillimeterHeight = (int)key.GetValue("AbsMillimeterHeight", exportParams.absMillimeterHeight);
						exportParams.setScalePercent = bool.Parse((string)key.GetValue("SetScalePercent", exportParams.setScalePercent.ToString()));
						exportParams.setAbsPixel = bool.Parse((string)key.GetValue("SetAbsPixel", exportParams.setAbsPixel.ToString()));
						exportParams.setAbsMillimeter = bool.Parse((string)key.GetValue("SetAbsMillimiter", exportParams.setAbsMillimeter.ToString()));
						exportParams.aspect = bool.Parse((string)key.GetValue("MaintainAspectRatio", exportParams.aspect.ToString()));
						exportParams.res = (int)key.GetValue("Resolution", exportParams.res);
						exportParams.format = (string)key.GetValue("FileFormat", exportParams.format);
						this.defaultPath = (string)key.GetValue("DefaultPath", this.defaultPath);
						exportParams.colorDepth = (int)key.GetValue("ColorDepth", exportParams.colorDepth);

						exportParams.exportCrossReferenceLinks = bool.Parse((string)key.GetValue(
							"ExportCrossReferenceLinks", exportParams.exportCrossReferenceLinks.ToString()));
						exportParams.transparentBackground = bool.Parse((string)key.GetValue(
							"TransparentBackground", exportParams.transparentBackground.ToString()));
						exportParams.printGrid = bool.Parse((string)key.GetValue("PrintGrid",
							exportParams.printGrid.ToString()));
						exportParams.overrideLinkColor = bool.Parse((string)key.GetValue(
							"OverrideLinkColor", exportParams.overrideLinkColor.ToString()));
						exportParams.linkColor = Color.FromArgb((int)key.GetValue(
							"LinkColor", exportParams.linkColor.ToArgb()));

						this.exportParams.encodeUnicodeCharacters = bool.Parse((string)key.GetValue(
							"EncodeUnicodeCharacters", exportParams.encodeUnicodeCharacters.ToString()));

					this.exportParams.printOverviewPage = bool.Parse((string)key.GetValue("PrintOverviewPage", exportParams.printOverviewPage.ToString()));
					this.exportParams.createMultiPageTiff = bool.Parse((string)key.GetValue("CreateMultiPageTiff", exportParams.createMultiPageTiff.ToString()));
					} catch {}
					key.Close();
				}	
			}
		}

		/// <summary>
		/// Copies every control into exportParams and returns true. It returns false before Load
		/// has finished or when a numeric box does not hold an integer; in that case the fields
		/// parsed before the bad one are already updated. It always sets aspect to true, so the
		/// aspect branches of the size handlers run whenever their box has focus.
		/// </summary>
		private bool GetValues()
		{
			if (valuesLoaded)
			{
				try
				{
					exportParams.scale = int.Parse(textbox_Scale.Text);
					this.exportParams.absPixelWidth = int.Parse(textbox_fPixelWidth.Text);
					exportParams.absPixelHeight = int.Parse(textbox_fPixelHeight.Text);
					exportParams.absMillimeterWidth = int.Parse(textbox_fMillimeterWidth.Text);
					exportParams.absMillimeterHeight = int.Parse(textbox_fMillimeterHeight.Text);
					exportParams.res = int.Parse(textBoxResolution.Text);
					exportParams.aspect = true;
					exportParams.setScalePercent = this.radioButton_setPercent.Checked;
					exportParams.setAbsPixel = this.radioButton_checkPixel.Checked;
					exportParams.setAbsMillimeter = this.radioButton_checkMillimeter.Checked;
					exportParams.exportCrossReferenceLinks = this.checkBox_crossReferenceLinks.Checked;
					exportParams.transparentBackground = this.checkBox_transparentBackground.Checked;
					exportParams.printGrid = this.checkBox_drawGrid.Checked;
					exportParams.overrideLinkColor = this.checkBoxLinkColor.Checked;
					exportParams.linkColor = this.buttonLinkColor.color;					
					this.exportParams.encodeUnicodeCharacters = this.checkBox_encodeUnicode.Checked;
					exportParams.printOverviewPage = this.checkbox_overviewPage.Checked;
					this.exportParams.createMultiPageTiff = this.checkBox_multiPageTiff.Checked;
					this.onlyCountPrinted = this.checkBox_onlyPrintedPages.Checked;
					return true;
				}
				catch
				{
				}
			}
			return false;
		}

	/// <summary>
	/// ButtonOK carries DialogResult.OK, so the form closes after this handler unless the handler
	/// sets DialogResult to None. Each failure path does that and then shows the invalid-input
	/// message; the valid path returns before the message.
	/// </summary>
	private void DialogOK_Click(object sender, EventArgs e)
		{
			exportParams.format = GetSelectedFormat();
			try
			{
				string ext = Path.GetExtension(exportParams.filename);
				// The extension becomes the lowercase format; for example, plan.abc with PNG
				// selected becomes plan.png.
				ext = "." + exportParams.format.ToLower();
				exportParams.filename = Path.ChangeExtension(exportParams.filename, ext);
			}
			catch { }

			if (GetValues())
			{
				try
				{		
					// Stores the chosen mode in the project, so a later ExportForm_Load on the
					// same project starts in that mode.
					if (this.prj != null)
						this.prj._fc83_ = this.checkBox_exportProject.Checked;

					bool valid = true;
					exportParams.format = GetSelectedFormat();
										
					// if DXF or SVG
					if (radioButton_dxf.Checked || radioButton_svg.Checked)
					{
						// Vector formats are checked only on scale (1 to 1000). Raster formats
						// also need millimetre sizes from 1 to 10000, pixel sizes from 10 to 50000
						// and a resolution from 10 to 2400, with the sizes compared by absolute
						// value.
						if (Math.Abs(exportParams.scale) > 1000 || Math.Abs(exportParams.scale) < 1)
							valid = false;
					}
					else if (
							Math.Abs(exportParams.scale) > 1000 || Math.Abs(exportParams.scale) < 1
							|| Math.Abs(exportParams.absMillimeterWidth) > 10000 || Math.Abs(exportParams.absMillimeterWidth) < 1
							|| Math.Abs(exportParams.absMillimeterHeight) > 10000 || Math.Abs(exportParams.absMillimeterHeight) < 1
							|| Math.Abs(exportParams.absPixelWidth) > 50000 || Math.Abs(exportParams.absPixelWidth) < 10
							|| Math.Abs(exportParams.absPixelHeight) > 50000 || Math.Abs(exportParams.absPixelHeight) < 10
							|| exportParams.res < 10 || exportParams.res > 2400) 
						valid = false;

					// Invalid input keeps the dialog open. On valid input the settings are saved
					// before the resolution is forced to 100 for DXF and SVG, so the registry
					// keeps the user's resolution.
					if (!valid)						
						DialogResult = DialogResult.None;
					else
					{
						// save the options
						SaveSettings();

						// dxf and vector files are always given 100dpi
						if (radioButton_dxf.Checked || radioButton_svg.Checked)
							exportParams.res = 100;
						
						// Returning here skips the error message and lets the dialog close with
						// OK.
						return;
					}
				}				
				catch
				{
					DialogResult = DialogResult.None;
				}
			}
			else
			{
				DialogResult = DialogResult.None;				
			}
			MessageBox.Show(GalriVia.SharedResources.TransProg("~ErrorInvalidInput"), AppName,
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Disposes every cached bitmap and empties both caches. It runs when the caches grow past
		/// 200 entries, when the layer mask changes and when the form closes.
		/// </summary>
		private void ClearPreviewCache()
		{
			try
			{
				foreach(long key in preview_cache.Keys)
				{
					var v = preview_cache[key];
					if (v.bitmap != null)
						v.bitmap.Dispose();
				}
				preview_cache.Clear();
				foreach (string key in preview_cache2.Keys)
				{
					var v = preview_cache2[key];
					if (v.bitmap != null)
						v.bitmap.Dispose();
				}
				preview_cache2.Clear();
			} catch { }
		}

		/// <summary>
		/// Switching mode selects the first circuit if none is selected, and rebuilds the print
		/// collection through the selection handler before the control states and preview are
		/// refreshed. It then derives the file name from the project or the circuit, in the same
		/// way as the constructor.
		/// </summary>
		private void checkBox_exportProject_CheckedChanged(object sender, EventArgs e)
		{
			exportParams.useProjectTree = this.checkBox_exportProject.Checked;

			this.checklist_maincircuits.Enabled = this.checkBox_exportProject.Checked;
			this.buttonSelectAll.Enabled = this.checkBox_exportProject.Checked;
			this.buttonInvertSelection.Enabled = this.checkBox_exportProject.Checked;
			this.checkBox_onlyPrintedPages.Enabled = this.checkBox_exportProject.Checked;

			if (this.checkBox_exportProject.Checked)
			{
				if (this.checklist_maincircuits.SelectedIndex < 0 && this.checklist_maincircuits.Items.Count > 0)
					this.checklist_maincircuits.SelectedIndex = 0;
				this.checklist_maincircuits_SelectedIndexChanged(sender, e);
			}
			
			UpdateControlStates();
			UpdatePreview();

			try 
			{
				exportParams.filename = System.IO.Path.GetFullPath(
					(this.checkBox_exportProject.Checked) ?	prj.file_name : circ.file_name);
				if (defaultPath != null && Directory.Exists(defaultPath))
					exportParams.filename = Path.Combine(defaultPath, Path.GetFileName(exportParams.filename));
			} catch {}
		}

		/// <summary>selection changed -> replace the selected circuits in the internal project print collection</summary>
		private void checklist_maincircuits_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Rebuilds print_collection from the checked items in list order. The current picture
			// is cleared first only when the overview option is enabled and checked.
			try
			{
				if (prj != null)
				{
					this.prj.print_collection.Clear();
					for (int i = 0; i < this.checklist_maincircuits.Items.Count; ++i)
						if (this.checklist_maincircuits.GetItemChecked(i))
							this.prj.print_collection.Add((FTCircuit.CircuitModuleItem)
								this.checklist_maincircuits.Items[i]);

					UpdateControlStates();
					UpdatePreview(this.checkbox_overviewPage.Enabled && this.checkbox_overviewPage.Checked);
				}
			}
			catch {}
		}

		#region SelectAll/InvertSelection
		/// <summary>
		/// Checks every item only when some are unchecked and then rebuilds the print collection;
		/// the state and preview refresh runs either way.
		/// </summary>
		private void buttonSelectAll_Click(object sender, EventArgs e)
		{
			if (this.checklist_maincircuits.CheckedItems.Count < this.checklist_maincircuits.Items.Count)
			{
				for (int i = 0; i < this.checklist_maincircuits.Items.Count; ++i)
					this.checklist_maincircuits.SetItemChecked(i, true);
				checklist_maincircuits_SelectedIndexChanged(sender, e);
			}

			UpdateControlStates();
			UpdatePreview(true);
		}

		/// <summary>
		/// Toggles each item's check and then rebuilds the print collection from the result.
		/// </summary>
		private void buttonInvertSelection_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < this.checklist_maincircuits.Items.Count; ++i)
				this.checklist_maincircuits.SetItemChecked(i, !this.checklist_maincircuits.GetItemChecked(i));
			checklist_maincircuits_SelectedIndexChanged(sender, e);
			UpdateControlStates();
			UpdatePreview(true);
		}
		#endregion

		/// <summary>
		/// Tests membership by circuit reference. The first match returns true, and an error during
		/// the scan returns false.
		/// </summary>
		private bool IsInPrintCollection(List<FTCircuit.CircuitModuleItem> print_collection, FTCircuit circ, long circuit_box_id)
		{
			try
			{
				foreach (FTCircuit.CircuitModuleItem cur in print_collection)
					if (cur.circ == circ)
						return true;
			}
			catch { }
			return false;
		}

		/// <summary>
		/// Shared by every format button, and fires both for the button being unchecked and for the
		/// one being checked. For WMF, JPG, DXF, GIF, PDF and SVG the colour depth is fixed: GIF
		/// gets index 2 (8 bit) and the others index 0 (24 bit). The combo box handler copies that
		/// choice into exportParams.colorDepth.
		/// </summary>
		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButton_wmf.Checked || this.radioButton_jpg.Checked
				|| this.radioButton_dxf.Checked || this.radioButton_gif.Checked
				|| this.radioButton_pdf.Checked 
				|| this.radioButton_svg.Checked)
			{
				this.combobox_colorDepth.Enabled = false;
				if (this.radioButton_gif.Checked)
					this.combobox_colorDepth.SelectedIndex = 2;
				else
					this.combobox_colorDepth.SelectedIndex = 0;
			}
			else
			{
				this.combobox_colorDepth.Enabled = true;
			}

			// no resolution (dpi) for vector formats
			this.textBoxResolution.Enabled = !(this.radioButton_dxf.Checked || this.radioButton_svg.Checked);

			// Unicode encoding is offered for DXF only.
			this.checkBox_encodeUnicode.Enabled = this.radioButton_dxf.Checked;

			// tiff
			this.checkBox_multiPageTiff.Enabled = this.radioButton_tif.Checked && this.checkBox_exportProject.Checked;
			UpdateControlStates();
		}

		private void textBox_fPixelWidth_TextChanged(object sender, EventArgs e)
		{
			if (GetValues())
			{
				exportParams.absPixelHeight = (int)(exportParams.absPixelWidth * exportParams.referenceHeight / exportParams.referenceWidth + 0.5);
				textbox_fPixelHeight.Text = exportParams.absPixelHeight.ToString();
				exportParams.absMillimeterHeight = (int)(exportParams.absMillimeterWidth * exportParams.referenceHeight / exportParams.referenceWidth + 0.5);
				textbox_fMillimeterHeight.Text = exportParams.absMillimeterHeight.ToString();
			}
		}

		/// <summary>
		/// In percent mode, derives the pixel and millimetre sizes from the scale. With scale 100,
		/// res 100 and reference width 500, the pixel width is 100 × 100 × 500 / 10000 = 500 and
		/// the millimetre width is 100 × 25.4 × 500 / 10000 = 127. The boxes written here fire
		/// their own handlers, which return at once because their mode is not selected.
		/// </summary>
		private void textbox_Scale_TextChanged(object sender, EventArgs e)
		{
			if (radioButton_setPercent.Checked && GetValues())
			{
				exportParams.absPixelWidth = (int)(exportParams.scale * exportParams.res * exportParams.referenceWidth / 10000 + 0.5);
				textbox_fPixelWidth.Text = exportParams.absPixelWidth.ToString();
				exportParams.absMillimeterWidth = (int)(exportParams.scale * 25.4 * exportParams.referenceWidth / 10000.0 + 0.5);
				textbox_fMillimeterWidth.Text = exportParams.absMillimeterWidth.ToString();

				exportParams.absPixelHeight = (int)(exportParams.scale * exportParams.res * exportParams.referenceHeight / 10000 + 0.5);
				textbox_fPixelHeight.Text = exportParams.absPixelHeight.ToString();
				exportParams.absMillimeterHeight = (int)(exportParams.scale * 25.4 * exportParams.referenceHeight / 10000.0 + 0.5);
				textbox_fMillimeterHeight.Text = exportParams.absMillimeterHeight.ToString();
			}
		}

		/// <summary>
		/// In pixel mode, after a width edit, the height follows only while the width box has
		/// focus, so writes from other handlers do not cascade. For example, 800 pixels wide with a
		/// 500 x 400 reference gives a height of 800 × 400 / 500 = 640. Scale and millimetres are
		/// derived back: 500 pixels at 100 dpi with reference width 500 give scale 500 × 10000 /
		/// 100 / 500 = 100 and 500 × 25.4 / 100 = 127 mm.
		/// </summary>
		private void textBox_fPixelPerWidth_TextChanged(object sender, EventArgs e)
		{
			if (radioButton_checkPixel.Checked && GetValues())
			{
				if (exportParams.aspect && textbox_fPixelWidth.Focused)
				{
					exportParams.absPixelHeight = (int)(exportParams.absPixelWidth * exportParams.referenceHeight / exportParams.referenceWidth + 0.5);
					textbox_fPixelHeight.Text = exportParams.absPixelHeight.ToString();
				}
				exportParams.scale = (int)(exportParams.absPixelWidth * 10000 / exportParams.res / exportParams.referenceWidth + 0.5);
				textbox_Scale.Text = exportParams.scale.ToString();
				exportParams.absMillimeterWidth = (int)(exportParams.absPixelWidth * 25.4 / exportParams.res + 0.5);
				textbox_fMillimeterWidth.Text = exportParams.absMillimeterWidth.ToString();
			}
		}

		/// <summary>
		/// In pixel mode, after a height edit, the width follows only while this box has focus.
		/// Only the millimetre height is recomputed; the scale is left as it is.
		/// </summary>
		private void textbox_fPixelHeight_TextChanged(object sender, EventArgs e)
		{
			if (radioButton_checkPixel.Checked && GetValues())
			{
				if (exportParams.aspect && textbox_fPixelHeight.Focused)
				{
					exportParams.absPixelWidth = (int)(
								exportParams.absPixelHeight * exportParams.referenceWidth / exportParams.referenceHeight + 0.5);
					textbox_fPixelWidth.Text = exportParams.absPixelWidth.ToString();
				}
				exportParams.absMillimeterHeight = (int)(exportParams.absPixelHeight * 25.4 / exportParams.res + 0.5);
				textbox_fMillimeterHeight.Text = exportParams.absMillimeterHeight.ToString();
			}
		}

		/// <summary>
		/// In millimetre mode, after a width edit, the height follows only while this box has
		/// focus. For example, 127 mm at 100 dpi gives 127 × 100 / 25.4 = 500 pixels and, with
		/// reference width 500, scale 127 × 10000 / 25.4 / 500 = 100.
		/// </summary>
		private void textbox_fMillimeterWidth_TextChanged(object sender, EventArgs e)
		{
			if (radioButton_checkMillimeter.Checked && GetValues())
			{
				if (exportParams.aspect && textbox_fMillimeterWidth.Focused)
				{
					exportParams.absMillimeterHeight = (int)(exportParams.absMillimeterWidth * exportParams.referenceHeight / exportParams.referenceWidth + 0.5);
					textbox_fMillimeterHeight.Text = exportParams.absMillimeterHeight.ToString();
				}
				exportParams.scale = (int)(
								exportParams.absMillimeterWidth * 10000 / 25.4 / exportParams.referenceWidth + 0.5);
				textbox_Scale.Text = exportParams.scale.ToString();
				exportParams.absPixelWidth = (int)(exportParams.absMillimeterWidth * exportParams.res / 25.4 + 0.5);
				textbox_fPixelWidth.Text = exportParams.absPixelWidth.ToString();
			}
		}

		/// <summary>
		/// In millimetre mode, after a height edit, the width follows only while this box has
		/// focus, and the pixel height is derived from the resolution.
		/// </summary>
		private void textbox_fMillimeterHeight_TextChanged(object sender, EventArgs e)
		{
			if (radioButton_checkMillimeter.Checked && GetValues())
			{
				if (exportParams.aspect && textbox_fMillimeterHeight.Focused)
				{
					exportParams.absMillimeterWidth = (int)(exportParams.absMillimeterHeight * exportParams.referenceWidth / exportParams.referenceHeight + 0.5);
					textbox_fMillimeterWidth.Text = exportParams.absMillimeterWidth.ToString();
				}
				exportParams.absPixelHeight = (int)(
								exportParams.absMillimeterHeight * exportParams.res / 25.4 + 0.5);
				textbox_fPixelHeight.Text = exportParams.absPixelHeight.ToString();
			}
		}

		/// <summary>
		/// Runs only while the user types in the resolution box, and skips a resolution of 0, which
		/// would divide by zero in the pixel branch. The selected mode decides which size stays
		/// fixed. Pixel mode keeps pixels and recomputes scale and millimetres, percent mode keeps
		/// the scale and recomputes pixels, and millimetre mode keeps millimetres and recomputes
		/// pixels; for example, 127 mm at 200 dpi gives 1000 pixels.
		/// </summary>
		private void textBox_Resolution_TextChanged(object sender, EventArgs e)
		{
			if (textBoxResolution.Focused && GetValues() && exportParams.res != 0)
			{
				if (exportParams.setAbsPixel)
				{
					exportParams.scale = (int)(exportParams.absPixelWidth * 10000 / exportParams.res / exportParams.referenceWidth + 0.5);
					textbox_Scale.Text = exportParams.scale.ToString();
					exportParams.absMillimeterWidth = (int)(exportParams.absPixelWidth * 25.4 / exportParams.res + 0.5);
					textbox_fMillimeterWidth.Text = exportParams.absMillimeterWidth.ToString();
					exportParams.absMillimeterHeight = (int)(exportParams.absPixelHeight * 25.4 / exportParams.res + 0.5);
					textbox_fMillimeterHeight.Text = exportParams.absMillimeterHeight.ToString();
				}
				else if (exportParams.setScalePercent)
				{
					exportParams.absPixelWidth = (int)(exportParams.scale * exportParams.res * exportParams.referenceWidth / 10000 + 0.5);
					textbox_fPixelWidth.Text = exportParams.absPixelWidth.ToString();
					exportParams.absPixelHeight = (int)(exportParams.scale * exportParams.res * exportParams.referenceHeight / 10000 + 0.5);
					textbox_fPixelHeight.Text = exportParams.absPixelHeight.ToString();
				}
				else 
				{
					exportParams.absPixelWidth = (int)(exportParams.absMillimeterWidth * exportParams.res / 25.4 + 0.5);
					textbox_fPixelWidth.Text = exportParams.absPixelWidth.ToString();
					exportParams.absPixelHeight = (int)(exportParams.absMillimeterHeight * exportParams.res / 25.4 + 0.5);
					textbox_fPixelHeight.Text = exportParams.absPixelHeight.ToString();
				}
			}
		}

		/// <summary>
		/// Maps the list index to a bit depth, the inverse of the thresholds in ExportForm_Load.
		/// Index -1 leaves colorDepth unchanged.
		/// </summary>
		private void combobox_colorDepth_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.combobox_colorDepth.SelectedIndex == 0)
				exportParams.colorDepth = 24;
			else if (this.combobox_colorDepth.SelectedIndex == 1)
				exportParams.colorDepth = 16;
			else if (this.combobox_colorDepth.SelectedIndex == 2)
				exportParams.colorDepth = 8;
			else if (this.combobox_colorDepth.SelectedIndex == 3)
				exportParams.colorDepth = 4;
			else if (this.combobox_colorDepth.SelectedIndex == 4)
				exportParams.colorDepth = 1;
		}
		/// <summary>
		/// Shared by the three sizing radio buttons; it enables only the text boxes of the chosen
		/// sizing mode.
		/// </summary>
		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButton_setPercent.Checked)
			{
				textbox_fPixelHeight.Enabled = textbox_fPixelWidth.Enabled = textbox_fMillimeterHeight.Enabled = textbox_fMillimeterWidth.Enabled = false;
				textbox_Scale.Enabled = true;
			}
			else if (radioButton_checkPixel.Checked)
			{
				textbox_Scale.Enabled = textbox_fMillimeterHeight.Enabled = textbox_fMillimeterWidth.Enabled = false;
				textbox_fPixelHeight.Enabled = textbox_fPixelWidth.Enabled = true;
			}
			else if (radioButton_checkMillimeter.Checked)
			{
				textbox_Scale.Enabled = textbox_fPixelHeight.Enabled = textbox_fPixelWidth.Enabled = false;
				textbox_fMillimeterHeight.Enabled = textbox_fMillimeterWidth.Enabled = true;
			}
		}


		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			SharedResources.OpenHelp(this, "dialog-export-circ");
		}

		/// <summary>
		/// Cancels the built-in help handling and opens the dialog's help topic instead.
		/// </summary>
		private void helpRequestedEventHandler(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}

		/// <summary>
		/// After closing, the worker reference is dropped so that any later UpdatePreview call
		/// returns at once, and all cached bitmaps are disposed.
		/// </summary>
		private void PrintForm_Closed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			try
			{
				this.previewWorker = null;
				this.ClearPreviewCache();
			} catch {}
		}

		/// <summary>
		/// The link colour controls are usable only while cross-reference links are on, and the
		/// colour button also needs the override box.
		/// </summary>
		private void checkBox_crossReferenceLinks_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox_crossReferenceLinks.Checked)
			{
				this.checkBoxLinkColor.Enabled = true;
				this.buttonLinkColor.Enabled = this.checkBoxLinkColor.Checked;
			}
			else
				this.checkBoxLinkColor.Enabled = this.buttonLinkColor.Enabled = false;
		}

		private void checkBoxLinkColor_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonLinkColor.Enabled = this.checkBoxLinkColor.Checked;
		}

		/// <summary>select layers button -> show dialog to set layer visibilities</summary>
		private void buttonSelectLayers_Click(object sender, EventArgs e)
		{
			try
			{
				// Layers are collected again so that the dialog reflects the current circuits and
				// mask; a null result means collection failed, and no dialog is shown.
				LayerSelectionDialog.LayerEntry[] layers = CollectLayers();
				if (layers != null)
				{
					LayerSelectionDialog dialog = new LayerSelectionDialog(layers);
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						// _fcdc_ on the dialog clears the shared mask; otherwise a new mask takes
						// each entry's active flag by index. The mask is a static of
						// SharedResources, so it outlives this form. The caches are cleared
						// because their bitmaps were drawn with the old visibility.
						if (dialog._fcdc_)
							SharedResources._f3391_ = null;
						else {
							SharedResources._f3391_ = new bool[256];
							for (int i = 0; i < layers.Length; ++i)
								SharedResources._f3391_[i] = layers[i].active;
						}
						CollectLayers();
						ClearPreviewCache();
						UpdatePreview();
					}
				}

			}
			catch { }
		}

	/// <summary>
	/// Builds 256 layer entries from the circuits that would be exported: the print collection in
	/// project mode, otherwise the single circuit. Without a shared mask, an entry is active when
	/// the layer is missing or visible in any of those circuits; with a mask, the mask decides.
	/// Each name is the index followed by that layer's distinct descriptions, for example "3 A, B".
	/// Returns null on any error.
	/// </summary>
	private LayerSelectionDialog.LayerEntry[] CollectLayers()
	{
		try
		{
			LayerSelectionDialog.LayerEntry[] _layers = new LayerSelectionDialog.LayerEntry[256];
			List<FTCircuit> _circs = new List<FTCircuit>();
			Dictionary<string, bool>[] _descriptions = new Dictionary<string, bool>[256];

			if (checkBox_exportProject.Checked && prj != null && prj.circuit_tree != null)
			{
		if (prj.print_collection != null)
				foreach (FTCircuit.CircuitModuleItem cur in prj.print_collection)
					_circs.Add(cur.circ);
			}
			else
				_circs.Add(circ);

			foreach (FTCircuit _circ in _circs)
	{
		// collect the state and descriptions of all layers
		for (int i = 0; i < _circ.DrawingLayers.Layers.Length; ++i)
		{
			if (_descriptions[i] == null)
			_descriptions[i] = new Dictionary<string, bool>();
			FTCircuit.DrawingLayer _layer = _circ.DrawingLayers.Layers[i];
			if (SharedResources._f3391_ == null) {
			if (_layer == null)
			_layers[i].active = true;
		} else
		_layers[i].active = SharedResources._f3391_[i];

			if (_layer != null) {
			if (!string.IsNullOrEmpty(_layer.description))
			{
		// add all available descriptions
		string description = _layer.description;

		if (description.StartsWith("~")) // translated string from language resource files
		description = SharedResources.TransProg(description);

		if (!_descriptions[i].ContainsKey(description))
		_descriptions[i].Add(description, true);
		}

			if (SharedResources._f3391_ == null && _layer.visible)
			_layers[i].active = true;
	}
		}
	}

		// Counts inactive entries for the label below.
		int no_of_hidden_layers = 0;
		for (int i = 0; i < _layers.Length; ++i)
{
			if (!_layers[i].active) ++no_of_hidden_layers;

			_layers[i].name = i.ToString();
			if (_descriptions[i] != null && _descriptions[i].Count > 0)
{
			string[] _descs = new string[_descriptions[i].Count];
			_descriptions[i].Keys.CopyTo(_descs, 0);
			_layers[i].name += " " + string.Join(", ", _descs);
		}
		}
			
			// The hidden-layer label shows only when some, but not all, layers are hidden. "#" in
			// the translated text is replaced by the count, for example 5.
			if (no_of_hidden_layers < 1 || no_of_hidden_layers == _layers.Length)
			label_NoOfHiddenLayers.Visible = false; else
{
			this.label_NoOfHiddenLayers.Text = "(" + SharedResources.TransProg(
			"~NoOfHiddenLayers").Replace("#", no_of_hidden_layers.ToString()) + ")";
			this.label_NoOfHiddenLayers.Visible = true;
		}

			return _layers;
		}
		catch { }
		return null;
	}

		/// <summary>
		/// Re-renders at the new picture size without blanking the current image; a cached bitmap
		/// is reused when it is at most 8 pixels smaller.
		/// </summary>
		private void ExportForm_Resize(object sender, EventArgs e)
		{
			UpdatePreview(false);
		}

		private void checkbox_overviewPage_CheckedChanged(object sender, EventArgs e)
		{
			UpdatePreview();
		}
		
		/// <summary>
		/// UpdateControlStates can switch the overview option on or off, so the preview follows its
		/// enabled state as well as its check.
		/// </summary>
		private void checkbox_overviewPage_EnabledChanged(object sender, EventArgs e)
		{
			UpdatePreview();
		}
		private void checklist_maincircuits_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {}

		/// <summary>
		/// Refreshes the preview after a key press in the list, clearing the picture only when the
		/// overview is shown.
		/// </summary>
		private void checklist_maincircuits_KeyPress(object sender, KeyPressEventArgs e)
		{
			UpdatePreview(
				this.checkbox_overviewPage.Enabled &&
				this.checkbox_overviewPage.Checked);
		}

		/// <summary>
		/// Asks a running render to stop before the form closes.
		/// </summary>
		private void ExportForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.previewWorker != null && this.previewWorker.IsBusy)
				this.previewWorker.CancelAsync();
		}	
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			
			base.Dispose( disposing );
		}
		/// <summary>
		/// Creates and lays out the controls and wires the event handlers. Texts starting with "~"
		/// are translated afterwards by the constructor's TranslateControls call.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox_Scale = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textbox_fPixelHeight = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textbox_fPixelWidth = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.radioButton_checkPixel = new System.Windows.Forms.RadioButton();
			this.label9 = new System.Windows.Forms.Label();
			this.textbox_fMillimeterHeight = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.textbox_fMillimeterWidth = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.radioButton_checkMillimeter = new System.Windows.Forms.RadioButton();
			this.radioButton_setPercent = new System.Windows.Forms.RadioButton();
			this.label_resolution01 = new System.Windows.Forms.Label();
			this.textbox_Scale = new System.Windows.Forms.TextBox();
			this.label_percent = new System.Windows.Forms.Label();
			this.checkbox_overviewPage = new System.Windows.Forms.CheckBox();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.groupBox_ImageProperties = new System.Windows.Forms.GroupBox();
			this.checkBox_multiPageTiff = new System.Windows.Forms.CheckBox();
			this.checkBox_drawGrid = new System.Windows.Forms.CheckBox();
			this.checkBox_transparentBackground = new System.Windows.Forms.CheckBox();
			this.combobox_colorDepth = new System.Windows.Forms.ComboBox();
			this.label_imageResolution = new System.Windows.Forms.Label();
			this.label_colorDepth = new System.Windows.Forms.Label();
			this.textBoxResolution = new System.Windows.Forms.TextBox();
			this.label_resolution = new System.Windows.Forms.Label();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.groupBox_FileFormat = new System.Windows.Forms.GroupBox();
			this.radioButton_svg = new System.Windows.Forms.RadioButton();
			this.radioButton_pdf = new System.Windows.Forms.RadioButton();
			this.radioButton_wmf = new System.Windows.Forms.RadioButton();
			this.radioButton_jpg = new System.Windows.Forms.RadioButton();
			this.radioButton_tif = new System.Windows.Forms.RadioButton();
			this.radioButton_png = new System.Windows.Forms.RadioButton();
			this.radioButton_gif = new System.Windows.Forms.RadioButton();
			this.radioButton_bmp = new System.Windows.Forms.RadioButton();
			this.radioButton_dxf = new System.Windows.Forms.RadioButton();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.checkBox_exportProject = new System.Windows.Forms.CheckBox();
			this.groupBox_ExportOptions = new System.Windows.Forms.GroupBox();
			this.checkBox_onlyPrintedPages = new System.Windows.Forms.CheckBox();
			this.buttonInvertSelection = new System.Windows.Forms.Button();
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.checklist_maincircuits = new System.Windows.Forms.CheckedListBox();
			this.pictureBox_resultingImage = new System.Windows.Forms.PictureBox();
			this.groupBox_ImagePreview = new System.Windows.Forms.GroupBox();
			this.checkBox_crossReferenceLinks = new System.Windows.Forms.CheckBox();
			this.groupBox_PdfLinkOptions = new System.Windows.Forms.GroupBox();
			this.checkBoxLinkColor = new System.Windows.Forms.CheckBox();
			this.buttonLinkColor = new LineCtrls.ColorControl();
			this.checkBox_encodeUnicode = new System.Windows.Forms.CheckBox();
			this.label_NoOfHiddenLayers = new System.Windows.Forms.Label();
			this.buttonSelectLayers = new System.Windows.Forms.Button();
			this.groupBox_Scale.SuspendLayout();
			this.groupBox_ImageProperties.SuspendLayout();
			this.groupBox_FileFormat.SuspendLayout();
			this.groupBox_ExportOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_resultingImage)).BeginInit();
			this.groupBox_ImagePreview.SuspendLayout();
			this.groupBox_PdfLinkOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox_Scale
			// 
			this.groupBox_Scale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox_Scale.Controls.Add(this.label5);
			this.groupBox_Scale.Controls.Add(this.textbox_fPixelHeight);
			this.groupBox_Scale.Controls.Add(this.label4);
			this.groupBox_Scale.Controls.Add(this.label1);
			this.groupBox_Scale.Controls.Add(this.textbox_fPixelWidth);
			this.groupBox_Scale.Controls.Add(this.label2);
			this.groupBox_Scale.Controls.Add(this.radioButton_checkPixel);
			this.groupBox_Scale.Controls.Add(this.label9);
			this.groupBox_Scale.Controls.Add(this.textbox_fMillimeterHeight);
			this.groupBox_Scale.Controls.Add(this.label10);
			this.groupBox_Scale.Controls.Add(this.label8);
			this.groupBox_Scale.Controls.Add(this.textbox_fMillimeterWidth);
			this.groupBox_Scale.Controls.Add(this.label11);
			this.groupBox_Scale.Controls.Add(this.radioButton_checkMillimeter);
			this.groupBox_Scale.Controls.Add(this.radioButton_setPercent);
			this.groupBox_Scale.Controls.Add(this.label_resolution01);
			this.groupBox_Scale.Controls.Add(this.textbox_Scale);
			this.groupBox_Scale.Controls.Add(this.label_percent);
			this.groupBox_Scale.Location = new System.Drawing.Point(333, 353);
			this.groupBox_Scale.Name = "groupBox_Scale";
			this.groupBox_Scale.Size = new System.Drawing.Size(323, 238);
			this.groupBox_Scale.TabIndex = 1;
			this.groupBox_Scale.TabStop = false;
			this.groupBox_Scale.Text = "~TitleTargetSize";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(44, 206);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(110, 13);
			this.label5.TabIndex = 15;
			this.label5.Text = "~LabelDrawingHeight";
			// 
			// textbox_fPixelHeight
			// 
			this.textbox_fPixelHeight.Location = new System.Drawing.Point(139, 203);
			this.textbox_fPixelHeight.Name = "textbox_fPixelHeight";
			this.textbox_fPixelHeight.Size = new System.Drawing.Size(51, 20);
			this.textbox_fPixelHeight.TabIndex = 16;
			this.textbox_fPixelHeight.TextChanged += new System.EventHandler(this.textbox_fPixelHeight_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(196, 206);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(65, 13);
			this.label4.TabIndex = 17;
			this.label4.Text = "~ImagePixel";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(44, 181);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(107, 13);
			this.label1.TabIndex = 12;
			this.label1.Text = "~LabelDrawingWidth";
			// 
			// textbox_fPixelWidth
			// 
			this.textbox_fPixelWidth.Location = new System.Drawing.Point(139, 178);
			this.textbox_fPixelWidth.Name = "textbox_fPixelWidth";
			this.textbox_fPixelWidth.Size = new System.Drawing.Size(51, 20);
			this.textbox_fPixelWidth.TabIndex = 13;
			this.textbox_fPixelWidth.TextChanged += new System.EventHandler(this.textBox_fPixelPerWidth_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(196, 181);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 13);
			this.label2.TabIndex = 14;
			this.label2.Text = "~ImagePixel";
			// 
			// radioButton_checkPixel
			// 
			this.radioButton_checkPixel.AutoSize = true;
			this.radioButton_checkPixel.Location = new System.Drawing.Point(28, 155);
			this.radioButton_checkPixel.Name = "radioButton_checkPixel";
			this.radioButton_checkPixel.Size = new System.Drawing.Size(93, 17);
			this.radioButton_checkPixel.TabIndex = 11;
			this.radioButton_checkPixel.TabStop = true;
			this.radioButton_checkPixel.Text = "~AbsoluteSize";
			this.radioButton_checkPixel.UseVisualStyleBackColor = true;
			this.radioButton_checkPixel.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(42, 129);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(110, 13);
			this.label9.TabIndex = 8;
			this.label9.Text = "~LabelDrawingHeight";
			// 
			// textbox_fMillimeterHeight
			// 
			this.textbox_fMillimeterHeight.Location = new System.Drawing.Point(137, 126);
			this.textbox_fMillimeterHeight.Name = "textbox_fMillimeterHeight";
			this.textbox_fMillimeterHeight.Size = new System.Drawing.Size(51, 20);
			this.textbox_fMillimeterHeight.TabIndex = 9;
			this.textbox_fMillimeterHeight.TextChanged += new System.EventHandler(this.textbox_fMillimeterHeight_TextChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(194, 129);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(23, 13);
			this.label10.TabIndex = 10;
			this.label10.Text = "mm";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(42, 104);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(107, 13);
			this.label8.TabIndex = 5;
			this.label8.Text = "~LabelDrawingWidth";
			// 
			// textbox_fMillimeterWidth
			// 
			this.textbox_fMillimeterWidth.Location = new System.Drawing.Point(137, 101);
			this.textbox_fMillimeterWidth.Name = "textbox_fMillimeterWidth";
			this.textbox_fMillimeterWidth.Size = new System.Drawing.Size(51, 20);
			this.textbox_fMillimeterWidth.TabIndex = 6;
			this.textbox_fMillimeterWidth.TextChanged += new System.EventHandler(this.textbox_fMillimeterWidth_TextChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(194, 104);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(23, 13);
			this.label11.TabIndex = 7;
			this.label11.Text = "mm";
			// 
			// radioButton_checkMillimeter
			// 
			this.radioButton_checkMillimeter.AutoSize = true;
			this.radioButton_checkMillimeter.Location = new System.Drawing.Point(26, 78);
			this.radioButton_checkMillimeter.Name = "radioButton_checkMillimeter";
			this.radioButton_checkMillimeter.Size = new System.Drawing.Size(93, 17);
			this.radioButton_checkMillimeter.TabIndex = 4;
			this.radioButton_checkMillimeter.TabStop = true;
			this.radioButton_checkMillimeter.Text = "~AbsoluteSize";
			this.radioButton_checkMillimeter.UseVisualStyleBackColor = true;
			this.radioButton_checkMillimeter.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// radioButton_setPercent
			// 
			this.radioButton_setPercent.AutoSize = true;
			this.radioButton_setPercent.Location = new System.Drawing.Point(26, 27);
			this.radioButton_setPercent.Name = "radioButton_setPercent";
			this.radioButton_setPercent.Size = new System.Drawing.Size(96, 17);
			this.radioButton_setPercent.TabIndex = 0;
			this.radioButton_setPercent.TabStop = true;
			this.radioButton_setPercent.Text = "~PercentScale";
			this.radioButton_setPercent.UseVisualStyleBackColor = true;
			this.radioButton_setPercent.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// label_resolution01
			// 
			this.label_resolution01.AutoSize = true;
			this.label_resolution01.Location = new System.Drawing.Point(42, 53);
			this.label_resolution01.Name = "label_resolution01";
			this.label_resolution01.Size = new System.Drawing.Size(67, 13);
			this.label_resolution01.TabIndex = 1;
			this.label_resolution01.Text = "~LabelScale";
			// 
			// textbox_Scale
			// 
			this.textbox_Scale.Location = new System.Drawing.Point(137, 50);
			this.textbox_Scale.Name = "textbox_Scale";
			this.textbox_Scale.Size = new System.Drawing.Size(51, 20);
			this.textbox_Scale.TabIndex = 2;
			this.textbox_Scale.TextChanged += new System.EventHandler(this.textbox_Scale_TextChanged);
			// 
			// label_percent
			// 
			this.label_percent.AutoSize = true;
			this.label_percent.Location = new System.Drawing.Point(194, 53);
			this.label_percent.Name = "label_percent";
			this.label_percent.Size = new System.Drawing.Size(15, 13);
			this.label_percent.TabIndex = 3;
			this.label_percent.Text = "%";
			// 
			// checkbox_overviewPage
			// 
			this.checkbox_overviewPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkbox_overviewPage.AutoSize = true;
			this.checkbox_overviewPage.Location = new System.Drawing.Point(6, 283);
			this.checkbox_overviewPage.Name = "checkbox_overviewPage";
			this.checkbox_overviewPage.Size = new System.Drawing.Size(155, 17);
			this.checkbox_overviewPage.TabIndex = 18;
			this.checkbox_overviewPage.Text = "~OptionPrintOverviewPage";
			this.checkbox_overviewPage.UseVisualStyleBackColor = true;
			this.checkbox_overviewPage.CheckedChanged += new System.EventHandler(this.checkbox_overviewPage_CheckedChanged);
			this.checkbox_overviewPage.EnabledChanged += new System.EventHandler(this.checkbox_overviewPage_EnabledChanged);
			// 
			// groupBox_ImageProperties
			// 
			this.groupBox_ImageProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox_ImageProperties.Controls.Add(this.checkBox_multiPageTiff);
			this.groupBox_ImageProperties.Controls.Add(this.checkBox_drawGrid);
			this.groupBox_ImageProperties.Controls.Add(this.checkBox_transparentBackground);
			this.groupBox_ImageProperties.Controls.Add(this.combobox_colorDepth);
			this.groupBox_ImageProperties.Controls.Add(this.label_imageResolution);
			this.groupBox_ImageProperties.Controls.Add(this.label_colorDepth);
			this.groupBox_ImageProperties.Controls.Add(this.textBoxResolution);
			this.groupBox_ImageProperties.Controls.Add(this.label_resolution);
			this.groupBox_ImageProperties.Location = new System.Drawing.Point(12, 384);
			this.groupBox_ImageProperties.Name = "groupBox_ImageProperties";
			this.groupBox_ImageProperties.Size = new System.Drawing.Size(311, 141);
			this.groupBox_ImageProperties.TabIndex = 2;
			this.groupBox_ImageProperties.TabStop = false;
			this.groupBox_ImageProperties.Text = "~LabelImageProperties";
			// 
			// checkBox_multiPageTiff
			// 
			this.checkBox_multiPageTiff.AutoSize = true;
			this.checkBox_multiPageTiff.Location = new System.Drawing.Point(13, 117);
			this.checkBox_multiPageTiff.Name = "checkBox_multiPageTiff";
			this.checkBox_multiPageTiff.Size = new System.Drawing.Size(157, 17);
			this.checkBox_multiPageTiff.TabIndex = 7;
			this.checkBox_multiPageTiff.Text = "~OptionCreateMultiPageTiff";
			this.checkBox_multiPageTiff.UseVisualStyleBackColor = true;
			// 
			// checkBox_drawGrid
			// 
			this.checkBox_drawGrid.AutoSize = true;
			this.checkBox_drawGrid.Location = new System.Drawing.Point(13, 94);
			this.checkBox_drawGrid.Name = "checkBox_drawGrid";
			this.checkBox_drawGrid.Size = new System.Drawing.Size(108, 17);
			this.checkBox_drawGrid.TabIndex = 6;
			this.checkBox_drawGrid.Text = "~OptionDrawGrid";
			this.checkBox_drawGrid.UseVisualStyleBackColor = true;
			// 
			// checkBox_transparentBackground
			// 
			this.checkBox_transparentBackground.AutoSize = true;
			this.checkBox_transparentBackground.Location = new System.Drawing.Point(13, 71);
			this.checkBox_transparentBackground.Name = "checkBox_transparentBackground";
			this.checkBox_transparentBackground.Size = new System.Drawing.Size(179, 17);
			this.checkBox_transparentBackground.TabIndex = 5;
			this.checkBox_transparentBackground.Text = "~OptionTransparentBackground";
			this.checkBox_transparentBackground.UseVisualStyleBackColor = true;
			// 
			// combobox_colorDepth
			// 
			this.combobox_colorDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combobox_colorDepth.FormattingEnabled = true;
			this.combobox_colorDepth.Items.AddRange(new object[] {
            "24 bit",
            "16 bit",
            "8 bit",
            "4 bit",
            "1 bit"});
			this.combobox_colorDepth.Location = new System.Drawing.Point(159, 44);
			this.combobox_colorDepth.Name = "combobox_colorDepth";
			this.combobox_colorDepth.Size = new System.Drawing.Size(78, 21);
			this.combobox_colorDepth.TabIndex = 4;
			this.combobox_colorDepth.SelectedIndexChanged += new System.EventHandler(this.combobox_colorDepth_SelectedIndexChanged);
			// 
			// label_imageResolution
			// 
			this.label_imageResolution.AutoSize = true;
			this.label_imageResolution.Location = new System.Drawing.Point(10, 21);
			this.label_imageResolution.Name = "label_imageResolution";
			this.label_imageResolution.Size = new System.Drawing.Size(135, 13);
			this.label_imageResolution.TabIndex = 0;
			this.label_imageResolution.Text = "~LabelImageResolutionDpi";
			// 
			// label_colorDepth
			// 
			this.label_colorDepth.AutoSize = true;
			this.label_colorDepth.Location = new System.Drawing.Point(10, 47);
			this.label_colorDepth.Name = "label_colorDepth";
			this.label_colorDepth.Size = new System.Drawing.Size(93, 13);
			this.label_colorDepth.TabIndex = 3;
			this.label_colorDepth.Text = "~LabelColorDepth";
			// 
			// textBoxResolution
			// 
			this.textBoxResolution.Location = new System.Drawing.Point(159, 18);
			this.textBoxResolution.Name = "textBoxResolution";
			this.textBoxResolution.Size = new System.Drawing.Size(51, 20);
			this.textBoxResolution.TabIndex = 1;
			this.textBoxResolution.TextChanged += new System.EventHandler(this.textBox_Resolution_TextChanged);
			// 
			// label_resolution
			// 
			this.label_resolution.AutoSize = true;
			this.label_resolution.Location = new System.Drawing.Point(216, 21);
			this.label_resolution.Name = "label_resolution";
			this.label_resolution.Size = new System.Drawing.Size(21, 13);
			this.label_resolution.TabIndex = 2;
			this.label_resolution.Text = "dpi";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "*.*";
			this.saveFileDialog1.FileName = "*.*";
			this.saveFileDialog1.Filter = "All Files|*.*";
			// 
			// groupBox_FileFormat
			// 
			this.groupBox_FileFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox_FileFormat.Controls.Add(this.radioButton_svg);
			this.groupBox_FileFormat.Controls.Add(this.radioButton_pdf);
			this.groupBox_FileFormat.Controls.Add(this.radioButton_wmf);
			this.groupBox_FileFormat.Controls.Add(this.radioButton_jpg);
			this.groupBox_FileFormat.Controls.Add(this.radioButton_tif);
			this.groupBox_FileFormat.Controls.Add(this.radioButton_png);
			this.groupBox_FileFormat.Controls.Add(this.radioButton_gif);
			this.groupBox_FileFormat.Controls.Add(this.radioButton_bmp);
			this.groupBox_FileFormat.Controls.Add(this.radioButton_dxf);
			this.groupBox_FileFormat.Location = new System.Drawing.Point(12, 272);
			this.groupBox_FileFormat.Name = "groupBox_FileFormat";
			this.groupBox_FileFormat.Size = new System.Drawing.Size(311, 106);
			this.groupBox_FileFormat.TabIndex = 0;
			this.groupBox_FileFormat.TabStop = false;
			this.groupBox_FileFormat.Text = "~TileExportFileFormat";
			// 
			// radioButton_svg
			// 
			this.radioButton_svg.AutoSize = true;
			this.radioButton_svg.Location = new System.Drawing.Point(219, 79);
			this.radioButton_svg.Name = "radioButton_svg";
			this.radioButton_svg.Size = new System.Drawing.Size(47, 17);
			this.radioButton_svg.TabIndex = 8;
			this.radioButton_svg.TabStop = true;
			this.radioButton_svg.Text = "SVG";
			this.radioButton_svg.UseVisualStyleBackColor = true;
			this.radioButton_svg.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_pdf
			// 
			this.radioButton_pdf.AutoSize = true;
			this.radioButton_pdf.Location = new System.Drawing.Point(122, 79);
			this.radioButton_pdf.Name = "radioButton_pdf";
			this.radioButton_pdf.Size = new System.Drawing.Size(46, 17);
			this.radioButton_pdf.TabIndex = 7;
			this.radioButton_pdf.TabStop = true;
			this.radioButton_pdf.Text = "PDF";
			this.radioButton_pdf.UseVisualStyleBackColor = true;
			this.radioButton_pdf.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_wmf
			// 
			this.radioButton_wmf.AutoSize = true;
			this.radioButton_wmf.Location = new System.Drawing.Point(219, 50);
			this.radioButton_wmf.Name = "radioButton_wmf";
			this.radioButton_wmf.Size = new System.Drawing.Size(51, 17);
			this.radioButton_wmf.TabIndex = 5;
			this.radioButton_wmf.TabStop = true;
			this.radioButton_wmf.Text = "WMF";
			this.radioButton_wmf.UseVisualStyleBackColor = true;
			this.radioButton_wmf.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_jpg
			// 
			this.radioButton_jpg.AutoSize = true;
			this.radioButton_jpg.Location = new System.Drawing.Point(122, 19);
			this.radioButton_jpg.Name = "radioButton_jpg";
			this.radioButton_jpg.Size = new System.Drawing.Size(45, 17);
			this.radioButton_jpg.TabIndex = 1;
			this.radioButton_jpg.TabStop = true;
			this.radioButton_jpg.Text = "JPG";
			this.radioButton_jpg.UseVisualStyleBackColor = true;
			this.radioButton_jpg.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_tif
			// 
			this.radioButton_tif.AutoSize = true;
			this.radioButton_tif.Location = new System.Drawing.Point(122, 50);
			this.radioButton_tif.Name = "radioButton_tif";
			this.radioButton_tif.Size = new System.Drawing.Size(41, 17);
			this.radioButton_tif.TabIndex = 4;
			this.radioButton_tif.TabStop = true;
			this.radioButton_tif.Text = "TIF";
			this.radioButton_tif.UseVisualStyleBackColor = true;
			this.radioButton_tif.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_png
			// 
			this.radioButton_png.AutoSize = true;
			this.radioButton_png.Location = new System.Drawing.Point(22, 50);
			this.radioButton_png.Name = "radioButton_png";
			this.radioButton_png.Size = new System.Drawing.Size(48, 17);
			this.radioButton_png.TabIndex = 3;
			this.radioButton_png.TabStop = true;
			this.radioButton_png.Text = "PNG";
			this.radioButton_png.UseVisualStyleBackColor = true;
			this.radioButton_png.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_gif
			// 
			this.radioButton_gif.AutoSize = true;
			this.radioButton_gif.Location = new System.Drawing.Point(219, 19);
			this.radioButton_gif.Name = "radioButton_gif";
			this.radioButton_gif.Size = new System.Drawing.Size(42, 17);
			this.radioButton_gif.TabIndex = 2;
			this.radioButton_gif.TabStop = true;
			this.radioButton_gif.Text = "GIF";
			this.radioButton_gif.UseVisualStyleBackColor = true;
			this.radioButton_gif.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_bmp
			// 
			this.radioButton_bmp.AutoSize = true;
			this.radioButton_bmp.Location = new System.Drawing.Point(22, 19);
			this.radioButton_bmp.Name = "radioButton_bmp";
			this.radioButton_bmp.Size = new System.Drawing.Size(48, 17);
			this.radioButton_bmp.TabIndex = 0;
			this.radioButton_bmp.TabStop = true;
			this.radioButton_bmp.Text = "BMP";
			this.radioButton_bmp.UseVisualStyleBackColor = true;
			this.radioButton_bmp.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_dxf
			// 
			this.radioButton_dxf.AutoSize = true;
			this.radioButton_dxf.Location = new System.Drawing.Point(22, 79);
			this.radioButton_dxf.Name = "radioButton_dxf";
			this.radioButton_dxf.Size = new System.Drawing.Size(46, 17);
			this.radioButton_dxf.TabIndex = 6;
			this.radioButton_dxf.TabStop = true;
			this.radioButton_dxf.Text = "DXF";
			this.radioButton_dxf.UseVisualStyleBackColor = true;
			this.radioButton_dxf.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(418, 598);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 5;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.DialogOK_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(499, 598);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 6;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(580, 598);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 9;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// checkBox_exportProject
			// 
			this.checkBox_exportProject.AutoSize = true;
			this.checkBox_exportProject.Location = new System.Drawing.Point(9, 0);
			this.checkBox_exportProject.Name = "checkBox_exportProject";
			this.checkBox_exportProject.Size = new System.Drawing.Size(148, 17);
			this.checkBox_exportProject.TabIndex = 3;
			this.checkBox_exportProject.Text = "~OptionExportProjectFiles";
			this.checkBox_exportProject.UseVisualStyleBackColor = true;
			this.checkBox_exportProject.CheckedChanged += new System.EventHandler(this.checkBox_exportProject_CheckedChanged);
			// 
			// groupBox_ExportOptions
			// 
			this.groupBox_ExportOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox_ExportOptions.Controls.Add(this.checkbox_overviewPage);
			this.groupBox_ExportOptions.Controls.Add(this.checkBox_onlyPrintedPages);
			this.groupBox_ExportOptions.Controls.Add(this.checkBox_exportProject);
			this.groupBox_ExportOptions.Controls.Add(this.buttonInvertSelection);
			this.groupBox_ExportOptions.Controls.Add(this.buttonSelectAll);
			this.groupBox_ExportOptions.Controls.Add(this.checklist_maincircuits);
			this.groupBox_ExportOptions.Location = new System.Drawing.Point(333, 12);
			this.groupBox_ExportOptions.Name = "groupBox_ExportOptions";
			this.groupBox_ExportOptions.Size = new System.Drawing.Size(323, 306);
			this.groupBox_ExportOptions.TabIndex = 7;
			this.groupBox_ExportOptions.TabStop = false;
			// 
			// checkBox_onlyPrintedPages
			// 
			this.checkBox_onlyPrintedPages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBox_onlyPrintedPages.AutoSize = true;
			this.checkBox_onlyPrintedPages.Location = new System.Drawing.Point(6, 260);
			this.checkBox_onlyPrintedPages.Name = "checkBox_onlyPrintedPages";
			this.checkBox_onlyPrintedPages.Size = new System.Drawing.Size(145, 17);
			this.checkBox_onlyPrintedPages.TabIndex = 4;
			this.checkBox_onlyPrintedPages.Text = "~CountOnlyPrintedPages";
			this.checkBox_onlyPrintedPages.UseVisualStyleBackColor = true;
			// 
			// buttonInvertSelection
			// 
			this.buttonInvertSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonInvertSelection.Location = new System.Drawing.Point(165, 231);
			this.buttonInvertSelection.Name = "buttonInvertSelection";
			this.buttonInvertSelection.Size = new System.Drawing.Size(152, 23);
			this.buttonInvertSelection.TabIndex = 1;
			this.buttonInvertSelection.Text = "~ButtonInvertSelection";
			this.buttonInvertSelection.UseVisualStyleBackColor = true;
			this.buttonInvertSelection.Click += new System.EventHandler(this.buttonInvertSelection_Click);
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSelectAll.Location = new System.Drawing.Point(6, 231);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(152, 23);
			this.buttonSelectAll.TabIndex = 0;
			this.buttonSelectAll.Text = "~ButtonSelectAll";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// checklist_maincircuits
			// 
			this.checklist_maincircuits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.checklist_maincircuits.CheckOnClick = true;
			this.checklist_maincircuits.FormattingEnabled = true;
			this.checklist_maincircuits.Location = new System.Drawing.Point(6, 19);
			this.checklist_maincircuits.Name = "checklist_maincircuits";
			this.checklist_maincircuits.Size = new System.Drawing.Size(311, 199);
			this.checklist_maincircuits.TabIndex = 0;
			this.checklist_maincircuits.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checklist_maincircuits_ItemCheck);
			this.checklist_maincircuits.SelectedIndexChanged += new System.EventHandler(this.checklist_maincircuits_SelectedIndexChanged);
			this.checklist_maincircuits.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.checklist_maincircuits_KeyPress);
			// 
			// pictureBox_resultingImage
			// 
			this.pictureBox_resultingImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox_resultingImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox_resultingImage.Location = new System.Drawing.Point(6, 19);
			this.pictureBox_resultingImage.Name = "pictureBox_resultingImage";
			this.pictureBox_resultingImage.Size = new System.Drawing.Size(299, 229);
			this.pictureBox_resultingImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox_resultingImage.TabIndex = 16;
			this.pictureBox_resultingImage.TabStop = false;
			// 
			// groupBox_ImagePreview
			// 
			this.groupBox_ImagePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox_ImagePreview.Controls.Add(this.pictureBox_resultingImage);
			this.groupBox_ImagePreview.Location = new System.Drawing.Point(12, 12);
			this.groupBox_ImagePreview.Name = "groupBox_ImagePreview";
			this.groupBox_ImagePreview.Size = new System.Drawing.Size(311, 254);
			this.groupBox_ImagePreview.TabIndex = 8;
			this.groupBox_ImagePreview.TabStop = false;
			// 
			// checkBox_crossReferenceLinks
			// 
			this.checkBox_crossReferenceLinks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBox_crossReferenceLinks.AutoSize = true;
			this.checkBox_crossReferenceLinks.Checked = true;
			this.checkBox_crossReferenceLinks.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_crossReferenceLinks.Location = new System.Drawing.Point(7, 0);
			this.checkBox_crossReferenceLinks.Name = "checkBox_crossReferenceLinks";
			this.checkBox_crossReferenceLinks.Size = new System.Drawing.Size(195, 17);
			this.checkBox_crossReferenceLinks.TabIndex = 19;
			this.checkBox_crossReferenceLinks.Text = "~OptionExportCrossReferenceLinks";
			this.checkBox_crossReferenceLinks.UseVisualStyleBackColor = true;
			this.checkBox_crossReferenceLinks.CheckedChanged += new System.EventHandler(this.checkBox_crossReferenceLinks_CheckedChanged);
			// 
			// groupBox_PdfLinkOptions
			// 
			this.groupBox_PdfLinkOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox_PdfLinkOptions.Controls.Add(this.checkBoxLinkColor);
			this.groupBox_PdfLinkOptions.Controls.Add(this.checkBox_crossReferenceLinks);
			this.groupBox_PdfLinkOptions.Controls.Add(this.buttonLinkColor);
			this.groupBox_PdfLinkOptions.Location = new System.Drawing.Point(12, 556);
			this.groupBox_PdfLinkOptions.Name = "groupBox_PdfLinkOptions";
			this.groupBox_PdfLinkOptions.Size = new System.Drawing.Size(311, 56);
			this.groupBox_PdfLinkOptions.TabIndex = 4;
			this.groupBox_PdfLinkOptions.TabStop = false;
			// 
			// checkBoxLinkColor
			// 
			this.checkBoxLinkColor.AutoSize = true;
			this.checkBoxLinkColor.Checked = true;
			this.checkBoxLinkColor.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxLinkColor.Location = new System.Drawing.Point(13, 27);
			this.checkBoxLinkColor.Name = "checkBoxLinkColor";
			this.checkBoxLinkColor.Size = new System.Drawing.Size(111, 17);
			this.checkBoxLinkColor.TabIndex = 20;
			this.checkBoxLinkColor.Text = "~DoOverrideColor";
			this.checkBoxLinkColor.UseVisualStyleBackColor = true;
			this.checkBoxLinkColor.CheckedChanged += new System.EventHandler(this.checkBoxLinkColor_CheckedChanged);
			// 
			// buttonLinkColor
			// 
			this.buttonLinkColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonLinkColor.color = System.Drawing.Color.MediumBlue;
			this.buttonLinkColor.Location = new System.Drawing.Point(199, 23);
			this.buttonLinkColor.Name = "buttonLinkColor";
			this.buttonLinkColor.Size = new System.Drawing.Size(100, 21);
			this.buttonLinkColor.TabIndex = 6;
			// 
			// checkBox_encodeUnicode
			// 
			this.checkBox_encodeUnicode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBox_encodeUnicode.AutoSize = true;
			this.checkBox_encodeUnicode.Location = new System.Drawing.Point(18, 532);
			this.checkBox_encodeUnicode.Name = "checkBox_encodeUnicode";
			this.checkBox_encodeUnicode.Size = new System.Drawing.Size(192, 17);
			this.checkBox_encodeUnicode.TabIndex = 3;
			this.checkBox_encodeUnicode.Text = "~OptionEncodeUnicodeCharacters";
			this.checkBox_encodeUnicode.UseVisualStyleBackColor = true;
			// 
			// label_NoOfHiddenLayers
			// 
			this.label_NoOfHiddenLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.label_NoOfHiddenLayers.AutoSize = true;
			this.label_NoOfHiddenLayers.Location = new System.Drawing.Point(489, 329);
			this.label_NoOfHiddenLayers.Name = "label_NoOfHiddenLayers";
			this.label_NoOfHiddenLayers.Size = new System.Drawing.Size(104, 13);
			this.label_NoOfHiddenLayers.TabIndex = 11;
			this.label_NoOfHiddenLayers.Text = "~NoOfHiddenLayers";
			// 
			// buttonSelectLayers
			// 
			this.buttonSelectLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSelectLayers.Location = new System.Drawing.Point(339, 324);
			this.buttonSelectLayers.Name = "buttonSelectLayers";
			this.buttonSelectLayers.Size = new System.Drawing.Size(144, 23);
			this.buttonSelectLayers.TabIndex = 10;
			this.buttonSelectLayers.Text = "~MenuItemViewDrawingLayers";
			this.buttonSelectLayers.UseVisualStyleBackColor = true;
			this.buttonSelectLayers.Click += new System.EventHandler(this.buttonSelectLayers_Click);
			// 
			// ExportForm
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(667, 633);
			this.Controls.Add(this.label_NoOfHiddenLayers);
			this.Controls.Add(this.buttonSelectLayers);
			this.Controls.Add(this.checkBox_encodeUnicode);
			this.Controls.Add(this.groupBox_PdfLinkOptions);
			this.Controls.Add(this.groupBox_ImagePreview);
			this.Controls.Add(this.groupBox_ExportOptions);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.groupBox_Scale);
			this.Controls.Add(this.groupBox_ImageProperties);
			this.Controls.Add(this.groupBox_FileFormat);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(680, 640);
			this.Name = "_c8a_";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleExportCircuit";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrintForm_Closed);
            this.Load += new System.EventHandler(this.ExportForm_Load);
			this.Resize += new System.EventHandler(this.ExportForm_Resize);
			this.groupBox_Scale.ResumeLayout(false);
			this.groupBox_Scale.PerformLayout();
			this.groupBox_ImageProperties.ResumeLayout(false);
			this.groupBox_ImageProperties.PerformLayout();
			this.groupBox_FileFormat.ResumeLayout(false);
			this.groupBox_FileFormat.PerformLayout();
			this.groupBox_ExportOptions.ResumeLayout(false);
			this.groupBox_ExportOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_resultingImage)).EndInit();
			this.groupBox_ImagePreview.ResumeLayout(false);
			this.groupBox_PdfLinkOptions.ResumeLayout(false);
			this.groupBox_PdfLinkOptions.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.GroupBox groupBox_Scale;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox textbox_fMillimeterHeight;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textbox_fMillimeterWidth;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.RadioButton radioButton_checkMillimeter;
		private System.Windows.Forms.RadioButton radioButton_checkPixel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textbox_fPixelHeight;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textbox_fPixelWidth;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label_percent;
		private System.Windows.Forms.TextBox textbox_Scale;
		private System.Windows.Forms.Label label_resolution01;
		private System.Windows.Forms.RadioButton radioButton_setPercent;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.GroupBox groupBox_ImageProperties;
		private System.Windows.Forms.ComboBox combobox_colorDepth;
		private System.Windows.Forms.Label label_imageResolution;
		private System.Windows.Forms.Label label_colorDepth;
		private System.Windows.Forms.TextBox textBoxResolution;
		private System.Windows.Forms.Label label_resolution;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.GroupBox groupBox_FileFormat;
		private System.Windows.Forms.RadioButton radioButton_dxf;
		private System.Windows.Forms.RadioButton radioButton_wmf;
		private System.Windows.Forms.RadioButton radioButton_jpg;
		private System.Windows.Forms.RadioButton radioButton_tif;
		private System.Windows.Forms.RadioButton radioButton_png;
		private System.Windows.Forms.RadioButton radioButton_gif;
		private System.Windows.Forms.RadioButton radioButton_bmp;
		private System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.RadioButton radioButton_pdf;
		public System.Windows.Forms.CheckBox checkBox_exportProject;
		private System.Windows.Forms.GroupBox groupBox_ExportOptions;
	    private System.Windows.Forms.Button buttonInvertSelection;
	    private System.Windows.Forms.Button buttonSelectAll;
	    private System.Windows.Forms.CheckedListBox checklist_maincircuits;
	    private System.Windows.Forms.PictureBox pictureBox_resultingImage;
	    private System.Windows.Forms.GroupBox groupBox_ImagePreview;
		private LineCtrls.ColorControl buttonLinkColor;
		private System.Windows.Forms.CheckBox checkBox_crossReferenceLinks;
		private System.Windows.Forms.GroupBox groupBox_PdfLinkOptions;
		private System.Windows.Forms.CheckBox checkBoxLinkColor;
		private System.Windows.Forms.CheckBox checkBox_encodeUnicode;
		private System.Windows.Forms.RadioButton radioButton_svg;
		private System.Windows.Forms.CheckBox checkBox_transparentBackground;
		private System.Windows.Forms.CheckBox checkBox_drawGrid;
		private System.Windows.Forms.CheckBox checkBox_onlyPrintedPages;
		private System.Windows.Forms.Label label_NoOfHiddenLayers;
		private System.Windows.Forms.Button buttonSelectLayers;
		private System.Windows.Forms.CheckBox checkbox_overviewPage;
		private System.Windows.Forms.CheckBox checkBox_multiPageTiff;

		#endregion
		/// <summary>
		/// Snapshot of the UI state handed to the worker through RunWorkerAsync, so the render does
		/// not read controls from the worker thread.
		/// </summary>
		class PreviewArgs
		{
			public int width;
			public int height;
			public bool overview;
			public bool export_project;
			public List<FTCircuit.CircuitModuleItem> print_items { get; set; }
			public FTCircuit.CircuitModuleItem selected_item { get; set; }
		}
}
}
