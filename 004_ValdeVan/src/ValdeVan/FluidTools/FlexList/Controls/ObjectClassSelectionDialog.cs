/*
 * Lets the user pick one FlexListObjectClass from the list passed to the constructor. Each class
 * is wrapped in an ObjectClassComboEntry so the drop-down list shows its translated display name.
 * The first entry is preselected, and SelectedObjectClass follows each later change of the combo
 * box selection. When the dialog is shown with ShowDialog, OK and Cancel close it through their
 * DialogResult settings, and the caller reads SelectedObjectClass afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Dialog that can be used to select one of the possible flexlist objects 
    /// to be evaluated. 
    /// </summary>
    public class ObjectClassSelectionDialog : Form
    {
        #region Fields

        /// <summary>
        /// Remains null when the constructor gets a null or empty list, even if the user then
        /// presses OK.
        /// </summary>
        public FlexListObjectClass SelectedObjectClass { get; protected set; }

        private IContainer components;
        private Button buttonHelp;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelMessage;
        private ComboBox comboBoxObjectClass;

        #endregion Fields

        #region Constructor/Dispose

        public ObjectClassSelectionDialog(List<FlexListObjectClass> possibleSubClasses)
        {
            InitializeComponent();

            SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(buttonHelp_Click));
            SharedResources.TranslateControls((Form)this);

            this.FillComboBox(possibleSubClasses);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Constructor/Dispose

        #region Methods

        // Fills the combo box with the possible sub classes.
        private void FillComboBox(List<FlexListObjectClass> possibleSubClasses)
        {
            // A null list leaves the combo box as the designer created it, with no items and no
            // selection.
            if (possibleSubClasses == null)
                return;

            try
            {
                comboBoxObjectClass.Items.Clear();
                if (possibleSubClasses.Count > 0)
                {
                    // Add the possible object classes for selection.
                    for (int i = 0; i < possibleSubClasses.Count; i++)
                        comboBoxObjectClass.Items.Add(new ObjectClassComboEntry(possibleSubClasses[i]));

                    // Select the first one.
                    comboBoxObjectClass.SelectedIndex = 0;
                    // Setting SelectedIndex raises SelectedIndexChanged, whose handler already
                    // stores this class from the entry. The direct assignment gives the same value
                    // at index 0.
                    SelectedObjectClass = possibleSubClasses[0];
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Methods

        #region Overrides/Eventhandler
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                SharedResources.OpenHelp(this, "rpt-details-object-selection");
            }
            catch (Exception)
            {
            }
        }

        private void comboBoxObjectClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Items are ObjectClassComboEntry wrappers. A null selection keeps the previously
                // stored class.
                ObjectClassComboEntry classToEvaluate = comboBoxObjectClass.SelectedItem as ObjectClassComboEntry;
                if (classToEvaluate != null)
                    SelectedObjectClass = classToEvaluate.ObjectClass;
            }
            catch (Exception)
            {
            }
        }

        #endregion Overrides/Eventhandler

        #region InitializeComponent

        private void InitializeComponent()
        {
            buttonHelp = new Button();
            buttonOK = new Button();
            buttonCancel = new Button();
            labelMessage = new Label();
            comboBoxObjectClass = new ComboBox();
            SuspendLayout();
            // 
            // buttonHelp
            // 
            buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonHelp.Location = new Point(218, 104);
            buttonHelp.Name = "buttonHelp";
            buttonHelp.Size = new Size(75, 23);
            buttonHelp.TabIndex = 14;
            buttonHelp.Text = "~ButtonHelp";
            buttonHelp.UseVisualStyleBackColor = true;
            buttonHelp.Click += new EventHandler(buttonHelp_Click);
            // 
            // buttonOK
            // 
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(56, 104);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 13;
            buttonOK.Text = "~ButtonOK";
            buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(137, 104);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 12;
            buttonCancel.Text = "~ButtonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelMessage
            // 
            labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelMessage.Location = new Point(12, 9);
            labelMessage.Name = "labelMessage";
            labelMessage.Size = new Size(283, 40);
            labelMessage.TabIndex = 15;
            labelMessage.Text = "~MessageSelectObjectsToEvaluate";
            // 
            // comboBoxObjectClass
            // 
            comboBoxObjectClass.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxObjectClass.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxObjectClass.FormattingEnabled = true;
            comboBoxObjectClass.Location = new Point(40, 52);
            comboBoxObjectClass.Name = "comboBoxObjectClass";
            comboBoxObjectClass.Size = new Size(229, 21);
            comboBoxObjectClass.TabIndex = 16;
            comboBoxObjectClass.SelectedIndexChanged += new EventHandler(comboBoxObjectClass_SelectedIndexChanged);
            // 
            // ObjectClassSelectionDialog
            // 
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(307, 139);
            Controls.Add(comboBoxObjectClass);
            Controls.Add(labelMessage);
            Controls.Add(buttonHelp);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            MinimumSize = new Size(323, 177);
            Name = "ObjectClassSelectionDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "~TitleSelectObjectsToEvaluate";
            ResumeLayout(false);
        }

        #endregion InitializeComponent

        #region ObjectClassComboEntry

        // Holds the entry to be used in the combo box.
        private class ObjectClassComboEntry
        {
            #region Constructor/Properties

            public FlexListObjectClass ObjectClass { get; set; }

            public ObjectClassComboEntry(FlexListObjectClass objectClass)
            {
                ObjectClass = objectClass;
            }

            #endregion Constructor/Properties

            #region Overrides

            /// <summary>
            /// The combo box shows each item through ToString. A null class or an empty display
            /// name gives an empty entry; otherwise the translated display name is returned.
            /// </summary>
            public override string ToString()
            {
                if (ObjectClass == null)
                    return "";

                if (!string.IsNullOrEmpty(ObjectClass.DisplayName))
                    return SharedResources.TransProg(ObjectClass.DisplayName);

                return "";
            }

            #endregion Overrides
        }

        #endregion ObjectClassComboEntry
    }
}
