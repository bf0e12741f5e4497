/*
 * Edits a GRAFCET condition formula that lives in one text box. Each operator button inserts its
 * keyword at the caret, the browse button inserts the variable names picked in a list dialog, and
 * the delay button replaces the formula with the expression built in a time-dependent condition
 * dialog. Any change to the text, whether typed or inserted, raises PreviewUpdateRequired. The
 * host supplies the variable callback and the lock callback before the dialogs are used, and the
 * dictionary passed to Translate is also handed to every dialog this control opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace GrafcetUserControl
{
    /// <summary>
    /// Enthält die Logik des GrafcetConditionEditor Usercontrols
    /// </summary>
    public partial class GrafcetConditionEditor : UserControl
    {
        /// <summary>
        /// Supplies the variable names for the pickers; while it is null the browse button does
        /// nothing and the delay dialog gets no callback.
        /// </summary>
        private GetStringTreeDelegate getVariables;
        /// <summary>
        /// Called with true before a modal dialog opens and with false after it closes.
        /// </summary>
        private LockDialogDelegate lockManageVariableForm;

        /// <summary>
        /// Built in the constructor from the designer controls; these are the controls Translate
        /// relabels.
        /// </summary>
        private Dictionary<Control, string> dicControls = new Dictionary<Control, string>();
        /// <summary>
        /// Kept so that dialogs opened later get the same translations.
        /// </summary>
        private Dictionary<String, String> dicTranslations = new Dictionary<string, string>();

        /// <summary>
        /// Raised with null event arguments for every change of the formula text.
        /// </summary>
        public event EventHandler PreviewUpdateRequired;

        /// <summary>
        /// Löst das PreviewUpdateRequired Event aus.
        /// </summary>
        protected virtual void OnPreviewUpdateRequired()
        {
            // Wenn keiner das PreviewUpdateRequired Event abonniert hat,
            // dann null. Sonst das Event mit dem Sender und null als parameter
            // auslösen
            if (PreviewUpdateRequired != null)
                PreviewUpdateRequired(this, null);
        }

        /// <summary>
        /// Initialisiert die Übergabeparameter.
        /// </summary>
        /// <param name="callBackVariables">Definition der Rückgabeparameter für Callbackfunktionen</param>
        /// <param name="formulaText">Zeichenkettenformel</param>
        public void Init(GetStringTreeDelegate callBackVariables, String formulaText)
        {
            // A null argument leaves the current callback or formula unchanged, so Init can update
            // just one of them.
            if (callBackVariables != null)
                CallbackVariables = callBackVariables;
            if (formulaText != null)
                FormulaText = formulaText;
        }

        /// <summary>
        /// Setzt den Callback, der die verfügbaren Variablen liefert.
        /// </summary>
        public GetStringTreeDelegate CallbackVariables
        {
            set { getVariables = value; }
        }

        /// <summary>
        /// Setzt den Callback, mit dem das Fenster zur Variablenverwaltung gesperrt bzw. freigegeben wird.
        /// </summary>
        public LockDialogDelegate ManageVariableFormOpen
        {
            set { lockManageVariableForm = value; }
        }

        /// <summary>
        /// Holt den aktuellen Stand des Textfelds bzw. setzt den New Wert
        /// </summary>
        public String FormulaText
        {
            get
            {
                return txtFormula.Text;
            }
            set
            {
                txtFormula.Text = value;
            }
        }

        /// <summary>
        /// Hiding also shrinks the button to 0 by 0 so that its auto-sized layout column collapses;
        /// showing restores the size the constructor saved in Tag.
        /// </summary>
        public Boolean ButtonDelayVisible
        {
            get
            {
                return ownerDrawButtonDelay.Visible;
            }
            set
            {
                ownerDrawButtonDelay.Visible = value;
                if (value == true)
                {
                    try
                    {
                        // If Tag holds no Size, the cast throws and the button keeps its current
                        // size.
                        ownerDrawButtonDelay.Size = (Size)ownerDrawButtonDelay.Tag;
                    }
                    catch { }
                }
                else
                {
                    ownerDrawButtonDelay.Size = new Size(0, 0);
                }

            }
        }

        private void AddNot(object sender, EventArgs e)
        {
            // Setting Text moves the caret to the start, so the old position is saved and the
            // caret is placed after the insert. For "A * B" with the caret at 4, the result is "A
            // * NOT B" with the caret at 8. Selected text is not replaced.
            int pos = txtFormula.SelectionStart;
            txtFormula.Text = txtFormula.Text.Insert(pos, "NOT ");
            txtFormula.SelectionStart = pos + 4;
        }
        private void AddRE(object sender, EventArgs e)
        {
            int pos = txtFormula.SelectionStart;
            txtFormula.Text = txtFormula.Text.Insert(pos, "RE ");
            txtFormula.SelectionStart = pos + 3;
        }
        private void AddFE(object sender, EventArgs e)
        {
            int pos = txtFormula.SelectionStart;
            txtFormula.Text = txtFormula.Text.Insert(pos, "FE ");
            txtFormula.SelectionStart = pos + 3;
        }
        /// <summary>
        /// Inserts the AND operator, written as "*", followed by a space.
        /// </summary>
        private void AddAnd(object sender, EventArgs e)
        {
            int pos = txtFormula.SelectionStart;
            txtFormula.Text = txtFormula.Text.Insert(pos, "* ");
            txtFormula.SelectionStart = pos + 2;
        }

        /// <summary>
        /// Inserts the OR operator, written as "+", followed by a space.
        /// </summary>
        private void AddOr(object sender, EventArgs e)
        {
            int pos = txtFormula.SelectionStart;
            txtFormula.Text = txtFormula.Text.Insert(pos, "+ ");
            txtFormula.SelectionStart = pos + 2;
        }

        /// <summary>
        /// On OK, the dialog's expression replaces the whole formula rather than being inserted at
        /// the caret.
        /// </summary>
        private void ShowDelayDialog(object sender, EventArgs e)
        {
            var form = new GrafcetTimeDependentConditionWindow();
            if (form == null) return;
                form.Translate(dicTranslations);

            if (getVariables != null)
                form.CallbackVariables = getVariables;

            if (lockManageVariableForm != null)
                lockManageVariableForm(true);

            if (form.ShowDialog() == DialogResult.OK)
            {
                txtFormula.Text = form._delayExpression;
            }

            // The lock is released after ShowDialog returns, whatever the dialog result.
            if (lockManageVariableForm != null)
                lockManageVariableForm(false);
        }

        private void BrowseVariable(object sender, EventArgs e)
        {
            if (getVariables != null)
            {
                // Hole alle Variablennamen von brauchbaren Datentypen
                Dictionary<String, String> variableDictionary = getVariables(true);
                // A null dictionary ends the method before any dialog opens or any lock is taken.
                if (variableDictionary == null)
                    return;

                GrafcetVariableListWindow variableWindow = new GrafcetVariableListWindow(variableDictionary);

                // Prüfen ob Variablenfenster richtig instanziert wurde
                if (variableWindow == null)
                    return;

                variableWindow.Translate(dicTranslations);

                if (lockManageVariableForm != null)
                    lockManageVariableForm(true);

                if (variableWindow.ShowDialog() == DialogResult.OK)
                {
                    // Sorts the list returned by SelectedItems with NaturalComparer, which
                    // compares digit runs as numbers, so X2 comes before X10.
                    using (var dialogCompare = new NaturalComparer())
                    {
                        if (dialogCompare != null)
                            variableWindow.SelectedItems.Sort(dialogCompare);
                    }
                    
                    // Each name gets a trailing space; picking A and B inserts "A B " and moves
                    // the caret on by 4.
                    var sb = new StringBuilder();
                    foreach (String var in variableWindow.SelectedItems)
                    {
                        sb.Append(var + " ");
                    }
                    int pos = txtFormula.SelectionStart;
                    txtFormula.Text = txtFormula.Text.Insert(pos, sb.ToString());
                    txtFormula.SelectionStart = pos + sb.Length;
                }

                if (lockManageVariableForm != null)
                    lockManageVariableForm(false);

            }
        }

        /// <summary>
        /// Fires for typed and programmatic changes alike, including each button insert and the
        /// delay dialog result.
        /// </summary>
        private void SilentlyTextChange(object sender, EventArgs e)
        {
            OnPreviewUpdateRequired();
        }

        public GrafcetConditionEditor()
        {
            InitializeComponent();
            // Saves the designer size of the delay button so that ButtonDelayVisible can restore
            // it after hiding.
            ownerDrawButtonDelay.Tag = new Size(ownerDrawButtonDelay.Size.Width, ownerDrawButtonDelay.Size.Height);

            // Must run after InitializeComponent so that all the controls already exist.
            dicControls = Translator.getControlDictionary(this);
        }

        public void Translate(Dictionary<String, String> dicT)
        {
            dicTranslations = dicT;
            Translator.Translate(dicControls, dicTranslations);
        }
    }
}
