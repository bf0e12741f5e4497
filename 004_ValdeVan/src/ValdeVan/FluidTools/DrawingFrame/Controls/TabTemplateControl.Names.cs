namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    // The template page's choice under the names the frame editor uses.
    public partial class TabTemplateControl
    {
        public bool IsNewTemplate { get { return CreateNew; } set { CreateNew = value; } }
        public bool IsNoTemplate { get { return UseBuiltIn; } set { UseBuiltIn = value; } }
        public string FileName { get { return TemplatePath; } set { TemplatePath = value; } }
    }
}
