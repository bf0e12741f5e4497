using System;
using System.Globalization;
using System.Windows.Forms;

namespace BrineVio
{
    /// <summary>
    /// Used to display and edit a numeric value
    /// </summary>
    public class NumberCell : TextBoxCell, IMinMaxCell
    {
        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        /// <value>The min value.</value>
        public double MinValue { get; set; }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        /// <value>The max value.</value>
        public double MaxValue { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public override string ErrorMessage
        {
            get
            {
                if (!string.IsNullOrEmpty(base.ErrorMessage))
                {
                    // "#Min#" and "#Max#" in a custom message become format items that print up to
                    // 8 significant digits. Example: "#Min#..#Max#" with 0 and 100 gives "0..100".
                    return string.Format(CultureInfo.InvariantCulture,
                        base.ErrorMessage.Replace("#Min#", "{0:G8}").Replace("#Max#", "{1:G8}"), MinValue, MaxValue);
                }

                // Used only when the message has been set to null or empty.
                return "Value outside of valid range!";
            }
            set { base.ErrorMessage = value; }
        }

        // keeps the instance of the minMaxToolTip of this number cell
        // if null - no min max tooltip
        protected ToolTip _toolTip = null;

        /// <summary>
        /// Creates a new instance of the NumberCell class
        /// </summary>
        public NumberCell(string option, string value, bool isIndeterminate) : base(option, value, isIndeterminate)
        {
            // The defaults leave the range effectively open until "min" and "max" are loaded.
            this.MinValue = double.MinValue;
            this.MaxValue = double.MaxValue;
            this.ErrorMessage = "Please enter a numeric value between {0:G8} and {1:G8}.";
        }

        public NumberCell(string option, string value) : this(option, value, false)
        {
        }

        #region splendids

        // Gets called when the cell gets the input focus.
        // Draws the min max tooltip of this number cell if exist... 
        private void OnControlGotFocus(object sender, System.EventArgs e)
        {
            var textBox = (TextBox)sender;

            // Uses the invariant culture, so the decimal point is always '.', matching how min and
            // max are parsed.
            string minMaxString = String.Format(CultureInfo.InvariantCulture, "{0:G8} .. {1:G8}", MinValue, MaxValue);

            if (_toolTip != null)
            {
                // Shown just below the text box, offset by its height and bottom margin.
                _toolTip.Show(minMaxString, textBox, 0, textBox.Height + textBox.Margin.Bottom);
            }
        }

        // Gets called when the cell goes out of input focus.
        // Witdraws the min max tooltip of this number cell if exist... 
        private void OnControlLostFocus(object sender, EventArgs e)
        {
            if (_toolTip != null)
            {
                var textBox = (TextBox)sender;
                _toolTip.Hide(textBox);
            }
        }

        // create the min max tooltip to the UI element...
        // Should be called after the CellControl Instance is assigned....
        public void CreateMinMaxTooltip()
        {
            // Uses the Enter and Leave events. Must be called once CellControl exists; each call
            // creates another ToolTip and adds another pair of handlers.
            _toolTip = new ToolTip();
            this.CellControl.Enter += OnControlGotFocus;
            this.CellControl.Leave += OnControlLostFocus;
        }

        protected override void Dispose(bool disposing)
        {
            // The base is disposed first, then the tooltip this cell owns.
            base.Dispose(disposing);

            if (_toolTip != null)
            {
                _toolTip.Dispose();
                _toolTip = null;
            }
        }
        #endregion
    }
}
