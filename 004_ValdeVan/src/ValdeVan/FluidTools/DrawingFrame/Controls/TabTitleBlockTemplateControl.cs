/*
 * Lets the user pick a title block template, either from a combo box of built-in entries or as a
 * .tbl file path typed or browsed for, and shows the loaded table in a read-only preview
 * TableView. The choice is held in UseBuiltInTitleBlockTemplate, BuiltInTitleBlockFileName and
 * CustomTitleBlockFileName. After Load, widget events run UpdateData, which reads the widgets and
 * calls LoadSelectedTitleBlock; LoadTitleBlock parses the file with Table2D.CreateFromXmlFile,
 * records its name and calls UpdateView. TitleBlockTemplate pairs a file name with a display name
 * for the combo box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValdeVan.FluidTools.DrawingFrame.Base;
using GalriVia;
using TableTranslator = ValdeVan.FluidTools.DrawingFrame.Controls.ProgramTextTranslator;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    public class TabTitleBlockTemplateControl : UserControl
    {
        /// <summary>
        /// UpdateView and DefineBuiltInTitleBlockTemplates set this while writing to the widgets
        /// and clear it on exit; OnControlValueChanged ignores events while it is true. The text
        /// box handler does not check it.
        /// </summary>
        private bool _isUpdating = false; // to prevent recursive event calls

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Button buttonBrowseForTitleBlockTemplate;
        private TextBox textBoxCustomTitleBlockTemplate;
        private RadioButton radioButtonCustomTemplate;
        private RadioButton radioButtonBuiltInTemplate;
        private ComboBox comboBoxBuiltInTemplates;
        private ValdeVan.FluidTools.Table.Controls.TableView tableViewPreview;
        private Label labelPreview;
        private Panel panelMain;

        /// <summary>
        /// Passed to a new ReferenceResolverForDrawingFrameAttributes on every UpdateView, so a
        /// replaced collection is picked up on the next refresh.
        /// </summary>
        public DrawingFrameAttributeCollection DrawingFrameAttributes { get; set; }

        /// <summary>
        /// Selects which of the two file names is active; LoadTitleBlock sets it to match the file
        /// it last loaded successfully.
        /// </summary>
        public bool UseBuiltInTitleBlockTemplate { get; set; }
        public string BuiltInTitleBlockFileName { get; set; }
        public string CustomTitleBlockFileName { get; set; }
        public string DefaultPath { get; internal set; }

        /// <summary>
        /// Goes straight through to the preview control; the setter replaces the shown table with
        /// SetTable(value, true).
        /// </summary>
        public Table.Base.Table2D Table
        {
            get
            {
                return tableViewPreview.Table;
            }

            set
            {
                tableViewPreview.SetTable(value, true);
            }
        }
        public Keys ZoomKey
        {
            get
            {
                return tableViewPreview.ZoomKey;
            }
            set
            {
                tableViewPreview.ZoomKey = value;
            }
        }

        /// <summary>
        /// Folder of the last file picked in the browse dialog; while it is null the dialog opens
        /// at DefaultPath.
        /// </summary>
        private string _lastDirectory;

        public TabTitleBlockTemplateControl()
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);

            InitializeControls();
        }

        private void InitializeControls()
        {
            tableViewPreview.IsPreview = true;
            tableViewPreview.Translator = new TableTranslator();
        }

        /// <summary>
        /// Only the built-in radio button is wired: both radio buttons sit in groupBox1, so
        /// checking the custom one unchecks the built-in one and raises the same event. Because the
        /// handlers are attached on Load, values set earlier trigger nothing.
        /// </summary>
        private void AttachEventHandlers()
        {
            radioButtonBuiltInTemplate.CheckedChanged += OnControlValueChanged;
            comboBoxBuiltInTemplates.SelectedIndexChanged += OnControlValueChanged;
            buttonBrowseForTitleBlockTemplate.Click += buttonBrowseForTitleBlockTemplate_Click;
            textBoxCustomTitleBlockTemplate.TextChanged += textBoxCustomTitleBlockTemplate_TextChanged;
        }


        private void TabTitleBlockTemplateControl_Load(object sender, EventArgs e)
        {
            AttachEventHandlers();
        }

        private void buttonBrowseForTitleBlockTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Filter = SharedResources.TransProg("~LabelListsAndTables") + " (*.tbl)|*.tbl|" + SharedResources.TransProg("~FileTypeAllFiles") + " (*.*)|*.*",
                    Multiselect = false,
                    InitialDirectory = _lastDirectory != null ? _lastDirectory : DefaultPath,
                    RestoreDirectory = true
                };

                // On OK the picked file becomes the custom choice and its folder is remembered for
                // the next browse; cancelling changes nothing.
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    CustomTitleBlockFileName = openFileDialog.FileName;
                    UseBuiltInTitleBlockTemplate = false;
                    _lastDirectory = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
                    LoadSelectedTitleBlock();
                }
            }
            catch (Exception)
            {
                // silent return, even when exception occurs
            }
        }

        private void textBoxCustomTitleBlockTemplate_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every text change: the text turns red unless it names an existing file,
                // and only a name that passes can lead to a load.
                if (CheckCustomTitleBlockTemplate())
                {
                    // Skips the reload when the box already holds the current custom name,
                    // ignoring case. This stops UpdateView's own Text write from loading the file
                    // again.
                    if (!CustomTitleBlockFileName.Equals(textBoxCustomTitleBlockTemplate.Text, StringComparison.OrdinalIgnoreCase))
                    {
                        CustomTitleBlockFileName = textBoxCustomTitleBlockTemplate.Text;
                        UseBuiltInTitleBlockTemplate = false;
                        LoadSelectedTitleBlock();
                    }
                }
            }
            catch (Exception)
            {
                // silent return, even when exception occurs
            }
        }

        private void LoadSelectedTitleBlock()
        {
            // A built-in choice with an empty file name loads nothing. A custom name is passed on
            // unchecked, and LoadTitleBlock returns false for any file it cannot read.
            if (UseBuiltInTitleBlockTemplate)
            {
                string selectedTitleBlockFileName = BuiltInTitleBlockFileName;
                if (!string.IsNullOrEmpty(selectedTitleBlockFileName))
                {
                    LoadTitleBlock(selectedTitleBlockFileName, false);
                }
            }
            else
            {
                LoadTitleBlock(CustomTitleBlockFileName, true);
            }
        }

        private void OnControlValueChanged(object sender, EventArgs e)
        {
            if (!_isUpdating)
            {
                UpdateData();
                UpdateView();
            }
        }

        public void UpdateView()
        {
            try
            {
                _isUpdating = true;

                // The Table getter returns the preview's own table, so this re-applies the table
                // already shown.
                tableViewPreview.SetTable(Table, true);
                tableViewPreview.ReferencesResolver = new ReferenceResolverForDrawingFrameAttributes(DrawingFrameAttributes);
                tableViewPreview.Invalidate();

                if (UseBuiltInTitleBlockTemplate)
                {
                    radioButtonBuiltInTemplate.Checked = true;
                }
                else
                {
                    radioButtonCustomTemplate.Checked = true;
                }
                // Selects the combo entry whose FileName equals BuiltInTitleBlockFileName exactly;
                // if none matches, the current selection stays.
                foreach (TitleBlockTemplate template in comboBoxBuiltInTemplates.Items)
                {
                    if (template.FileName == BuiltInTitleBlockFileName)
                    {
                        comboBoxBuiltInTemplates.SelectedItem = template;
                        break;
                    }
                }

                // Only the widgets for the active choice stay enabled: the combo box for built-in,
                // and the path box and Browse button for custom.
                comboBoxBuiltInTemplates.Enabled = UseBuiltInTitleBlockTemplate;
                textBoxCustomTitleBlockTemplate.Enabled = !UseBuiltInTitleBlockTemplate;
                buttonBrowseForTitleBlockTemplate.Enabled = !UseBuiltInTitleBlockTemplate;

                // This Text write raises TextChanged, but the handler's name comparison finds the
                // two equal, so no reload follows.
                textBoxCustomTitleBlockTemplate.Text = CustomTitleBlockFileName;
            }
            catch (Exception)
            {
                // silent return, even when exception occurs
            }
            _isUpdating = false;
        }

        public void UpdateData()
        {
            try
            {
                // Reads all three settings from the widgets, keeping the previous built-in name
                // when nothing is selected, then loads the file the radio buttons now point to.
                UseBuiltInTitleBlockTemplate = radioButtonBuiltInTemplate.Checked;
                if (comboBoxBuiltInTemplates.SelectedItem != null)
                {
                    BuiltInTitleBlockFileName = ((TitleBlockTemplate)comboBoxBuiltInTemplates.SelectedItem).FileName;
                }
                CustomTitleBlockFileName = textBoxCustomTitleBlockTemplate.Text;
                LoadSelectedTitleBlock();
            }
            catch (Exception)
            {
                // silent return, even when exception occurs
            }
        }

        /// <summary>
        /// Rebuilds the combo list from the given templates; a null list leaves it empty. A
        /// non-null defaultSelection is selected and its file loaded as the built-in choice, which
        /// also refreshes the view through LoadTitleBlock.
        /// </summary>
        public void DefineBuiltInTitleBlockTemplates(List<TitleBlockTemplate> titleBlockTemplates, TitleBlockTemplate defaultSelection)
        {
            try
            {
                _isUpdating = true;

                comboBoxBuiltInTemplates.Items.Clear();
                if (titleBlockTemplates != null)
                {
                    foreach (TitleBlockTemplate titleProcessType in titleBlockTemplates)
                    {
                        comboBoxBuiltInTemplates.Items.Add(titleProcessType);
                    }
                }

                if (defaultSelection != null)
                {
                    comboBoxBuiltInTemplates.SelectedItem = defaultSelection;
                    LoadTitleBlock(defaultSelection.FileName, false);
                }
            }
            catch (Exception)
            {
                // silent return, even when exception occurs
            }
            _isUpdating = false;
        }

        /// <summary>
        /// Returns a new list holding the combo box entries in order, so changing that list does
        /// not change the combo box.
        /// </summary>
        public List<TitleBlockTemplate> GetBuiltInTitleBlockTemplates()
        {
            List<TitleBlockTemplate> titleBlockTemplates = new List<TitleBlockTemplate>();
            try
            {
                foreach (TitleBlockTemplate titleBlockTemplate in comboBoxBuiltInTemplates.Items)
                {
                    titleBlockTemplates.Add(titleBlockTemplate);
                }
            }
            catch (Exception)
            {
                // silent return, even when exception occurs
            }
            return titleBlockTemplates;
        }

        private bool CheckCustomTitleBlockTemplate()
        {
            // Resets the colour first, so a path that has become valid loses its red.
            textBoxCustomTitleBlockTemplate.ForeColor = Control.DefaultForeColor;
            try
            {
                if (!string.IsNullOrEmpty(textBoxCustomTitleBlockTemplate.Text) && System.IO.File.Exists(textBoxCustomTitleBlockTemplate.Text))
                {
                    return true;
                }

                textBoxCustomTitleBlockTemplate.ForeColor = System.Drawing.Color.Red;
                return false;
            }
            catch (Exception)
            {
                textBoxCustomTitleBlockTemplate.ForeColor = System.Drawing.Color.Red;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the file parses into a table. A null result shows a warning box
        /// and returns false, while an exception returns false with no message. Either failure
        /// leaves the preview and the three settings as they were.
        /// </summary>
        private bool LoadTitleBlock(string filename, bool isCustomTitleBlock)
        {
            try
            {
                Table.Base.Table2D table = ValdeVan.FluidTools.Table.Base.Table2D.CreateFromXmlFile(filename);
                if (table == null)
                {
                    MessageBox.Show(SharedResources.TransProg("~MessageTitleBlockNotCompatible"), SharedResources.TransProg("~DrawingFrameWindowTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                tableViewPreview.SetTable(table, true);

                // Records which choice this file belongs to, so a successful load also switches
                // UseBuiltInTitleBlockTemplate.
                if (isCustomTitleBlock)
                {
                    CustomTitleBlockFileName = filename;
                    UseBuiltInTitleBlockTemplate = false;
                }
                else
                {
                    BuiltInTitleBlockFileName = filename;
                    UseBuiltInTitleBlockTemplate = true;
                }

                UpdateView();

                return true;
            }
            catch (Exception)
            {
                // silent return, even when exception occurs
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the choice group on the left, with the preview to its right anchored on all sides
        /// so it grows with the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonBrowseForTitleBlockTemplate = new System.Windows.Forms.Button();
            this.textBoxCustomTitleBlockTemplate = new System.Windows.Forms.TextBox();
            this.radioButtonCustomTemplate = new System.Windows.Forms.RadioButton();
            this.radioButtonBuiltInTemplate = new System.Windows.Forms.RadioButton();
            this.comboBoxBuiltInTemplates = new System.Windows.Forms.ComboBox();
            this.labelPreview = new System.Windows.Forms.Label();
            this.tableViewPreview = new ValdeVan.FluidTools.Table.Controls.TableView();
            this.panelMain = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.buttonBrowseForTitleBlockTemplate);
            this.groupBox1.Controls.Add(this.textBoxCustomTitleBlockTemplate);
            this.groupBox1.Controls.Add(this.radioButtonCustomTemplate);
            this.groupBox1.Controls.Add(this.radioButtonBuiltInTemplate);
            this.groupBox1.Controls.Add(this.comboBoxBuiltInTemplates);
            this.groupBox1.Location = new System.Drawing.Point(3, 16);
            this.groupBox1.MaximumSize = new System.Drawing.Size(400, 158);
            this.groupBox1.MinimumSize = new System.Drawing.Size(350, 158);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 158);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~LabelTitleBlockTemplate";
            // 
            // buttonBrowseForTitleBlockTemplate
            // 
            this.buttonBrowseForTitleBlockTemplate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonBrowseForTitleBlockTemplate.Location = new System.Drawing.Point(261, 126);
            this.buttonBrowseForTitleBlockTemplate.Name = "buttonBrowseForTitleBlockTemplate";
            this.buttonBrowseForTitleBlockTemplate.Size = new System.Drawing.Size(115, 23);
            this.buttonBrowseForTitleBlockTemplate.TabIndex = 31;
            this.buttonBrowseForTitleBlockTemplate.Text = "~ButtonBrowse";
            this.buttonBrowseForTitleBlockTemplate.UseVisualStyleBackColor = true;
            // 
            // textBoxCustomTitleBlockTemplate
            // 
            this.textBoxCustomTitleBlockTemplate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxCustomTitleBlockTemplate.Location = new System.Drawing.Point(35, 102);
            this.textBoxCustomTitleBlockTemplate.Name = "textBoxCustomTitleBlockTemplate";
            this.textBoxCustomTitleBlockTemplate.Size = new System.Drawing.Size(341, 20);
            this.textBoxCustomTitleBlockTemplate.TabIndex = 30;
            // 
            // radioButtonCustomTemplate
            // 
            this.radioButtonCustomTemplate.AutoSize = true;
            this.radioButtonCustomTemplate.Location = new System.Drawing.Point(19, 79);
            this.radioButtonCustomTemplate.Name = "radioButtonCustomTemplate";
            this.radioButtonCustomTemplate.Size = new System.Drawing.Size(142, 17);
            this.radioButtonCustomTemplate.TabIndex = 29;
            this.radioButtonCustomTemplate.Text = "~OptionCustomTemplate";
            this.radioButtonCustomTemplate.UseVisualStyleBackColor = true;
            // 
            // radioButtonBuiltInTemplate
            // 
            this.radioButtonBuiltInTemplate.AutoSize = true;
            this.radioButtonBuiltInTemplate.Checked = true;
            this.radioButtonBuiltInTemplate.Location = new System.Drawing.Point(19, 24);
            this.radioButtonBuiltInTemplate.Name = "radioButtonBuiltInTemplate";
            this.radioButtonBuiltInTemplate.Size = new System.Drawing.Size(136, 17);
            this.radioButtonBuiltInTemplate.TabIndex = 28;
            this.radioButtonBuiltInTemplate.TabStop = true;
            this.radioButtonBuiltInTemplate.Text = "~OptionBuiltInTemplate";
            this.radioButtonBuiltInTemplate.UseVisualStyleBackColor = true;
            // 
            // comboBoxBuiltInTemplates
            // 
            this.comboBoxBuiltInTemplates.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxBuiltInTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBuiltInTemplates.FormattingEnabled = true;
            this.comboBoxBuiltInTemplates.Location = new System.Drawing.Point(35, 47);
            this.comboBoxBuiltInTemplates.Name = "comboBoxBuiltInTemplates";
            this.comboBoxBuiltInTemplates.Size = new System.Drawing.Size(341, 21);
            this.comboBoxBuiltInTemplates.TabIndex = 26;
            // 
            // labelPreview
            // 
            this.labelPreview.AutoSize = true;
            this.labelPreview.Location = new System.Drawing.Point(409, 6);
            this.labelPreview.Name = "labelPreview";
            this.labelPreview.Size = new System.Drawing.Size(78, 13);
            this.labelPreview.TabIndex = 31;
            this.labelPreview.Text = "~LabelPreview";
            // 
            // tableViewPreview
            // 
            this.tableViewPreview.AllowDrop = true;
            this.tableViewPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableViewPreview.AutoScroll = true;
            this.tableViewPreview.AutoScrollMinSize = new System.Drawing.Size(1000, 1000);
            this.tableViewPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableViewPreview.Editable = false;
            this.tableViewPreview.Location = new System.Drawing.Point(409, 22);
            this.tableViewPreview.MinimumSize = new System.Drawing.Size(100, 100);
            this.tableViewPreview.Name = "tableViewPreview";
            this.tableViewPreview.Size = new System.Drawing.Size(180, 152);
            this.tableViewPreview.TabIndex = 30;
            this.tableViewPreview.OffsetX = 20;
            this.tableViewPreview.OffsetY = 20;
            this.tableViewPreview.ZoomFactor = 1D;
            this.tableViewPreview.ZoomKey = System.Windows.Forms.Keys.Control;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.groupBox1);
            this.panelMain.Controls.Add(this.labelPreview);
            this.panelMain.Controls.Add(this.tableViewPreview);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(600, 184);
            this.panelMain.TabIndex = 32;
            // 
            // TabTitleBlockTemplateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.MinimumSize = new System.Drawing.Size(600, 180);
            this.Name = "TabTitleBlockTemplateControl";
            this.Size = new System.Drawing.Size(600, 184);
            this.Load += new System.EventHandler(this.TabTitleBlockTemplateControl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Entry for the built-in combo box: FileName is what the control stores and compares, and Name
    /// is used only for the displayed text.
    /// </summary>
    public class TitleBlockTemplate
    {
        public TitleBlockTemplate(string filename, string name)
        {
            FileName = filename;
            Name = name;
        }

        public string FileName { get; private set; }
        public string Name { get; private set; }
        public string FullPath => FileName;

        /// <summary>
        /// The combo box shows this text, so each entry appears as the TransProg result for its
        /// Name.
        /// </summary>
        public override string ToString()
        {
            return SharedResources.TransProg(Name, true);
        }

    }
}
