/*
 * Lets a user set up one grafcet step: a step type, a name, an activation-link flag and, for
 * enclosing types, a space-separated list of part grafcets. The type can be picked by clicking a
 * radio button, by clicking its picture box, or through an owner-drawn combo box. Picture clicks
 * and combo selections only check the matching radio button. That button's CheckedChanged handler,
 * radioButton_Clicked, then does the shared work: it records the type in checkedRadio, adjusts the
 * dependent controls, syncs the combo box and raises PreviewUpdateRequired. Each radio button and
 * its combo item point to each other through their Tag properties, which CreateComboBoxItems sets
 * during construction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.IO;		                // Datei IO
using System.Collections;               // Stack
using System.Resources;

using GalriVia;
using ErdLib;
using SParUserControl;
using SoftLibExtended;

namespace GrafcetUserControl
{
    /// <summary>
    /// Supplies the candidate names that ButtonGetPartGrafcet_Click offers in the list window.
    /// </summary>
    public delegate List<string> GetStringListDelegate();

    public partial class GrafcetStepControl : UserControl
    {
        #region Privat fields
        /// <summary>
        /// Set through PartGrafcetsCallback. While it is null, the part grafcet button does
        /// nothing.
        /// </summary>
        GetStringListDelegate getPartGrafcetsCallback;
        /// <summary>
        /// Set through _f4b93_. It is called with true just before the list window opens and with
        /// false after the window closes.
        /// </summary>
        LockDialogDelegate lockDialogCallback;

        /// <summary>
        /// Dictionary to save controls which names must be translated.
        /// </summary>
        Dictionary<Control, string> dicControls = new Dictionary<Control, string>();

        /// <summary>
        /// Dictionary with the translations.
        /// </summary>
        Dictionary<string, string> dicTranslations = new Dictionary<string, string>();

        /// <summary>
        /// Type of grafcet step
        /// </summary>
        Steps checkedRadio;

        #endregion

        #region Events

        #region PreviewUpdateRequired

        /// <summary>
        /// Raised with null event args when either text box changes, when the activation link
        /// changes, or when a type is selected. Hosts use it to redraw PreviewBox.
        /// </summary>
        public event EventHandler PreviewUpdateRequired;
        protected virtual void OnPreviewUpdateRequired()
        {
            if (PreviewUpdateRequired != null)
            {
                PreviewUpdateRequired(this, null);
            }
        }
        #endregion

        #endregion

        #region Public Methods
        /// <summary>
        /// Assigns the callback first, then the name, the part grafcet text and the type. Each text
        /// assignment can raise PreviewUpdateRequired through TextChanged, so the host sees several
        /// updates during one call.
        /// </summary>
        public void Init(
            GetStringListDelegate grafcetCallback
            ,String stepNameText
            ,String partGrafcetText
            ,Steps startStep)
        {
            PartGrafcetsCallback = grafcetCallback;

            StepName = stepNameText;
            PartGrafcet = partGrafcetText;
            StepType = startStep;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Write-only. The value is read only when the part grafcet button is clicked.
        /// </summary>
        public GetStringListDelegate PartGrafcetsCallback
        {
            set
            {
                getPartGrafcetsCallback = value;
            }
        }
        /// <summary>
        /// Write-only. It stores the callback that brackets the modal list window.
        /// </summary>
        public LockDialogDelegate _f4b93_
        {
            set
            {
                lockDialogCallback = value;
            }
        }

        /// <summary>
        /// Only exposes the preview box. This control never draws into it itself.
        /// </summary>
        public PictureBox PreviewBox
        {
            get
            {
                return pictureBoxPreview;
            }
        }

        public String StepName
        {
            get
            {
                return StepNameTextBox.Text;
            }
            set
            {
                StepNameTextBox.Text = value;
            }
        }

        public String PartGrafcet
        {
            get
            {
                return PartGrafcetTextBox.Text;
            }
            set
            {
                PartGrafcetTextBox.Text = value;
            }
        }

        /// <summary>
        /// The getter returns checkedRadio, which radioButton_Clicked also updates when the user
        /// picks a type.
        /// </summary>
        public Steps StepType
        {
            get
            {
                return checkedRadio;
            }
            set
            {
                RadioButton rbChecked = null;
                // A value that matches no case leaves rbChecked null. checkedRadio still takes
                // that value, and the call at the end of this setter returns at once.
                switch (value)
                {
                    case Steps.Simple:
                        rbChecked = radioButtonSimpleStep;
                        radioButtonSimpleStep.Checked = true;
                        break;
                    case Steps.Initial:
                        rbChecked = radioButtonInitial;
                        radioButtonInitial.Checked = true;
                        break;
                    case Steps.Enclosing:
                        rbChecked = radioButtonEnclosingStep;
                        radioButtonEnclosingStep.Checked = true;
                        break;
                    case Steps._f632b_:
                        rbChecked = radioButtonMacroStep;
                        radioButtonMacroStep.Checked = true;
                        break;
                    case Steps.Mentry:
                        rbChecked = radioButtonMacroEntryStep;
                        radioButtonMacroEntryStep.Checked = true;
                        break;
                    case Steps.Mexit:
                        rbChecked = radioButtonMacroExitStep;
                        radioButtonMacroExitStep.Checked = true;
                        break;
                    case Steps.InitialEnclosing:
                        rbChecked = radioButtonInitialEnclosingStep;
                        radioButtonInitialEnclosingStep.Checked = true;
                        break;
                }
                // If the button was not checked before, its CheckedChanged event has already run
                // radioButton_Clicked and set the same value.
                checkedRadio = value;

                // Needed when the target button is already checked. In that case setting Checked
                // raises no event, so without this call the dependent controls and the preview
                // would not refresh.
                radioButton_Clicked(rbChecked, null);
            }
        }

        public Boolean ActivationLink
        {
            get
            {
                return checkBoxActivationLink.Checked;
            }
            set
            {
                checkBoxActivationLink.Checked = value;
            }
        }
        #endregion

        /// <summary>
        /// Switches between two layouts: the combo box alone, or the radio buttons with their
        /// pictures and the preview group. Both layouts share the same selection logic.
        /// </summary>
        public Boolean UseComboBox
        {
            get { return useComboBox; }
            set
            {
                useComboBox = value;
                comboBoxStepType.Visible = value;
                groupBoxPreview.Visible = 
                pictureBoxEnclosingStep.Visible = 
                pictureBoxInitialEnclosingStep.Visible = 
                pictureBoxInitialStep.Visible = 
                pictureBoxMacroEntryStep.Visible = 
                pictureBoxMacroExitStep.Visible = 
                pictureBoxMacroStep.Visible = 
                PreviewBox.Visible =
                pictureBoxSimpleStep.Visible = 
                    !value;

                radioButtonSimpleStep.Visible = 
                radioButtonEnclosingStep.Visible = 
                radioButtonInitialEnclosingStep.Visible = 
                radioButtonInitial.Visible = 
                radioButtonMacroEntryStep.Visible = 
                radioButtonMacroExitStep.Visible = 
                radioButtonMacroStep.Visible = 
                    !value;

                // The group is shrunk to just hold the combo. For example, Y 17 plus height 38
                // plus default margins of 3 and 3 gives a height of 61.
                if (value)
                {
                    var sz = comboBoxStepType.Size;
                    var margin = comboBoxStepType.Margin;
                    var location = comboBoxStepType.Location;
                    groupBoxType.Size = new Size(
                        groupBoxType.Size.Width,
                        (int)(sz.Height + margin.Top + margin.Bottom + location.Y + .5));
                }
                else
                {
                    // Picture layout: the bottom picture's Y of 268 plus its height of 36 plus its
                    // bottom margin of 3 gives a height of 307.
                    groupBoxType.Size = new Size(
                        groupBoxType.Size.Width,
                        (int)(pictureBoxInitialEnclosingStep.Location.Y + pictureBoxInitialEnclosingStep.Size.Height + pictureBoxInitialEnclosingStep.Margin.Bottom + .5));
                }
                // Moves the included-steps group to just below the type group. With Y 83, height
                // 307 and margin 3, it lands at Y 393.
                groupBoxIncludedSteps.Location = new Point(
                    groupBoxIncludedSteps.Location.X, 
                    groupBoxType.Location.Y + groupBoxType.Size.Height + groupBoxType.Margin.Bottom);
            }
        }

        #region Private Methods
        /// <summary>
        /// All seven radio buttons share this handler. CheckedChanged fires for the button being
        /// unchecked as well as the one being checked. The guard keeps only the newly checked one,
        /// so the work runs once per change.
        /// </summary>
        private void radioButton_Clicked(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb == null || !rb.Checked)
                return;

            // The part grafcet list is shown only for the two enclosing types.
            if (rb == radioButtonEnclosingStep || rb == radioButtonInitialEnclosingStep)
            {
                groupBoxIncludedSteps.Visible = true;
            }
            else
            {
                groupBoxIncludedSteps.Visible = false;
            }

            // For macro entry and exit steps, the activation link is forced off and cannot be
            // edited.
            if (rb == radioButtonMacroEntryStep || rb == radioButtonMacroExitStep)
            {
                // If the box was checked, this raises checkBoxActivationLink_CheckedChanged and so
                // an extra preview update.
                checkBoxActivationLink.Checked = false;
                checkBoxActivationLink.Enabled = false;
            }
            else
            {
                checkBoxActivationLink.Enabled = true;
            }

            if (rb == radioButtonEnclosingStep) 
                checkedRadio = Steps.Enclosing;
            else if (rb == radioButtonInitialEnclosingStep)
                checkedRadio = Steps.InitialEnclosing;
            else if (rb == radioButtonMacroEntryStep)
                checkedRadio = Steps.Mentry;
            else if (rb == radioButtonMacroExitStep)
                checkedRadio = Steps.Mexit;
            else if (rb == radioButtonMacroStep)
                checkedRadio = Steps._f632b_;
            else if (rb == radioButtonInitial)
                checkedRadio = Steps.Initial;
            else if (rb == radioButtonSimpleStep)
                checkedRadio = Steps.Simple;

            // Tag holds the combo item built in CreateComboBoxItems. The inequality test stops a
            // loop: setting SelectedItem runs comboBoxStepType_SelectedIndexChanged, which checks
            // this same button again. Because the button is already checked, no further
            // CheckedChanged follows.
            if (comboBoxStepType.SelectedItem != rb.Tag)
                comboBoxStepType.SelectedItem = rb.Tag;
            OnPreviewUpdateRequired();
        }
        /// <summary>
        /// Asks the callback for names and shows them in a modal GrafcetListWindow. It then merges
        /// the chosen names with those already in the text box and writes the sorted result back.
        /// </summary>
        private void ButtonGetPartGrafcet_Click(object sender, EventArgs e)
        {
            if (getPartGrafcetsCallback != null)
            {
                List<string> stepNames = getPartGrafcetsCallback();
                if (stepNames == null)
                    return;

                GrafcetListWindow glw = new GrafcetListWindow(stepNames);
                if (glw == null)
                    return;

                // Passes on the translations received through _f4bae_ so the window uses the same
                // texts.
                glw._f4bae_(dicTranslations);

                if (lockDialogCallback != null)
                    lockDialogCallback(true);

                if (glw.ShowDialog() == DialogResult.OK)
                {
                    List<string> l = glw.SelectedItems;
                    if (l == null)
                        return;

                    // Existing entries are split on spaces, with empty entries dropped. A name
                    // that is already selected is not added twice. For example, text "B A" and
                    // selection [C] give C, B, A before sorting.
                    foreach (string partGrafcet in PartGrafcetTextBox.Text.Split( new string[] { " " }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string name = partGrafcet.Trim();
                        if (!l.Contains(name))
                            l.Add(name);
                    }
                    // The comparer is disposable, so it is scoped to the sort.
                    using (var compare = new NaturalComparer())
                    {
                        if(compare != null)
                            l.Sort(compare);
                    }

                    StringBuilder sb = new StringBuilder();
                    foreach (String s in l)
                    {
                        // Every name is followed by a space, so the text ends with one. The
                        // RemoveEmptyEntries split above absorbs it on the next merge.
                        sb.Append(s + " ");
                    }

                    PartGrafcetTextBox.Text = sb.ToString();
                }

                if (lockDialogCallback != null)
                    lockDialogCallback(false);
            }
        }

        /// <summary>
        /// Shared by the name box and the part grafcet box.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            OnPreviewUpdateRequired();
        }
        private void checkBoxActivationLink_CheckedChanged(object sender, EventArgs e)
        {
            OnPreviewUpdateRequired();
        }
        /// <summary>
        /// Only checks the matching radio button. Its CheckedChanged handler does the rest.
        /// </summary>
        private void pictureBox_Clicked(object sender, EventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (pb == null)
                return;
            
            if (pb == pictureBoxEnclosingStep)
                radioButtonEnclosingStep.Checked = true;
            else if (pb == pictureBoxInitialEnclosingStep)
                radioButtonInitialEnclosingStep.Checked = true;
            else if (pb == pictureBoxInitialStep)
                radioButtonInitial.Checked = true;
            else if (pb == pictureBoxMacroEntryStep)
                radioButtonMacroEntryStep.Checked = true;
            else if (pb == pictureBoxMacroExitStep)
                radioButtonMacroExitStep.Checked = true;
            else if (pb == pictureBoxMacroStep)
                radioButtonMacroStep.Checked = true;
            else if (pb == pictureBoxSimpleStep)
                radioButtonSimpleStep.Checked = true;
        }

        /// <summary>
        /// Checks the radio button stored in the chosen item's Tag. Its handler then sees the combo
        /// already showing that item and does not set it again.
        /// </summary>
        private void comboBoxStepType_SelectedIndexChanged(object sender, EventArgs e)
        {
            StepTypeComboBox comboBox = sender as StepTypeComboBox;
            if (comboBox == null)
                return;

            StepTypeItem gsgComboBoxItem = comboBox.SelectedItem as StepTypeItem;
            if (gsgComboBoxItem == null)
                return;

            RadioButton rb = gsgComboBoxItem.Tag as RadioButton;
            if (rb != null)
                rb.Checked = true;
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first so the controls exist for the translation map and the
        /// Tag links.
        /// </summary>
        public GrafcetStepControl()
        {
            InitializeComponent();

            dicControls = Translator.getControlDictionary(this);
            // The designer sets the simple step's Checked before it attaches the handler, so no
            // event fires for it. This call applies its initial state explicitly.
            radioButton_Clicked(radioButtonSimpleStep, null);

            comboBoxStepType.Items.AddRange( CreateComboBoxItems().ToArray<Object>() );
        }
        #region CreateComboBoxItems

        /// <summary>
        /// This cache is static, so all instances share it, keyed by resource id. It is used only
        /// when scaling is active. Unscaled bitmaps are fetched from the resource manager on every
        /// call.
        /// </summary>
        static Dictionary<string, Bitmap> scaledBitmaps = new Dictionary<string, Bitmap>();
        Bitmap GetBitmap(System.Resources.ResourceManager res, string id)
        {
            if (GalriVia.SharedResources.dpi_scale > 1.05)
            {
                if (scaledBitmaps.ContainsKey(id))
                    return scaledBitmaps[id];

                Bitmap bmp = res.GetObject(id) as Bitmap;
                // For example, a 32 by 32 image with dpi_scale 1.5 becomes 48 by 48; the cast
                // truncates fractional sizes.
                bmp = new Bitmap(bmp, (int)(bmp.Width * GalriVia.SharedResources.dpi_scale), (int)(bmp.Height * GalriVia.SharedResources.dpi_scale));
                scaledBitmaps[id] = bmp;
                return bmp;
            }
            else
                return res.GetObject(id) as Bitmap;
        }

        /// <summary>
        /// Builds one combo item per step type, in the same top-to-bottom order as the radio
        /// buttons. Each item and its radio button reference each other through Tag. If a bitmap is
        /// missing, that item is skipped and the radio button's Tag stays null.
        /// </summary>
        private List<StepTypeItem> CreateComboBoxItems()
        {
            ResourceManager res = new ValdeVan.Common.Controls.BlankImageResourceManager(GetType().FullName, GetType().Assembly);
            if (res == null)
                return null;

            List<StepTypeItem> l = new List<StepTypeItem>();
            if (l == null)
                return null;

            Bitmap bmp;
            StepTypeItem gsgComboBoxItem;

            bmp = GetBitmap(res, "pictureBoxSimpleStep.Image");
            if (bmp != null)
            {
                gsgComboBoxItem = new StepTypeItem("~SimpleStep", bmp);
                radioButtonSimpleStep.Tag = gsgComboBoxItem;
                gsgComboBoxItem.Tag = radioButtonSimpleStep;
                l.Add(gsgComboBoxItem);
            }

            bmp = GetBitmap(res, "pictureBoxInitialStep.Image");
            if (bmp != null)
            {
                gsgComboBoxItem = new StepTypeItem("~InitialStep", bmp);
                radioButtonInitial.Tag = gsgComboBoxItem;
                gsgComboBoxItem.Tag = radioButtonInitial;
                l.Add(gsgComboBoxItem);
            }

            bmp = GetBitmap(res, "pictureBoxMacroStep.Image");
            if (bmp != null)
            {
                gsgComboBoxItem = new StepTypeItem("~MacroStep", bmp);
                radioButtonMacroStep.Tag = gsgComboBoxItem;
                gsgComboBoxItem.Tag = radioButtonMacroStep;
                l.Add(gsgComboBoxItem);
            }

            bmp = GetBitmap(res, "pictureBoxMacroEntryStep.Image");
            if (bmp != null)
            {
                gsgComboBoxItem = new StepTypeItem("~MacroEntryStep", bmp);
                radioButtonMacroEntryStep.Tag = gsgComboBoxItem;
                gsgComboBoxItem.Tag = radioButtonMacroEntryStep;
                l.Add(gsgComboBoxItem);
            }

            bmp = GetBitmap(res, "pictureBoxMacroExitStep.Image");
            if (bmp != null)
            {
                gsgComboBoxItem = new StepTypeItem("~MacroExitStep", bmp);
                radioButtonMacroExitStep.Tag = gsgComboBoxItem;
                gsgComboBoxItem.Tag = radioButtonMacroExitStep;
                l.Add(gsgComboBoxItem);
            }

            bmp = GetBitmap(res, "pictureBoxEnclosingStep.Image");
            if (bmp != null)
            {
                gsgComboBoxItem = new StepTypeItem("~EnclosingStep", bmp);
                radioButtonEnclosingStep.Tag = gsgComboBoxItem;
                gsgComboBoxItem.Tag = radioButtonEnclosingStep;
                l.Add(gsgComboBoxItem);
            }

            bmp = GetBitmap(res, "pictureBoxInitialEnclosingStep.Image");
            if (bmp != null)
            {
                gsgComboBoxItem = new StepTypeItem("~InitialEnclosingStep", bmp);
                radioButtonInitialEnclosingStep.Tag = gsgComboBoxItem;
                gsgComboBoxItem.Tag = radioButtonInitialEnclosingStep;
                l.Add(gsgComboBoxItem);
            }

            return l;
        }
        #endregion
        #region _f4bae_
        /// <summary>
        /// Replace all control names through the translated ones.
        /// </summary>
        /// <param name="dicT"></param>
        public void _f4bae_(Dictionary<string, string> dicT)
        {
            dicTranslations = dicT;
            comboBoxStepType.TranslationDictionary = dicT;
            Translator._f4bae_(dicControls, dicTranslations);
            comboBoxStepType.Refresh();
        }
        #endregion

        /// <summary>
        /// Scales the combo's item height and height by dpi_scale when it is above 1.05. For
        /// example, an item height of 32 becomes 48 at a scale of 1.5.
        /// </summary>
        private void UserControl_Load(object sender, EventArgs e)
        {
            if(GalriVia.SharedResources.dpi_scale > 1.05)
            {
                comboBoxStepType.ItemHeight = (int)(comboBoxStepType.ItemHeight * GalriVia.SharedResources.dpi_scale);
                comboBoxStepType.Height = (int)(comboBoxStepType.Height * GalriVia.SharedResources.dpi_scale);
            }
        }

        /// <summary>
        /// The default of false means the radio button and picture layout is shown until
        /// UseComboBox is set.
        /// </summary>
        private Boolean useComboBox = false;
    }
}
