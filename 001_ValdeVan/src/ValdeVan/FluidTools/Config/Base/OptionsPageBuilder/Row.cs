#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Cells;

#endregion

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    /// <summary>
    /// Represents a row.
    /// </summary>
    public class Row : AbstractXmlElement
    {
        /// <summary>
        /// Backing value for AddSpareHeight, kept in the range 0.0 to 1.0 by the setter.
        /// </summary>
        private double _addSpareHeight;
        /// <summary>
        /// Gets or sets the height of the cell that respresents the spare vertical space of the group.
        /// </summary>
        /// <value>
        /// The height of the cell that is added to the group (value between 0.0 and 1.0).
        /// </value>
        /// <remarks>
        /// This value is only used if the cell has growing height containers besides.
        /// </remarks>
        public double AddSpareHeight
        {
            get { return _addSpareHeight; }
            // Out-of-range input is clamped rather than rejected, so -0.2 is stored as 0.0 and 1.5
            // as 1.0.
            set
            {
                if (value < 0.0)
                    _addSpareHeight = 0.0;
                else if (value > 1.0)
                    _addSpareHeight = 1.0;
                else
                    _addSpareHeight = value;

                // A value of exactly 0.0 removes the attribute instead of writing "0", so the
                // default never appears in the XML. The invariant culture keeps the decimal point,
                // so 0.25 is written as "0.25" and never "0,25".
                if (_addSpareHeight != 0.0)
                    SetAttribute(XmlTags.AddSpareHeight, _addSpareHeight.ToString(CultureInfo.InvariantCulture));
                else
                    SetAttribute(XmlTags.AddSpareHeight, null);
            }
        }

        /// <summary>
        /// Cells are written in the order they were added, which is their order in the row.
        /// </summary>
        private List<Cell> _cells = new List<Cell>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Row"/> class.
        /// </summary>
        public Row() : base("row")
        {
        }

        /// <summary>
        /// Adds a cell to the end of the cell list.
        /// </summary>
        /// <param name="cell">The cell to add.</param>
        /// <returns><c>True</c> if the cell has been added, otherwise <c>false</c>.</returns>
        public bool AddCell (Cell cell)
        {
            // A null cell is refused with false, so every Add... helper below returns null only
            // when this method fails.
            if (cell == null)
                return false;
            // Any exception from the list is swallowed and reported as false instead of being
            // thrown to the caller.
            try
            {
                _cells.Add(cell);
                return true;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Creates a button.
        /// button is of type <see cref="Button"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="text">The text to show on the button.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created button, <c>Null</c> if it could not created.</returns>
        public Button AddButton (string option, string text, int colSpan)
        {
            // The cell is built before it is added. If adding fails, the new instance is dropped
            // and null is returned.
            Button item = new Button(option, text, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a button.
        /// button is of type <see cref="Button"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The setting key for this cell.</param>
        /// <param name="text">The text to show on the button.</param>
        /// <returns>The newly created button, <c>Null</c> if it could not created.</returns>
        public Button AddButton (string option, string text)
        {
            // A col span of 0 means the "col-span" attribute is not written for this cell.
            return AddButton(option, text, 0);
        }

        /// <summary>
        /// Creates a checkbox.
        /// checkbox is of type <see cref="CheckBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="text">The text to show on the checkbox.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created checkbox, <c>Null</c> if it could not created.</returns>
        public CheckBox AddCheckBox (string option, string text, int colSpan)
        {
            CheckBox item = new CheckBox(option, text, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a checkbox.
        /// checkbox is of type <see cref="CheckBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="text">The text to show on the checkbox.</param>
        /// <returns>The newly created checkbox, <c>Null</c> if it could not created.</returns>
        public CheckBox AddCheckBox (string option, string text)
        {
            // A col span of 0 leaves the "col-span" attribute out.
            return AddCheckBox(option, text, 0);
        }

        /// <summary>
        /// Creates a combobox.
        /// combobox is of type <see cref="ComboBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created combobox, <c>Null</c> if it could not created.</returns>
        /// <remarks>
        /// After creation you need to add the values the combobox should show.
        /// </remarks>
        public ComboBox AddComboBox (string option, int colSpan)
        {
            // The combobox starts with no values. The caller fills them in on the returned
            // instance.
            ComboBox item = new ComboBox(option, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a combobox.
        /// combobox is of type <see cref="ComboBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <returns>The newly created combobox, <c>Null</c> if it could not created.</returns>
        /// <remarks>
        /// After creation you need to add the values the combobox should show.
        /// </remarks>
        public ComboBox AddComboBox (string option)
        {
            // A col span of 0 leaves the "col-span" attribute out.
            return AddComboBox(option, 0);
        }

        /// <summary>
        /// Creates a custom cell.
        /// customcell is of type <see cref="CustomCell"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created custom cell, <c>Null</c> if it could not created.</returns>
        /// <remarks>
        /// After creation you need to add the custom control as child.
        /// </remarks>
        public CustomCell AddCustom (string option, int colSpan)
        {
            // The custom control itself is not described here. Only the cell with its option key
            // is written.
            CustomCell item = new CustomCell(option, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a custom cell.
        /// customcell is of type <see cref="CustomCell"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <returns>The newly created custom cell, <c>Null</c> if it could not created.</returns>
        /// <remarks>
        /// After creation you need to add the custom control as child.
        /// </remarks>
        public CustomCell AddCustom (string option)
        {
            // A col span of 0 leaves the "col-span" attribute out.
            return AddCustom(option, 0);
        }

        /// <summary>
        /// Creates a label.
        /// label is of type <see cref="Label"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="text">The text to show on the label.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created label, <c>Null</c> if it could not created.</returns>
        public Label AddLabel (string option, string text, int colSpan)
        {
            Label item = new Label(option, text, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a label.
        /// label is of type <see cref="Label"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="text">The text to show on the label.</param>
        /// <returns>The newly created label, <c>Null</c> if it could not created.</returns>
        public Label AddLabel (string option, string text)
        {
            // A col span of 0 leaves the "col-span" attribute out.
            return AddLabel(option, text, 0);
        }

        /// <summary>
        /// Creates a numeric textbox.
        /// numeric textbox is of type <see cref="NumericTextBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created numerictextbox, <c>Null</c> if it could not created.</returns>
        public NumericTextBox AddNumericTextBox (string option, int colSpan)
        {
            // The NumericTextBox constructor replaces the "textbox" type with "num-textbox".
            NumericTextBox item = new NumericTextBox(option, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a numeric textbox.
        /// numeric textbox is of type <see cref="NumericTextBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <returns>The newly created numerictextbox, <c>Null</c> if it could not created.</returns>
        public NumericTextBox AddNumericTextBox (string option)
        {
            // A col span of 0 leaves the "col-span" attribute out.
            return AddNumericTextBox(option, 0);
        }

        /// <summary>
        /// Creates a path textbox.
        /// path textbox is of type <see cref="PathTextBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created pathtextbox, <c>Null</c> if it could not created.</returns>
        public PathTextBox AddPathTextBox (string option, int colSpan)
        {
            // The PathTextBox constructor replaces the "textbox" type with "path-textbox".
            PathTextBox item = new PathTextBox(option, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a path textbox.
        /// path textbox is of type <see cref="PathTextBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <returns>The newly created pathtextbox, <c>Null</c> if it could not created.</returns>
        public PathTextBox AddPathTextBox (string option)
        {
            // A col span of 0 leaves the "col-span" attribute out.
            return AddPathTextBox(option, 0);
        }

        /// <summary>
        /// Creates a radiobutton group.
        /// radio is of type <see cref="RadioGroup"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created radiobutton, <c>Null</c> if it could not created.</returns>
        /// <remarks>
        /// After creation you need to add the value, checked status and text (and maybe color) of the radiobutton.
        /// </remarks>
        public RadioGroup AddRadioGroup (string option, int colSpan)
        {
            // The group is created empty. Its buttons are added to the returned instance
            // afterwards.
            RadioGroup item = new RadioGroup(option, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a radiobutton group.
        /// radio is of type <see cref="RadioGroup"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <returns>The newly created radiobutton, <c>Null</c> if it could not created.</returns>
        /// <remarks>
        /// After creation you need to add the value, checked status and text (and maybe color) of the radiobutton.
        /// </remarks>
        public RadioGroup AddRadioGroup (string option)
        {
            // A col span of 0 leaves the "col-span" attribute out.
            return AddRadioGroup(option, 0);
        }

        /// <summary>
        /// Creates a spinning control.
        /// spin is of type <see cref="SpinCell"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created spin control, <c>Null</c> if it could not created.</returns>
        public SpinCell AddSpin (string option, int colSpan)
        {
            SpinCell item = new SpinCell(option, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a spinning control.
        /// spin is of type <see cref="SpinCell"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <returns>The newly created spin control, <c>Null</c> if it could not created.</returns>
        public SpinCell AddSpin (string option)
        {
            // A col span of 0 leaves the "col-span" attribute out.
            return AddSpin(option, 0);
        }

        /// <summary>
        /// Creates a textbox.
        /// textbox is of type <see cref="TextBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <param name="colSpan">No of columns to span (<c>leave null for 1</c>).</param>
        /// <returns>The newly created textbox, <c>Null</c> if it could not created.</returns>
        public TextBox AddTextBox (string option, int colSpan)
        {
            TextBox item = new TextBox(option, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Creates a textbox.
        /// textbox is of type <see cref="TextBox"/>, which then will be assigned to the instance and returned.
        /// </summary>
        /// <param name="option">The settings key for this cell.</param>
        /// <returns>The newly created textbox, <c>Null</c> if it could not created.</returns>
        public TextBox AddTextBox (string option)
        {
            // A col span of 0 leaves the "col-span" attribute out.
            return AddTextBox(option, 0);
        }

        public double FillRemainingSpace { get { return AddSpareHeight; } set { AddSpareHeight = value; } }
        public double PercentHeight { get { return AddSpareHeight; } set { AddSpareHeight = value; } }
        public double HeightFactor { get { return AddSpareHeight; } set { AddSpareHeight = value; } }
        public double TotalHeightWeight { get { return AddSpareHeight; } set { AddSpareHeight = value; } }
        public double MarginFactor { get { return AddSpareHeight; } set { AddSpareHeight = value; } }
        public double PreferredHeight { get { return AddSpareHeight; } set { AddSpareHeight = value; } }
        public double Height { get { return AddSpareHeight; } set { AddSpareHeight = value; } }

        /// <summary>
        /// The cell factories above under the names the property pages use: a cell for a control
        /// the page adds itself is a custom cell, a button or a caption is a button or a label, a
        /// boolean option a checkbox, an enum option a combobox, a whole number a numeric textbox,
        /// an empty cell a placeholder and a sub-heading a header cell.
        /// </summary>
        public Button _f5a71_(string option, string text) { return AddButton(option, text); }
        public ComboBox _f5a73_(string option) { return AddComboBox(option); }
        public CustomCell _f5a74_(string option) { return AddCustom(option); }
        public Label _f5a75_(string option, string text) { return AddLabel(option, text); }
        public CustomCell AddControl(string option) { return AddCustom(option); }
        public Button AddControl(string option, string text) { return AddButton(option, text); }
        public CustomCell AddControlCell(string option) { return AddCustom(option); }
        public CustomCell AddDefaultCell(string option) { return AddCustom(option); }
        public CustomCell AddCustomControl(string option) { return AddCustom(option); }
        public CustomCell Add(string option) { return AddCustom(option); }
        public CheckBox AddBool(string option, string text) { return AddCheckBox(option, text); }
        public CheckBox AddOption(string option, string text) { return AddCheckBox(option, text); }
        public TextBox AddOption(string option) { return AddTextBox(option); }
        public TextBox AddEditLine(string option) { return AddTextBox(option); }
        public TextBox AddMinMax(string option) { return AddTextBox(option); }
        public ComboBox AddEnum(string option) { return AddComboBox(option); }
        public NumericTextBox AddInteger(string option) { return AddNumericTextBox(option); }
        public RadioGroup AddRadioButtons(string option, int colSpan = 0) { return AddRadioGroup(option, colSpan); }
        public Label AddUnit(string option, int colSpan) { return AddLabel(option, null, colSpan); }

        public Cell AddSpacing(string option, int colSpan)
        {
            Cell item = new Cell("placeholder", option, colSpan);
            if (AddCell(item))
                return item;
            return null;
        }

        public Cell AddSubsection(string option)
        {
            Cell item = new Cell("header", option);
            if (AddCell(item))
                return item;
            return null;
        }

        /// <summary>
        /// Writes only the cell elements, in insertion order. The row's own start and end tags and
        /// its attributes are not written here.
        /// </summary>
        internal override void WriteChildren (XmlWriter writer)
        {
            // A null writer writes nothing and does not throw.
            if (writer == null)
                return;

            foreach (var item in _cells)
                item.WriteTo(writer);
        }


        #region Subclasses

        /// <summary>
        /// Contains some xml elements and attributes only needed inside this class
        /// </summary>
        protected static class XmlTags
        {
            /// <summary>
            /// Name of the attribute (xml-tag) of the element "add-spare-height"
            /// </summary>
            /// <remarks>
            /// <para>The value inside this element must be a number, whereas between {0, ... , 1} the number will be
            ///     used as percentage (0% - 100%)
            /// </para>
            /// <para>If the value is outside the defined range it will be set to the min or max range respectively.</para>
            /// <para>This attribute (in percentage) of the height of the group will be added to the cell that
            ///     represents the spare vertical space of the group, ONLY if there is a growing height container
            ///     (height / height-min) in this row!
            /// </para>
            /// </remarks>
            public static string AddSpareHeight = "add-spare-height";
        }

        #endregion
    }
}
