using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace GrafcetUserControl
{
    /// <summary>
    /// Lets the user pick variables (name and description) for a GRAFCET formula.
    /// </summary>
    public class GrafcetVariableListWindow : Form
    {
        private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = true, HideSelection = false };
        private Dictionary<Control, string> dicControls;

        /// <summary>
        /// The names chosen (set when the window is closed with OK).
        /// </summary>
        public List<string> SelectedItems { get; private set; }

        public GrafcetVariableListWindow(Dictionary<string, string> variables)
        {
            Text = "~Variables";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            SelectedItems = new List<string>();
            listView.Columns.Add("~Name", 120);
            listView.Columns.Add("~Description", 240);
            if (variables != null)
            {
                var names = new List<string>(variables.Keys);
                using (var comparer = new NaturalComparer())
                    names.Sort(comparer);
                foreach (string name in names)
                    listView.Items.Add(new ListViewItem(new[] { name, variables[name] ?? string.Empty }));
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel };
            var buttonOK = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOK });
            Controls.Add(listView);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            listView.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            FormClosing += (s, e) =>
            {
                if (DialogResult == DialogResult.OK)
                    foreach (ListViewItem item in listView.SelectedItems)
                        SelectedItems.Add(item.Text);
            };
            dicControls = Translator.getControlDictionary(this);
        }

        public void Translate(Dictionary<string, string> dicT)
        {
            Translator.Translate(dicControls, dicT);
            if (dicT == null)
                return;
            foreach (ColumnHeader column in listView.Columns)
            {
                string text;
                if (dicT.TryGetValue(column.Text, out text))
                    column.Text = text;
            }
        }
    }

    /// <summary>
    /// Builds a time-dependent GRAFCET condition "t1/condition/t2" (delay before and after, in seconds).
    /// </summary>
    public class GrafcetTimeDependentConditionWindow : Form
    {
        private readonly NumericUpDown numericDelayOn = new NumericUpDown { DecimalPlaces = 2, Maximum = 100000, Dock = DockStyle.Fill };
        private readonly NumericUpDown numericDelayOff = new NumericUpDown { DecimalPlaces = 2, Maximum = 100000, Dock = DockStyle.Fill };
        private readonly FormulaControl formula = new FormulaControl { Dock = DockStyle.Fill };
        private Dictionary<Control, string> dicControls;

        /// <summary>
        /// The condition built, e.g. "2s/X1/0.5s"; a delay of 0 is left out ("2s/X1").
        /// </summary>
        public string _delayExpression
        {
            get
            {
                string condition = (formula.Formula ?? string.Empty).Trim();
                string result = condition;
                if (numericDelayOn.Value > 0)
                    result = numericDelayOn.Value.ToString(CultureInfo.InvariantCulture) + "s/" + result;
                if (numericDelayOff.Value > 0)
                    result = result + "/" + numericDelayOff.Value.ToString(CultureInfo.InvariantCulture) + "s";
                return result;
            }
        }

        public GetStringTreeDelegate CallbackVariables
        {
            set { formula.GetVariablesCallback = value; }
        }

        public GrafcetTimeDependentConditionWindow()
        {
            Text = "~TimeDependentCondition";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(380, 190);
            formula.IsCondition = false;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            layout.Controls.Add(new Label { Text = "~DelayOn", AutoSize = true }, 0, 0);
            layout.Controls.Add(numericDelayOn, 1, 0);
            layout.Controls.Add(new Label { Text = "~Condition", AutoSize = true }, 0, 1);
            layout.Controls.Add(formula, 1, 1);
            layout.Controls.Add(new Label { Text = "~DelayOff", AutoSize = true }, 0, 2);
            layout.Controls.Add(numericDelayOff, 1, 2);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var buttonCancel = new Button { Text = "~ButtonCancel", DialogResult = DialogResult.Cancel };
            var buttonOK = new Button { Text = "~ButtonOK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOK });
            Controls.Add(layout);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            dicControls = Translator.getControlDictionary(this);
        }

        public void Translate(Dictionary<string, string> dicT)
        {
            Translator.Translate(dicControls, dicT);
            formula.Translate(dicT);
        }
    }
}
