using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace DpiAwareToolStrip
{
    /// <summary>
    /// A tool strip whose images grow with the screen's scale (SharedResources.dpi_scale): the image size the form
    /// gives it is scaled once, when the strip is first shown.
    /// </summary>
    public class DpiScaledToolStrip : ToolStrip
    {
        private bool scaled;

        protected override void OnCreateControl()
        {
            if (!scaled && SharedResources.dpi_scale != 1)
            {
                ImageScalingSize = new Size((int)(ImageScalingSize.Width * SharedResources.dpi_scale), (int)(ImageScalingSize.Height * SharedResources.dpi_scale));
            }
            scaled = true;
            base.OnCreateControl();
        }
    }
}
