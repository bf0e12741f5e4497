using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalriVia;

namespace FTHatchingControl
{
    /// <summary>Told the new hatching settings after the user changed them in the dialog.</summary>
    public delegate void HatchingCallBackDelegate(HatchingParameters hatchingSettings);

    /// <summary>
    /// Shows the hatching of an object (a preview of its lines) with a button that opens the
    /// hatching dialog. While the dialog is open activateCallBack is told true (the owner locks
    /// itself), afterwards false; accepted settings replace HatchingSettings and are reported
    /// through hatchingCallBack.
    /// </summary>
    public class HatchingControl : UserControl
    {
        private readonly PictureBox preview;
        private readonly Button buttonEdit;
        private HatchingParameters settings = new HatchingParameters();

        public ActivateCallBackDelegate activateCallBack;
        public ActivateCallBackDelegate ActivateCallBack { get => activateCallBack; set => activateCallBack = value; }
        public HatchingCallBackDelegate hatchingCallBack;

        /// <summary>The user changed the hatching (raised with hatchingCallBack).</summary>
        public event EventHandler ValueChanged;

        public HatchingControl()
        {
            buttonEdit = new Button { Text = "...", Dock = DockStyle.Right, Width = 28, Name = "buttonEdit" };
            preview = new PictureBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle, Name = "pictureBoxPreview" };
            buttonEdit.Click += (s, e) => EditHatching();
            preview.DoubleClick += (s, e) => EditHatching();
            preview.SizeChanged += (s, e) => DrawPreview();
            Controls.Add(preview);
            Controls.Add(buttonEdit);
            Size = new Size(160, 40);
        }

        /// <summary>The hatching shown and edited (never null).</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HatchingParameters HatchingSettings
        {
            get { return settings; }
            set
            {
                settings = value ?? new HatchingParameters();
                DrawPreview();
            }
        }

        /// <summary>Opens the hatching dialog on a copy of the settings.</summary>
        public void EditHatching()
        {
            activateCallBack?.Invoke(true);
            try
            {
                using (var dialog = new HatchingDialog())
                {
                    dialog.HatchingSettings = settings.Clone();
                    if (dialog.ShowDialog(this) == DialogResult.OK && dialog.HatchingSettings != null)
                    {
                        HatchingSettings = dialog.HatchingSettings;
                        hatchingCallBack?.Invoke(settings);
                        ValueChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            finally
            {
                activateCallBack?.Invoke(false);
            }
        }

        private void DrawPreview()
        {
            if (preview.Width <= 0 || preview.Height <= 0)
                return;
            var first = CalculatePreviewHatching(settings, preview.Size, false);
            if (first != null)
                DrawHatching(preview, settings, first, CalculatePreviewHatching(settings, preview.Size, true));
        }

        /// <summary>
        /// The hatching lines of a rectangle of the given size (pixels), with the first or the
        /// second line set of the settings (spacing SpacingInPixels/Spacing2InPixels, angle
        /// Angle/Angle2). Empty for the second set while it is off; null without settings or size.
        /// </summary>
        public static List<FTHatchingShape> CalculatePreviewHatching(HatchingParameters settings, Size size, bool second)
        {
            if (settings == null || size.Width <= 0 || size.Height <= 0)
                return null;
            if (second && !settings.UseSecondHatching)
                return new List<FTHatchingShape>();
            double spacing = second ? settings.Spacing2InPixels : settings.SpacingInPixels;
            double angle = second ? settings.Angle2 : settings.Angle;
            if (!(spacing > 0))
                return new List<FTHatchingShape>();
            var symbol = new HatchingSymbol();
            symbol.Outline.Add(new FTHatchingRectangle(new System.Windows.Vector(0, 0), size.Width, size.Height));
            return new Hatching().CreateHatching(symbol, angle, spacing);
        }

        /// <summary>
        /// Draws the hatching lines (first set in LineColor/LineWidth/LineStyle, second set in the
        /// "2" values) on a white picture of the box's size.
        /// </summary>
        public static void DrawHatching(PictureBox box, HatchingParameters settings, List<FTHatchingShape> hatching, List<FTHatchingShape> hatching2)
        {
            if (box == null || settings == null || box.Width <= 0 || box.Height <= 0)
                return;
            var bmp = new Bitmap(box.Width, box.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                DrawLines(g, hatching, settings.LineColor, settings.LineWidth, settings.LineStyle);
                if (settings.UseSecondHatching)
                    DrawLines(g, hatching2, settings.LineColor2, settings.LineWidth2, settings.LineStyle2);
            }
            Image old = box.Image;
            box.Image = bmp;
            old?.Dispose();
        }

        private static void DrawLines(Graphics g, List<FTHatchingShape> lines, Color color, double width, LineStyle style)
        {
            if (lines == null)
                return;
            using (var pen = new Pen(color.A == 0 ? Color.Black : color, (float)Math.Max(1.0, width)))
            {
                switch (style & LineStyle.STY_BITMASK)
                {
                    case LineStyle.STY_DASH: pen.DashStyle = DashStyle.Dash; break;
                    case LineStyle.STY_DOT: pen.DashStyle = DashStyle.Dot; break;
                    case LineStyle.STY_DASHDOT: pen.DashStyle = DashStyle.DashDot; break;
                }
                foreach (FTHatchingShape shape in lines)
                {
                    if (shape is FTHatchingLineSegment segment)
                        g.DrawLine(pen, (float)segment.A.X, (float)segment.A.Y, (float)segment.B.X, (float)segment.B.Y);
                }
            }
        }
    }
}
