/*
 * Edits one action: its kind (one of seven), condition formula and description, output variable,
 * action formula and description, and a target grafcet with its steps. The kind can be picked by a
 * radio button, its picture, or, in compact mode, the image combo box; all three paths end in
 * radioButton_CheckedChanged. That handler unchecks the other radios, shows only the group boxes
 * that kind uses, records the kind and syncs the combo through the Tag links set up by
 * CreateActionTypeItems. The host passes data sources through SetCallbacks, fills the fields with
 * Init and reads them back through the properties. Every edit raises PreviewUpdateRequired.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace GrafcetUserControl
{
    public partial class GrafcetActionItemModify : UserControl
    {
        #region Members

        /// <summary>
        /// Every kind radio button, in the order they are registered. They sit in three different
        /// containers (groupBoxType, groupBoxAllocation, groupBoxAssignment), so WinForms does not
        /// make them exclusive; radioButton_CheckedChanged walks this list to uncheck the others.
        /// </summary>
        private List<RadioButton> radioButtons = new List<RadioButton>();
        /// <summary>
        /// Current kind, returned by ActionType. The designer checks both the AtClearing and Simple
        /// radios; the constructor's call then makes Simple (assignation) win.
        /// </summary>
        private Actions checkedRadio = Actions.atClearing;
        /// <summary>
        /// Host data sources; null means no source, so the steps button stays disabled and the
        /// drop-downs open empty.
        /// </summary>
        private GetStringListDelegate getSteps = null,
                                      getGrafcets = null,
                                      getVariablesOutput = null;
        /// <summary>
        /// Replaced in the constructor by the dictionary from Translator.getControlDictionary;
        /// every Translate call reuses it.
        /// </summary>
        private Dictionary<Control, string> dicControls = new Dictionary<Control, string>();
        /// <summary>
        /// The last dictionary given to Translate, also used by the steps window and by
        /// comboBox_Format. It starts empty, so formatting leaves values unchanged until Translate
        /// is called.
        /// </summary>
        private Dictionary<string, string> dicTranslations = new Dictionary<string, string>();

        // Flag indiquant l'affichage compact (choix du type par liste déroulante)
        private bool compactMode = false;


        #endregion
        /// <summary>
        /// Raised with null EventArgs, so handlers must not read e.
        /// </summary>
        public event EventHandler PreviewUpdateRequired;
        protected virtual void OnPreviewUpdateRequired()
        {
            if (PreviewUpdateRequired != null)
                PreviewUpdateRequired(this, null);
        }
        #region Constructor
        /// <summary>
        /// The order matters: the radios must be in the list before the first
        /// radioButton_CheckedChanged call so that its uncheck loop reaches them all.
        /// </summary>
        public GrafcetActionItemModify()
        {
            InitializeComponent();
            radioButtons.Add(radioButtonSimpleAction);
            radioButtons.Add(radioButtonActivationAction);
            radioButtons.Add(radioButtonConditionalAction);
            radioButtons.Add(radioButtonDeactivationAction);
            radioButtons.Add(radioButtonEventAction);
            radioButtons.Add(radioButtonForcedControlOrder);
            radioButtons.Add(radioButtonActionAtClearing);
            // Makes Simple the starting kind, unchecking AtClearing and hiding the condition,
            // allocation and order groups. The Tag links do not exist yet at this point, so this
            // call does not select a combo item.
            radioButton_CheckedChanged(radioButtonSimpleAction, null);
            // Also sets the two-way Tag links between each radio and its combo item.
            comboBoxActionType.Items.AddRange(CreateActionTypeItems().ToArray());
            // The controls dictionary is captured once here and reused by every later Translate
            // call.
            dicControls = Translator.getControlDictionary(this);
            // The combo is moved into groupBoxType and laid over groupBoxAllocation's rectangle.
            // Both locations are now relative to groupBoxType, so in compact mode the combo takes
            // the place of the hidden boxes.
            groupBoxType.Controls.Add(comboBoxActionType);
            comboBoxActionType.Location = groupBoxAllocation.Location;
            comboBoxActionType.Size = new System.Drawing.Size(groupBoxAllocation.Size.Width, groupBoxAllocation.Size.Height);
        }

        /// <summary>
        /// Scales the owner-drawn combo for high DPI. It uses the same 1.05 threshold as GetBitmap,
        /// so rows and images grow together; at a scale of 1.5, ItemHeight 32 becomes 48.
        /// </summary>
        private void GrafcetActionItemModify_Load(object sender, EventArgs e)
        {
            if(GalriVia.SharedResources.dpi_scale > 1.05)
            {
                comboBoxActionType.ItemHeight = (int)(comboBoxActionType.ItemHeight * GalriVia.SharedResources.dpi_scale);
                comboBoxActionType.Height = (int)(comboBoxActionType.Height * GalriVia.SharedResources.dpi_scale);
            }
        }

        private void GrafcetActionItemModify_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Static, so one cache serves every instance. It is keyed only by resource id and filled
        /// only when scaling applies. The returned bitmaps are shared and kept for the life of the
        /// process, so disposing one would affect every later user.
        /// </summary>
        static Dictionary<string, Bitmap> scaledBitmaps = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Above the 1.05 scale, the first request for an id loads the resource, resizes it with
        /// new Bitmap(image, w, h) and caches the copy; later requests return the cached copy. For
        /// example, a 40x30 image at scale 1.25 becomes 50x37, since 37.5 is truncated. At or below
        /// the threshold, the resource is loaded unscaled on every call and is not cached.
        /// </summary>
        private Bitmap GetBitmap(System.Resources.ResourceManager res, string id)
        {
            if (GalriVia.SharedResources.dpi_scale > 1.05)
            {
                if(scaledBitmaps.ContainsKey(id))
                {
                    return scaledBitmaps[id];
                }
                Bitmap b = res.GetObject(id) as Bitmap;
                b = new Bitmap(b, (int)(b.Width * GalriVia.SharedResources.dpi_scale), (int)(b.Height * GalriVia.SharedResources.dpi_scale));
                scaledBitmaps[id] = b;
                return b;
            }
            return res.GetObject(id) as Bitmap;
        }

        /// <summary>
        /// Builds one combo item per kind, in this order: Simple, Conditional, Activation,
        /// Deactivation, Event, AtClearing, Forced. A kind whose image is null gets no item. Each
        /// item and its radio point to each other through Tag: radioButton_CheckedChanged follows
        /// radio.Tag to select the item, and comboBoxActionType_SelectedIndexChanged follows
        /// item.Tag to check the radio.
        /// </summary>
        private List<ImageComboItem> CreateActionTypeItems()
        {
            System.Resources.ResourceManager resources = new ValdeVan.Common.Controls.BlankImageResourceManager(GetType().FullName, GetType().Assembly);
            if (resources == null)
                return null;
            List<ImageComboItem> lst = new List<ImageComboItem>();
            if (lst == null)
                return null;
            // The resource ids are the designer's picture box image keys, so the combo shows the
            // same pictures as the radio layout.
            Bitmap image = GetBitmap(resources,"pictureBoxSimpleAction.Image");
            ImageComboItem item;
            if (image != null)
            {
                item = new ImageComboItem("~SimpleAction", image);
                radioButtonSimpleAction.Tag = item;
                item.Tag = radioButtonSimpleAction;
                lst.Add(item);
            }
            image = GetBitmap(resources, "pictureBoxConditionalAction.Image");
            if (image != null)
            {
                item = new ImageComboItem("~ConditionalAction", image);
                radioButtonConditionalAction.Tag = item;
                item.Tag = radioButtonConditionalAction;
                lst.Add(item);
            }
            image = GetBitmap(resources,"pictureBoxActivationAction.Image");
            if(image != null)
            {
                item = new ImageComboItem("~ActivationAction", image );
                radioButtonActivationAction.Tag = item;
                item.Tag = radioButtonActivationAction;
                lst.Add(item);
            }
            image = GetBitmap(resources,"pictureBoxDeactivationAction.Image");
            if (image != null)
            {
                item = new ImageComboItem("~DeactivationAction", image);
                radioButtonDeactivationAction.Tag = item;
                item.Tag = radioButtonDeactivationAction;
                lst.Add(item);
            }
            image = GetBitmap(resources,"pictureBoxEventAction.Image");
            if (image != null)
            {
                item = new ImageComboItem("~EventAction", image);
                radioButtonEventAction.Tag = item;
                item.Tag = radioButtonEventAction;
                lst.Add(item);
            }
            image = GetBitmap(resources,"pictureBoxActivationAtClearing.Image");
            if (image != null)
            {
                // The caption key here is "~AtClearing", not the radio's "~ActionAtClearing", so
                // the translation dictionary needs its own entry for it.
                item = new ImageComboItem("~AtClearing", image);
                radioButtonActionAtClearing.Tag = item;
                item.Tag = radioButtonActionAtClearing;
                lst.Add(item);
            }
            image = GetBitmap(resources,"pictureBoxForcedControlOrder.Image");
            if (image != null)
            {
                item = new ImageComboItem("~ForcedControlOrder", image);
                radioButtonForcedControlOrder.Tag = item;
                item.Tag = radioButtonForcedControlOrder;
                lst.Add(item);
            }
            return lst;
        }
        #endregion
        #region Initialisation
        /// <summary>
        /// Affecte l'ensemble des callbacks
        /// </summary>
        public void SetCallbacks(GetStringListDelegate stepsCallback, GetStringTreeDelegate variablesCallback, GetStringListDelegate grafcetsCallback, GetStringListDelegate variablesOutputCallback)
        {
            // Steps is assigned after grafcets, and its setter calls stepsCallback right away to
            // decide whether the browse button is enabled, so stepsCallback must be ready to
            // answer during this call.
            GetGrafcetsCallback = grafcetsCallback;
            GetStepsCallback = stepsCallback;
            GetVariablesCallback = variablesCallback;
            GetVariablesOutputCallback = variablesOutputCallback;
        }

        /// <summary>
        /// Initialise le contenu du formulaire
        /// </summary>
        public void Init(Actions action, string formulaConditionText, string descriptionConditionText, string variablesOutputText, string formulaActionText, string descriptionActionText, string grafcetText, string stepsText, bool showDescriptionAction, bool showDescriptionCondition)
        {
            // ActionType is set first so that the right groups are visible. After it, each field
            // whose value actually changes fires its change handler, so a PreviewUpdateRequired
            // handler attached before Init can run several times during one Init.
            ActionType = action;
            FormulaCondition = formulaConditionText;
            DescriptionCondition = descriptionConditionText;
            VariablesOutput = variablesOutputText;
            FormulaAction = formulaActionText;
            DescriptionAction = descriptionActionText;
            Grafcet = grafcetText;
            Steps = stepsText;
            ShowDescriptionAction = showDescriptionAction;
            ShowDescriptionCondition = showDescriptionCondition;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Callback donnant les étapes du grafcet
        /// </summary>
        public GetStringListDelegate GetStepsCallback
        {
            set
            {
                // Storing the callback and then re-evaluating at once keeps the button's enabled
                // state in step with the new source.
                getSteps = value;
                UpdateBrowseStepsButton(this, null);
            }
        }
        /// <summary>
        /// Callback donnant les variables et sorties
        /// </summary>
        public GetStringTreeDelegate GetVariablesCallback
        {
            set
            {
                // One variables tree callback is handed to both formula controls; this control
                // keeps no copy.
                formulaCondition.GetVariablesCallback =
                formulaAction.GetVariablesCallback = value;
            }
        }

        /// <summary>
        /// Callback donnant les grafcets
        /// </summary>
        public GetStringListDelegate GetGrafcetsCallback
        {
            set
            {
                // Only stored; it is read each time the grafcet list drops down, so the list
                // reflects the source at that moment.
                getGrafcets = value;
            }
        }

        /// <summary>
        /// Callback donnant les variables et les sorties sous forme de liste
        /// </summary>
        public GetStringListDelegate GetVariablesOutputCallback
        {
            set
            {
                // Only stored; it is read each time the variable list drops down.
                getVariablesOutput = value;
            }
        }

        /// <summary>
        /// Called with true just before the steps window opens and with false after it closes; the
        /// setter also hands it to both formula controls.
        /// </summary>
        LockDialogDelegate lockDialog = null;

        public LockDialogDelegate LockDialog
        {
            set
            {
                formulaCondition.LockDialog = formulaAction.LockDialog = lockDialog = value;
            }
        }

        /// <summary>
        /// The setter checks the matching radio, which fires its handler if it was unchecked. The
        /// explicit call at the end covers a radio that was already checked, so visibility and
        /// preview still refresh. For example, setting onEvent while Simple is checked runs the
        /// handler twice and raises the preview twice. A value outside the switch leaves rd null:
        /// the call returns at once, and checkedRadio keeps the unlisted value.
        /// </summary>
        public Actions ActionType
        {
            get
            {
                return checkedRadio;
            }
            set
            {
                RadioButton rd = null;
                switch (value)
                {
                    case Actions.assignation:
                        rd = radioButtonSimpleAction;
                        radioButtonSimpleAction.Checked = true;
                        break;
                    case Actions.conditionalAssignation:
                        rd = radioButtonConditionalAction;
                        radioButtonConditionalAction.Checked = true;
                        break;
                    case Actions.onActivation:
                        rd = radioButtonActivationAction;
                        radioButtonActivationAction.Checked = true;
                        break;
                    case Actions.onDeactivation:
                        rd = radioButtonDeactivationAction;
                        radioButtonDeactivationAction.Checked = true;
                        break;
                    case Actions.atClearing:
                        rd = radioButtonActionAtClearing;
                        radioButtonActionAtClearing.Checked = true;
                        break;
                    case Actions.onEvent:
                        rd = radioButtonEventAction;
                        radioButtonEventAction.Checked = true;
                        break;
                    case Actions.forcingControl:
                        rd = radioButtonForcedControlOrder;
                        radioButtonForcedControlOrder.Checked = true;
                        break;
                }
                checkedRadio = value;
                radioButton_CheckedChanged(rd, null);
            }
        }
        public string FormulaCondition
        {
            get
            {
                return formulaCondition.Formula;
            }
            set
            {
                formulaCondition.Formula = value;
            }
        }
        public string DescriptionCondition
        {
            get
            {
                return textBoxDescriptionCondition.Text;
            }
            set
            {
                textBoxDescriptionCondition.Text = value;
            }
        }
        /// <summary>
        /// Free text: the list is only filled on drop-down, and the combo is editable, so any typed
        /// name is returned.
        /// </summary>
        public string VariablesOutput
        {
            get
            {
                return comboBoxVariableOutput.Text;
            }
            set
            {
                comboBoxVariableOutput.Text = value;
            }
        }
        public string DescriptionAction
        {
            get
            {
                return textBoxDescriptionAction.Text;
            }
            set
            {
                textBoxDescriptionAction.Text = value;
            }
        }
        public string FormulaAction
        {
            get
            {
                return formulaAction.Formula;
            }
            set
            {
                formulaAction.Formula = value;
            }
        }
        /// <summary>
        /// Free text as well; the drop-down list only offers the names returned by the grafcets
        /// callback.
        /// </summary>
        public string Grafcet
        {
            get
            {
                return comboBoxGrafcet.Text;
            }
            set
            {
                comboBoxGrafcet.Text = value;
            }
        }
        /// <summary>
        /// Free text. The browse window writes a comma-separated list here, and the star and init
        /// buttons write "*" or "INIT".
        /// </summary>
        public string Steps
        {
            get
            {
                return textBoxSteps.Text;
            }
            set
            {
                textBoxSteps.Text = value;
            }
        }
        public bool ShowDescriptionAction
        {
            get
            {
                return checkBoxShowDescriptionAction.Checked;
            }
            set
            {
                checkBoxShowDescriptionAction.Checked = value;
            }
        }
        public bool ShowDescriptionCondition
        {
            get
            {
                return checkBoxShowDescriptionCondition.Checked;
            }
            set
            {
                checkBoxShowDescriptionCondition.Checked = value;
            }
        }

        /// <summary>
        /// The radios are hidden one by one because AtClearing and Forced sit directly in
        /// groupBoxType and would stay visible otherwise. After the swap, groupBoxType's height is
        /// cut to end below whichever selector is shown, and the condition box is moved up or down
        /// to follow it. Only vertical positions change.
        /// </summary>
        public bool CompactMode
        {
            get
            {
                return compactMode;
            }
            set
            {
                compactMode = value;
                groupBoxPreview.Visible = groupBoxAllocation.Visible = groupBoxAssignment.Visible = pictureBoxForcedControlOrder.Visible = radioButtonForcedControlOrder.Visible = !value;
                radioButtonActivationAction.Visible = radioButtonActionAtClearing.Visible = radioButtonConditionalAction.Visible = radioButtonDeactivationAction.Visible = radioButtonEventAction.Visible = radioButtonForcedControlOrder.Visible = radioButtonSimpleAction.Visible = !value;
                comboBoxActionType.Visible = value;

                if (value)
                {
                    // The combo's coordinates are relative to groupBoxType because the constructor
                    // moved it there.
                    groupBoxType.Size = new Size(groupBoxType.Width, (int)(comboBoxActionType.Location.Y + comboBoxActionType.Size.Height + comboBoxActionType.Margin.Bottom + 0.5));
                }
                else
                {
                    // For example, a Y of 287, a height of 36 and a bottom margin of 3 give 326.
                    // The sum is already an integer, so the cast drops the 0.5.
                    groupBoxType.Size = new Size(groupBoxType.Width, (int)(pictureBoxForcedControlOrder.Location.Y + pictureBoxForcedControlOrder.Size.Height + pictureBoxForcedControlOrder.Margin.Bottom + 0.5));
                }
                // The condition box sits just below the type box: its Y is the type box's Y plus
                // its height plus its bottom margin.
                groupBoxConditionOrEvent.Location = new Point(groupBoxConditionOrEvent.Location.X, groupBoxType.Location.Y +  groupBoxType.Size.Height + groupBoxType.Margin.Bottom);
            }
        }

        /// <summary>
        /// A value set here is overwritten whenever GetStepsCallback is assigned, because
        /// UpdateBrowseStepsButton then recomputes it.
        /// </summary>
        public bool BrowseStepsEnabled
        {
            get
            {
                return buttonBrowseSteps.Enabled;
            }
            set
            {
                buttonBrowseSteps.Enabled = value;
            }
        }

        /// <summary>
        /// Child controls are disposed through base.Dispose; the static bitmap cache is not touched
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Events
        /// <summary>
        /// Each change of kind fires this handler twice, once for the radio turning off; only the
        /// event from the newly checked radio does work. Visible groups by kind: Simple shows none,
        /// Conditional shows the condition, Activation, Deactivation and AtClearing show the
        /// allocation, Event shows condition and allocation, and Forced shows only the order. The
        /// variable and description boxes stay visible for every kind.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            if (rd == null)
                return;
            if (!rd.Checked)
                return;
            // Unchecking a radio fires this handler again, but that call returns at the Checked
            // test, so there is no recursion.
            foreach (RadioButton rdd in radioButtons)
            {
                if (rdd != rd)
                    rdd.Checked = false;
            }
            if (rd == radioButtonSimpleAction)
            {
                groupBoxConditionOrEvent.Visible = false;
                groupBoxActionAllocation.Visible = false;
                groupBoxOrder.Visible = false;
                checkedRadio = Actions.assignation;
            }
            else if (rd == radioButtonConditionalAction)
            {
                groupBoxConditionOrEvent.Visible = true;
                groupBoxActionAllocation.Visible = false;
                groupBoxOrder.Visible = false;
                checkedRadio = Actions.conditionalAssignation;
            }
            else if (rd == radioButtonActivationAction || rd == radioButtonDeactivationAction || rd == radioButtonActionAtClearing)
            {
                groupBoxConditionOrEvent.Visible = false;
                groupBoxActionAllocation.Visible = true;
                groupBoxOrder.Visible = false;
                if (rd == radioButtonActivationAction)
                    checkedRadio = Actions.onActivation;
                else if (rd == radioButtonDeactivationAction)
                    checkedRadio = Actions.onDeactivation;
                else
                    checkedRadio = Actions.atClearing;
            }
            else if (rd == radioButtonEventAction)
            {
                groupBoxConditionOrEvent.Visible = true;
                groupBoxActionAllocation.Visible = true;
                groupBoxOrder.Visible = false;
                checkedRadio = Actions.onEvent;
            }
            else if (rd == radioButtonForcedControlOrder)
            {
                groupBoxConditionOrEvent.Visible = false;
                groupBoxActionAllocation.Visible = false;
                groupBoxOrder.Visible = true;
                checkedRadio = Actions.forcingControl;
            }
            // Setting SelectedItem fires comboBoxActionType_SelectedIndexChanged, which checks rd
            // again. rd is already checked, so no further event fires and the two handlers do not
            // loop. A null Tag (a kind with no image) clears the combo selection.
            comboBoxActionType.SelectedItem = rd.Tag;
            OnPreviewUpdateRequired();
        }

        /// <summary>
        /// Replaces the whole steps text; the TextChanged handler then raises the preview.
        /// </summary>
        private void buttonStar_Click(object sender, EventArgs e)
        {
            textBoxSteps.Text = "*";
        }

        private void buttonInit_Click(object sender, EventArgs e)
        {
            textBoxSteps.Text = "INIT";
        }

        /// <summary>
        /// The items chosen in the window are merged with the steps already typed. The typed text
        /// is split on commas and trimmed, and tokens already in the selection are skipped; the
        /// result is sorted with NaturalComparer and joined with ", ". For example, a text of "X1,
        /// X4" and a window choice of X2 give X2, X1, X4 before sorting. Cancelling the window
        /// leaves the text unchanged.
        /// </summary>
        private void buttonBrowseSteps_Click(object sender, EventArgs e)
        {
            if (getSteps != null)
            {
                List<string> lstS = getSteps();
                if (lstS == null)
                    return;
                GrafcetListWindow w = new GrafcetListWindow(lstS);
                if (w == null)
                    return;
                w.Translate(dicTranslations);
                w.Text = "~Steps";
                Translator.Translate(w, dicTranslations);

                if (lockDialog != null)
                    lockDialog(true);
                if (w.ShowDialog() == DialogResult.OK)
                {
                    List<string> lst = w.SelectedItems;
                    if (lst == null)
                        return;
                    string[] tab = textBoxSteps.Text.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    foreach(string s in tab)
                    {
                        string t = s.Trim();
                        if (!lst.Contains(t))
                            lst.Add(t);
                    }
                    using (NaturalComparer comparer = new NaturalComparer())
                    {
                        if (comparer != null)
                            lst.Sort(comparer);
                    }
                    StringBuilder sb = new StringBuilder();
                    foreach (string s in lst)
                    {
                        sb.Append(s + ", ");
                    }
                    // Removes the trailing ", ". The check is there for an empty list, which
                    // yields an empty text.
                    if (sb.Length >= 2)
                        sb.Remove(sb.Length - 2, 2);
                    textBoxSteps.Text = sb.ToString();
                }
                if (lockDialog != null)
                    lockDialog(false);
            }
        }

        /// <summary>
        /// The list is rebuilt on every opening. It is cleared first, so with no callback, or a
        /// null result, the list opens empty.
        /// </summary>
        private void comboBoxGrafcet_DropDown(object sender, EventArgs e)
        {
            comboBoxGrafcet.Items.Clear();
            if (getGrafcets != null)
            {
                List<string> lst = getGrafcets();
                if (lst == null)
                    return;
                using (NaturalComparer comparer = new NaturalComparer())
                {
                    if (comparer != null)
                        lst.Sort(comparer);
                }
                comboBoxGrafcet.Items.AddRange(lst.ToArray());
            }
        }

        private void comboBoxVariableOutput_DropDown(object sender, EventArgs e)
        {
            comboBoxVariableOutput.Items.Clear();
            if (getVariablesOutput != null)
            {
                List<string> lst = getVariablesOutput();
                if (lst == null)
                    return;
                using (NaturalComparer comparer = new NaturalComparer())
                {
                    if (comparer != null)
                        lst.Sort(comparer);
                }
                comboBoxVariableOutput.Items.AddRange(lst.ToArray());
            }
        }

        /// <summary>
        /// This handler, checkBoxShowDescription_CheckedChanged and formula_PreviewUpdateRequired
        /// only forward to PreviewUpdateRequired, so the host has a single event to listen to.
        /// </summary>
        private void control_TextChanged(object sender, EventArgs e)
        {
            OnPreviewUpdateRequired();
        }

        private void checkBoxShowDescription_CheckedChanged(object sender, EventArgs e)
        {
            OnPreviewUpdateRequired();
        }

        private void formula_PreviewUpdateRequired(object sender, EventArgs e)
        {
            OnPreviewUpdateRequired();
        }

        /// <summary>
        /// Each picture checks its own radio, and that radio's CheckedChanged does the rest.
        /// Clicking the picture of the kind already selected fires nothing.
        /// </summary>
        private void pictureBox_Click(object sender, EventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (pb == null)
                return;
            if (pb == pictureBoxActivationAction)
            {
                radioButtonActivationAction.Checked = true;
            }
            else if (pb == pictureBoxConditionalAction)
            {
                radioButtonConditionalAction.Checked = true;
            }
            else if (pb == pictureBoxDeactivationAction)
            {
                radioButtonDeactivationAction.Checked = true;
            }
            else if (pb == pictureBoxEventAction)
            {
                radioButtonEventAction.Checked = true;
            }
            else if (pb == pictureBoxForcedControlOrder)
            {
                radioButtonForcedControlOrder.Checked = true;
            }
            else if (pb == pictureBoxSimpleAction)
            {
                radioButtonSimpleAction.Checked = true;
            }
            else if (pb == pictureBoxActivationAtClearing)
            {
                radioButtonActionAtClearing.Checked = true;
            }
        }

        /// <summary>
        /// The reverse of the Tag link: checking the radio runs radioButton_CheckedChanged, which
        /// reselects this same item.
        /// </summary>
        private void comboBoxActionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ImageComboBox cb = sender as ImageComboBox;
            if (cb == null)
                return;
            ImageComboItem item = cb.SelectedItem as ImageComboItem;
            if (item == null)
                return;
            RadioButton rd = item.Tag as RadioButton;
            if (rd != null)
                rd.Checked = true;
        }

        /// <summary>
        /// Used by the grafcet and variable combos: an item's text is used as a dictionary key, and
        /// a match is displayed instead. The stored item keeps its original value.
        /// </summary>
        private void comboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            string s;
            if(dicTranslations != null && dicTranslations.TryGetValue(e.Value.ToString(), out s))
            {
                e.Value = s;
            }
        }
        #endregion

        /// <summary>
        /// Keeps the dictionary for later use by the steps window and the combo formatting, applies
        /// it now to the captured controls and both formula controls, and repaints the owner-drawn
        /// combo so that its captions change.
        /// </summary>
        public void Translate(Dictionary<string,string> dicT)
        {
            dicTranslations = dicT;
            comboBoxActionType.TranslationDictionary = dicT;
            Translator.Translate(dicControls, dicTranslations);
            formulaAction.Translate(dicT);
            formulaCondition.Translate(dicT);
            comboBoxActionType.Refresh();
        }

        /// <summary>
        /// This control never sets the preview image itself; it only exposes the box.
        /// </summary>
        public PictureBox PreviewBox => pictureBoxPreview;

        /// <summary>
        /// Enabled only when a steps callback exists and returns at least one step. The callback is
        /// invoked on every call, and the event-handler signature lets this method be wired to
        /// events as well as called directly.
        /// </summary>
        public void UpdateBrowseStepsButton(object sender, EventArgs e)
        {
            if (getSteps == null)
            {
                buttonBrowseSteps.Enabled = false;
                return;
            }
            var steps = getSteps();
            if (steps == null || steps.Count == 0)
            {
                buttonBrowseSteps.Enabled = false;
                return;
            }
            buttonBrowseSteps.Enabled = true;
        }
    }
}
