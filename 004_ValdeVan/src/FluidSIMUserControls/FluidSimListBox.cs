using System.Windows.Forms;

namespace FluidSIMUserControls
{
    /// <summary>
    /// Plain old windows forms list box with gimics
    /// </summary>
    public class FluidSimListBox : ListBox
	{
        /// <summary>
        /// Double buffering draws off screen first, so redraws do not flicker.
        /// </summary>
        public FluidSimListBox() 
		{
			this.DoubleBuffered = true;//prevents flickering
        }
    }
}
