/*
 * Shows a dialog for choosing an attribute (or, when a language array is passed, a language) to
 * add: the user picks from a predefined list or an online-service list, or types a name and data
 * type. The constructor stores the inputs and relabels the controls for language mode. The Load
 * handler fills the combos with only those entries not already in the existing list and checks the
 * starting radio button. The OK handler writes the public fields attributeName, attributeType and
 * representation, and keeps the dialog open by setting DialogResult to None when the name is empty
 * or already taken.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
namespace ManageDataBase
{
    public partial class AddAttributeDialog : Form
    {
        string AppName;
        List<string> existingAttributes;
        GalriVia.AdoDb.LanguageDef[] languages;

        /// <summary>
        /// existing_attributes is read later by AddItem and ButtonOK_Click. If it is null, every
        /// AddItem call throws inside its own try and adds nothing.
        /// </summary>
        public AddAttributeDialog(List<string> existing_attributes, bool show_predefined, GalriVia.AdoDb.LanguageDef[] dki_lngs, string app_name)
        {
            InitializeComponent();

            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp,
                        new System.ComponentModel.CancelEventHandler(Form_HelpButtonClicked));

            existingAttributes = existing_attributes;
            showPredefined = show_predefined;
            languages = dki_lngs;
            AppName = app_name;

            // A non-null language array switches the dialog to language mode. The same controls
            // are retitled, and the online-service row and the data-type row are hidden, since a
            // language gets no type.
            if (languages != null)
            {
                this.Text = "~ButtonAddLanguage";
                radioPredefined.Text = "~OptionPredefinedLanguage";
                radioUserDefined.Text = "~OptionUserDefinedLanguage";
                labelPredefinedName.Text = labelAttributeName.Text = "~LabelLanguage";
                radioOnlineService.Visible = false;
                comboBoxOnlineService.Visible = false;
                labelOnlineServiceName.Visible = false;
                comboBoxDataType.Visible = false;
                labelDataType.Visible = false;
            }

            // This runs after the relabeling, so the language-mode keys set above are what gets
            // translated. The title then has leading and trailing '.' characters trimmed.
            GalriVia.SharedResources.TranslateControls(this);
            this.Text = this.Text.Trim(".".ToCharArray());

            // When this check returns false, the online-service row is hidden in either mode. Load
            // uses the same check to decide whether the file-link data type is offered.
            if (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6))
            {
                radioOnlineService.Visible = labelOnlineServiceName.Visible = comboBoxOnlineService.Visible = false;
            }
        }

        /// <summary>
        /// Reads all three radio states instead of using sender, so it gives the same result
        /// whichever button fired it or when Load calls it directly. Each input is enabled only
        /// under its own radio, and the text box and data-type combo share the user-defined one.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            bool a = radioPredefined.Checked;
            bool b = radioOnlineService.Checked;
            bool c = radioUserDefined.Checked;

            comboBoxPredefined.Enabled = a;
            comboBoxOnlineService.Enabled = b;
            textBoxAttributeName.Enabled = c;
            comboBoxDataType.Enabled = c;
        }

        /// <summary>
        /// Combo entry that keeps the untranslated key in text, which ButtonOK_Click returns as the
        /// name. ToString shows only the translated key, plus the translated description in
        /// parentheses when one is set, for example the cable entries followed by their translated
        /// "~TabElectricCable".
        /// </summary>
        private class AttributeItem
        {
            public string text; public string description;
            public AttributeItem(string t, string d) { text = t; description = d; }
            public override string ToString()
            {
                string a = GalriVia.SharedResources.TransProg(text);
                if (!String.IsNullOrEmpty(description))
                {
                    a += " (" + GalriVia.SharedResources.TransProg(description) + ")";
                }
                return a;
            }
        }

        /// <summary>
        /// Skips any name already in existingAttributes, so the combos never offer a duplicate. An
        /// exception from the lookup is swallowed and the item is simply left out.
        /// </summary>
        private void AddItem(List<AttributeItem> items, string text, string descr)
        {
            try { if (!existingAttributes.Contains(text)) { items.Add(new AttributeItem(text, descr)); } }
            catch { }
        }
        private void AddItem(List<AttributeItem> items, string text) { AddItem(items, text, null); }

        /// <summary>
        /// Set by the constructor and cleared by Load when no predefined entry is left to offer.
        /// </summary>
        private bool showPredefined = true;
        /// <summary>
        /// Results read by the caller after the dialog closes; attributeName stays empty unless OK
        /// succeeds.
        /// </summary>
        public string attributeName = String.Empty;
        public Type attributeType = typeof(string);
        public string representation = ""; // representation prop:DataType

        /// <summary>
        /// The data-type combo gets three entries, or four when the check is true. The order
        /// matters because ButtonOK_Click maps SelectedIndex 1 to double, 2 to int, and 3 to a
        /// string with "uri" representation.
        /// </summary>
        private void AddAttributeDialog_Load(object sender, EventArgs e)
        {
            if (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6))
            {
                comboBoxDataType.Items.AddRange(new string[] { GalriVia.SharedResources.TransProg("~DataTypeString"),
                    GalriVia.SharedResources.TransProg("~DataTypeNumber"), GalriVia.SharedResources.TransProg("~DataTypeInteger") });
            }
            else
            {
                comboBoxDataType.Items.AddRange(new string[] { GalriVia.SharedResources.TransProg("~DataTypeString"),
                    GalriVia.SharedResources.TransProg("~DataTypeNumber"), GalriVia.SharedResources.TransProg("~DataTypeInteger"),
                    GalriVia.SharedResources.TransProg("~DataTypeFileLink") });
            }

            List<AttributeItem> predefinedItems = new List<AttributeItem>();
            List<AttributeItem> onlineServiceItems = new List<AttributeItem>();

            // add predefined attributes into combo, except for existing
            if (languages != null)
            {
                foreach (GalriVia.AdoDb.LanguageDef lng in languages)
                {
                    AddItem(predefinedItems, lng.name_id);
                }
            }
            else
            {
                AddItem(predefinedItems, GalriVia.FTConst.DKISupplier);
                AddItem(predefinedItems, GalriVia.FTConst.DKIPartNumber);
                AddItem(predefinedItems, GalriVia.FTConst.DKICustomPartNumber);
                AddItem(predefinedItems, GalriVia.FTConst.DKISymbolName);
                AddItem(predefinedItems, GalriVia.FTConst.DKIType);
                AddItem(predefinedItems, GalriVia.FTConst.DKIProductName);
                AddItem(predefinedItems, GalriVia.FTConst.DKIRemark);
                AddItem(predefinedItems, GalriVia.FTConst.DKIDescription);
                AddItem(predefinedItems, GalriVia.FTConst.DKIIdentCode1);
                AddItem(predefinedItems, GalriVia.FTConst.DKIIdentCode2);
                AddItem(predefinedItems, GalriVia.FTConst.DKIPackagingUnit);
                AddItem(predefinedItems, GalriVia.FTConst._f3fd1_);
                AddItem(predefinedItems, GalriVia.FTConst.DKIOther);
                AddItem(predefinedItems, GalriVia.FTConst.DKIUnit);
                AddItem(predefinedItems, GalriVia.FTConst.DKICableCrossSection, "~TabElectricCable");
                AddItem(predefinedItems, GalriVia.FTConst.DKICableLength, "~TabElectricCable");
                AddItem(predefinedItems, GalriVia.FTConst.DKICableType, "~TabElectricCable");
                AddItem(predefinedItems, GalriVia.FTConst.DKITubeCrossSection, "~TabFluidicTube");
                AddItem(predefinedItems, GalriVia.FTConst.DKITubeLength, "~TabFluidicTube");

                AddItem(onlineServiceItems, GalriVia.FTConst.DKIWebDocuments);
                AddItem(onlineServiceItems, GalriVia.FTConst.DKIWebDataSheet);
                AddItem(onlineServiceItems, GalriVia.FTConst.DKIWebAccessories);
                AddItem(onlineServiceItems, GalriVia.FTConst.DKIWebCAD);
                AddItem(onlineServiceItems, GalriVia.FTConst.DKIWebPartImagePhoto);
                AddItem(onlineServiceItems, GalriVia.FTConst.DKIWebPartImageSymbol);
                AddItem(onlineServiceItems, GalriVia.FTConst.DKIWebPartImageLineDraw);
                AddItem(onlineServiceItems, GalriVia.FTConst.DKIWebSpareParts);
            }

            // If every predefined name already exists, the list is empty. The predefined radio is
            // then disabled and user-defined is checked instead.
            if (predefinedItems.Count > 0)
            {
                comboBoxPredefined.Items.AddRange(predefinedItems.ToArray());
                comboBoxPredefined.SelectedIndex = 0;
            }
            else { showPredefined = false; }

            // The online-service combo may stay empty, so ButtonOK_Click checks its SelectedItem
            // for null.
            if (onlineServiceItems.Count > 0)
            {
                comboBoxOnlineService.Items.AddRange(onlineServiceItems.ToArray());
                comboBoxOnlineService.SelectedIndex = 0;
            }

            if (showPredefined) { radioPredefined.Checked = true; }
            else { radioUserDefined.Checked = true; radioPredefined.Enabled = false; }
            // Called explicitly because setting Checked to a value it already holds raises no
            // CheckedChanged, which would leave the enabled states unset.
            radioButton_CheckedChanged(sender, e);

            comboBoxDataType.SelectedIndex = 0; //+1.6.3: string data type selected by default
        }

        /// <summary>
        /// ButtonOK has DialogResult.OK from the designer, so the form closes after this handler
        /// unless it sets None.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so values from an earlier refused click do not carry over.
                representation = String.Empty;
                attributeName = String.Empty;

                if (radioPredefined.Checked)
                {
                    // Returns the stored key, not the translated text the combo shows.
                    attributeName = ((AttributeItem)comboBoxPredefined.SelectedItem).text;
                    attributeType = typeof(string);
                }
                else if (radioOnlineService.Checked)
                {
                    if (comboBoxOnlineService.SelectedItem != null) { attributeName = ((AttributeItem)comboBoxOnlineService.SelectedItem).text; }
                    attributeType = typeof(string);
                    representation = "uri";
                }
                else
                {
                    if (textBoxAttributeName.Text.Length > 0)
                    {
                        attributeName = textBoxAttributeName.Text;
                        // A typed name starting with "~DKI" is refused with a message, and the
                        // dialog stays open.
                        if (attributeName.StartsWith("~DKI"))
                        {
                            this.DialogResult = DialogResult.None;
                            MessageBox.Show(GalriVia.SharedResources.TransProg("~ErrorInvalidInput") + "\n" + attributeName, AppName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        // For example, SelectedIndex 2 gives typeof(int) with an empty
                        // representation, while index 0 or any unmatched index gives string.
                        if (comboBoxDataType.SelectedIndex == 1)
                        {
                            attributeType = typeof(double);
                        }
                        else if (comboBoxDataType.SelectedIndex == 2)
                        {
                            attributeType = typeof(int);
                        }
                        else if (comboBoxDataType.SelectedIndex == 3)
                        {
                            attributeType = typeof(string);
                            representation = "uri";
                        }
                        else
                        {
                            attributeType = typeof(string);
                        }
                    }
                }
                // An empty text box leaves attributeName as the String.Empty set at the start of
                // the click, so the click is refused here.
                if ((attributeName == null) || (attributeName.Length < 1) || existingAttributes.Contains(attributeName))
                {
                    // An empty or duplicate name keeps the dialog open without any message.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            catch { }
        }

        /// <summary>
        /// The help topic depends on the mode chosen in the constructor.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            if (languages != null) { GalriVia.SharedResources.OpenHelp(this, "dlg-translation-table-add-lang"); }
            else { GalriVia.SharedResources.OpenHelp(this, "dlg-product-db-add-attr"); }
        }

        /// <summary>
        /// Sends the title-bar help request to the same handler as the Help button, so both open
        /// the same topic.
        /// </summary>
        private void Form_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true; // cancel closing
            this.buttonHelp_Click(sender, new EventArgs());
        }
    }
}
