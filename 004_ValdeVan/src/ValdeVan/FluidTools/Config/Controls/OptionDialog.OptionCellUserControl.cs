/*
 * Provides two option-dialog pieces: an option cell that hosts an auto-display-attributes editor,
 * and a user control that edits a designation format of up to four shown lines. The cell keeps its
 * string Value and the editor's attribute array in step through an
 * AttributeDisplaySettingArrayConverter, serializing on read and deserializing on write. It
 * reports edits when a grid cell edit ends. The designation control holds a
 * DesignationFormatString as its model: setting DesignationFormat pushes the model into the
 * prefix, content and postfix controls, and any change in those controls writes all four lines
 * back, revalidates, raises ValueChanged when the format is valid and refreshes a sample preview.
 * Both parts use a supressChange flag so that programmatic updates are not reported as user edits.
 */
using static GalriVia.FTCircuit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using AutoDisplayAttribute = GalriVia.FTCircuit.AutoAttributeDisplay;

namespace ValdeVan.FluidTools.Config.Controls
{
	public class FTPreviewOptionCellModernAttribut : BrineVio.OptionCell
    {
		private bool supressChange;

		#region Properties
		public AutoDisplayAttributesCtrl.AutoDisplayAttributesControl CellControl
        {
			get
            {
				return this._cellControl as AutoDisplayAttributesCtrl.AutoDisplayAttributesControl;
            }

			private set
            {
				this._cellControl = value;
            }
        }
		/// <summary>
		/// Reading re-serializes the editor's current attributes and caches the string in
		/// base.Value, so the result includes edits made in the control before CellEndEdit fires.
		/// </summary>
		public override string Value 
		{ 
			get 
			{
				if (this.CellControl != null && this.Converter != null)
                {
					string ret = this.Converter.ConvertToInvariantString(this.CellControl.AutoDisplayAttributes);
					if (!string.Equals(ret, base.Value, StringComparison.Ordinal))
                    {
						base.Value = ret;
                    }
                }
				return base.Value;
			} 
			set 
			{
				base.Value = value;
				if (this.CellControl != null && this.Converter != null && value != null)
                {
					this.supressChange = true;
					// The converter result is cast to an attribute array. supressChange is held
					// across the assignment so that any edit event it raises is ignored.
					this.CellControl.AutoDisplayAttributes = (AutoDisplayAttribute[])this.Converter.ConvertFromInvariantString(value);
					this.supressChange = false;
                }
			} 
		}

        /// <summary>
        /// Height given to the hosted control; it stays 0 until a caller sets it.
        /// </summary>
        public int UserControlHeight { get; set; }
        #endregion

        /// <summary>
        /// Field initializers run before the base constructor, so this converter already exists
        /// when the constructor assigns Value.
        /// </summary>
        private GalriVia.Options.AttributeDisplaySettingArrayConverter Converter = new GalriVia.Options.AttributeDisplaySettingArrayConverter();

        /// <summary>
        /// CellControl is created before Value is assigned, so the setter can push the parsed
        /// attributes into it. The handler is attached afterwards, so the initial value raises no
        /// change notification.
        /// </summary>
        public FTPreviewOptionCellModernAttribut(string ident, string value) : base(BrineVio.CellType.UserControlCell)
        {
            this.Ident = ident;
            this.CellControl = new AutoDisplayAttributesCtrl.AutoDisplayAttributesControl();
            this.Value = value;

            this.CellControl.CellEndEdit += CellControl_CellEndEdit;
        }

        #region Methods
        /// <summary>
        /// Ignores the base sizing and uses the full cell width with UserControlHeight: a 300-wide
        /// cell with UserControlHeight 120 gives 300 by 120.
        /// </summary>
        protected override Size DetermineEffectiveControlSize(int cellWidth)
        {
            return new Size(cellWidth, this.UserControlHeight);
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			this.AdjustControlSizeToMaximum(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}
		#endregion

		private void CellControl_CellEndEdit(object sender, AutoDisplayAttributesCtrl.AutoDisplayAttributesControl.CellEndEditEventArgs e)
		{
			if (this.supressChange)
			{
				return;
			}

			// Reading Value here re-serializes the editor's attributes, so listeners receive the
			// edited state.
			base.OnValueChanged(this, new BrineVio.FSOptionEventArgs(this.Ident, this.Value));
		}
	}

    #region DesignationFormatControl
    public class DesignationFormatControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Stores the format in the model first, then refreshes the controls and the error icon.
        /// The controls are refreshed under supressChange, so FormatChanged does not rewrite the
        /// model.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DesignationFormat
        {
            get => this.FTDesignationFormatString.DesignationFormatInternal;
            set
            {
                this.FTDesignationFormatString.DesignationFormatInternal = value;
                this.UpdateView();
                this.UpdateErrorProvider();
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsValid => GalriVia.DesignationFormat.IsValidDesignationFormat(DesignationFormat);

        public bool HasValidInput => IsValid;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ErrorMessage => GalriVia.DesignationFormat.DesignationFormatErrorMessage;
        /// <summary>
        /// Created in the constructor and attached to the preview box; SetError with an empty
        /// message clears its icon.
        /// </summary>
        protected ErrorProvider errorProvider;
        #endregion

        #region Events
        /// <summary>
        /// Raised from FormatChanged only when the edited format is valid, and passes on the sender
        /// and arguments of the control event that caused the change.
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        /// <summary>
        /// Model being edited. The controls show at most its first four lines, and FormatChanged
        /// writes exactly those four back.
        /// </summary>
        private ValdeVan.FluidTools.Config.Base.DesignationFormatString FTDesignationFormatString = new ValdeVan.FluidTools.Config.Base.DesignationFormatString("");
        private bool supressChange = false;

        #region Public Methods

        #region Constructor
        /// <summary>
        /// Controls are translated before the error provider is set up. A negative padding of one
        /// scroll-bar width moves the icon back over the right end of the preview box. Every
        /// prefix, content and postfix control sends its text changes, and each combo box also its
        /// selection changes, to FormatChanged.
        /// </summary>
        public DesignationFormatControl()
        {
            this.InitializeComponent();
            GalriVia.SharedResources.TranslateControls(this);
            this.errorProvider = new ErrorProvider();
            this.errorProvider.SetIconAlignment(PreviewTextBox, ErrorIconAlignment.MiddleRight);
            this.errorProvider.SetIconPadding(PreviewTextBox, -SystemInformation.VerticalScrollBarWidth);

            this.PostfixTextBoxLine1.TextChanged += new System.EventHandler(this.FormatChanged);
            this.PostfixTextBoxLine2.TextChanged += new System.EventHandler(this.FormatChanged);
            this.PostfixTextBoxLine3.TextChanged += new System.EventHandler(this.FormatChanged);
            this.PostfixTextBoxLine4.TextChanged += new System.EventHandler(this.FormatChanged);

            this.ContentComboBoxLine1.TextChanged += new System.EventHandler(this.FormatChanged);
            this.ContentComboBoxLine1.SelectedIndexChanged += new System.EventHandler(this.FormatChanged);
            this.ContentComboBoxLine2.TextChanged += new System.EventHandler(this.FormatChanged);
            this.ContentComboBoxLine2.SelectedIndexChanged += new System.EventHandler(this.FormatChanged);
            this.ContentComboBoxLine3.TextChanged += new System.EventHandler(this.FormatChanged);
            this.ContentComboBoxLine3.SelectedIndexChanged += new System.EventHandler(this.FormatChanged);
            this.ContentComboBoxLine4.TextChanged += new System.EventHandler(this.FormatChanged);
            this.ContentComboBoxLine4.SelectedIndexChanged += new System.EventHandler(this.FormatChanged);

            this.PrefixTextBoxLine1.TextChanged += new System.EventHandler(this.FormatChanged);
            this.PrefixTextBoxLine2.TextChanged += new System.EventHandler(this.FormatChanged);
            this.PrefixTextBoxLine3.TextChanged += new System.EventHandler(this.FormatChanged);
            this.PrefixTextBoxLine4.TextChanged += new System.EventHandler(this.FormatChanged);
        }
        #endregion

        #region PopulateComboBoxItems
        /// <summary>
        /// Builds one item per variable. Its caption comes from items at the same index or, when
        /// items is shorter, from the variable itself: variables {"a", "b"} with items {"A"} give
        /// captions "A" and "b". All four combo boxes get the same item objects, and clearing them
        /// drops any current selection. Errors are swallowed after a debug assertion.
        /// </summary>
        public void PopulateComboBoxItems(string[] variables, string[] items)
        {
            try
            {
                List<ListBoxItem> comboBoxItems = new List<ListBoxItem>();
                if (variables != null && variables.Length > 0)
                {
                    for (int i = 0; i < variables.Length; i++)
                    {
                        string caption = i < items.Length ? items[i] : variables[i];
                        comboBoxItems.Add(new ListBoxItem(caption, variables[i]));
                    }
                }

                // BeginUpdate and EndUpdate suspend repainting while the four lists are rebuilt.
                this.ContentComboBoxLine1.BeginUpdate();
                this.ContentComboBoxLine2.BeginUpdate();
                this.ContentComboBoxLine3.BeginUpdate();
                this.ContentComboBoxLine4.BeginUpdate();
                this.ContentComboBoxLine1.Items.Clear();
                this.ContentComboBoxLine2.Items.Clear();
                this.ContentComboBoxLine3.Items.Clear();
                this.ContentComboBoxLine4.Items.Clear();
                this.ContentComboBoxLine1.Items.AddRange(comboBoxItems.ToArray());
                this.ContentComboBoxLine2.Items.AddRange(comboBoxItems.ToArray());
                this.ContentComboBoxLine3.Items.AddRange(comboBoxItems.ToArray());
                this.ContentComboBoxLine4.Items.AddRange(comboBoxItems.ToArray());
                this.ContentComboBoxLine1.EndUpdate();
                this.ContentComboBoxLine2.EndUpdate();
                this.ContentComboBoxLine3.EndUpdate();
                this.ContentComboBoxLine4.EndUpdate();
            }
            catch (Exception)
            {
                Debug.Assert(false);
            }
        }
        #endregion

        #region UpdateView
        /// <summary>
        /// Copies the model into the controls with supressChange set, so the TextChanged and
        /// SelectedIndexChanged events this causes do not run FormatChanged and rewrite the model.
        /// The flag is cleared after the catch, so it is reset even when an exception is swallowed.
        /// </summary>
        public void UpdateView()
        {
            this.supressChange = true;
            try
            {
                // Only existing lines are written. Controls for lines beyond Lines.Count are
                // cleared.
                if (this.FTDesignationFormatString.Lines.Count > 0)
                {
                    this.PrefixTextBoxLine1.Text = this.FTDesignationFormatString.Lines[0].Prefix;
                    // When no item matches, SelectItem leaves the previous selection in place;
                    // only the else branch clears the selection.
                    this.SelectItem(this.ContentComboBoxLine1, this.FTDesignationFormatString.Lines[0].Content);
                    this.PostfixTextBoxLine1.Text = this.FTDesignationFormatString.Lines[0].Postfix;
                }
                else
                {
                    this.PrefixTextBoxLine1.Text = "";
                    this.ContentComboBoxLine1.SelectedIndex = -1;
                    this.PostfixTextBoxLine1.Text = "";
                }
                if (this.FTDesignationFormatString.Lines.Count > 1)
                {
                    this.PrefixTextBoxLine2.Text = this.FTDesignationFormatString.Lines[1].Prefix;
                    this.SelectItem(this.ContentComboBoxLine2, this.FTDesignationFormatString.Lines[1].Content);
                    this.PostfixTextBoxLine2.Text = this.FTDesignationFormatString.Lines[1].Postfix;
                }
                else
                {
                    this.PrefixTextBoxLine2.Text = "";
                    this.ContentComboBoxLine2.SelectedIndex = -1;
                    this.PostfixTextBoxLine2.Text = "";
                }
                if (this.FTDesignationFormatString.Lines.Count > 2)
                {
                    this.PrefixTextBoxLine3.Text = this.FTDesignationFormatString.Lines[2].Prefix;
                    this.SelectItem(this.ContentComboBoxLine3, this.FTDesignationFormatString.Lines[2].Content);
                    this.PostfixTextBoxLine3.Text = this.FTDesignationFormatString.Lines[2].Postfix;
                }
                else
                {
                    this.PrefixTextBoxLine3.Text = "";
                    this.ContentComboBoxLine3.SelectedIndex = -1;
                    this.PostfixTextBoxLine3.Text = "";
                }
                if (this.FTDesignationFormatString.Lines.Count > 3)
                {
                    this.PrefixTextBoxLine4.Text = this.FTDesignationFormatString.Lines[3].Prefix;
                    this.SelectItem(this.ContentComboBoxLine4, this.FTDesignationFormatString.Lines[3].Content);
                    this.PostfixTextBoxLine4.Text = this.FTDesignationFormatString.Lines[3].Postfix;
                }
                else
                {
                    this.PrefixTextBoxLine4.Text = "";
                    this.ContentComboBoxLine4.SelectedIndex = -1;
                    this.PostfixTextBoxLine4.Text = "";
                }

                // The preview is refreshed last, so it matches the model just shown.
                this.PreviewTextBox.Text = this.CreatePreview();
            }
            catch (Exception)
            {
                Debug.Assert(false);
            }
            this.supressChange = false;
        }
        #endregion

        #region SetError
        /// <summary>
        /// An empty message clears the icon. The call does nothing if the error provider has not
        /// been created.
        /// </summary>
        public void SetError(string errorMessage)
        {
            if (this.errorProvider != null)
            {
                this.errorProvider.SetError(PreviewTextBox, errorMessage);
            }
        }
        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// Rebuilds all four model lines from the controls on every change, including rows the user
        /// left empty; a content combo with no selection stores an empty string. The error icon and
        /// preview are updated whether or not the format is valid, but ValueChanged is raised only
        /// for a valid format.
        /// </summary>
        private void FormatChanged(object sender, System.EventArgs e)
        {
            if (this.supressChange)
            {
                return;
            }

            try
            {
                this.FTDesignationFormatString.EnsureLineIndexAvailability(0);
                this.FTDesignationFormatString.Lines[0].Prefix = this.PrefixTextBoxLine1.Text;
                this.FTDesignationFormatString.Lines[0].Content = (this.ContentComboBoxLine1.SelectedItem as ListBoxItem)?.Variable ?? "";
                this.FTDesignationFormatString.Lines[0].Postfix = this.PostfixTextBoxLine1.Text;
                this.FTDesignationFormatString.EnsureLineIndexAvailability(1);
                this.FTDesignationFormatString.Lines[1].Prefix = this.PrefixTextBoxLine2.Text;
                this.FTDesignationFormatString.Lines[1].Content = (this.ContentComboBoxLine2.SelectedItem as ListBoxItem)?.Variable ?? "";
                this.FTDesignationFormatString.Lines[1].Postfix = this.PostfixTextBoxLine2.Text;
                this.FTDesignationFormatString.EnsureLineIndexAvailability(2);
                this.FTDesignationFormatString.Lines[2].Prefix = this.PrefixTextBoxLine3.Text;
                this.FTDesignationFormatString.Lines[2].Content = (this.ContentComboBoxLine3.SelectedItem as ListBoxItem)?.Variable ?? "";
                this.FTDesignationFormatString.Lines[2].Postfix = this.PostfixTextBoxLine3.Text;
                this.FTDesignationFormatString.EnsureLineIndexAvailability(3);
                this.FTDesignationFormatString.Lines[3].Prefix = this.PrefixTextBoxLine4.Text;
                this.FTDesignationFormatString.Lines[3].Content = (this.ContentComboBoxLine4.SelectedItem as ListBoxItem)?.Variable ?? "";
                this.FTDesignationFormatString.Lines[3].Postfix = this.PostfixTextBoxLine4.Text;

                this.UpdateErrorProvider();

                if (this.IsValid)
                {
                    this.ValueChanged?.Invoke(sender, e);
                }

                this.PreviewTextBox.Text = this.CreatePreview();
            }
            catch (Exception)
            {
                Debug.Assert(false);
            }
        }
        /// <summary>
        /// Wraps the value in square brackets before comparing, so a model content of "ID" matches
        /// an item whose Variable is "[ID]", and null becomes "[]". The comparison is ordinal and
        /// the first match wins; with no match the selection stays as it was.
        /// </summary>
        private void SelectItem(ComboBox comboBox, string variableValue)
        {
            variableValue = $"[{variableValue ?? ""}]";

            for (int idx = 0; idx < comboBox.Items.Count; idx++)
            {
                ListBoxItem decoratedItem = comboBox.Items[idx] as ListBoxItem;

                if (decoratedItem != null && string.Equals(decoratedItem.Variable, variableValue, StringComparison.Ordinal))
                {
                    comboBox.SelectedIndex = idx;
                    return;
                }
            }
        }
        /// <summary>
        /// Concatenates the prefix, content and postfix of every model line, with no separator
        /// between lines. Each %XX% placeholder in the content is replaced by a fixed sample value:
        /// prefix "-", content "%ID%.%PN%" and an empty postfix give "-K2.6".
        /// </summary>
        private string CreatePreview()
        {
            string ret = "";
            foreach (ValdeVan.FluidTools.Config.Base.DesignationFormatString.FormatStringLine line in this.FTDesignationFormatString.Lines)
            {
                if (!string.IsNullOrEmpty(line.Prefix))
                {
                    ret += line.Prefix;
                }
                if (!string.IsNullOrEmpty(line.Content))
                {
                    ret += line.Content
                        .Replace("%ID%", "K2")
                        .Replace("%PG%", "P1")
                        .Replace("%PN%", "6")
                        .Replace("%CL%", "3")
                        .Replace("%RW%", "C")
                        .Replace("%TO%", "K4")
                        .Replace("%TC%", "5")
                        .Replace("%IN%", "1")
                        .Replace("%LC%", "2")
                        .Replace("%CM%", "K3")
                        .Replace("%CT%", "2")
                        .Replace("%CN%", "4");
                }
                if (!string.IsNullOrEmpty(line.Postfix))
                {
                    ret += line.Postfix;
                }
            }

            return ret;
        }
        /// <summary>
        /// Shows the format error message on the preview box when the model is invalid, and clears
        /// it when the model is valid.
        /// </summary>
        private void UpdateErrorProvider()
        {
            if (this.IsValid)
            {
                this.SetError(string.Empty);
            }
            else
            {
                this.SetError(this.ErrorMessage);
            }
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox PostfixTextBoxLine4;
        private System.Windows.Forms.TextBox PrefixTextBoxLine4;
        private System.Windows.Forms.ComboBox ContentComboBoxLine4;
        private System.Windows.Forms.TextBox PostfixTextBoxLine3;
        private System.Windows.Forms.TextBox PrefixTextBoxLine3;
        private System.Windows.Forms.ComboBox ContentComboBoxLine3;
        private System.Windows.Forms.TextBox PostfixTextBoxLine2;
        private System.Windows.Forms.TextBox PrefixTextBoxLine2;
        private System.Windows.Forms.ComboBox ContentComboBoxLine2;
        private System.Windows.Forms.TextBox PostfixTextBoxLine1;
        private System.Windows.Forms.TextBox PrefixTextBoxLine1;
        private System.Windows.Forms.ComboBox ContentComboBoxLine1;
        private System.Windows.Forms.Label ExampleLabel;
        private System.Windows.Forms.TextBox PreviewTextBox;

        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets the base
        /// class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out four rows, each a prefix box, a content drop-down and a postfix box, followed
        /// by a read-only preview box. The combo boxes use DropDownList, so content can only be
        /// picked from the populated items.
        /// </summary>
        private void InitializeComponent()
        {
            this.PostfixTextBoxLine4 = new System.Windows.Forms.TextBox();
            this.PrefixTextBoxLine4 = new System.Windows.Forms.TextBox();
            this.ContentComboBoxLine4 = new System.Windows.Forms.ComboBox();
            this.PostfixTextBoxLine3 = new System.Windows.Forms.TextBox();
            this.PrefixTextBoxLine3 = new System.Windows.Forms.TextBox();
            this.ContentComboBoxLine3 = new System.Windows.Forms.ComboBox();
            this.PostfixTextBoxLine2 = new System.Windows.Forms.TextBox();
            this.PrefixTextBoxLine2 = new System.Windows.Forms.TextBox();
            this.ContentComboBoxLine2 = new System.Windows.Forms.ComboBox();
            this.PostfixTextBoxLine1 = new System.Windows.Forms.TextBox();
            this.PrefixTextBoxLine1 = new System.Windows.Forms.TextBox();
            this.ContentComboBoxLine1 = new System.Windows.Forms.ComboBox();
            this.ExampleLabel = new System.Windows.Forms.Label();
            this.PreviewTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // PostfixTextBoxLine4
            // 
            this.PostfixTextBoxLine4.Location = new System.Drawing.Point(172, 85);
            this.PostfixTextBoxLine4.Name = "PostfixTextBoxLine4";
            this.PostfixTextBoxLine4.Size = new System.Drawing.Size(32, 20);
            this.PostfixTextBoxLine4.TabIndex = 23;
            this.PostfixTextBoxLine4.Tag = "Postfix4";
            // 
            // PrefixTextBoxLine4
            // 
            this.PrefixTextBoxLine4.Location = new System.Drawing.Point(3, 84);
            this.PrefixTextBoxLine4.Name = "PrefixTextBoxLine4";
            this.PrefixTextBoxLine4.Size = new System.Drawing.Size(32, 20);
            this.PrefixTextBoxLine4.TabIndex = 21;
            this.PrefixTextBoxLine4.Tag = "Prefix4";
            // 
            // ContentComboBoxLine4
            // 
            this.ContentComboBoxLine4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ContentComboBoxLine4.FormattingEnabled = true;
            this.ContentComboBoxLine4.Location = new System.Drawing.Point(41, 84);
            this.ContentComboBoxLine4.Name = "ContentComboBoxLine4";
            this.ContentComboBoxLine4.Size = new System.Drawing.Size(125, 21);
            this.ContentComboBoxLine4.TabIndex = 22;
            this.ContentComboBoxLine4.Tag = "Content4";
            // 
            // PostfixTextBoxLine3
            // 
            this.PostfixTextBoxLine3.Location = new System.Drawing.Point(172, 58);
            this.PostfixTextBoxLine3.Name = "PostfixTextBoxLine3";
            this.PostfixTextBoxLine3.Size = new System.Drawing.Size(32, 20);
            this.PostfixTextBoxLine3.TabIndex = 20;
            this.PostfixTextBoxLine3.Tag = "Postfix3";
            // 
            // PrefixTextBoxLine3
            // 
            this.PrefixTextBoxLine3.Location = new System.Drawing.Point(3, 57);
            this.PrefixTextBoxLine3.Name = "PrefixTextBoxLine3";
            this.PrefixTextBoxLine3.Size = new System.Drawing.Size(32, 20);
            this.PrefixTextBoxLine3.TabIndex = 18;
            this.PrefixTextBoxLine3.Tag = "Prefix3";
            // 
            // ContentComboBoxLine3
            // 
            this.ContentComboBoxLine3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ContentComboBoxLine3.FormattingEnabled = true;
            this.ContentComboBoxLine3.Location = new System.Drawing.Point(41, 57);
            this.ContentComboBoxLine3.Name = "ContentComboBoxLine3";
            this.ContentComboBoxLine3.Size = new System.Drawing.Size(125, 21);
            this.ContentComboBoxLine3.TabIndex = 19;
            this.ContentComboBoxLine3.Tag = "Content3";
            // 
            // PostfixTextBoxLine2
            // 
            this.PostfixTextBoxLine2.Location = new System.Drawing.Point(172, 31);
            this.PostfixTextBoxLine2.Name = "PostfixTextBoxLine2";
            this.PostfixTextBoxLine2.Size = new System.Drawing.Size(32, 20);
            this.PostfixTextBoxLine2.TabIndex = 17;
            this.PostfixTextBoxLine2.Tag = "Postfix2";
            // 
            // PrefixTextBoxLine2
            // 
            this.PrefixTextBoxLine2.Location = new System.Drawing.Point(3, 30);
            this.PrefixTextBoxLine2.Name = "PrefixTextBoxLine2";
            this.PrefixTextBoxLine2.Size = new System.Drawing.Size(32, 20);
            this.PrefixTextBoxLine2.TabIndex = 15;
            this.PrefixTextBoxLine2.Tag = "Prefix2";
            // 
            // ContentComboBoxLine2
            // 
            this.ContentComboBoxLine2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ContentComboBoxLine2.FormattingEnabled = true;
            this.ContentComboBoxLine2.Location = new System.Drawing.Point(41, 30);
            this.ContentComboBoxLine2.Name = "ContentComboBoxLine2";
            this.ContentComboBoxLine2.Size = new System.Drawing.Size(125, 21);
            this.ContentComboBoxLine2.TabIndex = 16;
            this.ContentComboBoxLine2.Tag = "Content2";
            // 
            // PostfixTextBoxLine1
            // 
            this.PostfixTextBoxLine1.Location = new System.Drawing.Point(172, 4);
            this.PostfixTextBoxLine1.Name = "PostfixTextBoxLine1";
            this.PostfixTextBoxLine1.Size = new System.Drawing.Size(32, 20);
            this.PostfixTextBoxLine1.TabIndex = 14;
            this.PostfixTextBoxLine1.Tag = "Postfix1";
            // 
            // PrefixTextBoxLine1
            // 
            this.PrefixTextBoxLine1.Location = new System.Drawing.Point(3, 3);
            this.PrefixTextBoxLine1.Name = "PrefixTextBoxLine1";
            this.PrefixTextBoxLine1.Size = new System.Drawing.Size(32, 20);
            this.PrefixTextBoxLine1.TabIndex = 12;
            this.PrefixTextBoxLine1.Tag = "Prefix1";
            // 
            // ContentComboBoxLine1
            // 
            this.ContentComboBoxLine1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ContentComboBoxLine1.FormattingEnabled = true;
            this.ContentComboBoxLine1.Location = new System.Drawing.Point(41, 3);
            this.ContentComboBoxLine1.Name = "ContentComboBoxLine1";
            this.ContentComboBoxLine1.Size = new System.Drawing.Size(125, 21);
            this.ContentComboBoxLine1.TabIndex = 13;
            this.ContentComboBoxLine1.Tag = "Content1";
            // 
            // ExampleLabel
            // 
            this.ExampleLabel.AutoSize = true;
            this.ExampleLabel.Location = new System.Drawing.Point(3, 114);
            this.ExampleLabel.Name = "ExampleLabel";
            this.ExampleLabel.Size = new System.Drawing.Size(80, 13);
            this.ExampleLabel.TabIndex = 25;
            this.ExampleLabel.Text = "~LabelExample";
            // 
            // PreviewTextBox
            // 
            this.PreviewTextBox.Location = new System.Drawing.Point(89, 111);
            this.PreviewTextBox.Name = "PreviewTextBox";
            this.PreviewTextBox.ReadOnly = true;
            this.PreviewTextBox.Size = new System.Drawing.Size(115, 20);
            this.PreviewTextBox.TabIndex = 24;
            this.PreviewTextBox.Tag = "Preview";
            // 
            // DesignationFormatControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ExampleLabel);
            this.Controls.Add(this.PreviewTextBox);
            this.Controls.Add(this.PostfixTextBoxLine4);
            this.Controls.Add(this.PrefixTextBoxLine4);
            this.Controls.Add(this.ContentComboBoxLine4);
            this.Controls.Add(this.PostfixTextBoxLine3);
            this.Controls.Add(this.PrefixTextBoxLine3);
            this.Controls.Add(this.ContentComboBoxLine3);
            this.Controls.Add(this.PostfixTextBoxLine2);
            this.Controls.Add(this.PrefixTextBoxLine2);
            this.Controls.Add(this.ContentComboBoxLine2);
            this.Controls.Add(this.PostfixTextBoxLine1);
            this.Controls.Add(this.PrefixTextBoxLine1);
            this.Controls.Add(this.ContentComboBoxLine1);
            this.Name = "DesignationFormatControl";
            this.Size = new System.Drawing.Size(207, 136);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region ListBoxItem
        /// <summary>
        /// Combo box entry: Text is what the list shows through ToString, and Variable is what is
        /// stored in the model.
        /// </summary>
        private class ListBoxItem : IEquatable<ListBoxItem>
        {
            #region Properties
            public string Text { get; set; }
            public string Variable { get; set; }
            #endregion

            public ListBoxItem(string text, string variable)
            {
                this.Text = text;
                this.Variable = variable;
            }

            public override string ToString()
            {
                return this.Text;
            }

            /// <summary>
            /// Two items count as equal when either their Variable or their Text matches, so items
            /// with the same caption but different variables compare equal.
            /// </summary>
            public bool Equals(ListBoxItem other)
            {
                if ((other.Variable.Equals(this.Variable)) || (other.Text == this.Text)) return true;

                return false;
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        #endregion
    }
    #endregion
}
