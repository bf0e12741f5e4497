/*
 * Font-size pickers: a combo box and a numeric up-down that show whole point sizes but expose
 * FontSize rounded to map onto whole pixels at 96 DPI. The combo box re-parses its text on every
 * read and every text change, clamps it to MinValue..MaxValue, and converts it through
 * UserFontSize. It turns the text red when the value is unparsable or out of range. Setting
 * FontSize clamps the value, rounds it back to a whole size, and then selects the matching list
 * item or writes the text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace ValdeVan.Common.Controls
{
    public class FontSizeComboBox : ComboBox
    {
        /// <summary>
        /// Last computed size; it is returned unchanged when the text cannot be parsed.
        /// </summary>
        private double m_FontSize = 10;
        private Color m_DefaultForeColor;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double FontSize
        {
            get
            {
                bool textContainsValidValue;
                return this.Get96DpiOptimizedFontSize(out textContainsValidValue);
            }

            set
            {
                if (value < MinValue)
                    m_FontSize = MinValue;
                else
                {
                    if (value > MaxValue)
                        m_FontSize = MaxValue;
                    else
                        m_FontSize = value;
                }
                UpdateTextAndSelectedItem();
            }
        }

        /// <summary>
        /// Items are matched to sizes by exact string, so entries must be plain integers such as
        /// "14" for UpdateTextAndSelectedItem to select them.
        /// </summary>
        public string[] ValueRange { get; set; } = new string[16] { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" };

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public FontSizeComboBox()
            : base()
        {
            this.m_DefaultForeColor = this.ForeColor;

            this.MinValue = 1;
            this.MaxValue = 1638;

            this.PopulateItems();

            // Selecting "10" sets Text but runs no handler, because TextChanged is attached on the
            // next line.
            this.SelectedItem = "10";

            this.TextChanged += FontSizeComboBox_TextChanged;
        }

        public virtual void PopulateItems()
        {

            BeginUpdate();
            Items.Clear();
            if (ValueRange != null)
            {
                Items.AddRange(ValueRange);
            }
            EndUpdate();
        }

        protected virtual void FontSizeComboBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Text))
                {
                    bool validInput;
                    this.Get96DpiOptimizedFontSize(out validInput);
                    SetControlForeColor(validInput);
                }
            }
            catch (Exception)
            { }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal double Get96DpiOptimizedFontSize(out bool textContainsValidValue)
        {
            textContainsValidValue = false;
            try
            {
                int value;
                // Example: text "10.5" is cut to "10", parses, is in range and yields 9.75. Text
                // "2000" is clamped to 1638 but leaves the flag false, so it turns red.
                if (!string.IsNullOrEmpty(Text)
                    && int.TryParse(StripNonIntegerSuffix(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    // Ensure it is within the valid range
                    if (value < MinValue)
                        value = MinValue;
                    else if (value > MaxValue)
                        value = MaxValue;
                    else
                        textContainsValidValue = true;

                    m_FontSize = UserFontSize.GetDeviceFontSize(value);
                }
            }
            catch (Exception)
            { }

            return m_FontSize;
        }

        private string StripNonIntegerSuffix()
        {
            if (string.IsNullOrEmpty(Text))
            {
                return Text;
            }
            else
            {
                string value = Text;
                int decimalIndex = value.IndexOf('.');
                // A separator at index 0 is not stripped, so ".5" fails to parse and the previous
                // size is kept.
                if (decimalIndex > 0)
                {
                    value = value.Substring(0, decimalIndex);
                }
                else
                {
                    int commaIndex = value.IndexOf(',');
                    if (commaIndex > 0)
                    {
                        value = value.Substring(0, commaIndex);
                    }
                }
                return value;
            }
        }

        private void UpdateTextAndSelectedItem()
        {
            try
            {
                // Example: 9.75 rounds to 10 and selects the item "10". 13 matches no item, so the
                // selection is cleared and the text becomes "13".
                int newValue = UserFontSize.GetUserFontSize(m_FontSize);
                string newValueString = newValue.ToString();
                for (int i = 0; i < Items.Count; i++)
                {
                    if (string.Equals(Items[i].ToString(), newValueString, StringComparison.Ordinal))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }

                SelectedIndex = -1;
                Text = newValueString;
            }
            catch (Exception)
            { }
        }

        protected void SetControlForeColor(bool validInput)
        {
            if (validInput)
                ForeColor = m_DefaultForeColor;
            else
            {
                ForeColor = Color.Red;
            }
        }
    }

    internal static class UserFontSize
    {
        public static double GetDeviceFontSize(int userFontSize)
        {
            // Converts points to pixels at 96 DPI, rounds to whole pixels, then converts back. For
            // example, 11 gives 14.67, which rounds to 15 px and becomes 11.25; 12 maps to exactly
            // 16 px and stays 12.
            return (double)(Math.Round((Math.Round(userFontSize / 72.0 * 96.0)) * 72.0 / 96.0, 2));
        }

        public static int GetUserFontSize(double deviceFontSize)
        {
            // Math.Round rounds halves to even here, so 10.5 gives 10 and 11.5 gives 12.
            return (int)Math.Round(deviceFontSize);
        }
    }

    public class FontSizeNumericUpDown : NumericUpDown
    {
        private double m_FontSize = 10;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double FontSize
        {
            get
            {
                // Each read recomputes the size from Value, so the field only caches the last
                // result.
                return this.m_FontSize = UserFontSize.GetDeviceFontSize((int)this.Value);
            }

            set
            {
                this.m_FontSize = value;
                // NumericUpDown throws if the rounded value falls outside Minimum..Maximum, which
                // is 1 to 1638 here.
                this.Value = UserFontSize.GetUserFontSize(value);
            }
        }

        public FontSizeNumericUpDown()
            : base()
        {
            this.Minimum = 1;
            this.Maximum = 1638;
        }
    }
}
