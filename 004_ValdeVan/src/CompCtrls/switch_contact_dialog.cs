/*
 * A properties window for one switching-elements table component, found again on each action by
 * comp_id in circ. The constructor only stores the circuit, project, ID and host callbacks. Each
 * activation reloads the settings into the edit fields and controls, rebuilds the contacts grid
 * and redraws the preview. The font and colour pickers change only the pending fields and the
 * preview; Apply writes them to the component with undo, then reloads. The shared dialog_locked
 * flag stops reloads and grid-driven selection while the grid is rebuilt or a modal picker is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Globalization;

using ValdeVan.FluidTools.FlexList;

using LineCtrls;
using GalriVia;

namespace CompCtrls
{
  /// <summary>
  /// Summary description for switch_contact_dialog.
  /// </summary>
  public partial class switch_contact_dialog : System.Windows.Forms.Form
  {
        /// <summary>
        /// Only the ID is kept, not the component; every handler calls FindComponent again and
        /// closes the dialog when it returns null.
        /// </summary>
        public long ComponentID
        {
            get
            {
                return this.comp_id;
            }
        }

        private long comp_id;
        /// <summary>
        /// Activated again by OK and Cancel before this form closes.
        /// </summary>
        private Form parent_form;
        private FTCircuit circ;
        /// <summary>
        /// May be null; FillContactsGrid then lists only matching components of circ, and Apply
        /// skips the project changed flag.
        /// </summary>
        private FTProject prj;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Pending table settings. SetupDialog loads them from the component, the pickers and
        /// TableColorChanged change them, UpdatePreview draws them, and ButtonApply_Click writes
        /// the font and colour values back.
        /// </summary>
        public string font_name = SharedResources.DefaultFontName;
        public double font_size = 10;
        public FontStyle font_style = FontStyle.Regular;

        public Color font_color = Color.Black;
        public Color table_color = Color.Black;
        /// <summary>
        /// SetupDialog loads these four values, but Apply takes alignment, scale and rotation from
        /// the radio buttons and text boxes, not from these fields.
        /// </summary>
        public bool align_right = false;
        public bool align_bottom = false;
        public double rotation;
        public System.Windows.Forms.Button buttonHelp;
        public double scale_x = 1;
        public double scale_y = 1;
        /// <summary>
        /// While true, FillContactsGrid and SelectionChanged return at once and Dialog_Activated
        /// skips SetupDialog; it is set during the grid rebuild, during the font and colour
        /// pickers, and through LockDialog.
        /// </summary>
        private bool dialog_locked = false;

        private InvalidateAllViewsDelegate InvalidateAllViews;
        private RemoveObjectPropsFormsDelegate RemoveObjectPropsForms;
        private SetCircuitViewCallBackDelegate SetCircuitViewCallBack;
        /// <summary>
        /// Flash state for the target chosen in the grid: the circuit, the component ID and the
        /// ticks left, driven by HighlightTimer_Tick.
        /// </summary>
        private System.Windows.Forms.Timer highlight_timer = new System.Windows.Forms.Timer();
        private FTCircuit highlight_circ = null;
        private long highlight_comp_id = 0;
        private long highlight_line_id = 0;
        private int highlight_count = 10;

        /// <summary>
        /// InitializeComponent must run first, because the translation calls and ReplaceHelpButton
        /// use the created controls and grid columns. No component data is read here; that waits
        /// for the first Activated event.
        /// </summary>
        public switch_contact_dialog(   System.Windows.Forms.Form parent_wnd, FTCircuit ref_circ,
                                        FTProject project, long id, InvalidateAllViewsDelegate iav,
                                        SetCircuitViewCallBackDelegate scvcb, RemoveObjectPropsFormsDelegate rop)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // replace strings
            SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, buttonHelp, new System.ComponentModel.CancelEventHandler(HelpButtonClicked));
            SharedResources.TransProg(dataGridViewContacts.Columns);

            parent_form = parent_wnd;
            InvalidateAllViews = iav;
            RemoveObjectPropsForms = rop;
            SetCircuitViewCallBack = scvcb;

            circ = ref_circ;
            prj = project;

            comp_id = id;

            highlight_timer.Tick += new EventHandler(HighlightTimer_Tick);
            // 100 ms per tick; the timer is only started by a click on a grid button.
            highlight_timer.Interval = 100;
        }

        /// <summary>
        /// Builds one row for each candidate component whose designation equals that of the
        /// component owning the connector attached to c, whatever page it lies on. Cells go in
        /// column order: designation (Tag ID), path, page (Tag circuit), button.
        /// </summary>
        private void FillContactsGrid(FTComponent c)
        {
            if (dialog_locked)
            {
                return;
            }

            try
            {
                Dictionary<FTComponent, FTCircuit> dict;
                // The project-wide set is used only when circ belongs to the project; otherwise
                // the set is this circuit's components passing the _f3a3c_/_f3966_ test, each
                // mapped to circ.
                if (prj != null && prj.current_prj != null && prj.ContainsCircuit(circ))
                {
                    dict = prj.current_prj.GetSwitchComps(true);
                }
                else
                {
                    dict = new Dictionary<FTComponent, FTCircuit>();
                    // Holds the circuit's lock while its component list is enumerated.
                    lock (circ)
                    {
                        foreach (FTComponent small_comp in circ.Components)
                        {
                            if (small_comp._f3a3c_ != null && small_comp._f3a3c_._f3966_ == true)
                            {
                                dict.Add(small_comp, circ);
                            }
                        }
                    }
                }

                // Nothing to list: the grid is emptied and the method returns before the lock is
                // taken, so dialog_locked stays false.
                if (dict == null || dict.Keys.Count < 1)
                {
                    dataGridViewContacts.Rows.Clear();
                    return;
                }

                // The lock is set before the rows are cleared and added, so the SelectionChanged
                // events this raises return early instead of reselecting components in the
                // circuits.
                dialog_locked = true;
                dataGridViewContacts.SuspendLayout();
                dataGridViewContacts.Rows.Clear();

                DataGridViewCellStyle dgvs1 = new DataGridViewCellStyle();
                dgvs1.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

                // Maps each built row to its initial selection; every entry is added as false, so
                // all rows end unselected.
                Dictionary<DataGridViewRow, bool> sel_dict = new Dictionary<DataGridViewRow, bool>(dict.Keys.Count);

                try
                {
                    object obj = c.attached_object;
                    // Rows are built only when the attached object is a connector whose component
                    // has a parent and a grandparent; otherwise the grid is left empty.
                    if (obj is FTConnector)
                    {
                        FTComponent ref_small_comp = ((FTConnector)obj).component;
                        if (ref_small_comp.parent != null && ref_small_comp.parent.parent != null)
                        {
                            string ref_des = ref_small_comp.designation;

                            // For example, if the reference designation is "K1", every candidate
                            // named "K1" gets a row, one for each dictionary entry, across all
                            // listed circuits.
                            foreach (FTComponent small_comp in dict.Keys)
                            {
                                if (small_comp.designation == ref_des)
                                {
                                    FTCircuit ref_circ = dict[small_comp];
                                    // Entries without a circuit get no row.
                                    if (ref_circ != null)
                                    {
                                        DataGridViewTextBoxCell dgvtbc1 = new DataGridViewTextBoxCell();
                                        dgvtbc1.Value = small_comp.designation;
                                        dgvtbc1.Tag = small_comp.ID;

                                        DataGridViewTextBoxCell dgvtbc2 = new DataGridViewTextBoxCell();
                                        // The path info is the grid position "column<tab>row"; the
                                        // column (the current path) is shown only when it splits
                                        // into exactly two parts; otherwise the cell stays empty.
                                        string[] infos = (small_comp._f2f1_ ?? string.Empty).Split('\t');
                                        if (infos.Length == 2)
                                        {
                                            dgvtbc2.Value = infos[0];
                                        }
                                        dgvtbc2.Tag = small_comp.ID;

                                        DataGridViewTextBoxCell dgvtbc3 = new DataGridViewTextBoxCell();
                                        dgvtbc3.Value = ref_circ.PageName;
                                        // CellClick and SelectionChanged read this circuit back
                                        // from Cells[2].Tag.
                                        dgvtbc3.Tag = ref_circ;

                                        DataGridViewRow dgvr = new DataGridViewRow();

                                        DataGridViewButtonCell btn = new DataGridViewButtonCell();
                                        btn.Value = SharedResources.TransProg("~ButtonOpenTargetPage");
                                        btn.Tag = small_comp.ID;

                                        // A row with a null Tag is ignored by both grid handlers.
                                        dgvr.Tag = small_comp.ID;

                                        dgvr.Cells.Add(dgvtbc1);
                                        dgvr.Cells.Add(dgvtbc2);
                                        dgvr.Cells.Add(dgvtbc3);
                                        dgvr.Cells.Add(btn);

                                        bool selected = false;
                                        sel_dict.Add(dgvr, selected);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                }

                // All rows are inserted in one AddRange, in the dictionary's key order.
                DataGridViewRow[] dgv_array = new DataGridViewRow[sel_dict.Keys.Count];
                sel_dict.Keys.CopyTo(dgv_array, 0);
                dataGridViewContacts.Rows.AddRange(dgv_array);

                foreach (DataGridViewRow dgv_row in dataGridViewContacts.Rows)
                {
                    dgv_row.Selected = sel_dict[dgv_row];
                }

                dataGridViewContacts.ResumeLayout();
            }
            catch (Exception e)
            {
            }

            // Also reached after a swallowed exception, so a failed rebuild does not leave the
            // dialog locked.
            dialog_locked = false;
        }

        /// <summary>
        /// Reloads everything from the stored component, replacing any pending values. It closes
        /// the dialog when the component is gone. Otherwise it fills the grid, copies the table and
        /// placement settings into the fields and controls, then draws the preview.
        /// </summary>
        public void SetupDialog()
        {
            FTComponent comp = circ.FindComponent(comp_id);
            if (comp == null)
            {
                Close();
                return;
            }

            // Layout and circuit updates are suspended around the reload and resumed in reverse
            // order.
            circ.BeginUpdate(false);
            this.SuspendLayout();

            FillContactsGrid(comp);

            font_name = comp.GraphProps.text_box.SwitchingElementsTable.font_name;
            font_size = comp.GraphProps.text_box.SwitchingElementsTable.font_size;
            font_style = comp.GraphProps.text_box.SwitchingElementsTable.font_style;

            font_color = comp.GraphProps.text_box.SwitchingElementsTable.font_color;

            table_color = comp.GraphProps.text_box.SwitchingElementsTable.table_color;

            fontDialog.Font = SharedResources.GetFont(null, font_name, font_size, font_style);
            colorDialog.Color = font_color;
  
            colorControlTable.color = table_color;
            // Changes in the colour control go to TableColorChanged, which only updates the field
            // and the preview.
            colorControlTable.color_callback = new ColorCallBackDelegate(TableColorChanged);

            align_right = comp.GraphProps.text_box.SwitchingElementsTable.align_right;
            align_bottom = comp.GraphProps.text_box.SwitchingElementsTable.align_bottom;
            scale_x = comp.GraphProps.scale_x;
            scale_y = comp.GraphProps.scale_y;
            rotation = comp.GraphProps.rotation;

            radioButtonLeft.Checked = !align_right;
            radioButtonRight.Checked = align_right;

            radioButtonTop.Checked = !align_bottom;
            radioButtonBottom.Checked = align_bottom;

            // Numbers are written with the en-US format, so 1.5 shows as "1.5" in any UI culture;
            // Apply parses with the same format.
            textBoxScaleX.Text = string.Format(number_format, "{0:G}", scale_x);
            textBoxScaleY.Text = string.Format(number_format, "{0:G}", scale_y);
            textBoxRotation.Text = string.Format(number_format, "{0:G}", rotation);

            this.ResumeLayout(false);
            this.PerformLayout();

            circ.EndUpdate();

            UpdatePreview(comp);
        }

        /// <summary>
        /// The en-US format is built with user overrides off, so the decimal separator is always
        /// '.'.
        /// </summary>
        public static NumberFormatInfo number_format = new CultureInfo("en-US", false).NumberFormat;

        /// <summary>
        /// Stores the picked table colour as a pending value; the component changes only on Apply.
        /// </summary>
        public void TableColorChanged(Color color)
        {
            FTComponent comp = circ.FindComponent(comp_id);
            if (comp == null)
            {
                Close();
                return;
            }

            table_color = color;

            UpdatePreview(comp);
        }

        /// <summary>
        /// Renders pending font and colour settings without touching the component. A clone with
        /// origin 0,0, rotation 0 and scale 1 goes into a temporary circuit, runs through the
        /// generation steps and is drawn into a new bitmap the size of the box. On an exception the
        /// method returns without assigning an image.
        /// </summary>
        private void UpdatePreview(FTComponent comp)
        {
            using (Graphics e = PreviewBox.CreateGraphics())
            {
                try
                {
                    // The previous bitmap is disposed before it is replaced, so repeated previews
                    // do not pile up images.
                    Bitmap result_image = (Bitmap)(this.PreviewBox.Image);
                    if (result_image != null)
                    {
                        result_image.Dispose();
                    }

                    result_image = new Bitmap(this.PreviewBox.ClientRectangle.Width, this.PreviewBox.ClientRectangle.Height);

                    using (Graphics g = Graphics.FromImage(result_image))
                    {
                        g.Clear(Color.FromKnownColor(KnownColor.Window));

                        FTCircuit fake_circ = new FTCircuit(circ.owner);

                        FTComponent small_comp = comp.Clone(true, true, true);
                        // Only the clone's settings object is changed here, with the dialog's
                        // pending values.
                        FTCircuit.SwitchingTableSettings par = small_comp.GraphProps.text_box.SwitchingElementsTable;

                        par.font_name = this.font_name;
                        par.font_size = this.font_size;
                        par.font_style = this.font_style;
                        par.font_color = this.font_color;
                        par.table_color = this.table_color;

                        small_comp.GraphProps.origin = new PointD(0, 0);
                        small_comp.GraphProps.rotation = 0;
                        small_comp.GraphProps.scale_x = small_comp.GraphProps.scale_y = 1;

                        fake_circ.Components.Add(small_comp);

                        bool break_contacts_replaced_by_connected_circuits; 
                        // The generation result replaces the temporary circuit's component list
                        // before drawing; the real circuit and project are passed as context, and
                        // the font size comes from the option setting.
                        fake_circ.Components = FTCircuit.RunGenerationSteps(fake_circ.Components, circ, prj, null, out break_contacts_replaced_by_connected_circuits, null, null,
                                                                null, GalriVia.Options.FTOptions.ContactImageFontSize.Value, null, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory());

                        fake_circ.DrawPage(g, -1, new SizeD(0, 0), 1, false, true, null);
                    }

                    this.PreviewBox.Image = result_image;
                    return;
                }
                catch
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Runs each time the form gains focus. It re-translates the controls and, unless locked,
        /// calls SetupDialog, so values not yet applied are replaced by the stored ones after any
        /// switch to another window. Then it selects the component alone and redraws all views.
        /// </summary>
        private void Dialog_Activated(object sender, EventArgs e)
        {
            try
            {
                FTComponent comp = circ.FindComponent(comp_id);
                if (comp == null)
                {
                    Close();
                    return;
                }

                SharedResources.TranslateControls(this);

                // Locked while a picker is open, so closing a picker does not reset the pending
                // values.
                if (!dialog_locked)
                {
                    SetupDialog();
                }

                circ.DeselectAll();
                comp.SelectObject();

                InvalidateAllViews(circ, true);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Applies first, then activates the parent before closing, so focus returns to it.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            this.ButtonApply_Click(sender, e);

            parent_form.Activate();

            Close();
        }

    /// <summary>
    /// Writes the pending settings to the component inside one undo step. PrepareUndo comes before
    /// any change, and AddUndoAction and UpdateTextLinks come after, all inside
    /// BeginUpdate/EndUpdate. It then reloads the dialog from the stored values.
    /// </summary>
    private void ButtonApply_Click(object sender, System.EventArgs e)
    {
      FTComponent comp = circ.FindComponent(comp_id);
      if (comp == null)
      {
        Close();
        return;
      }
      
        circ.BeginUpdate(false);

        circ.SetChangedFlag();
        circ.PrepareUndo(true);

        comp.changed = true;

        comp.GraphProps.text_box.SwitchingElementsTable.font_name = this.font_name;
        comp.GraphProps.text_box.SwitchingElementsTable.font_style = this.font_style;
        comp.GraphProps.text_box.SwitchingElementsTable.font_size = this.font_size;
        comp.GraphProps.text_box.SwitchingElementsTable.font_color = this.font_color;
        comp.GraphProps.text_box.SwitchingElementsTable.table_color = this.table_color;

        // The assignments run in order; if a text box does not parse, the values before it are
        // kept and the rest are not written. For example, "abc" in scale X keeps the new alignment
        // but leaves scale Y and rotation as stored.
        try
        {
            comp.GraphProps.text_box.SwitchingElementsTable.align_right = radioButtonRight.Checked;
            comp.GraphProps.text_box.SwitchingElementsTable.align_bottom = radioButtonBottom.Checked;
            // A comma is turned into a point before parsing, so "1,5" becomes 1.5.
            comp.GraphProps.scale_x = double.Parse(this.textBoxScaleX.Text.Replace(',', '.'), number_format);
            comp.GraphProps.scale_y = double.Parse(this.textBoxScaleY.Text.Replace(',', '.'), number_format);
            comp.GraphProps.rotation = double.Parse(this.textBoxRotation.Text.Replace(',', '.'), number_format);
        }
        catch
        {
        }

        if (this.prj != null)
        {
          prj.SetChangedFlag(this.circ);
        }

        circ.AddUndoAction("~ActionEditComponentProperties", true, false, -1, false, false);

        FTCircuit.UpdateTextLinks(circ, prj, circ._f132f_);
        circ.EndUpdate();
        
        InvalidateAllViews(circ, false);

    // The reload shows what was actually stored, so a value that failed to parse is replaced by
    // the stored number.
    SetupDialog();
  }


      /// <summary>
      /// Writes nothing; pending values are dropped with the form.
      /// </summary>
      private void ButtonCancel_Click(object sender, EventArgs e)
      {
        this.parent_form.Activate();
        Close();
      }

      private void buttonSetFont_Click(object sender, EventArgs e)
      {
            // The lock keeps Dialog_Activated from reloading when the modal picker closes and this
            // form is activated again.
            dialog_locked = true;

            try
            {
                FTComponent comp = circ.FindComponent(comp_id);
                if (comp == null)
                {
                    Close();
                    return;
                }
            
                if (this.fontDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the name, size and style are taken; the picker's font colour is not
                    // read.
                    this.font_name = this.fontDialog.Font.Name;
                    this.font_size = fontDialog.Font.Size;
                    this.font_style = fontDialog.Font.Style;
                    
                    UpdatePreview(comp);
                }
            }
            catch
            {
            }

            dialog_locked = false;
      }

      private void buttonSetColor_Click(object sender, EventArgs e)
      {
            // Locked for the same reason as the font picker; this changes only the font colour,
            // not the table colour.
            dialog_locked = true;

            try
            {
                FTComponent comp = circ.FindComponent(comp_id);
                if (comp == null)
                {
                    Close();
                    return;
                }
            
                if (this.colorDialog.ShowDialog(this) == DialogResult.OK)
                {
                    font_color = colorDialog.Color;
                    UpdatePreview(comp);
                }
            }
            catch
            {
            }

            dialog_locked = false;
      }

      private void Dialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
      {
        // Unregisters this form with the host and clears the circuit highlights.
        RemoveObjectPropsForms(this);

        circ.ClearHighlights();

        // Pages still in the tab control are disposed with the form, so they are dropped from the
        // list; only pages removed by HideTabPage are disposed here, since they are no longer
        // child controls.
        foreach (TabPage page in tabControl.TabPages)
        {
          if (hidden_pages.Contains(page))
          {
            hidden_pages.Remove(page);
          }
        }

        foreach (TabPage page in hidden_pages)
        {
          page.Dispose();
        }
      }

      /// <summary>
      /// Open the help
      /// </summary>
      private void buttonHelp_Click(object sender, System.EventArgs e)
      {
        SharedResources.OpenHelp(this, "dialog-switching-elements-table");

      }

      private void HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
      {
          // Cancelling the event stops its further handling; help is opened directly instead.
          e.Cancel = true;

          this.buttonHelp_Click(sender, new EventArgs());
      }

      /// <summary>
      /// Given to the colour control as its activate callback, so that control can hold the same
      /// lock as the pickers.
      /// </summary>
      public void LockDialog(bool do_lock)
      {
        dialog_locked = do_lock;
      }

      /// <summary>
      /// Removes the page from the tab control and records it once, so FormClosed can dispose it.
      /// </summary>
      private void HideTabPage(TabPage page)
      {
        if (tabControl.TabPages.Contains(page))
        {
          tabControl.TabPages.Remove(page);
          if (!hidden_pages.Contains(page))
          {
            hidden_pages.Add(page);
          }
        }
      }

      /// <summary>
      /// Load the form
      /// </summary>
      private void Dialog_Load(object sender, System.EventArgs e)
      {
        // The appearance tab is always hidden when the form loads.
        colorControlTable.activate_callback = new ActivateCallBackDelegate(this.LockDialog);
        
        HideTabPage(tabPageAppearance);
      }
      /// <summary>
      /// Reset the form to default values
      /// </summary>
      private void buttonReset_Click(object sender, System.EventArgs e)
      {
        // Resets only the placement controls; nothing is stored until Apply, and font and colours
        // are left alone.
        textBoxScaleX.Text = "1";
        textBoxScaleY.Text = "1";
        textBoxRotation.Text = "0";

        radioButtonLeft.Checked = true;
        radioButtonTop.Checked = true;
      }
      /// <summary>
      /// Reapplies the animated highlight to the remembered component and line on each tick, until
      /// the counter runs out.
      /// </summary>
      public void HighlightTimer_Tick(object state, EventArgs myEventArgs)
      {
          try
          {
              // When the circuit reports a change or _f2f45_ is set, the tick does nothing and the
              // counter is not decremented.
              if (highlight_circ != null && highlight_circ.Changed == false && highlight_circ._f2f45_ == false)
              {
                  FTComponent ref_comp = highlight_circ.FindComponent(highlight_comp_id);
                  FTLine ref_line = highlight_circ.FindLine(highlight_line_id);

                  // Post-decrement: from 10 the check fails for 10 down to 1 and passes at 0, so
                  // 11 counting ticks run, about 1.1 s at 100 ms.
                  if (highlight_count-- <= 0)
                  {
                      highlight_timer.Stop();
                      highlight_circ = null;
                      highlight_comp_id = 0;
                  }

                  // ref_comp was looked up before the reset, so the last tick still applies the
                  // state once.
                  if (ref_comp != null)
                  {
                      ref_comp.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                  }

                  if (ref_line != null)
                  {
                      ref_line.GraphProps._f352f_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                  }
              }
          }
          catch
          {
          }
      }

      /// <summary>
      /// Handles clicks on the button column only; header clicks have index -1 and are ignored. The
      /// circuit and ID are read from the row's first and third cells.
      /// </summary>
      private void dataGridViewContacts_CellClick(object sender, DataGridViewCellEventArgs e)
      {
            try
            {
                int selectedRow = e.RowIndex;
                int selectedColumn = e.ColumnIndex;

                if (selectedRow < 0 || selectedColumn < 0)
                {
                    return;
                }

                DataGridViewRow ref_dgvr = dataGridViewContacts.Rows[selectedRow];

                if (ref_dgvr.Tag != null && !ref_dgvr.IsNewRow && ref_dgvr.Cells[selectedColumn] is DataGridViewButtonCell)
                {
                    DataGridViewCell ref_dgvc = ref_dgvr.Cells[0];
                    if (ref_dgvc.Tag != null && ref_dgvc.Tag is long)
                    {
                        FTCircuit ref_circ = (FTCircuit)ref_dgvr.Cells[2].Tag;
                        if (ref_circ != null)
                        {
                            try
                            {
                                long id = (long)ref_dgvc.Tag;

                                FTComponent comp = ref_circ.FindComponent(id);

                                if (comp != null && comp != null && comp.object_type == FTObject.ObjectType.Component)
                                {
                                    // Clears the animated highlight from every component on the
                                    // target page before the new one is set.
                                    ref_circ.BeginUpdate(false);

                                    foreach (FTComponent small_comp in ref_circ.Components)
                                    {
                                        small_comp.GraphProps._f3530_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                    }

                                    InvalidateAllViews(ref_circ, false);

                                    // Pending edits are applied before switching pages. Apply ends
                                    // in SetupDialog, which rebuilds the grid, so only local
                                    // values are used after this.
                                    this.ButtonApply_Click(sender, e);

                                    SetCircuitViewCallBack(ref_circ);

                                    if (comp.GraphProps.visible)
                                    {
                                        // Hidden components are not flashed; for visible ones the
                                        // timer restarts with a fresh count of 10.
                                        comp.GraphProps._f352f_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);

                                        highlight_circ = ref_circ;
                                        highlight_comp_id = comp.ID;
                                        highlight_count = 10;
                                        highlight_timer.Start();
                                    }

                                    ref_circ.SetChangedFlag();
                                    ref_circ.EndUpdate();
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }
      }

      /// <summary>
      /// Mirrors the grid selection onto the circuits. It gathers the distinct circuits and
      /// components of the selected rows, deselects and unhighlights each circuit, then selects the
      /// components. EndUpdate and a redraw follow for each circuit.
      /// </summary>
      private void dataGridViewContacts_SelectionChanged(object sender, EventArgs e)
      {
        if (dialog_locked)
        {
            return;
        }

        try
        {
            List<FTCircuit> ref_circ_list = new List<FTCircuit>();
            FTCircuit.ComponentList<FTComponent> comp_list = new FTCircuit.ComponentList<FTComponent>();

            foreach (DataGridViewRow ref_dgvr in dataGridViewContacts.SelectedRows)
            {
                if (ref_dgvr.Tag != null && !ref_dgvr.IsNewRow)
                {
                    DataGridViewCell ref_dgvc = ref_dgvr.Cells[0];
                    if (ref_dgvc.Tag != null && ref_dgvc.Tag is long)
                    {
                        FTCircuit ref_circ = (FTCircuit)ref_dgvr.Cells[2].Tag;
                        if (ref_circ != null)
                        {
                            if (!ref_circ_list.Contains(ref_circ))
                            {
                                ref_circ_list.Add(ref_circ);
                            }

                            try
                            {
                                long id = (long)ref_dgvc.Tag;

                                FTComponent comp = ref_circ.FindComponent(id);
                                if (!comp_list.Contains(comp))
                                {
                                    comp_list.Add(comp);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            // Every circuit is cleared before any component is selected, so a selection made in
            // one circuit is not undone by clearing another later.
            foreach (FTCircuit ref_circ in ref_circ_list)
            {
                ref_circ.BeginUpdate(false);

                ref_circ.DeselectAll();

                foreach (FTComponent small_comp in ref_circ.Components)
                {
                    small_comp.GraphProps._f3530_(FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                }
            }

            foreach (FTComponent comp in comp_list)
            {
                comp.SelectObject();
            }

            foreach (FTCircuit ref_circ in ref_circ_list)
            {
                ref_circ.EndUpdate();

                ref_circ.SetChangedFlag();

                InvalidateAllViews(ref_circ, false);
            }
        }
        catch
        {
        }
      }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on the disposing path; base disposal always
            // runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region windows form designer generated code

        /// <summary>
        /// Pages removed by HideTabPage; they stay here until FormClosed disposes them.
        /// </summary>
        private List<TabPage> hidden_pages = new List<TabPage>();

        public System.Windows.Forms.Button ButtonApply;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPagePrintOptions;
        private System.Windows.Forms.GroupBox groupBoxTable;
        private ColorControl colorControlTable;
        private System.Windows.Forms.Label labelColor;
        private PictureBox PreviewBox;
        private Button buttonSetColor;
        private Button buttonSetFont;
        private TabPage tabPageDrawing;
        private Button buttonReset;
        private GroupBox groupBoxAnchor;
        private GroupBox groupBoxVertical;
        private RadioButton radioButtonTop;
        private RadioButton radioButtonBottom;
        private GroupBox groupBoxHorizontal;
        private RadioButton radioButtonRight;
        private RadioButton radioButtonLeft;

        private GroupBox groupBoxScale;
        private Label labelY;
        private Label labelX;
        private TextBox textBoxScaleX;
        private TextBox textBoxScaleY;
        private Label labelDegrees;
        private Label labelRotation;
        private TextBox textBoxRotation;
        private TabPage tabPageAppearance;
        private ColorDialog colorDialog;
        private FontDialog fontDialog;
        private TabPage tabPageContacts;
        private DataGridView dataGridViewContacts;
        /// <summary>
        /// The column order matches the cell order in FillContactsGrid; the grid handlers read
        /// Cells[0] for the ID and Cells[2] for the circuit.
        /// </summary>
        private DataGridViewTextBoxColumn ColumnContact;
        private DataGridViewTextBoxColumn ColumnCurrentPath;
        private DataGridViewTextBoxColumn Circuit;
        private DataGridViewButtonColumn ColumnFindTarget;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(switch_contact_dialog));
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ButtonApply = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageContacts = new System.Windows.Forms.TabPage();
            this.dataGridViewContacts = new System.Windows.Forms.DataGridView();
            this.ColumnContact = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCurrentPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Circuit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFindTarget = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tabPagePrintOptions = new System.Windows.Forms.TabPage();
            this.groupBoxTable = new System.Windows.Forms.GroupBox();
            this.colorControlTable = new LineCtrls.ColorControl();
            this.labelColor = new System.Windows.Forms.Label();
            this.PreviewBox = new System.Windows.Forms.PictureBox();
            this.buttonSetColor = new System.Windows.Forms.Button();
            this.buttonSetFont = new System.Windows.Forms.Button();
            this.tabPageDrawing = new System.Windows.Forms.TabPage();
            this.buttonReset = new System.Windows.Forms.Button();
            this.groupBoxAnchor = new System.Windows.Forms.GroupBox();
            this.groupBoxVertical = new System.Windows.Forms.GroupBox();
            this.radioButtonTop = new System.Windows.Forms.RadioButton();
            this.radioButtonBottom = new System.Windows.Forms.RadioButton();
            this.groupBoxHorizontal = new System.Windows.Forms.GroupBox();
            this.radioButtonRight = new System.Windows.Forms.RadioButton();
            this.radioButtonLeft = new System.Windows.Forms.RadioButton();
            this.groupBoxScale = new System.Windows.Forms.GroupBox();
            this.labelY = new System.Windows.Forms.Label();
            this.labelX = new System.Windows.Forms.Label();
            this.textBoxScaleX = new System.Windows.Forms.TextBox();
            this.textBoxScaleY = new System.Windows.Forms.TextBox();
            this.labelDegrees = new System.Windows.Forms.Label();
            this.labelRotation = new System.Windows.Forms.Label();
            this.textBoxRotation = new System.Windows.Forms.TextBox();
            this.tabPageAppearance = new System.Windows.Forms.TabPage();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.tabControl.SuspendLayout();
            this.tabPageContacts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContacts)).BeginInit();
            this.tabPagePrintOptions.SuspendLayout();
            this.groupBoxTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).BeginInit();
            this.tabPageDrawing.SuspendLayout();
            this.groupBoxAnchor.SuspendLayout();
            this.groupBoxVertical.SuspendLayout();
            this.groupBoxHorizontal.SuspendLayout();
            this.groupBoxScale.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(352, 310);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 21;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(256, 310);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 20;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(175, 310);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 19;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(94, 310);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 18;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageContacts);
            this.tabControl.Controls.Add(this.tabPagePrintOptions);
            this.tabControl.Controls.Add(this.tabPageDrawing);
            this.tabControl.Controls.Add(this.tabPageAppearance);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(415, 286);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageContacts
            // 
            this.tabPageContacts.Controls.Add(this.dataGridViewContacts);
            this.tabPageContacts.Location = new System.Drawing.Point(4, 22);
            this.tabPageContacts.Name = "tabPageContacts";
            this.tabPageContacts.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageContacts.Size = new System.Drawing.Size(407, 260);
            this.tabPageContacts.TabIndex = 5;
            this.tabPageContacts.Text = "~TabPageElectricContacts";
            this.tabPageContacts.UseVisualStyleBackColor = true;
            // 
            // dataGridViewContacts
            // 
            this.dataGridViewContacts.AllowUserToAddRows = false;
            this.dataGridViewContacts.AllowUserToDeleteRows = false;
            this.dataGridViewContacts.AllowUserToResizeRows = false;
            this.dataGridViewContacts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewContacts.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewContacts.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewContacts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewContacts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewContacts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnContact,
            this.ColumnCurrentPath,
            this.Circuit,
            this.ColumnFindTarget});
            this.dataGridViewContacts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewContacts.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewContacts.Name = "dataGridViewContacts";
            this.dataGridViewContacts.RowHeadersVisible = false;
            this.dataGridViewContacts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewContacts.Size = new System.Drawing.Size(401, 254);
            this.dataGridViewContacts.TabIndex = 0;
            this.dataGridViewContacts.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewContacts_CellClick);
            this.dataGridViewContacts.SelectionChanged += new System.EventHandler(this.dataGridViewContacts_SelectionChanged);
            // 
            // ColumnContact
            // 
            this.ColumnContact.HeaderText = "~ColumnHeaderElectricContact";
            this.ColumnContact.Name = "ColumnContact";
            this.ColumnContact.ReadOnly = true;
            // 
            // ColumnCurrentPath
            // 
            this.ColumnCurrentPath.HeaderText = "~ElectricCurrentPath";
            this.ColumnCurrentPath.Name = "ColumnCurrentPath";
            this.ColumnCurrentPath.ReadOnly = true;
            // 
            // Circuit
            // 
            this.Circuit.HeaderText = "~MenuItemCircuitPage";
            this.Circuit.Name = "Circuit";
            this.Circuit.ReadOnly = true;
            // 
            // ColumnFindTarget
            // 
            this.ColumnFindTarget.HeaderText = "~ButtonFindTarget";
            this.ColumnFindTarget.Name = "ColumnFindTarget";
            // 
            // tabPagePrintOptions
            // 
            this.tabPagePrintOptions.Controls.Add(this.groupBoxTable);
            this.tabPagePrintOptions.Controls.Add(this.PreviewBox);
            this.tabPagePrintOptions.Controls.Add(this.buttonSetColor);
            this.tabPagePrintOptions.Controls.Add(this.buttonSetFont);
            this.tabPagePrintOptions.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrintOptions.Name = "tabPagePrintOptions";
            this.tabPagePrintOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePrintOptions.Size = new System.Drawing.Size(407, 260);
            this.tabPagePrintOptions.TabIndex = 2;
            this.tabPagePrintOptions.Text = "~TabPrintOptions";
            this.tabPagePrintOptions.UseVisualStyleBackColor = true;
            // 
            // groupBoxTable
            // 
            this.groupBoxTable.Controls.Add(this.colorControlTable);
            this.groupBoxTable.Controls.Add(this.labelColor);
            this.groupBoxTable.Location = new System.Drawing.Point(6, 210);
            this.groupBoxTable.Name = "groupBoxTable";
            this.groupBoxTable.Size = new System.Drawing.Size(395, 44);
            this.groupBoxTable.TabIndex = 2;
            this.groupBoxTable.TabStop = false;
            this.groupBoxTable.Text = "~LabelSwitchingTable";
            // 
            // colorControlTable
            // 
            this.colorControlTable.color = System.Drawing.Color.Black;
            this.colorControlTable.Location = new System.Drawing.Point(100, 17);
            this.colorControlTable.Name = "colorControlTable";
            this.colorControlTable.Size = new System.Drawing.Size(128, 21);
            this.colorControlTable.TabIndex = 1;
            // 
            // labelColor
            // 
            this.labelColor.AutoSize = true;
            this.labelColor.Location = new System.Drawing.Point(6, 22);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(64, 13);
            this.labelColor.TabIndex = 0;
            this.labelColor.Text = "~LabelColor";
            // 
            // PreviewBox
            // 
            this.PreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PreviewBox.Location = new System.Drawing.Point(6, 44);
            this.PreviewBox.Name = "PreviewBox";
            this.PreviewBox.Size = new System.Drawing.Size(395, 160);
            this.PreviewBox.TabIndex = 17;
            this.PreviewBox.TabStop = false;
            // 
            // buttonSetColor
            // 
            this.buttonSetColor.Location = new System.Drawing.Point(123, 15);
            this.buttonSetColor.Name = "buttonSetColor";
            this.buttonSetColor.Size = new System.Drawing.Size(111, 23);
            this.buttonSetColor.TabIndex = 1;
            this.buttonSetColor.Text = "~ButtonColor";
            this.buttonSetColor.UseVisualStyleBackColor = true;
            this.buttonSetColor.Click += new System.EventHandler(this.buttonSetColor_Click);
            // 
            // buttonSetFont
            // 
            this.buttonSetFont.Location = new System.Drawing.Point(6, 15);
            this.buttonSetFont.Name = "buttonSetFont";
            this.buttonSetFont.Size = new System.Drawing.Size(111, 23);
            this.buttonSetFont.TabIndex = 0;
            this.buttonSetFont.Text = "~ButtonFont";
            this.buttonSetFont.UseVisualStyleBackColor = true;
            this.buttonSetFont.Click += new System.EventHandler(this.buttonSetFont_Click);
            // 
            // tabPageDrawing
            // 
            this.tabPageDrawing.Controls.Add(this.buttonReset);
            this.tabPageDrawing.Controls.Add(this.groupBoxAnchor);
            this.tabPageDrawing.Controls.Add(this.groupBoxScale);
            this.tabPageDrawing.Controls.Add(this.labelDegrees);
            this.tabPageDrawing.Controls.Add(this.labelRotation);
            this.tabPageDrawing.Controls.Add(this.textBoxRotation);
            this.tabPageDrawing.Location = new System.Drawing.Point(4, 22);
            this.tabPageDrawing.Name = "tabPageDrawing";
            this.tabPageDrawing.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDrawing.Size = new System.Drawing.Size(407, 260);
            this.tabPageDrawing.TabIndex = 3;
            this.tabPageDrawing.Text = "~TabDrawingProperties";
            this.tabPageDrawing.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(283, 231);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(118, 23);
            this.buttonReset.TabIndex = 15;
            this.buttonReset.Text = "~ButtonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // groupBoxAnchor
            // 
            this.groupBoxAnchor.Controls.Add(this.groupBoxVertical);
            this.groupBoxAnchor.Controls.Add(this.groupBoxHorizontal);
            this.groupBoxAnchor.Location = new System.Drawing.Point(6, 6);
            this.groupBoxAnchor.Name = "groupBoxAnchor";
            this.groupBoxAnchor.Size = new System.Drawing.Size(324, 102);
            this.groupBoxAnchor.TabIndex = 0;
            this.groupBoxAnchor.TabStop = false;
            this.groupBoxAnchor.Text = "~LabelAnchorPosition";
            // 
            // groupBoxVertical
            // 
            this.groupBoxVertical.Controls.Add(this.radioButtonTop);
            this.groupBoxVertical.Controls.Add(this.radioButtonBottom);
            this.groupBoxVertical.Location = new System.Drawing.Point(168, 19);
            this.groupBoxVertical.Name = "groupBoxVertical";
            this.groupBoxVertical.Size = new System.Drawing.Size(150, 74);
            this.groupBoxVertical.TabIndex = 1;
            this.groupBoxVertical.TabStop = false;
            this.groupBoxVertical.Text = "~VerticalAlignment";
            // 
            // radioButtonTop
            // 
            this.radioButtonTop.AutoSize = true;
            this.radioButtonTop.Location = new System.Drawing.Point(6, 19);
            this.radioButtonTop.Name = "radioButtonTop";
            this.radioButtonTop.Size = new System.Drawing.Size(97, 17);
            this.radioButtonTop.TabIndex = 0;
            this.radioButtonTop.TabStop = true;
            this.radioButtonTop.Text = "~TopAlignment";
            this.radioButtonTop.UseVisualStyleBackColor = true;
            // 
            // radioButtonBottom
            // 
            this.radioButtonBottom.AutoSize = true;
            this.radioButtonBottom.Location = new System.Drawing.Point(6, 43);
            this.radioButtonBottom.Name = "radioButtonBottom";
            this.radioButtonBottom.Size = new System.Drawing.Size(111, 17);
            this.radioButtonBottom.TabIndex = 1;
            this.radioButtonBottom.TabStop = true;
            this.radioButtonBottom.Text = "~BottomAlignment";
            this.radioButtonBottom.UseVisualStyleBackColor = true;
            // 
            // groupBoxHorizontal
            // 
            this.groupBoxHorizontal.Controls.Add(this.radioButtonRight);
            this.groupBoxHorizontal.Controls.Add(this.radioButtonLeft);
            this.groupBoxHorizontal.Location = new System.Drawing.Point(6, 19);
            this.groupBoxHorizontal.Name = "groupBoxHorizontal";
            this.groupBoxHorizontal.Size = new System.Drawing.Size(150, 74);
            this.groupBoxHorizontal.TabIndex = 0;
            this.groupBoxHorizontal.TabStop = false;
            this.groupBoxHorizontal.Text = "~HorizontalAlignment";
            // 
            // radioButtonRight
            // 
            this.radioButtonRight.AutoSize = true;
            this.radioButtonRight.Location = new System.Drawing.Point(6, 43);
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.Size = new System.Drawing.Size(103, 17);
            this.radioButtonRight.TabIndex = 1;
            this.radioButtonRight.TabStop = true;
            this.radioButtonRight.Text = "~RightAlignment";
            this.radioButtonRight.UseVisualStyleBackColor = true;
            // 
            // radioButtonLeft
            // 
            this.radioButtonLeft.AutoSize = true;
            this.radioButtonLeft.Location = new System.Drawing.Point(6, 19);
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.Size = new System.Drawing.Size(96, 17);
            this.radioButtonLeft.TabIndex = 0;
            this.radioButtonLeft.TabStop = true;
            this.radioButtonLeft.Text = "~LeftAlignment";
            this.radioButtonLeft.UseVisualStyleBackColor = true;
            // 
            // groupBoxScale
            // 
            this.groupBoxScale.Controls.Add(this.labelY);
            this.groupBoxScale.Controls.Add(this.labelX);
            this.groupBoxScale.Controls.Add(this.textBoxScaleX);
            this.groupBoxScale.Controls.Add(this.textBoxScaleY);
            this.groupBoxScale.Location = new System.Drawing.Point(6, 114);
            this.groupBoxScale.Name = "groupBoxScale";
            this.groupBoxScale.Size = new System.Drawing.Size(324, 46);
            this.groupBoxScale.TabIndex = 1;
            this.groupBoxScale.TabStop = false;
            this.groupBoxScale.Text = "~LabelScale";
            // 
            // labelY
            // 
            this.labelY.AutoSize = true;
            this.labelY.Location = new System.Drawing.Point(150, 22);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(12, 13);
            this.labelY.TabIndex = 2;
            this.labelY.Text = "y";
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Location = new System.Drawing.Point(4, 22);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(12, 13);
            this.labelX.TabIndex = 0;
            this.labelX.Text = "x";
            // 
            // textBoxScaleX
            // 
            this.textBoxScaleX.Location = new System.Drawing.Point(22, 19);
            this.textBoxScaleX.Name = "textBoxScaleX";
            this.textBoxScaleX.Size = new System.Drawing.Size(87, 20);
            this.textBoxScaleX.TabIndex = 1;
            // 
            // textBoxScaleY
            // 
            this.textBoxScaleY.Location = new System.Drawing.Point(168, 19);
            this.textBoxScaleY.Name = "textBoxScaleY";
            this.textBoxScaleY.Size = new System.Drawing.Size(87, 20);
            this.textBoxScaleY.TabIndex = 3;
            // 
            // labelDegrees
            // 
            this.labelDegrees.AutoSize = true;
            this.labelDegrees.Location = new System.Drawing.Point(250, 175);
            this.labelDegrees.Name = "labelDegrees";
            this.labelDegrees.Size = new System.Drawing.Size(90, 13);
            this.labelDegrees.TabIndex = 4;
            this.labelDegrees.Text = "~AngularDegrees";
            // 
            // labelRotation
            // 
            this.labelRotation.AutoSize = true;
            this.labelRotation.Location = new System.Drawing.Point(33, 175);
            this.labelRotation.Name = "labelRotation";
            this.labelRotation.Size = new System.Drawing.Size(80, 13);
            this.labelRotation.TabIndex = 2;
            this.labelRotation.Text = "~LabelRotation";
            // 
            // textBoxRotation
            // 
            this.textBoxRotation.Location = new System.Drawing.Point(157, 172);
            this.textBoxRotation.Name = "textBoxRotation";
            this.textBoxRotation.Size = new System.Drawing.Size(87, 20);
            this.textBoxRotation.TabIndex = 3;
            // 
            // tabPageAppearance
            // 
            this.tabPageAppearance.Location = new System.Drawing.Point(4, 22);
            this.tabPageAppearance.Name = "tabPageAppearance";
            this.tabPageAppearance.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAppearance.Size = new System.Drawing.Size(407, 260);
            this.tabPageAppearance.TabIndex = 4;
            this.tabPageAppearance.Text = "~TabAppearance";
            this.tabPageAppearance.UseVisualStyleBackColor = true;
            // 
            // switch_contact_dialog
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(439, 345);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "switch_contact_dialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleSwitchingElementsTablePropsProperties";
            this.Activated += new System.EventHandler(this.Dialog_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Dialog_FormClosed);
            this.Load += new System.EventHandler(this.Dialog_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPageContacts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContacts)).EndInit();
            this.tabPagePrintOptions.ResumeLayout(false);
            this.groupBoxTable.ResumeLayout(false);
            this.groupBoxTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).EndInit();
            this.tabPageDrawing.ResumeLayout(false);
            this.tabPageDrawing.PerformLayout();
            this.groupBoxAnchor.ResumeLayout(false);
            this.groupBoxVertical.ResumeLayout(false);
            this.groupBoxVertical.PerformLayout();
            this.groupBoxHorizontal.ResumeLayout(false);
            this.groupBoxHorizontal.PerformLayout();
            this.groupBoxScale.ResumeLayout(false);
            this.groupBoxScale.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
  }
}
