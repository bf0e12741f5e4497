namespace FTools
{
    /// <summary>
    /// The panel that draws and routes mouse input to its graphics objects (GraphicObjectPanel) under the name the page
    /// splitter uses.
    /// </summary>
    public class ViewportControl : GraphicObjectPanel
    {
        /// <summary>
        /// Adds a graphics object that takes the panel's mouse input.
        /// </summary>
        public void RegisterMouseHandler(GraphicObject handler)
        {
            AddObject(handler);
        }

        /// <summary>
        /// Tells the objects that the drawn content changed.
        /// </summary>
        public void ComponentsChanged()
        {
            RebuildPrimitives();
        }
    }

    /// <summary>
    /// How pages are drawn: SplitDualPageDraw draws a double page as two halves.
    /// </summary>
    public static class PageDrawSettings
    {
        public static bool SplitDualPageDraw { get; set; }
    }
}
