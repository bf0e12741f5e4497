/*
 * Edits one grafcet action. The user picks the action kind with radio buttons, their picture boxes
 * or the image combo box, and the control shows only the group boxes that kind needs. Any change
 * of kind, text, check box or formula raises PreviewUpdateRequired so a host can redraw into
 * PreviewBox. The host supplies data through delegates (steps, grafcets, variables, outputs) that
 * are called on demand to fill drop-downs and the step browser, and pushes values in through Init.
 * Current kind lives in checkedRadio, and listRadioButtons keeps a single radio checked across
 * three containers. AssignTranslations spreads one dictionary over the controls, the formula
 * editors and the combo box display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Text;
using System.Drawing.Drawing2D;


namespace GrafcetUserControl
{
    public partial class GrafcetDialog : UserControl
    {    
        /// <summary>
        /// Raised with null EventArgs, so handlers must not read e.
        /// </summary>
        public event EventHandler PreviewUpdateRequired;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise passes this control as sender.
        /// </summary>
        protected virtual void OnPreviewUpdateRequired()
        {
            if (PreviewUpdateRequired != null)
            {
                PreviewUpdateRequired(this, null);
            }
        }

        /// <summary>
        /// Goes through the property setters, so the StepsCallback setter calls the steps delegate
        /// once right away to decide whether the browse button is enabled.
        /// </summary>
        public void SetCallback(GetStringListDelegate stepsCallback, GetStringTreeDelegate variablesCallback, GetStringListDelegate grafcetsCallback, 
                                       GetStringListDelegate variablesOutputCallback)
        {
            this.GrafcetsCallback = grafcetsCallback;
            this.StepsCallback = stepsCallback;
            this.VariablesCallback = variablesCallback;
            this.VariablesOutputCallback = variablesOutputCallback;
        }

        /// <summary>
        /// The action is set first so the right group boxes are shown before values are filled in.
        /// The text and check setters go through the controls, whose change handlers raise
        /// PreviewUpdateRequired, so one Init can raise it several times.
        /// </summary>
        public void  Init(Actions action,
                          string formulaConditionText, 
                          string descriptionConditionText, 
                          string variablesOutputText, 
                          string formulaActionText, 
                          string descriptionActionText,
                          string grafcetText,
                          string stepsText, 
                          bool showDescriptionAction,
                          bool showDescriptionCondition)
        {
            this.action = action;
            this.formulaConditionText = formulaConditionText;
            this.descriptionConditionText = descriptionConditionText;
            this.variablesOutputText = variablesOutputText;
            this.formulaActionText = formulaActionText;
            this.descriptionActionText = descriptionActionText;
            this.Grafcet = grafcetText;
            this.Steps = stepsText;
            this.showDescriptionAction = showDescriptionAction;
            this.showDescriptionCondition = showDescriptionCondition;
        }

        /// <summary>
        /// Exposes the preview picture box so the host can draw the preview into it.
        /// </summary>
        public PictureBox PreviewBox
        {
            get { return pictureBoxPreview; }
        }

        /// <summary>
        /// Write-only; after storing the delegate it re-evaluates buttonBrowseSteps.Enabled, which
        /// calls the new delegate once.
        /// </summary>
        public GetStringListDelegate StepsCallback
        {
            set 
            { 
                getSteps = value;
                buttonBrowseSteps_EnabledChanged(this, null);
            }
        }

        /// <summary>
        /// The same delegate is handed to both formula editors; this control keeps no copy.
        /// </summary>
        public GetStringTreeDelegate VariablesCallback
        {
            set 
            { 
                formulaControlCondition.VariablesCallback = formulaControlAction.VariablesCallback = value; 
            }
        }

        public GetStringListDelegate GrafcetsCallback
        {
            set 
            { 
                getGrafcets = value; 
            }
        }

        public GetStringListDelegate VariablesOutputCallback
        {
            set 
            { 
                getVariablesOutput = value; 
            }
        }

        /// <summary>
        /// Stored for the modal step browser and also passed to both formula editors, so all three
        /// lock the host the same way.
        /// </summary>
        public LockDialogDelegate LockDialogCallback
        {
            set 
            { 
                lockDialog = value;
                formulaControlCondition.LockDialogCallback = formulaControlAction.LockDialogCallback = value;
            }
        }

        /// <summary>
        /// The getter returns checkedRadio, which radioButton_CheckedChanged keeps in step with the
        /// checked radio.
        /// </summary>
        public Actions action
         {
                get { return checkedRadio; }
                set
                {
                    RadioButton radio = null;
                    switch (value)
                    {
                        case Actions.assignation:
                            radio = radioButtonSimpleAction;
                            radioButtonSimpleAction.Checked = true;
                            break;
                        case Actions.conditionalAssignation:
                            radio = radioButtonConditionalAction;
                            radioButtonConditionalAction.Checked = true;
                            break;
                        case Actions.onActivation:
                            radio = radioButtonActivationAction;
                            radioButtonActivationAction.Checked = true;
                            break;
                        case Actions.onDeactivation:
                            radio = radioButtonDeactivationAction;
                            radioButtonDeactivationAction.Checked = true;
                            break;
                        case Actions.atClearing:
                            radio = radioButtonActivationAtClearing;
                            radioButtonActivationAtClearing.Checked = true;
                            break;
                        case Actions.onEvent:
                            radio = radioButtonEventAction;
                            radioButtonEventAction.Checked = true;
                            break;
                        case Actions.forcingControl:
                            radio = radioButtonForcedControlOrder;
                            radioButtonForcedControlOrder.Checked = true;
                            break;
                    }
                    // An unmatched value leaves radio null, so the call below returns at once and
                    // checkedRadio keeps the raw value.
                    checkedRadio = value;
                    // Called explicitly because setting Checked on a radio that is already checked
                    // raises no CheckedChanged, and the layout would then not be refreshed.
                    radioButton_CheckedChanged(radio, null);
                }
         }
        
        /// <summary>
        /// These properties keep no state of their own; each reads and writes its control directly.
        /// </summary>
        public string formulaConditionText
        {
            get { return formulaControlCondition.Formula; }
            set { formulaControlCondition.Formula = value; }
        }

        public string descriptionConditionText
        {
            get { return textBoxConditionDescription.Text; }
            set { textBoxConditionDescription.Text = value; }
        }

        public string variablesOutputText
        {
            get { return comboBoxVarOrOutput.Text; }
            set { comboBoxVarOrOutput.Text = value; }
        }

        public string descriptionActionText
        {
            get { return textBoxActionDescription.Text; }
            set { textBoxActionDescription.Text = value; }
        }

        public string formulaActionText
        {
            get { return formulaControlAction.Formula; }
            set { formulaControlAction.Formula = value; }
        }

        public string Grafcet
        {
            get { return comboBoxGrafcet.Text; }
            set { comboBoxGrafcet.Text = value; }
        }

        public string Steps
        {
            get { return textBoxSteps.Text; }
            set { textBoxSteps.Text = value; }
        }

        public bool showDescriptionAction
        {
            get { return checkBoxActionShowDescription.Checked; }
            set { checkBoxActionShowDescription.Checked = value; }
        }

        public bool showDescriptionCondition
        {
            get { return checkBoxConditionShowDescription.Checked; }
            set { checkBoxConditionShowDescription.Checked = value; }
        }

        private bool _hideNormalTypes = false;

        public bool HideNormalTypes
        {
            get { return _hideNormalTypes; }
            set 
            {
                // True hides the preview, both sub-group boxes, the forced-control picture and
                // every kind radio, and shows only comboBoxTypes for choosing the kind.
                _hideNormalTypes = value;
                // Master-visibility
                groupBoxPreview.Visible = groupBoxAction.Visible = groupBoxEvent.Visible = pictureBoxForcedControlOrder.Visible = radioButtonForcedControlOrder.Visible = !value;
                // Sub-visibility
                radioButtonActivationAction.Visible = radioButtonActivationAtClearing.Visible = radioButtonConditionalAction.Visible = radioButtonDeactivationAction.Visible = radioButtonEventAction.Visible = radioButtonForcedControlOrder.Visible = radioButtonSimpleAction.Visible = !value;
                // Enum type selection visibility
                comboBoxTypes.Visible = value;
                if (value)
                {
                    // Shrinks the type group to the bottom of the combo box plus its bottom
                    // margin, e.g. Y 19, height 38 and margin 3 give a height of 60.
                    groupBoxType.Size = new Size(groupBoxType.Width, (int)(comboBoxTypes.Location.Y + comboBoxTypes.Size.Height + comboBoxTypes.Margin.Bottom + 0.5));
                }
                else
                {
                    // Restores the full height down to the forced-control picture; with the
                    // designer values Y 287, height 36 and a default bottom margin of 3 this gives
                    // 326.
                    groupBoxType.Size = new Size(groupBoxType.Width, (int)(pictureBoxForcedControlOrder.Location.Y + pictureBoxForcedControlOrder.Size.Height + pictureBoxForcedControlOrder.Margin.Bottom + 0.5));                                                                
                }
                // Moves the condition/event group so it sits just under the type group at either
                // height.
                groupBoxCondOrEvent.Location = new Point(groupBoxCondOrEvent.Location.X, groupBoxType.Location.Y + groupBoxType.Size.Height + groupBoxType.Margin.Bottom);                
            }
        }

        /// <summary>
        /// The StepsCallback setter overwrites whatever is set here.
        /// </summary>
        public bool CanBrowseSteps
        {
            get { return buttonBrowseSteps.Enabled; }
            set { buttonBrowseSteps.Enabled = value; }
        }

        /// <summary>
        /// Central handler for every kind radio, also called directly by the action setter, the
        /// picture boxes and the constructor.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            // Each switch raises CheckedChanged twice, once for the radio being cleared and once
            // for the one being set; only the newly checked radio is handled.
            if (radio == null || !radio.Checked)
            {
                return;
            }
            // Uncheck other radiobuttons
            foreach (RadioButton otherRadio in listRadioButtons)
            {
                if (otherRadio != radio)
                {
                    // The radios sit in three different containers, so WinForms does not clear the
                    // others by itself. Clearing a radio re-enters this handler and returns at the
                    // check above.
                    otherRadio.Checked = false;
                }
            }
            // Hide-show relevant groupboxes
            if (radio == radioButtonSimpleAction)
            {
                // Simple assignment needs neither condition, assignment formula nor grafcet order,
                // so all three groups are hidden.
                groupBoxCondOrEvent.Visible = false;
                groupBoxActionAssignment.Visible = false;
                groupBoxGrafcetMovement.Visible = false;
                checkedRadio = Actions.assignation;
                
            }
            else if (radio == radioButtonConditionalAction)
            {
                groupBoxCondOrEvent.Visible = true;
                groupBoxActionAssignment.Visible = false;
                groupBoxGrafcetMovement.Visible = false;
                checkedRadio = Actions.conditionalAssignation;
            }
            else if (radio == radioButtonActivationAction || radio == radioButtonDeactivationAction || radio == radioButtonActivationAtClearing)
            {
                // Activation, deactivation and at-clearing share one layout and differ only in the
                // stored kind.
                groupBoxCondOrEvent.Visible = false;
                groupBoxActionAssignment.Visible = true;
                groupBoxGrafcetMovement.Visible = false;
                if (radio == radioButtonActivationAction)
                {
                    checkedRadio = Actions.onActivation;
                }                
                else if (radio == radioButtonDeactivationAction)
                {
                    checkedRadio = Actions.onDeactivation;
                }
                else
                {
                    checkedRadio = Actions.atClearing;
                }
            }
            else if (radio == radioButtonEventAction)
            {
                // Event actions show both the condition/event formula and the assignment formula.
                groupBoxCondOrEvent.Visible = true;
                groupBoxActionAssignment.Visible = true;
                groupBoxGrafcetMovement.Visible = false;
                checkedRadio = Actions.onEvent;
            }
            else if (radio == radioButtonForcedControlOrder)
            {
                // Forced control shows only the grafcet/steps order group.
                groupBoxCondOrEvent.Visible = false;
                groupBoxActionAssignment.Visible = false;
                groupBoxGrafcetMovement.Visible = true;
                checkedRadio = Actions.forcingControl;
            } 
            // Keeps the combo box in step with the radios via the Tag link built in
            // ListGrafcetImageItem. The combo handler then sets Checked on a radio that is already
            // checked, which raises no new event and so ends the loop. Before the Tags exist this
            // selects null.
            comboBoxTypes.SelectedItem = radio.Tag;
            OnPreviewUpdateRequired();
        }

        /// <summary>
        /// Setting the text raises TextChanged and so a preview update.
        /// </summary>
        private void buttonStarClick(object sender, EventArgs e)
        {
            textBoxSteps.Text = "*";
        }

        private void buttonInitClick(object sender, EventArgs e)
        {
            textBoxSteps.Text = "INIT";
        }


        /// <summary>
        /// Shows the steps from getSteps in a modal list, then merges the chosen steps with those
        /// already typed. Example: text "X2, X10" with X1 and X2 chosen gives the list X1, X2, X10,
        /// which is sorted with NaturalComparer and joined with ", ".
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (getSteps != null)
            {
                List<string> stepsList = getSteps();
                if (stepsList == null) return;
                GrafcetListWindow dialog = new GrafcetListWindow(stepsList);
                if (dialog == null) return;
                dialog.AssignTranslations(dicTranslations);
                dialog.Text = "~Steps";
                Translator.AssignTranslations(dialog, dicTranslations);
                                

                // The host is locked only for the time the modal list is open.
                if (lockDialog != null)
                {
                    lockDialog(true);
                }

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    List<string> selectedList = dialog.SelectedItems;
                    if (selectedList == null) return;
                    // Typed steps are split on commas, trimmed and added only if not already
                    // chosen, so nothing typed is lost and nothing is doubled.
                    foreach (string stepInTextBox in textBoxSteps.Text.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string str = stepInTextBox.Trim();
                        if (!selectedList.Contains(str))
                        {
                            selectedList.Add(str);
                        }
                    }
                    using (NaturalComparer sC = new NaturalComparer())
                    {
                        if (sC == null) return;
                        selectedList.Sort(sC);
                    }
                    StringBuilder sb = new StringBuilder();
                    foreach (string str in selectedList)
                    {
                        sb.Append(str + ", ");
                    }
                    // Removes the trailing ", " left by the loop; an empty list leaves the builder
                    // empty and clears the text box.
                    if (sb.Length >= 2)
                    {
                        sb.Remove(sb.Length - 2, 2);
                    }
                    textBoxSteps.Text = sb.ToString();
                }
                if (lockDialog != null)
                {
                    lockDialog(false);
                }
            }
        }

        /// <summary>
        /// The list is rebuilt each time it opens, so it reflects the host's current grafcets.
        /// Items are cleared first, so a missing callback or a null list leaves it empty.
        /// </summary>
        private void comboBox_DropDown(object sender, EventArgs e)
        {
            comboBoxGrafcet.Items.Clear();
            if (getGrafcets != null)
            {
                List<string> grafcetsList = getGrafcets();
                if (grafcetsList == null) return;
                using (NaturalComparer sC = new NaturalComparer())
                {
                    if (sC == null) return;
                    grafcetsList.Sort(sC);
                }
                comboBoxGrafcet.Items.AddRange(grafcetsList.ToArray());
            }
        }

        /// <summary>
        /// Same refresh pattern as the grafcet list, fed by the variables/outputs delegate.
        /// </summary>
        private void comboBoxVariables_DropDown(object sender, EventArgs e)
        {
            comboBoxVarOrOutput.Items.Clear();
            if (getVariablesOutput != null)
            {
                List<string> varsOut = getVariablesOutput();
                if (varsOut == null) return;
                using (NaturalComparer sC = new NaturalComparer())
                {
                    if (sC == null) return;
                    varsOut.Sort(sC);
                }
                comboBoxVarOrOutput.Items.AddRange(varsOut.ToArray());
            }
        }

        /// <summary>
        /// Shared TextChanged handler for the steps, grafcet, variable/output and both description
        /// boxes.
        /// </summary>
        private void EditBoxTextChanged(object sender, EventArgs e)
        {
            OnPreviewUpdateRequired();
        }

        private void controlShowDescriptionCheckChanged(object sender, EventArgs e)
        {
            OnPreviewUpdateRequired();
        }

        /// <summary>
        /// Raises PreviewUpdateRequired
        /// </summary>
        private void controlEditorChanged(object sender, EventArgs e)
        {
            OnPreviewUpdateRequired();
        }

        /// <summary>
        /// Lets each picture act as a clickable label. Setting Checked raises CheckedChanged, which
        /// runs the layout handler.
        /// </summary>
        private void pictureBoxClick(object sender, EventArgs e)
        {
            PictureBox pictureBox = sender as PictureBox;
            if (pictureBox == null) return;

            if (pictureBox == pictureBoxActivationAction)
            {
                radioButtonActivationAction.Checked = true;
            }
            else if (pictureBox == pictureBoxConditionalAction)
            {
                radioButtonConditionalAction.Checked = true;
            }
            else if (pictureBox == pictureBoxDeactivationAction)
            {
                radioButtonDeactivationAction.Checked = true;
            }
            else if (pictureBox == pictureBoxEventAction)
            {
                radioButtonEventAction.Checked = true;
            }
            else if (pictureBox == pictureBoxForcedControlOrder)
            {
                radioButtonForcedControlOrder.Checked = true;
            }
            else if (pictureBox == pictureBoxSimpleAction)
            {
                radioButtonSimpleAction.Checked = true;
            }
            else if (pictureBox == pictureBoxActivationAtClearing)
            {
                radioButtonActivationAtClearing.Checked = true;
            }
        }

        /// <summary>
        /// Reverse side of the Tag pairing: the chosen image item points back to its radio, and
        /// checking that radio runs the layout handler.
        /// </summary>
        private void comboSelectClick(object sender, EventArgs e)
        {
            GrafcetImageComboBox comboBox = sender as GrafcetImageComboBox;
            if (comboBox == null) return;
            GrafcetImageItem item = comboBox.SelectedItem as GrafcetImageItem;
            if (item == null) return;
            RadioButton radioButton = item.Tag as RadioButton;
            if (radioButton != null)
            {
                radioButton.Checked = true;
            }
        }

        /// <summary>
        /// Format handler for the grafcet and variable combos. Only the displayed text is replaced
        /// when the item text is a dictionary key; the item itself and unknown entries stay as they
        /// are.
        /// </summary>
        void comboBoxsuppress_TranslateString(object sender, ListControlConvertEventArgs e)
        {
            string translation;
            if ((dicTranslations != null) && dicTranslations.TryGetValue(e.Value.ToString(), out translation))
            {
                e.Value = translation;
            }
        }

        /// <summary>
        /// Enables the Steps button if any steps are available
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void buttonBrowseSteps_EnabledChanged(object sender, EventArgs e)
        {
            // Called from the StepsCallback setter. The button is enabled only when the delegate
            // exists and returns a non-empty list.
            if (getSteps == null)
            {
                buttonBrowseSteps.Enabled = false;
                return;
            }
            List<string> StepsList = getSteps();
            if (StepsList == null || StepsList.Count == 0)
            {
                buttonBrowseSteps.Enabled = false;
                return;
            }
            buttonBrowseSteps.Enabled = true;
        }


        # region Private members
        
        /// <summary>
        /// Host delegates, all optional; each use checks for null first.
        /// </summary>
        private GetStringListDelegate getSteps;
        private GetStringListDelegate getGrafcets;
        private GetStringListDelegate getVariablesOutput;
        private LockDialogDelegate lockDialog;

        /// <summary>
        /// Every kind radio, filled in the constructor and used to clear the others when one is
        /// checked.
        /// </summary>
        private List<RadioButton> listRadioButtons = new List<RadioButton>();

        /// <summary>
        /// Overwritten to assignation by the handler call in the constructor.
        /// </summary>
        private Actions checkedRadio = Actions.atClearing;
        /// <summary>
        /// Controls captured by Translator in the constructor, translated later in
        /// AssignTranslations.
        /// </summary>
        private Dictionary<Control, string> dicControls = new Dictionary<Control, string>();

        /// <summary>
        /// Starts empty and is replaced as a whole by AssignTranslations; it is also used by the
        /// step browser and the combo Format handler.
        /// </summary>
        private Dictionary<string, string> dicTranslations = new Dictionary<string, string>();

        # endregion        
        public GrafcetDialog()
        {       
            
            // The designer leaves both the simple-action and the at-clearing radios checked,
            // because they sit in different group boxes.
            InitializeComponent();
            listRadioButtons.Add(radioButtonSimpleAction);
            listRadioButtons.Add(radioButtonActivationAction);
            listRadioButtons.Add(radioButtonConditionalAction);
            listRadioButtons.Add(radioButtonDeactivationAction);
            listRadioButtons.Add(radioButtonEventAction);
            listRadioButtons.Add(radioButtonForcedControlOrder);
            listRadioButtons.Add(radioButtonActivationAtClearing);

            // The list must be filled before this call so the loop can clear the at-clearing radio
            // and leave simple assignment as the single checked kind.
            radioButton_CheckedChanged(radioButtonSimpleAction, null);

            // Building the items also sets every radio's Tag, which the handler needs for combo
            // sync from here on.
            comboBoxTypes.Items.AddRange(ListGrafcetImageItem().ToArray());

            dicControls = Translator.getControlDictionary(this);
            // Moves the combo box out of groupBoxAction into the type group, placed and sized over
            // groupBoxAction, which is hidden when HideNormalTypes is true.
            groupBoxType.Controls.Add(comboBoxTypes);
            comboBoxTypes.Location = groupBoxAction.Location;
            comboBoxTypes.Size = new Size(groupBoxAction.Size.Width, groupBoxAction.Size.Height);
        }

        private void GrafcetDialog_Load(object sender, EventArgs e)
        {
            // Above a scale of 1.05 the fixed item height is enlarged, e.g. 32 at 1.5 becomes 48.
            if (GalriVia.SharedResources.dpi_scale > 1.05)
            {
                comboBoxTypes.ItemHeight = (int)(comboBoxTypes.ItemHeight * GalriVia.SharedResources.dpi_scale);
                comboBoxTypes.Height = (int)(comboBoxTypes.Height * GalriVia.SharedResources.dpi_scale);
            }
        }

        private void GrafcetDialog_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Static, so scaled bitmaps are shared by every instance and kept once made; keyed by
        /// resource name.
        /// </summary>
        private static Dictionary<string, Bitmap> dispImages = new Dictionary<string,Bitmap>();

        private Bitmap GetBitmap(ResourceManager res, string id)
        {
            // Scaled bitmaps are made once per resource and then reused from the cache. At scale 1
            // each call loads a new bitmap and nothing is cached.
            if (GalriVia.SharedResources.dpi_scale > 1.05)
            {
                if (dispImages.ContainsKey(id))
                {
                    return dispImages[id];
                }
                Bitmap bitmap = res.GetObject(id) as Bitmap;
                // Size is truncated, e.g. a 40x30 image at 1.25 becomes 50x37.
                bitmap = new Bitmap(bitmap, (int)(bitmap.Width * GalriVia.SharedResources.dpi_scale), (int)(bitmap.Height * GalriVia.SharedResources.dpi_scale));
                dispImages[id] = bitmap;
                return bitmap;
            }
            return res.GetObject(id) as Bitmap;
        }

        /// <summary>
        /// Builds one combo item per action kind whose image loads, in the radio order simple,
        /// conditional, activation, deactivation, event, at clearing, forced. Each pair links
        /// radio.Tag to the item and item.Tag to the radio. A kind whose image is missing gets no
        /// item, and its radio Tag stays null.
        /// </summary>
        private List<GrafcetImageItem> ListGrafcetImageItem()
        {
            ResourceManager manager = new ValdeVan.Common.Controls.BlankImageResourceManager(this.GetType().FullName, this.GetType().Assembly);
            if (manager == null) return null;
            List<GrafcetImageItem> list = new List<GrafcetImageItem>();
            if (list == null) return null;

            Bitmap image = GetBitmap(manager, "pictureBoxSimpleAction.Image");

            GrafcetImageItem item;
            if (image != null)
            {
                item = new GrafcetImageItem("~SimpleAction", image);
                radioButtonSimpleAction.Tag = item;
                item.Tag = radioButtonSimpleAction;
                list.Add(item);
            }
            image = GetBitmap(manager, "pictureBoxConditionalAction.Image");
            if (image != null)
            {   
                item = new GrafcetImageItem("~ConditionalAction", image);
                radioButtonConditionalAction.Tag = item;
                item.Tag = radioButtonConditionalAction;
                list.Add(item);
            }
            image = GetBitmap(manager, "pictureBoxActivationAction.Image");
            if (image != null)
            {
                item = new GrafcetImageItem("~ActivationAction", image);
                radioButtonActivationAction.Tag = item;
                item.Tag = radioButtonActivationAction;
                list.Add(item);
            }
            image = GetBitmap(manager, "pictureBoxDeactivationAction.Image");
            if (image != null)
            {
                item = new GrafcetImageItem("~DeactivationAction", image);
                radioButtonDeactivationAction.Tag = item;
                item.Tag = radioButtonDeactivationAction;
                list.Add(item);
            }
            image = GetBitmap(manager, "pictureBoxEventAction.Image");
            if (image != null)
            {
                item = new GrafcetImageItem("~EventAction", image);
                radioButtonEventAction.Tag = item;
                item.Tag = radioButtonEventAction;
                list.Add(item);
            }
            image = GetBitmap(manager, "pictureBoxActivationAtClearing.Image");
            if (image != null)
            {
                item = new GrafcetImageItem("~AtClearing", image);
                radioButtonActivationAtClearing.Tag = item;
                item.Tag = radioButtonActivationAtClearing;
                list.Add(item);
            }
            image = GetBitmap(manager, "pictureBoxForcedControlOrder.Image");
            if (image != null)
            {
                item = new GrafcetImageItem("~ForcedControlOrder", image);
                radioButtonForcedControlOrder.Tag = item;
                item.Tag = radioButtonForcedControlOrder;
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Needs the control set captured in the constructor. Refresh makes the owner-drawn combo
        /// redraw with the new texts.
        /// </summary>
        public void AssignTranslations(Dictionary<string, string> dicT)
        {
            dicTranslations = dicT;
            comboBoxTypes.TranslationDictionary = dicT;
            Translator.AssignTranslations(dicControls, dicTranslations);
            formulaControlAction.AssignTranslations(dicT);
            formulaControlCondition.AssignTranslations(dicT);
            comboBoxTypes.Refresh();
        }
    }
}
