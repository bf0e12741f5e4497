/*
 * A WinForms control that shows one image toggle button for each TriConStyle value, spread over
 * four group boxes, and keeps the chosen value in `style`. The caller sets `style`, the four
 * direction flags and the show flags, then calls Setup. Setup resizes the images, checks the
 * button for `style`, enables or disables buttons from the direction flags, grays out disabled
 * images and hides group boxes. Because AutoCheck is off, exclusivity across all group boxes comes
 * from radioButton_CheckedChanged. That handler unchecks the others, decodes the new style and
 * reports it through `callBack`.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using static GalriVia.FTComponent.ComponentGraphics;

namespace CompCtrls
{
	/// <summary>
	/// This user control allows users to select the junction style.
	/// </summary>

	public class JunctionStyleControl : UserControl
	{
		/// <summary>
		/// Current selection. Setup reads it to choose which button to check,
		/// radioButton_CheckedChanged writes it, and UncheckOthers resets it to Undefined.
		/// </summary>
		public TriConStyle style;
		/// <summary>
		/// Invoked with the new style each time a button becomes checked. That includes Setup
		/// checking a button that was not already checked.
		/// </summary>
		public CallBackDelegate callBack = null;
		/// <summary>
		/// The four direction flags are read only by Setup, so changing them afterwards has no
		/// visible effect until Setup runs again.
		/// </summary>
		public bool north = true;
		public bool south = true;
		public bool east = true;
		public bool west = true;
		/// <summary>
		/// When false, Setup hides the interruption group only if none of its four buttons is
		/// checked. The bridge and junction flags hide their groups regardless of the checked
		/// state.
		/// </summary>
		public bool showInterruption = true;
		public bool showBridge = true;
		public bool showJunction = true;

		/// <summary>
		/// Kept per instance, so each control's own tick decides whether that control still
		/// attaches its Click handlers.
		/// </summary>
		private bool done;

		private IContainer components;
		private RadioButton radioButtonSNW;
		private RadioButton radioButtonNSW;
		private RadioButton radioButtonWNS;
		private RadioButton radioButtonWSN;
		private RadioButton radioButtonSNE;
		private RadioButton radioButtonNSE;
		private RadioButton radioButtonENS;
		private RadioButton radioButtonESN;
		private RadioButton radioButtonNWE;
		private RadioButton radioButtonNEW;
		private RadioButton radioButtonEWN;
		private RadioButton radioButtonWEN;
		private RadioButton radioButtonSWE;
		private RadioButton radioButtonSEW;
		private RadioButton radioButtonEWS;
		private RadioButton radioButtonWES;
		private RadioButton radioButtonNormal;
		private RadioButton radioButtonSmall;
		private RadioButton radioButtonNone;
		private RadioButton radioButtonINTL;
		private RadioButton radioButtonINTR;
		private RadioButton radioButtonINTT;
		private RadioButton radioButtonINTB;
		private RadioButton radioButtonBRS;
		private RadioButton radioButtonBRN;
		private RadioButton radioButtonBRW;
		private RadioButton radioButtonBRE;
		private GroupBox groupBoxJunction;
		private GroupBox groupBoxBridge;
		private GroupBox groupBoxInterruption;
		private GroupBox groupBoxDistributor;
		private Label label3;
		private Label label2;
		/// <summary>
		/// Its Interval is never set, so the WinForms default of 100 ms applies. Its first tick
		/// after Load attaches the Click handlers.
		/// </summary>
		private Timer timerClick;
		private RadioButton radioButtonCircle;

		public JunctionStyleControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Collects only buttons that are direct children of a GroupBox, skipping the labels. The
		/// order follows this.Controls: distributor, interruption, bridge, junction.
		/// </summary>
		private List<RadioButton> GetRadioButtons()
		{
			List<RadioButton> r_L = new List<RadioButton>();
			foreach (Control c_L in this.Controls)
			{
				// find any controls of type GroupBox
				if (c_L is GroupBox)
				{
					// look for type radioButton as child control
					foreach (Control cc_L in c_L.Controls)
					{
						// A control that is not a RadioButton, such as label2 or label3, is
						// skipped.
						if (cc_L is RadioButton)
						{
							RadioButton rr_L = (RadioButton)cc_L;
							r_L.Add(rr_L);
						}
					}
				}
			}
			return r_L;
		}

		// grayscale the image for each enable = false RadioButton
		private void UpdateGrayscale()
		{
			// Any exception is swallowed, so a failed conversion leaves the remaining buttons
			// untouched for this call.
			try
			{
				foreach (RadioButton rr_L in this.GetRadioButtons())
				{
					if (rr_L.Enabled == false && rr_L.Image != null)
					{
						// store the full color image the first time change is discovered
						if (rr_L.Tag == null)
						{
							// Tag keeps the full-colour image so that repeated Setup calls always
							// gray the original, not an already grayed copy.
							rr_L.Tag = rr_L.Image;
						}

						// grayscale the image for enable = false
						using (Bitmap color_L = new Bitmap((Image)rr_L.Tag))
						{
							// The temporary copy of the original is disposed when the using block
							// ends. The button keeps only the converted result, with black
							// replaced by light gray.
							rr_L.Image = GalriVia.ImageUtils.ReplaceColor(color_L, Color.Black, Color.LightGray);
						}
						continue;
					}
					// restore to normal...
					if (rr_L.Tag != null && rr_L.Tag is Image)
					{
						// An enabled button whose Tag holds an image had been grayed earlier, so
						// the original image is put back.
						rr_L.Image = (Image)rr_L.Tag;
					}
				}
			}
			catch
			{
			}
		}

		// get the RadioButton that corresponds to the selected style
		private RadioButton GetRadioButton(TriConStyle style)
		{
			// Maps a style to its button. Undefined, or any value without a case, falls through to
			// null.
			try
			{
				switch (style)
				{
					case TriConStyle.Normal : return this.radioButtonNormal;
					case TriConStyle.Small : return this.radioButtonSmall;
					case TriConStyle.None : return this.radioButtonNone;
					case TriConStyle.Circle : return this.radioButtonCircle;
					case TriConStyle.INTL : return this.radioButtonINTL;
					case TriConStyle.INTR : return this.radioButtonINTR;
					case TriConStyle.INTT : return this.radioButtonINTT;
					case TriConStyle.INTB : return this.radioButtonINTB;
					case TriConStyle.BRS : return this.radioButtonBRS;
					case TriConStyle.BRN : return this.radioButtonBRN;
					case TriConStyle.BRE : return this.radioButtonBRE;
					case TriConStyle.BRW : return this.radioButtonBRW;
					case TriConStyle.SNW : return this.radioButtonSNW;
					case TriConStyle.SNE : return this.radioButtonSNE;
					case TriConStyle.SWE : return this.radioButtonSWE;
					case TriConStyle.SEW : return this.radioButtonSEW;
					case TriConStyle.NSW : return this.radioButtonNSW;
					case TriConStyle.NSE : return this.radioButtonNSE;
					case TriConStyle.NWE : return this.radioButtonNWE;
					case TriConStyle.NEW : return this.radioButtonNEW;
					case TriConStyle.WES : return this.radioButtonWES;
					case TriConStyle.WEN : return this.radioButtonWEN;
					case TriConStyle.WSN : return this.radioButtonWSN;
					case TriConStyle.WNS : return this.radioButtonWNS;
					case TriConStyle.EWS : return this.radioButtonEWS;
					case TriConStyle.EWN : return this.radioButtonEWN;
					case TriConStyle.ESN : return this.radioButtonESN;
					case TriConStyle.ENS : return this.radioButtonENS;
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Returns a new Bitmap copy, which the caller owns and must dispose. Returns null when the
		/// style has no button or the button has no image.
		/// </summary>
		public Bitmap GetBitmap(TriConStyle style)
		{
			try
			{
				RadioButton rr_L = this.GetRadioButton(style);
				if (rr_L != null && rr_L.Image != null) { return new Bitmap(rr_L.Image); }
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Returns a copy of the first checked button's image in GetRadioButtons order, or null
		/// when nothing is checked.
		/// </summary>
		public Bitmap GetSelectedBitmap()
		{
			try
			{
				foreach (RadioButton rr_L in this.GetRadioButtons())
				{
					if (rr_L.Checked && rr_L.Image != null) { return new Bitmap(rr_L.Image); }
				}
			}
			catch
			{
			}
			return null;
		}

		// assures that only 1 control is set checked
		public void UncheckOthers(RadioButton new_check)
		{
			// Setting Checked to false raises CheckedChanged on those buttons. The handler ignores
			// them because they are not checked, so this does not recurse.
			try
			{
				// if 'new_check' is == null, all control checkboxes are off
				foreach (RadioButton rr_L in this.GetRadioButtons())
				{
					if (rr_L != new_check) { rr_L.Checked = false; }
				}
				// Resets the selection. When called from radioButton_CheckedChanged, the handler
				// decodes the style again right afterwards, but a direct caller is left with
				// Undefined.
				this.style = TriConStyle.Undefined;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Resizing runs before the grayscale step, so Tag stores the resized image. Checking a
		/// button here raises CheckedChanged and fires `callBack`. When `style` is Undefined, no
		/// button is checked and earlier checks remain.
		/// </summary>
		public void Setup()
		{
			// adjust image height/width, if needed
			try
			{
				foreach (RadioButton rr_L in this.GetRadioButtons())
				{
					if (rr_L.Image != null)
					{
						// Each button is 48x48, so an image of any other size is rescaled to
						// exactly that size.
						if (rr_L.Width != rr_L.Image.Width || rr_L.Height != rr_L.Image.Height)
						{
							Bitmap bBmp = new Bitmap(rr_L.Image, rr_L.Width, rr_L.Height);
							rr_L.Image = bBmp;
						}
					}
				}
			}
			catch
			{
			}

			// assign corect RadioButton a check
			if (this.style == TriConStyle.Normal) { this.radioButtonNormal.Checked = true; }
			else if (this.style == TriConStyle.Small) { this.radioButtonSmall.Checked = true; }
			else if (this.style == TriConStyle.None) { this.radioButtonNone.Checked = true; }
			else if (this.style == TriConStyle.Circle) { this.radioButtonCircle.Checked = true; }
			else if (this.style == TriConStyle.INTL) { this.radioButtonINTL.Checked = true; }
			else if (this.style == TriConStyle.INTR) { this.radioButtonINTR.Checked = true; }
			else if (this.style == TriConStyle.INTT) { this.radioButtonINTT.Checked = true; }
			else if (this.style == TriConStyle.INTB) { this.radioButtonINTB.Checked = true; }
			else if (this.style == TriConStyle.BRS) { this.radioButtonBRS.Checked = true; }
			else if (this.style == TriConStyle.BRN) { this.radioButtonBRN.Checked = true; }
			else if (this.style == TriConStyle.BRE) { this.radioButtonBRE.Checked = true; }
			else if (this.style == TriConStyle.BRW) { this.radioButtonBRW.Checked = true; }
			else if (this.style == TriConStyle.SNW) { this.radioButtonSNW.Checked = true; }
			else if (this.style == TriConStyle.SNE) { this.radioButtonSNE.Checked = true; }
			else if (this.style == TriConStyle.SWE) { this.radioButtonSWE.Checked = true; }
			else if (this.style == TriConStyle.SEW) { this.radioButtonSEW.Checked = true; }
			else if (this.style == TriConStyle.NSW) { this.radioButtonNSW.Checked = true; }
			else if (this.style == TriConStyle.NSE) { this.radioButtonNSE.Checked = true; }
			else if (this.style == TriConStyle.NWE) { this.radioButtonNWE.Checked = true; }
			else if (this.style == TriConStyle.NEW) { this.radioButtonNEW.Checked = true; }
			else if (this.style == TriConStyle.WES) { this.radioButtonWES.Checked = true; }
			else if (this.style == TriConStyle.WEN) { this.radioButtonWEN.Checked = true; }
			else if (this.style == TriConStyle.WSN) { this.radioButtonWSN.Checked = true; }
			else if (this.style == TriConStyle.WNS) { this.radioButtonWNS.Checked = true; }
			else if (this.style == TriConStyle.EWS) { this.radioButtonEWS.Checked = true; }
			else if (this.style == TriConStyle.EWN) { this.radioButtonEWN.Checked = true; }
			else if (this.style == TriConStyle.ESN) { this.radioButtonESN.Checked = true; }
			else if (this.style == TriConStyle.ENS) { this.radioButtonENS.Checked = true; }

			// 'is valid' checks
			this.radioButtonSNW.Enabled = this.south && this.north && this.west;
			// A three-way junction needs all three named directions. For example, with north
			// false, SNW, SNE, NSW, NSE, NWE, NEW, WEN, EWN, WSN, WNS, ESN and ENS are disabled,
			// and only SWE, SEW, WES and EWS stay enabled.
			this.radioButtonSNE.Enabled = this.south && this.north && this.east;
			this.radioButtonSWE.Enabled = this.south && this.west && this.east;
			this.radioButtonSEW.Enabled = this.south && this.east && this.west;
			this.radioButtonNSW.Enabled = this.north && this.south && this.west;
			this.radioButtonNSE.Enabled = this.north && this.south && this.east;
			this.radioButtonNWE.Enabled = this.north && this.west && this.east;
			this.radioButtonNEW.Enabled = this.north && this.east && this.west;
			this.radioButtonWES.Enabled = this.west && this.east && this.south;
			this.radioButtonWEN.Enabled = this.west && this.east && this.north;
			this.radioButtonWSN.Enabled = this.west && this.south && this.north;
			this.radioButtonWNS.Enabled = this.west && this.north && this.south;
			this.radioButtonEWS.Enabled = this.east && this.west && this.south;
			this.radioButtonEWN.Enabled = this.east && this.west && this.north;
			this.radioButtonESN.Enabled = this.east && this.south && this.north;
			this.radioButtonENS.Enabled = this.east && this.north && this.south;
			// Bridge and interruption buttons need only one of two opposite directions. BRE, BRW,
			// INTT and INTB depend on north or south, while BRN, BRS, INTL and INTR depend on east
			// or west.
			this.radioButtonBRE.Enabled = this.north || this.south;
			this.radioButtonBRW.Enabled = this.north || this.south;
			this.radioButtonBRN.Enabled = this.east || this.west;
			this.radioButtonBRS.Enabled = this.east || this.west;
			this.radioButtonINTL.Enabled = this.east || this.west;
			this.radioButtonINTR.Enabled = this.east || this.west;
			this.radioButtonINTT.Enabled = this.north || this.south;
			this.radioButtonINTB.Enabled = this.north || this.south;

			// adjust grayscale for 'is valid' on all controls
			this.UpdateGrayscale();

			// hide interruption groupBox if none displayed
			if (!this.showInterruption)
			{
				// The group stays visible when one of its buttons is checked, so the current
				// selection is still shown.
				if (!this.radioButtonINTB.Checked && !this.radioButtonINTT.Checked && !this.radioButtonINTL.Checked && !this.radioButtonINTR.Checked)
				{
					this.groupBoxInterruption.Visible = false;
					// The bridge group moves up into the freed slot at the interruption group's
					// Top of 79.
					this.groupBoxBridge.Top = this.groupBoxInterruption.Top;
				}
			}
			// hide electricBridge groupBox if none displayed
			if (!this.showBridge)
			{
				// The bridge and junction groups are hidden even if the current style is one of
				// their buttons.
				this.groupBoxBridge.Visible = false;
			}
			// hide electricJunction groupBox if none displayed
			if (!this.showJunction)
			{
				this.groupBoxJunction.Visible = false;
			}
		}

		/// <summary>
		/// Resetting `done` here lets the next tick attach the Click handlers. Clicks before that
		/// tick change nothing, because AutoCheck is false.
		/// </summary>
		private void JunctionStyleControl_Load(object sender, EventArgs e)
		{
			this.done = false;
			// The timer is started on Load and stopped on its first tick.
			this.timerClick.Start();
		}

		// toggle checkmark
		private void radioButton_Click(object sender, EventArgs e)
		{
			((RadioButton)sender).Checked = !((RadioButton)sender).Checked;
		}

		/// <summary>
		/// Reacts only when the sender becomes checked. When a click unchecks a button, `style`
		/// keeps its previous value and `callBack` is not called.
		/// </summary>
		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Because UncheckOthers clears every other button first, the if-chain below finds
			// exactly the sender.
			if (sender is RadioButton && ((RadioButton)sender).Checked)
			{
				// make sure we uncheck all radioButtons that are not sender
				this.UncheckOthers((RadioButton)sender);

				// decode the new style
				if (this.radioButtonNormal.Checked) { this.style = TriConStyle.Normal; }
				else if (this.radioButtonSmall.Checked) { this.style = TriConStyle.Small; }
				else if (this.radioButtonNone.Checked) { this.style = TriConStyle.None; }
				else if (this.radioButtonCircle.Checked) { this.style = TriConStyle.Circle; }
				else if (this.radioButtonINTL.Checked) { this.style = TriConStyle.INTL; }
				else if (this.radioButtonINTR.Checked) { this.style = TriConStyle.INTR; }
				else if (this.radioButtonINTT.Checked) { this.style = TriConStyle.INTT; }
				else if (this.radioButtonINTB.Checked) { this.style = TriConStyle.INTB; }
				else if (this.radioButtonBRS.Checked) { this.style = TriConStyle.BRS; }
				else if (this.radioButtonBRN.Checked) { this.style = TriConStyle.BRN; }
				else if (this.radioButtonBRE.Checked) { this.style = TriConStyle.BRE; }
				else if (this.radioButtonBRW.Checked) { this.style = TriConStyle.BRW; }
				else if (this.radioButtonSNW.Checked) { this.style = TriConStyle.SNW; }
				else if (this.radioButtonSNE.Checked) { this.style = TriConStyle.SNE; }
				else if (this.radioButtonSWE.Checked) { this.style = TriConStyle.SWE; }
				else if (this.radioButtonSEW.Checked) { this.style = TriConStyle.SEW; }
				else if (this.radioButtonNSW.Checked) { this.style = TriConStyle.NSW; }
				else if (this.radioButtonNSE.Checked) { this.style = TriConStyle.NSE; }
				else if (this.radioButtonNWE.Checked) { this.style = TriConStyle.NWE; }
				else if (this.radioButtonNEW.Checked) { this.style = TriConStyle.NEW; }
				else if (this.radioButtonWES.Checked) { this.style = TriConStyle.WES; }
				else if (this.radioButtonWEN.Checked) { this.style = TriConStyle.WEN; }
				else if (this.radioButtonWSN.Checked) { this.style = TriConStyle.WSN; }
				else if (this.radioButtonWNS.Checked) { this.style = TriConStyle.WNS; }
				else if (this.radioButtonEWS.Checked) { this.style = TriConStyle.EWS; }
				else if (this.radioButtonEWN.Checked) { this.style = TriConStyle.EWN; }
				else if (this.radioButtonESN.Checked) { this.style = TriConStyle.ESN; }
				else if (this.radioButtonENS.Checked) { this.style = TriConStyle.ENS; }

				// fire call back, if registered
				if (this.callBack != null) { this.callBack(this.style); }
			}
		}

		/// <summary>
		/// The `done` guard makes only the first tick after each Load attach handlers.
		/// </summary>
		private void timerClick_Tick(object sender, EventArgs e)
		{
			// this is a single event..
			if (!this.done)
			{
				this.done = true;
				// Stopping the timer keeps further ticks from arriving; `done` covers any tick
				// that is already queued.
				this.timerClick.Stop();

				// add the "Click" events for RadioButtons
				foreach (RadioButton rr_L in this.GetRadioButtons())
				{
					// These handlers toggle Checked on each click, so clicking a checked button
					// unchecks it.
					rr_L.Click += new System.EventHandler(this.radioButton_Click);
				}
			}
		}

		/// <summary>
		/// `components` owns timerClick, so disposing it stops and releases the timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Shared setup for every style button: a 48x48 push-button look, a position within its
		/// group box, and the shared CheckedChanged handler.
		/// </summary>
		private static void SetupStyleButton(RadioButton button, Image image, int x, int y, string name, int tabIndex, EventHandler checkedChanged)
		{
			button.Appearance = Appearance.Button;
			// With AutoCheck off, WinForms neither toggles the button nor unchecks its siblings.
			// This lets one selection span all four group boxes through UncheckOthers.
			button.AutoCheck = false;
			button.Image = image;
			button.Location = new Point(x, y);
			button.Name = name;
			// Setup compares images against this size when it rescales them.
			button.Size = new Size(48, 48);
			button.TabIndex = tabIndex;
			button.TabStop = true;
			button.CheckedChanged += checkedChanged;
		}

		/// <summary>
		/// Layout stacks distributor (Top 0), interruption (79) and bridge (158) in the left
		/// column, with the junction group at x 241. The timer joins `components` so that Dispose
		/// releases it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.groupBoxJunction = new GroupBox();
			this.label3 = new Label();
			this.radioButtonSNW = new RadioButton();
			this.radioButtonWES = new RadioButton();
			this.radioButtonEWS = new RadioButton();
			this.radioButtonSEW = new RadioButton();
			this.radioButtonSWE = new RadioButton();
			this.radioButtonWEN = new RadioButton();
			this.radioButtonEWN = new RadioButton();
			this.radioButtonNEW = new RadioButton();
			this.radioButtonNWE = new RadioButton();
			this.radioButtonESN = new RadioButton();
			this.radioButtonENS = new RadioButton();
			this.radioButtonNSE = new RadioButton();
			this.radioButtonSNE = new RadioButton();
			this.radioButtonNSW = new RadioButton();
			this.radioButtonWSN = new RadioButton();
			this.radioButtonWNS = new RadioButton();
			this.groupBoxBridge = new GroupBox();
			this.label2 = new Label();
			this.radioButtonBRS = new RadioButton();
			this.radioButtonBRN = new RadioButton();
			this.radioButtonBRE = new RadioButton();
			this.radioButtonBRW = new RadioButton();
			this.groupBoxInterruption = new GroupBox();
			this.radioButtonINTL = new RadioButton();
			this.radioButtonINTR = new RadioButton();
			this.radioButtonINTT = new RadioButton();
			this.radioButtonINTB = new RadioButton();
			this.groupBoxDistributor = new GroupBox();
			this.radioButtonCircle = new RadioButton();
			this.radioButtonNormal = new RadioButton();
			this.radioButtonSmall = new RadioButton();
			this.radioButtonNone = new RadioButton();
			this.timerClick = new Timer(this.components);
			this.groupBoxJunction.SuspendLayout();
			this.groupBoxBridge.SuspendLayout();
			this.groupBoxInterruption.SuspendLayout();
			this.groupBoxDistributor.SuspendLayout();
			this.SuspendLayout();

			EventHandler checkedChanged = new EventHandler(this.radioButton_CheckedChanged);

			// groupBoxJunction
			this.groupBoxJunction.Controls.Add(this.label3);
			this.groupBoxJunction.Controls.Add(this.radioButtonSNW);
			this.groupBoxJunction.Controls.Add(this.radioButtonWES);
			this.groupBoxJunction.Controls.Add(this.radioButtonEWS);
			this.groupBoxJunction.Controls.Add(this.radioButtonSEW);
			this.groupBoxJunction.Controls.Add(this.radioButtonSWE);
			this.groupBoxJunction.Controls.Add(this.radioButtonWEN);
			this.groupBoxJunction.Controls.Add(this.radioButtonEWN);
			this.groupBoxJunction.Controls.Add(this.radioButtonNEW);
			this.groupBoxJunction.Controls.Add(this.radioButtonNWE);
			this.groupBoxJunction.Controls.Add(this.radioButtonESN);
			this.groupBoxJunction.Controls.Add(this.radioButtonENS);
			this.groupBoxJunction.Controls.Add(this.radioButtonNSE);
			this.groupBoxJunction.Controls.Add(this.radioButtonSNE);
			this.groupBoxJunction.Controls.Add(this.radioButtonNSW);
			this.groupBoxJunction.Controls.Add(this.radioButtonWSN);
			this.groupBoxJunction.Controls.Add(this.radioButtonWNS);
			this.groupBoxJunction.Location = new Point(241, 3);
			this.groupBoxJunction.Name = "groupBoxJunction";
			this.groupBoxJunction.Size = new Size(225, 276);
			this.groupBoxJunction.TabIndex = 3;
			this.groupBoxJunction.TabStop = false;
			this.groupBoxJunction.Text = "~LabelElectricJunction";

			// label3
			this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new Point(3, 234);
			this.label3.Name = "label3";
			this.label3.Size = new Size(213, 39);
			this.label3.TabIndex = 33;
			this.label3.Text = "~NoteTerminalTargets";

			SetupStyleButton(this.radioButtonSNW, Properties.Resources.tricon_snw, 6, 19, "radioButtonSNW", 0, checkedChanged);
			SetupStyleButton(this.radioButtonWES, Properties.Resources.tricon_wes, 6, 127, "radioButtonWES", 8, checkedChanged);
			SetupStyleButton(this.radioButtonEWS, Properties.Resources.tricon_ews, 6, 181, "radioButtonEWS", 12, checkedChanged);
			SetupStyleButton(this.radioButtonSEW, Properties.Resources.tricon_sew, 168, 19, "radioButtonSEW", 3, checkedChanged);
			SetupStyleButton(this.radioButtonSWE, Properties.Resources.tricon_swe, 114, 19, "radioButtonSWE", 2, checkedChanged);
			SetupStyleButton(this.radioButtonWEN, Properties.Resources.tricon_wen, 60, 127, "radioButtonWEN", 9, checkedChanged);
			SetupStyleButton(this.radioButtonEWN, Properties.Resources.tricon_ewn, 60, 181, "radioButtonEWN", 13, checkedChanged);
			SetupStyleButton(this.radioButtonNEW, Properties.Resources.tricon_new, 168, 73, "radioButtonNEW", 7, checkedChanged);
			SetupStyleButton(this.radioButtonNWE, Properties.Resources.tricon_nwe, 114, 73, "radioButtonNWE", 6, checkedChanged);
			SetupStyleButton(this.radioButtonESN, Properties.Resources.tricon_esn, 114, 181, "radioButtonESN", 14, checkedChanged);
			SetupStyleButton(this.radioButtonENS, Properties.Resources.tricon_ens, 168, 181, "radioButtonENS", 15, checkedChanged);
			SetupStyleButton(this.radioButtonNSE, Properties.Resources.tricon_nse, 60, 73, "radioButtonNSE", 5, checkedChanged);
			SetupStyleButton(this.radioButtonSNE, Properties.Resources.tricon_sne, 60, 19, "radioButtonSNE", 1, checkedChanged);
			SetupStyleButton(this.radioButtonNSW, Properties.Resources.tricon_nsw, 6, 73, "radioButtonNSW", 4, checkedChanged);
			SetupStyleButton(this.radioButtonWSN, Properties.Resources.tricon_wsn, 114, 127, "radioButtonWSN", 10, checkedChanged);
			SetupStyleButton(this.radioButtonWNS, Properties.Resources.tricon_wns, 168, 127, "radioButtonWNS", 11, checkedChanged);

			// groupBoxBridge
			this.groupBoxBridge.Controls.Add(this.label2);
			this.groupBoxBridge.Controls.Add(this.radioButtonBRS);
			this.groupBoxBridge.Controls.Add(this.radioButtonBRN);
			this.groupBoxBridge.Controls.Add(this.radioButtonBRE);
			this.groupBoxBridge.Controls.Add(this.radioButtonBRW);
			this.groupBoxBridge.Location = new Point(0, 158);
			this.groupBoxBridge.Name = "groupBoxBridge";
			this.groupBoxBridge.Size = new Size(225, 121);
			this.groupBoxBridge.TabIndex = 2;
			this.groupBoxBridge.TabStop = false;
			this.groupBoxBridge.Text = "~LabelElectricBridge";

			// label2
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new Point(3, 72);
			this.label2.Name = "label2";
			this.label2.Size = new Size(213, 46);
			this.label2.TabIndex = 33;
			this.label2.Text = "~NoteAutoBridging";

			SetupStyleButton(this.radioButtonBRS, Properties.Resources.tricon_bs, 6, 19, "radioButtonBRS", 0, checkedChanged);
			SetupStyleButton(this.radioButtonBRN, Properties.Resources.tricon_bn, 60, 19, "radioButtonBRN", 1, checkedChanged);
			SetupStyleButton(this.radioButtonBRE, Properties.Resources.tricon_be, 168, 19, "radioButtonBRE", 3, checkedChanged);
			SetupStyleButton(this.radioButtonBRW, Properties.Resources.tricon_bw, 114, 19, "radioButtonBRW", 2, checkedChanged);

			// groupBoxInterruption
			this.groupBoxInterruption.Controls.Add(this.radioButtonINTL);
			this.groupBoxInterruption.Controls.Add(this.radioButtonINTR);
			this.groupBoxInterruption.Controls.Add(this.radioButtonINTT);
			this.groupBoxInterruption.Controls.Add(this.radioButtonINTB);
			this.groupBoxInterruption.Location = new Point(3, 79);
			this.groupBoxInterruption.Name = "groupBoxInterruption";
			this.groupBoxInterruption.Size = new Size(222, 73);
			this.groupBoxInterruption.TabIndex = 1;
			this.groupBoxInterruption.TabStop = false;
			this.groupBoxInterruption.Text = "~LabelElectricInterruption";

			SetupStyleButton(this.radioButtonINTL, Properties.Resources.tricon_breakL, 6, 19, "radioButtonINTL", 0, checkedChanged);
			SetupStyleButton(this.radioButtonINTR, Properties.Resources.tricon_breakR, 60, 19, "radioButtonINTR", 1, checkedChanged);
			SetupStyleButton(this.radioButtonINTT, Properties.Resources.tricon_breakT, 114, 19, "radioButtonINTT", 2, checkedChanged);
			SetupStyleButton(this.radioButtonINTB, Properties.Resources.tricon_breakB, 168, 19, "radioButtonINTB", 3, checkedChanged);

			// groupBoxDistributor
			this.groupBoxDistributor.Controls.Add(this.radioButtonCircle);
			this.groupBoxDistributor.Controls.Add(this.radioButtonNormal);
			this.groupBoxDistributor.Controls.Add(this.radioButtonSmall);
			this.groupBoxDistributor.Controls.Add(this.radioButtonNone);
			this.groupBoxDistributor.Location = new Point(0, 0);
			this.groupBoxDistributor.Name = "groupBoxDistributor";
			this.groupBoxDistributor.Size = new Size(225, 73);
			this.groupBoxDistributor.TabIndex = 0;
			this.groupBoxDistributor.TabStop = false;
			this.groupBoxDistributor.Text = "~T-Distributor";

			SetupStyleButton(this.radioButtonCircle, Properties.Resources.tricon_circle, 114, 19, "radioButtonCircle", 2, checkedChanged);
			SetupStyleButton(this.radioButtonNormal, Properties.Resources.tricon_norm, 6, 19, "radioButtonNormal", 0, checkedChanged);
			SetupStyleButton(this.radioButtonSmall, Properties.Resources.tricon_small, 60, 19, "radioButtonSmall", 1, checkedChanged);
			SetupStyleButton(this.radioButtonNone, Properties.Resources.tricon_none, 168, 19, "radioButtonNone", 3, checkedChanged);

			// timerClick
			this.timerClick.Tick += new EventHandler(this.timerClick_Tick);

			// JunctionStyleControl
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxDistributor);
			this.Controls.Add(this.groupBoxInterruption);
			this.Controls.Add(this.groupBoxBridge);
			this.Controls.Add(this.groupBoxJunction);
			this.Margin = new Padding(0);
			this.MinimumSize = new Size(471, 282);
			this.Name = "JunctionStyleControl";
			this.Size = new Size(471, 282);
			this.Load += new EventHandler(this.JunctionStyleControl_Load);
			this.groupBoxJunction.ResumeLayout(false);
			this.groupBoxBridge.ResumeLayout(false);
			this.groupBoxInterruption.ResumeLayout(false);
			this.groupBoxDistributor.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
