using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web.UI;
using System.Windows.Forms;
using DevExpress.Data.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Win;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using GalriVia;
using static GalriVia.FTComponent;
using GalriVia.FTFitting;
using GalriVia.FTPipe;
using GalriVia.FTValve;
using GalriVia.ListItems;
namespace FluidTools;

public partial class ProjectNodePropertiesDialog : System.Windows.Forms.Form
{
	/// <summary>
	/// Confirm handler of the properties dialog. It validates input and writes it to the circuit
	/// (when circ is set) or to the tree node (folder or project). Every rejection sets
	/// DialogResult to None so the form stays open. The outer try/catch swallows any exception, so
	/// a failure part way through leaves the values already written in place.
	/// </summary>
	private void _f92_(object sender, EventArgs e)
{
    try
    {
        // The designation format check runs first, before anything is written, and it switches to
        // the tab that holds the faulty format.
        if (!DesignationFormatControl.AreFormatsValid)
        {
            DialogResult = DialogResult.None;
            _f2a77_.SelectedTab = tabPagePageDesignation;
            System.Windows.Forms.MessageBox.Show(GalriVia.DesignationFormat.InvalidConventionMessage, "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            return;
        }
        // Duplicate descriptions are checked with two different lookups. A circuit is checked
        // through node._f4362_. A folder node is checked through its parent's _f4365_, passing
        // itself so that it is not counted as its own duplicate. An empty description is rejected
        // in both cases.
        if (node != null)
        {
            if (circ != null)
            {
                if (string.IsNullOrEmpty(textBoxDescription.Text) || (node != null && node._f4362_(textBoxDescription.Text, circ)))
                {
                    DialogResult = DialogResult.None;
                    System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageDescriptionExistsEnterNewDescription"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else if (node != null)
            {
                if (string.IsNullOrEmpty(textBoxDescription.Text) || (node.Parent != null && node.Parent._f4365_(textBoxDescription.Text, recursive: false, node)))
                {
                    DialogResult = DialogResult.None;
                    System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageDescriptionExistsEnterNewDescription"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }
        }
        // A string in the Tag replaces whatever the box shows. This runs after the duplicate
        // check, so the Tag value is never checked for duplicates.
        if (textBoxDescription.Tag is string)
        {
            textBoxDescription.Text = (string)textBoxDescription.Tag;
        }
        _f2ac4_._f665_();
        try
        {
            // First pass over the attribute grid, for validation only. It keeps the first value
            // seen for each name, so that a second row with the same name and a different value
            // asks the user. Rows with the same name and the same value pass silently. Any
            // exception here is swallowed and the save goes on.
            Dictionary<string, string> attributeValues = new Dictionary<string, string>();
            foreach (System.Windows.Forms.DataGridViewRow row in _f2a72_.Rows)
            {
                string attributeName = GetAttributeName(row);
                if (attributeName == null)
                {
                    continue;
                }
                // Cell 3 marks a row as inherited. Inherited rows are left out of the duplicate
                // check because they are not stored as the circuit's own attributes.
                if (row.Cells[3].Value != null && (bool)row.Cells[3].Value)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(attributeName))
                {
                    continue;
                }
                string attributeValue = ((row.Cells[1].Value == null) ? "" : row.Cells[1].Value.ToString());
                if (attributeValues.ContainsKey(attributeName) && attributeValues[attributeName] != attributeValue)
                {
                    if (System.Windows.Forms.MessageBox.Show(attributeName + Environment.NewLine + Environment.NewLine + GalriVia.SharedResources.TransProg("~QuestionAcceptDuplicatedAttributeName"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                    {
                        continue;
                    }
                    DialogResult = DialogResult.None;
                    return;
                }
                if (!attributeValues.ContainsKey(attributeName))
                {
                    attributeValues.Add(attributeName, attributeValue);
                }
            }
        }
        catch
        {
        }
        // pdata is taken from either the circuit or the node, and it is dereferenced after both
        // branches. It must therefore be set on every path that reaches the common code below.
        GalriVia.FrameData pdata = null;
        // circuitChanged starts out true, so when circ is set, SetChangedFlag is always called on
        // it. The later assignments to true cannot change the result.
        bool circuitChanged = true;
        bool treeChanged = false;
        if (circ != null)
        {
            // Paired with circ._f2f46_() at the end of the circuit block. An early return or an
            // exception between the two skips that closing call.
            circ._f2f44_(false);
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Encryption))
            {
                // Password handling runs only when the Encryption feature is enabled. The retype
                // dialog is shown only when the password is new or has changed. It loops until the
                // two entries match or the user cancels. Cancelling keeps the dialog open and
                // leaves the password as it was.
                if (checkBoxEnableEncryption.Checked)
                {
                    bool confirmed = false;
                    if (_f422_.Text.Length > 0)
                    {
                        if (circ.password == null || _f422_.Text != circ.password)
                        {
                            PasswordDialog retypeDialog = new PasswordDialog("~TitleRetypePassword", textBoxFileName.Text, textBoxDescription.Text);
                            _f2a77_.SelectedTab = tabPageEncryption;
                            while (retypeDialog.ShowDialog() == DialogResult.OK)
                            {
                                if (retypeDialog.password == _f422_.Text)
                                {
                                    circ.password = _f422_.Text;
                                    confirmed = true;
                                    break;
                                }
                            }
                            if (!confirmed)
                            {
                                DialogResult = DialogResult.None;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Checked encryption with an empty password: OK means "go back and enter
                        // one", so the dialog stays open. Cancel goes on without encryption, after
                        // a notice.
                        _f2a77_.SelectedTab = tabPageEncryption;
                        if (System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageEnterPassword"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == DialogResult.OK)
                        {
                            DialogResult = DialogResult.None;
                            return;
                        }
                        System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageFileNotEncrypted"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
                else if (_f2a77_.TabPages.Contains(tabPageEncryption))
                {
                    circ.password = null;
                }
            }
            try
            {
                if (textBoxFileName.Text != null && textBoxFileName.Text.Length > 0)
                {
                    // The file name comparison ignores case. Changing only the case of the name
                    // skips the existence and writability checks.
                    if (circ.file_name.ToLowerInvariant() != textBoxFileName.Text.ToLowerInvariant())
                    {
                        try
                        {
                            if (System.IO.File.Exists(textBoxFileName.Text))
                            {
                                if (System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~QuestionConfirmReplace"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) != DialogResult.Yes)
                                {
                                    DialogResult = DialogResult.None;
                                    return;
                                }
                            }
                            else
                            {
                                // Writability is probed by creating the target file and deleting
                                // it again. Any exception marks the path box red and keeps the
                                // dialog open. Exceptions from the outer try around the
                                // File.Exists check are swallowed.
                                try
                                {
                                    FileStream fileStream = System.IO.File.Create(textBoxFileName.Text);
                                    if (!fileStream.CanWrite)
                                    {
                                        System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageFailedToSaveFile"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                        DialogResult = DialogResult.None;
                                        return;
                                    }
                                    fileStream.Close();
                                    System.IO.File.Delete(textBoxFileName.Text);
                                }
                                catch
                                {
                                    textBoxFileName.ForeColor = System.Drawing.Color.Red;
                                    System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageInvalidFilePath"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    DialogResult = DialogResult.None;
                                    return;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    circ.file_name = textBoxFileName.Text;
                    // A path that does not exist yet and whose name contains "noname" is renamed
                    // from the second field plus the description. For example, "x" and "Pump" give
                    // a name built from "x_Pump". The typed path is restored if the generated name
                    // is empty or the file already exists.
                    if (!File.Exists(circ.file_name) && Path.GetFileNameWithoutExtension(circ.file_name).ToLower().Contains("noname"))
                    {
                        string generatedName = GalriVia.FTCircuit._f2df2_(textBoxPageNumber.Text + "_" + textBoxDescription.Text);
                        circ.file_name = Path.Combine(Path.GetDirectoryName(circ.file_name), generatedName);
                        if (File.Exists(circ.file_name) || string.IsNullOrEmpty(generatedName))
                        {
                            circ.file_name = textBoxFileName.Text;
                        }
                    }
                }
                else if (prj != null && prj._f1e63_)
                {
                    string archiveName = GalriVia.FTCircuit._f2df2_(textBoxPageNumber.Text + "_" + textBoxDescription.Text);
                    if (!string.IsNullOrEmpty(archiveName))
                    {
                        circ.file_name = GalriVia.FTCircuit._f2df2_(archiveName);
                    }
                }
            }
            catch
            {
            }
            // The identity is the description, or the file name when the description is empty. The
            // old identity is captured before the description changes, so that references can be
            // renamed from the old identity to the new one below.
            string oldIdentity = ((circ.description != null && circ.description.Length > 0) ? circ.description : circ.file_name);
            circ.description = textBoxDescription.Text;
            // An empty description is stored as null, not as an empty string.
            if (circ.description.Length < 1)
            {
                circ.description = null;
            }
            circ._f2e30_ = textBoxPageNumber.Text;
            pdata = circ.drawing_frame;
            List<GalriVia.FTComponent.ComponentAttribute> oldAttributes = null;
            if (circ.UserAttributes == null)
            {
                circ.UserAttributes = new List<GalriVia.FTComponent.ComponentAttribute>(_f2a72_.Rows.Count);
            }
            else
            {
                // The old list is copied before Clear. The copy is used to carry over IDs, to
                // restore inherited entries and to detect changes.
                oldAttributes = new List<GalriVia.FTComponent.ComponentAttribute>(circ.UserAttributes);
                circ.UserAttributes.Clear();
            }
            Hashtable renamedAttributes = new Hashtable();
            Dictionary<string, bool> inheritedNames = new Dictionary<string, bool>();
            foreach (System.Windows.Forms.DataGridViewRow row2 in _f2a72_.Rows)
            {
                string attributeName = GetAttributeName(row2);
                if (string.IsNullOrEmpty(attributeName))
                {
                    continue;
                }
                // Inherited rows are not stored as new entries. Their names are remembered so that
                // the matching old entries can be re-added later, flagged as inherited.
                if (row2.Cells[3].Value != null && (bool)row2.Cells[3].Value)
                {
                    inheritedNames[attributeName] = true;
                    continue;
                }
                // A name that already resolves on the circuit is skipped. This guards against
                // duplicate grid rows: only the first row with a given name is stored.
                if (circ.GetAttributeValue(attributeName) != null)
                {
                    continue;
                }
                GalriVia.FTComponent.ComponentAttribute oldAttribute = (GalriVia.FTComponent.ComponentAttribute)row2.Tag;
                // A row whose Tag holds an old attribute under a different name counts as a
                // rename. Only the first rename of an old name is recorded.
                if (oldAttribute != null && oldAttribute.name != attributeName && !renamedAttributes.ContainsKey(oldAttribute.name))
                {
                    renamedAttributes.Add(oldAttribute.name, attributeName);
                }
                string attributeValue = ((row2.Cells[1].Value == null) ? "" : row2.Cells[1].Value.ToString());
                // A string Tag on the value cell takes priority over the displayed value.
                if (row2.Cells[1].Tag != null && row2.Cells[1].Tag is string)
                {
                    attributeValue = (string)row2.Cells[1].Tag;
                }
                string attributeExtra = ((row2.Cells[4].Value == null) ? "" : row2.Cells[4].Value.ToString());
                GalriVia.FTComponent.ComponentAttribute newAttribute = new GalriVia.FTComponent.ComponentAttribute(attributeName, attributeValue, attributeExtra);
                // An attribute that already existed keeps its ID. Only a change of value marks the
                // tree as changed. New attributes always mark it.
                if (oldAttribute != null && oldAttributes != null && oldAttributes.Contains(oldAttribute))
                {
                    newAttribute.ID = oldAttribute.ID;
                    if (oldAttribute.value != newAttribute.value)
                    {
                        treeChanged = true;
                    }
                }
                else
                {
                    treeChanged = true;
                }
                circ.UserAttributes.Add(newAttribute);
            }
            _f263e_ = circ._f22fb_;
            _f29e7_ = circ._f22fc_;
            _f29e8_ = circ._f22fd_;
            // The unlink box clears all three database links. Otherwise each combo overrides its
            // own link only when it holds an item of the expected type. The third link is cleared
            // whenever its combo has no string selected.
            if (checkBoxInheritFromCircuit.Checked)
            {
                _f263e_ = null;
                _f29e7_ = null;
                _f29e8_ = null;
            }
            else
            {
                if (_f2673_.SelectedItem != null && _f2673_.SelectedItem is GalriVia.AdoDb.LanguageDef)
                {
                    GalriVia.AdoDb.LanguageDef selectedItem = (GalriVia.AdoDb.LanguageDef)_f2673_.SelectedItem;
                    _f263e_ = selectedItem.ident;
                }
                if (comboBoxTranslationDatabase.SelectedItem != null && comboBoxTranslationDatabase.SelectedItem is GalriVia.AdoDb.LanguageDef)
                {
                    GalriVia.AdoDb.LanguageDef selectedItem2 = (GalriVia.AdoDb.LanguageDef)comboBoxTranslationDatabase.SelectedItem;
                    _f29e7_ = selectedItem2.name_id;
                }
                if (_f2537_.SelectedItem != null && _f2537_.SelectedItem is string)
                {
                    string selectedText = (string)_f2537_.SelectedItem;
                    _f29e8_ = selectedText;
                }
                else
                {
                    _f29e8_ = null;
                }
            }
            string identity = ((circ.description != null && circ.description.Length > 0) ? circ.description : circ.file_name);
            FTTreeNode pnode = ((node != null) ? node.Root : null);
            string nodePath = ((pnode != null) ? pnode._f4359_(node) : null);
            // References to the circuit are renamed when its identity changes. Inside a tree, they
            // are renamed through the dotted path "nodePath.identity". Standalone, they are
            // renamed within the circuit's own components.
            if (oldIdentity != identity)
            {
                if (nodePath != null)
                {
                    if (pnode._f2f50_(nodePath + "." + oldIdentity, nodePath + "." + identity))
                    {
                        treeChanged = true;
                    }
                }
                else if (GalriVia.FTCircuit._f2f50_(circ.Components, oldIdentity, identity))
                {
                    circuitChanged = true;
                }
            }
            // Old attributes whose rows are now marked inherited are added back as the same
            // objects. If they were not inherited before, they are flagged inherited and the tree
            // is marked changed.
            if (oldAttributes != null)
            {
                foreach (GalriVia.FTComponent.ComponentAttribute item in oldAttributes)
                {
                    if (inheritedNames.ContainsKey(item.name) && !circ.HasAttribute(item.name))
                    {
                        if (!item.inherited)
                        {
                            item.inherited = true;
                            treeChanged = true;
                        }
                        circ.UserAttributes.Add(item);
                    }
                }
            }
            // Dotted attribute references, in the form "path.name.attr", are renamed after the
            // identity rename, using the new identity.
            foreach (string key in renamedAttributes.Keys)
            {
                string newName = (string)renamedAttributes[key];
                if (nodePath != null)
                {
                    if (pnode._f2f50_(nodePath + "." + identity + "." + key, nodePath + "." + identity + "." + newName))
                    {
                        treeChanged = true;
                    }
                }
                else if (GalriVia.FTCircuit._f2f50_(circ.Components, identity + "." + key, identity + "." + newName))
                {
                    circuitChanged = true;
                }
            }
            // Divider settings. Index 1 of a mode combo selects upper-case letters, index 2
            // lower-case, and anything else selects numbers.
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.PageDivider))
            {
                _f25ff_ = (int)_f2611_.Value;
                _f2600_ = GalriVia.PageDivisionData.DividerCountMode.Number;
                if (comboBoxRowNumbering.SelectedIndex == 1)
                {
                    _f2600_ = GalriVia.PageDivisionData.DividerCountMode.LetterUpper;
                }
                else if (comboBoxRowNumbering.SelectedIndex == 2)
                {
                    _f2600_ = GalriVia.PageDivisionData.DividerCountMode.LetterLower;
                }
                Divider1Text = textBoxFirstRow.Text;
                Divider1Visible = checkBoxRowsDescending.Checked;
                _f2602_ = (int)_f2610_.Value;
                _f2603_ = GalriVia.PageDivisionData.DividerCountMode.Number;
                if (comboBoxColumnNumbering.SelectedIndex == 1)
                {
                    _f2603_ = GalriVia.PageDivisionData.DividerCountMode.LetterUpper;
                }
                else if (comboBoxColumnNumbering.SelectedIndex == 2)
                {
                    _f2603_ = GalriVia.PageDivisionData.DividerCountMode.LetterLower;
                }
                Divider2Text = textBoxFirstColumn.Text;
                Divider2Visible = checkBoxColumnsDescending.Checked;
                _f2a37_ = circ._f2edb_._f2a37_ = checkBoxSkipLettersIandO.Checked;
                if (radioButtonAdoptFromDrawingFrame.Checked)
                {
                    circ._f2edb_.divisionMode = GalriVia.PageDivisionData.DivisionMode._ecf_;
                }
                else if (radioButtonAdoptFromCurrentPaths.Checked)
                {
                    circ._f2edb_.divisionMode = GalriVia.PageDivisionData.DivisionMode._ed0_;
                }
                else
                {
                    circ._f2edb_.divisionMode = GalriVia.PageDivisionData.DivisionMode.Manual;
                }
                // The divider positions are rebuilt only when forced by TextPagesChanged or when the count
                // differs from the existing label count. This keeps positions the user set by
                // hand. Count n produces n+1 positions. The page dimension used depends on
                // landscape, with the dimensions swapped between the two axes.
                if (TextPagesChanged || _f25ff_ != circ._f2edb_.vDesc.Length)
                {
                    circ._f2edb_.vScale = GalriVia.PageDivisionData.MakeScale(_f25ff_ + 1, circ._f26b1_.landscape ? circ._f26b1_.WidthPx : circ._f26b1_.HeightPx);
                }
                // Labels are regenerated every time, after the length comparison above, because
                // that comparison reads the old label array.
                circ._f2edb_.vDesc = GalriVia.PageDivisionData.MakeEnumStrings(_f25ff_, Divider1Text, _f2600_, Divider1Visible, _f2a37_);
                if (TextPagesChanged || _f2602_ != circ._f2edb_.hDesc.Length)
                {
                    circ._f2edb_.hScale = GalriVia.PageDivisionData.MakeScale(_f2602_ + 1, circ._f26b1_.landscape ? circ._f26b1_.HeightPx : circ._f26b1_.WidthPx);
                }
                circ._f2edb_.hDesc = GalriVia.PageDivisionData.MakeEnumStrings(_f2602_, Divider2Text, _f2603_, Divider2Visible, _f2a37_);
            }
            _f24f1_(circ.DrawingLayers);
            circ._f2ee7_ = _f2abb_.Checked;
            circ._f2ee6_ = ((GalriVia.FTCircuit._f2ee5_)(checkBoxViewDisplayLineJump.Checked ? 1 : 0));
            circ._f2dd0_ = _f2ad8_.Checked;
            // _f2dd1_ is written only when _f2dd0_ is off. Otherwise it keeps its previous value.
            if (!circ._f2dd0_)
            {
                circ._f2dd1_ = checkBoxVerboseVariable.Checked;
            }
            circ._f2dda_ = _f2abd_.Checked;
            try
            {
                circ._f2dd9_ = _f2ac0_.GetAutoAttribList();
            }
            catch
            {
            }
        }
        else
        {
            // A folder node with an empty name falls back to the project's file name without its
            // extension. When no project is set, that dereference throws and the outer catch ends
            // the save.
            string oldText = ((node.text != null && node.text.Length > 0) ? node.text : "");
            node.text = textBoxDescription.Text;
            if (node.text.Length < 1)
            {
                node.text = Path.GetFileNameWithoutExtension(prj.file_name);
            }
            // Renaming the project root node clears _f4379_ on the project.
            if (prj != null && prj.circuit_tree == node && oldText != node.text)
            {
                prj._f4379_ = false;
            }
            pdata = node.drawing_frame;
            List<GalriVia.FTComponent.ComponentAttribute> oldAttributes2 = null;
            if (node.UserAttributes == null)
            {
                node.UserAttributes = new List<GalriVia.FTComponent.ComponentAttribute>(_f2a72_.Rows.Count);
            }
            else
            {
                oldAttributes2 = new List<GalriVia.FTComponent.ComponentAttribute>(node.UserAttributes);
                node.UserAttributes.Clear();
            }
            Hashtable renamedAttributes2 = new Hashtable();
            Dictionary<string, bool> inheritedNames2 = new Dictionary<string, bool>();
            foreach (System.Windows.Forms.DataGridViewRow row3 in _f2a72_.Rows)
            {
                string attributeName = GetAttributeName(row3);
                if (string.IsNullOrEmpty(attributeName))
                {
                    continue;
                }
                if (row3.Cells[3].Value != null && (bool)row3.Cells[3].Value)
                {
                    inheritedNames2[attributeName] = true;
                    continue;
                }
                if (node.GetAttributeValue(attributeName) != null)
                {
                    continue;
                }
                GalriVia.FTComponent.ComponentAttribute oldAttribute = (GalriVia.FTComponent.ComponentAttribute)row3.Tag;
                if (oldAttribute != null && oldAttribute.name != attributeName && !renamedAttributes2.ContainsKey(oldAttribute.name))
                {
                    renamedAttributes2.Add(oldAttribute.name, attributeName);
                }
                string attributeValue = ((row3.Cells[1].Value == null) ? "" : row3.Cells[1].Value.ToString());
                if (row3.Cells[1].Tag != null && row3.Cells[1].Tag is string)
                {
                    attributeValue = (string)row3.Cells[1].Tag;
                }
                string attributeExtra = ((row3.Cells[4].Value == null) ? "" : row3.Cells[4].Value.ToString());
                GalriVia.FTComponent.ComponentAttribute newAttribute = new GalriVia.FTComponent.ComponentAttribute(attributeName, attributeValue, attributeExtra);
                if (oldAttribute != null && oldAttributes2 != null && oldAttributes2.Contains(oldAttribute))
                {
                    newAttribute.ID = oldAttribute.ID;
                    if (oldAttribute.value != newAttribute.value)
                    {
                        treeChanged = true;
                    }
                }
                else
                {
                    treeChanged = true;
                }
                node.UserAttributes.Add(newAttribute);
            }
            _f263e_ = node._f22fb_;
            _f29e7_ = node._f22fc_;
            _f29e8_ = node._f22fd_;
            if (checkBoxInheritFromCircuit.Checked)
            {
                _f263e_ = null;
                _f29e7_ = null;
                _f29e8_ = null;
            }
            else
            {
                if (_f2673_.SelectedItem != null && _f2673_.SelectedItem is GalriVia.AdoDb.LanguageDef)
                {
                    GalriVia.AdoDb.LanguageDef selectedItem3 = (GalriVia.AdoDb.LanguageDef)_f2673_.SelectedItem;
                    _f263e_ = selectedItem3.ident;
                }
                if (comboBoxTranslationDatabase.SelectedItem != null && comboBoxTranslationDatabase.SelectedItem is GalriVia.AdoDb.LanguageDef)
                {
                    GalriVia.AdoDb.LanguageDef selectedItem4 = (GalriVia.AdoDb.LanguageDef)comboBoxTranslationDatabase.SelectedItem;
                    _f29e7_ = selectedItem4.name_id;
                }
                if (_f2537_.SelectedItem != null && _f2537_.SelectedItem is string)
                {
                    string selectedText2 = (string)_f2537_.SelectedItem;
                    _f29e8_ = selectedText2;
                }
                else
                {
                    _f29e8_ = null;
                }
            }
            string newText = ((node.text != null && node.text.Length > 0) ? node.text : "");
            FTTreeNode pnode2 = node.Root;
            if (pnode2 != null)
            {
                string parentPath = ((node.Parent != null) ? pnode2._f4359_(node.Parent) : null);
                // Tree references are renamed via "parentPath.oldText" to "parentPath.newText". A
                // root node has no parent path and uses the bare names.
                if (oldText != newText && ((parentPath != null && pnode2._f2f50_(parentPath + "." + oldText, parentPath + "." + newText)) || (parentPath == null && pnode2._f2f50_(oldText, newText))))
                {
                    treeChanged = true;
                }
                if (node.Parent == null)
                {
                    prj._f4381_ = checkBoxAllowMultiAttributeTextLines.Checked;
                    // The character from _f2aca_ is taken only when exactly one character is
                    // entered. Any other length keeps the previous character.
                    if (_f2aca_.Text != null && _f2aca_.Text.Length == 1)
                    {
                        prj._f4380_ = _f2aca_.Text[0];
                    }
                }
                if (oldAttributes2 != null)
                {
                    foreach (GalriVia.FTComponent.ComponentAttribute item2 in oldAttributes2)
                    {
                        if (inheritedNames2.ContainsKey(item2.name) && !node.HasAttribute(item2.name))
                        {
                            if (!item2.inherited)
                            {
                                item2.inherited = true;
                                treeChanged = true;
                            }
                            node.UserAttributes.Add(item2);
                        }
                    }
                }
                foreach (string key2 in renamedAttributes2.Keys)
                {
                    string newName2 = (string)renamedAttributes2[key2];
                    if ((parentPath != null && pnode2._f2f50_(parentPath + "." + node.text + "." + key2, parentPath + "." + node.text + "." + newName2)) || (parentPath == null && pnode2._f2f50_(node.text + "." + key2, node.text + "." + newName2)))
                    {
                        treeChanged = true;
                    }
                }
            }
            if (prj != null && node == prj.circuit_tree)
            {
                // Archiving is refused, and the box unchecked, when _f43a2_ reports a problem.
                // Archiving and unarchiving run only when the state actually changes.
                if (checkBoxDoSaveProjectAsSingleFile.Checked && prj._f43a2_())
                {
                    checkBoxDoSaveProjectAsSingleFile.Checked = false;
                    System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageWarningUnableToArchiveProject"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                if (checkBoxDoSaveProjectAsSingleFile.Checked)
                {
                    if (!prj._f1e63_)
                    {
                        _f23f_.SaveProjectAndRemoveCircuitFiles(prj);
                    }
                }
                else if (prj._f1e63_)
                {
                    _f23f_.SaveCircuits(prj, false, false);
                }
            }
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Encryption))
            {
                if (checkBoxEnableEncryption.Checked)
                {
                    bool confirmed2 = false;
                    if (_f422_.Text.Length > 0)
                    {
                        if (node.password == null || _f422_.Text != node.password)
                        {
                            PasswordDialog retypeDialog2 = new PasswordDialog("~TitleRetypePassword", textBoxFileName.Text, textBoxDescription.Text);
                            _f2a77_.SelectedTab = tabPageEncryption;
                            while (retypeDialog2.ShowDialog() == DialogResult.OK)
                            {
                                if (retypeDialog2.password == _f422_.Text)
                                {
                                    node.password = _f422_.Text;
                                    confirmed2 = true;
                                    break;
                                }
                            }
                            if (!confirmed2)
                            {
                                DialogResult = DialogResult.None;
                                return;
                            }
                        }
                    }
                    else
                    {
                        _f2a77_.SelectedTab = tabPageEncryption;
                        if (System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageEnterPassword"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == DialogResult.OK)
                        {
                            DialogResult = DialogResult.None;
                            return;
                        }
                        System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageFileNotEncrypted"), "FluidDraw Professional", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
                else if (_f2a77_.TabPages.Contains(tabPageEncryption))
                {
                    node.password = null;
                }
            }
            _f24f1_(node.DrawingLayers);
            node._f2ee7_ = _f2abb_.Checked;
            node._f2ee6_ = ((GalriVia.FTCircuit._f2ee5_)(checkBoxViewDisplayLineJump.Checked ? 1 : 0));
            node._f2dd0_ = _f2ad8_.Checked;
            if (!node._f2dd0_)
            {
                node._f2dd1_ = checkBoxVerboseVariable.Checked;
            }
            node._f2dda_ = _f2abd_.Checked;
            try
            {
                node._f2dd9_ = _f2ac0_.GetAutoAttribList();
            }
            catch
            {
            }
        }
        // Shared settings for both branches, written after either branch has set pdata.
        pdata.file_name = textBoxDrawingFrameFile.Text;
        if (_f2a75_.Checked)
        {
            pdata.inherit = true;
        }
        else
        {
            pdata.inherit = false;
        }
        // The node's owner is dereferenced without a null check when treeChanged is set.
        if ((circuitChanged || treeChanged) && circ != null)
        {
            circ.SetChangedFlag();
        }
        if (treeChanged && node != null)
        {
            node.Root.SetChangedFlag();
        }
        if (circ != null)
        {
            if (radioButtonStandardSize.Checked)
            {
                // Fixed paper sizes are width by height. Indexes 0 to 5 are given in millimetres,
                // from 148x210 up to 841x1189. Indexes 6 to 11 are given in inches, from 8.5x11 up
                // to 34x44.
                if (_f1892_.SelectedIndex == 0)
                {
                    circ._f26b1_._f1da9_ = 148.0;
                    circ._f26b1_._f34b3_ = 210.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_mm;
                }
                else if (_f1892_.SelectedIndex == 1)
                {
                    circ._f26b1_._f1da9_ = 210.0;
                    circ._f26b1_._f34b3_ = 297.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_mm;
                }
                else if (_f1892_.SelectedIndex == 2)
                {
                    circ._f26b1_._f1da9_ = 297.0;
                    circ._f26b1_._f34b3_ = 420.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_mm;
                }
                else if (_f1892_.SelectedIndex == 3)
                {
                    circ._f26b1_._f1da9_ = 420.0;
                    circ._f26b1_._f34b3_ = 594.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_mm;
                }
                else if (_f1892_.SelectedIndex == 4)
                {
                    circ._f26b1_._f1da9_ = 594.0;
                    circ._f26b1_._f34b3_ = 841.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_mm;
                }
                else if (_f1892_.SelectedIndex == 5)
                {
                    circ._f26b1_._f1da9_ = 841.0;
                    circ._f26b1_._f34b3_ = 1189.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_mm;
                }
                else if (_f1892_.SelectedIndex == 6)
                {
                    circ._f26b1_._f1da9_ = 8.5;
                    circ._f26b1_._f34b3_ = 11.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_in;
                }
                else if (_f1892_.SelectedIndex == 7)
                {
                    circ._f26b1_._f1da9_ = 8.5;
                    circ._f26b1_._f34b3_ = 14.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_in;
                }
                else if (_f1892_.SelectedIndex == 8)
                {
                    circ._f26b1_._f1da9_ = 11.0;
                    circ._f26b1_._f34b3_ = 17.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_in;
                }
                else if (_f1892_.SelectedIndex == 9)
                {
                    circ._f26b1_._f1da9_ = 17.0;
                    circ._f26b1_._f34b3_ = 22.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_in;
                }
                else if (_f1892_.SelectedIndex == 10)
                {
                    circ._f26b1_._f1da9_ = 22.0;
                    circ._f26b1_._f34b3_ = 34.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_in;
                }
                else if (_f1892_.SelectedIndex == 11)
                {
                    circ._f26b1_._f1da9_ = 34.0;
                    circ._f26b1_._f34b3_ = 44.0;
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_in;
                }
            }
            else
            {
                // Custom sizes accept either a comma or a point as the decimal mark. Text that
                // fails to parse leaves the old value untouched.
                string sizeText = _f1890_.Text;
                sizeText = sizeText.Replace(",", ".");
                try
                {
                    circ._f26b1_._f1da9_ = double.Parse(sizeText, _f138_);
                }
                catch
                {
                }
                sizeText = _f188f_.Text;
                sizeText = sizeText.Replace(",", ".");
                try
                {
                    circ._f26b1_._f34b3_ = double.Parse(sizeText, _f138_);
                }
                catch
                {
                }
                if (_f3a1_.SelectedIndex == 0)
                {
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_mm;
                }
                else if (_f3a1_.SelectedIndex == 1)
                {
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_cm;
                }
                else if (_f3a1_.SelectedIndex == 2)
                {
                    circ._f26b1_.unit = GalriVia.FTUnitLength.Unit_in;
                }
            }
            circ._f26b1_.landscape = radioButtonPaperOrientationLandscape.Checked;
            circ._f26b1_.foldingMarks = checkBoxAdoptFromDrawingFrame.Checked;
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.BasicUnitLength))
            {
                // The scale defaults to 1.0 and is kept at that value for the first option without
                // inches. The preset factors are 4/3 and 5/3 in millimetres. In inches they are
                // those factors times 1.016, for example 1.3333 × 1.016 = 1.35467.
                double scale = 1.0;
                if (_f2aa1_.Checked)
                {
                    circ._f2eeb_ = true;
                    scale = circ._f2efe_(prj);
                }
                else
                {
                    circ._f2eeb_ = false;
                    if (_f2a85_.Checked)
                    {
                        if (GalriVia.SharedResources._f346e_)
                        {
                            circ._f2eea_ = GalriVia.FTUnitLength.Unit_in;
                            scale = 1.016;
                        }
                        else
                        {
                            circ._f2eea_ = GalriVia.FTUnitLength.Unit_mm;
                        }
                    }
                    else if (_f2a87_.Checked)
                    {
                        if (GalriVia.SharedResources._f346e_)
                        {
                            circ._f2eea_ = GalriVia.FTUnitLength.Unit_in;
                            scale = 1.3546666666666667;
                        }
                        else
                        {
                            circ._f2eea_ = GalriVia.FTUnitLength.Unit_mm;
                            scale = 1.3333333333333333;
                        }
                    }
                    else if (_f2a88_.Checked)
                    {
                        if (GalriVia.SharedResources._f346e_)
                        {
                            circ._f2eea_ = GalriVia.FTUnitLength.Unit_in;
                            scale = 1.6933333333333331;
                        }
                        else
                        {
                            circ._f2eea_ = GalriVia.FTUnitLength.Unit_mm;
                            scale = 1.6666666666666665;
                        }
                    }
                    else if (_f2a86_.Checked)
                    {
                        try
                        {
                            if (_f2a83_.SelectedIndex == 0)
                            {
                                circ._f2eea_ = GalriVia.FTUnitLength.Unit_mm;
                            }
                            else if (_f2a83_.SelectedIndex == 1)
                            {
                                circ._f2eea_ = GalriVia.FTUnitLength.Unit_cm;
                            }
                            else if (_f2a83_.SelectedIndex == 2)
                            {
                                circ._f2eea_ = GalriVia.FTUnitLength.Unit_in;
                            }
                            // A custom scale is the entered length converted by UnitLengthToMM for the
                            // chosen unit, divided by 1.5. For example, a converted value of 3
                            // gives a scale of 2. Any parse failure keeps the current scale.
                            scale = GalriVia.FTConvert.UnitLengthToMM(double.Parse(_f2a84_.Text.Replace(",", "."), _f138_), circ._f2eea_) / 1.5;
                        }
                        catch
                        {
                            scale = circ.basic_unit;
                        }
                    }
                }
                // With checkBoxRecalculateObjectDimensions checked, the scale is applied through ChangeBasicUnit. Otherwise it is only
                // stored.
                if (checkBoxRecalculateObjectDimensions.Checked)
                {
                    circ.ChangeBasicUnit(scale, false);
                }
                else
                {
                    circ.basic_unit = scale;
                }
            }
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DetailedDesignation))
            {
                circ.designation_format.fluidic = DesignationFormatControl.GetFluidicFormat();
                circ.designation_format.electric = DesignationFormatControl.GetElectricFormat();
                circ.designation_format.general = DesignationFormatControl.GetUserDefinedFormat();
                circ.designation_format.inherit = _f2a8a_.Checked;
                circ.designation_format._f404_ = DesignationFormatControl.FluidicsAutomatic;
                circ.designation_format._f405_ = DesignationFormatControl.ElectricAutomatic;
                circ.designation_format._f1b45_ = DesignationFormatControl.UserDefinedAutomatic;
                circ.designation_format._f1b46_ = DesignationFormatControl.FreeInputAutomatic;
                circ.designation_format._f25d4_ = DesignationFormatControl.NumberBeforeComponent;
                // Each override text is stored as null when its box is checked, meaning no
                // override.
                circ._f1292_ = (_f2a8d_.Checked ? null : _fa04_.Text);
                circ._f1294_ = (_f2a8c_.Checked ? null : _fa02_.Text);
                circ._f1293_ = (_f2a8b_.Checked ? null : _fa03_.Text);
            }
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.CrossReferences))
            {
                circ._f22f9_ = _f2a93_.BuildFormat();
                circ._f2585_ = _f2a93_._f4dea_();
                circ._f2dcf_ = _f2a92_.Checked;
            }
            circ._f2f46_();
        }
        else if (node != null)
        {
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DetailedDesignation))
            {
                node.designation_format.fluidic = DesignationFormatControl.GetFluidicFormat();
                node.designation_format.electric = DesignationFormatControl.GetElectricFormat();
                node.designation_format.general = DesignationFormatControl.GetUserDefinedFormat();
                node.designation_format.inherit = _f2a8a_.Checked;
                node.designation_format._f404_ = DesignationFormatControl.FluidicsAutomatic;
                node.designation_format._f405_ = DesignationFormatControl.ElectricAutomatic;
                node.designation_format._f1b45_ = DesignationFormatControl.UserDefinedAutomatic;
                node.designation_format._f1b46_ = DesignationFormatControl.FreeInputAutomatic;
                node.designation_format._f25d4_ = DesignationFormatControl.NumberBeforeComponent;
                node._f1292_ = (_f2a8d_.Checked ? null : _fa04_.Text);
                node._f1294_ = (_f2a8c_.Checked ? null : _fa02_.Text);
                node._f1293_ = (_f2a8b_.Checked ? null : _fa03_.Text);
            }
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.BasicUnitLength))
            {
                double scale2 = 1.0;
                if (_f2aa1_.Checked)
                {
                    node._f2eeb_ = true;
                    scale2 = node._f434c_();
                }
                else
                {
                    node._f2eeb_ = false;
                    if (_f2a85_.Checked)
                    {
                        if (GalriVia.SharedResources._f346e_)
                        {
                            node._f2eea_ = GalriVia.FTUnitLength.Unit_in;
                            scale2 = 1.016;
                        }
                        else
                        {
                            node._f2eea_ = GalriVia.FTUnitLength.Unit_mm;
                        }
                    }
                    else if (_f2a87_.Checked)
                    {
                        if (GalriVia.SharedResources._f346e_)
                        {
                            node._f2eea_ = GalriVia.FTUnitLength.Unit_in;
                            scale2 = 1.3546666666666667;
                        }
                        else
                        {
                            node._f2eea_ = GalriVia.FTUnitLength.Unit_mm;
                            scale2 = 1.3333333333333333;
                        }
                    }
                    else if (_f2a88_.Checked)
                    {
                        if (GalriVia.SharedResources._f346e_)
                        {
                            node._f2eea_ = GalriVia.FTUnitLength.Unit_in;
                            scale2 = 1.6933333333333331;
                        }
                        else
                        {
                            node._f2eea_ = GalriVia.FTUnitLength.Unit_mm;
                            scale2 = 1.6666666666666665;
                        }
                    }
                    else if (_f2a86_.Checked)
                    {
                        try
                        {
                            if (_f2a83_.SelectedIndex == 0)
                            {
                                node._f2eea_ = GalriVia.FTUnitLength.Unit_mm;
                            }
                            else if (_f2a83_.SelectedIndex == 1)
                            {
                                node._f2eea_ = GalriVia.FTUnitLength.Unit_cm;
                            }
                            else if (_f2a83_.SelectedIndex == 2)
                            {
                                node._f2eea_ = GalriVia.FTUnitLength.Unit_in;
                            }
                            scale2 = GalriVia.FTConvert.UnitLengthToMM(double.Parse(_f2a84_.Text.Replace(",", "."), _f138_), node._f2eea_) / 1.5;
                        }
                        catch
                        {
                            scale2 = node.basic_unit;
                        }
                    }
                }
                // Nodes always store the scale directly and then call _f434d_. They have no apply
                // option of their own.
                node.basic_unit = scale2;
                node._f434d_();
            }
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.CrossReferences))
            {
                node._f22f9_ = _f2a93_.BuildFormat();
                node._f2585_ = _f2a93_._f4dea_();
                node._f2dcf_ = _f2a92_.Checked;
            }
        }
    }
    catch
    {
    }
}
    private int _f25ff_;
    private PageDivisionData.DividerCountMode _f2600_;
    private int _f2602_;
    private PageDivisionData.DividerCountMode _f2603_;
    internal string _f263e_;
    internal string _f29e7_;
    internal string _f29e8_;
}
