using System;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using CompCtrls;

namespace GrafcetDialogs
{
    /// <summary>
    /// Small properties dialog of one Grafcet object: a column of text fields, each bound to one
    /// slot of the component (FTComponent.GetSlot / SetSlot), with OK, Apply and Cancel.
    /// Like the other Grafcet dialogs only the component ID is kept; Apply looks the component
    /// up again and closes the dialog when it is gone.
    /// </summary>
    public class GrafcetSlotDialog : Form
    {
        private readonly FTCircuit circ;
        private readonly Form parentWnd;
        private readonly InvalidateAllViewsDelegate invalidateAllViews;
        private readonly RemoveObjectPropsFormsDelegate removeObjectPropsForms;
        private readonly string[] slots;
        private readonly string undoText;
        private readonly TextBox[] boxes;

        /// <summary>The ID of the component this dialog edits.</summary>
        public long _f23e_ { get; }

        protected GrafcetSlotDialog(FTCircuit ref_circ, long id, Form parent_wnd,
            InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop,
            string title, string undo_text, string[] slots, string[] labels)
        {
            circ = ref_circ;
            _f23e_ = id;
            parentWnd = parent_wnd;
            invalidateAllViews = iav;
            removeObjectPropsForms = rop;
            this.slots = slots;
            undoText = undo_text;

            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoSize = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            boxes = new TextBox[slots.Length];
            for (int i = 0; i < slots.Length; i++)
            {
                table.Controls.Add(new Label { Text = labels[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                boxes[i] = new TextBox { Dock = DockStyle.Fill, Name = "textBox" + slots[i] };
                table.Controls.Add(boxes[i], 1, i);
            }

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(8) };
            var cancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel };
            var apply = new Button { Text = "~ButtonApply" };
            var ok = new Button { Text = "~ButtonOK" };
            ok.Click += (s, e) => { Apply(); parentWnd?.Activate(); Close(); };
            apply.Click += (s, e) => Apply();
            cancel.Click += (s, e) => { parentWnd?.Activate(); Close(); };
            buttons.Controls.AddRange(new Control[] { cancel, apply, ok });
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(table);
            Controls.Add(buttons);
            ClientSize = new Size(360, 60 + 30 * slots.Length);

            FormClosed += (s, e) => removeObjectPropsForms?.Invoke(this);
            SharedResources.TranslateControls(this);
        }

        /// <summary>The text a field shows (for tests and callers).</summary>
        public string GetFieldText(int index) => boxes[index].Text;

        /// <summary>Sets the text of a field (for tests and callers).</summary>
        public void SetFieldText(int index, string text) => boxes[index].Text = text;

        /// <summary>Fills the fields from the component's slots.</summary>
        public void SetupDialog()
        {
            FTComponent c = circ?.FindComponent(_f23e_);
            if (c == null)
                return;
            for (int i = 0; i < slots.Length; i++)
                boxes[i].Text = c.GetSlot(slots[i]) ?? string.Empty;
        }

        /// <summary>
        /// Writes the (trimmed) fields back into the component's slots as one undo step and
        /// redraws the views.
        /// </summary>
        public void Apply()
        {
            FTComponent c = circ?.FindComponent(_f23e_);
            if (c == null)
            {
                Close();
                return;
            }
            circ._f2f44_(false);
            circ.SetChangedFlag();
            circ._f2fb2_();
            c.changed = true;
            for (int i = 0; i < slots.Length; i++)
                c.SetSlot(slots[i], boxes[i].Text.Trim());
            circ._f3009_(undoText, true, false, -1, false, false);
            circ._f2f46_();
            circ._f2e58_();
            invalidateAllViews?.Invoke(circ, true);
            SetupDialog();
        }
    }

    /// <summary>
    /// Properties dialog of a Grafcet step (MoName "Grafcet.Step"): the step number ("name"),
    /// which the step symbol shows.
    /// </summary>
    public class GrafcetStepDialog : GrafcetSlotDialog
    {
        public GrafcetStepDialog(FTCircuit ref_circ, long id, Form parent_wnd,
                     InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, id, parent_wnd, iav, rop, "~GrafcetStep", "~StepEditProperties",
                   new[] { "name" }, new[] { "~LabelName" })
        {
        }
    }

    /// <summary>
    /// Properties dialog of a Grafcet partial chart (MoName "Grafcet.SubGrafcet"): its name
    /// (drawn as "G&lt;name&gt;") and the step that activates it ("ActivatedByStep").
    /// </summary>
    public class PartialGrafcetDialog : GrafcetSlotDialog
    {
        public PartialGrafcetDialog(FTCircuit ref_circ, long id, Form parent_wnd,
                     InvalidateAllViewsDelegate iav, RemoveObjectPropsFormsDelegate rop)
            : base(ref_circ, id, parent_wnd, iav, rop, "~GrafcetPartialChart", "~PartialChartEditProperties",
                   new[] { "name", "ActivatedByStep" }, new[] { "~LabelName", "~ActivatedByStep" })
        {
        }
    }
}
