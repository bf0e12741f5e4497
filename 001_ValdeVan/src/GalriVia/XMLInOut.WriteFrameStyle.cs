/*
 * Writes a text box frame style as XML attributes: nothing for None, a true frame flag otherwise,
 * and a frame-type string as well for any style but Rect.
 */
namespace GalriVia
{
    public partial class XMLInOut
    {
        /// <summary>Writes the outer frame style if applicable.</summary>
        private void WriteFrameStyle(FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle frameStyle)
        {
            if (frameStyle != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None)
            {
                WriteBoolAttribute(TagFrame, true);
                // On output, a frame flag with no frame-type attribute stands for Rect.
                if (frameStyle != FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect)
                {
                    WriteStringAttribute("frame-type", TextFrameStyleToString(frameStyle));
                }
            }
        }
    }
}
