/*
 * Callback types for drawing cached texts at x, y and setting status text, plus marker shapes.
 */
using System.Collections.Generic;

namespace GalriVia
{
    public delegate void RenderTexteCacheDelegate(List<ComponentDrawingUtility.CachedText> cachedTexts, int x, int y);
    public delegate string SetStatusTextDelegate(string text);

    public enum MarkerShape
    {
        Point,
        Cross,
        Line
    }
}
