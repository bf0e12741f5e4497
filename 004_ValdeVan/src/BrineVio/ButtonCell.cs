using System;
using System.Windows.Forms;

namespace BrineVio
{
    /// <summary>
    /// Used to display a button
    /// </summary>
    public class ButtonCell : OptionCell
    {
        /// <summary>
        /// Gets the control of the cell
        /// </summary>
        public Button CellControl
        {
            get { return _cellControl as Button; }
            private set { _cellControl = value; }
        }

        /// <summary>
        /// Creates a new instance of the ButtonCell class
        /// </summary>
        public ButtonCell(string option, string controlText) : base(CellType.ButtonCell)
        {
            Ident = option;
            // AutoSize is off so the layout code, not the button, decides the size.
            CellControl = new Button();
            CellControl.AutoSize = false;
            Text = controlText;
            CellControl.Click += OnButtonClick;
        }

        #region IDrawingContainerItem Members

        /// <summary>
        /// Calculates the composition layout of this cell
        /// </summary>
        protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
        {
            // Resize first, then let the base place the control.
            AdjustControlSizeToNeededSize(width, height);
            base.CalcLayout(viewport, x, y, width, height);
        }

        #endregion

        #region splendids

        /// <summary>
        /// Called when the button is clicked.
        /// </summary>
        void OnButtonClick(object sender, EventArgs e)
        {
            // A button carries no value, so only its identifier is reported.
            this.OnOptionClicked(this, new OptionClickedEventArgs(Ident));
        }
        #endregion
    }
}
