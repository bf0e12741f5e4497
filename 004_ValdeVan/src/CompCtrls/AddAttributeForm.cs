/*
 * A dialog for choosing the name and data type of a new attribute, or the name of a new language
 * when a language array is passed in. In language mode the constructor swaps the texts and hides
 * the web-link and data-type controls. The Load handler then fills the combo boxes with predefined
 * names missing from the existing keys and picks the starting option. ButtonOK_Click writes the
 * choice into the public _attr_ fields. It keeps the dialog open by resetting DialogResult when
 * the name is empty or already taken.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using GalriVia;
using System.Data.SqlTypes;
using static GalriVia.AdoDb;
using System.Drawing;

namespace CompCtrls
{
    public class AddAttributeForm : Form
    {
        /// <summary>
        /// Names already in use: predefined entries matching them are left out of the lists, and a
        /// chosen name found here is rejected on OK.
        /// </summary>
        List<string> _keys;
        /// <summary>
        /// Taken from the constructor, then cleared in Load when no predefined name is left, which
        /// forces the user-defined option.
        /// </summary>
        bool _show_predefined = true;
        /// <summary>
        /// A non-null value switches the form into language mode for its whole lifetime.
        /// </summary>
        DKILangAttrData[] _dki_langs;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Button _btnHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        Label labelN;
        Label labelDataType;
        public TextBox _txtUserDefined;
        public ComboBox _cbDataType;
        RadioButton _rbPredefined;
        RadioButton _rbUserDefined;
        Label labelP;
        public ComboBox _cbPredefined;
        Label labelF;
        public ComboBox _cbFileLink;
        RadioButton _rbFileLink;
        /// <summary>
        /// Result fields written by ButtonOK_Click; _attr_userformat is "uri" for web-link choices
        /// and empty otherwise.
        /// </summary>
        public string _attr_name = string.Empty;
        public Type _attr_datatype = typeof(string);
        public string _attr_userformat = "";

        public AddAttributeForm(List<string> keys, bool show_predefined, DKILangAttrData[] dki_lngs) 
        {
            InitializeComponent();
        	SharedResources.ReplaceHelpButton(this, _btnHelp, new CancelEventHandler(HelpButtonClicked));
            _keys = keys;
            _show_predefined = show_predefined;
            _dki_langs = dki_lngs;
            // Language mode retitles the form and options and hides the web-link and data-type
            // controls, so only a name is picked and the type stays string.
            if (_dki_langs != null)
            {
                Text = "~ButtonAddLanguage";
                _rbPredefined.Text = "~OptionPredefinedLanguage";
                _rbUserDefined.Text = "~OptionUserDefinedLanguage";
                labelP.Text = labelN.Text = "~LabelLanguage";
                _rbFileLink.Visible = false;
                _cbFileLink.Visible = false;
                labelF.Visible = false;
                _cbDataType.Visible = false;
                labelDataType.Visible = false;
            }
            // Runs after the language-mode texts are set, so those keys are translated too;
            // leading and trailing dots are then trimmed from the title.
            SharedResources.TranslateControls(this);
            Text = Text.Trim(".".ToCharArray());
        }

        /// <summary>
        /// Wired to CheckedChanged of the predefined and user-defined buttons only. Checking the
        /// web-link button unchecks one of those two, whose event then enables just the input of
        /// the checked option.
        /// </summary>
        private void UpdateEnabledStates(object sender, EventArgs e)
        {
            bool enPre = _rbPredefined.Checked;
            bool enLink = _rbFileLink.Checked;
            bool enUsr = _rbUserDefined.Checked;
            _cbPredefined.Enabled = enPre;
            _cbFileLink.Enabled = enLink;
            _txtUserDefined.Enabled = enUsr;
            _cbDataType.Enabled = enUsr;
        }

        /// <summary>
        /// List entry keeping the untranslated key in text for the result, while displaying its
        /// translation plus the translated description in parentheses if one is given.
        /// </summary>
        class AttributeItem
        {
            public string text;
            public string description;
            public AttributeItem(string t, string d)
            {
                text = t;
                description = d;
            }
            public override string ToString()
            {
                string ret = SharedResources.TransProg(text);
                if (!string.IsNullOrEmpty(description))
                {
                    ret += " (" + SharedResources.TransProg(description) + ")";
                }

                return ret;
            }
        }
        /// <summary>
        /// Names already in _keys are skipped, so the lists offer only attributes not yet present.
        /// </summary>
        private void AddItem(List<AttributeItem> items, string text, string descr)
        {
            if (!_keys.Contains(text))
            {
                items.Add(new AttributeItem(text, descr));
            }
        }
        private void AddItem(List<AttributeItem> items, string text)
        {
            AddItem(items, text, null);
        }
 
        private void AddAttributeForm_Load(object sender, EventArgs e)
        {
            // Item order matters: ButtonOK_Click maps index 1 to double, 2 to int, 3 to string
            // with "uri" format and any other index to string.
            _cbDataType.Items.AddRange(new object[] {
                SharedResources.TransProg("~DataTypeString"),
                SharedResources.TransProg("~DataTypeNumber"),
                SharedResources.TransProg("~DataTypeInteger"),
                SharedResources.TransProg("~DataTypeFileLink")
           });

            List<AttributeItem> plist = new List<AttributeItem>();
            List<AttributeItem> flist = new List<AttributeItem>();
            // Language mode offers each name from the passed array; otherwise fixed attribute
            // names go to plist and web-link names to flist, which stays empty in language mode.
            if (_dki_langs != null)
            {
                foreach (DKILangAttrData attr in _dki_langs)
                {
                    AddItem(plist, attr._attr_name);
                }

            }
            else
            {
                AddItem(plist, FTConst._cName);
                AddItem(plist, FTConst._cDefROARelease);
                AddItem(plist, FTConst._cDevFilePath);
                AddItem(plist, FTConst._cDbFilePath);
                AddItem(plist, FTConst._cOpcDAServUrl);
                AddItem(plist, FTConst._cOpcUATcpUrl);
                AddItem(plist, FTConst._cOpcUAHttpsUrl);
                AddItem(plist, FTConst._cDefPublishingCode);
                AddItem(plist, FTConst._cDefPublishingYear);
                AddItem(plist, FTConst._cDefDocumentStandard);
                AddItem(plist, FTConst._cCodeDownloadPath);
                AddItem(plist, FTConst._cMinTempEl, "~TabElectricCable");
                AddItem(plist, FTConst._cMaxTempEl, "~TabElectricCable");
                AddItem(plist, FTConst._cAmbientTempEl, "~TabElectricCable");
                AddItem(plist, FTConst._cMinTempTu, "~TabFluidicTube");
                AddItem(plist, FTConst._cMaxTempTu, "~TabFluidicTube");
                AddItem(flist, FTConst._cDocumentDownloadAddress);
                AddItem(flist, FTConst._cInformationWebSiteAddress);
                AddItem(flist, FTConst._cProvideRemoteAssistanceLink);
                AddItem(flist, FTConst._cCustomerServiceAddress);
                AddItem(flist, FTConst._cSystemWebSiteAddress);
                AddItem(flist, FTConst._cSelectorWebSiteAddress);
                AddItem(flist, FTConst._cDownloadBrowserName);
                AddItem(flist, FTConst._cDownloadBrowserPath );
            }
            // With nothing left to offer, the predefined option is disabled below so it cannot be
            // chosen with an empty list.
            if (plist.Count > 0)
            {
                _cbPredefined.Items.AddRange(plist.ToArray());
                _cbPredefined.SelectedIndex = 0;
            }
            else
                _show_predefined = false;
            if (flist.Count > 0)
            {
                _cbFileLink.Items.AddRange(flist.ToArray());
                _cbFileLink.SelectedIndex = 0;
            }
            if (_show_predefined)
            {
                _rbPredefined.Checked = true;
            }
            else
            {
                _rbUserDefined.Checked = true;
                _rbPredefined.Enabled = false;
            }
            // Called directly so the enabled states match the chosen option even when no
            // CheckedChanged event fired.
            UpdateEnabledStates(sender, e);
            _cbDataType.SelectedIndex = 0;
        }
        /// <summary>
        /// ButtonOK carries DialogResult.OK, so the form closes after this handler unless it resets
        /// DialogResult. E.g. user text "Length" with type index 1 gives typeof(double); if
        /// "Length" is already in _keys, the dialog stays open.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Cleared on every click so a "uri" from an earlier attempt does not carry over.
            _attr_userformat = string.Empty;
            if (_rbPredefined.Checked)
            {
                _attr_name = ((AttributeItem)_cbPredefined.SelectedItem).text;
                _attr_datatype = typeof(string);
            }
            else if (_rbFileLink.Checked)
            {
                // With an empty web-link list the name is left unchanged and judged by the check
                // below.
                if (_cbFileLink.SelectedItem != null)
                    _attr_name = ((AttributeItem)_cbFileLink.SelectedItem).text;
                _attr_datatype = typeof(string);
                _attr_userformat = "uri";
            }
            else if (_txtUserDefined.Text.Length > 0)
            {
                _attr_name = _txtUserDefined.Text;
                if (_cbDataType.SelectedIndex == 1)
                    _attr_datatype = typeof(double);
                else if (_cbDataType.SelectedIndex == 2)
                    _attr_datatype = typeof(int);
                else if (_cbDataType.SelectedIndex == 3)
                {
                    _attr_datatype = typeof(string);
                    _attr_userformat = "uri";
                }
                else
                    _attr_datatype = typeof(string);
            }
            // Setting None cancels the close without any message, so the user must supply a
            // non-empty name not yet in _keys.
            if (_attr_name == null || _attr_name.Length < 1 || _keys.Contains(_attr_name))
            {
                DialogResult = DialogResult.None;
            }
        }
        /// <summary>
        /// Language mode opens a different help topic.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            if (_dki_langs != null)
                SharedResources.OpenHelp(this, "dlg-translation-table-add-lang");
            else SharedResources.OpenHelp(this, "dlg-product-db-add-attr");
        }
        /// <summary>
        /// Sets Cancel to mark the event handled and opens the same help topic as the Help button.
        /// </summary>
        void HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new System.EventArgs());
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
        /// Texts starting with ~ are keys, translated when the constructor calls
        /// SharedResources.TranslateControls.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.labelN = new System.Windows.Forms.Label();
            this._txtUserDefined = new System.Windows.Forms.TextBox();
            this._cbDataType = new System.Windows.Forms.ComboBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this._rbPredefined = new System.Windows.Forms.RadioButton();
            this._rbUserDefined = new System.Windows.Forms.RadioButton();
            this.labelP = new System.Windows.Forms.Label();
            this._cbPredefined = new System.Windows.Forms.ComboBox();
            this.labelF = new System.Windows.Forms.Label();
            this._cbFileLink = new System.Windows.Forms.ComboBox();
            this._rbFileLink = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnHelp.Location = new System.Drawing.Point(279, 234);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 2;
            this._btnHelp.Text = "~ButtonHelp";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(198, 234);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(117, 234);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // labelN
            // 
            this.labelN.AutoSize = true;
            this.labelN.Location = new System.Drawing.Point(21, 160);
            this.labelN.Name = "labelN";
            this.labelN.Size = new System.Drawing.Size(107, 13);
            this.labelN.TabIndex = 10;
            this.labelN.Text = "~LabelAttributeName";
            // 
            // _txtUserDefined
            // 
            this._txtUserDefined.Location = new System.Drawing.Point(141, 157);
            this._txtUserDefined.MaxLength = 256;
            this._txtUserDefined.Name = "_txtUserDefined";
            this._txtUserDefined.Size = new System.Drawing.Size(214, 20);
            this._txtUserDefined.TabIndex = 11;
            // 
            // _cbDataType
            // 
            this._cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbDataType.FormattingEnabled = true;
            this._cbDataType.Location = new System.Drawing.Point(141, 183);
            this._cbDataType.Name = "_cbDataType";
            this._cbDataType.Size = new System.Drawing.Size(132, 21);
            this._cbDataType.TabIndex = 13;
            // 
            // labelDataType
            // 
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(21, 186);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(87, 13);
            this.labelDataType.TabIndex = 12;
            this.labelDataType.Text = "~LabelDataType";
            // 
            // _rbPredefined
            // 
            this._rbPredefined.AutoSize = true;
            this._rbPredefined.Location = new System.Drawing.Point(12, 12);
            this._rbPredefined.Name = "_rbPredefined";
            this._rbPredefined.Size = new System.Drawing.Size(153, 17);
            this._rbPredefined.TabIndex = 3;
            this._rbPredefined.TabStop = true;
            this._rbPredefined.Text = "~OptionPredefinedAttribute";
            this._rbPredefined.UseVisualStyleBackColor = true;
            this._rbPredefined.CheckedChanged += new System.EventHandler(this.UpdateEnabledStates);
            // 
            // _rbUserDefined
            // 
            this._rbUserDefined.AutoSize = true;
            this._rbUserDefined.Location = new System.Drawing.Point(12, 130);
            this._rbUserDefined.Name = "_rbUserDefined";
            this._rbUserDefined.Size = new System.Drawing.Size(161, 17);
            this._rbUserDefined.TabIndex = 9;
            this._rbUserDefined.TabStop = true;
            this._rbUserDefined.Text = "~OptionUserDefinedAttribute";
            this._rbUserDefined.UseVisualStyleBackColor = true;
            this._rbUserDefined.CheckedChanged += new System.EventHandler(this.UpdateEnabledStates);
            // 
            // labelP
            // 
            this.labelP.AutoSize = true;
            this.labelP.Location = new System.Drawing.Point(21, 39);
            this.labelP.Name = "labelP";
            this.labelP.Size = new System.Drawing.Size(107, 13);
            this.labelP.TabIndex = 4;
            this.labelP.Text = "~LabelAttributeName";
            // 
            // _cbPredefined
            // 
            this._cbPredefined.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbPredefined.FormattingEnabled = true;
            this._cbPredefined.Location = new System.Drawing.Point(141, 36);
            this._cbPredefined.Name = "_cbPredefined";
            this._cbPredefined.Size = new System.Drawing.Size(213, 21);
            this._cbPredefined.TabIndex = 5;
            // 
            // labelF
            // 
            this.labelF.AutoSize = true;
            this.labelF.Location = new System.Drawing.Point(21, 98);
            this.labelF.Name = "labelF";
            this.labelF.Size = new System.Drawing.Size(107, 13);
            this.labelF.TabIndex = 7;
            this.labelF.Text = "~LabelAttributeName";
            // 
            // _cbFileLink
            // 
            this._cbFileLink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbFileLink.FormattingEnabled = true;
            this._cbFileLink.Location = new System.Drawing.Point(141, 95);
            this._cbFileLink.Name = "_cbFileLink";
            this._cbFileLink.Size = new System.Drawing.Size(213, 21);
            this._cbFileLink.TabIndex = 8;
            // 
            // _rbFileLink
            // 
            this._rbFileLink.AutoSize = true;
            this._rbFileLink.Location = new System.Drawing.Point(12, 71);
            this._rbFileLink.Name = "_rbFileLink";
            this._rbFileLink.Size = new System.Drawing.Size(157, 17);
            this._rbFileLink.TabIndex = 6;
            this._rbFileLink.TabStop = true;
            this._rbFileLink.Text = "~OptionPredefinedWebLink";
            this._rbFileLink.UseVisualStyleBackColor = true;
            // 
            // AddAttributeForm
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(366, 269);
            this.Controls.Add(this.labelF);
            this.Controls.Add(this._cbFileLink);
            this.Controls.Add(this._rbFileLink);
            this.Controls.Add(this.labelP);
            this.Controls.Add(this._cbPredefined);
            this.Controls.Add(this._rbUserDefined);
            this.Controls.Add(this._rbPredefined);
            this.Controls.Add(this.labelDataType);
            this.Controls.Add(this._cbDataType);
            this.Controls.Add(this._txtUserDefined);
            this.Controls.Add(this.labelN);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddAttributeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleAddAttribute";
            this.Load += new System.EventHandler(this.AddAttributeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
