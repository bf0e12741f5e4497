/*
 * Shows a print preview of one circuit, or of the circuits checked in a project, by running the
 * main frame's print handlers against an off-screen bitmap. It also lets the user pick the
 * printer, margins in millimetres, copies, zoom and drawing layers. Printer geometry (paper size,
 * printable area, hard margins, resolution and margins) comes from clones of
 * Document.DefaultPageSettings and is cached by printer name, paper kind and orientation. Any
 * setting change sets update_on_timer, which starts a 10 ms timer. The tick renders the current
 * page through UpdatePreview and stores the bitmap and its zoom per page in htPreviewPictures;
 * most setting changes empty that store. Load reads Document, so Document has to be assigned
 * before the form is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalriVia;
using PageSettings = System.Drawing.Printing.PageSettings;

namespace FluidTools
{
	/// <summary>
	/// FluidDraw page setup and printing.
	/// </summary>
	public partial class PageSetupDialog : Form
	{
		#region Members

		/// <summary>
		/// Backing value for update_on_timer; it is true while a preview render is pending.
		/// </summary>
		private bool update_on_timer_flag;
		/// <summary>
		/// Margin values in millimetres as last seen by compare_margins_changed, which uses them to
		/// spot real changes.
		/// </summary>
		private int old_left;
		private int old_top;
		private int old_right;
		private int old_bottom;
		/// <summary>
		/// Form size minus the sizes of the resizable controls, measured in Load so that Resize
		/// keeps those gaps constant; size_diff_x stays 0 until then.
		/// </summary>
		private int size_diff_x;
		private int size_diff_y, size_diff_y2, size_diff_y3;
		MainFrame MF;
		GalriVia.FTProject prj;
		GalriVia.FTCircuit circ;
		long print_id;
		public bool only_count_printed;
		private bool grayscale_preview;
		/// <summary>
		/// Zero-based page shown in the preview; UpdatePreview pulls it back to the last page when
		/// it lies past the end.
		/// </summary>
		private int preview_page_no;
		/// <summary>
		/// While true, the margin and zoom ValueChanged handlers ignore values that code, not the
		/// user, puts into the controls.
		/// </summary>
		private bool in_load;
		/// <summary>
		/// Page count found by the latest render; it is always at least 1 after one, because every
		/// pass prints at least one page.
		/// </summary>
		private int all_print_pages;
		private System.Windows.Forms.Timer update_timer;
		/// <summary>
		/// Each geometry cache keeps its value together with the printer name (and, for some, paper
		/// kind and orientation) it was read for; a mismatch triggers a reread. All values are in
		/// hundredths of an inch.
		/// </summary>
		private string margins_printer_name;
		private PageMargins margins;
		private string paper_size_printer_name;
		private Size paper_size;
		private string printable_area_printer_name;
		private bool printable_area_landscape;
		private bool paper_size_landscape;
		private bool hard_margin_landscape = false;
		private RectangleF printable_area;
		private string hard_margin_printer_name;
		private PointF hard_margin;
		private string printer_resolution_printer_name;
		private PointF printer_resolution;
		/// <summary>
		/// Last clone taken by any geometry getter; UpdatePreview reads its Landscape flag and
		/// passes it to the print handlers.
		/// </summary>
		private PageSettings page_settings;
		public PrintDocument Document;
		private string printer_name;
		/// <summary>
		/// DocumentProperties mode bits; their sum 14 asks for an input DEVMODE, an output buffer
		/// and the driver's dialog.
		/// </summary>
		private const int DM_IN_PROMPT = 4;
		private const int DM_OUT_BUFFER = 2;
		private const int DM_IN_BUFFER = 8;
		/// <summary>
		/// Layout and zoom state set by the toolbar buttons; Load hides the toolbar.
		/// </summary>
		private int Rows = 1;
		private int Columns = 1;
		private bool autoCenterPrintPage = true;
		private double Zoom = 1;
		/// <summary>
		/// Maps page number to stPreview; UpdatePreview disposes and clears it all once it holds
		/// more than 100 entries.
		/// </summary>
		System.Collections.Hashtable htPreviewPictures = new System.Collections.Hashtable();
		/// <summary>
		/// When false, geometry ignores the driver and uses a fixed 25 hundredths-of-an-inch offset
		/// and paper size minus 50.
		/// </summary>
		private bool use_printer_hard_margins = true;
		/// <summary>
		/// A raw kind of -1 forces the matching cache to reread.
		/// </summary>
		private int margins_raw_kind = -1;
		private int paper_size_raw_kind = -1;
		private int printable_area_raw_kind = -1;
		/// <summary>
		/// Read in Load: when false, fit-to-page is unchecked and disabled.
		/// </summary>
		public bool fit_zoom_possible = true;
		/// <summary>
		/// Tri-state caches: -1 unknown, otherwise the cached value; setting PrinterName resets
		/// both.
		/// </summary>
		private int landscape_cached = -1;
		private int raw_kind_cached = -1;

		private IContainer components;
		public Button ButtonCancel;
		public Button ButtonOK;
		private GroupBox groupBox_prjfiles;
		private CheckedListBox checkedListBox_prjfiles;
		private GroupBox groupBox_printer;
		private ComboBox comboBox_printername;
		private Button buttonProperties;
		private Button buttonInvertSelection;
		private Button buttonSelectAll;
		private GroupBox groupBox_scale;
		private NumericUpDown numericUpDown_zoom;
		private GroupBox groupBox_copies;
		private NumericUpDown numericUpDown_copies;
		private CheckBox checkBox_collate;
		private Label label1;
		private GroupBox groupBox_margins;
		private Label label3;
		private Label label2;
		private NumericUpDown numericUpDown_topmargin;
		private NumericUpDown numericUpDown_leftmargin;
		private CheckBox checkBox_printToFile;
		private Button buttonFirst;
		private Button buttonPrev;
		private Button buttonNext;
		private Button buttonLast;
		private System.Windows.Forms.PageSetupDialog PrinterSetupDialog;
		private PrintDialog printDialog1;
		private Label label_bottomMargin;
		private Label label_rightMargin;
		private NumericUpDown numericUpDown_bottommargin;
		private NumericUpDown numericUpDown_rightmargin;
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripButton2pages;
		private ToolStripButton toolStripButton1page;
		private ToolStripButton toolStripButton4pages;
		private ToolStripButton toolStripButton9pages;
		private ToolStripButton toolStripButton6pages;
		private ToolStripButton toolStripButton5;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton toolStripButton7;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton toolStripButton1;
		private PictureBox pictureBox1;
		private CheckBox checkBox_fitToPage;
		private Label label_percent;
		private Label label_mm4;
		private Label label_mm2;
		private Label label_mm3;
		private Label label_mm1;
		private Label label_currentPage;
		private ComboBox comboBoxPages;
		private Label labelAllPages;
		public CheckBox checkBox_prjfiles_checked;
		public Button buttonHelp;
		private Button button_view_layers;
		private Label label_hiddenLayers;
		private CheckBox checkBox_onlyCountPrinted;

		/// <summary>
		/// Margins in hundredths of an inch, the same unit as PageSettings.Margins.
		/// </summary>
		private struct PageMargins
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
			public PageMargins(int l, int t, int r, int b) { Left = l; Top = t; Right = r; Bottom = b; }
		}
		public struct PrintItem
		{
			public DrawingView item;
			public GalriVia.FTCircuit ref_circ;
			public System.Collections.ArrayList components;
		}
		/// <summary>
		/// One rendered page together with the zoom the main frame reported for it, so that paging
		/// back restores both.
		/// </summary>
		private struct stPreview
		{
			public double zoom;
			public Bitmap bitmap;
		}

		#endregion

		/// <summary>
		/// True only while the file list is enabled and the project checkbox is checked.
		/// </summary>
		public bool PrintProjectFiles
		{
			get { return checkedListBox_prjfiles.Enabled && checkBox_prjfiles_checked.Checked; }
		}
		public FTProject Project
		{
			get { return prj; }
		}
		public FTCircuit Circuit
		{
			get { return circ; }
		}
		public long PrintId
		{
			get { return print_id; }
		}
		private bool update_on_timer
		{
			get { return update_on_timer_flag; }
			// Stopping first means that setting false cancels a pending render; setting true
			// restarts the timer and blanks the picture so an outdated preview is not shown while
			// waiting.
			set
			{
				if (update_timer != null)
				{
					update_timer.Stop();
				}
				update_on_timer_flag = value;
				if (value && update_timer != null)
				{
					update_timer.Start();
					pictureBox1.Image = null;
				}
			}
		}

		/// <summary>
		/// Only keeps references; all control setup that needs Document happens in Load.
		/// </summary>
		public PageSetupDialog(MainFrame parent, FTProject project, FTCircuit circuit, long id, bool only_count_printed)
		{
			InitializeComponent();
			SharedResources.TranslateControls(this);
			SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(buttonHelp_Cancel));
			MF = parent;
			prj = project;
			circ = circuit;
			print_id = id;
			this.only_count_printed = only_count_printed;
		}

		/// <summary>
		/// Matches entries by circuit reference alone; any exception while walking the list counts
		/// as "not found".
		/// </summary>
		bool contains_print_collection_item(List<FTCircuit.CircuitModuleItem> print_collection, FTCircuit circ, long id)
		{
			try
			{
				foreach (FTCircuit.CircuitModuleItem pi in print_collection)
				{
					if (pi.circ == circ)
					{
						return true;
					}
				}
			}
			catch { }
			return false;
		}

		/// <summary>
		/// in_load stays true for the whole body, so values written into the margin and zoom
		/// spinners here do not count as user edits.
		/// </summary>
		private void PageSetupDialog_Load(object sender, System.EventArgs e)
		{
			toolStrip1.Visible = false;
			in_load = true;
			try
			{
				// Collation only makes sense with two or more copies, so it starts off and
				// disabled for a single copy.
				numericUpDown_copies.Value = (decimal)Document.PrinterSettings.Copies;
				if (Document.PrinterSettings.Copies < 2)
				{
					checkBox_collate.Checked = checkBox_collate.Enabled = false;
				}
				// Measured from the designer layout before anything else resizes the controls.
				size_diff_x = this.Width - pictureBox1.Width;
				size_diff_y = Height - pictureBox1.Height;
				size_diff_y2 = Height - checkedListBox_prjfiles.Height;
				size_diff_y3 = Height - groupBox_prjfiles.Height;

				toolStripButton1page.Checked = Columns == 1 && Rows == 1;
				toolStripButton2pages.Checked = Columns == 2 && Rows == 1;
				toolStripButton4pages.Checked = Columns == 2 && Rows == 2;
				toolStripButton6pages.Checked = Columns == 3 && Rows == 2;
				toolStripButton9pages.Checked = Columns == 3 && Rows == 3;
				PopulatePrinterList();

				checkBox_printToFile.Checked = Document.PrinterSettings.PrintToFile;
				//update controls
				bool print_projfiles = false;
				if (prj != null && prj.circuit_tree != null)
				{
					print_projfiles = prj._fc83_;//use the control we have
					if (prj.print_collection == null)
					{
						// Created with room for every circuit in the tree, so checked items can be
						// stored later.
						prj.print_collection = new List<FTCircuit.CircuitModuleItem>(prj.circuit_tree.AllCircuits.Count);
					}
					foreach (FTCircuit c in prj.circuit_tree)
					{//add Circuits that are not Templates and not Mountings
						if (!c._f2daf_ && !c._f2db1_)
						{
							// Each item starts checked if its circuit is already in the project's
							// print collection.
							checkedListBox_prjfiles.Items.Add(new FTCircuit.CircuitModuleItem(c, null), (prj.print_collection != null && contains_print_collection_item(prj.print_collection, c, -1)));
						}
					}
				}
				else
				{
					checkBox_prjfiles_checked.Enabled = false;
				}
				// With a single circuit, its description names the print job and its page setup
				// decides orientation.
				if (circ != null)
				{
					Document.DocumentName = circ.description;
					Document.DefaultPageSettings.Landscape = circ._f26b1_.landscape;

					checkedListBox_prjfiles.Enabled = print_projfiles;
					checkBox_prjfiles_checked.Checked = print_projfiles;

				}
				else
				{
					// Without a circuit the whole project is printed, so the project option is
					// forced on and locked.
					Document.DocumentName = prj.circuit_tree.text;
					checkBox_prjfiles_checked.Checked = true;
					checkBox_prjfiles_checked.Enabled = false;
				}
				checkedListBox_prjfiles.Enabled = checkBox_prjfiles_checked.Checked;//only if we print an entire project
				buttonInvertSelection.Enabled = checkBox_prjfiles_checked.Checked;
				buttonSelectAll.Enabled = checkBox_prjfiles_checked.Checked;
				checkBox_onlyCountPrinted.Enabled = checkBox_prjfiles_checked.Checked;
				checkBox_onlyCountPrinted.Checked = only_count_printed;

				// Shows the main frame's zoom as a percentage, limited to the spinner range.
				ShowZoom(MF._f1e5e_);
				if (!fit_zoom_possible)
				{
					checkBox_fitToPage.Checked = false;
					checkBox_fitToPage.Enabled = false;
				}
				else
				{
					checkBox_fitToPage.Enabled = true;
					checkBox_fitToPage.Checked = MF._f1e5f_;
				}

				numericUpDown_zoom.Enabled = !checkBox_fitToPage.Checked;

				buttonFirst.Enabled = buttonPrev.Enabled = false;
				// Converts hundredths of an inch to millimetres: 100 (one inch) × 2.54 / 10 =
				// 25.4, shown as 25. The margin spinners keep the default NumericUpDown range of 0
				// to 100, so values outside it are clamped first.
				int m = (int)Math.Round(MyPageSettings().Left * 2.54d / 10.0d);
				if ((decimal)m < numericUpDown_leftmargin.Minimum) m = (int)numericUpDown_leftmargin.Minimum;
				if ((decimal)m > numericUpDown_leftmargin.Maximum) m = (int)numericUpDown_leftmargin.Maximum;
				numericUpDown_leftmargin.Value = m;
				m = (int)Math.Round(MyPageSettings().Top * 2.54d / 10.0d);
				if ((decimal)m < numericUpDown_topmargin.Minimum) m = (int)numericUpDown_topmargin.Minimum;
				if ((decimal)m > numericUpDown_topmargin.Maximum) m = (int)numericUpDown_topmargin.Maximum;
				numericUpDown_topmargin.Value = m;
				m = (int)Math.Round(MyPageSettings().Right * 2.54d / 10.0d);
				if ((decimal)m < numericUpDown_rightmargin.Minimum) m = (int)numericUpDown_rightmargin.Minimum;
				if ((decimal)m > numericUpDown_rightmargin.Maximum) m = (int)numericUpDown_rightmargin.Maximum;
				numericUpDown_rightmargin.Value = m;
				m = (int)Math.Round(MyPageSettings().Bottom * 2.54d / 10.0d);
				if ((decimal)m < numericUpDown_bottommargin.Minimum) m = (int)numericUpDown_bottommargin.Minimum;
				if ((decimal)m > numericUpDown_bottommargin.Maximum) m = (int)numericUpDown_bottommargin.Maximum;
				numericUpDown_bottommargin.Value = m;

				// Baseline for compare_margins_changed, so the values loaded here do not count as
				// a change.
				old_left = (int)numericUpDown_leftmargin.Value;
				old_top = (int)numericUpDown_topmargin.Value;
				old_right = (int)numericUpDown_rightmargin.Value;
				old_bottom = (int)numericUpDown_bottommargin.Value;

				// The first preview is rendered at once, not through the timer.
				pictureBox1.Image = UpdatePreview();
				update_current_page();
				// Render requests made before this point only set the flag; the timer first runs
				// on the next request.
				update_timer = new System.Windows.Forms.Timer();
				update_timer.Tick += new System.EventHandler(UpdateTimerTick);
				// The short interval lets the current event finish before the render runs.
				update_timer.Interval = 10;
				get_hidden_drawing_layers_and_update();
			}
			catch { };
			in_load = false;
		}
		public void UpdateTimerTick(object state, System.EventArgs e)
		{
			// Clearing the flag also stops the timer, so each request renders only once.
			if (update_on_timer)
			{
				update_on_timer = false;
				pictureBox1.Image = UpdatePreview();
				update_current_page();
			}
		}

		/// <summary>
		/// Enables the paging buttons from the position in the page count and syncs the page combo.
		/// The catch covers an index that is not among the combo's items.
		/// </summary>
		private void update_current_page()
		{
			if (preview_page_no > 0)
			{
				buttonPrev.Enabled = true;
				buttonFirst.Enabled = true;
			}
			else
			{
				buttonPrev.Enabled = false;
				buttonFirst.Enabled = false;
			}
			if (preview_page_no < all_print_pages - 1)
			{
				buttonNext.Enabled = true;
				buttonLast.Enabled = true;
			}
			else
			{
				buttonNext.Enabled = false;
				buttonLast.Enabled = false;
			}
			try
			{
				if (comboBoxPages.Items.Count > 0)
				{
					comboBoxPages.SelectedIndex = preview_page_no;
				}
			}
			catch { }
		}
		/// <summary>
		/// Disposes every cached preview bitmap and empties the table, so each page is rendered
		/// again the next time it is shown.
		/// </summary>
		private void page_settings_free_memory()
		{
			foreach (int p in htPreviewPictures.Keys)
			{
				stPreview sp = (stPreview)htPreviewPictures[p];
				if (sp.bitmap != null) { sp.bitmap.Dispose(); }
			}
			htPreviewPictures.Clear();
		}
		/// <summary>
		/// Read lazily from Document. Setting it drops the cached orientation and paper kind, so
		/// the geometry getters reread them.
		/// </summary>
		private string PrinterName
		{
			get
			{
				if (printer_name == null)
				{
					printer_name = Document.PrinterSettings.PrinterName;
				}
				return printer_name;
			}
			set
			{
				printer_name = value;
				landscape_cached = -1;
				raw_kind_cached = -1;
			}
		}
		/// <summary>
		/// Cached until PrinterName is set again.
		/// </summary>
		private bool Landscape
		{
			get
			{
				if (landscape_cached < 0)
				{
					landscape_cached = Document.DefaultPageSettings.Landscape ? 1 : 0;
				}
				return landscape_cached > 0;
			}
		}
		private int RawKind
		{
			get
			{
				if (raw_kind_cached < 0)
				{
					raw_kind_cached = Document.DefaultPageSettings.PaperSize.RawKind;
				}
				return raw_kind_cached;
			}
		}
		/// <summary>
		/// Hard margins in hundredths of an inch, reread only when the printer or the orientation
		/// changes.
		/// </summary>
		private PointF OffsetPoint()
		{
			if (!use_printer_hard_margins)
			{
				return new PointF(25, 25);
			}
			if (PrinterName != hard_margin_printer_name || Landscape != hard_margin_landscape)
			{
				hard_margin_printer_name = PrinterName;
				hard_margin_landscape = Landscape;
				page_settings = (PageSettings)Document.DefaultPageSettings.Clone();
				hard_margin = new PointF(page_settings.HardMarginX, page_settings.HardMarginY);
			}
			return hard_margin;
		}
		/// <summary>
		/// Resolution in dots per inch, reread when the printer changes. Values below 1 borrow the
		/// other axis, and if both are below 1 the value 600 is used: (-3, 600) becomes (600, 600),
		/// and (0, 0) becomes (600, 600).
		/// </summary>
		private PointF PRes()
		{
			if (PrinterName != printer_resolution_printer_name)
			{
				printer_resolution_printer_name = PrinterName;
				page_settings = (PageSettings)Document.DefaultPageSettings.Clone();
				printer_resolution = new PointF(page_settings.PrinterResolution.X, page_settings.PrinterResolution.Y);
				if (printer_resolution.X < 1) printer_resolution.X = printer_resolution.Y;
				if (printer_resolution.Y < 1) printer_resolution.Y = printer_resolution.X;
				if (printer_resolution.X < 1 || printer_resolution.Y < 1) printer_resolution.X = printer_resolution.Y = 600;
			}
			return printer_resolution;
		}
		/// <summary>
		/// Paper size in hundredths of an inch as PaperSize reports it, unswapped for landscape,
		/// which is why UpdatePreview swaps the axes itself. A raw kind of 0 or less rereads on
		/// every call.
		/// </summary>
		public Size MyPaperSize()
		{
			if (PrinterName != paper_size_printer_name || RawKind <= 0 || RawKind != paper_size_raw_kind || Landscape != paper_size_landscape)
			{
				paper_size_printer_name = PrinterName;
				page_settings = (PageSettings)Document.DefaultPageSettings.Clone();
				paper_size_raw_kind = page_settings.PaperSize.RawKind;
				paper_size_landscape = Landscape;
				paper_size = new Size(page_settings.PaperSize.Width, page_settings.PaperSize.Height);
			}
			return paper_size;
		}
		/// <summary>
		/// If the driver's printable width differs by more than 100 (one inch) from the paper width
		/// minus twice the hard margin, that derived size is used instead. Example: paper 827,
		/// offset 25 gives 777; a reported width of 400 differs by 377, so 777 × (height − 50) is
		/// used.
		/// </summary>
		public RectangleF MyPrintableArea()
		{
			if (!use_printer_hard_margins)
			{
				return new RectangleF(0, 0, MyPaperSize().Width - 50, MyPaperSize().Height - 50);
			}
			if (PrinterName != printable_area_printer_name || RawKind <= 0 || RawKind != printable_area_raw_kind || Landscape != printable_area_landscape)
			{
				printable_area_printer_name = PrinterName;
				page_settings = (PageSettings)Document.DefaultPageSettings.Clone();
				printable_area_raw_kind = page_settings.PaperSize.RawKind;
				printable_area_landscape = Landscape;
				printable_area = new RectangleF(0, 0, page_settings.PrintableArea.Width, page_settings.PrintableArea.Height);
				if (Math.Abs((MyPaperSize().Width - 2 * OffsetPoint().X) - printable_area.Width) > 100)
				{//Huge difference, e.g. PrinterResolution = 40*10
					printable_area = new RectangleF(0, 0, MyPaperSize().Width - 2 * OffsetPoint().X, MyPaperSize().Height - 2 * OffsetPoint().Y);
				}
			}
			return printable_area;
		}
		/// <summary>
		/// Margins in hundredths of an inch, reread when the printer or the paper kind changes;
		/// myMargins_Event writes into the cached copy and into Document together, which keeps them
		/// equal.
		/// </summary>
		private PageMargins MyPageSettings()
		{
			if (PrinterName != margins_printer_name || RawKind <= 0 || RawKind != margins_raw_kind)
			{
				margins_printer_name = PrinterName;
				page_settings = (PageSettings)Document.DefaultPageSettings.Clone();
				margins_raw_kind = page_settings.PaperSize.RawKind;
				int l = page_settings.Margins.Left;
				int t = page_settings.Margins.Top;
				int r = page_settings.Margins.Right;
				int b = page_settings.Margins.Bottom;
				margins = new PageMargins(l, t, r, b);
			}
			return margins;
		}
		/// <summary>
		/// Renders the preview image of the current page.
		/// If a background worker is specified, aborts in case of cancellation.
		/// </summary>
		private Bitmap UpdatePreview(BackgroundWorker bw1 = null)
		{
			// Caps memory use by dropping the whole cache, not just the oldest entries.
			if (htPreviewPictures.Count > 100) page_settings_free_memory();
			try
			{
				PointF dpi = PRes();
				double exportxres = (double)dpi.X;
				double exportyres = (double)dpi.Y;
				Size sz = MyPaperSize();
				// Page size in device pixels: hundredths of an inch × dpi / 100. Example: A4 width
				// 827 at 600 dpi gives 4962.
				double pagewidth = sz.Width * exportxres / 100.0d;
				double pageheight = sz.Height * exportyres / 100.0d;
				double leftmargin = MyPageSettings().Left;
				double topmargin = MyPageSettings().Top;
				double rightmargin = MyPageSettings().Right;
				double bottommargin = MyPageSettings().Bottom;
				// Area inside the margins in hundredths of an inch; it becomes the MarginBounds
				// passed to the print handlers.
				int clipwidth = (int)(MyPaperSize().Width - leftmargin - rightmargin);
				int clipheight = (int)(MyPaperSize().Height - topmargin - bottommargin);
				RectangleF ar = MyPrintableArea();
				double aww = ar.Width;
				double awh = ar.Height;
				// In landscape the paper axes, the resolutions and the printable area are swapped,
				// so width and height describe the page as it is printed.
				if (page_settings.Landscape)
				{
					dpi = PRes();
					exportxres = dpi.Y;
					exportyres = dpi.X;
					sz = MyPaperSize();
					pagewidth = sz.Height * exportxres / 100.0d;
					pageheight = sz.Width * exportyres / 100.0d;
					clipwidth = (int)(sz.Height - leftmargin - rightmargin);
					clipheight = (int)(sz.Width - topmargin - bottommargin);
					ar = MyPrintableArea();
					aww = ar.Height;
					awh = ar.Width;
				}
				// Defaults: 1/2.6 scale for resolution 100 and papersize a2.
				// Bad Input Data: number of pixels between 20 px and 10000px
				double printpreview_width = pictureBox1.Width; //400 for a2;
				double printpreview_height = pictureBox1.Height; //400 for a2;

				// The picture box size is overridden: the preview is always built within 600 by
				// 600 pixels, and the picture box scales it.
				printpreview_width = 600.0d;//print resolution. higher -> better preview
				printpreview_height = 600.0d;
				/* Zoom x and y by the same factor in case of "not stretchable" printers */
				// If xres = yres, take the same dpi in x and y
				double dpix = printpreview_width * exportxres / pagewidth;
				double dpiy = printpreview_height * exportyres / pageheight;
				if (dpix < dpiy)
				{
					// If FTCompare._f4083_ is false for both resolutions, the shrunk side also
					// scales by the ratio of the resolutions; otherwise it follows only the page
					// proportions.
					if (!FTCompare._f4083_(exportxres) && !FTCompare._f4083_(exportyres))
						/*It is not undisputed that this is a stretchable printer*/
						printpreview_height = printpreview_width * pageheight
							* exportxres / pagewidth / exportyres;
					else
						printpreview_height = printpreview_width * pageheight / pagewidth;
					dpiy = dpix;
				}
				else
				{
					if (!FTCompare._f4083_(exportxres) && !FTCompare._f4083_(exportyres))
						/*It is not undisputed that this is  a stretchable printer*/
						printpreview_width = printpreview_height * pagewidth
							* exportyres / pageheight / exportxres;
					else
						printpreview_width = printpreview_height * pagewidth / pageheight;
					dpix = dpiy;
				}

				PixelFormat pf = PixelFormat.Format24bppRgb;
				Bitmap bmppr = new Bitmap((int)printpreview_width, (int)printpreview_height, pf);
				// Gives the bitmap the computed resolution, so drawing in page units lands at
				// paper scale.
				bmppr.SetResolution((float)dpix, (float)dpiy);
				double zoom = 1.0;
				using (Graphics prgraph = Graphics.FromImage(bmppr))
				{
					// Margin bounds come from the printer margins; page bounds cover the whole
					// bitmap.
					PrintPageEventArgs prpaea = new PrintPageEventArgs(prgraph, new Rectangle((int)leftmargin, (int)topmargin, clipwidth, clipheight),
						new Rectangle(0, 0, bmppr.Width, bmppr.Height), page_settings);

					PrintEventArgs pea = new PrintEventArgs();
					// Each pass walks all pages through the main frame's print handlers to count
					// them and fill the page combo. Only the page being previewed gets this dialog
					// as sender, and only its zoom is read back.
					while (true)
					{
						all_print_pages = 0;
						MF.printDocument_BeginPrint(this, pea);
						prgraph.Clear(Color.White);
						comboBoxPages.SuspendLayout();
						comboBoxPages.Items.Clear();

						int current_page = 0;
						do
						{
							// On cancellation the pass stops and the method returns null below.
							if (bw1 != null && bw1.CancellationPending) break;
							if (current_page == preview_page_no)
							{
								MF.printDocument_PrintPage(this, prpaea);
								zoom = MF._f1e5e_;
							}
							else
							{
								MF.printDocument_PrintPage(null, prpaea);
							}
							all_print_pages++;
							if (MF._f1e71_ != null)
							{
								// Combo entries read "n: text", with the text taken from the main
								// frame's current item after each page.
								comboBoxPages.Items.Add(string.Format("{0}: {1}", all_print_pages, MF._f1e71_._f2ed1_));
							}
							current_page++;
						} while (prpaea.HasMorePages);
						// Passes the page count back to the main frame.
						MF._f1e72_ = all_print_pages;//return value of how many pages are necessary
						comboBoxPages.ResumeLayout();
						if (bw1 != null && bw1.CancellationPending)
						{
							prgraph.Dispose();
							return null;
						}
						else
						{
							// If the chosen page no longer exists, it moves to the last page and
							// the pass repeats so that page is drawn. Example: 5 pages with page 7
							// chosen moves to page 4 and renders again.
							if (preview_page_no > all_print_pages - 1) preview_page_no = all_print_pages - 1;
							else break;
						}
					}
				}
				// Final image: a ControlLight sheet with the printed content placed at the
				// hard-margin offset and a black frame around it.
				Bitmap new_bmppr = new Bitmap(bmppr.Width, bmppr.Height);
				using (Graphics newprintpreviewgraph = Graphics.FromImage(new_bmppr))
				{
					newprintpreviewgraph.Clear(Color.FromKnownColor(KnownColor.ControlLight));
					// Converts the offset from hundredths of an inch to bitmap pixels: 25 at 72
					// dpi gives 18 pixels.
					int additional_offsetx = (int)((OffsetPoint().X) * dpix / 100);
					int additional_offsety = (int)((OffsetPoint().Y) * dpiy / 100);
					if (page_settings.Landscape)
					{
						additional_offsetx = (int)((OffsetPoint().Y) * dpix / 100);
						additional_offsety = (int)((OffsetPoint().X) * dpiy / 100);
					}

					//render the image we have into the print preview
					if (grayscale_preview && !Document.PrinterSettings.DefaultPageSettings.Color)
					{
						Bitmap new_image = GalriVia.ImageUtils.MakeGrayscale(bmppr);
						if (new_image != null && new_image != bmppr)
						{
							bmppr.Dispose();
							bmppr = new_image;
						}
					}
					// The content is clipped to the printable area in pixels; dpix and dpiy are
					// equal at this point, so one factor serves both axes.
					newprintpreviewgraph.DrawImageUnscaledAndClipped(bmppr, new Rectangle(additional_offsetx, additional_offsety, (int)(aww * dpix / 100), (int)(awh * dpix / 100)));
					bmppr.Dispose();
					newprintpreviewgraph.DrawRectangle(Pens.Black, 0, 0, new_bmppr.Width - 1, new_bmppr.Height - 1);
				}

				// Store the picture in a hashtable
				stPreview sp1;
				// The cached zoom is restored into the main frame whenever this page is shown
				// again from the cache.
				sp1 = new stPreview();
				sp1.bitmap = new_bmppr;
				sp1.zoom = zoom;
				htPreviewPictures[preview_page_no] = sp1;
				labelAllPages.Text = "/ " + all_print_pages.ToString();

				// in_load keeps the zoom ValueChanged handler from treating this display update as
				// a user edit and dropping the cache.
				in_load = true;
				ShowZoom(zoom);
				in_load = false;
				return new_bmppr;
			}
			catch { }
			// Any failure yields null, which leaves the picture box empty.
			return null;
		}

		// The zoom box shows a zoom within its 1 to 1000 % range; a fit-to-page zoom outside it shows the
		// nearest limit.
		private void ShowZoom(double zoom)
		{
			// Example: a zoom of 12.5 becomes 1250 and is shown as 1000; a zoom of 0.004 rounds to
			// 0 and is shown as 1.
			numericUpDown_zoom.Value = Math.Max(numericUpDown_zoom.Minimum, Math.Min(numericUpDown_zoom.Maximum, (decimal)Math.Round(zoom * 100)));
		}

		/// <summary>
		/// A cached page is shown at once and its zoom is restored to the main frame; otherwise a
		/// render is requested. There is no upper check here, because update_current_page disables
		/// Next on the last page. The three handlers below follow the same pattern.
		/// </summary>
		private void next_Event(object sender, System.EventArgs e)
		{
			preview_page_no++;
			if (htPreviewPictures.ContainsKey(preview_page_no))
			{
				stPreview sp1 = (stPreview)htPreviewPictures[preview_page_no];
				pictureBox1.Image = sp1.bitmap;
				MF._f1e5e_ = sp1.zoom;
				ShowZoom(sp1.zoom);
				update_current_page();
			}
			else
			{
				update_on_timer = true;
			}
		}

		private void prev_Event(object sender, System.EventArgs e)
		{
			if (preview_page_no > 0)
				preview_page_no--;
			if (htPreviewPictures.ContainsKey(preview_page_no))
			{
				stPreview sp1 = (stPreview)htPreviewPictures[preview_page_no];
				pictureBox1.Image = sp1.bitmap;
				MF._f1e5e_ = sp1.zoom;
				ShowZoom(sp1.zoom);
				update_current_page();
			}
			else
			{
				update_on_timer = true;
			}
		}
		private void firstpage_Event(object sender, System.EventArgs e)
		{
			preview_page_no = 0;
			if (htPreviewPictures.ContainsKey(preview_page_no))
			{
				stPreview sp1 = (stPreview)htPreviewPictures[preview_page_no];
				pictureBox1.Image = sp1.bitmap;
				MF._f1e5e_ = sp1.zoom;
				ShowZoom(sp1.zoom);
				update_current_page();
			}
			else
			{
				update_on_timer = true;
			}
		}
		private void lastpage_Event(object sender, System.EventArgs e)
		{
			preview_page_no = all_print_pages - 1;
			if (htPreviewPictures.ContainsKey(preview_page_no))
			{
				stPreview sp1 = (stPreview)htPreviewPictures[preview_page_no];
				pictureBox1.Image = sp1.bitmap;
				MF._f1e5e_ = sp1.zoom;
				ShowZoom(sp1.zoom);
				update_current_page();
			}
			else
			{
				update_on_timer = true;
			}
		}

		/// <summary>
		/// Cancels any pending render and copies the checkbox states back to the project and the
		/// public field; the button's DialogResult closes the form.
		/// </summary>
		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			update_on_timer = false;
			if (prj != null) prj._fc83_ = checkBox_prjfiles_checked.Checked;
			only_count_printed = checkBox_onlyCountPrinted.Checked;
		}

		#region Native Printer Functions

		[DllImport("kernel32.dll")]
		private static extern IntPtr GlobalLock(IntPtr hMem);

		[DllImport("kernel32.dll")]
		private static extern bool GlobalUnlock(IntPtr hMem);

		[DllImport("kernel32.dll")]
		private static extern bool GlobalFree(IntPtr hMem);

		/// <summary>
		/// With a mode of 0, DocumentProperties returns the DEVMODE size the driver needs; with the
		/// prompt bits it shows the driver's dialog and returns 1 (IDOK) when the user confirms.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		private static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);
		#endregion

		/// <summary>
		/// GetHdevmode returns a new global copy of the current DEVMODE. The driver dialog edits it
		/// into a buffer of the queried size; on OK both the printer and the page settings adopt
		/// the result, and both memory blocks are then freed.
		/// </summary>
		private System.Windows.Forms.DialogResult FilterPrinterpropertyDialog(System.Drawing.Printing.PrinterSettings printerSettings, System.Drawing.Printing.PageSettings pageSettings)
		{
			System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;
			IntPtr hDevMode = printerSettings.GetHdevmode(pageSettings);

			//Updates the printer setting with custom entries 
			IntPtr pDevMode = GlobalLock(hDevMode);
			IntPtr pNewDevMode = System.Runtime.InteropServices.Marshal.AllocHGlobal(DocumentProperties(this.Handle, IntPtr.Zero,
			  printerSettings.PrinterName, IntPtr.Zero, pDevMode, 0));

			//Invokes the printer property dialog box
			long retval = DocumentProperties(this.Handle, IntPtr.Zero, printerSettings.PrinterName, pNewDevMode, pDevMode, DM_OUT_BUFFER + DM_IN_PROMPT + DM_IN_BUFFER);
			GlobalUnlock(hDevMode);

			//If the OK button is clicked, process the settings
			if (retval == 1)
			{
				result = System.Windows.Forms.DialogResult.OK;

				//Sets the printer setting and pagesettings to the chosen option
				printerSettings.SetHdevmode(pNewDevMode);
				pageSettings.SetHdevmode(pNewDevMode);
			}

			//Frees up the memory
			GlobalFree(hDevMode);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pNewDevMode);

			return result;
		}

		/// <summary>
		/// Same sequence as FilterPrinterpropertyDialog, with GlobalUnlock done only after the
		/// settings have been applied.
		/// </summary>
		private System.Windows.Forms.DialogResult setPapersizePropertyDialog(System.Drawing.Printing.PrinterSettings printerSettings, System.Drawing.Printing.PageSettings pageSettings)
		{
			System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;
			IntPtr hDevMode = printerSettings.GetHdevmode(pageSettings);

			//Updates the printer setting with custom entries 
			IntPtr pDevMode = GlobalLock(hDevMode);
			IntPtr pNewDevMode = System.Runtime.InteropServices.Marshal.AllocHGlobal(DocumentProperties(this.Handle, IntPtr.Zero,
			  printerSettings.PrinterName, pDevMode, pDevMode, 0));

			//Invokes the printer property dialog box
			long retval = DocumentProperties(this.Handle, IntPtr.Zero, printerSettings.PrinterName, pNewDevMode, pDevMode, DM_OUT_BUFFER + DM_IN_PROMPT + DM_IN_BUFFER);

			//If the OK button is clicked, process the settings
			if (retval == 1)
			{
				result = System.Windows.Forms.DialogResult.OK;

				printerSettings.SetHdevmode(pNewDevMode);
				pageSettings.SetHdevmode(pNewDevMode);
			}

			//Frees up the memory
			GlobalUnlock(hDevMode);
			GlobalFree(hDevMode);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pNewDevMode);

			return result;
		}

		/// <summary>
		/// The paper size is saved before the dialog and put back on Cancel. The main frame's
		/// special_printer_props_dialog option chooses between the driver's own dialog and the
		/// Windows Forms page setup dialog.
		/// </summary>
		private void buttonProperties_Click(object sender, System.EventArgs e)
		{
			in_load = true;
			try
			{
				System.Windows.Forms.DialogResult f1 = System.Windows.Forms.DialogResult.None;
				//try a 3 line hack.... this will prevent 'usual' errors with A4
				System.Drawing.Printing.PaperSize keepPaperSize = Document.DefaultPageSettings.PaperSize;

				if (MF._f1aa9_.special_printer_props_dialog)
					f1 = FilterPrinterpropertyDialog(Document.PrinterSettings, Document.DefaultPageSettings);
				else
				{
					PrinterSetupDialog.PrinterSettings = Document.PrinterSettings;
					PrinterSetupDialog.PageSettings = Document.DefaultPageSettings;
					// For printer names containing this text, the paper size is reset to a new
					// PageSettings' default before the dialog opens.
					if (PrinterSetupDialog.PrinterSettings.PrinterName.ToUpperInvariant().Contains("DESIGNJET T"))
					{
						PrinterSetupDialog.PageSettings.PaperSize = new PageSettings().PaperSize;
					}
					f1 = PrinterSetupDialog.ShowDialog();
				}

				if (f1 == System.Windows.Forms.DialogResult.OK)
				{// OK button was pressed.
					// Resetting the key forces MyPageSettings to reread the margins chosen in the
					// dialog.
					margins_raw_kind = -1;
					numericUpDown_leftmargin.Value = (int)Math.Round(MyPageSettings().Left * 2.54d / 10.0d, 0);
					numericUpDown_topmargin.Value = (int)Math.Round(MyPageSettings().Top * 2.54d / 10.0d, 0);
					numericUpDown_rightmargin.Value = (int)Math.Round(MyPageSettings().Right * 2.54d / 10.0d, 0);
					numericUpDown_bottommargin.Value = (int)Math.Round(MyPageSettings().Bottom * 2.54d / 10.0d, 0);
					// Copies are taken over only when they fit the spinner range; otherwise the
					// spinner keeps its value.
					if (Document.PrinterSettings.Copies >= numericUpDown_copies.Minimum && Document.PrinterSettings.Copies <= numericUpDown_copies.Maximum)
						numericUpDown_copies.Value = Document.PrinterSettings.Copies;
					checkBox_collate.Checked = Document.PrinterSettings.Collate;
					// Repopulating resets PrinterName, and with it the cached orientation and
					// paper kind, before the cache is dropped and a render is requested.
					PopulatePrinterList();
					page_settings_free_memory();
					update_on_timer = true;
				}
				else
				{
					Document.DefaultPageSettings.PaperSize = keepPaperSize;
				}
			}
			catch { }
			in_load = false;
		}

		/// <summary>
		/// Setting PrinterName resets the orientation and paper kind caches; selecting the matching
		/// entry raises comboBox_printername_SelectedIndexChanged.
		/// </summary>
		private void PopulatePrinterList()
		{
			try
			{
				comboBox_printername.Items.Clear();
				PrinterName = Document.PrinterSettings.PrinterName;
				for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
				{
					String name = PrinterSettings.InstalledPrinters[i];
					comboBox_printername.Items.Add(name);
					if (name == PrinterName)
					{
						comboBox_printername.SelectedItem = name;
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// The new printer goes into both PrinterName and Document; the cache is dropped only on a
		/// real change, but a render is requested either way.
		/// </summary>
		private void comboBox_printername_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (comboBox_printername.SelectedIndex >= 0)
				{
					if (PrinterName != comboBox_printername.Text)
					{
						PrinterName = Document.PrinterSettings.PrinterName = comboBox_printername.Text;
						page_settings_free_memory();
					}
					compare_margins_changed();
					update_on_timer = true;
				}
			}
			catch { }
		}
		/// <summary>
		/// Requests a render only when a spinner differs from the stored baseline, and always moves
		/// the baseline to the current values.
		/// </summary>
		private void compare_margins_changed()
		{
			bool changed = false;
			if ((decimal)old_left != numericUpDown_leftmargin.Value) changed = true;
			if ((decimal)old_top != numericUpDown_topmargin.Value) changed = true;
			if ((decimal)old_right != numericUpDown_rightmargin.Value) changed = true;
			if ((decimal)old_bottom != numericUpDown_bottommargin.Value) changed = true;
			old_left = (int)numericUpDown_leftmargin.Value;
			old_top = (int)numericUpDown_topmargin.Value;
			old_right = (int)numericUpDown_rightmargin.Value;
			old_bottom = (int)numericUpDown_bottommargin.Value;
			if (changed)
			{
				update_on_timer = true;
			}
		}
		/// <summary>
		/// Converts millimetres back to hundredths of an inch (25 mm × 10 / 2.54 = 98.4, stored as
		/// 98, which shows again as 25 mm) and writes only values that differ from the current
		/// margins.
		/// </summary>
		private void myMargins_Event(object sender, System.EventArgs e)
		{
			if (in_load) return;
			page_settings_free_memory();
			try
			{
				int l = (int)Math.Round((double)numericUpDown_leftmargin.Value * 10 / 2.54);
				if (l != MyPageSettings().Left)
				{
					margins.Left = Document.DefaultPageSettings.Margins.Left = l;//Weird documentation is Hundred-of-inch.
				}
				int t = (int)Math.Round((double)numericUpDown_topmargin.Value * 10 / 2.54);
				if (t != MyPageSettings().Top)
				{
					margins.Top = Document.DefaultPageSettings.Margins.Top = t;
				}
				int r = (int)Math.Round((double)numericUpDown_rightmargin.Value * 10 / 2.54);
				if (r != MyPageSettings().Right)
				{
					margins.Right = Document.DefaultPageSettings.Margins.Right = r;
				}
				int b = (int)Math.Round((double)numericUpDown_bottommargin.Value * 10 / 2.54);
				if (b != MyPageSettings().Bottom)
				{
					margins.Bottom = Document.DefaultPageSettings.Margins.Bottom = b;
				}
			}
			catch { }
			compare_margins_changed();
		}

		private void myMargins_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			compare_margins_changed();
		}

		/// <summary>
		/// Each layout button checks itself, unchecks the other four, stores its grid and requests
		/// a render.
		/// </summary>
		private void toolStripButton1page_Click(object sender, System.EventArgs e)
		{
			toolStripButton1page.Checked = true;
			Columns = 1; Rows = 1;
			toolStripButton2pages.Checked = toolStripButton4pages.Checked = toolStripButton6pages.Checked = toolStripButton9pages.Checked = false;
			update_on_timer = true;
		}

		private void toolStripButton2pages_Click(object sender, System.EventArgs e)
		{
			toolStripButton2pages.Checked = true;
			Columns = 2; Rows = 1;
			toolStripButton1page.Checked = toolStripButton4pages.Checked = toolStripButton6pages.Checked = toolStripButton9pages.Checked = false;
			update_on_timer = true;
		}

		private void toolStripButton4pages_Click(object sender, System.EventArgs e)
		{
			toolStripButton4pages.Checked = true;
			Columns = 2; Rows = 2;
			toolStripButton1page.Checked = toolStripButton2pages.Checked = toolStripButton6pages.Checked = toolStripButton9pages.Checked = false;
			update_on_timer = true;
		}

		private void toolStripButton6pages_Click(object sender, System.EventArgs e)
		{
			toolStripButton6pages.Checked = true;
			Columns = 3; Rows = 2;
			toolStripButton1page.Checked = toolStripButton2pages.Checked = toolStripButton4pages.Checked = toolStripButton9pages.Checked = false;
			update_on_timer = true;
		}

		private void toolStripButton9pages_Click(object sender, System.EventArgs e)
		{
			toolStripButton9pages.Checked = true;
			Columns = 3; Rows = 3;
			toolStripButton1page.Checked = toolStripButton2pages.Checked = toolStripButton4pages.Checked = toolStripButton6pages.Checked = false;
			update_on_timer = true;
		}

		private void AutoCenter_Click(object sender, System.EventArgs e)
		{
			autoCenterPrintPage = true;
		}

		/// <summary>
		/// Each click changes Zoom by √2 ≈ 1.414, so two clicks double or halve it.
		/// </summary>
		private void DezoomButton_Click(object sender, System.EventArgs e)
		{
			autoCenterPrintPage = false;
			Zoom *= Math.Sqrt(2);
		}

		private void ZoomButton_Click(object sender, System.EventArgs e)
		{
			autoCenterPrintPage = false;
			Zoom /= Math.Sqrt(2);
		}

		/// <summary>
		/// Skipped until Load has measured the gaps.
		/// </summary>
		private void PageSetupDialog_Resize(object sender, EventArgs e)
		{
			if (size_diff_x > 0)
			{
				pictureBox1.Width = this.Width - size_diff_x;
				pictureBox1.Height = this.Height - size_diff_y;
				checkedListBox_prjfiles.Height = this.Height - size_diff_y2;
				groupBox_prjfiles.Height = this.Height - size_diff_y3;
			}
		}
		private void checkBox_collate_CheckedChanged(object sender, EventArgs e)
		{
			Document.PrinterSettings.Collate = checkBox_collate.Checked;
		}

		/// <summary>
		/// The collate option is switched off and disabled for a single copy.
		/// </summary>
		private void numericUpDown_copies_ValueChanged(object sender, EventArgs e)
		{
			Document.PrinterSettings.Copies = (short)numericUpDown_copies.Value;
			if (Document.PrinterSettings.Copies < 2)
			{
				checkBox_collate.Checked = false;
				checkBox_collate.Enabled = false;
			}
			else { checkBox_collate.Enabled = true; }
		}
		private void numericUpDown_copies_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			numericUpDown_copies_ValueChanged(sender, e);
		}
		/// <summary>
		/// The document name follows the choice: the project tree text when printing files,
		/// otherwise the circuit description. Turning the option on rebuilds the print collection
		/// from the list.
		/// </summary>
		private void checkBox_prjfiles_checked_CheckedChanged(object sender, EventArgs e)
		{
			page_settings_free_memory();
			checkedListBox_prjfiles.Enabled = checkBox_prjfiles_checked.Checked;
			buttonSelectAll.Enabled = checkBox_prjfiles_checked.Checked;
			buttonInvertSelection.Enabled = checkBox_prjfiles_checked.Checked;
			checkBox_onlyCountPrinted.Enabled = checkBox_prjfiles_checked.Checked;
			update_on_timer = true;
			if (checkBox_prjfiles_checked.Checked)
			{
				Document.DocumentName = prj.circuit_tree.text;
				checkedListBox_prjfiles_SelectedIndexChanged(sender, e);
			}
			else
			{
				Document.DocumentName = circ.description;
				update_on_timer = true;
			}
			get_hidden_drawing_layers_and_update();
		}
		/// <summary>
		/// Rebuilds the project's print collection from the checked items in list order and
		/// requests a render.
		/// </summary>
		private void checkedListBox_prjfiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			page_settings_free_memory();
			update_on_timer = true;
			prj.print_collection.Clear();
			for (int i = 0; i < checkedListBox_prjfiles.Items.Count; i++)
			{
				if (checkedListBox_prjfiles.GetItemChecked(i))
				{
					prj.print_collection.Add((FTCircuit.CircuitModuleItem)checkedListBox_prjfiles.Items[i]);
				}
			}
			update_on_timer = true;
		}
		private void buttonSelectAll_Click(object sender, EventArgs e)
		{
			page_settings_free_memory();
			update_on_timer = true;
			// Only acts when some item is unchecked; SetItemChecked does not raise
			// SelectedIndexChanged, so the collection is rebuilt explicitly.
			if (checkedListBox_prjfiles.CheckedItems.Count < checkedListBox_prjfiles.Items.Count)
			{
				for (int i = 0; i < checkedListBox_prjfiles.Items.Count; i++)
				{
					checkedListBox_prjfiles.SetItemChecked(i, true);
				}
				checkedListBox_prjfiles_SelectedIndexChanged(sender, e);
			}
		}
		private void buttonInvertSelection_Click(object sender, EventArgs e)
		{
			page_settings_free_memory();
			update_on_timer = true;
			for (int i = 0; i < checkedListBox_prjfiles.Items.Count; i++)
			{
				checkedListBox_prjfiles.SetItemChecked(i, !checkedListBox_prjfiles.GetItemChecked(i));
			}
			checkedListBox_prjfiles_SelectedIndexChanged(sender, e);
		}

		private void groupBox_prjfiles_Enter(object sender, EventArgs e)
		{

		}

		private void numericUpDown_zoom_ValueChanged(object sender, EventArgs e)
		{
			if (in_load) return;
			// Rounding the main frame zoom to a percentage filters out echoes of values the code
			// itself displayed: a zoom of 0.5 equals a shown 50 and triggers nothing.
			if ((int)Math.Round(MF._f1e5e_ * 100) != numericUpDown_zoom.Value)
			{
				page_settings_free_memory();
				MF._f1e5e_ = (double)numericUpDown_zoom.Value / 100.0d;
				update_on_timer = true;
			}
		}

		private void numericUpDown_zoom_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			numericUpDown_zoom_ValueChanged(sender, e);
		}

		/// <summary>
		/// The main frame keeps the fit-to-page flag; manual zoom is disabled while fitting.
		/// </summary>
		private void checkBox_fitToPage_CheckedChanged(object sender, EventArgs e)
		{
			page_settings_free_memory();
			MF._f1e5f_ = checkBox_fitToPage.Checked;
			numericUpDown_zoom.Enabled = !checkBox_fitToPage.Checked;
			update_on_timer = true;
		}

		private void PageSetupDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			page_settings_free_memory();
		}

		private void label_hiddenLayers_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Picking a page shows its cached bitmap or requests a render, then refreshes the
		/// hidden-layer label.
		/// </summary>
		private void comboBoxPages_SelectedIndexChanged(object sender, EventArgs e)
		{
			int s = comboBoxPages.SelectedIndex;
			preview_page_no = s;

			if (htPreviewPictures.ContainsKey(preview_page_no))
			{
				stPreview sp1 = (stPreview)htPreviewPictures[preview_page_no];
				pictureBox1.Image = sp1.bitmap;
				MF._f1e5e_ = sp1.zoom;
				ShowZoom(sp1.zoom);
				update_current_page();
			}
			else
			{
				update_on_timer = true;
			}

			get_hidden_drawing_layers_and_update();
		}

		private void checkBox_printToFile_CheckedChanged(object sender, EventArgs e)
		{
			Document.PrinterSettings.PrintToFile = checkBox_printToFile.Checked;
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			SharedResources.OpenHelp(this, "dialog-print");
		}
		/// <summary>
		/// Cancels the form's default help handling and opens the print help page instead.
		/// </summary>
		private void buttonHelp_Cancel(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}
		/// <summary>
		/// On OK, if the dialog's _fcdc_ is set, the shared layer selection is cleared; otherwise a
		/// 256-entry array of the chosen active flags is stored in SharedResources._f3391_. The
		/// cached previews are then dropped and a render is requested.
		/// </summary>
		private void button_view_layers_Click(object sender, EventArgs e)
		{
			try
			{
				_f22d6_.LayerSelectionDialog.LayerEntry[] layers = get_hidden_drawing_layers_and_update();
				if (layers == null) return;

				_f22d6_.LayerSelectionDialog d = new _f22d6_.LayerSelectionDialog(layers);
				if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					if (d._fcdc_)
					{
						SharedResources._f3391_ = null;
					}
					else
					{//OK was pressed
						SharedResources._f3391_ = new bool[256];
						for (int i = 0; i < layers.Length; i++)
						{
							SharedResources._f3391_[i] = layers[i].active;
						}
					}
					get_hidden_drawing_layers_and_update();
					page_settings_free_memory();
					update_on_timer = true;
				}
			}
			catch { }
		}

		/// <summary>
		/// Builds 256 layer entries from either the project's print collection or the single
		/// circuit. Without a shared selection, a layer is active if some circuit lacks it or shows
		/// it; with one, the stored flag decides.
		/// </summary>
		private _f22d6_.LayerSelectionDialog.LayerEntry[] get_hidden_drawing_layers_and_update()
		{
			try
			{
				_f22d6_.LayerSelectionDialog.LayerEntry[] layers = new _f22d6_.LayerSelectionDialog.LayerEntry[256];

				List<FTCircuit> circs = new List<FTCircuit>();
				Dictionary<string, bool>[] desc = new Dictionary<string, bool>[256];
				if (checkBox_prjfiles_checked.Checked && prj != null && prj.circuit_tree != null)
				{
					if (prj.print_collection != null)
					{
						foreach (FTCircuit.CircuitModuleItem pi in prj.print_collection)
						{
							circs.Add(pi.circ);
						}
					}
				}
				else
				{
					circs.Add(circ);
				}
				foreach (FTCircuit ci in circs)
				{
					for (int k = 0; k < ci.DrawingLayers.Layers.Length; k++)
					{
						if (desc[k] == null)
						{
							desc[k] = new Dictionary<string, bool>();
						}
						FTCircuit.DrawingLayer dla = ci.DrawingLayers.Layers[k];
						if (SharedResources._f3391_ == null)
						{
							if (dla == null)
							{
								layers[k].active = true;
							}
						}
						else
						{
							layers[k].active = SharedResources._f3391_[k];
						}

						if (dla != null)
						{
							if (!string.IsNullOrEmpty(dla.description))
							{
								string s = dla.description;
								// Descriptions starting with "~" go through TransProg first; a
								// per-index dictionary drops duplicate descriptions across
								// circuits.
								if (s.StartsWith("~")) s = SharedResources.TransProg(s);
								if (!desc[k].ContainsKey(s))
								{
									desc[k].Add(s, true);
								}
							}
							if (SharedResources._f3391_ == null)
							{
								if (dla.visible) layers[k].active = true;
							}
						}
					}
				}
				int num_hidden = 0;
				for (int k = 0; k < layers.Length; k++)
				{
					if (!layers[k].active) num_hidden++;
					// The name is the index followed by every distinct description, such as "3
					// Text, Notes".
					layers[k].name = k.ToString();
					if (desc[k] != null && desc[k].Count > 0)
					{
						string[] s = new string[desc[k].Count];
						desc[k].Keys.CopyTo(s, 0);
						layers[k].name += " " + string.Join(", ", s);
					}
				}
				// The label appears only when some, but not all, layers are hidden; "#" in the
				// translated text becomes the count.
				if (num_hidden < 1 || num_hidden == layers.Length)
				{
					label_hiddenLayers.Visible = false;
				}
				else
				{
					label_hiddenLayers.Text = "(" + SharedResources.TransProg("~NoOfHiddenLayers").Replace("#", num_hidden.ToString()) + ")";
					label_hiddenLayers.Visible = true;
				}
				return layers;

			}
			catch { }
			return null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and places the controls and wires their events; the margin spinners keep the
		/// NumericUpDown default range of 0 to 100, and the "~" texts use the same key form that
		/// TransProg handles in this class.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(PageSetupDialog));
			this.ButtonCancel = new Button();
			this.ButtonOK = new Button();
			this.groupBox_prjfiles = new GroupBox();
			this.checkBox_prjfiles_checked = new CheckBox();
			this.buttonInvertSelection = new Button();
			this.buttonSelectAll = new Button();
			this.checkedListBox_prjfiles = new CheckedListBox();
			this.groupBox_printer = new GroupBox();
			this.checkBox_printToFile = new CheckBox();
			this.comboBox_printername = new ComboBox();
			this.buttonProperties = new Button();
			this.groupBox_scale = new GroupBox();
			this.label_percent = new Label();
			this.checkBox_fitToPage = new CheckBox();
			this.numericUpDown_zoom = new NumericUpDown();
			this.groupBox_copies = new GroupBox();
			this.checkBox_collate = new CheckBox();
			this.label1 = new Label();
			this.numericUpDown_copies = new NumericUpDown();
			this.groupBox_margins = new GroupBox();
			this.label_mm4 = new Label();
			this.label_mm2 = new Label();
			this.label_mm3 = new Label();
			this.label_mm1 = new Label();
			this.label_bottomMargin = new Label();
			this.label_rightMargin = new Label();
			this.numericUpDown_bottommargin = new NumericUpDown();
			this.numericUpDown_rightmargin = new NumericUpDown();
			this.label3 = new Label();
			this.label2 = new Label();
			this.numericUpDown_topmargin = new NumericUpDown();
			this.numericUpDown_leftmargin = new NumericUpDown();
			this.buttonFirst = new Button();
			this.buttonPrev = new Button();
			this.buttonNext = new Button();
			this.buttonLast = new Button();
			this.PrinterSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.printDialog1 = new PrintDialog();
			this.toolStrip1 = new ToolStrip();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.toolStripButton1page = new ToolStripButton();
			this.toolStripButton2pages = new ToolStripButton();
			this.toolStripButton4pages = new ToolStripButton();
			this.toolStripButton6pages = new ToolStripButton();
			this.toolStripButton9pages = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.toolStripButton5 = new ToolStripButton();
			this.toolStripButton7 = new ToolStripButton();
			this.toolStripButton1 = new ToolStripButton();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.pictureBox1 = new PictureBox();
			this.label_currentPage = new Label();
			this.comboBoxPages = new ComboBox();
			this.labelAllPages = new Label();
			this.buttonHelp = new Button();
			this.button_view_layers = new Button();
			this.label_hiddenLayers = new Label();
			this.checkBox_onlyCountPrinted = new CheckBox();
			this.groupBox_prjfiles.SuspendLayout();
			this.groupBox_printer.SuspendLayout();
			this.groupBox_scale.SuspendLayout();
			((ISupportInitialize)(this.numericUpDown_zoom)).BeginInit();
			this.groupBox_copies.SuspendLayout();
			((ISupportInitialize)(this.numericUpDown_copies)).BeginInit();
			this.groupBox_margins.SuspendLayout();
			((ISupportInitialize)(this.numericUpDown_bottommargin)).BeginInit();
			((ISupportInitialize)(this.numericUpDown_rightmargin)).BeginInit();
			((ISupportInitialize)(this.numericUpDown_topmargin)).BeginInit();
			((ISupportInitialize)(this.numericUpDown_leftmargin)).BeginInit();
			this.toolStrip1.SuspendLayout();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.ButtonCancel.DialogResult = DialogResult.Cancel;
			this.ButtonCancel.Location = new Point(588, 554);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new Size(75, 23);
			this.ButtonCancel.TabIndex = 8;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.ButtonOK.DialogResult = DialogResult.OK;
			this.ButtonOK.Location = new Point(507, 554);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new Size(75, 23);
			this.ButtonOK.TabIndex = 7;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
			// 
			// groupBox_prjfiles
			// 
			this.groupBox_prjfiles.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.groupBox_prjfiles.Controls.Add(this.checkBox_onlyCountPrinted);
			this.groupBox_prjfiles.Controls.Add(this.checkBox_prjfiles_checked);
			this.groupBox_prjfiles.Controls.Add(this.buttonInvertSelection);
			this.groupBox_prjfiles.Controls.Add(this.buttonSelectAll);
			this.groupBox_prjfiles.Controls.Add(this.checkedListBox_prjfiles);
			this.groupBox_prjfiles.Location = new Point(438, 99);
			this.groupBox_prjfiles.Name = "groupBox_prjfiles";
			this.groupBox_prjfiles.Size = new Size(306, 219);
			this.groupBox_prjfiles.TabIndex = 1;
			this.groupBox_prjfiles.TabStop = false;
			// 
			// checkBox_prjfiles_checked
			// 
			this.checkBox_prjfiles_checked.AutoSize = true;
			this.checkBox_prjfiles_checked.Location = new Point(9, -1);
			this.checkBox_prjfiles_checked.Name = "checkBox_prjfiles_checked";
			this.checkBox_prjfiles_checked.Size = new Size(139, 17);
			this.checkBox_prjfiles_checked.TabIndex = 0;
			this.checkBox_prjfiles_checked.Text = "~OptionPrintProjectFiles";
			this.checkBox_prjfiles_checked.UseVisualStyleBackColor = true;
			this.checkBox_prjfiles_checked.CheckedChanged += new EventHandler(this.checkBox_prjfiles_checked_CheckedChanged);
			// 
			// buttonInvertSelection
			// 
			this.buttonInvertSelection.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonInvertSelection.Location = new Point(156, 167);
			this.buttonInvertSelection.Name = "buttonInvertSelection";
			this.buttonInvertSelection.Size = new Size(144, 23);
			this.buttonInvertSelection.TabIndex = 3;
			this.buttonInvertSelection.Text = "~ButtonInvertSelection";
			this.buttonInvertSelection.UseVisualStyleBackColor = true;
			this.buttonInvertSelection.Click += new EventHandler(this.buttonInvertSelection_Click);
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonSelectAll.Location = new Point(6, 167);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new Size(144, 23);
			this.buttonSelectAll.TabIndex = 2;
			this.buttonSelectAll.Text = "~ButtonSelectAll";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new EventHandler(this.buttonSelectAll_Click);
			// 
			// checkedListBox_prjfiles
			// 
			this.checkedListBox_prjfiles.CheckOnClick = true;
			this.checkedListBox_prjfiles.FormattingEnabled = true;
			this.checkedListBox_prjfiles.Location = new Point(6, 19);
			this.checkedListBox_prjfiles.Name = "checkedListBox_prjfiles";
			this.checkedListBox_prjfiles.Size = new Size(294, 139);
			this.checkedListBox_prjfiles.TabIndex = 1;
			this.checkedListBox_prjfiles.SelectedIndexChanged += new EventHandler(this.checkedListBox_prjfiles_SelectedIndexChanged);
			// 
			// groupBox_printer
			// 
			this.groupBox_printer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.groupBox_printer.Controls.Add(this.checkBox_printToFile);
			this.groupBox_printer.Controls.Add(this.comboBox_printername);
			this.groupBox_printer.Controls.Add(this.buttonProperties);
			this.groupBox_printer.Location = new Point(438, 9);
			this.groupBox_printer.Name = "groupBox_printer";
			this.groupBox_printer.Size = new Size(306, 84);
			this.groupBox_printer.TabIndex = 0;
			this.groupBox_printer.TabStop = false;
			this.groupBox_printer.Text = "~LabelPrinter";
			// 
			// checkBox_printToFile
			// 
			this.checkBox_printToFile.AutoSize = true;
			this.checkBox_printToFile.Location = new Point(9, 55);
			this.checkBox_printToFile.Name = "checkBox_printToFile";
			this.checkBox_printToFile.Size = new Size(114, 17);
			this.checkBox_printToFile.TabIndex = 1;
			this.checkBox_printToFile.Text = "~OptionPrintToFile";
			this.checkBox_printToFile.UseVisualStyleBackColor = true;
			this.checkBox_printToFile.CheckedChanged += new EventHandler(this.checkBox_printToFile_CheckedChanged);
			// 
			// comboBox_printername
			// 
			this.comboBox_printername.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_printername.FormattingEnabled = true;
			this.comboBox_printername.Location = new Point(6, 19);
			this.comboBox_printername.Name = "comboBox_printername";
			this.comboBox_printername.Size = new Size(294, 21);
			this.comboBox_printername.TabIndex = 0;
			this.comboBox_printername.SelectedIndexChanged += new EventHandler(this.comboBox_printername_SelectedIndexChanged);
			// 
			// buttonProperties
			// 
			this.buttonProperties.Location = new Point(190, 51);
			this.buttonProperties.Name = "buttonProperties";
			this.buttonProperties.Size = new Size(110, 23);
			this.buttonProperties.TabIndex = 2;
			this.buttonProperties.Text = "~ButtonProperties";
			this.buttonProperties.UseVisualStyleBackColor = true;
			this.buttonProperties.Click += new EventHandler(this.buttonProperties_Click);
			// 
			// groupBox_scale
			// 
			this.groupBox_scale.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.groupBox_scale.Controls.Add(this.label_percent);
			this.groupBox_scale.Controls.Add(this.checkBox_fitToPage);
			this.groupBox_scale.Controls.Add(this.numericUpDown_zoom);
			this.groupBox_scale.Location = new Point(438, 414);
			this.groupBox_scale.Name = "groupBox_scale";
			this.groupBox_scale.Size = new Size(306, 51);
			this.groupBox_scale.TabIndex = 5;
			this.groupBox_scale.TabStop = false;
			this.groupBox_scale.Text = "~LabelScale";
			// 
			// label_percent
			// 
			this.label_percent.AutoSize = true;
			this.label_percent.Location = new Point(99, 23);
			this.label_percent.Name = "label_percent";
			this.label_percent.Size = new Size(15, 13);
			this.label_percent.TabIndex = 2;
			this.label_percent.Text = "%";
			// 
			// checkBox_fitToPage
			// 
			this.checkBox_fitToPage.AutoSize = true;
			this.checkBox_fitToPage.Location = new Point(128, 22);
			this.checkBox_fitToPage.Name = "checkBox_fitToPage";
			this.checkBox_fitToPage.Size = new Size(136, 17);
			this.checkBox_fitToPage.TabIndex = 1;
			this.checkBox_fitToPage.Text = "~OptionFitToPaperSize";
			this.checkBox_fitToPage.UseVisualStyleBackColor = true;
			this.checkBox_fitToPage.CheckedChanged += new EventHandler(this.checkBox_fitToPage_CheckedChanged);
			// 
			// numericUpDown_zoom
			// 
			this.numericUpDown_zoom.Location = new Point(22, 21);
			this.numericUpDown_zoom.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDown_zoom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown_zoom.Name = "numericUpDown_zoom";
			this.numericUpDown_zoom.Size = new Size(71, 20);
			this.numericUpDown_zoom.TabIndex = 0;
			this.numericUpDown_zoom.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericUpDown_zoom.ValueChanged += new EventHandler(this.numericUpDown_zoom_ValueChanged);
			this.numericUpDown_zoom.KeyUp += new KeyEventHandler(this.numericUpDown_zoom_KeyUp);
			// 
			// groupBox_copies
			// 
			this.groupBox_copies.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.groupBox_copies.Controls.Add(this.checkBox_collate);
			this.groupBox_copies.Controls.Add(this.label1);
			this.groupBox_copies.Controls.Add(this.numericUpDown_copies);
			this.groupBox_copies.Location = new Point(438, 353);
			this.groupBox_copies.Name = "groupBox_copies";
			this.groupBox_copies.Size = new Size(306, 55);
			this.groupBox_copies.TabIndex = 4;
			this.groupBox_copies.TabStop = false;
			this.groupBox_copies.Text = "~LabelCopies";
			// 
			// checkBox_collate
			// 
			this.checkBox_collate.AutoSize = true;
			this.checkBox_collate.Location = new Point(216, 22);
			this.checkBox_collate.Name = "checkBox_collate";
			this.checkBox_collate.Size = new Size(132, 17);
			this.checkBox_collate.TabIndex = 2;
			this.checkBox_collate.Text = "~OptionCollatePrintout";
			this.checkBox_collate.UseVisualStyleBackColor = true;
			this.checkBox_collate.CheckedChanged += new EventHandler(this.checkBox_collate_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(14, 23);
			this.label1.Name = "label1";
			this.label1.Size = new Size(120, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "~LabelNumberOfCopies";
			// 
			// numericUpDown_copies
			// 
			this.numericUpDown_copies.Location = new Point(124, 21);
			this.numericUpDown_copies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown_copies.Name = "numericUpDown_copies";
			this.numericUpDown_copies.Size = new Size(65, 20);
			this.numericUpDown_copies.TabIndex = 1;
			this.numericUpDown_copies.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown_copies.ValueChanged += new EventHandler(this.numericUpDown_copies_ValueChanged);
			this.numericUpDown_copies.KeyUp += new KeyEventHandler(this.numericUpDown_copies_KeyUp);
			// 
			// groupBox_margins
			// 
			this.groupBox_margins.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.groupBox_margins.Controls.Add(this.label_mm4);
			this.groupBox_margins.Controls.Add(this.label_mm2);
			this.groupBox_margins.Controls.Add(this.label_mm3);
			this.groupBox_margins.Controls.Add(this.label_mm1);
			this.groupBox_margins.Controls.Add(this.label_bottomMargin);
			this.groupBox_margins.Controls.Add(this.label_rightMargin);
			this.groupBox_margins.Controls.Add(this.numericUpDown_bottommargin);
			this.groupBox_margins.Controls.Add(this.numericUpDown_rightmargin);
			this.groupBox_margins.Controls.Add(this.label3);
			this.groupBox_margins.Controls.Add(this.label2);
			this.groupBox_margins.Controls.Add(this.numericUpDown_topmargin);
			this.groupBox_margins.Controls.Add(this.numericUpDown_leftmargin);
			this.groupBox_margins.Location = new Point(438, 471);
			this.groupBox_margins.Name = "groupBox_margins";
			this.groupBox_margins.Size = new Size(306, 71);
			this.groupBox_margins.TabIndex = 6;
			this.groupBox_margins.TabStop = false;
			this.groupBox_margins.Text = "~LabelPageMargins";
			// 
			// label_mm4
			// 
			this.label_mm4.AutoSize = true;
			this.label_mm4.Location = new Point(280, 45);
			this.label_mm4.Name = "label_mm4";
			this.label_mm4.Size = new Size(23, 13);
			this.label_mm4.TabIndex = 10;
			this.label_mm4.Text = "mm";
			// 
			// label_mm2
			// 
			this.label_mm2.AutoSize = true;
			this.label_mm2.Location = new Point(280, 20);
			this.label_mm2.Name = "label_mm2";
			this.label_mm2.Size = new Size(23, 13);
			this.label_mm2.TabIndex = 9;
			this.label_mm2.Text = "mm";
			// 
			// label_mm3
			// 
			this.label_mm3.AutoSize = true;
			this.label_mm3.Location = new Point(121, 45);
			this.label_mm3.Name = "label_mm3";
			this.label_mm3.Size = new Size(23, 13);
			this.label_mm3.TabIndex = 8;
			this.label_mm3.Text = "mm";
			// 
			// label_mm1
			// 
			this.label_mm1.AutoSize = true;
			this.label_mm1.Location = new Point(121, 20);
			this.label_mm1.Name = "label_mm1";
			this.label_mm1.Size = new Size(23, 13);
			this.label_mm1.TabIndex = 3;
			this.label_mm1.Text = "mm";
			// 
			// label_bottomMargin
			// 
			this.label_bottomMargin.AutoSize = true;
			this.label_bottomMargin.Location = new Point(157, 45);
			this.label_bottomMargin.Name = "label_bottomMargin";
			this.label_bottomMargin.Size = new Size(105, 13);
			this.label_bottomMargin.TabIndex = 6;
			this.label_bottomMargin.Text = "~LabelBottomMargin";
			// 
			// label_rightMargin
			// 
			this.label_rightMargin.AutoSize = true;
			this.label_rightMargin.Location = new Point(157, 20);
			this.label_rightMargin.Name = "label_rightMargin";
			this.label_rightMargin.Size = new Size(97, 13);
			this.label_rightMargin.TabIndex = 4;
			this.label_rightMargin.Text = "~LabelRightMargin";
			// 
			// numericUpDown_bottommargin
			// 
			this.numericUpDown_bottommargin.Location = new Point(222, 43);
			this.numericUpDown_bottommargin.Name = "numericUpDown_bottommargin";
			this.numericUpDown_bottommargin.Size = new Size(52, 20);
			this.numericUpDown_bottommargin.TabIndex = 7;
			this.numericUpDown_bottommargin.ValueChanged += new EventHandler(this.myMargins_Event);
			this.numericUpDown_bottommargin.KeyUp += new KeyEventHandler(this.myMargins_KeyUp);
			// 
			// numericUpDown_rightmargin
			// 
			this.numericUpDown_rightmargin.Location = new Point(222, 17);
			this.numericUpDown_rightmargin.Name = "numericUpDown_rightmargin";
			this.numericUpDown_rightmargin.Size = new Size(52, 20);
			this.numericUpDown_rightmargin.TabIndex = 5;
			this.numericUpDown_rightmargin.ValueChanged += new EventHandler(this.myMargins_Event);
			this.numericUpDown_rightmargin.KeyUp += new KeyEventHandler(this.myMargins_KeyUp);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(10, 45);
			this.label3.Name = "label3";
			this.label3.Size = new Size(91, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "~LabelTopMargin";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(10, 20);
			this.label2.Name = "label2";
			this.label2.Size = new Size(90, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "~LabelLeftMargin";
			// 
			// numericUpDown_topmargin
			// 
			this.numericUpDown_topmargin.Location = new Point(63, 43);
			this.numericUpDown_topmargin.Name = "numericUpDown_topmargin";
			this.numericUpDown_topmargin.Size = new Size(52, 20);
			this.numericUpDown_topmargin.TabIndex = 3;
			this.numericUpDown_topmargin.ValueChanged += new EventHandler(this.myMargins_Event);
			this.numericUpDown_topmargin.KeyUp += new KeyEventHandler(this.myMargins_KeyUp);
			// 
			// numericUpDown_leftmargin
			// 
			this.numericUpDown_leftmargin.Location = new Point(63, 17);
			this.numericUpDown_leftmargin.Name = "numericUpDown_leftmargin";
			this.numericUpDown_leftmargin.Size = new Size(52, 20);
			this.numericUpDown_leftmargin.TabIndex = 1;
			this.numericUpDown_leftmargin.ValueChanged += new EventHandler(this.myMargins_Event);
			this.numericUpDown_leftmargin.KeyUp += new KeyEventHandler(this.myMargins_KeyUp);
			// 
			// buttonFirst
			// 
			this.buttonFirst.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonFirst.Location = new Point(9, 535);
			this.buttonFirst.Name = "buttonFirst";
			this.buttonFirst.Size = new Size(92, 23);
			this.buttonFirst.TabIndex = 14;
			this.buttonFirst.Text = "~ButtonGotoFirstPage";
			this.buttonFirst.UseVisualStyleBackColor = true;
			this.buttonFirst.Click += new EventHandler(this.firstpage_Event);
			// 
			// buttonPrev
			// 
			this.buttonPrev.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonPrev.Location = new Point(106, 535);
			this.buttonPrev.Name = "buttonPrev";
			this.buttonPrev.Size = new Size(92, 23);
			this.buttonPrev.TabIndex = 15;
			this.buttonPrev.Text = "~ButtonGotoPreviousPage";
			this.buttonPrev.UseVisualStyleBackColor = true;
			this.buttonPrev.Click += new EventHandler(this.prev_Event);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonNext.Location = new Point(203, 535);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new Size(92, 23);
			this.buttonNext.TabIndex = 16;
			this.buttonNext.Text = "~ButtonGotoNextPage";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new EventHandler(this.next_Event);
			// 
			// buttonLast
			// 
			this.buttonLast.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonLast.Location = new Point(300, 535);
			this.buttonLast.Name = "buttonLast";
			this.buttonLast.Size = new Size(92, 23);
			this.buttonLast.TabIndex = 17;
			this.buttonLast.Text = "~ButtonGotoLastPage";
			this.buttonLast.UseVisualStyleBackColor = true;
			this.buttonLast.Click += new EventHandler(this.lastpage_Event);
			// 
			// PrinterSetupDialog
			// 
			this.PrinterSetupDialog.EnableMetric = true;
			this.PrinterSetupDialog.ShowNetwork = false;
			// 
			// printDialog1
			// 
			this.printDialog1.UseEXDialog = true;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = DockStyle.None;
			this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip1.ImageScalingSize = new Size(32, 32);
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
				this.toolStripSeparator2,
				this.toolStripButton1page,
				this.toolStripButton2pages,
				this.toolStripButton4pages,
				this.toolStripButton6pages,
				this.toolStripButton9pages,
				this.toolStripSeparator1,
				this.toolStripButton5,
				this.toolStripButton7,
				this.toolStripButton1,
				this.toolStripSeparator3});
			this.toolStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip1.Location = new Point(0, 9);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Padding = new Padding(0);
			this.toolStrip1.RenderMode = ToolStripRenderMode.System;
			this.toolStrip1.Size = new Size(308, 39);
			this.toolStrip1.TabIndex = 10;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(6, 39);
			// 
			// toolStripButton1page
			// 
			this.toolStripButton1page.CheckOnClick = true;
			this.toolStripButton1page.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButton1page.Image = ((Image)(resources.GetObject("toolStripButton1page.Image")));
			this.toolStripButton1page.ImageTransparentColor = Color.Magenta;
			this.toolStripButton1page.Name = "toolStripButton1page";
			this.toolStripButton1page.Size = new Size(36, 36);
			this.toolStripButton1page.Text = "toolStripButton1";
			this.toolStripButton1page.Click += new EventHandler(this.toolStripButton1page_Click);
			// 
			// toolStripButton2pages
			// 
			this.toolStripButton2pages.CheckOnClick = true;
			this.toolStripButton2pages.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButton2pages.Image = ((Image)(resources.GetObject("toolStripButton2pages.Image")));
			this.toolStripButton2pages.ImageTransparentColor = Color.Magenta;
			this.toolStripButton2pages.Name = "toolStripButton2pages";
			this.toolStripButton2pages.Size = new Size(36, 36);
			this.toolStripButton2pages.Text = "toolStripButton1";
			this.toolStripButton2pages.Click += new EventHandler(this.toolStripButton2pages_Click);
			// 
			// toolStripButton4pages
			// 
			this.toolStripButton4pages.CheckOnClick = true;
			this.toolStripButton4pages.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButton4pages.Image = ((Image)(resources.GetObject("toolStripButton4pages.Image")));
			this.toolStripButton4pages.ImageTransparentColor = Color.Magenta;
			this.toolStripButton4pages.Name = "toolStripButton4pages";
			this.toolStripButton4pages.Size = new Size(36, 36);
			this.toolStripButton4pages.Text = "toolStripButton3";
			this.toolStripButton4pages.Click += new EventHandler(this.toolStripButton4pages_Click);
			// 
			// toolStripButton6pages
			// 
			this.toolStripButton6pages.CheckOnClick = true;
			this.toolStripButton6pages.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButton6pages.Image = ((Image)(resources.GetObject("toolStripButton6pages.Image")));
			this.toolStripButton6pages.ImageTransparentColor = Color.Magenta;
			this.toolStripButton6pages.Name = "toolStripButton6pages";
			this.toolStripButton6pages.Size = new Size(36, 36);
			this.toolStripButton6pages.Text = "toolStripButton3";
			this.toolStripButton6pages.Click += new EventHandler(this.toolStripButton6pages_Click);
			// 
			// toolStripButton9pages
			// 
			this.toolStripButton9pages.CheckOnClick = true;
			this.toolStripButton9pages.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButton9pages.Image = ((Image)(resources.GetObject("toolStripButton9pages.Image")));
			this.toolStripButton9pages.ImageTransparentColor = Color.Magenta;
			this.toolStripButton9pages.Name = "toolStripButton9pages";
			this.toolStripButton9pages.Size = new Size(36, 36);
			this.toolStripButton9pages.Text = "toolStripButton3";
			this.toolStripButton9pages.Click += new EventHandler(this.toolStripButton9pages_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 39);
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButton5.Image = ((Image)(resources.GetObject("toolStripButton5.Image")));
			this.toolStripButton5.ImageTransparentColor = Color.Magenta;
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Size = new Size(36, 36);
			this.toolStripButton5.Text = "toolStripButton3";
			this.toolStripButton5.Click += new EventHandler(this.DezoomButton_Click);
			// 
			// toolStripButton7
			// 
			this.toolStripButton7.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButton7.Image = ((Image)(resources.GetObject("toolStripButton7.Image")));
			this.toolStripButton7.ImageTransparentColor = Color.Magenta;
			this.toolStripButton7.Name = "toolStripButton7";
			this.toolStripButton7.Size = new Size(36, 36);
			this.toolStripButton7.Text = "toolStripButton7";
			this.toolStripButton7.Click += new EventHandler(this.ZoomButton_Click);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new Size(36, 36);
			this.toolStripButton1.Text = "toolStripButton1";
			this.toolStripButton1.Click += new EventHandler(this.AutoCenter_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(6, 39);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new Point(9, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(420, 448);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 13;
			this.pictureBox1.TabStop = false;
			// 
			// label_currentPage
			// 
			this.label_currentPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.label_currentPage.AutoSize = true;
			this.label_currentPage.Location = new Point(12, 495);
			this.label_currentPage.Name = "label_currentPage";
			this.label_currentPage.Size = new Size(99, 13);
			this.label_currentPage.TabIndex = 11;
			this.label_currentPage.Text = "~LabelCurrentPage";
			// 
			// comboBoxPages
			// 
			this.comboBoxPages.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.comboBoxPages.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxPages.FormattingEnabled = true;
			this.comboBoxPages.Location = new Point(73, 492);
			this.comboBoxPages.Name = "comboBoxPages";
			this.comboBoxPages.Size = new Size(317, 21);
			this.comboBoxPages.TabIndex = 12;
			this.comboBoxPages.SelectedIndexChanged += new EventHandler(this.comboBoxPages_SelectedIndexChanged);
			// 
			// labelAllPages
			// 
			this.labelAllPages.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.labelAllPages.AutoSize = true;
			this.labelAllPages.Location = new Point(394, 495);
			this.labelAllPages.Name = "labelAllPages";
			this.labelAllPages.Size = new Size(21, 13);
			this.labelAllPages.TabIndex = 13;
			this.labelAllPages.Text = "/ 1";
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonHelp.Location = new Point(669, 554);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new Size(75, 23);
			this.buttonHelp.TabIndex = 9;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
			// 
			// button_view_layers
			// 
			this.button_view_layers.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button_view_layers.Location = new Point(444, 324);
			this.button_view_layers.Name = "button_view_layers";
			this.button_view_layers.Size = new Size(144, 23);
			this.button_view_layers.TabIndex = 2;
			this.button_view_layers.Text = "~MenuItemViewDrawingLayers";
			this.button_view_layers.UseVisualStyleBackColor = true;
			this.button_view_layers.Click += new EventHandler(this.button_view_layers_Click);
			// 
			// label_hiddenLayers
			// 
			this.label_hiddenLayers.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.label_hiddenLayers.AutoSize = true;
			this.label_hiddenLayers.Location = new Point(595, 329);
			this.label_hiddenLayers.Name = "label_hiddenLayers";
			this.label_hiddenLayers.Size = new Size(104, 13);
			this.label_hiddenLayers.TabIndex = 3;
			this.label_hiddenLayers.Text = "~NoOfHiddenLayers";
			this.label_hiddenLayers.Click += new EventHandler(this.label_hiddenLayers_Click);
			// 
			// checkBox_onlyCountPrinted
			// 
			this.checkBox_onlyCountPrinted.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.checkBox_onlyCountPrinted.AutoSize = true;
			this.checkBox_onlyCountPrinted.Location = new Point(6, 196);
			this.checkBox_onlyCountPrinted.Name = "checkBox_onlyCountPrinted";
			this.checkBox_onlyCountPrinted.Size = new Size(145, 17);
			this.checkBox_onlyCountPrinted.TabIndex = 5;
			this.checkBox_onlyCountPrinted.Text = "~CountOnlyPrintedPages";
			this.checkBox_onlyCountPrinted.UseVisualStyleBackColor = true;
			// 
			// PageSetupDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new Size(756, 589);
			this.Controls.Add(this.label_hiddenLayers);
			this.Controls.Add(this.button_view_layers);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.labelAllPages);
			this.Controls.Add(this.comboBoxPages);
			this.Controls.Add(this.label_currentPage);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.buttonLast);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonPrev);
			this.Controls.Add(this.buttonFirst);
			this.Controls.Add(this.groupBox_margins);
			this.Controls.Add(this.groupBox_copies);
			this.Controls.Add(this.groupBox_scale);
			this.Controls.Add(this.groupBox_printer);
			this.Controls.Add(this.groupBox_prjfiles);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(750, 549);
			this.Name = "PageSetupDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "~TitlePrint";
			this.FormClosed += new FormClosedEventHandler(this.PageSetupDialog_FormClosed);
			this.Load += new EventHandler(this.PageSetupDialog_Load);
			this.Resize += new EventHandler(this.PageSetupDialog_Resize);
			this.groupBox_prjfiles.ResumeLayout(false);
			this.groupBox_prjfiles.PerformLayout();
			this.groupBox_printer.ResumeLayout(false);
			this.groupBox_printer.PerformLayout();
			this.groupBox_scale.ResumeLayout(false);
			this.groupBox_scale.PerformLayout();
			((ISupportInitialize)(this.numericUpDown_zoom)).EndInit();
			this.groupBox_copies.ResumeLayout(false);
			this.groupBox_copies.PerformLayout();
			((ISupportInitialize)(this.numericUpDown_copies)).EndInit();
			this.groupBox_margins.ResumeLayout(false);
			this.groupBox_margins.PerformLayout();
			((ISupportInitialize)(this.numericUpDown_bottommargin)).EndInit();
			((ISupportInitialize)(this.numericUpDown_rightmargin)).EndInit();
			((ISupportInitialize)(this.numericUpDown_topmargin)).EndInit();
			((ISupportInitialize)(this.numericUpDown_leftmargin)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
