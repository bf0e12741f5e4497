using System.Drawing;

namespace GalriVia
{
    // Hooks through which a hardware renderer takes over the cached primitives of the drawing
    // cache (SharedResources.RenderLineCache .. DisposeTexture); null means the cache paints with GDI+ itself.
    // They mirror the painter's own calls: pen or brush, then integer device coordinates.
    public delegate void RenderLineCacheDelegate(Pen pen, int x1, int y1, int x2, int y2);
    public delegate void RenderLinesCacheDelegate(Pen pen, Point[] points);
    public delegate void RenderFillTriangleCacheDelegate(Brush brush, Point[] points);
    public delegate void RenderRectangleCacheDelegate(Pen pen, int x1, int y1, int x2, int y2);
    public delegate void RenderFillRectangleCacheDelegate(Brush brush, int x1, int y1, int x2, int y2);
    public delegate void RenderAlphaRectangleCacheDelegate(Color color, int x1, int y1, int x2, int y2);
    public delegate void RenderFillPolygonCacheDelegate(Brush brush, Point[] points);
    public delegate void RenderEllipseCacheDelegate(Pen pen, int x, int y, int width, int height);
    public delegate void RenderFillEllipseCacheDelegate(Brush brush, int x, int y, int width, int height);
    public delegate void RenderAlphaEllipseCacheDelegate(Color color, int x, int y, int width, int height);
    public delegate void RenderBitmapCacheDelegate(Bitmap bitmap, int x, int y, int width, int height);
    public delegate void DisposeTextureDelegate(Bitmap bitmap);

    /// <summary>
    /// Set by the host: turns the frame text of a page into the text with the drawing-frame
    /// borders (FTCircuit._f1ba0_(string) hands its text through it).
    /// </summary>
    public delegate string CreateDrawingFrameBordersDelegate(string text);
}
