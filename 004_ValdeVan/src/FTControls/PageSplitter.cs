/*
 * Provides a user control that shows an ordered set of stop positions with labels on a
 * PageSplitterViewport, with a small toolbar of + and − buttons on top. Each setter for stops,
 * labels, font, zoom or offset calls viewport.ComponentsChanged and Invalidate to redraw; stops,
 * labels, zoom and offset only do so when the value really changed. The constructor creates a
 * PageSplitterStrip, used here under the alias PageSplitterMouseHandler, and registers it with the
 * viewport for mouse input. The viewport passes its size to that handler on each resize. The
 * buttons add or remove a stop, rescale the set so the last stop keeps its position, and pass the
 * new array to StopChangedCallback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using PageSplitterMouseHandler = FTControls.PageSplitterStrip;


namespace FTControls
{
    public partial class PageSplitter: UserControl
    {
        public delegate void StopsChangedCallbackDelegate(object sender, double[] tab_stops);
        /// <summary>
        /// Invoked only by the + and − handlers; assigning Stops directly does not call it.
        /// </summary>
        public StopsChangedCallbackDelegate StopChangedCallback;

        /// <summary>
        /// Copied to the mouse handler once in the constructor, so later changes here don't reach
        /// it; the same holds for RedrawOnPageSource.
        /// </summary>
        public bool AdjustStopsOnPageSource
        {
            get => m_AdjustStopsOnPageSource;
            set { m_AdjustStopsOnPageSource = value; }
        }

        public bool RedrawOnPageSource
        {
            get => m_RedrawOnPageSource;
            set => m_RedrawOnPageSource = value;
        }

        public double[] Stops
        {
            get => m_Stops;
            // Compares before storing and redraws only when the length differs, either array is
            // null, or any entry moved by more than 1e-8. The array is stored as given.
            set
            {
                var changed = StopsChanged(value);
                m_Stops = value;
                if (changed)
                { viewport.ComponentsChanged(); viewport.Invalidate(); }
            }
        }

        public string[] StopTexts
        {
            get => m_StopTexts;
            set
            {
                // Same rule as Stops, with exact string comparison per entry.
                var changed = StopsChanged(value);
                m_StopTexts = value;
                if (changed)
                { viewport.ComponentsChanged(); viewport.Invalidate(); }
            }
        }

        public string StopsFontName
        {
            get => m_StopsFontName;
            // The font setters below redraw on every assignment, even with an unchanged value.
            set { m_StopsFontName = value; viewport.ComponentsChanged(); viewport.Invalidate(); }
        }

        public double StopsFontSize
        {
            get => m_StopsFontSize;
            set { m_StopsFontSize = value; viewport.ComponentsChanged(); viewport.Invalidate(); }
        }

        public FontStyle StopsFontStyle
        {
            get => m_StopsFontStyle;
            set { m_StopsFontStyle = value; viewport.ComponentsChanged(); viewport.Invalidate(); }
        }

        public Color StopsFontColor
        {
            get => m_StopsFontColor;
            set { m_StopsFontColor = value; viewport.ComponentsChanged(); viewport.Invalidate(); }
        }

        public bool SplitDualPageDraw => FTools.PageDrawSettings.SplitDualPageDraw;


        bool m_AdjustStopsOnPageSource = true;
        bool m_RedrawOnPageSource = true;
        double[] m_Stops;
        string[] m_StopTexts;
        /// <summary>
        /// Defaults, which OnLoad replaces with the parent's font when the viewport has a parent.
        /// </summary>
        string m_StopsFontName = "Microsoft Sans Serif";
        double m_StopsFontSize = 8.25;
        FontStyle m_StopsFontStyle;
        Color m_StopsFontColor = Color.Black;
        /// <summary>
        /// Smallest gap MoveStopsArray allows between neighbouring stops.
        /// </summary>
        private const double MinStopDistance = 4;

        public bool Horizontal { get; set; } = true;

        double m_Zoom = 1;
        /// <summary>
        /// Changes of 1e-8 or less are stored without a redraw; Offset follows the same rule.
        /// </summary>
        public double Zoom { get { return m_Zoom; } set { bool changed = Math.Abs(m_Zoom - value) > 0.00000001; m_Zoom = value; if (changed) { viewport.ComponentsChanged(); viewport.Invalidate(); } } }
        double m_Offset;
        public double Offset { get { return m_Offset; } set { bool changed = Math.Abs(m_Offset - value) > 0.00000001; m_Offset = value; if (changed) { viewport.ComponentsChanged(); viewport.Invalidate(); } } }
        private System.ComponentModel.IContainer components;
        public PageSplitterViewport viewport;
        public ToolStrip panel;
        public ToolStripButton plusButton;
        public ToolStripButton minusButton;
        private ToolStripSeparator toolStripSeparator1;
        public Panel panelSource;
        private ToolStripSeparator toolStripSeparator3;
        public ToolStripSeparator toolStripSeparatorSource;

        #region constructors

        public PageSplitter() : base()
        {
            InitializeComponent();
            // The handler takes the two flags' current values here and is both registered with the
            // viewport and exposed through MouseHandler.
            PageSplitterMouseHandler mouse_handler = new PageSplitterMouseHandler(this);
            mouse_handler.AdjustStopsOnPageSource = AdjustStopsOnPageSource;
            mouse_handler.RedrawOnPageSource = RedrawOnPageSource;
            viewport.RegisterMouseHandler(mouse_handler);
            viewport.MouseHandler = mouse_handler;
        }

        #endregion

        #region additional initialization

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (viewport.Parent != null)
            {
                // The parent's font is cloned and split into name, size and style, and the colour
                // becomes the system control text colour.
                Font font = (Font)viewport.Parent.Font.Clone();
                m_StopsFontName = font.Name;
                m_StopsFontSize = font.Size;
                m_StopsFontStyle = font.Style;
                m_StopsFontColor = SystemColors.ControlText;
            }

            viewport.ComponentsChanged();
        }

        #endregion

        #region side methods

        private bool StopsChanged(double[] stops)
        {
            // A null on either side always counts as a change.
            if (stops == null || m_Stops == null) return true;
            int length = stops.Length;
            if (length != m_Stops.Length) return true;
            for (int i = 0; i < length; i++) if (Math.Abs(stops[i] - m_Stops[i]) > 0.00000001) return true;
            return false;
        }

        private bool StopsChanged(string[] texts)
        {
            if (texts == null || m_StopTexts == null) return true;
            int length = texts.Length;
            if (length != m_StopTexts.Length) return true;
            for (int i = 0; i < length; i++) if (texts[i] != m_StopTexts[i]) return true;
            return false;
        }

        /// <summary>
        /// Rescales the stops so the last one lands on limit. Needs at least two stops with first
        /// and last different, since their span divides. Gaps are computed in place from the top
        /// down so each still reads the original previous stop. Gaps are then floored at
        /// MinStopDistance, the first stop is pulled back if the floored gaps would pass limit, and
        /// a running sum turns gaps back into positions. For [0,10,20,30] with limit 20 the scale
        /// is 2/3, every gap becomes 6.67, and the result is [0,6.67,13.33,20].
        /// </summary>
        private void MoveStopsArray(double[] stops, double limit)
        {
            int last = stops.Length - 1;
            double scale = (limit - stops[0]) / (stops[last] - stops[0]);
            for (int i = last; i > 0; i--)
            {
                stops[i] = scale * (stops[i] - stops[i - 1]);
                if (stops[i] < MinStopDistance) stops[i] = MinStopDistance;
            }
            if (limit < stops[0] + last * MinStopDistance) stops[0] = limit - last * MinStopDistance;
            if (stops[0] < 0) stops[0] = 0;
            for (int i = 1; i <= last; i++) stops[i] += stops[i - 1];
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Works with 2 to 100 stops. It appends a stop one last-gap beyond the end, then
        /// compresses all stops so the old last position still ends the set: [0,10,20] becomes
        /// [0,6.67,13.33,20].
        /// </summary>
        private void plusButton_Click(object sender, EventArgs e)
        {
            int length = m_Stops.Length;
            if (length < 2 || length > 100) return;
            double[] stops = new double[length + 1];
            double limit = m_Stops[length - 1];
            for (int i = 0; i < length; i++) stops[i] = m_Stops[i];
            stops[length] = 2 * stops[length - 1] - stops[length - 2];
            MoveStopsArray(stops, limit);
            Stops = stops;
            if (StopChangedCallback != null) StopChangedCallback.Invoke(this, Stops);
        }

        /// <summary>
        /// Needs at least three stops. It drops the last stop, then stretches the rest back to the
        /// old end: [0,10,20,30] has limit 30 and scale 1.5, giving [0,15,30].
        /// </summary>
        private void minusButton_Click(object sender, EventArgs e)
        {
            int length = m_Stops.Length;
            if (length < 3) return;
            double[] stops = new double[length - 1];
            double limit = m_Stops[length - 1];
            for (int i = 0; i < (length - 1); i++) stops[i] = m_Stops[i];
            MoveStopsArray(stops, limit);
            Stops = stops;
            if (StopChangedCallback != null) StopChangedCallback.Invoke(this, Stops);
        }

        private void panel_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the default cursor over the toolbar parts instead of whatever cursor the
            // viewport last set; the other MouseMove handlers below do the same.
            if (viewport.Cursor != Cursors.Default)
                viewport.Cursor = Cursors.Default;
        }

        #endregion

        private void plusButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (viewport.Cursor != Cursors.Default)
                viewport.Cursor = Cursors.Default;
        }

        private void minusButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (viewport.Cursor != Cursors.Default)
                viewport.Cursor = Cursors.Default;
        }

        private void panelSource_MouseMove(object sender, MouseEventArgs e)
        {
            if (viewport.Cursor != Cursors.Default)
                viewport.Cursor = Cursors.Default;
        }

        private void toolStripSeparator3_MouseMove(object sender, MouseEventArgs e)
        {
            if (viewport.Cursor != Cursors.Default)
                viewport.Cursor = Cursors.Default;
        }

        public void OnKeyPress_(KeyPressEventArgs e)
        {
            // Forwards key presses to the viewport.
            viewport.OnKeyPress_(e);
        }

        /// <summary>
        /// Lets the viewport abort and redraw, then turns off the global SplitDualPageDraw setting.
        /// </summary>
        public void Abort()
        {
            viewport.OnAbort();
            viewport.ComponentsChanged();
            viewport.Invalidate();
            FTools.PageDrawSettings.SplitDualPageDraw = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, if any, before the base control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The toolbar panel is a child of the viewport placed at x 451, so the buttons sit over
        /// the stop drawing area.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(PageSplitter));
            this.viewport = new PageSplitterViewport();
            this.panelSource = new System.Windows.Forms.Panel();
            this.panel = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparatorSource = new System.Windows.Forms.ToolStripSeparator();
            this.plusButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.minusButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.viewport.SuspendLayout();
            this.panelSource.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewport
            // 
            this.viewport.Controls.Add(this.panelSource);
            this.viewport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewport.Location = new System.Drawing.Point(0, 0);
            this.viewport.Name = "viewport";
            this.viewport.MouseHandler = null;
            this.viewport.Size = new System.Drawing.Size(656, 78);
            this.viewport.TabIndex = 0;
            // 
            // panelSource
            // 
            this.panelSource.Controls.Add(this.panel);
            this.panelSource.Location = new System.Drawing.Point(451, 0);
            this.panelSource.Margin = new System.Windows.Forms.Padding(0);
            this.panelSource.Name = "panelSource";
            this.panelSource.Size = new System.Drawing.Size(108, 78);
            this.panelSource.TabIndex = 1;
            this.panelSource.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelSource_MouseMove);
            // 
            // panel
            // 
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.panel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparatorSource,
            this.plusButton,
            this.toolStripSeparator1,
            this.minusButton,
            this.toolStripSeparator3});
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Padding = new System.Windows.Forms.Padding(0);
            this.panel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.panel.Size = new System.Drawing.Size(108, 78);
            this.panel.TabIndex = 0;
            this.panel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_MouseMove);
            // 
            // toolStripSeparatorSource
            // 
            this.toolStripSeparatorSource.Name = "toolStripSeparatorSource";
            this.toolStripSeparatorSource.Size = new System.Drawing.Size(6, 78);
            // 
            // plusButton
            // 
            this.plusButton.AutoSize = false;
            this.plusButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.plusButton.Image = ((System.Drawing.Image)(resources.GetObject("plusButton.Image")));
            this.plusButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.plusButton.Margin = new System.Windows.Forms.Padding(0);
            this.plusButton.Name = "plusButton";
            this.plusButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.plusButton.Size = new System.Drawing.Size(23, 22);
            this.plusButton.Text = "+";
            this.plusButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.plusButton_MouseMove);
            this.plusButton.Click += new System.EventHandler(this.plusButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 78);
            // 
            // minusButton
            // 
            this.minusButton.AutoSize = false;
            this.minusButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.minusButton.Image = ((System.Drawing.Image)(resources.GetObject("minusButton.Image")));
            this.minusButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.minusButton.Margin = new System.Windows.Forms.Padding(0);
            this.minusButton.Name = "minusButton";
            this.minusButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.minusButton.Size = new System.Drawing.Size(23, 22);
            this.minusButton.Text = "-";
            this.minusButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.minusButton_MouseMove);
            this.minusButton.Click += new System.EventHandler(this.minusButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 78);
            this.toolStripSeparator3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.toolStripSeparator3_MouseMove);
            // 
            // PageSplitter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.viewport);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PageSplitter";
            this.Size = new System.Drawing.Size(656, 78);
            this.viewport.ResumeLayout(false);
            this.panelSource.ResumeLayout(false);
            this.panelSource.PerformLayout();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Holds the mouse handler the PageSplitter constructor assigns; InitializeComponent leaves it
    /// null until then.
    /// </summary>
    public class PageSplitterViewport : FTools.ViewportControl
    {

        private PageSplitterMouseHandler m_MouseHandler;
        public PageSplitterMouseHandler MouseHandler
        {
            get { return m_MouseHandler; }
            set { m_MouseHandler = value; }
        }

        protected override void OnResize(System.EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Passes the new size to the handler so its layout follows the viewport; the check
            // skips the resizes that happen before a handler is assigned.
            if (m_MouseHandler != null)
            {
                m_MouseHandler.Width = this.Width;
                m_MouseHandler.Height = this.Height;
                m_MouseHandler.ComponentsChanged();
            }
        }
    }

}
