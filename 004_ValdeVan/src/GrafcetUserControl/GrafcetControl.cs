using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GrafcetUserControl
{
    /// <summary>
    /// The GRAFCET action control (GrafcetDialog) under the names the action properties dialog uses.
    /// </summary>
    public class GrafcetControl : GrafcetDialog
    {
        public GetStringListDelegate _f4b8f_ { set { GrafcetsCallback = value; } }
        public GetStringTreeDelegate _f4b90_ { set { VariablesCallback = value; } }
        public GetStringListDelegate _f4b91_ { set { StepsCallback = value; } }
        public GetStringListDelegate _f4b92_ { set { VariablesOutputCallback = value; } }
        public LockDialogDelegate _f4b93_ { set { LockDialogCallback = value; } }
        public Actions _f4b94_ { get { return action; } set { action = value; } }
        public string _f4b95_ { get { return formulaConditionText; } set { formulaConditionText = value; } }
        public string _f4b96_ { get { return descriptionConditionText; } set { descriptionConditionText = value; } }
        public string _f4b97_ { get { return variablesOutputText; } set { variablesOutputText = value; } }
        public string _f4b98_ { get { return descriptionActionText; } set { descriptionActionText = value; } }
        public string _f4b99_ { get { return formulaActionText; } set { formulaActionText = value; } }
        public bool _f4b9a_ { get { return showDescriptionAction; } set { showDescriptionAction = value; } }
        public bool _f4b9b_ { get { return showDescriptionCondition; } set { showDescriptionCondition = value; } }
        public bool _f4b9c_ { get { return HideNormalTypes; } set { HideNormalTypes = value; } }
        public bool _f4b9d_ { get { return CanBrowseSteps; } set { CanBrowseSteps = value; } }
        public void _f4bae_(Dictionary<string, string> translations) { AssignTranslations(translations); }
    }

    /// <summary>
    /// Edits a GRAFCET transition: its name, condition (formula), description and target information.
    /// </summary>
    public class GrafcetTransitionControl : UserControl
    {
        private readonly TextBox textBoxName = new TextBox { Dock = DockStyle.Top };
        private readonly FormulaControl formulaCondition = new FormulaControl { Dock = DockStyle.Top, IsCondition = true };
        private readonly CheckBox checkBoxShowDescription = new CheckBox { Dock = DockStyle.Top, Text = "~ShowDescription" };
        private readonly TextBox textBoxDescription = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 60 };
        private readonly Label labelTargetInfo = new Label { Dock = DockStyle.Top, Text = "~TargetInfo", AutoSize = true };
        private readonly TextBox textBoxTargetInfo = new TextBox { Dock = DockStyle.Top };
        private readonly Button buttonConditionVariables = new Button { Dock = DockStyle.Top, Text = "~BrowseVariables" };
        private GetStringListDelegate getConditionVariables;
        private LockDialogDelegate lockDialog;
        private Dictionary<Control, string> dicControls;
        private Dictionary<string, string> dicTranslations = new Dictionary<string, string>();

        public event EventHandler PreviewUpdateRequired;

        public GrafcetTransitionControl()
        {
            Controls.Add(buttonConditionVariables);
            Controls.Add(textBoxTargetInfo);
            Controls.Add(labelTargetInfo);
            Controls.Add(textBoxDescription);
            Controls.Add(checkBoxShowDescription);
            Controls.Add(formulaCondition);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "~Condition", AutoSize = true });
            Controls.Add(textBoxName);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "~Name", AutoSize = true });
            EventHandler changed = (s, e) => PreviewUpdateRequired?.Invoke(this, EventArgs.Empty);
            textBoxName.TextChanged += changed;
            textBoxDescription.TextChanged += changed;
            textBoxTargetInfo.TextChanged += changed;
            checkBoxShowDescription.CheckedChanged += changed;
            formulaCondition.PreviewUpdateRequired += changed;
            buttonConditionVariables.Click += ButtonConditionVariables_Click;
            dicControls = Translator.getControlDictionary(this);
        }

        /// <summary>Name of the transition.</summary>
        public string TransitionName { get { return textBoxName.Text; } set { textBoxName.Text = value; } }

        /// <summary>Condition of the transition (formula).</summary>
        public string _e9e_ { get { return formulaCondition.Formula; } set { formulaCondition.Formula = value; } }

        public string Description { get { return textBoxDescription.Text; } set { textBoxDescription.Text = value; } }

        public bool ShowDescription { get { return checkBoxShowDescription.Checked; } set { checkBoxShowDescription.Checked = value; } }

        /// <summary>Target information of the transition.</summary>
        public string TargetInfo { get { return textBoxTargetInfo.Text; } set { textBoxTargetInfo.Text = value; } }

        /// <summary>Whether the target information is shown.</summary>
        public bool TargetInfoVisible
        {
            get { return textBoxTargetInfo.Visible; }
            set { textBoxTargetInfo.Visible = labelTargetInfo.Visible = value; }
        }

        /// <summary>Gives the variables for the condition's variable browser.</summary>
        public GetStringTreeDelegate _f4b90_ { set { formulaCondition.GetVariablesCallback = value; } }

        /// <summary>Gives the variables used in conditions, offered by the variables button.</summary>
        public GetStringListDelegate ConditionVariablesCallback { get { return getConditionVariables; } set { getConditionVariables = value; } }

        public LockDialogDelegate _f4b93_
        {
            get { return lockDialog; }
            set { lockDialog = value; formulaCondition.LockDialog = value; }
        }

        public void _f4bae_(Dictionary<string, string> translations)
        {
            dicTranslations = translations;
            Translator.Translate(dicControls, translations);
            formulaCondition.Translate(translations);
        }

        private void ButtonConditionVariables_Click(object sender, EventArgs e)
        {
            List<string> variables = getConditionVariables?.Invoke();
            if (variables == null)
                return;
            using (var window = new GrafcetListWindow(variables))
            {
                window.Translate(dicTranslations);
                lockDialog?.Invoke(true);
                if (window.ShowDialog(this) == DialogResult.OK)
                    foreach (string variable in window.SelectedItems)
                        _e9e_ = (_e9e_ ?? string.Empty) + variable + " ";
                lockDialog?.Invoke(false);
            }
        }
    }
}
