/*
 * Lets the user choose which changed circuits and projects to save, editing the caller's list in
 * place: Load shows one pre-checked entry per item, OK removes the unchecked ones, and Discard
 * empties the list. FormClosing refuses every close until a button handler sets may_close, so only
 * OK, Discard or a permitted Cancel end the dialog. Cancel is offered only when _c273_._f45e9_
 * passes for the title and sel_domains, and is taken away again when SharedResources._f33ba_ and
 * MainFrame._f1cb5_ are both set.
 */
using GalriVia;

using System.Collections;
using System.Windows.Forms;

namespace FluidTools
{
  public class dlgSaveChanges : Form
  {
    /// <summary>
    /// The caller's own ArrayList; only FTCircuit and FTProject entries are shown, and it is
    /// changed in place, so the caller reads the result from it after the dialog closes.
    /// </summary>
    public ArrayList list;
    private System.ComponentModel.IContainer components;
    private CheckedListBox checkedListBoxItems;
    /// <summary>
    /// Margins between the form and the list box, captured in Load; until then both stay 0 and
    /// Resize does nothing.
    /// </summary>
    private int layout_offset_x;
    private Label label1;
    private int layout_offset_y;
    private int sel_domains;
    private bool may_close;

    public Button ButtonCancel;
    public Button ButtonOK;
    public Button ButtonDiscard;

    /// <summary>
    /// Null arguments keep the designer texts; non-null ones are set before TranslateControls runs.
    /// </summary>
    public dlgSaveChanges(int _sel_domains, ArrayList items, string title,
                 string text, string save_button, string discard_button)
    {
      InitializeComponent();
      if (title != null)
      {
        Text = title;
      }

      if (text != null)
      {
        label1.Text = text;
      }

      if (save_button != null)
      {
        ButtonOK.Text = save_button;
      }

      if (discard_button != null)
      {
        ButtonDiscard.Text = discard_button;
      }

      SharedResources.TranslateControls(this);
      // Puts each sentence on its own line, e.g. "Saved. Close?" becomes "Saved.\nClose?".
      label1.Text = label1.Text.Replace(". ", ".");
      label1.Text = label1.Text.Replace(".", ".\n");
      sel_domains = _sel_domains;
      list = items;
    }

    public dlgSaveChanges(int _sel_domains, ArrayList items)
    {
      InitializeComponent();
      SharedResources.TranslateControls(this);
      label1.Text = label1.Text.Replace(". ", ".");
      label1.Text = label1.Text.Replace(".", ".\n");
      sel_domains = _sel_domains;
      list = items;
    }

    /// <summary>
    /// Matches the "(name)" suffix that Load appends, so the first item whose name appears in that
    /// text wins; null if none matches.
    /// </summary>
    private object FindItem(string filename)
    {
      foreach (object obj in list)
      {
        if (obj is FTCircuit)
        {
          var ftCircuit = (FTCircuit)obj;
          if (filename.Contains("(" + ftCircuit.file_name + ")"))
          {
            return ftCircuit;
          }
        }
        else if (obj is FTProject)
        {
          var ftProject = (FTProject)obj;
          if (filename.Contains("(" + ftProject._f4383_ + ")"))
          {
            return ftProject;
          }
        }
      }

      return null;
    }

    private void dlgSaveChanges_Load(object sender, System.EventArgs e)
    {
      foreach (object obj in list)
      {
        // A failure on one item only leaves it out of the box, and since it can never be unchecked
        // it stays in the list.
        try
        {
          if (obj is FTCircuit)
          {
            var ftCircuit = (FTCircuit)obj;
            checkedListBoxItems.Items.Add(
              ftCircuit.description + " (" + ftCircuit.file_name + ")",
              true);
          }
          else if (obj is FTProject)
          {
            var ftProject = (FTProject)obj;
            if (ftProject.circuit_tree != null && ftProject.circuit_tree.text != null)
            {
              checkedListBoxItems.Items.Add(
                ftProject.circuit_tree.text + " (" + ftProject._f4383_ + ")", true);
            }
            else
            {
              checkedListBoxItems.Items.Add("(" + ftProject._f4383_ + ")", true);
            }
          }
        }
        catch
        {
        }
      }

      // With the designer sizes the box is 470 wide, so the offset is the form width minus 470.
      layout_offset_x = Width - checkedListBoxItems.Width;
      layout_offset_y = Height - checkedListBoxItems.Height;
      // Cancel starts disabled and is enabled only if the check below returns true; a throwing
      // check also leaves it disabled.
      ButtonCancel.Enabled = false;
      CancelButton = null;
      ControlBox = false;

      try
      {
        if (_c273_._f45e9_(_c273_.GetTeldevelInfo(Text, 1), sel_domains))
        {
          ButtonCancel.Enabled = true;
          CancelButton = ButtonCancel;
          ControlBox = true;
        }
      }
      catch
      {
      }

      // Both flags set overrides the check and removes Cancel again.
      if (!SharedResources._f33ba_ || !MainFrame._f1cb5_)
      {
        return;
      }

      ButtonCancel.Enabled = false;
      CancelButton = null;
      ControlBox = false;
    }

    private void ButtonOK_Click(object sender, System.EventArgs e)
    {
      for (var i = 0; i < checkedListBoxItems.Items.Count; i++)
      {
        if (!checkedListBoxItems.GetItemChecked(i))
        {
          try
          {
            // Only unchecked entries are removed, so checked ones remain in the list for saving.
            list.Remove(FindItem(checkedListBoxItems.GetItemText(checkedListBoxItems.Items[i])));
            continue;
          }
          catch
          {
            continue;
          }
        }
      }

      // OK's DialogResult closes the form, and this flag lets FormClosing allow it (Mono asks FormClosing before the
      // click handler runs and drops the refused result, so it is set again here).
      may_close = true;
      DialogResult = DialogResult.OK;
    }

    private void dlgSaveChanges_Resize(object sender, System.EventArgs e)
    {
      // Skips the Resize events raised by the designer sizing before Load has captured the
      // margins.
      if (layout_offset_x <= 0 || layout_offset_y <= 0)
      {
        return;
      }

      checkedListBoxItems.Width = Width - layout_offset_x;
      checkedListBoxItems.Height = Height - layout_offset_y;
    }

    private void ButtonDiscard_Click(object sender, System.EventArgs e)
    {
      // An emptied list with an OK result tells the caller to save nothing.
      list.Clear();
      may_close = true;
      DialogResult = DialogResult.OK;
    }

    private void dlgSaveChanges_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (!may_close)
      {
        e.Cancel = true;
      }
    }

    private void ButtonCancel_Click(object sender, System.EventArgs e)
    {
      // Cancel's DialogResult tries to close the form; if the check fails, may_close stays false
      // and FormClosing keeps the dialog open.
      may_close = _c273_._f45e9_(_c273_.GetTeldevelInfo(Text, 1), sel_domains);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      checkedListBoxItems = new CheckedListBox();
      label1 = new Label();
      ButtonCancel = new Button();
      ButtonOK = new Button();
      ButtonDiscard = new Button();
      SuspendLayout();
      // checkedListBoxItems
      checkedListBoxItems.CheckOnClick = true;
      checkedListBoxItems.FormattingEnabled = true;
      checkedListBoxItems.HorizontalScrollbar = true;
      checkedListBoxItems.Location = new System.Drawing.Point(12, 42);
      checkedListBoxItems.Name = "checkedListBoxItems";
      checkedListBoxItems.Size = new System.Drawing.Size(470, 184);
      checkedListBoxItems.TabIndex = 1;
      // label1
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(9, 9);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(151, 13);
      label1.TabIndex = 0;
      label1.Text = "~MessageItemsHaveChanged";
      // ButtonCancel
      ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonCancel.DialogResult = DialogResult.Cancel;
      ButtonCancel.Location = new System.Drawing.Point(407, 248);
      ButtonCancel.Name = "ButtonCancel";
      ButtonCancel.Size = new System.Drawing.Size(75, 23);
      ButtonCancel.TabIndex = 4;
      ButtonCancel.Text = "~ButtonCancel";
      ButtonCancel.UseVisualStyleBackColor = true;
      ButtonCancel.Click += ButtonCancel_Click;
      // ButtonOK
      ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonOK.DialogResult = DialogResult.OK;
      ButtonOK.Location = new System.Drawing.Point(75, 248);
      ButtonOK.Name = "ButtonOK";
      ButtonOK.Size = new System.Drawing.Size(160, 23);
      ButtonOK.TabIndex = 2;
      ButtonOK.Text = "~ButtonSaveSelected";
      ButtonOK.UseVisualStyleBackColor = true;
      ButtonOK.Click += ButtonOK_Click;
      // ButtonDiscard
      ButtonDiscard.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonDiscard.DialogResult = DialogResult.OK;
      ButtonDiscard.Location = new System.Drawing.Point(241, 248);
      ButtonDiscard.Name = "ButtonDiscard";
      ButtonDiscard.Size = new System.Drawing.Size(160, 23);
      ButtonDiscard.TabIndex = 3;
      ButtonDiscard.Text = "~ButtonDiscardAllChanges";
      ButtonDiscard.UseVisualStyleBackColor = true;
      ButtonDiscard.Click += ButtonDiscard_Click;
      // dlgSaveChanges
      AcceptButton = ButtonOK;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = ButtonCancel;
      ClientSize = new System.Drawing.Size(494, 283);
      Controls.Add(ButtonDiscard);
      Controls.Add(ButtonCancel);
      Controls.Add(ButtonOK);
      Controls.Add(label1);
      Controls.Add(checkedListBoxItems);
      MaximizeBox = false;
      MinimizeBox = false;
      MinimumSize = new System.Drawing.Size(450, 300);
      Name = "dlgSaveChanges";
      ShowIcon = false;
      StartPosition = FormStartPosition.CenterScreen;
      Text = "~TitleConfirmSave";
      Load += dlgSaveChanges_Load;
      FormClosing += dlgSaveChanges_FormClosing;
      Resize += dlgSaveChanges_Resize;
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
