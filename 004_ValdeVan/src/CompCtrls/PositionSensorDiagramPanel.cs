using System.Windows.Forms;

namespace CompCtrls
{
    /// <summary>
    /// The diagram area of the position sensor page (FluidTools.PositionSensorControl): a double-buffered panel the
    /// page places and sizes; the page draws nothing into it in this version.
    /// </summary>
    public class PositionSensorDiagramPanel : UserControl
    {
        public PositionSensorDiagramPanel()
        {
            DoubleBuffered = true;
        }
    }
}
