namespace PrintDialogs
{
    public partial class DrawingLayersDialog : System.Windows.Forms.Form
    {
        public bool ApplyPageSettings = false;
        public struct DrawingLayer
        {
            public string name;
            public bool active;
        }

        private DrawingLayer[] layers;

        public DrawingLayersDialog(DrawingLayer[] drawingLayers)
        {
            InitializeComponent();
            
            GalriVia.SharedResources.TranslateControls(this);

            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, helpButton_Clicked);

            layers = drawingLayers;
            foreach (var l in layers)
            {
                checkedListBoxDrawingLayers.Items.Add(l.name, l.active);
            }
            checkBoxApplyPageSettings.Checked = GalriVia.SharedResources.PrintPageSettings == null;
        }


    }
}
