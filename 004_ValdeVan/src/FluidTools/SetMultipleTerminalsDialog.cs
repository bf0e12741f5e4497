/*
 * Two modal WinForms dialogs. The first collects options for placing several terminals: a terminal
 * strip from the circuit's project, a start number, a layer from 1 to 255, a level from 1 to 4, a
 * direction and display flags. The caller may preset some public fields, shows the dialog, and
 * reads the fields back after OK. On load it fills the lists and sets the controls, and it opens
 * the create-strip dialog if the project has no strips. The OK handler refuses to close without a
 * strip and otherwise copies the control states into the public fields. The second dialog only
 * exposes a variable box and a value box for the caller to fill and read.
 */
using GalriVia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluidTools
{
    // Dialog A263, contact strips

    public class SetMultipleTerminalsDialog : Form
    {
        // local variables

        private FTCircuit circ; // circuit to be processed
        /// <summary>
        /// The main window resolves the project for circ and opens the create and properties
        /// dialogs this form relies on.
        /// </summary>
        private MainFrame mainFrame; // access to main window

        // return values

        public bool placeSymbol; // place symbol
        /// <summary>
        /// Only showDirectionArrow and showDesignations feed their checkboxes on load. placeSymbol,
        /// enumerateTerminals and externalFromInternal start from fixed control states and are only
        /// written by ButtonOK_Click.
        /// </summary>
        public bool showDirectionArrow = true; // show direction arrow in devices
        public bool enumerateTerminals = true; // enumerate terminals
        public bool showObjectIds; // show object identifiers
        public bool showDesignations; // show designations
        public bool externalFromInternal = false; // external from internal side

        public string terminalStripName; // next terminal strip name
        public string startNumber; // start number
        /// <summary>
        /// Both values are 1-based. layer is ignored on load, because the layer list preselects the
        /// circuit's current layer; level preselects comboBoxLevel at index level - 1.
        /// </summary>
        public int layer = 1;
        public int level = 1;

        // controls

        private IContainer components;
        public Button buttonHelp;
        public Button ButtonCancel;
        public Button ButtonOK;
        private CheckBox checkBoxDisplaySymbol;
        private GroupBox groupBox1;
        private CheckBox checkBoxDisplayObjectId;
        private Button buttonCreateTerminalStrip;
        private ComboBox comboBoxTerminalStrip;
        private TextBox textBoxStartNumber;
        private Label labelStartNumber;
        private ComboBox comboBoxLayer;
        private Label label3;
        private RadioButton radioButtonIntExt;
        private RadioButton radioButtonExtInt;
        private GroupBox groupBoxDirection;
        private GroupBox groupBoxDescription;
        private CheckBox checkBoxEnumerate;
        private Button buttonProperties;
        private Label labelFinishWithEsc;
        private CheckBox checkBoxShowDirectionArrow;
        private CheckBox checkBoxShowDesignation;
        private ComboBox comboBoxLevel;
        private Label label2;

        public SetMultipleTerminalsDialog(FTCircuit ref_circ, MainFrame parent_wnd)
        {
            InitializeComponent();

            SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, buttonHelp, Dialog_HelpButtonClicked);

            circ = ref_circ;
            mainFrame = parent_wnd;

            // scale up bitmaps in high-dpi
            try
            {
                // Each image is resized to its button size minus 6 scaled pixels; an 81-pixel-wide
                // button at scale 1.5 gets a 72-pixel image. Any failure is swallowed and the
                // original images stay.
                if (SharedResources.dpi_scale > 1.05)
                {
                    radioButtonExtInt.Image = new Bitmap(radioButtonExtInt.Image, (int)(radioButtonExtInt.Width - 6 * SharedResources.dpi_scale), (int)(radioButtonExtInt.Height - 6 * SharedResources.dpi_scale));
                    radioButtonIntExt.Image = new Bitmap(radioButtonIntExt.Image, (int)(radioButtonIntExt.Width - 6 * SharedResources.dpi_scale), (int)(radioButtonIntExt.Height - 6 * SharedResources.dpi_scale));
                }
            }
            catch
            {
            }
        }

        // Populate layer list

        void PopulateLayerList()
        {
            comboBoxLayer.SuspendLayout();
            comboBoxLayer.Items.Clear();

            // Empty layer slots 1 to 255 are filled with new layer objects, so this changes the
            // circuit as well as the list. Slot 0 is never touched.
            for (int i = 1; i < 256; i++)
            {
                if (circ.DrawingLayers.Layers[i] == null)
                {
                    circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
                }

                // A layer without a description shows as its number and a trailing space, such as
                // "7 ".
                string s = (circ.DrawingLayers.Layers[i].description != null) ? circ.DrawingLayers.Layers[i].description : "";
                comboBoxLayer.Items.Add(i.ToString() + " " + s);
            }

            int k = circ.DrawingLayers.currentLayer; // attribute layer

            if (k < 1 || k > 255)
            {
                k = 1;
            }

            // Items hold layers 1 to 255 at indexes 0 to 254, so layer k sits at index k - 1. A
            // stored layer above 255 or below 1 falls back to layer 1.
            comboBoxLayer.SelectedIndex = k - 1;

            comboBoxLayer.ResumeLayout();
        }

        // Populate list

        void PopulateTerminalStripList()
        {
            FTProject project = mainFrame._f1456_(circ);

            comboBoxTerminalStrip.SuspendLayout();
            // The list is rebuilt from scratch each call, so it reflects strips just created or
            // renamed through the other dialogs.
            comboBoxTerminalStrip.Items.Clear();

            List<string> strs = new List<string>();

            FTCircuit.GetTerminalStripDesignations(project, circ, "X1", -1, strs);

            foreach (string its in strs)
            {
                comboBoxTerminalStrip.Items.Add(its);
            }

            comboBoxTerminalStrip.ResumeLayout();
        }

        // Initialized dialog

        void Dialog_Load(object sender, EventArgs e)
        {
            try
            {
                // A level outside 1 to 4 makes SelectedIndex throw; the empty catch leaves no
                // selection, and ButtonOK_Click then keeps the old level.
                comboBoxLevel.SelectedIndex = level - 1;
            }
            catch
            {
            }

            PopulateLayerList();
            PopulateTerminalStripList();

            checkBoxDisplaySymbol.Checked = true;
            checkBoxShowDirectionArrow.Checked = showDirectionArrow;
            checkBoxShowDesignation.Checked = showDesignations;
            checkBoxEnumerate.Checked = true;
            radioButtonIntExt.Checked = true;

            // If no terminal strip exists, open create terminal strip dialog

            if (comboBoxTerminalStrip.Items.Count < 1)
            {
                // If the create dialog returns a strip, selecting it fires
                // comboBoxTerminalStrip_SelectedIndexChanged, which unchecks enumeration right
                // after it was checked above.
                buttonCreateTerminalStrip_Click(sender, e);
            }
        }

		// Create terminal strip dialog

        void buttonCreateTerminalStrip_Click(object sender, EventArgs e)
        {
			// A null result means no strip was made and the list stays as it is. With a
			// DropDownList, assigning Text only selects the designation if it is among the
			// reloaded items.
			FTComponent comp = mainFrame._f20a3_(this, mainFrame._f1456_(circ), circ, FTObject.ObjectType.TerminalStrip);

			if (comp != null)
            {
                PopulateTerminalStripList();
                comboBoxTerminalStrip.Text = comp.designation;
            }
        }

        // Ok button

        void ButtonOK_Click(object sender, EventArgs e)
        {
            // With DropDownList style, empty text means no strip is selected.
            if (string.IsNullOrEmpty(comboBoxTerminalStrip.Text))
            {
                MessageBox.Show(SharedResources.TransProg("~MessageSelectTerminalStripOrCreateNew"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // ButtonOK carries DialogResult.OK, so resetting to None here keeps the form open.
                DialogResult = DialogResult.None;
                return;
            }

            placeSymbol = checkBoxDisplaySymbol.Checked;
            showObjectIds = checkBoxDisplayObjectId.Checked;
            showDesignations = checkBoxShowDesignation.Checked;
            externalFromInternal = radioButtonExtInt.Checked;
            showDirectionArrow = checkBoxShowDirectionArrow.Checked;

            terminalStripName = comboBoxTerminalStrip.Text;
            startNumber = textBoxStartNumber.Text;
            // The combo index is 0-based, so index 0 becomes layer 1 and index 254 becomes layer
            // 255.
            layer = comboBoxLayer.SelectedIndex + 1;
            enumerateTerminals = checkBoxEnumerate.Checked;

            // With no level selected, the preset level is kept.
            if (comboBoxLevel.SelectedIndex >= 0)
            {
                level = comboBoxLevel.SelectedIndex + 1;
            }
        }

		// Checkbox changed

        void checkBoxEnumerate_CheckedChanged(object sender, EventArgs e)
        {
            // The start number only applies while manual enumeration is on, so its box and label
            // follow the checkbox.
            if (checkBoxEnumerate.Checked)
            {
                textBoxStartNumber.Enabled = true;
                labelStartNumber.Enabled = true;
            }
            else
            {
                textBoxStartNumber.Enabled = false;
                labelStartNumber.Enabled = false;
            }
        }

        // Terminal strip selection changed
        void comboBoxTerminalStrip_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every selection change clears manual enumeration, including one made from code by
            // assigning Text.
            checkBoxEnumerate.Checked = false;
        }

        // Help button

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            GalriVia.SharedResources.OpenHelp(this, "dialog-set-multiple-terminals");
        }

        // Help button (title bar)

        private void Dialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops the default title-bar help mode, so the click opens the same help
            // page as the button.
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        // Properties

        void buttonProperties_Click(object sender, EventArgs e)
        {
            // The designation is saved before the properties dialog, because rebuilding the list
            // clears the combo text; it is put back at the end.
            string designation = comboBoxTerminalStrip.Text;
            try
            {
                FTCircuit reference_circ = circ;

                // FindTerminalStrip may replace reference_circ with the circuit that holds the
                // strip. The properties dialog opens only when both the strip and a circuit are
                // found.
                FTComponent comp = mainFrame.FindTerminalStrip(designation, ref reference_circ);

                if (comp != null && reference_circ != null)
                {
                    mainFrame.OpenCompPropsDlg(reference_circ, comp, this);
                }
            }
            catch
            {
            }

            // This runs even after a swallowed exception, so a designation changed in the
            // properties dialog still reaches the list.
            PopulateTerminalStripList();
            comboBoxTerminalStrip.Text = designation;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts starting with ~ set here are replaced by SharedResources.TranslateControls, which
        /// the constructor calls after this method.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(SetMultipleTerminalsDialog));
            this.buttonHelp = new Button();
            this.ButtonCancel = new Button();
            this.ButtonOK = new Button();
            this.checkBoxDisplaySymbol = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.buttonProperties = new Button();
            this.checkBoxDisplayObjectId = new CheckBox();
            this.buttonCreateTerminalStrip = new Button();
            this.comboBoxTerminalStrip = new ComboBox();
            this.textBoxStartNumber = new TextBox();
            this.labelStartNumber = new Label();
            this.comboBoxLayer = new ComboBox();
            this.label3 = new Label();
            this.radioButtonIntExt = new RadioButton();
            this.radioButtonExtInt = new RadioButton();
            this.groupBoxDirection = new GroupBox();
            this.checkBoxShowDirectionArrow = new CheckBox();
            this.groupBoxDescription = new GroupBox();
            this.checkBoxEnumerate = new CheckBox();
            this.labelFinishWithEsc = new Label();
            this.checkBoxShowDesignation = new CheckBox();
            this.comboBoxLevel = new ComboBox();
            this.label2 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBoxDirection.SuspendLayout();
            this.groupBoxDescription.SuspendLayout();
            this.SuspendLayout();
            //
            // buttonHelp
            //
            this.buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonHelp.Location = new Point(320, 308);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(75, 23);
            this.buttonHelp.TabIndex = 11;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            //
            // ButtonCancel
            //
            this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Location = new Point(239, 308);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.TabIndex = 10;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            //
            // ButtonOK
            //
            this.ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Location = new Point(158, 308);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.TabIndex = 9;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            //
            // checkBoxDisplaySymbol
            //
            this.checkBoxDisplaySymbol.AutoSize = true;
            this.checkBoxDisplaySymbol.Location = new Point(6, 65);
            this.checkBoxDisplaySymbol.Name = "checkBoxDisplaySymbol";
            this.checkBoxDisplaySymbol.Size = new Size(81, 17);
            this.checkBoxDisplaySymbol.TabIndex = 3;
            this.checkBoxDisplaySymbol.Text = "~DoDisplay";
            this.checkBoxDisplaySymbol.UseVisualStyleBackColor = true;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.buttonProperties);
            this.groupBox1.Controls.Add(this.checkBoxDisplayObjectId);
            this.groupBox1.Controls.Add(this.buttonCreateTerminalStrip);
            this.groupBox1.Controls.Add(this.comboBoxTerminalStrip);
            this.groupBox1.Location = new Point(12, 185);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(383, 69);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~TitleTerminalStrip";
            //
            // buttonProperties
            //
            this.buttonProperties.Location = new Point(135, 19);
            this.buttonProperties.Name = "buttonProperties";
            this.buttonProperties.Size = new Size(113, 23);
            this.buttonProperties.TabIndex = 1;
            this.buttonProperties.Text = "~ButtonProperties";
            this.buttonProperties.UseVisualStyleBackColor = true;
            this.buttonProperties.Click += new EventHandler(this.buttonProperties_Click);
            //
            // checkBoxDisplayObjectId
            //
            this.checkBoxDisplayObjectId.AutoSize = true;
            this.checkBoxDisplayObjectId.Location = new Point(9, 46);
            this.checkBoxDisplayObjectId.Name = "checkBoxDisplayObjectId";
            this.checkBoxDisplayObjectId.Size = new Size(140, 17);
            this.checkBoxDisplayObjectId.TabIndex = 3;
            this.checkBoxDisplayObjectId.Text = "~OptionDisplayObjectID";
            this.checkBoxDisplayObjectId.UseVisualStyleBackColor = true;
            //
            // buttonCreateTerminalStrip
            //
            this.buttonCreateTerminalStrip.Location = new Point(254, 19);
            this.buttonCreateTerminalStrip.Name = "buttonCreateTerminalStrip";
            this.buttonCreateTerminalStrip.Size = new Size(113, 23);
            this.buttonCreateTerminalStrip.TabIndex = 2;
            this.buttonCreateTerminalStrip.Text = "~ButtonCreateNewTerminalStrip";
            this.buttonCreateTerminalStrip.UseVisualStyleBackColor = true;
            this.buttonCreateTerminalStrip.Click += new EventHandler(this.buttonCreateTerminalStrip_Click);
            //
            // comboBoxTerminalStrip
            //
            this.comboBoxTerminalStrip.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTerminalStrip.FormattingEnabled = true;
            this.comboBoxTerminalStrip.Location = new Point(9, 19);
            this.comboBoxTerminalStrip.Name = "comboBoxTerminalStrip";
            this.comboBoxTerminalStrip.Size = new Size(120, 21);
            this.comboBoxTerminalStrip.TabIndex = 0;
            this.comboBoxTerminalStrip.SelectedIndexChanged += new EventHandler(this.comboBoxTerminalStrip_SelectedIndexChanged);
            //
            // textBoxStartNumber
            //
            this.textBoxStartNumber.Location = new Point(135, 42);
            this.textBoxStartNumber.Name = "textBoxStartNumber";
            this.textBoxStartNumber.Size = new Size(62, 20);
            this.textBoxStartNumber.TabIndex = 2;
            //
            // labelStartNumber
            //
            this.labelStartNumber.AutoSize = true;
            this.labelStartNumber.Location = new Point(19, 45);
            this.labelStartNumber.Name = "labelStartNumber";
            this.labelStartNumber.Size = new Size(99, 13);
            this.labelStartNumber.TabIndex = 1;
            this.labelStartNumber.Text = "~LabelStartNumber";
            //
            // comboBoxLayer
            //
            this.comboBoxLayer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLayer.FormattingEnabled = true;
            this.comboBoxLayer.Location = new Point(119, 158);
            this.comboBoxLayer.Name = "comboBoxLayer";
            this.comboBoxLayer.Size = new Size(249, 21);
            this.comboBoxLayer.TabIndex = 6;
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new Point(19, 161);
            this.label3.Name = "label3";
            this.label3.Size = new Size(66, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "~LabelLayer";
            //
            // radioButtonIntExt
            //
            this.radioButtonIntExt.Appearance = Appearance.Button;
            this.radioButtonIntExt.BackgroundImageLayout = ImageLayout.Center;
            this.radioButtonIntExt.Image = (Image)resources.GetObject("radioButtonIntExt.Image");
            this.radioButtonIntExt.Location = new Point(27, 19);
            this.radioButtonIntExt.Name = "radioButtonIntExt";
            this.radioButtonIntExt.Size = new Size(54, 54);
            this.radioButtonIntExt.TabIndex = 0;
            this.radioButtonIntExt.TabStop = true;
            this.radioButtonIntExt.UseVisualStyleBackColor = true;
            //
            // radioButtonExtInt
            //
            this.radioButtonExtInt.Appearance = Appearance.Button;
            this.radioButtonExtInt.BackgroundImageLayout = ImageLayout.Center;
            this.radioButtonExtInt.Image = (Image)resources.GetObject("radioButtonExtInt.Image");
            this.radioButtonExtInt.Location = new Point(87, 19);
            this.radioButtonExtInt.Name = "radioButtonExtInt";
            this.radioButtonExtInt.Size = new Size(54, 54);
            this.radioButtonExtInt.TabIndex = 1;
            this.radioButtonExtInt.TabStop = true;
            this.radioButtonExtInt.UseVisualStyleBackColor = true;
            //
            // groupBoxDirection
            //
            this.groupBoxDirection.Controls.Add(this.checkBoxShowDirectionArrow);
            this.groupBoxDirection.Controls.Add(this.radioButtonIntExt);
            this.groupBoxDirection.Controls.Add(this.radioButtonExtInt);
            this.groupBoxDirection.Location = new Point(227, 12);
            this.groupBoxDirection.Name = "groupBoxDirection";
            this.groupBoxDirection.Size = new Size(168, 102);
            this.groupBoxDirection.TabIndex = 1;
            this.groupBoxDirection.TabStop = false;
            this.groupBoxDirection.Text = "~LabelDirection";
            //
            // checkBoxShowDirectionArrow
            //
            this.checkBoxShowDirectionArrow.AutoSize = true;
            this.checkBoxShowDirectionArrow.Location = new Point(12, 79);
            this.checkBoxShowDirectionArrow.Name = "checkBoxShowDirectionArrow";
            this.checkBoxShowDirectionArrow.Size = new Size(160, 17);
            this.checkBoxShowDirectionArrow.TabIndex = 9;
            this.checkBoxShowDirectionArrow.Text = "~OptionShowDirectionArrow";
            this.checkBoxShowDirectionArrow.UseVisualStyleBackColor = true;
            //
            // groupBoxDescription
            //
            this.groupBoxDescription.Controls.Add(this.checkBoxEnumerate);
            this.groupBoxDescription.Controls.Add(this.labelStartNumber);
            this.groupBoxDescription.Controls.Add(this.textBoxStartNumber);
            this.groupBoxDescription.Controls.Add(this.checkBoxDisplaySymbol);
            this.groupBoxDescription.Location = new Point(12, 12);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new Size(209, 102);
            this.groupBoxDescription.TabIndex = 0;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "~LabelDescription";
            //
            // checkBoxEnumerate
            //
            this.checkBoxEnumerate.AutoSize = true;
            this.checkBoxEnumerate.Location = new Point(6, 19);
            this.checkBoxEnumerate.Name = "checkBoxEnumerate";
            this.checkBoxEnumerate.Size = new Size(157, 17);
            this.checkBoxEnumerate.TabIndex = 0;
            this.checkBoxEnumerate.Text = "~OptionEnumerateManually";
            this.checkBoxEnumerate.UseVisualStyleBackColor = true;
            this.checkBoxEnumerate.CheckedChanged += new EventHandler(this.checkBoxEnumerate_CheckedChanged);
            //
            // labelFinishWithEsc
            //
            this.labelFinishWithEsc.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelFinishWithEsc.Location = new Point(17, 257);
            this.labelFinishWithEsc.Name = "labelFinishWithEsc";
            this.labelFinishWithEsc.Size = new Size(373, 33);
            this.labelFinishWithEsc.TabIndex = 8;
            this.labelFinishWithEsc.Text = "~FinishOperationWithESCKey";
            this.labelFinishWithEsc.TextAlign = ContentAlignment.MiddleLeft;
            //
            // checkBoxShowDesignation
            //
            this.checkBoxShowDesignation.AutoSize = true;
            this.checkBoxShowDesignation.Location = new Point(198, 127);
            this.checkBoxShowDesignation.Name = "checkBoxShowDesignation";
            this.checkBoxShowDesignation.Size = new Size(81, 17);
            this.checkBoxShowDesignation.TabIndex = 4;
            this.checkBoxShowDesignation.Text = "~DoDisplay";
            this.checkBoxShowDesignation.UseVisualStyleBackColor = true;
            //
            // comboBoxLevel
            //
            this.comboBoxLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLevel.FormattingEnabled = true;
            this.comboBoxLevel.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.comboBoxLevel.Location = new Point(119, 124);
            this.comboBoxLevel.Name = "comboBoxLevel";
            this.comboBoxLevel.Size = new Size(73, 21);
            this.comboBoxLevel.TabIndex = 3;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(19, 127);
            this.label2.Name = "label2";
            this.label2.Size = new Size(66, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "~LabelLevel";
            //
            // SetMultipleTerminalsDialog
            //
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new Size(407, 343);
            this.Controls.Add(this.checkBoxShowDesignation);
            this.Controls.Add(this.comboBoxLevel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelFinishWithEsc);
            this.Controls.Add(this.groupBoxDescription);
            this.Controls.Add(this.groupBoxDirection);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.comboBoxLayer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetMultipleTerminalsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "~TitleSetMultipleTerminals";
            this.Load += new EventHandler(this.Dialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxDirection.ResumeLayout(false);
            this.groupBoxDirection.PerformLayout();
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }


    // Dialog A205a - Set variable value

    public class SetVariableValueDialog : Form
    {
        private IContainer components;
        private Label label1;
        public Button buttonHelp;
        public Button ButtonCancel;
        public Button ButtonOK;
        private Label label2;
        /// <summary>
        /// These two controls are public so the caller can fill the variable list and read both
        /// entries after the dialog closes.
        /// </summary>
        public TextBox textBoxValue;
        public ComboBox comboBoxVariable;

        public SetVariableValueDialog()
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, buttonHelp, Dialog_HelpButtonClicked);
        }

        /// <summary>
        /// A click on the title-bar help button is cancelled and nothing else happens.
        /// </summary>
        private void Dialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBoxValue = new TextBox();
            this.buttonHelp = new Button();
            this.ButtonCancel = new Button();
            this.ButtonOK = new Button();
            this.label2 = new Label();
            this.comboBoxVariable = new ComboBox();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(35, 58);
            this.label1.Name = "label1";
            this.label1.Size = new Size(34, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Value";
            //
            // textBoxValue
            //
            this.textBoxValue.Location = new Point(75, 55);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new Size(165, 20);
            this.textBoxValue.TabIndex = 3;
            //
            // buttonHelp
            //
            this.buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonHelp.Location = new Point(205, 99);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(75, 23);
            this.buttonHelp.TabIndex = 6;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            //
            // ButtonCancel
            //
            this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Location = new Point(124, 99);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            //
            // ButtonOK
            //
            this.ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Location = new Point(43, 99);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.TabIndex = 4;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(24, 32);
            this.label2.Name = "label2";
            this.label2.Size = new Size(45, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Variable";
            //
            // comboBoxVariable
            //
            this.comboBoxVariable.FormattingEnabled = true;
            this.comboBoxVariable.Location = new Point(75, 29);
            this.comboBoxVariable.Name = "comboBoxVariable";
            this.comboBoxVariable.Size = new Size(165, 21);
            this.comboBoxVariable.TabIndex = 1;
            //
            // SetVariableValueDialog
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 134);
            this.Controls.Add(this.comboBoxVariable);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetVariableValueDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Set Variable Value";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
