/*
 * Shows a preview of a circuit converted from a DXF file and lets the user choose paper size,
 * orientation, scale, a display unit and which DXF objects to include. Every control handler
 * writes its setting into the paper of the shared circuit or into a field, then calls Rescale
 * and/or UpdatePreview, which read the paper through _width and _height. The circuit extent r,
 * captured on Load and again after each re-conversion, drives the bitmap size, the size readouts
 * and the fit-to-paper scale. The include checkboxes re-run the DXF conversion, replacing the
 * circuit and its extent before the preview is redrawn.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GalriVia;
using System.Drawing;

namespace FluidTools
{
    public partial class ImportDXFDlg : Form
    {
        /// <summary>
        /// Replaced by a new converted circuit each time ReadDXF runs; dxf, kb and zoom are kept
        /// only to pass into that conversion.
        /// </summary>
        GalriVia.FTCircuit circ;
        DxfConverter dxf;
        FTKB kb;
        double zoom;
        /// <summary>
        /// Static, so the chosen display unit carries over to later instances of the dialog; the
        /// constructor selects the matching combo entry from it.
        /// </summary>
        static FTUnitLength unit;
        /// <summary>
        /// Factor form of the scale spinner (spinner value / 100), applied to the preview bitmap
        /// size and to the width and height readouts.
        /// </summary>
        public double scale = 1.0;
        public bool includeObjsPaperSpace = true;
        public bool includeObjsModelSpace = true;
        public bool includeObjsHidden = false;
        /// <summary>
        /// Extent of the circuit's content; when it is narrower or shorter than 1, UpdatePreview
        /// draws nothing.
        /// </summary>
        private RectangleD r;

        /// <summary>
        /// Paper width as displayed, in the paper's stored units divided by 4; in landscape it
        /// reads and writes the stored height instead, so callers never need to swap axes
        /// themselves.
        /// </summary>
        private double _width
        {
            get
            {
                if (!circ.paper.landscape)
                    return circ.paper.width / 4;
                return circ.paper.height / 4;
            }
            set
            {
                if (circ.paper.landscape)
                    circ.paper.height = value * 4;
                else
                    circ.paper.width = value * 4;
            }
        }

        /// <summary>
        /// Counterpart of _width: the stored height divided by 4 in portrait, the stored width in
        /// landscape; the setter multiplies back by 4.
        /// </summary>
        private double _height
        {
            get
            {
                if (!circ.paper.landscape)
                    return circ.paper.height / 4;
                return circ.paper.width / 4;
            }
            set
            {
                if (circ.paper.landscape)
                    circ.paper.width = value * 4;
                else
                    circ.paper.height = value * 4;
            }
        }

        public ImportDXFDlg(FTCircuit ct, DxfConverter _dxf, FTKB _ftKB, double _zoom)
        {
            InitializeComponent();
            this.Text = SharedResources.TransProg("~MenuItemImportDXF").TrimEnd(".".ToCharArray());
            SharedResources.TranslateControls(this);
            // Clicks on the replacement help button come back through buttonHelp_Replaced, which
            // cancels the default action and opens the same page as buttonHelp_Click.
            SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(buttonHelp_Replaced));

            circ = ct;
            dxf = _dxf;
            kb = _ftKB;
            zoom = _zoom;

            // Changing SelectedIndex here raises comboBoxMetricImperial_SelectedIndexChanged
            // before Load has set r, so its UpdatePreview call draws nothing; if unit matches none
            // of the three values, no entry is selected.
            if (unit == FTUnitLength.Unit_mm)
            {
                this.comboBoxMetricImperial.SelectedIndex = 0;
            }
            else if (unit == FTUnitLength.Unit_cm)
            {
                this.comboBoxMetricImperial.SelectedIndex = 1;
            }
            else if (unit == FTUnitLength.Unit_in)
            {
                this.comboBoxMetricImperial.SelectedIndex = 2;
            }
        }

        private void ImportDXFDlg_Load(object sender, EventArgs e)
        {
            // Orientation is only ever forced to landscape here when the content is wider than
            // tall; an existing landscape setting is not reset for tall content.
            r = circ.GetRealExtent();
            if (r.Width > r.Height) circ.paper.landscape = true;
            // Setting the radio buttons raises radioButtonPaperOrientationInvert_CheckedChanged,
            // which copies the landscape button back into the paper and redraws.
            this.radioButtonPaperOrientationLandscape.Checked = circ.paper.landscape;
            this.radioButtonPaperOrientationPortrait.Checked = !circ.paper.landscape;
            // Selecting A4 raises comboBoxPaperSize_SelectedIndexChanged, which sets the paper,
            // rescales and redraws before the explicit UpdatePreview below.
            this.comboBoxPaperSize.SelectedIndex = 1;
            UpdatePreview();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            GalriVia.SharedResources.OpenHelp(this, "circio-dxf");
        }

        private void buttonHelp_Replaced(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.buttonHelp_Click(sender, new System.EventArgs());
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
        }

        private void ImportDXFDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The bitmap is detached before disposal so the PictureBox never paints a disposed
                // image; any failure during this cleanup is ignored.
                if (this.pictureBoxPreview.Image != null)
                {
                    Bitmap kill_bmp = (Bitmap)this.pictureBoxPreview.Image;
                    this.pictureBoxPreview.Image = null;
                    kill_bmp.Dispose();
                }
            }
            catch
            {
            }
        }

        private void ImportDXFDlg_Resize(object sender, EventArgs e)
        {
            UpdatePreview();
        }
        private void UpdatePreview()
        {
            try
            {
                // Any exception in the preview, including from GetBitmap or the unit conversion,
                // is swallowed, leaving the previous state on screen.
                if (r.Width < 1 || r.Height < 1) return;
                Bitmap bmp = null;
                // The old bitmap is disposed before a new one is made, so repeated resizes and
                // setting changes do not pile up bitmaps.
                if (this.pictureBoxPreview.Image != null)
                {
                    bmp = (Bitmap)this.pictureBoxPreview.Image;
                    this.pictureBoxPreview.Image = null;
                    bmp.Dispose();
                    bmp = null;
                }
                // m is the smaller of the two pixel-per-paper-unit ratios, so the whole paper fits
                // the box: a 350x299 box with portrait A4 (52.5 x 74.25) gives mx 6.67 and my
                // 4.03, so m is 4.03.
                double mx = this.pictureBoxPreview.Width / _width;
                double my = this.pictureBoxPreview.Height / _height;
                double m = mx;
                if (my < mx)
                    m = my;
                // The bitmap is sized from the content extent, not the paper: extent 400x200 with
                // m 4.03 and scale 1 gives about 1611x805 pixels, which the red paper outline
                // drawn in pictureBoxPreview_Paint can be compared against.
                bmp = circ.GetBitmap((int)((r.Width) * m * scale), (int)((r.Height) * m * scale), 24);

                this.pictureBoxPreview.Image = bmp;

                // The readouts treat a quarter of the extent as millimetres, convert to the
                // selected unit, apply the scale and round to 2 decimals.
                double wp = FTConvert.UnitLengthFromMM(r.Width / 4, unit) * scale;
                double hp = FTConvert.UnitLengthFromMM(r.Height / 4, unit) * scale;
                textBoxWidthInPaperUnit.Text = String.Format("{0:G}", Math.Round(wp, 2));
                textBoxHeightInPaperUnit.Text = String.Format("{0:G}", Math.Round(hp, 2));
            }
            catch
            {
            }
        }

        private void numericUpDownScale_ValueChanged(object sender, EventArgs e)
        {
            // The spinner range 1 to 1000 maps to a scale of 0.01 to 10.
            scale = (double)(this.numericUpDownScale.Value / 100);
            UpdatePreview();
        }

        private void comboBoxMetricImperial_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxMetricImperial.SelectedIndex == 0)
            {
                unit = FTUnitLength.Unit_mm;
            }
            else if (comboBoxMetricImperial.SelectedIndex == 1)
            {
                unit = FTUnitLength.Unit_cm;
            }
            else if (comboBoxMetricImperial.SelectedIndex == 2)
            {
                unit = FTUnitLength.Unit_in;
            }
            UpdatePreview();
        }

        private void numericUpDownScale_KeyUp(object sender, KeyEventArgs e)
        {
            // Repeats the ValueChanged update on every key release, so typing into the spinner
            // also refreshes the preview.
            scale = (double)(this.numericUpDownScale.Value / 100);
            UpdatePreview();
        }

        /// <summary>
        /// Draws the paper outline in red at the same m used for the bitmap, anchored at the
        /// top-left corner like the image.
        /// </summary>
        private void pictureBoxPreview_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                double mx = this.pictureBoxPreview.Width / _width;
                double my = this.pictureBoxPreview.Height / _height;
                double m = mx;
                if (my < mx)
                    m = my;
                // One pixel is subtracted because DrawRectangle covers width + 1 pixels; without
                // it the right and bottom edges would fall outside the control.
                int width = (int)(_width * m) - 1;
                int height = (int)(_height * m) - 1;
                Rectangle rec = new Rectangle(0, 0, width, height);
                e.Graphics.DrawRectangle(Pens.Red, rec);
            }
            catch
            {
            }
        }

        private void comboBoxPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The indices follow the order of the combo list entries; an index outside 0 to 11
            // leaves the paper unchanged.
            try
            {
                if (this.comboBoxPaperSize.SelectedIndex == 0)
                {
                    circ.paper.width = (double)148;
                    circ.paper.height = (double)210;
                    circ.paper.unit = FTUnitLength.Unit_mm;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 1)
                {
                    circ.paper.width = (double)210;
                    circ.paper.height = (double)297;
                    circ.paper.unit = FTUnitLength.Unit_mm;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 2)
                {
                    circ.paper.width = (double)297;
                    circ.paper.height = (double)420;
                    circ.paper.unit = FTUnitLength.Unit_mm;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 3)
                {
                    circ.paper.width = (double)420;
                    circ.paper.height = (double)594;
                    circ.paper.unit = FTUnitLength.Unit_mm;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 4)
                {
                    circ.paper.width = (double)594;
                    circ.paper.height = (double)841;
                    circ.paper.unit = FTUnitLength.Unit_mm;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 5)
                {
                    circ.paper.width = (double)841;
                    circ.paper.height = (double)1189;
                    circ.paper.unit = FTUnitLength.Unit_mm;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 6)
                {
                    circ.paper.width = (double)8.5;
                    circ.paper.height = (double)11;
                    circ.paper.unit = FTUnitLength.Unit_in;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 7)
                {
                    circ.paper.width = (double)8.5;
                    circ.paper.height = (double)14;
                    circ.paper.unit = FTUnitLength.Unit_in;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 8)
                {
                    circ.paper.width = (double)11;
                    circ.paper.height = (double)17;
                    circ.paper.unit = FTUnitLength.Unit_in;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 9)
                {
                    circ.paper.width = (double)17;
                    circ.paper.height = (double)22;
                    circ.paper.unit = FTUnitLength.Unit_in;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 10)
                {
                    circ.paper.width = (double)22;
                    circ.paper.height = (double)34;
                    circ.paper.unit = FTUnitLength.Unit_in;
                }
                else if (this.comboBoxPaperSize.SelectedIndex == 11)
                {
                    circ.paper.width = (double)34;
                    circ.paper.height = (double)44;
                    circ.paper.unit = FTUnitLength.Unit_in;
                }
            }
            catch
            {
            }
            Rescale();
            UpdatePreview();
        }

        private void checkBoxFitToPaper_CheckedChanged(object sender, EventArgs e)
        {
            Rescale();
        }
        /// <summary>
        /// With fit-to-paper checked, the scale becomes the smaller of paper/extent per axis, as a
        /// percentage clamped to the spinner range: paper 52.5 x 74.25 and extent 400x200 give
        /// 0.131 and 0.371, so 13%.
        /// </summary>
        private void Rescale()
        {
            try
            {
                if (this.checkBoxFitToPaper.Checked)
                {
                    double sx = _width / r.Width;
                    double sy = _height / r.Height;
                    int sc = (int)Math.Round(Math.Min(sx, sy) * 100);
                    sc = (int)Math.Max(this.numericUpDownScale.Minimum, sc);
                    sc = (int)Math.Min(this.numericUpDownScale.Maximum, sc);
                    // Assigning Value raises numericUpDownScale_ValueChanged only when the value
                    // changes, which updates scale and redraws; the spinner is then locked until
                    // fit-to-paper is cleared.
                    this.numericUpDownScale.Value = sc;
                    this.numericUpDownScale.Enabled = false;
                }
                else this.numericUpDownScale.Enabled = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Both radio buttons share this handler, so one switch runs it twice; each run reads the
        /// landscape button, so both leave the same state.
        /// </summary>
        private void radioButtonPaperOrientationInvert_CheckedChanged(object sender, EventArgs e)
        {
            circ.paper.landscape = this.radioButtonPaperOrientationLandscape.Checked;
            if (checkBoxFitToPaper.Checked) Rescale();
            UpdatePreview();
        }
        /// <summary>
        /// Re-converts the DXF with the current include flags and swaps in the new circuit; the
        /// file name is copied across so the next re-conversion opens the same file.
        /// </summary>
        private void ReadDXF()
        {
            String fname = circ.file_name;
            circ = dxf.ConvertFromDXF(fname, kb, zoom, includeObjsPaperSpace, includeObjsModelSpace, includeObjsHidden);
            circ.file_name = fname;
            r = circ.GetRealExtent();
            // The new circuit's orientation is taken from the radio buttons so the preview keeps
            // the user's choice.
            circ.paper.landscape = this.radioButtonPaperOrientationLandscape.Checked;
            if (checkBoxFitToPaper.Checked) Rescale();
            UpdatePreview();
        }

        private void checkBoxIncludeObjectsOnPaperSpace_CheckedChanged(object sender, EventArgs e)
        {
            // Each include checkbox stores its flag first, because ReadDXF passes these fields to
            // the converter.
            this.includeObjsPaperSpace = checkBoxIncludeObjectsOnPaperSpace.Checked;
            ReadDXF();
        }

        private void checkBoxIncludeObjectsOnModelSpace_CheckedChanged(object sender, EventArgs e)
        {
            this.includeObjsModelSpace = checkBoxIncludeObjectsOnModelSpace.Checked;
            ReadDXF();
        }

        private void checkBoxIncludeHiddenObjects_CheckedChanged(object sender, EventArgs e)
        {
            this.includeObjsHidden = checkBoxIncludeHiddenObjects.Checked;
            ReadDXF();
        }
    }
}
