namespace GalriVia
{
    /// <summary>
    /// The drawing frame of a page or of a tree node: the frame file, the frame section as read
    /// from the drawing (outer XML), and whether pages below inherit it.
    /// </summary>
    public class FrameData
    {
        public string file_name;
        public string frame_data;
        public bool inherit;
        public bool _f348c_;
        public string _sourceXml;

    }
}
