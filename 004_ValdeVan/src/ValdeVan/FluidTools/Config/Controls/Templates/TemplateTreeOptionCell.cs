using BrineVio;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;

namespace ValdeVan.FluidTools.Config.Controls.Templates
{
    /// <summary>
    /// OptionDialog.OptionCell to represent templates as individual "files" in a tree with folders.
    /// </summary>
    public class TemplateTreeOptionCell : OptionCell
    {
        /// <summary>
        /// Control containing the template tree.
        /// </summary>
        public TemplateTreeOptionControl CellControl
        {
            // Null if the stored control is not a TemplateTreeOptionControl.
            get { return _cellControl as TemplateTreeOptionControl; }
            private set { _cellControl = value; }
        }

        /// <summary>
        /// The height the cell always requests. It is 0 unless set.
        /// </summary>
        public int FixedHeightOfControl { get; set; }

        /// <summary>
        /// Initializes the base class and organizes the control hierachy.
        /// </summary>
        public TemplateTreeOptionCell(string ident)
            : base(BrineVio.CellType.UserControlCell)
        {
            this.Ident = ident;
            CellControl = new TemplateTreeOptionControl();
        }

        protected override Size DetermineEffectiveControlSize(int maxWidth)
        {
            // Takes all offered width but never more or less height than FixedHeightOfControl.
            return new Size(maxWidth, FixedHeightOfControl);
        }

        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            // Sized to the available area before the base layout places the control.
            AdjustControlSizeToMaximum(width, height);
            base.CalcLayout(viewport, x, y, width, height);
        }
    }
}
