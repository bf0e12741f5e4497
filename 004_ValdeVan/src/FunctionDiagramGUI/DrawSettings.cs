namespace FunctionDiagramGUI
{
    /// <summary>The measures the texts of the diagram are laid out with.</summary>
    public static class DrawSettings
    {
        /// <summary>Screen pixels per diagram unit at zoom 1 (a measured text height divided by it is in diagram units).</summary>
        public static double PixelsPerUnit => GraphicObjectPanel.DpiScale;
    }
}
