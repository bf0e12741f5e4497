/*
 * Shows a naturally sorted list of strings in a multi-select dialog and returns the picked strings
 * once the dialog closes with OK. Each item's display text can be translated, while SelectedItems
 * still returns the untranslated values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GrafcetUserControl
{
    /// <summary>
    /// Stellt ein Fenster dar das eine Liste anzeigt, die man selektieren
    /// kann um den ausgewählten Wert zurückzugeben.
    /// </summary>
    public partial class GrafcetListWindow : Form
    {
        #region Konstruktor

        /// <summary>
        /// Dieser Konstruktor setzt die Überschrift und die anzuzeigende Werttabelle.
        /// </summary>
        /// <param name="items">Anzuzeigenden Werte.</param>
        /// <param name="windowTitle">Überschrift des Fensters.</param>
        public GrafcetListWindow(List<string> items, String windowTitle) : this(items)
        {
            // Runs after the list constructor, so the title set here replaces the designer
            // caption.
            WindowTitle = windowTitle;
        }

        private Dictionary<Control, string> dicControls = new Dictionary<Control, string>();
        private Dictionary<String, String> dicTranslations = new Dictionary<string, string>();

        /// <summary>
        /// Dieser Konstruktor setzt die anzuzeigende Werttabelle.
        /// </summary>
        /// <param name="items">Anzuzeigenden Werte.</param>
        public GrafcetListWindow(List<string> items)
        {
            InitializeComponent();

            if (items == null)
                return;

            // Sorts the caller's list in place before its items are copied into the list box.
            using (var comparer = new NaturalComparer())
            {
                items.Sort(comparer);
            }

            foreach (var _item in items)
            {
                variableListBox.Items.Add(_item);    
            }

            // Built after InitializeComponent so that every designer control is included.
            dicControls = Translator.getControlDictionary(this);
        }
        #endregion

        /// <summary>
        /// Holt die markierten Items aus der Liste heraus
        /// </summary>
        public List<string> SelectedItems 
        {
            get 
            { 
                // Builds a new list on each call, in list box order; it is empty when nothing is
                // selected.
                var list = new List<string>();
                foreach (String item in variableListBox.SelectedItems)
                {
                    list.Add(item);
                }
                return list;
            }
        }

        /// <summary>
        /// Holt bzw. setzt die Überschrift des Fensters
        /// </summary>
        public String WindowTitle
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        public void Translate(Dictionary<String, String> dicT)
        {
            dicTranslations = dicT;
            Translator.Translate(dicControls, dicTranslations);
        }

        public void AssignTranslations(Dictionary<String, String> dicT)
        {
            Translate(dicT);
        }

        /// <summary>
        /// Forwards to Translate unchanged.
        /// </summary>
        public void _f4bae_(Dictionary<String, String> dicT)
        {
            Translate(dicT);
        }

        #region Eventhandler

        private void applyButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it. Apply is also the AcceptButton, so
            // Enter does the same once the button is enabled.
            DialogResult = DialogResult.OK;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void variableListBox_Format(object sender, ListControlConvertEventArgs e)
        {
            string translation;
            // Only the displayed text changes, and only when the item is a key in the dictionary;
            // the stored item keeps its original value.
            if (dicTranslations != null && dicTranslations.TryGetValue(e.Value.ToString(), out translation))
            {
                e.Value = translation;
            }
        }

        private void variableListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking the blank space below the items gives NoMatches and leaves the
            // dialog open.
            if (variableListBox.IndexFromPoint(e.Location) != ListBox.NoMatches)
                DialogResult = DialogResult.OK;
        }

        private void variableListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The apply button starts disabled and is enabled on the first selection change;
            // nothing here disables it again.
            applyButton.Enabled = true;
        }
        #endregion
    }
}
