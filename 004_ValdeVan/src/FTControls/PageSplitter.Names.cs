namespace FTControls
{
    // The splitter's properties under the names the drawing view uses.
    public partial class PageSplitter
    {
        public bool _fdb8_ { get { return SplitDualPageDraw; } }
        public bool _f2b52_ { get { return AdjustStopsOnPageSource; } set { AdjustStopsOnPageSource = value; } }
        public bool _f2b54_ { get { return RedrawOnPageSource; } set { RedrawOnPageSource = value; } }

        // Names the preview control uses.
        [System.ComponentModel.Browsable(false)]
        public double[] StopsInPixel { get { return Stops; } set { Stops = value; } }
        [System.ComponentModel.Browsable(false)]
        public string[] Texts { get { return StopTexts; } set { StopTexts = value; } }
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.FontStyle TextFontStyle { get { return StopsFontStyle; } set { StopsFontStyle = value; } }
        [System.ComponentModel.Browsable(false)]
        public string TextFontName { get { return StopsFontName; } set { StopsFontName = value; } }
        [System.ComponentModel.Browsable(false)]
        public double TextFontSize { get { return StopsFontSize; } set { StopsFontSize = value; } }
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Color TextColor { get { return StopsFontColor; } set { StopsFontColor = value; } }

        /// <summary>
        /// Markers and ticks along the strip: this splitter draws its sections and labels only, so these stay off.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool ShowMarkers { get; set; }
        [System.ComponentModel.Browsable(false)]
        public bool ShowTicks { get; set; }

        // Names the drawing window's InitializeComponent uses.
        /// <summary>The divider positions (Stops).</summary>
        [System.ComponentModel.Browsable(false)]
        public double[] Dividers { get { return Stops; } set { Stops = value; } }
        /// <summary>The divider texts (StopTexts).</summary>
        [System.ComponentModel.Browsable(false)]
        public string[] DividerLabels { get { return StopTexts; } set { StopTexts = value; } }
        /// <summary>
        /// Scale and numbers along the strip: this splitter always draws its section texts, so
        /// these only keep the designer's setting.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool ShowScale { get; set; }
        [System.ComponentModel.Browsable(false)]
        public bool ShowNumbers { get; set; }
    }
}
