namespace FT_FunctionDiagram.Properties
{
    /// <summary>
    /// The function diagram editor's resources (its two cursors). They are not shipped: the editor then uses the
    /// arrow cursor for both.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::ValdeVan.Common.Controls.BlankImageResourceManager("FT_FunctionDiagram.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static byte[] snappedCursor => ResourceManager.GetObject("snappedCursor") as byte[];

        internal static byte[] transferFormatCursor => ResourceManager.GetObject("transferFormatCursor") as byte[];
    }
}
