/*
 * A WinForms user control that edits one switch's settings: 1 to 3 inputs, 2 to 6 switch
 * positions, the initial position, an actuation type, two display flags, and a 3-by-6 grid saying
 * which output is open for each input and position. UI handlers keep the private state
 * (enabledOutputs, currentInitialSwitchPosIndex, oldSwitchPointCount) in step with the checkboxes
 * and combos, repaint the preview panels and raise ValueChanged with an ident and a string value.
 * SetValue and GetValue use the same idents, so a caller can persist and restore settings as
 * strings, and SyncMyControlToMyCore / SyncMyCoreToMyControl copy the same settings to and from a
 * SwitchConfiguratorCore. Drawn sizes are multiplied by conversionMultiplier, which stays 1 until
 * the Load handler reads the screen DPI and rebuilds the actuation combo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SwitchActuation = FluidSIMUserControls.PushPullStyle;

namespace FluidSIMUserControls
{
    public partial class SwitchConfigurator : UserControl, ISwitchConfiguratorInterface, IParameterProperty
    {
        /// <summary>
        /// Ratio of the screen's horizontal DPI to 96, set in SwitchConfigurator_Load; for example
        /// 144 DPI gives 1.5. It scales drawn lengths and the actuation item height, and is 1 for
        /// anything built before Load.
        /// </summary>
        private double conversionMultiplier = 1;

        /// <summary>
        /// Unscaled item height of the actuation combo, taken on the first build.
        /// </summary>
        private int baseActuationItemHeight = -1;

        /// <summary>
        /// Maps tilde-prefixed text keys to display text; each lookup in this class checks
        /// ContainsKey and shows the key itself when no entry exists.
        /// </summary>
        private Dictionary<string, string> translationDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> TranslationDictionary
        {
            get
            {
                return translationDictionary;
            }
            set
            {
                translationDictionary = value;
                // Replacing the dictionary rebuilds the actuation items and the initial-position
                // list so the new texts appear; CreateActuationComboBox keeps the current
                // actuation selected across the rebuild.
                CreateActuationComboBox();
                UpdateSwitchPositionItemList();
            }
        }

        /// <summary>
        /// Raised with the same idents that SetValue and GetValue accept: "n_out", "pos", "n_in",
        /// "actuation", "switch_pos", "notch", "switch_position_numbering_starts_with_zero" and
        /// "openXY", where X is the 1-based input and Y the 1-based position.
        /// </summary>
        public event EventHandler<SwitchConfiguratorEventArgs> ValueChanged;

        /// Temp variables to handle ranges correctly
        int currentInitialSwitchPosIndex = 1;
        /// <summary>
        /// Position count before the latest change; SyncEnabledTables starts from it so only
        /// positions that were just added are marked open. It is written by the
        /// InitialSwitchPosCount setter and at the end of the count combo handler.
        /// </summary>
        int oldSwitchPointCount = 2;

        /// <summary>
        /// Indexed [input 0..2, position 0..5]; true makes PanelOut_Paint draw that output's stub
        /// down to the panel's bottom edge. The constructor opens positions 1 and 2 of input 1 to
        /// match the default count of 2.
        /// </summary>
        private bool[,] enabledOutputs = new bool[3, 6];
        public bool[,] EnabledOutputs
        {
            // Returns the control's own array, so writes through it change the state directly.
            get { return enabledOutputs; }
            // Only swaps the reference; no checkbox or panel is refreshed until UpdateChildNodes
            // or UpdateOverlay runs.
            set { enabledOutputs = value; }
        }

        /// <summary>
        /// Show the switch positions
        /// </summary>
        public bool ShowSwitchPos
        {
            get
            {
                // Reads false while the checkbox does not exist.
                return checkShowSwitchPos != null && checkShowSwitchPos.Checked;
            }
            set
            {
                if (checkShowSwitchPos != null)
                {
                    checkShowSwitchPos.Checked = value;
                }
            }
        }
        /// <summary>
        /// The Number of inputs of this Switch 
        /// </summary> 
        public int Inputs
        {
            get
            {
                // With either input checkbox missing the count falls back to 1.
                if (checkThirdInput == null || checkSecondInput == null)
                {
                    return 1;
                }
                // The third checkbox is tested first, so it alone decides on 3 regardless of the
                // second.
                if (checkThirdInput.Checked)
                {
                    return 3;
                }
                else if (checkSecondInput.Checked)
                {
                    return 2;
                }
                return 1;
            }
            // Every Checked change below fires the input checkbox handlers, which resync the
            // output tables, repaint and raise "n_in".
            set
            {
                if (checkThirdInput == null || checkSecondInput == null)
                {
                    return;
                }
                switch (value)
                {
                    case 2:
                        // The third checkbox is enabled so it stays usable after the second is
                        // checked.
                        checkThirdInput.Enabled = true;

                        checkSecondInput.Checked = true;
                        checkThirdInput.Checked = false;
                        break;
                    case 3:
                        // In the chained assignment below the third checkbox is set before the
                        // second, because the right-hand assignment runs first.
                        checkThirdInput.Enabled = true;

                        checkSecondInput.Checked = checkThirdInput.Checked = true;
                        break;
                    default:
                        // Any value other than 2 or 3, including 0, negatives and 4 or more,
                        // leaves one input with the third checkbox disabled.
                        checkSecondInput.Checked = checkThirdInput.Checked = false;
                        checkThirdInput.Enabled = false;
                        break;
                }
            }
        }
        /// <summary>
        /// The Number of Switch Positions
        /// </summary>
        public int InitialSwitchPosCount
        {
            get
            {
                int n = 0;
                // Items are the ints 2..6 added in the constructor; their text is parsed, and 0
                // comes back when nothing is selected.
                if (comboBoxSwitchPosCount != null && comboBoxSwitchPosCount.SelectedItem != null && int.TryParse(comboBoxSwitchPosCount.SelectedItem.ToString(), out n))
                {
                    return n;
                }
                return 0;
            }
            set
            {
                if (comboBoxSwitchPosCount != null)
                {
                    // Records the count before selecting, so the selection handler that runs from
                    // the next line grows the open-output table only from this old count.
                    oldSwitchPointCount = InitialSwitchPosCount;
                    // The boxed int is matched against the boxed int items of the combo; a match
                    // fires ComboBoxSwitchPosCount_SelectedIndexChanged.
                    comboBoxSwitchPosCount.SelectedItem = value;
                }
            }
        }
        /// <summary>
        /// The actuation type for the switch.
        /// </summary>
        public SwitchActuation Actuation
        {
            get
            {
                // The actuation is carried in the Tag of each SwitchComboItem; no selection reads
                // as None.
                if (comboBoxActuation != null && comboBoxActuation.SelectedItem is SwitchComboItem)
                {
                    SwitchComboItem item = comboBoxActuation.SelectedItem as SwitchComboItem;
                    if (item.Tag is SwitchActuation)
                    {
                        return (SwitchActuation)item.Tag;
                    }
                }
                return SwitchActuation.None;
            }
            set
            {
                if (comboBoxActuation != null)
                {
                    // Linear scan for the item whose Tag equals the value; with no match the
                    // current selection stays.
                    foreach (object o in comboBoxActuation.Items)
                    {
                        if (o is SwitchComboItem)
                        {
                            SwitchComboItem item = o as SwitchComboItem;
                            if (item.Tag is SwitchActuation && (SwitchActuation)item.Tag == value)
                            {
                                comboBoxActuation.SelectedItem = item;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The Initial Switch Position
        /// </summary>
        public int InitialSwitchPosition
        {
            get
            {
                // Returns the cached 1-based index, not a read of the combo.
                return currentInitialSwitchPosIndex;
            }
            set
            {
                // Clamped to the range 1..count; with 4 positions, 7 becomes 4 and 0 becomes 1.
                if (value < 1)
                {
                    value = 1;
                }
                else if (value > InitialSwitchPosCount)
                {
                    value = InitialSwitchPosCount;
                }

                if (comboBoxInitialSwitchPos != null)
                {
                    // The list holds positions 1..n in order, so position p sits at index p-1; the
                    // change fires ComboBoxSwitchPos_SelectedItemChanged, which raises "pos".
                    comboBoxInitialSwitchPos.SelectedIndex = value - 1;
                }
                // Stored after the combo so the cache holds the clamped value even when the combo
                // is missing.
                currentInitialSwitchPosIndex = value;
            }
        }
        /// <summary>
        /// Show the detent
        /// </summary>
        public bool ShowDetent
        {
            get
            {
                // Reads false while the checkbox does not exist.
                return checkShowDetent != null && checkShowDetent.Checked;
            }
            set
            {
                if (checkShowDetent != null)
                {
                    checkShowDetent.Checked = value;
                }
            }
        }
        /// <summary>
        /// The switch position numbering starts with zero
        /// </summary>
        public bool SwitchPositionNumberingStartsWithZero
        {
            get
            {
                // Without the checkbox the numbering reads as 1-based.
                if (checkPositionStartsWith0 == null)
                {
                    return false;
                }
                else
                {
                    return checkPositionStartsWith0.Checked;
                }
            }
            set
            {
                if (checkPositionStartsWith0 != null)
                {
                    if (value)
                    {
                        // Switch positions are shown first because
                        // CheckShowSwitchPos_CheckedChanged enables the numbering checkbox only
                        // while they are shown, and its own handler ignores changes while it is
                        // disabled.
                        ShowSwitchPos = true;
                        checkPositionStartsWith0.Checked = true;
                    }
                    else
                    {
                        checkPositionStartsWith0.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Write the settings of this control to the core.
        /// </summary>
        public bool SyncMyControlToMyCore(SwitchConfiguratorCore core)
        {
            if (core == null)
            {
                // A null core is a caller error and throws instead of returning false.
                throw new ArgumentNullException("core", "The core parameter is null.");
            }
            try
            {
                // Each property read here follows the getters above, so missing controls give
                // their fallback values (1 input, 0 positions, false flags, None).
                core.NumberOfInputs = Inputs;
                core.NumberOfSwitchPositions = InitialSwitchPosCount;
                core.ShowSwitchPos = ShowSwitchPos;
                core.SwitchPositionNumberingStartsWithZero = SwitchPositionNumberingStartsWithZero;
                core.InitialSwitchPosition = InitialSwitchPosition;
                core.Actuation = Actuation;
                core.ShowDetent = ShowDetent;
                // Hands over the control's own array object.
                core.SetEnabledOutputs(EnabledOutputs);
                return true;
            }
            catch
            {
                // Any exception from a core setter yields false; properties written before the
                // failure keep their new values.
                return false;
            }
        }

        /// <summary>
        /// Read the settings of this control from the core.
        /// </summary>
        public bool SyncMyCoreToMyControl(SwitchConfiguratorCore core)
        {
            if (core == null)
            {
                throw new ArgumentNullException("core", "The core parameter is null.");
            }
            try
            {
                // Inputs goes first because the count handler resyncs output tables only for
                // inputs that are already active.
                Inputs = core.NumberOfInputs;
                // Count goes before InitialSwitchPosition because the position setter clamps to
                // the current count.
                InitialSwitchPosCount = core.NumberOfSwitchPositions;
                // ShowSwitchPos goes before the numbering flag, whose checkbox is enabled only
                // while positions are shown.
                ShowSwitchPos = core.ShowSwitchPos;
                InitialSwitchPosition = core.InitialSwitchPosition;
                SwitchPositionNumberingStartsWithZero = core.SwitchPositionNumberingStartsWithZero;
                Actuation = core.Actuation;
                ShowDetent = core.ShowDetent;
                // Copies the values into the control's own array and refreshes the checkbox grid.
                bool[,] sourceOutputs = core.EnabledOutputs;
                // Only the overlapping block is copied, so a source of another shape cannot index
                // past either array; a 2-by-4 source copies 8 cells and the rest keep their
                // values. The setters above may have opened cells through SyncEnabledTables, and
                // this copy overwrites them.
                for (int i = 0; i < Math.Min(sourceOutputs.GetLength(0), enabledOutputs.GetLength(0)); i++)
                {
                    for (int j = 0; j < Math.Min(sourceOutputs.GetLength(1), enabledOutputs.GetLength(1)); j++)
                    {
                        enabledOutputs[i, j] = sourceOutputs[i, j];
                    }
                }
                // Checkboxes are set from the array first, then the output panels are repainted
                // from it.
                UpdateChildNodes();
                UpdateOverlay();
                return true;
            }
            catch
            {
                // A failing setter or parse yields false, with the settings applied before it left
                // in place.
                return false;
            }
        }

        /// <summary>
        /// Constructor for the SwitchConfigurator
        /// </summary>
        public SwitchConfigurator()
        {
            // Must run first; every step below uses the designer-created controls.
            InitializeComponent();
            enabledOutputs[0, 0] = enabledOutputs[0, 1] = true;

            comboBoxSwitchPosCount.BeginUpdate();
            comboBoxSwitchPosCount.Items.Clear();
            // Fills the count combo with the ints 2 to 6; the getter and the SetValue paths depend
            // on these being ints.
            for (int i = 2; i <= 6; i++)
            {
                comboBoxSwitchPosCount.Items.Add(i);
            }
            // Selecting 2 runs ComboBoxSwitchPosCount_SelectedIndexChanged, which builds the
            // initial-position list; SyncEnabledTables then runs from 2 to 2 and changes nothing.
            comboBoxSwitchPosCount.SelectedIndex = 0;
            comboBoxSwitchPosCount.EndUpdate();

            // Each key maps to itself, so the display text is the key until a caller passes
            // translations through the TranslationDictionary setter; adding through the getter
            // does not trigger that setter's rebuild.
            TranslationDictionary.Add("~SwitchConfiguratorActuationsNone", "~SwitchConfiguratorActuationsNone");
            TranslationDictionary.Add("~SwitchConfiguratorActuationsManual", "~SwitchConfiguratorActuationsManual");
            TranslationDictionary.Add("~SwitchConfiguratorActuationsPush", "~SwitchConfiguratorActuationsPush");
            TranslationDictionary.Add("~SwitchConfiguratorActuationsPull", "~SwitchConfiguratorActuationsPull");
            TranslationDictionary.Add("~SwitchConfiguratorActuationsTwist", "~SwitchConfiguratorActuationsTwist");
            TranslationDictionary.Add("~SwitchConfiguratorActuationsPedal", "~SwitchConfiguratorActuationsPedal");
            TranslationDictionary.Add("~SwitchPositionInitalSwitchPositionShort", "~SwitchPositionInitalSwitchPositionShort");

            // First build at multiplier 1; the Load handler builds again once the DPI is known.
            CreateActuationComboBox();
        }

        /// <summary>
        /// Refresh all actuation icons
        /// </summary>
        private void CreateActuationComboBox()
        {
            if (comboBoxActuation == null)
            {
                return;
            }
            /// Save the selected actuation
            SwitchActuation activeActuation = SwitchActuation.None;
            // The selection is remembered by its actuation value because clearing the items below
            // loses it; with no selection the rebuild selects None.
            if (comboBoxActuation.SelectedItem != null)
            {
                SwitchComboItem s = comboBoxActuation.SelectedItem as SwitchComboItem;
                if (s != null && s.Tag != null && s.Tag is SwitchActuation)
                {
                    activeActuation = (SwitchActuation)s.Tag;
                }
            }

            // Replaces the designer's value of 50 on every build.
            comboBoxActuation.ImageScalingSize = 20.0;
            comboBoxActuation.BeginUpdate();
            // The unscaled height from the first build is scaled, so repeated calls give the same
            // height.
            if (baseActuationItemHeight < 0)
            {
                baseActuationItemHeight = comboBoxActuation.ItemHeight;
            }
            // For example, a designer height of 52 at multiplier 1.5 gives 78; a second call
            // starts again from 52 instead of 78.
            comboBoxActuation.ItemHeight = (int)(baseActuationItemHeight * conversionMultiplier);
            comboBoxActuation.Items.Clear();
            SwitchComboItem item = null, select = null;
            List<SwitchComboItem> items = new List<SwitchComboItem>();
            // One item per enum value, in Enum.GetValues order; each icon is a third of the item
            // height wide and the full height tall, so 52 gives 17 by 52.
            foreach (SwitchActuation actuation in Enum.GetValues(typeof(SwitchActuation)))
            {
                Bitmap img = GetSwitchActuationImage(actuation, new Size(comboBoxActuation.ItemHeight / 3, comboBoxActuation.ItemHeight));
                string description = "";
                // Maps the actuation to its text key; a value not listed here keeps the empty
                // description.
                switch (actuation)
                {
                    case SwitchActuation.None:
                        description = "~SwitchConfiguratorActuationsNone";
                        break;
                    case SwitchActuation.Manual:
                        description = "~SwitchConfiguratorActuationsManual";
                        break;
                    case SwitchActuation.Push:
                        description = "~SwitchConfiguratorActuationsPush";
                        break;
                    case SwitchActuation.Pull:
                        description = "~SwitchConfiguratorActuationsPull";
                        break;
                    case SwitchActuation.Twist:
                        description = "~SwitchConfiguratorActuationsTwist";
                        break;
                    case SwitchActuation.Pedal:
                        description = "~SwitchConfiguratorActuationsPedal";
                        break;
                }

                // Falls back to the raw key when the dictionary has no entry for it.
                if (translationDictionary.ContainsKey(description))
                {
                    description = translationDictionary[description];
                }
                item = new SwitchComboItem(description, img, actuation);
                // Finds the item for the remembered actuation so the rebuild keeps the user's
                // choice.
                if (actuation == activeActuation)
                {
                    select = item;
                }
                items.Add(item);
            }

            comboBoxActuation.AddRange(items);
            // Setting the selection raises ComboBoxActuation_SelectedIndexChanged, which reapplies
            // the detent rule and raises "actuation".
            comboBoxActuation.SelectedItem = select;
            comboBoxActuation.EndUpdate();
        }

        /// <summary>
        /// Generate a Bitmap for a switch of the given type
        /// </summary>
        /// <param name="actuation">The type of the Switch</param>
        /// <param name="size">squre size for the bitmap</param>
        /// <returns></returns>
        private Bitmap GetSwitchActuationImage(SwitchActuation actuation, int size)
        {
            // Square variant; forwards to the Size overload with equal width and height.
            return GetSwitchActuationImage(actuation, new Size(size, size));
        }

        /// <summary>
        /// Generate a Bitmap for a switch of the given type
        /// </summary>
        /// <param name="actuation">The type of the Switch</param>
        /// <param name="size">Size for width and height</param>
        /// <returns></returns>
        private Bitmap GetSwitchActuationImage(SwitchActuation actuation, Size size)
        {
            // Draws a horizontal stem at mid-height from halfLineWidth to the right edge, then a
            // small head at its left end that differs per actuation. None returns null, so its
            // combo item has no image.
            int width = size.Width;
            int height = size.Height;
            Bitmap bmp = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bmp);

            // At multiplier 1 these are 5, 10 and 5; with a 52-pixel height fixedHeight is 26, so
            // the head's vertical bar spans y 21 to 31 at x 5.
            int halfLineWidth = (int)(5.0 * conversionMultiplier);
            int lineWidth = (int)(10.0 * conversionMultiplier);
            int unknownDimension = (int)(5.0 * conversionMultiplier);

            int fixedHeight = bmp.Height / 2;

            if (actuation == SwitchActuation.None)
            {
                return null;
            }

            g.DrawLine(Pens.Black, halfLineWidth, fixedHeight, width, fixedHeight);

            switch (actuation)
            {
                case SwitchActuation.Manual:
                    // Manual: the vertical bar alone.
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight - lineWidth / 2, halfLineWidth, fixedHeight + lineWidth / 2);
                    break;

                case SwitchActuation.Push:
                    // Push: the bar plus two short lines pointing right along the stem, x 5 to 10
                    // at multiplier 1.
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight - lineWidth / 2, halfLineWidth, fixedHeight + lineWidth / 2);
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight - lineWidth / 2, halfLineWidth + unknownDimension, fixedHeight - lineWidth / 2);
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight + lineWidth / 2, halfLineWidth + unknownDimension, fixedHeight + lineWidth / 2);
                    break;

                case SwitchActuation.Pull:
                    // Pull: the bar plus two short lines pointing left, x 5 down to 0 at
                    // multiplier 1.
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight - lineWidth / 2, halfLineWidth, fixedHeight + lineWidth / 2);
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight - lineWidth / 2, halfLineWidth - unknownDimension, fixedHeight - lineWidth / 2);
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight + lineWidth / 2, halfLineWidth - unknownDimension, fixedHeight + lineWidth / 2);
                    break;

                case SwitchActuation.Twist:
                    // Twist: the top line points right and the bottom line points left.
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight - lineWidth / 2, halfLineWidth, fixedHeight + lineWidth / 2);
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight - lineWidth / 2, halfLineWidth + unknownDimension, fixedHeight - lineWidth / 2);
                    g.DrawLine(Pens.Black, halfLineWidth, fixedHeight + lineWidth / 2, halfLineWidth - unknownDimension, fixedHeight + lineWidth / 2);
                    break;

                case SwitchActuation.Pedal:
                    // Pedal: float coordinates; at multiplier 1 a slanted line runs from (3.75,
                    // 31) to (6.25, 21) and a second from (3.75, 31) to (2.5, 26).
                    g.DrawLine(Pens.Black, (halfLineWidth * 3) / 4f, fixedHeight + lineWidth / 2, (halfLineWidth * 5) / 4f, fixedHeight - lineWidth / 2);
                    g.DrawLine(Pens.Black, (halfLineWidth * 3) / 4f, fixedHeight + lineWidth / 2, halfLineWidth / 2f, fixedHeight);
                    break;
            }

            return bmp;
        }

        /// <summary>
        /// Toggle ShowSwitchPos on switch label double click
        /// </summary>
        private void StartPosLabel_DoubleClick(object sender, MouseEventArgs e)
        {
            // The Enabled check keeps the label from changing a disabled checkbox.
            if (checkShowSwitchPos != null && checkShowSwitchPos.Enabled)
            {
                checkShowSwitchPos.Checked = !checkShowSwitchPos.Checked;
            }
        }
        /// <summary>
        /// Toggle ShowSwitchPos on switch label click
        /// </summary>
        private void StartPosLabel_MouseUp(object sender, MouseEventArgs e)
        {
            // Runs on a single click; same toggle as the double-click handler.
            if (checkShowSwitchPos != null && checkShowSwitchPos.Enabled)
            {
                checkShowSwitchPos.Checked = !checkShowSwitchPos.Checked;
            }
        }
        /// <summary>
        /// Show the switch positions. Update label states 
        /// </summary>
        private void CheckShowSwitchPos_CheckedChanged(object sender, EventArgs e)
        {
            // Applies the rule shared with ComboBoxActuation_SelectedIndexChanged: the detent
            // option is usable unless the actuation is None and switch positions are hidden. With
            // no actuation selected it returns early and raises nothing.
            if (comboBoxActuation == null)
            {
                return;
            }

            SwitchComboItem item = comboBoxActuation.SelectedItem as SwitchComboItem;
            if (item == null)
            {
                return;
            }

            if ((SwitchActuation)item.Tag == SwitchActuation.None && !checkShowSwitchPos.Checked)
            {
                // Chained assignment clears all three; unchecking the detent box fires
                // AdvanceCheckChanged, which raises "notch".
                checkShowDetent.Checked =
                    checkShowDetent.Enabled =
                        labelShowDetent.Enabled = false;
            }
            else
            {
                checkShowDetent.Enabled =
                    labelShowDetent.Enabled = true;
            }
            // The numbering option is enabled only while positions are shown; disabling it does
            // not clear it, so its checked state stays.
            lblSwitchPositionNumberingStartWithZero.Enabled = checkPositionStartsWith0.Enabled = checkShowSwitchPos.Checked;
            // Refresh repaints at once so the numbered fan follows the flag.
            panelLevelPos.Refresh();
            ValueChanged?.Invoke(this, new SwitchConfiguratorEventArgs("switch_pos", ShowSwitchPos.ToString()));
        }

        /// <summary>
        /// Draws the position preview: one dashed line per switch position, fanning from the top
        /// centre to evenly spaced points, each labelled with its number. Every size is taken from
        /// e.ClipRectangle.
        /// </summary>
        private void panelLevelPos_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ShowSwitchPos)
            {
                g.FillRectangle(Brushes.White, e.ClipRectangle);
            }
            else
            {
                g.FillRectangle(SystemBrushes.Control, e.ClipRectangle);
            }

            // Start with 0 when the numbering option is set
            int offsetS = SwitchPositionNumberingStartsWithZero ? 0 : 1;
            // The height of a single digit sets how much room the labels need at the bottom.
            SizeF labelsize = g.MeasureString("1", SystemFonts.DefaultFont);

            // At multiplier 1 these are 5 and 3; lineWidth multiplies the multiplier in twice, so
            // at 1.5 the fan starts at y 11.25.
            float verticalSpaceLines = (float)(conversionMultiplier * 5.0);
            float verticalSpaceLabels = (float)(conversionMultiplier * 3.0);
            float lineWidth = (float)(conversionMultiplier * verticalSpaceLines);
            float yOffsetLine = e.ClipRectangle.Height - labelsize.Height - verticalSpaceLines - verticalSpaceLabels;
            int n = InitialSwitchPosCount;
            // Integer division before conversion; a width of 158 gives 19.
            float switchInterval = e.ClipRectangle.Width / 8;

            // A width-0 pen draws one pixel wide.
            using (Pen p = new Pen(Color.Black, 0))
            {
                p.DashStyle = DashStyle.Dash;
                for (int i = 0; i < n; i++)
                {
                    float xOffsetObject = e.ClipRectangle.Width / 2;

                    float xOffsetLine = 0;
                    // Centres n points around the middle; with width 158 (interval 19, centre 79),
                    // n=3 gives 60, 79, 98, and n=4 shifts by half an interval to give 50.5, 69.5,
                    // 88.5, 107.5.
                    xOffsetLine = xOffsetObject - (n / 2) * switchInterval + (i * switchInterval) + (n % 2 == 0 ? switchInterval / 2 : 0);
                    g.DrawLine(p, xOffsetObject, lineWidth, xOffsetLine, yOffsetLine);
                    // Labels run from 0 when numbering starts at zero, otherwise from 1, centred
                    // under each line end.
                    g.DrawString((offsetS + i).ToString(), SystemFonts.DefaultFont, Brushes.Black, (float)(xOffsetLine - (labelsize.Width / 2f)), yOffsetLine + verticalSpaceLabels);
                }
            }
        }

        private void StartNotchLabel_DoubleClick(object sender, MouseEventArgs e)
        {
            // Toggles the detent checkbox only while it is enabled.
            if (checkShowDetent != null && checkShowDetent.Enabled)
            {
                checkShowDetent.Checked = !checkShowDetent.Checked;
            }
        }

        private void StartAdvanceLabel_MouseUp(object sender, MouseEventArgs e)
        {
            // Single-click counterpart of the detent label toggle.
            if (checkShowDetent != null && checkShowDetent.Enabled)
            {
                checkShowDetent.Checked = !checkShowDetent.Checked;
            }
        }

        private void AdvanceCheckChanged(object sender, EventArgs e)
        {
            // Raises "notch", then repaints the detent preview.
            ValueChanged?.Invoke(this, new SwitchConfiguratorEventArgs("notch", ShowDetent.ToString()));
            panelWithLever.Refresh();
        }

        /// <summary>
        /// Draws the detent preview: a horizontal line broken in the middle by a V-shaped notch, on
        /// white when the detent is shown.
        /// </summary>
        private void PanelWithNotches_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ShowDetent)
            {
                g.FillRectangle(Brushes.White, e.ClipRectangle);
            }
            else
            {
                g.FillRectangle(SystemBrushes.Control, e.ClipRectangle);
            }
            // At multiplier 1 with width 158: the left segment spans x 5 to 72, the right spans x
            // 86 to 153, and the V dips 10 pixels to x 79; the gap uses the integer 15/2 = 7.
            int lineWidth = (int)(15.0 * conversionMultiplier);
            int unknownDimension = (int)(10.0 * conversionMultiplier);
            int halfLineWidth = (int)(5.0 * conversionMultiplier);
            int fixedHeight = e.ClipRectangle.Height / 2;
            int fixedWidth = e.ClipRectangle.Width / 2;

            g.DrawLine(Pens.Black, halfLineWidth, fixedHeight, fixedWidth - lineWidth / 2, fixedHeight);
            g.DrawLine(Pens.Black, fixedWidth + lineWidth / 2, fixedHeight, e.ClipRectangle.Width - halfLineWidth, fixedHeight);

            g.DrawLine(Pens.Black, fixedWidth - lineWidth / 2, fixedHeight, fixedWidth, fixedHeight + unknownDimension);
            g.DrawLine(Pens.Black, fixedWidth + lineWidth / 2, fixedHeight, fixedWidth, fixedHeight + unknownDimension);
        }

        private void StartInput2Label_DoubleClick(object sender, MouseEventArgs e)
        {
            // Toggles the second-input checkbox only while it is enabled.
            if (checkSecondInput.Enabled)
            {
                checkSecondInput.Checked = !checkSecondInput.Checked;
            }
        }

        private void StartInput3Label_DoubleClick(object sender, MouseEventArgs e)
        {
            // Toggles the third-input checkbox only while it is enabled.
            if (checkThirdInput.Enabled)
            {
                checkThirdInput.Checked = !checkThirdInput.Checked;
            }
        }

        /// <summary>
        /// Wired to the second-input checkbox. Checking it opens input 2's panel and the
        /// third-input option, and marks every current position of input 2 open; unchecking it also
        /// clears and disables the third input. It then repaints, refreshes the checkbox grid and
        /// raises "n_in".
        /// </summary>
        private void InputStateCheckChanged(object sender, EventArgs e)
        {
            CheckBox ch = sender as CheckBox;
            if (ch.Checked)
            {
                checkThirdInput.Enabled = panelOut2.Enabled = lblInput3.Enabled = ch.Checked;
                // Starts from 0, so every current position of input 2 becomes open, not only new
                // ones.
                SyncEnabledTables(1, false);
            }
            else
            {
                // Right-to-left chain: the label, both panels and the third checkbox are disabled
                // before it is unchecked; unchecking still fires CheckThirdInput_CheckChanged.
                checkThirdInput.Checked = checkThirdInput.Enabled = panelOut3.Enabled = panelOut2.Enabled = lblInput3.Enabled = ch.Checked;
            }
            UpdateOverlay();
            UpdateChildNodes();
            ValueChanged?.Invoke(this, new SwitchConfiguratorEventArgs("n_in", Inputs.ToString()));
        }

        private void StartInput2Label_MouseClick(object sender, MouseEventArgs e)
        {
            // Single-click counterpart for the second-input label.
            if (checkSecondInput.Enabled)
            {
                checkSecondInput.Checked = !checkSecondInput.Checked;
            }
        }

        private void StartInput3Label_MouseClick(object sender, MouseEventArgs e)
        {
            // Single-click counterpart for the third-input label.
            if (checkThirdInput.Enabled)
            {
                checkThirdInput.Checked = !checkThirdInput.Checked;
            }
        }

        private void CheckThirdInput_CheckChanged(object sender, EventArgs e)
        {
            CheckBox ch = sender as CheckBox;
            // Panel 3 is enabled or disabled with the checkbox, and PanelOut_Paint draws only the
            // grey fill while it is disabled.
            panelOut3.Enabled = ch.Checked;

            UpdateOverlay();
            // Runs on both checking and unchecking and marks every current position of input 3
            // open; UpdateChildNodes then hides the checkboxes if the input is off.
            SyncEnabledTables(2, false);
            UpdateChildNodes();
            ValueChanged?.Invoke(this, new SwitchConfiguratorEventArgs("n_in", Inputs.ToString()));
        }

        /// <summary>
        /// Paints the wiring preview for one input. A vertical stub is drawn per switch position;
        /// the initial position also gets a diagonal from a pivot at the top; stubs of closed
        /// outputs stop short of the bottom edge. The stubs are shifted so they line up with the
        /// flow panel of checkboxes for the same input.
        /// </summary>
        private void PanelOut_Paint(object sender, PaintEventArgs e)
        {
            int outputPositionIndex = 0;
            try
            {
                // The panel Tag "0", "1" or "2" selects the input; a missing or bad Tag falls back
                // to input 0.
                outputPositionIndex = int.Parse((sender as Panel).Tag.ToString());
            }
            catch { }

            FlowLayoutPanel flp;
            switch (outputPositionIndex)
            {
                case 0:
                default:
                    flp = flowPanelOut1;
                    break;

                case 1:
                    flp = flowPanelOut2;
                    break;

                case 2:
                    flp = flowPanelOut3;
                    break;
            }

            Graphics g = e.Graphics;
            Panel p = sender as Panel;
            // Sums the widths of the columns left of this panel's cell, then turns that into the
            // flow panel's offset inside the cell; with the designer layout for panel 2, 204 - 186
            // - 3 gives 15.
            TableLayoutPanelCellPosition cellPosition = tableLayoutPanel1.GetCellPosition(p);
            int columnOffset = 0;
            for (int column = 0; column < cellPosition.Column; column++)
            {
                columnOffset += tableLayoutPanel1.GetColumnWidths()[column];
            }
            columnOffset = flp.Location.X - columnOffset - flp.Margin.Left;

            // A disabled panel gets only the grey fill.
            if (!p.Enabled)
            {
                g.FillRectangle(SystemBrushes.Control, e.ClipRectangle);
                return;
            }
            g.FillRectangle(Brushes.White, e.ClipRectangle);

            using (Pen pen = new Pen(Color.Black, 0))
            {
                float unknownDimension = 10f;
                // At multiplier 1 the pivot sits 15 pixels down; with a 58-pixel height
                // yOffsetLine is 58 - 25 = 33.
                float lineScale17 = (float)(1.5f * unknownDimension * conversionMultiplier);
                float verticalSpacePlug = (float)(5.0 * conversionMultiplier);

                float yOffsetLine = e.ClipRectangle.Height - ((2 * (float)(unknownDimension * conversionMultiplier)) + verticalSpacePlug);

                int simulationPositions = InitialSwitchPosCount;
                // One checkbox pitch: width 15 plus horizontal margin 6 gives 21. checkPF1_0
                // stands in for every checkbox, since they all share the same size and margin.
                float plugInterval = checkPF1_0.Width + checkPF1_0.Margin.Horizontal;
                int row = InitialSwitchPosition;

                for (int i = 0; i < simulationPositions; i++)
                {
                    // With 3 positions and offset 15: pivot x = 31.5 - 3 + 15 = 43.5, and stubs at
                    // 22.5, 43.5 and 64.5.
                    float xOffsetObject = ((simulationPositions * plugInterval) / 2) - checkPF1_0.Location.X + columnOffset;

                    float xOffsetLine;
                    xOffsetLine = ((i * plugInterval) + (plugInterval / 2)) - checkPF1_0.Location.X + columnOffset;

                    // row is 1-based, so only the initial position gets the diagonal and the line
                    // from the top edge to the pivot.
                    if (i == row - 1)
                    {
                        g.DrawLine(pen, xOffsetObject, lineScale17, xOffsetLine, yOffsetLine);
                        g.DrawLine(pen, xOffsetObject, 0, xOffsetObject, lineScale17);
                    }
                    // Closed outputs end 10 pixels (times the multiplier) above the bottom,
                    // leaving a visible gap; open ones reach the edge.
                    g.DrawLine(pen, xOffsetLine, yOffsetLine + verticalSpacePlug, xOffsetLine, (!enabledOutputs[outputPositionIndex, i] ? e.ClipRectangle.Height - ((float)(unknownDimension * conversionMultiplier)) : e.ClipRectangle.Height));
                }
            }
        }

        /// <summary>
        /// Clamps the initial position to the new count (5 becomes 3 when the count drops to 3),
        /// rebuilds the position list and raises "n_out". For each active input it then opens the
        /// newly added positions, refreshes checkboxes and previews, and records the count.
        /// </summary>
        private void ComboBoxSwitchPosCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;
            if (!int.TryParse(comboBoxSwitchPosCount.SelectedItem.ToString(), out i))
            {
                return;
            }
            if (currentInitialSwitchPosIndex > i)
            {
                currentInitialSwitchPosIndex = i;
            }
            UpdateSwitchPositionItemList();
            ValueChanged?.Invoke(this, new SwitchConfiguratorEventArgs("n_out", InitialSwitchPosCount.ToString()));

            // Growing from 2 to 4 opens indices 2 and 3; shrinking runs an empty loop.
            SyncEnabledTables(0, true);
            if (Inputs >= 2)
            {
                SyncEnabledTables(1, true);
            }
            if (Inputs == 3)
            {
                SyncEnabledTables(2, true);
            }

            UpdateChildNodes();
            UpdateOverlay();
            panelLevelPos.Refresh();
            // Saved so the next change opens only the positions added after this one.
            oldSwitchPointCount = InitialSwitchPosCount;
        }

        /// <summary>
        /// Rebuilds the initial-position list as items 1..count, each labelled with the translated
        /// short text plus its number, bound through Description and Value. The item to select is
        /// picked from currentInitialSwitchPosIndex while building, before the list is bound.
        /// </summary>
        private void UpdateSwitchPositionItemList()
        {
            comboBoxInitialSwitchPos.BeginUpdate();
            List<object> items = new List<object>();
            object select = null;
            string description = "~SwitchPositionInitalSwitchPositionShort";
            if (translationDictionary.ContainsKey(description))
            {
                description = translationDictionary[description];
            }

            for (int i = 1; i <= InitialSwitchPosCount; i++)
            {
                SwitchPositionItem item = new SwitchPositionItem(description + " " + i.ToString(), i);
                if (i == currentInitialSwitchPosIndex)
                {
                    select = item;
                }
                items.Add(item);
            }

            comboBoxInitialSwitchPos.DataSource = items;
            comboBoxInitialSwitchPos.DisplayMember = "Description";
            comboBoxInitialSwitchPos.ValueMember = "Value";

            // No match happens when the list is shorter than the remembered position, so the first
            // item is selected.
            if (select == null)
            {
                comboBoxInitialSwitchPos.SelectedIndex = 0;
            }
            else
            {
                comboBoxInitialSwitchPos.SelectedItem = select;
            }

            comboBoxInitialSwitchPos.EndUpdate();
        }

        /// <summary>
        /// The parent flow panel's Tag gives the input and the checkbox's Tag gives the position;
        /// for example flowPanelOut2 with Tag "3" stores cell [1,3] and raises "open24".
        /// </summary>
        private void VirtualPFCheckChanged(object sender, EventArgs e)
        {
            CheckBox ch = sender as CheckBox;
            int outPosIndex = int.Parse(((ch.Parent as FlowLayoutPanel).Tag).ToString());
            int simPosIndex = int.Parse(ch.Tag.ToString());

            enabledOutputs[outPosIndex, simPosIndex] = ch.Checked;
            UpdateOverlay();
            ValueChanged?.Invoke(this, new SwitchConfiguratorEventArgs("open" + (outPosIndex + 1).ToString() + (simPosIndex + 1).ToString(), enabledOutputs[outPosIndex, simPosIndex].ToString()));
        }

        /// <summary>
        /// For each input's checkbox row, boxes outside the active inputs or positions are
        /// unchecked and disabled, and the rest mirror enabledOutputs. Unchecking fires
        /// VirtualPFCheckChanged, which writes false into the array, so those cells are closed too;
        /// with 2 inputs and 3 positions all of input 3 and positions 4 to 6 of inputs 1 and 2 end
        /// up false.
        /// </summary>
        private void UpdateChildNodes()
        {
            List<Control> controls = new List<Control>();
            controls.Add(flowPanelOut1);
            controls.Add(flowPanelOut2);
            controls.Add(flowPanelOut3);
            foreach (Panel panelOut in controls)
            {
                // FlowLayoutPanel derives from Panel, so the loop variable's type fits.
                int p = int.Parse(panelOut.Tag.ToString());

                foreach (CheckBox cb in panelOut.Controls)
                {
                    int sim = int.Parse(cb.Tag.ToString());
                    if (p > Inputs - 1 || sim > InitialSwitchPosCount - 1)
                    {
                        cb.Checked = false;
                        cb.Enabled = false;
                    }
                    else
                    {
                        cb.Enabled = true;
                        cb.Checked = enabledOutputs[p, sim];
                    }
                }
            }
        }

        public void OnValueChanged(object sender, SwitchConfiguratorEventArgs e)
        {
            // Re-raises an outside event with its own sender and arguments.
            ValueChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Set the selected Value of the selected Property.
        /// </summary>
        /// <param name="ident"></param>
        /// <param name="value"></param>
        public bool SetValue(string ident, string value)
        {
            // Returns false for an empty ident or value, an unknown ident or a parse failure, and
            // true otherwise; the setters it calls raise ValueChanged through the UI handlers.
            if (string.IsNullOrEmpty(ident) || string.IsNullOrEmpty(value)) return false;

            try
            {
                // Now set Value
                switch (ident)
                {
                    case "n_out":
                        InitialSwitchPosCount = int.Parse(value);
                        break;

                    // The count is raised first so the position is not clamped; with 3 positions,
                    // "5" gives count 5 and position 5.
                    case "pos":
                        int temp = int.Parse(value);
                        if (temp > InitialSwitchPosCount)
                        {
                            InitialSwitchPosCount = temp;
                        }
                        InitialSwitchPosition = temp;
                        break;

                    case "switch_position_numbering_starts_with_zero":
                        SwitchPositionNumberingStartsWithZero = bool.Parse(value);
                        break;

                    case "n_in":
                        Inputs = int.Parse(value);
                        break;

                    case "actuation":
                        // An int with no matching item leaves the selection as it is, through the
                        // setter's scan.
                        Actuation = (SwitchActuation)int.Parse(value);
                        break;

                    case "switch_pos":
                        ShowSwitchPos = bool.Parse(value);
                        break;

                    case "notch":
                        ShowDetent = bool.Parse(value);
                        break;

                    default:
                        // The last two characters are read as one digit each, input then position,
                        // both 1-based; "open23" addresses cell [1,2].
                        if (ident.StartsWith("open"))
                        {
                            try
                            {
                                int simPosIndex = int.Parse("" + ident[ident.Length - 1]);
                                int outPosIndex = int.Parse("" + ident[ident.Length - 2]);
                                bool val = bool.Parse(value);
                                // Opening a cell first grows the input count or position count to
                                // include it; closing never shrinks them.
                                if (val)
                                {
                                    if (Inputs < outPosIndex)
                                    {
                                        Inputs = outPosIndex;
                                    }
                                    if (InitialSwitchPosCount < simPosIndex)
                                    {
                                        InitialSwitchPosCount = simPosIndex;
                                    }
                                }
                                // Written after any growth, because the count change can open new
                                // cells and this value must win.
                                enabledOutputs[outPosIndex - 1, simPosIndex - 1] = val;
                                UpdateChildNodes();
                                return true;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                        return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get the specific Property for the given ident
        /// </summary>
        /// <returns>The value as string, or null</returns>
        public string GetValue(string ident)
        {
            // Values use the same text formats that SetValue parses: bools as "True" or "False",
            // the actuation as its int.
            if (string.IsNullOrEmpty(ident))
                return null;

            switch (ident)
            {
                case "n_out":
                    return InitialSwitchPosCount.ToString();

                case "pos":
                    return InitialSwitchPosition.ToString();

                case "switch_position_numbering_starts_with_zero":
                    return SwitchPositionNumberingStartsWithZero.ToString();

                case "n_in":
                    return Inputs.ToString();

                case "actuation":
                    return ((int)Actuation).ToString();

                case "switch_pos":
                    return ShowSwitchPos.ToString();

                case "notch":
                    return ShowDetent.ToString();

                default:
                    if (ident.StartsWith("open"))
                    {
                        try
                        {
                            // Same two-digit decoding as SetValue; a short or non-digit ident, or
                            // a digit past the array bounds, returns null through the catch.
                            int simPosIndex = int.Parse("" + ident[ident.Length - 1]);
                            int outPosIndex = int.Parse("" + ident[ident.Length - 2]);

                            return enabledOutputs[outPosIndex - 1, simPosIndex - 1].ToString();
                        }
                        catch
                        {
                            return null;
                        }
                    }
                    else { return null; }
            }
        }

        private void lblSwitchPositionNumberingStartWithZero_DoubleClick(object sender, MouseEventArgs e)
        {
            // Wired to the label's single click in the designer; toggles the numbering checkbox
            // only while it is enabled.
            if (checkPositionStartsWith0 != null && checkPositionStartsWith0.Enabled)
            {
                checkPositionStartsWith0.Checked = !checkPositionStartsWith0.Checked;
            }
        }

        private void lblSwitchPositionNumberingStartWithZero_MouseUp(object sender, MouseEventArgs e)
        {
            // Wired to the label's double click; same toggle.
            if (checkPositionStartsWith0 != null && checkPositionStartsWith0.Enabled)
            {
                checkPositionStartsWith0.Checked = !checkPositionStartsWith0.Checked;
            }
        }

        private void CheckPositionStartsWith0_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ch = sender as CheckBox;
            // Changes made while the checkbox is disabled are ignored and raise nothing.
            if (ch != null && ch.Enabled)
            {
                // Writes back the same value, so no second CheckedChanged fires; the true path
                // also sets ShowSwitchPos, which is already on whenever this box is enabled.
                SwitchPositionNumberingStartsWithZero = ch.Checked;

                panelLevelPos.Refresh();
                ValueChanged?.Invoke(this, new SwitchConfiguratorEventArgs("switch_position_numbering_starts_with_zero", ch.Checked.ToString()));
            }
        }

        private void ComboBoxSwitchPos_SelectedItemChanged(object sender, EventArgs e)
        {
            // Each item is a SwitchPositionItem whose Value is its 1-based position.
            SwitchPositionItem item = comboBoxInitialSwitchPos.SelectedItem as SwitchPositionItem;
            currentInitialSwitchPosIndex = item.Value;
            // The output previews draw the diagonal at the initial position, so they are
            // repainted.
            UpdateOverlay();
            ValueChanged?.Invoke(this, new SwitchConfiguratorEventArgs("pos", InitialSwitchPosition.ToString()));
        }

        private void ComboBoxActuation_SelectedIndexChanged(object sender, EventArgs e)
        {
            SwitchComboItem item = comboBoxActuation.SelectedItem as SwitchComboItem;
            if (item == null)
            {
                return;
            }

            // Same detent rule as CheckShowSwitchPos_CheckedChanged: detent is disabled and
            // cleared only for None with positions hidden.
            if ((SwitchActuation)item.Tag == SwitchActuation.None && !checkShowSwitchPos.Checked)
            {
                checkShowDetent.Checked = labelShowDetent.Enabled = checkShowDetent.Enabled = false;
            }
            else
            {
                checkShowDetent.Enabled = labelShowDetent.Enabled = true;
            }

            // The value is sent as the enum's int, the format SetValue parses for "actuation".
            ValueChanged?.Invoke(this, new SwitchConfiguratorEventArgs("actuation", ((int)Actuation).ToString()));
        }

        /// <summary>
        ///  Refresh the output panels
        /// </summary>
        private void UpdateOverlay()
        {
            // Refresh paints each output panel at once instead of waiting for the next paint
            // cycle.
            panelOut1.Refresh();
            panelOut2.Refresh();
            panelOut3.Refresh();
        }

        /// <summary>
        /// Syncs the enabled Tables (updown)
        /// </summary>
        /// <param name="panelIndex">0:Input1,1.Input2,2.Input3</param>
        /// <param name="startFromOldOutputNumber">true: Syncs from the old Outputnumber to the new Outputnumber; false: syncs from (0 to new Output Number</param>
        private void SyncEnabledTables(int panelIndex, bool startFromOldOutputNumber)
        {
            // Opens enabledOutputs[panelIndex, start..count-1]; it never closes a cell. From an
            // old count of 2 to a new count of 5, indices 2, 3 and 4 are opened; with false the
            // start is 0, so all current positions are opened.
            int startPos = 0;
            if (startFromOldOutputNumber)
            {
                startPos = oldSwitchPointCount;
            }

            for (int i = startPos; i < InitialSwitchPosCount; i++)
            {
                enabledOutputs[panelIndex, i] = true;
            }
        }

        private void SwitchConfigurator_Load(object sender, EventArgs e)
        {
            // A screen-wide Graphics gives the DPI; 96 DPI yields 1.0 and 120 yields 1.25.
            conversionMultiplier = Graphics.FromHwnd(IntPtr.Zero).DpiX / 96f;
            // Rebuilt so icons and item height use the DPI multiplier; the selected actuation is
            // kept.
            CreateActuationComboBox();
        }
    }
}
