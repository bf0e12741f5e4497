using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using DPIHelper = ValdeVan.Common.Controls.UserFontSize;


namespace ValdeVan.Common.Controls
{
    /// <summary>
    /// Extends the <see cref="ToolStripComboBox"/> selection dialog by gettes and setters for property FontSize.
    /// </summary>
    public class ToolStripFontSizeComboBox : ToolStripComboBox
    {
        /// <summary>
        /// Needed for the FontSize background variable (_fontSize) to get intialized correct after it will be assigned a value by the property designer.
        /// </summary>
        private double _fontSize = 10.0;

        /// <summary>
        /// Gets the 96dpi device-optimized font size for the selected value of <see cref="ToolStripFontSizeComboBox"/>.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public double FontSize
        {
            // Reading the value re-parses the displayed text, so it can also overwrite the stored
            // size.
            get
            {
                return Get96DpiOptimizedFontSize();
            }
            set
            {
                _fontSize = value;
                UpdateTextAndSelectedItem();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolStripFontSizeComboBox"/> class.
        /// </summary>
        public ToolStripFontSizeComboBox()
            : base()
        {            
        }


        /// <summary>
        /// Gets the 96dpi device-optimized font size.
        /// </summary>
        /// <returns></returns>
        internal double Get96DpiOptimizedFontSize()
        {
            try
            {
                int userFontSize;

                // Only the integer part is parsed, with invariant culture. Empty or unparsable
                // text keeps the last stored size.
                if (!string.IsNullOrEmpty(Text) && int.TryParse(_GetText(), NumberStyles.Integer, CultureInfo.InvariantCulture, out userFontSize))
                {
                    // The stored size becomes the device size derived from the user size, so later
                    // reads return it even after the text is cleared.
                    _fontSize = DPIHelper.GetDeviceFontSize(userFontSize);
                }
            }
            catch (Exception)
            {
            }

            return _fontSize;
        }

        private string _GetText()
        {
            if (string.IsNullOrEmpty(Text))
            {
                return Text;
            }

            string text = Text;

            // Everything from the first '.' is cut, or else from the first ','. For example "10.5"
            // and "10,5" both become "10". A separator at index 0 is not cut, so ".5" fails to
            // parse.
            if(text.IndexOf('.')>0)
            {
                text = text.Substring(0, text.IndexOf('.'));
            }
            else if(text.IndexOf(',') > 0)
            {
                text = text.Substring(0, text.IndexOf(','));
            }

            return text;
        }


        /// <summary>
        /// Updates <see cref="ComboBox.Text"/> and <see cref="ComboBox.SelectedItem"/> to the currect user font size froom the background variable <see cref="_fontSize"/>
        /// </summary>
        private void UpdateTextAndSelectedItem()
        {
            try
            {
                // Setting goes the other way: the device size is turned back into the integer user
                // size shown in the list.
                int userFontSize = DPIHelper.GetUserFontSize(_fontSize);
                string fontSizeText = userFontSize.ToString();

                for (int i = 0; i < Items.Count; i++)
                {
                    // Items are matched by their exact ordinal text, so "10" does not match an
                    // item "10.0".
                    if (String.Equals(Items[i].ToString(), fontSizeText, StringComparison.Ordinal))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }

                // The selection is cleared before the text is assigned, so the free text is not
                // replaced by a previously selected item.
                SelectedIndex = -1;
                Text = fontSizeText;
            }
            catch (Exception)
            {
            }
        }
    }



}
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    public class CallerMemberNameAttribute : Attribute
    {
    }
}
