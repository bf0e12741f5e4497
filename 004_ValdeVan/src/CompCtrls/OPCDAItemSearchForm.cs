/*
 * Hosts an OPCDAItemSearchControl filling a dialog for choosing an OPC DA item. The constructor
 * passes the server URL, the preselected item name and the writeable-items flag to the control.
 * When the form closes, it copies the control's selected item path and unit into its own fields
 * and then disconnects the control, so callers read SelectedItemPath and EngineeringUnit after the
 * dialog returns. An exception during that step is swallowed, and any steps after the failing one
 * are skipped.
 */
using Softing.OPCToolbox;
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Test-Form for OPC-Item-Search-Control
/// </summary>
namespace CompCtrls
{
    public class OPCDAItemSearchForm : Form
    {
        /// <summary>
        /// The ItemSearch-Control
        /// </summary>
        public OPCDAItemSearchControl.OPCDAItemSearchControl ItemSearchControl
        {
            // Returns the hosted control instance, which is created in InitializeComponent.
            get { return itemSearchControl; }
        }

        /// <summary>
        /// Update CtT variable tags (export from DA server)
        /// </summary>
        public bool UpdateVariableTags
        {
            get; set;
        }

        /// <summary>
        /// Filled from the control during FormClosing; assigning it through the property does not
        /// change the control's selection.
        /// </summary>
        private string selectedItemPath;
        /// <summary>
        /// SelectedItemPath
        /// </summary>
        public string SelectedItemPath
        {
            get { return selectedItemPath; }
            set { selectedItemPath = value; }
        }
        /// <summary>
        /// DA Server URL
        /// </summary>
        private string serverUrl;
        /// <summary>
        /// EU from Item belonging to Selected item path
        /// </summary>
        private string engineeringUnit;
        /// <summary>
        /// Read-only; stays null until a close copies the control's unit.
        /// </summary>
        public string EngineeringUnit
        {
            get { return engineeringUnit; }
        }

        /// <summary>
        /// InitializeComponent must run first because it creates itemSearchControl, which the
        /// following lines configure.
        /// </summary>
        public OPCDAItemSearchForm(string formText, string serverURL, string preselectedItemName, bool showWriteableItems)
        {
            InitializeComponent();
            Text = formText;
            serverUrl = serverURL;
            itemSearchControl.ServerUrl = serverURL;
            itemSearchControl.PreselectedItemName = preselectedItemName;
            itemSearchControl.ShowWriteableItems = showWriteableItems;
        }

        private void OPCDAItemSearchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The selection is read before Disconnect so it is captured while the control
                // still holds it.
                selectedItemPath = itemSearchControl.SelectedItemPath;
                // ToString on a null unit would throw, which would skip the Disconnect call on the
                // next line.
                engineeringUnit = itemSearchControl.SelectedItemUnit.ToString();
                itemSearchControl.Disconnect();
            }
            catch
            {
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OPCDAItemSearchForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows-Designer: frmItemSearch

        /// <summary>
        /// Das Markup für die Steuerung itemSearchControl.
        /// </summary>
        private OPCDAItemSearchControl.OPCDAItemSearchControl itemSearchControl;

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.itemSearchControl = new OPCDAItemSearchControl.OPCDAItemSearchControl();
            this.SuspendLayout();
            // 
            // itemSearchControl
            // 
            this.itemSearchControl.ShowOkButton = true;
            this.itemSearchControl.ShowCancelButton = true;
            this.itemSearchControl.Dock = DockStyle.Fill;
            this.itemSearchControl.ShowItemFilter = true;
            this.itemSearchControl.ShowItemProperties = true;
            this.itemSearchControl.Location = new System.Drawing.Point(0, 0);
            this.itemSearchControl.Name = "itemSearchControl";
            this.itemSearchControl.Padding = new System.Windows.Forms.Padding(6);
            this.itemSearchControl.PreselectedItemName = null;
            this.itemSearchControl.SelectedItemPath = "";
            this.itemSearchControl.ServerUrl = null;
            this.itemSearchControl.ShowWriteableItems = false;
            this.itemSearchControl.Size = new System.Drawing.Size(543, 430);
            this.itemSearchControl.TabIndex = 0;
            // 
            // OPCDAItemSearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(543, 430);
            this.Controls.Add(this.itemSearchControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "OPCDAItemSearchForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Test-Form: OPCDA - Item - SearchControl";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(OPCDAItemSearchForm_FormClosing);
            this.Load += new System.EventHandler(OPCDAItemSearchForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
