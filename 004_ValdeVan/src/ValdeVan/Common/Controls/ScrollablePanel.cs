/*
 * Panel that keeps its scroll position across focus changes: it saves both scroll values when
 * focus leaves and restores them when focus returns.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ValdeVan.Common.Controls
{
    public class ScrollablePanel : Panel
    {
        private Point scrollPosition;

        public ScrollablePanel()
        {
            this.Enter += new System.EventHandler(OnEnterRestoreScroll);
            this.Leave += new System.EventHandler(OnLeaveSaveScroll);
        }

        private void OnEnterRestoreScroll(object sender, System.EventArgs e)
        {
            this.HorizontalScroll.Value = scrollPosition.X;
            this.VerticalScroll.Value = scrollPosition.Y;
        }

        private void OnLeaveSaveScroll(object sender, System.EventArgs e)
        {
            scrollPosition.X = this.HorizontalScroll.Value;
            scrollPosition.Y = this.VerticalScroll.Value;
        }

        /// <summary>
        /// Returning the current display location keeps the panel from scrolling a newly focused
        /// child into view.
        /// </summary>
        protected override Point ScrollToControl(Control activeControl)
        {
            return this.DisplayRectangle.Location;
        }
    }
}
