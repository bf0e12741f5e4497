using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using RenlaRix.Extensions;

namespace RenlaRix
{
	/// <summary>
	/// Form for customization of the shortcuts of the ribbon.
	/// </summary>
	public partial class CustomizeShortcutForm : TranslateableForm
	{
		/// <summary>
		/// The shortcut keys of which the user wants to know if they are still free.
		/// </summary>
		private Keys currentShortcut = Keys.None;
		/// <summary>
		/// Indicates if a shortcut is already assigned
		/// </summary>
		private bool alreadyAssigned = false;
		/// <summary>
		/// Indicates if a shortcut was changed
		/// </summary>
		private bool changed = false;

		/// <summary>
		/// Read-Only acccess to the commands ListView to allow sorting
		/// </summary>
		internal ListView ShortCutListView
		{
			// Only the reference is read-only; callers get the live control.
			get { return this.listViewCommands; }
		}
		/// <summary>
		/// Indicates if the form may be closed.
		/// </summary>
		private bool closeForm = false;

		/// <summary>
		/// The last set value of <see cref="CustomizeShortcutForm.textBoxReadShortcut">textBoxReadShortcut</see>.
		/// </summary>
		private string lastValue = "";
		/// <summary>
		/// The shortcut handler of the customization class used to verify if a read shortcut is already assigned.
		/// </summary>
		private ShortcutHandler shortcutHandler = new ShortcutHandler();
		/// <summary>
		/// The shortcut handler of the default ribbon.
		/// </summary>
		private ShortcutHandler defaultHandler;

		/// <summary>
		/// Timer which triggers the cancel of selection in the command ListView
		/// </summary>
		private System.Windows.Forms.Timer cancelTimer = new System.Windows.Forms.Timer { Interval=100 };
		/// <summary>
		/// The value which indicates if in case of <see cref="ListView.SelectedIndexChanged">SelectedIndexChanged</see> an event cancell should be executed.
		/// </summary>
		private bool cancelFlag = false;
		/// <summary>
		/// The item which is seleted before cancelling, to reselect it
		/// </summary>
		private ListViewItem currentItem;

		/// <summary>
		/// The delegate to open a chm help file
		/// </summary>
		private OpenHelpDelegate helpFunction = null;

		/// <summary>
		/// the dictionary to find a specific ListViewItem
		/// </summary>
		private Dictionary<string, ListViewItem> identToItemDic = new Dictionary<string, ListViewItem>();

		/// <summary>
		/// Save the sort direction
		/// </summary>
		private bool sortAscending = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomizeShortcutForm"/> class with default position and size.
		/// </summary>
		/// <param name="openHelp">Function to open the help chm for the customizing form</param>
		public CustomizeShortcutForm(OpenHelpDelegate openHelp)
			: this(new Point(int.MaxValue, int.MaxValue), new Size(int.MaxValue, int.MaxValue), openHelp)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomizeShortcutForm"/> class with a given position and size.
		/// </summary>
		/// <param name="initialLocation">The initial position of the customize form.</param>
		/// <param name="initialSize">The initial size of the customize form.</param>
		/// <param name="openHelp">Function to open the help chm for the customizing form</param>
		public CustomizeShortcutForm(Point initialLocation, Size initialSize, OpenHelpDelegate openHelp)
		{
			this.InitializeComponent();
			// The debug box and test-file button are always hidden at runtime.
			this.textBoxDebug.Visible = false;
			this.buttonCreateTestFiles.Visible = false;

			FillControlDic(this);
			
			this.cancelTimer.Tick += new EventHandler(this.CancelTimer_Tick);

			// Turns off the box's built-in editing shortcuts, so combinations like Ctrl+V reach
			// ProcessCmdKey as candidate shortcuts.
			this.textBoxReadShortcut.ShortcutsEnabled = false;
			// The single-argument constructor passes int.MaxValue to mean "no position given". In
			// that case the designer's CenterScreen start position stays in effect.
			if (!initialLocation.IsMaxPoint())
			{
				this.StartPosition = FormStartPosition.Manual;
				this.Location = initialLocation;
			}
			// Likewise, an int.MaxValue size keeps the designer size.
			if (!initialSize.IsMaxSize())
			{
				this.Size = initialSize;
			}
			this.helpFunction = openHelp;
		}


        /// <summary>
        /// Method for catching key events and reading and assigning shortcuts.
        /// </summary>
        /// <param name="msg">The Windows System.Windows.Forms.Message, passed by reference, that represents the Win32 message to process.</param>
        /// <param name="keyData">One of the Keys that represents the key to process.</param>
        /// <returns><c>true</c> if the key character is processed; otherwise, false to allow further processing.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Shortcuts are captured only while exactly one command with an XmlElement tag and a
			// resolvable parent name is selected. In every other case the key reaches the base
			// handler untouched.
			if (this.listViewCommands.SelectedItems.Count != 1)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
			ListViewItem item = this.listViewCommands.SelectedItems[0];
			if (item == null)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
			XmlElement element = item.Tag as XmlElement;
			if (element == null)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
			string ident;
			if (!RibbonConverter.GetParentName(element, out ident))
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}

      Keys originalData = keyData;
            bool cntrl, shift, alt;
            keyData = KeysConverter.RemoveModifiers(keyData, out cntrl, out shift, out alt);
      // A bare modifier press (Ctrl, Shift, Alt, Windows) is passed on so the reader keeps waiting
      // for the main key. Keys outside the read box also go the normal way, so navigation
      // elsewhere still works.
      if (this.textBoxReadShortcut.Focused == false
				|| keyData == Keys.ShiftKey || keyData == Keys.Alt || keyData == Keys.Menu || keyData == Keys.ControlKey || keyData == Keys.LWin || keyData == Keys.RWin)
			{
				return base.ProcessCmdKey(ref msg, originalData);
			}
            // The full key data, modifiers included, is kept because the shortcut handler is keyed
            // by the whole combination; the modifiers are split off again only for display.
            this.currentShortcut = originalData;
            string existentIdent = this.shortcutHandler[originalData];

			// Pressing the shortcut the selected command already owns is not reported as a
			// conflict. Only another ident holding it counts.
			if (existentIdent != null && (string.IsNullOrWhiteSpace(existentIdent) == false) && existentIdent != ident)
			{
				this.labelShortcutAlreadyAssigned.Visible = true;

				string translatedExistent;
				this.labelShortcutAlreadyAssigned.Text = StringExtension.FormatAS(RibbonTranslations.shortcutAlreadyAssignedTranslation, new string[] { (this.TranslateString(existentIdent, out translatedExistent)) ? translatedExistent : existentIdent });
				this.alreadyAssigned = true;
			}
			else
			{
				this.alreadyAssigned = false;
				this.labelShortcutAlreadyAssigned.Visible = false;
			}

			// The chained assignment sets lastValue before Text. That way TextChanged sees
			// matching values and does not revert the new text.
			this.textBoxReadShortcut.Text = this.lastValue = KeysConverter.GetKeysString(keyData, cntrl, shift, alt);
			this.buttonAssignShortcut.Enabled = true;
			// Returning true consumes the key, so combinations such as Enter or Escape are read as
			// a shortcut instead of acting on the dialog.
			return true;
		}

		/// <summary>
		/// Event method which is raised if a key is pressed in the textbox for assigning the short cut.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Additional event data.</param>
		private void TextBoxReadShortcut_KeyDown(object sender, KeyEventArgs e)
		{
			// Suppressing the key press keeps typed characters out of the box; its text comes only
			// from ProcessCmdKey.
			e.Handled = e.SuppressKeyPress = true;
		}
		/// <summary>
		/// Event method which is raised if the text of the textbox for assigning the short cut has changed.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Additional event data.</param>
		private void TextBoxReadShortcut_TextChanged(object sender, EventArgs e)
		{
			// Any text not produced by the shortcut reader is rolled back. Setting Text here
			// raises TextChanged again, but then the values match, so the recursion stops after
			// one level.
			if (this.textBoxReadShortcut.Text != this.lastValue)
			{
				this.textBoxReadShortcut.Text = this.lastValue;
			}
		}

		/// <summary>
		/// Click event method of the OK button
		/// </summary>
		/// <param name="sender">the button which sends the event</param>
		/// <param name="e">eventargs</param>
		private void ButtonOK_Click(object sender, EventArgs e)
		{
			// Marks the close as intended, so FormClosing does not route it through the discard
			// prompt.
			this.closeForm = true;
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Click event Method of the cancel event.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Additional event data.</param>
		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			// The prompt appears only after a change. Its default button is No, so pressing Enter
			// keeps the dialog open.
			if (this.changed && MessageBox.Show(RibbonTranslations.discardChangesTranslation, RibbonTranslations.discardChangesCaptionTranslation, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				return;
			}
			this.closeForm = true;
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Click event method of the Assign shortcut button
		/// </summary>
		/// <param name="sender">the button which sents the event</param>
		/// <param name="e">eventargs</param>
		private void ButtonAssignShortcut_Click(object sender, EventArgs e)
		{
			if (this.listViewCommands.SelectedItems.Count != 1)
			{
				return;
			}
			ListViewItem item = this.listViewCommands.SelectedItems[0];
			if (item == null)
			{
				return;
			}
			XmlElement element = item.Tag as XmlElement;
			if (element == null)
			{
				return;
			}
			// so if it is a button instead of a ButtonLink this element is the button, otherwise the parent of the link.
			XmlElement parentElement = RibbonAndStatusBarCustomizationForm.GetLinkParent(element);
			if (parentElement == null)
			{
				return;
			}
			bool cntrl, shift, alt;
			// Example: Ctrl+Shift+F5 yields F5 with cntrl and shift true. The name comes from
			// CodeToString, or from Keys.ToString when that fails.
			Keys clearedShortcut = KeysConverter.RemoveModifiers(this.currentShortcut, out cntrl, out shift, out alt);
			string shortText;
			if (KeysConverter.CodeToString(clearedShortcut, out shortText) == false)
			{
				shortText = clearedShortcut.ToString();
			}

			// if the shortcut is already used ask if the current shortcut should be reassigned
			if (this.alreadyAssigned)
			{
				// The previous owner loses the shortcut in three places: its XML attribute, the
				// handler entry and the list text. Together these keep the three views consistent.
				string existentIdent = this.shortcutHandler[this.currentShortcut];
				if (existentIdent != null)
				{
					string translatedExistent;
					this.TranslateString(existentIdent, out translatedExistent);
					if (MessageBox.Show(StringExtension.FormatAS(RibbonTranslations.overwriteShortcutTranslation, new string[] { translatedExistent }), RibbonTranslations.overwriteShortcutCaptionTranslation, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						return;
					}
					// remove shortcut from old element
					XmlElement oldElement = element.OwnerDocument.SelectSingleNode(".//*[@ident='" + existentIdent + "' and @shortcut]") as XmlElement;
					if (oldElement != null)
					{
						this.RemoveShortcut(oldElement);
						this.shortcutHandler.RemoveShortcut(this.currentShortcut);
						ListViewItem existentItem;
						if (this.identToItemDic.TryGetValue(existentIdent, out existentItem) && existentItem.SubItems.ContainsKey("shortcut"))
						{
							existentItem.SubItems["shortcut"].Text = "";
						}
					}
				}
			}

			// SetShortcut first drops the target's own previous shortcut from the handler. The new
			// mapping is added right after.
			this.SetShortcut(parentElement, this.currentShortcut);
			string sItemID;
			RibbonConverter.GetIdent(parentElement, out sItemID);
			this.shortcutHandler.AddShortcut(this.currentShortcut, sItemID);

			// Clearing lastValue and then calling TextChanged empties the read box through the
			// normal rollback path.
			this.lastValue = "";
			if (item.SubItems.ContainsKey("shortcut"))
			{
				item.SubItems["shortcut"].Text = KeysConverter.GetKeysString(clearedShortcut, cntrl, shift, alt);
			}
			this.TextBoxReadShortcut_TextChanged(this.textBoxReadShortcut, new EventArgs());
			// Runs with an empty read box, so it refreshes the labels without the discard prompt.
			this.ListViewCommands_SelectedIndexChanged(this.listViewCommands, null);
			this.changed = true;
		}

		/// <summary>
		/// Click event method of the Remove shortcut button
		/// </summary>
		/// <param name="sender">the button which sends the event</param>
		/// <param name="e">eventargs</param>
		private void ButtonRemoveShortcut_Click(object sender, EventArgs e)
		{
			if (this.listViewCommands.SelectedItems.Count != 1)
			{
				return;
			}
			ListViewItem item = this.listViewCommands.SelectedItems[0];
			if (item == null)
			{
				return;
			}
			XmlElement element = item.Tag as XmlElement;
			if (element == null)
			{
				return;
			}
			// so if it is a button instead of a ButtonLink this element is the button, otherwise the parent of the link.
			XmlElement parentElement = RibbonAndStatusBarCustomizationForm.GetLinkParent(element);
			if (parentElement == null)
			{
				return;
			}
			Keys parentShortcut;
			// The shortcut must be read from the XML before RemoveShortcut deletes the attribute.
			if (RibbonConverter.GetShortcut(parentElement, out parentShortcut))
			{
				this.shortcutHandler.RemoveShortcut(parentShortcut);
			}
			this.RemoveShortcut(parentElement);
			if (item.SubItems.ContainsKey("shortcut"))
			{
				item.SubItems["shortcut"].Text = "";
			}
			this.ListViewCommands_SelectedIndexChanged(this.listViewCommands, null);
			this.changed = true;
		}

		/// <summary>
		/// Click event method of the delete all shortcuts button
		/// </summary>
		/// <param name="sender">the button which sends the event</param>
		/// <param name="e">eventargs</param>
		private void ButtonDeleteAllShortcuts_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(RibbonTranslations.removeAllShortcutsMessageTranslation, RibbonTranslations.removeAllShortcutsCaptionTranslation,
				 MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
				 == DialogResult.Yes)
			{
				// Update batching avoids a repaint per item while every row is cleared.
				this.listViewCommands?.BeginUpdate();
				this.DeleteAllShortcuts();
				// The handler is replaced wholesale after the elements are cleared, so no mapping
				// survives.
				this.shortcutHandler = new ShortcutHandler();
				this.listViewCommands?.EndUpdate();
			}
		}

		/// <summary>
		/// Click event method of the reset shortcuts to default button
		/// </summary>
		/// <param name="sender">the button which sends the event</param>
		/// <param name="e">eventargs</param>
		private void ButtonResetToDefault_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(RibbonTranslations.resetAllMessageTranslation, RibbonTranslations.resetAllCaptionTranslation,
				 MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
				 == DialogResult.Yes)
			{
				this.ResetShortcutsToDefault();
			}
		}

		/// <summary>
		/// SelectedIndexChanged event method of the ListView of the Ribbon Commands
		/// </summary>
		/// <param name="sender">the Listview sending the event</param>
		/// <param name="e">>eventargs</param>
		private void ListViewCommands_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.listViewCommands.SelectedItems.Count != 1)
			{
				return;
			}
			ListViewItem item = this.listViewCommands.SelectedItems[0];
			if (item == null)
			{
				return;
			}
			XmlElement element = item.Tag as XmlElement;
			if (element == null)
			{
				return;
			}
			// so if it is a button instead of a ButtonLink this element is the button, otherwise the parent of the link.
			XmlElement parentElement = RibbonAndStatusBarCustomizationForm.GetLinkParent(element);
			if (parentElement == null)
			{
				return;
			}
			// This flag is set by the timer's reselection, so that change returns without
			// prompting again or clearing the captured shortcut.
			if (this.cancelFlag)
			{
				this.cancelFlag = false;
				return;
			}
			// A non-empty read box means a shortcut was captured but not yet assigned. Declining
			// the prompt keeps it.
			if (string.IsNullOrWhiteSpace(this.textBoxReadShortcut.Text) == false && MessageBox.Show(RibbonTranslations.discardAssignmentTranslation, RibbonTranslations.discardAssignmentCaptionTranslation, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				// The selection has already moved by now. The timer fires after this event, about
				// 100 ms later, and reselects the previous item.
				this.cancelTimer.Enabled = true;
				return;
			}
			

			// A new selection drops any captured shortcut and disables Assign until a key is read.
			this.currentShortcut = Keys.None;
			this.textBoxReadShortcut.Text = this.lastValue = "";
			this.buttonAssignShortcut.Enabled = false;
			string parentName;
			if (RibbonConverter.GetParentName(element, out parentName))
			{
				string translatedString;
				this.labelCommand.Text = this.TranslateString(parentName, out translatedString)?translatedString : parentName;
			}
			Keys shortcut;
			if (RibbonConverter.GetShortcut(parentElement, out shortcut))
			{
				bool cntrl, shift, alt;
				shortcut = KeysConverter.RemoveModifiers(shortcut, out cntrl, out shift, out alt);
				this.labelCurrentShortcut.Text = KeysConverter.GetKeysString(shortcut, cntrl, shift, alt);
				this.buttonRemoveShortcut.Enabled = true;
			}
			else
			{
				this.labelCurrentShortcut.Text = RibbonTranslations.NoShortcutTranslation;
				this.buttonRemoveShortcut.Enabled = false;
			}
			this.labelShortcutAlreadyAssigned.Visible = false;
			// Remembered so the cancel timer can restore this selection.
			this.currentItem = item;
		}

		/// <summary>
		/// Event method which is raised if the shortcut customization form is closing.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Additional event data.</param>
		private void CustomizeShortcutForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.closeForm)
			{
				// button pressed ok or cancel
			}
			else
			{
				// dialog is closed by X
				this.ButtonCancel_Click(this.buttonCancel, null);
				// Closing with X runs the cancel logic. If the user refuses to discard changes,
				// closeForm stays false and the close is cancelled.
				if (this.closeForm == false)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Event raised on cancel timer tick
		/// </summary>
		/// <param name="sender">the cancel timer</param>
		/// <param name="e">eventargs</param>
		private void CancelTimer_Tick(object sender, EventArgs e)
		{
			(sender as System.Windows.Forms.Timer).Enabled = false;
			// The flag must be set before Selected, because setting Selected raises
			// SelectedIndexChanged synchronously.
			this.cancelFlag = true;
			this.currentItem.Selected = true;
		}

		/// <summary>
		/// Click event method of the help button
		/// </summary>
		/// <param name="sender">the button which sends the event</param>
		/// <param name="e">eventargs</param>
		private void ButtonHelp_Click(object sender, EventArgs e)
		{
			// Does nothing when no help delegate was passed.
			this.helpFunction?.Invoke("rib-assign-shortcuts");
		}

		/// <summary>
		/// Method to collect the translation keys used by the form.
		/// </summary>
		/// <returns>The set of translation keys.</returns>
		internal override HashSet<string> GetLangXMLExcerptInternal()
		{
			// Adds keys used only in code, such as message box texts and modifier names, so they
			// are part of the excerpt along with control texts.
			HashSet<string> excerpt = base.GetLangXMLExcerptInternal();

			excerpt.Add(RibbonTranslations.NoShortCutTilde);
			excerpt.Add(RibbonTranslations.controlTilde);
			excerpt.Add(RibbonTranslations.shiftTilde);
			excerpt.Add(RibbonTranslations.altTilde);

			excerpt.Add(RibbonTranslations.shortcutAlreadyAssignedTilde);
			excerpt.Add(RibbonTranslations.overwriteShortcutTilde);
			excerpt.Add(RibbonTranslations.overwriteShortcutCaptionTilde);
			excerpt.Add(RibbonTranslations.discardAssignmentTilde);
			excerpt.Add(RibbonTranslations.discardAssignmentCaptionTilde);
			excerpt.Add(RibbonTranslations.discardChangesStringTilde);
			excerpt.Add(RibbonTranslations.discardChangesCaptionTilde);
			excerpt.Add(RibbonTranslations.hierarchyTilde);
			excerpt.Add(RibbonTranslations.removeAllShortcutsMessageTilde);
			excerpt.Add(RibbonTranslations.removeAllShortcutsCaptionTilde);

			return excerpt;
		}

		/// <summary>
		/// Method to translate the form.
		/// </summary>
		/// <param name="languageKey">The language key to translate to.</param>
		/// <returns><c>true</c> if the form is successfully translated, <c>false</c> otherwise.</returns>
		public override bool TranslateForm(string languageKey)
		{
			if (base.TranslateForm(languageKey) == false)
			{
				return false;
			}
			// The converter must receive the language dictionary before modifier names are
			// formatted.
			KeysConverter.TranslationDic = this[languageKey];
			// Results go to static RibbonTranslations fields, so they apply to every user of those
			// fields, not only this form.
			this.TranslateString(RibbonTranslations.shiftTilde, RibbonTranslations.shiftTranslation, out RibbonTranslations.shiftTranslation);
			this.TranslateString(RibbonTranslations.altTilde, RibbonTranslations.altTranslation, out RibbonTranslations.altTranslation);
			this.TranslateString(RibbonTranslations.controlTilde, RibbonTranslations.controlTranslation, out RibbonTranslations.controlTranslation);
			this.TranslateString(RibbonTranslations.NoShortCutTilde, RibbonTranslations.NoShortcutTranslation, out RibbonTranslations.NoShortcutTranslation);
			this.TranslateString(RibbonTranslations.discardAssignmentCaptionTilde, RibbonTranslations.discardAssignmentCaptionTranslation, out RibbonTranslations.discardAssignmentCaptionTranslation);
			this.TranslateString(RibbonTranslations.overwriteShortcutCaptionTilde, RibbonTranslations.overwriteShortcutCaptionTranslation, out RibbonTranslations.overwriteShortcutCaptionTranslation);
			this.TranslateString(RibbonTranslations.discardAssignmentTilde, RibbonTranslations.discardAssignmentTranslation, out RibbonTranslations.discardAssignmentTranslation);
			this.TranslateString(RibbonTranslations.discardChangesStringTilde, RibbonTranslations.discardChangesTranslation, out RibbonTranslations.discardChangesTranslation);
			this.TranslateString(RibbonTranslations.discardChangesCaptionTilde, RibbonTranslations.discardChangesCaptionTranslation, out RibbonTranslations.discardChangesCaptionTranslation);
			this.TranslateString(RibbonTranslations.shortcutAlreadyAssignedTilde, out RibbonTranslations.shortcutAlreadyAssignedTranslation);
			this.TranslateString(RibbonTranslations.overwriteShortcutTilde, out RibbonTranslations.overwriteShortcutTranslation);
			this.TranslateString(RibbonTranslations.hierarchyTilde, RibbonTranslations.hierarchyTranslation, out RibbonTranslations.hierarchyTranslation);
			this.TranslateString(RibbonTranslations.removeAllShortcutsCaptionTilde, RibbonTranslations.removeAllShortcutsCaptionTranslation, out RibbonTranslations.removeAllShortcutsCaptionTranslation);
			this.TranslateString(RibbonTranslations.removeAllShortcutsMessageTilde, RibbonTranslations.removeAllShortcutsMessageTranslation, out RibbonTranslations.removeAllShortcutsMessageTranslation);

			// Resize buttons.
			TranslateableForm.SizeButtonsEqually(new Button[] { this.buttonRemoveShortcut, this.buttonAssignShortcut });
			TranslateableForm.SizeButtonsEqually(new Button[] { this.buttonDeleteAllShortcuts, this.buttonResetToDefault });
			TranslateableForm.SizeButtonsEqually(new Button[] { this.buttonOK, this.buttonCancel, this.buttonHelp });
			return true;
		}

		/// <summary>
		/// Method to delete all shortcuts.
		/// </summary>
		private void DeleteAllShortcuts()
		{
			foreach (ListViewItem item in this.listViewCommands.Items)
			{
				XmlElement element = item.Tag as XmlElement;
				if (element != null)
				{
					this.RemoveShortcut(element);
				}
				if (item.SubItems.ContainsKey("shortcut"))
				{
					item.SubItems["shortcut"].Text = "";
				}
				// With an empty list this line never runs, and the form stays unchanged.
				this.changed = true;
			}
		}

		/// <summary>
		/// Method to reset all shortcuts to default.
		/// </summary>
		private void ResetShortcutsToDefault()
		{
            this.ShortCutListView?.BeginUpdate();
			// defaultHandler stays null until InitDefaultShortcutHandler receives a non-empty
			// config. Without it, SetAllShortcuts returns immediately.
			this.shortcutHandler = new ShortcutHandler();
			this.SetAllShortcuts(this.defaultHandler);
			this.changed = true;
            this.ShortCutListView?.EndUpdate();
		}

		/// <summary>
		/// Method to set the shortcut of the given xml element.
		/// </summary>
		/// <param name="element">Element which handles an action/button.</param>
		/// <param name="shortcut">The shortcut to set to the element.</param>
		private bool SetShortcut(XmlElement element, Keys shortcut)
		{
			RibbonType ribbonType;
			if (element == null || RibbonConverter.GetRibbonType(element, out ribbonType) == false)
			{
				return false;
			}
			XmlElement parentElement = null;
			// Button-like types carry the shortcut themselves. Link types are resolved through
			// their parent ident to the element with that ident. Any other type is rejected with
			// false.
			switch (ribbonType)
			{
				case RibbonType.RibbonButton:
				case RibbonType.RibbonStaticItem:
				case RibbonType.RibbonCheckButton:
				case RibbonType.RibbonButtonGroup:
				case RibbonType.RibbonEditItem:
				case RibbonType.RibbonSubItem:
					// button has the reference for the action -> set on it.
					parentElement = element;
					break;
				case RibbonType.RibbonButtonLink:
				case RibbonType.RibbonStaticItemLink:
				case RibbonType.RibbonCheckButtonLink:
				case RibbonType.RibbonButtonGroupLink:
				case RibbonType.RibbonEditItemLink:
				case RibbonType.RibbonSubItemLink:
					// buttonlinks (and similar) do have a link instead of a refernce -> get action first
					string parentIdent;
					if (RibbonConverter.GetParentName(element, out parentIdent) == false)
					{
						return false;
					}
					XmlElement parentButtonElement = element.OwnerDocument.SelectSingleNode(".//*[@ident='" + parentIdent + "' ]") as XmlElement;
					if (parentButtonElement == null)
					{
						return false;
					}
					parentElement = parentButtonElement;
					break;
				default:
					return false;
			}
			Keys parentShortcut;
			// The old mapping of the element is dropped from the handler before overwriting, so
			// the handler does not keep a stale key for it.
			if (RibbonConverter.GetShortcut(parentElement, out parentShortcut))
			{
				this.shortcutHandler?.RemoveShortcut(parentShortcut);
			}
			// Keys.None means removal, which is how RemoveShortcut is built.
			if (shortcut == Keys.None)
			{
				parentElement.RemoveAttribute("shortcut");
			}
			else
			{
				parentElement.SetAttribute("shortcut", KeysConverter.GetXmlRepresentation(shortcut));
			}
			return true;
		}

		/// <summary>
		/// Method to remove the shortcut of the given xml element.
		/// </summary>
		/// <param name="element">Element which handles an action/button.</param>
		private bool RemoveShortcut(XmlElement element)
		{
			return this.SetShortcut(element, Keys.None);
		}

		/// <summary>
		/// Method to set all shortcuts used in the given shortcut handler.
		/// </summary>
		/// <param name="handler">The shortcut handler to use and set</param>
		private void SetAllShortcuts(ShortcutHandler handler)
		{
			if (handler == null)
			{
				return;
			}
			//now clear all old shortcuts
			this.shortcutHandler = new ShortcutHandler();
			this.DeleteAllShortcuts();

			this.changed = true;
			foreach (Keys current in handler.GetAllAssignedShortcuts())
			{
				string ident = handler.GetShortcut(current);
				ListViewItem currentItem;
				// Idents without a list item are skipped. They reach neither the XML nor the new
				// handler.
				if (ident != null && string.IsNullOrWhiteSpace(ident) == false && this.identToItemDic.TryGetValue(ident, out currentItem))
				{
					XmlElement element = currentItem.Tag as XmlElement;
					if (element != null)
					{ 
						this.SetShortcut(element, current);
					}
					if (currentItem.SubItems.ContainsKey("shortcut"))
					{
						bool cntrl, alt, shift;
						currentItem.SubItems["shortcut"].Text = KeysConverter.GetKeysString(KeysConverter.RemoveModifiers(current, out cntrl, out shift, out alt), cntrl, shift, alt);
					}
					this.shortcutHandler.AddShortcut(current, ident);
				}
			}
		}

		/// <summary>
		/// Method to initialize the shortcut handler from the given ribbon config.
		/// </summary>
		/// <param name="ribbonConfig">Customization of the Ribbon.</param>
		internal void InitShortcutHandler(string ribbonConfig)
		{
			// An empty or whitespace config leaves the handler as it is.
			if (string.IsNullOrWhiteSpace(ribbonConfig))
			{
				return;
			}
			this.shortcutHandler = this.shortcutHandler ?? new ShortcutHandler();
			this.shortcutHandler.ReadShortcuts(ribbonConfig);
		}

		/// <summary>
		/// Method to initialize the default shortcut handler from the given ribbon config.
		/// </summary>
		/// <param name="defaultRibbonConfig">Default customization of the Ribbon.</param>
		internal void InitDefaultShortcutHandler(string defaultRibbonConfig)
		{
			if (string.IsNullOrWhiteSpace(defaultRibbonConfig))
			{
				return;
			}
			this.defaultHandler = this.defaultHandler ?? new ShortcutHandler();
			this.defaultHandler.ReadShortcuts(defaultRibbonConfig);
		}

		/// <summary>
		/// The direction flips on every click, whatever the column. Because the field starts false,
		/// the first click sorts ascending. Assigning ListViewItemSorter triggers the sort.
		/// </summary>
		private void listViewCommands_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Switch sort direction
			if (!this.sortAscending)
				this.sortAscending = true;
			else
				this.sortAscending = false;

			// Sort
			this.listViewCommands.ListViewItemSorter = new ListViewItemComparer(e.Column, this.sortAscending);
		}

		/// <summary>
		/// Method to access the dictionary containing the ListViewItems with their corresponding idents
		/// </summary>
		/// <param name="dic">The filled dictionary</param>
		internal void SetIdentToItemDic(Dictionary<string, ListViewItem> dic)
		{
			// Entries are copied into the form's own dictionary, so the caller's instance is not
			// kept. A null or empty argument leaves the dictionary empty.
			if (this.identToItemDic == null)
			{
				this.identToItemDic = new Dictionary<string, ListViewItem>();
			}
			this.identToItemDic?.Clear();
			if (dic == null || dic.Count == 0)
			{
				return;
			}
			foreach (KeyValuePair<string, ListViewItem> pair in dic)
			{
				this.identToItemDic?.Add(pair.Key, pair.Value);
			}
		}

		/// <summary>Click event method of the create test files button.</summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Additional event data.</param>
		private void ButtonCreateTestFiles_Click(object sender, EventArgs e)
		{
		}
	}

}
