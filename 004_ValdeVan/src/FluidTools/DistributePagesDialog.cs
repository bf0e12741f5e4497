/*
 * Lets the user split a row of component clusters across several pages and shows the result in a
 * live preview. The caller passes the clusters, a rectangle per component ID, a unit, a module
 * scale and a page width. On load, InitializeDialog measures each cluster, shifts all of them so
 * the leftmost starts at x = 0, and proposes page breaks. Each control change or break drag
 * rewrites the shared breaks list and calls UpdatePreview, which regroups clusters into pages in
 * UserClusters, renders a bitmap and rebuilds breaks from the page edges. Preview_Paint then draws
 * that bitmap and the lines, using the scale and offset UpdatePreview stored.
 */
namespace FluidTools {
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using GalriVia;
	using System;
	using System.Linq;

	public class DistributePagesDialog : System.Windows.Forms.Form {
		public System.Windows.Forms.Button buttonHelp;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		public GalriVia.FTUnitLength Unit;
		private GalriVia.FTKB kb;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericPages;
		private System.Windows.Forms.CheckBox checkConnectionLines;
		private List<List<GalriVia.FTComponent>> clusters;
		/// <summary>
		/// Bounds of each component by ID; a component without an entry makes InitializeDialog
		/// throw KeyNotFoundException.
		/// </summary>
		private Dictionary<long, RectangleD> componentRects;
		private LibraryWindow._c19_ previewPanel;
		private Bitmap previewBitmap;
		/// <summary>
		/// Per page, the shift of its last cluster; Preview_Paint and the mouse handlers add it to
		/// a break's x.
		/// </summary>
		private double[] pageOffsets;
		/// <summary>
		/// Right edge of each cluster after the shift to x = 0, in the order of clusters.
		/// </summary>
		private double[] clusterRights;
		/// <summary>
		/// Shift of each cluster in the preview, filled in page order by UpdatePreview.
		/// </summary>
		private double[] clusterOffsets;
		public bool DrawConnectionLines = true;
		public bool InsertSingleInterruptions = true;
		public List<DistributePagesHelpers.PageClusters> UserClusters = new List<DistributePagesHelpers.PageClusters>();
		private double viewOffset;
		private RectangleD totalRect;
		/// <summary>
		/// 	Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Gap between blocks in internal units, four per millimetre outside module mode, so the
		/// default 96 is 24 mm.
		/// </summary>
		public double BlockDistance = 96;

		/// <summary>
		/// Fixed en-US format, so the distance text always uses a period as decimal separator
		/// whatever the user's culture.
		/// </summary>
		public System.Globalization.NumberFormatInfo NumberFormat = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboUnits;
		private System.Windows.Forms.TextBox textDistance;
		/// <summary>
		/// Break x positions in shifted coordinates; user or auto breaks going into UpdatePreview,
		/// page right edges coming out.
		/// </summary>
		private List<double> breaks = new List<double>();
		private List<double> autoBreaks = new List<double>();
		private double viewScale = 1;
		/// <summary>
		/// Index into breaks of the line being dragged, or -1 when none is.
		/// </summary>
		private int draggedBreak = -1;
		private double moduleScale = 1.0f;
		private double pageWidth = 1000.0f;
		private CheckBox checkSingleInterruptions;
		/// <summary>
		/// Cluster bounds, shifted so the leftmost cluster starts at x = 0.
		/// </summary>
		private Dictionary<List<FTComponent>, RectangleD> cluster_rects = new Dictionary<List<FTComponent>, RectangleD>();
		private Button buttonCalculate;

		/// <summary>
		/// Inverse of ToInternalDistance: 96 gives 24 in mm, and with module scale 1 gives 96 / 1 /
		/// 1.5 / 4 = 16.
		/// </summary>
		private double GetDistanceInUnit() {
			if (Unit != GalriVia.FTUnitLength.Unit_Modul) {
				return FTConvert.UnitLengthFromMM(BlockDistance / 4, Unit);
			}

			return BlockDistance / moduleScale / 1.5 / 4;
		}

		/// <summary>
		/// 24 mm becomes 24 * 4 = 96; 16 modules at scale 1 become 16 * 1.5 * 1 * 4 = 96.
		/// </summary>
		public double ToInternalDistance(double val) {
			if (Unit == GalriVia.FTUnitLength.Unit_Modul) {
				return val * 1.5 * moduleScale * 4;
			}

			return FTConvert.UnitLengthToMM(val, Unit) * 4;
		}

		/// <summary>
		/// Only stores the inputs; measuring and break calculation wait for InitializeDialog, which
		/// Form_Load runs once the controls exist.
		/// </summary>
		public DistributePagesDialog(FTKB kb, List<List<FTComponent>> cluster_list, Dictionary<long, RectangleD> rects, FTUnitLength unit, double scale, double page_width) {
			InitializeComponent();
			this.kb = kb;
			clusters = cluster_list;
			componentRects = rects;
			Unit = unit;
			moduleScale = scale;
			pageWidth = page_width;
		}

		public void InitializeDialog() {
			double minx = double.MaxValue;
			foreach (var cluster in clusters) {
				var r = new RectangleD();
				foreach (var comp in cluster) {
					var cc = comp.Clone(true, false, true);
					// A width under 1 counts as still empty, so the first rectangle replaces it
					// and later ones are merged in.
					if (r.Width < 1) {
						r = componentRects[cc.ID];
					} else {
						r.Combine(componentRects[cc.ID]);
					}
				}
				cluster_rects[cluster] = r;
				if (r.Left < minx) {
					minx = r.Left;
				}
			}

			clusterRights = new double[clusters.Count];
			totalRect = new RectangleD();
			{
				var off = 0;
				foreach (var cluster in clusters) {
					var r = cluster_rects[cluster];
					// All later x values, breaks and page widths count from the leftmost cluster's
					// left edge.
					r.Offset(-minx, 0);
					cluster_rects[cluster] = r;
					clusterRights[off++] = r.Right;
					if (totalRect.Width < 1) {
						totalRect = r;
					} else {
						totalRect.Combine(r);
					}
				}
			}

			// At most one page per cluster; set before Value below, since NumericUpDown rejects a
			// Value above Maximum.
			numericPages.Maximum = clusters.Count;
			checkConnectionLines.Checked = DrawConnectionLines;
			checkSingleInterruptions.Checked = InsertSingleInterruptions;
			// The designer lists mm, cm and in; this adds index 3, which the selection code maps
			// to Unit_Modul.
			comboUnits.Items.Add("M");
			// This fires TextDistance_TextChanged, and SelectedIndex below fires
			// ComboUnits_SelectedIndexChanged; both reparse this text into BlockDistance, so it
			// must be written first.
			textDistance.Text = string.Format(NumberFormat, "{0:G}", GetDistanceInUnit());

			if (Unit == FTUnitLength.Unit_mm) {
				comboUnits.SelectedIndex = 0;
			} else if (Unit == FTUnitLength.Unit_cm) {
				comboUnits.SelectedIndex = 1;
			} else if (Unit == FTUnitLength.Unit_in) {
				comboUnits.SelectedIndex = 2;
			} else if (Unit == FTUnitLength.Unit_Modul) {
				comboUnits.SelectedIndex = 3;
			}

			numericPages.TextChanged += new EventHandler(NumericPages_TextChanged);
			autoBreaks = CalculateAutoBreaks();
			// CalculateAutoBreaks returns at most clusters.Count - 1 breaks, so this stays within
			// Maximum; if the value changes, ApplyPageCount copies autoBreaks into breaks.
			numericPages.Value = autoBreaks.Count + 1;
			UpdatePreview(true);
		}

		void Form_Load(object sender, System.EventArgs e) {
			GalriVia.SharedResources.TranslateControls(this);
			GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, new System.ComponentModel.CancelEventHandler(HelpRequested));
			// The window title reuses the translated menu text without its trailing periods.
			Text = GalriVia.SharedResources.TransProg("~MenuItemDistributeToMultiplePages").TrimEnd(new char[] {'.'});
			InitializeDialog();
		}

		/// <summary>
		/// Uses the scale and centring offset from the last UpdatePreview; FromScreenX is its
		/// inverse.
		/// </summary>
		int ToScreenX(double x) {
			return (int)Math.Round(x * viewScale + viewOffset);
		}

		double FromScreenX(int x) {
			return (x - viewOffset) / viewScale;
		}

		/// <summary>
		/// Greedy packing: pageWidth 1000, BlockDistance 96 and right edges 400, 800, 1100 give 800
		/// + 96 + 96 = 992 (fits), then 1100 + 192 + 96 = 1388 (too wide), so the result is one
		/// break at 800.
		/// </summary>
		List<double> CalculateAutoBreaks() {
			var l = new List<double>();
			try {
				double xo = 0;
				var begin = xo;
				double dd = 0;
				foreach (var cluster in clusters) {
					var r = cluster_rects[cluster];
					// begin equals xo on the first cluster and right after a break, so a page
					// never breaks before holding a cluster.
					if (begin > xo && r.Right + dd + BlockDistance - xo > pageWidth) {
						l.Add(begin);
						xo = begin;
						dd = 0;
					} else {
						dd += BlockDistance;
					}
					begin = r.Right;
				}
			} catch {
				l.Clear();
			}
			return l;
		}

		private void UpdatePreview(bool consider_user_breaks) {
			try {
				var circuit = new FTCircuit(kb);
				int off = 0;
				var w = previewPanel.Width;
				var h = previewPanel.Height;
				clusterOffsets = new double[clusters.Count];
				try {
					// Exactly one break per cluster is replaced by the cluster right edges, giving
					// one page per cluster.
					if (breaks.Count == cluster_rects.Count) {
						{
							int i = 0;
							foreach (var r in cluster_rects.Values) {
								breaks[i++] = r.X + r.Width;
							}
						}
					}
				} catch {
				}
				// The grouping below expects ascending breaks.
				breaks.Sort();
				UserClusters.Clear();
				if (consider_user_breaks && breaks.Count > 0) {
					// A closing break gives clusters past the last break a page; the 2-unit margin
					// avoids adding one at the far right twice.
					if (breaks[breaks.Count - 1] + 2 < totalRect.Right) {
						breaks.Add(totalRect.Right);
					}
					var uncons = new List<List<FTComponent>>(clusters);

					for (int i = 0; i < breaks.Count; i++) {
						var breakpoint = breaks[i];
						var ur = new RectangleD();
						var cr = new DistributePagesHelpers.PageClusters();
						foreach (var cluster in uncons) {
							var r = cluster_rects[cluster];
							// A cluster joins the first break its right edge reaches, up to 5
							// units past it, and is then removed from uncons.
							if (r.Right - 5 < breakpoint) {
								cr.Clusters.Add(cluster);
								if (ur.Width < 1) {
									ur = r;
								} else {
									ur.Combine(r);
								}
							}
						}
						foreach (var cluster in cr.Clusters) {
							uncons.Remove(cluster);
						}
						cr.Bounding = ur;
						// A break with no clusters left produces no page.
						if (cr.Clusters.Count > 0) {
							UserClusters.Add(cr);
						}
					}
				} else if ((int)numericPages.Value < 2) {
					var cr = new DistributePagesHelpers.PageClusters();

					foreach (var cluster in clusters) {
						if (cr.Bounding.Width < 1) {
							cr.Bounding = cluster_rects[cluster];
						} else {
							cr.Bounding.Combine(cluster_rects[cluster]);
						}
						cr.Clusters.Add(cluster);
					}
					UserClusters.Add(cr);
				} else {
					foreach (var cluster in clusters) {
						var cr = new DistributePagesHelpers.PageClusters();
							cr.Bounding = cluster_rects[cluster];
						cr.Clusters.Add(cluster);
						UserClusters.Add(cr);
					}
				}

				pageOffsets = new double[UserClusters.Count];
				// Rebuilt below with one entry per page, so breaks and pageOffsets match index for
				// index.
				breaks.Clear();
					{
						{
							double visual_padding = BlockDistance;
						double x = 0;
						int g = 0;
						foreach (var uc in UserClusters) {
							if (uc.Clusters.Count > 0) {
								var kk = 0;
								foreach (var cluster in uc.Clusters) {
									// Padding is only added between clusters of the same page, as
									// kk restarts at 0 for each page.
									if (kk++ > 0)
										x += visual_padding;
									foreach (var comp in cluster) {
										var cc = comp.Clone(true, false, true);
										circuit.Components.Add(cc);
										cc.GraphProps.MoveOrigin(x, 0);
									}
									clusterOffsets[off] = x;
									off++;
								}
								pageOffsets[g++] = x;
								breaks.Add(uc.Bounding.Right);
							}
						}
						// Fits the content plus the accumulated gaps into the panel; 812×237
						// pixels and content 4000×300 give min(0.79, 0.203) = 0.203.
						double z = Math.Min(h / totalRect.Height, w / (totalRect.Width + x));
						{
							// Centres the content horizontally, never shifting it left of the
							// panel.
							double of = (w - z * (totalRect.Width + x)) / 2;
							if (of < 0) {
								of = 0;
							}
							viewScale = z * 0.99;
							viewOffset = of;
							using (var gr = previewPanel.CreateGraphics()) {
								var b = circuit.GetBitmap(gr, w, h, z, false);
								// The previous bitmap is disposed before being replaced.
								if (previewBitmap != null) {
									previewBitmap.Dispose();
								}
								previewBitmap = b;
							}
							circuit.Components = null;
						}
					}
				}
			} catch {
				// On failure only the lines are painted.
				previewBitmap = null;
			}
		}


		void buttonHelp_Click(object sender, System.EventArgs e) {
			GalriVia.SharedResources.OpenHelp(this, "split-objects");
		}

		void HelpRequested(object sender, System.ComponentModel.CancelEventArgs e) {
			e.Cancel = true;
			buttonHelp_Click(sender, new System.EventArgs());
		}

		/// <summary>
		/// Copies the checkbox states into the public fields; the button's DialogResult then closes
		/// the form.
		/// </summary>
		void ButtonOK_Click(object sender, System.EventArgs e) {
			try {
				DrawConnectionLines = checkConnectionLines.Checked;
				InsertSingleInterruptions = checkSingleInterruptions.Checked;
			} catch {
			}
		}

		void Preview_Paint(object sender, PaintEventArgs e) {
			try {
				if (previewBitmap != null) {
					e.Graphics.DrawImage(previewBitmap, new Point(0, 0));
				}
				// Grey line at each cluster's right edge, pairing clusterRights[i] with
				// clusterOffsets[i].
				for (int i = 0; i < clusterRights.Length; i++) {
					double x = clusterRights[i];
					double d0 = clusterOffsets[i];
					int dd = ToScreenX(x + d0);
					e.Graphics.DrawLine(GalriVia.SharedResources.GetPen(Color.DarkGray, 1), dd, 0, dd, previewPanel.Height);
				}
				int last = 0;
				// Page width in pixels plus viewOffset; a red line marks where a page of that
				// width, counted from the previous break, would end if it ends before this break.
				int percount = ToScreenX(pageWidth);
				for (int i = 0; i < breaks.Count; i++) {
					double x = breaks[i];
					double d0 = pageOffsets[i];
					int dd = ToScreenX(x + d0);
					e.Graphics.DrawLine(GalriVia.SharedResources.GetPen(Color.Blue, 3), dd, 0, dd, previewPanel.Height);
					if (last + percount < dd - 1) {
						e.Graphics.DrawLine(GalriVia.SharedResources.GetPen(Color.Red, 2), last + percount, 0, last + percount, previewPanel.Height);
					}
					var sf = new StringFormat();
					sf.Alignment = StringAlignment.Center;
					// Page number centred between the previous and this break.
					e.Graphics.DrawString((i + 1).ToString(), GalriVia.SharedResources.GetFont(e.Graphics, GalriVia.SharedResources.default_font, 10, FontStyle.Bold), Brushes.DarkGray, (last + dd) / 2, 4, sf);
					last = dd;
				}

			} catch {
			}
		}

		private void Preview_Resize(object sender, EventArgs e) {
			UpdatePreview(true);
		}

		private void Form_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
			try {
				if (previewBitmap != null) {
					previewBitmap.Dispose();
				}
				previewBitmap = null;
			} catch {
			}
		}

		/// <summary>
		/// During a drag the break follows the pointer, converted to model x minus its page's
		/// offset; pages are regrouped only on mouse up.
		/// </summary>
		void Preview_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				if (draggedBreak >= 0 && draggedBreak < breaks.Count && IsCapturing()) {
					breaks[draggedBreak] = FromScreenX(e.Location.X) - pageOffsets[draggedBreak];
					previewPanel.Invalidate();
				}
				for (int i = 0; i < breaks.Count; i++) {
					var x = ToScreenX(breaks[i] + pageOffsets[i]);
					// Hit zone of 5 pixels, scaled by dpi_scale, as in Preview_MouseDown.
					if (Math.Abs(e.Location.X - x) < 5 * GalriVia.SharedResources.dpi_scale) {
						Cursor = System.Windows.Forms.Cursors.VSplit;
						return;
					}
				}
			} catch {
			}
			Cursor = System.Windows.Forms.Cursors.Default;
		}

		public void SetCapture(bool capture) {
			previewPanel.Capture = capture;
		}

		public bool IsCapturing() {
			return previewPanel.Capture;
		}

		/// <summary>
		/// A press near a break starts dragging it and returns; otherwise mouse capture is switched
		/// on.
		/// </summary>
		void Preview_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				for (int i = 0; i < breaks.Count; i++) {
					var x = ToScreenX(breaks[i] + pageOffsets[i]);
					if (Math.Abs(e.Location.X - x) < 5 * GalriVia.SharedResources.dpi_scale) {
						draggedBreak = i;
						return;
					}
				}
			} catch {
			}
			SetCapture(true);
		}

		/// <summary>
		/// Ends the drag; UpdatePreview regroups the clusters by the moved break.
		/// </summary>
		void Preview_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			draggedBreak = -1;
			SetCapture(false);
			UpdatePreview(true);
			previewPanel.Invalidate();
		}

		void Preview_MouseLeave(object sender, EventArgs e) {
			Cursor = System.Windows.Forms.Cursors.Default;
		}


		/// <summary>
		/// For another count, breaks are spaced evenly: width 3000 and n = 3 give 1000, 2000 and
		/// 3000, the last at totalRect.Right.
		/// </summary>
		private void ApplyPageCount() {
			try {
				int n = (int)numericPages.Value;
				if (n == autoBreaks.Count + 1) {
					breaks = new List<double>(autoBreaks);
				} else {
					double b = totalRect.Width / n;
					breaks = new List<double>();
					for (int i = 0; i < n; i++) {
						breaks.Add((int)((i + 1) * b));
					}
				}
			} catch {
			}
			UpdatePreview(true);
			previewPanel.Invalidate();
		}

		void NumericPages_ValueChanged(object sender, System.EventArgs e) {
			ApplyPageCount();
		}

		/// <summary>
		/// Attached in InitializeDialog, so typing a number applies it as well as ValueChanged.
		/// </summary>
		private void NumericPages_TextChanged(object sender, System.EventArgs e) {
			ApplyPageCount();
		}

		private void TextDistance_TextChanged(object sender, System.EventArgs e) {
			double dist;
			// Commas become periods, so both separators parse; invalid text keeps the old
			// BlockDistance but still refreshes.
			if (double.TryParse(textDistance.Text.Replace(",", "."), System.Globalization.NumberStyles.Float, NumberFormat, out dist)) {
				BlockDistance = Math.Round(ToInternalDistance(dist), 2);
			}
			UpdatePreview(true);
			previewPanel.Invalidate();
		}

		/// <summary>
		/// Index order matches InitializeDialog; the typed number is kept and reread in the new
		/// unit, so 24 is 96 as mm and 960 as cm.
		/// </summary>
		void ComboUnits_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (comboUnits.SelectedIndex == 0) {
				Unit = FTUnitLength.Unit_mm;
			} else if (comboUnits.SelectedIndex == 1) {
				Unit = FTUnitLength.Unit_cm;
			} else if (comboUnits.SelectedIndex == 2) {
				Unit = FTUnitLength.Unit_in;
			} else if (comboUnits.SelectedIndex == 3) {
				Unit = FTUnitLength.Unit_Modul;
			}
			double dist;
			if (double.TryParse(textDistance.Text.Replace(",", "."), System.Globalization.NumberStyles.Float, NumberFormat, out dist)) {
				BlockDistance = Math.Round(ToInternalDistance(dist), 2);
			}
			UpdatePreview(true);
			previewPanel.Invalidate();
		}

		void Form_Resize(object sender, EventArgs e) {
			UpdatePreview(true);
			previewPanel.Invalidate();
		}

		/// <summary>
		/// Setting Value may also run ApplyPageCount, which then copies the same autoBreaks.
		/// </summary>
		void ButtonCalculate_Click(object sender, System.EventArgs e) {
			autoBreaks = CalculateAutoBreaks();
			breaks = new List<double>(autoBreaks);
			numericPages.Value = autoBreaks.Count + 1;
			UpdatePreview(true);
			previewPanel.Invalidate();
		}

		/// <summary>
		/// 	Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// 	Required method for Designer support - do not modify
		/// 	the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.buttonHelp = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.numericPages = new System.Windows.Forms.NumericUpDown();
			this.checkConnectionLines = new System.Windows.Forms.CheckBox();
			this.previewPanel = new FluidTools.LibraryWindow._c19_();
			this.label2 = new System.Windows.Forms.Label();
			this.comboUnits = new System.Windows.Forms.ComboBox();
			this.textDistance = new System.Windows.Forms.TextBox();
			this.checkSingleInterruptions = new System.Windows.Forms.CheckBox();
			this.buttonCalculate = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericPages)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(749, 345);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 11;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(668, 345);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 10;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(587, 345);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 9;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 260);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(118, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "~LabelNumberOfPages";
			// 
			// numericPages
			// 
			this.numericPages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.numericPages.Location = new System.Drawing.Point(219, 258);
			this.numericPages.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericPages.Name = "numericPages";
			this.numericPages.Size = new System.Drawing.Size(72, 20);
			this.numericPages.TabIndex = 1;
			this.numericPages.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericPages.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericPages.ValueChanged += new System.EventHandler(this.NumericPages_ValueChanged);
			// 
			// checkConnectionLines
			// 
			this.checkConnectionLines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkConnectionLines.AutoSize = true;
			this.checkConnectionLines.Checked = true;
			this.checkConnectionLines.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkConnectionLines.Location = new System.Drawing.Point(12, 316);
			this.checkConnectionLines.Name = "checkConnectionLines";
			this.checkConnectionLines.Size = new System.Drawing.Size(168, 17);
			this.checkConnectionLines.TabIndex = 6;
			this.checkConnectionLines.Text = "~OptionDrawConnectionLines";
			this.checkConnectionLines.UseVisualStyleBackColor = true;
			// 
			// previewPanel
			// 
			this.previewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.previewPanel.BackColor = System.Drawing.SystemColors.Window;
			this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.previewPanel.Location = new System.Drawing.Point(12, 12);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(812, 237);
			this.previewPanel.TabIndex = 8;
			this.previewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.Preview_Paint);
			this.previewPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Preview_MouseDown);
			this.previewPanel.MouseLeave += new System.EventHandler(this.Preview_MouseLeave);
			this.previewPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Preview_MouseMove);
			this.previewPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Preview_MouseUp);
			this.previewPanel.Resize += new System.EventHandler(this.Preview_Resize);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 292);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(156, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "~LabelDistanceBetweenBlocks";
			// 
			// comboUnits
			// 
			this.comboUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.comboUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboUnits.FormattingEnabled = true;
			this.comboUnits.Items.AddRange(new object[] {
            "mm",
            "cm",
            "in"});
			this.comboUnits.Location = new System.Drawing.Point(283, 289);
			this.comboUnits.Name = "comboUnits";
			this.comboUnits.Size = new System.Drawing.Size(108, 21);
			this.comboUnits.TabIndex = 5;
			this.comboUnits.SelectedIndexChanged += new System.EventHandler(this.ComboUnits_SelectedIndexChanged);
			// 
			// textDistance
			// 
			this.textDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.textDistance.Location = new System.Drawing.Point(219, 289);
			this.textDistance.Name = "textDistance";
			this.textDistance.Size = new System.Drawing.Size(58, 20);
			this.textDistance.TabIndex = 4;
			this.textDistance.TextChanged += new System.EventHandler(this.TextDistance_TextChanged);
			// 
			// checkSingleInterruptions
			// 
			this.checkSingleInterruptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkSingleInterruptions.AutoSize = true;
			this.checkSingleInterruptions.Checked = true;
			this.checkSingleInterruptions.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkSingleInterruptions.Location = new System.Drawing.Point(12, 339);
			this.checkSingleInterruptions.Name = "checkSingleInterruptions";
			this.checkSingleInterruptions.Size = new System.Drawing.Size(177, 17);
			this.checkSingleInterruptions.TabIndex = 7;
			this.checkSingleInterruptions.Text = "~OptionInsertSingleInterruptions";
			this.checkSingleInterruptions.UseVisualStyleBackColor = true;
			// 
			// buttonCalculate
			// 
			this.buttonCalculate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCalculate.Location = new System.Drawing.Point(297, 255);
			this.buttonCalculate.Name = "buttonCalculate";
			this.buttonCalculate.Size = new System.Drawing.Size(199, 23);
			this.buttonCalculate.TabIndex = 2;
			this.buttonCalculate.Text = "~OptionCalculateAutomatically";
			this.buttonCalculate.UseVisualStyleBackColor = true;
			this.buttonCalculate.Click += new System.EventHandler(this.ButtonCalculate_Click);
			// 
			// DistributePagesDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(836, 380);
			this.Controls.Add(this.buttonCalculate);
			this.Controls.Add(this.checkSingleInterruptions);
			this.Controls.Add(this.comboUnits);
			this.Controls.Add(this.textDistance);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.previewPanel);
			this.Controls.Add(this.checkConnectionLines);
			this.Controls.Add(this.numericPages);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "DistributePagesDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleDistributeObjects";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_FormClosed);
			this.Load += new System.EventHandler(this.Form_Load);
			this.Resize += new System.EventHandler(this.Form_Resize);
			((System.ComponentModel.ISupportInitialize)(this.numericPages)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		// the names the main window reads these settings by
	}
}
