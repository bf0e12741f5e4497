using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GrafcetUserControl
{
    /// <summary>
    /// Kinds of GRAFCET action.
    /// </summary>
    public enum Actions
    {
        assignation,
        conditionalAssignation,
        onActivation,
        onDeactivation,
        onEvent,
        atClearing,
        forcingControl
    }

    /// <summary>
    /// Kinds of GRAFCET step.
    /// </summary>
    public enum Steps
    {
        Simple,
        Initial,
        Enclosing,
        InitialEnclosing,
        _f632b_,
        Mentry,
        Mexit
    }

    /// <summary>
    /// The symbols an OwnerDrawButton shows.
    /// </summary>
    public enum OwnerDrawButtonText
    {
        Not,
        And,
        Or,
        Delay,
        Up,
        Down,
        Star,
        Init
    }

    /// <summary>
    /// Gives the variables to choose from (name -> description); with true also the output variables.
    /// </summary>
    public delegate Dictionary<string, string> GetStringTreeDelegate(bool all);

    /// <summary>
    /// Told with true while a modal window of the control is open, and with false afterwards.
    /// </summary>
    public delegate void LockDialogDelegate(bool doLock);

    /// <summary>
    /// The formula editor of GRAFCET conditions and actions (GrafcetConditionEditor) under the names the GRAFCET
    /// dialogs use.
    /// </summary>
    public class FormulaControl : GrafcetConditionEditor
    {
        public string Formula
        {
            get { return FormulaText; }
            set { FormulaText = value; }
        }

        /// <summary>
        /// A condition may hold delays, so only a condition's editor shows the delay button.
        /// </summary>
        public bool IsCondition
        {
            get { return ButtonDelayVisible; }
            set { ButtonDelayVisible = value; }
        }

        /// <summary>
        /// Whether the dialog offers choosing steps for this formula.
        /// </summary>
        public bool ShowBrowseSteps { get; set; }

        public GetStringTreeDelegate GetVariablesCallback
        {
            set { CallbackVariables = value; }
        }

        public LockDialogDelegate LockDialog
        {
            set { ManageVariableFormOpen = value; }
        }

        public GetStringTreeDelegate VariablesCallback
        {
            set { CallbackVariables = value; }
        }

        public LockDialogDelegate LockDialogCallback
        {
            set { ManageVariableFormOpen = value; }
        }

        public void AssignTranslations(Dictionary<string, string> translations)
        {
            Translate(translations);
        }
    }

    /// <summary>
    /// Translates the "~" texts of the GRAFCET controls.
    /// </summary>
    public static class Translator
    {
        /// <summary>
        /// The controls below root (root included) whose text is a "~" text id, with that id.
        /// </summary>
        public static Dictionary<Control, string> getControlDictionary(Control root)
        {
            var result = new Dictionary<Control, string>();
            Collect(root, result);
            return result;
        }

        private static void Collect(Control control, Dictionary<Control, string> result)
        {
            if (control == null)
                return;
            if (!string.IsNullOrEmpty(control.Text) && control.Text.StartsWith("~"))
                result[control] = control.Text;
            foreach (Control child in control.Controls)
                Collect(child, result);
        }

        /// <summary>
        /// Sets each control's text to the translation of its text id; ids without a translation stay.
        /// </summary>
        public static void Translate(Dictionary<Control, string> controls, Dictionary<string, string> translations)
        {
            if (controls == null || translations == null)
                return;
            foreach (var entry in controls)
            {
                string text;
                if (entry.Value != null && translations.TryGetValue(entry.Value, out text))
                    entry.Key.Text = text;
            }
        }

        /// <summary>
        /// Translates the control and all controls below it.
        /// </summary>
        public static void Translate(Control control, Dictionary<string, string> translations)
        {
            Translate(getControlDictionary(control), translations);
        }

        public static void AssignTranslations(Dictionary<Control, string> controls, Dictionary<string, string> translations)
        {
            Translate(controls, translations);
        }

        public static void AssignTranslations(Control control, Dictionary<string, string> translations)
        {
            Translate(control, translations);
        }

        public static void _f4bae_(Dictionary<Control, string> controls, Dictionary<string, string> translations)
        {
            Translate(controls, translations);
        }
    }
}

namespace GrafcetUserControl
{
    /// <summary>
    /// An entry of an image combo box: text, picture and the object it selects (Tag).
    /// </summary>
    public class ImageComboItem
    {
        public string Text { get; set; }
        public System.Drawing.Image Image { get; set; }
        public object Tag { get; set; }

        public ImageComboItem(string text, System.Drawing.Image image)
        {
            Text = text;
            Image = image;
        }

        public override string ToString()
        {
            return Text ?? string.Empty;
        }
    }

    /// <summary>
    /// An entry of the action type list.
    /// </summary>
    public class GrafcetImageItem : ImageComboItem
    {
        public GrafcetImageItem(string text, System.Drawing.Image image) : base(text, image) { }
    }

    /// <summary>
    /// An entry of the step type list.
    /// </summary>
    public class StepTypeItem : ImageComboItem
    {
        public StepTypeItem(string text, System.Drawing.Image image) : base(text, image) { }
    }

    /// <summary>
    /// A drop-down list whose entries (ImageComboItem) are drawn with their picture in front of the text.
    /// </summary>
    public class ImageComboBox : ComboBox
    {
        /// <summary>
        /// Translations of the entries' "~" texts, used when they are drawn.
        /// </summary>
        public Dictionary<string, string> TranslationDictionary { get; set; }

        public ImageComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                var bounds = e.Bounds;
                int x = bounds.X + 2;
                var item = Items[e.Index] as ImageComboItem;
                if (item != null && item.Image != null)
                {
                    int height = Math.Min(bounds.Height - 2, item.Image.Height);
                    int width = item.Image.Height > 0 ? item.Image.Width * height / item.Image.Height : 0;
                    e.Graphics.DrawImage(item.Image, new System.Drawing.Rectangle(x, bounds.Y + (bounds.Height - height) / 2, width, height));
                    x += width + 4;
                }
                string text = Items[e.Index].ToString();
                string translated;
                if (TranslationDictionary != null && TranslationDictionary.TryGetValue(text, out translated))
                    text = translated;
                TextRenderer.DrawText(e.Graphics, text, e.Font, new System.Drawing.Rectangle(x, bounds.Y, Math.Max(0, bounds.Right - x), bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
        }
    }

    /// <summary>
    /// The action type list of the GRAFCET dialog.
    /// </summary>
    public class GrafcetImageComboBox : ImageComboBox
    {
    }

    /// <summary>
    /// The step type list of the step control.
    /// </summary>
    public class StepTypeComboBox : ImageComboBox
    {
    }
}
