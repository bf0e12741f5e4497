/*
 * A modal dialog that collects CSV export options (header row, quotation marks, column delimiter,
 * text encoding) and writes a Table2D to a file the user picks. The constructor stores the table,
 * project and circuit and fills the code page list. Clicking OK runs Export, which asks for a
 * path, builds a CsvExportSettings from the dialog's property getters and calls ToCsv. The
 * properties read and write the controls directly, so callers can preset options before showing
 * the form. Errors are swallowed and reported as a false result or a Cancel dialog result.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using ValdeVan.FluidTools.Table.Base;

using GalriVia;
using GalriVia.ListAndTables;

namespace ValdeVan.FluidTools.Table.Controls
{
    public partial class ExportTableDialog : Form
    {
        #region class members
        /// <summary>
        /// Table to write; when null, Export returns false, but only after the save dialog has been
        /// shown.
        /// </summary>
        protected Table2D m_Table;

        /// <summary>
        /// Project and circuit are used only as a pair: the translator and reference resolver are
        /// attached only when both are non-null.
        /// </summary>
        protected FTProject m_Project;
        protected FTCircuit m_Circuit;
        #endregion

        #region properties
        public bool ExportHeader
        {
            get { return checkBoxExportHeader.Checked; }
            set { checkBoxExportHeader.Checked = value; }
        }

        public bool ExportQuotationMarks
        {
            get { return checkBoxExportQM.Checked; }
            set { checkBoxExportQM.Checked = value; }
        }

        /// <summary>
        /// The getter tests comma, semicolon, then tab; otherwise it returns the free text, which
        /// may be empty. The setter checks the button that exactly matches the value and selects
        /// Other for anything else, including null, so "|" becomes Other with "|" in the text box.
        /// </summary>
        public string Delimiter
        {
            get
            {
                if (radioButtonDelimiterComma.Checked)
                    return ",";
                if (radioButtonDelimiterSemicolon.Checked)
                    return ";";
                if (radioButtonDelimiterTab.Checked)
                    return "\t";
                return textDelimiter.Text;
            }
            set
            {
                try
                {
                    radioButtonDelimiterComma.Checked = string.Equals(value, ",", StringComparison.Ordinal);
                    radioButtonDelimiterSemicolon.Checked = string.Equals(value, ";", StringComparison.Ordinal);
                    radioButtonDelimiterTab.Checked = string.Equals(value, "\t", StringComparison.Ordinal);
                    radioButtonDelimiterOther.Checked = !radioButtonDelimiterComma.Checked && !radioButtonDelimiterSemicolon.Checked && !radioButtonDelimiterTab.Checked;
                    if (radioButtonDelimiterOther.Checked)
                        textDelimiter.Text = value;
                }
                catch (Exception) { }
            }
        }

        public System.Text.Encoding Encoding
        {
            get
            {
                try
                {
                    // read code page number
                    int cp = int.Parse(comboBoxCodepage.Text.Split(' ')[0]);
                    return Encoding.GetEncoding(cp);
                }
                catch (Exception){ }
                return Encoding.Default;
            }
            set
            {
                // A null value leaves the current selection unchanged.
                if (value == null)
                    return;
                string s = value.CodePage.ToString() + " " + value.EncodingName;
                comboBoxCodepage.SelectedItem = s;
            }
        }

        /// <summary>
        /// Suggested name for the save dialog; the chosen path goes only into the export settings
        /// and this property keeps its value.
        /// </summary>
        public string FileName { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// InitializeComponent must run first because the following helpers touch its controls.
        /// </summary>
        public ExportTableDialog(System.Drawing.Point location, Table2D table, FTProject project, FTCircuit circuit)
        {
            InitializeComponent();
            SharedResources.ReplaceHelpButton(this, this.buttonHelp, buttonHelp_Click);
            SharedResources.TranslateControls(this);

            SetLocation(location);
            FillCodepageComboBox();

            m_Table = table;
            m_Project = project;
            m_Circuit = circuit;
        }
        #endregion

        #region methods
        private void SetLocation(System.Drawing.Point location)
        {
            // Int32.MinValue in either coordinate means no position was given, so the CenterScreen
            // default from InitializeComponent stays.
            if (location.X != Int32.MinValue && location.Y != Int32.MinValue)
            {
                Location = location;
                // Manual is needed, otherwise the designer's CenterScreen start position would
                // override Location.
                StartPosition = FormStartPosition.Manual;
            }
        }

        /// <summary>
        /// Adds one "codepage name" item per installed encoding and preselects the system default
        /// code page, or the first item if it is absent. On an exception the list keeps whatever
        /// was added so far.
        /// </summary>
        private void FillCodepageComboBox()
        {
            try
            {
                string selectedItem = null;
                foreach (System.Text.EncodingInfo ei in Encoding.GetEncodings())
                {
                    string item = ei.CodePage.ToString() + " " + ei.DisplayName;
                    if (System.Text.Encoding.Default.CodePage == ei.CodePage)
                        selectedItem = item;
                    comboBoxCodepage.Items.Add(item);
                }
                if (null != selectedItem)
                    comboBoxCodepage.SelectedItem = selectedItem;
                else
                    comboBoxCodepage.SelectedIndex = 0;
            }
            catch (Exception) { }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                SharedResources.OpenHelp(this, "rpt-export-settings");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Wired to all four delimiter buttons; the text box is editable only while Other is
        /// checked.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            textDelimiter.Enabled = radioButtonDelimiterOther.Checked;
        }

        /// <summary>
        /// Setting DialogResult closes the form, so a cancelled save dialog or a failed write ends
        /// with Cancel despite the button's designer value of OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (Export())
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Returns true only after ToCsv succeeds. It returns false on a cancelled or empty file
        /// name, a null table, a failed write or any exception.
        /// </summary>
        public bool Export()
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.FileName = FileName;
                saveFileDialog.Filter = SharedResources.TransProg("~FileTypeTextFiles") + " (*.txt;*.csv)|*.txt;*.csv|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";

                if ((saveFileDialog.ShowDialog() != DialogResult.OK) || string.IsNullOrEmpty(saveFileDialog.FileName))
                    return false;
                if (null == m_Table)
                    return false;

                ValdeVan.FluidTools.Table.Base.CsvExportSettings csvSettings = new ValdeVan.FluidTools.Table.Base.CsvExportSettings();

                csvSettings.ExportHeaderNames = this.ExportHeader;
                csvSettings.UseQuotationMarks = this.ExportQuotationMarks;
                csvSettings.Delimiter = Delimiter;
                csvSettings.Encoding = Encoding;
                csvSettings.FileName = saveFileDialog.FileName;
                if ((m_Project != null) && (m_Circuit != null))
                {
                    csvSettings.Translator = ContentTranslatorFactory.GetTranslator(m_Circuit, m_Project);
                    csvSettings.ReferencesResolver = ReferenceResolverFactory.GetReferenceResolver(m_Project, m_Circuit);
                }

                // A failed write is the only failure that shows a message, naming the chosen path.
                if (!m_Table.ToCsv(csvSettings))
                {
                    MessageBox.Show(saveFileDialog.FileName + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception) { return false; }
            return true;
        }
        #endregion

        #region Generated

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer defaults: both check boxes on, semicolon selected, delimiter text box disabled,
        /// and a drop-down-list combo, so its Text is always one of the listed items.
        /// </summary>
        private void InitializeComponent() {
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxExportQM = new System.Windows.Forms.CheckBox();
            this.checkBoxExportHeader = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textDelimiter = new System.Windows.Forms.TextBox();
            this.radioButtonDelimiterOther = new System.Windows.Forms.RadioButton();
            this.radioButtonDelimiterSemicolon = new System.Windows.Forms.RadioButton();
            this.radioButtonDelimiterComma = new System.Windows.Forms.RadioButton();
            this.radioButtonDelimiterTab = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.comboBoxCodepage = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(222, 298);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 20;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(60, 298);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 19;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(141, 298);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 18;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxExportQM);
            this.groupBox1.Controls.Add(this.checkBoxExportHeader);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(285, 69);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~TileExportFileFormat";
            // 
            // checkBoxExportQM
            // 
            this.checkBoxExportQM.AutoSize = true;
            this.checkBoxExportQM.Checked = true;
            this.checkBoxExportQM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxExportQM.Location = new System.Drawing.Point(18, 42);
            this.checkBoxExportQM.Name = "checkBoxExportQM";
            this.checkBoxExportQM.Size = new System.Drawing.Size(169, 17);
            this.checkBoxExportQM.TabIndex = 1;
            this.checkBoxExportQM.Text = "~OptionExportQuotationMarks";
            this.checkBoxExportQM.UseVisualStyleBackColor = true;
            // 
            // checkBoxExportHeader
            // 
            this.checkBoxExportHeader.AutoSize = true;
            this.checkBoxExportHeader.Checked = true;
            this.checkBoxExportHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxExportHeader.Location = new System.Drawing.Point(18, 19);
            this.checkBoxExportHeader.Name = "checkBoxExportHeader";
            this.checkBoxExportHeader.Size = new System.Drawing.Size(164, 17);
            this.checkBoxExportHeader.TabIndex = 0;
            this.checkBoxExportHeader.Text = "~OptionExportColumnHeader";
            this.checkBoxExportHeader.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textDelimiter);
            this.groupBox2.Controls.Add(this.radioButtonDelimiterOther);
            this.groupBox2.Controls.Add(this.radioButtonDelimiterSemicolon);
            this.groupBox2.Controls.Add(this.radioButtonDelimiterComma);
            this.groupBox2.Controls.Add(this.radioButtonDelimiterTab);
            this.groupBox2.Location = new System.Drawing.Point(12, 87);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(285, 142);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "~LabelColumnDelimiter";
            // 
            // textDelimiter
            // 
            this.textDelimiter.Enabled = false;
            this.textDelimiter.Location = new System.Drawing.Point(38, 111);
            this.textDelimiter.Name = "textDelimiter";
            this.textDelimiter.Size = new System.Drawing.Size(69, 20);
            this.textDelimiter.TabIndex = 4;
            // 
            // radioButtonDelimiterOther
            // 
            this.radioButtonDelimiterOther.AutoSize = true;
            this.radioButtonDelimiterOther.Location = new System.Drawing.Point(18, 88);
            this.radioButtonDelimiterOther.Name = "radioButtonDelimiterOther";
            this.radioButtonDelimiterOther.Size = new System.Drawing.Size(129, 17);
            this.radioButtonDelimiterOther.TabIndex = 3;
            this.radioButtonDelimiterOther.Text = "~OptionDelimiterOther";
            this.radioButtonDelimiterOther.UseVisualStyleBackColor = true;
            this.radioButtonDelimiterOther.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonDelimiterSemicolon
            // 
            this.radioButtonDelimiterSemicolon.AutoSize = true;
            this.radioButtonDelimiterSemicolon.Checked = true;
            this.radioButtonDelimiterSemicolon.Location = new System.Drawing.Point(18, 65);
            this.radioButtonDelimiterSemicolon.Name = "radioButtonDelimiterSemicolon";
            this.radioButtonDelimiterSemicolon.Size = new System.Drawing.Size(152, 17);
            this.radioButtonDelimiterSemicolon.TabIndex = 2;
            this.radioButtonDelimiterSemicolon.TabStop = true;
            this.radioButtonDelimiterSemicolon.Text = "~OptionDelimiterSemicolon";
            this.radioButtonDelimiterSemicolon.UseVisualStyleBackColor = true;
            this.radioButtonDelimiterSemicolon.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonDelimiterComma
            // 
            this.radioButtonDelimiterComma.AutoSize = true;
            this.radioButtonDelimiterComma.Location = new System.Drawing.Point(18, 42);
            this.radioButtonDelimiterComma.Name = "radioButtonDelimiterComma";
            this.radioButtonDelimiterComma.Size = new System.Drawing.Size(138, 17);
            this.radioButtonDelimiterComma.TabIndex = 1;
            this.radioButtonDelimiterComma.Text = "~OptionDelimiterComma";
            this.radioButtonDelimiterComma.UseVisualStyleBackColor = true;
            this.radioButtonDelimiterComma.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonDelimiterTab
            // 
            this.radioButtonDelimiterTab.AutoSize = true;
            this.radioButtonDelimiterTab.Location = new System.Drawing.Point(18, 19);
            this.radioButtonDelimiterTab.Name = "radioButtonDelimiterTab";
            this.radioButtonDelimiterTab.Size = new System.Drawing.Size(108, 17);
            this.radioButtonDelimiterTab.TabIndex = 0;
            this.radioButtonDelimiterTab.Text = "~OptionTabulator";
            this.radioButtonDelimiterTab.UseVisualStyleBackColor = true;
            this.radioButtonDelimiterTab.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.comboBoxCodepage);
            this.groupBox3.Location = new System.Drawing.Point(12, 235);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(285, 52);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "~LabelCharacterCode";
            // 
            // comboBoxCodepage
            // 
            this.comboBoxCodepage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCodepage.FormattingEnabled = true;
            this.comboBoxCodepage.Location = new System.Drawing.Point(18, 19);
            this.comboBoxCodepage.Name = "comboBoxCodepage";
            this.comboBoxCodepage.Size = new System.Drawing.Size(245, 21);
            this.comboBoxCodepage.TabIndex = 0;
            // 
            // ExportTableDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(309, 333);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportTableDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~MenuItemExportCircuit";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxExportQM;
        private System.Windows.Forms.CheckBox checkBoxExportHeader;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonDelimiterOther;
        private System.Windows.Forms.RadioButton radioButtonDelimiterSemicolon;
        private System.Windows.Forms.RadioButton radioButtonDelimiterComma;
        private System.Windows.Forms.RadioButton radioButtonDelimiterTab;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox comboBoxCodepage;
        private System.Windows.Forms.TextBox textDelimiter;
        #endregion
    }
}
